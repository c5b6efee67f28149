/*
 * Lets the user choose which plugins load. On load it fills a grid with one row per discovered
 * plugin, ticked when a loaded plugin has the same module name. The OK button saves the ticked
 * rows' module names and versions through PluginLoader, runs RefreshPluginsLoad and closes the
 * form. The grid reads PluginLoader's static lists, so both must already be filled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMS_PC_Display.View
{
    public partial class PluginSettingDisplayForm : Form
    {
        private const string COLUMN_NAME_CHECKED = "是否勾选";
        private const string COLUMN_NAME_PLUGIN_NAME = "插件名称";
        private const string COLUMN_NAME_PLUGIN_VERSION = "插件版本";
        /// <summary>
        /// Optional callback invoked after the selection is saved; it is skipped when null.
        /// </summary>
        public Action RefreshPluginsLoad;
        public PluginSettingDisplayForm()
        {
            InitializeComponent();
        }

        private void PluginSettingDisplay_Load(object sender, EventArgs e)
        {

            initView();
        }

        private void initView()
        {
            initDataGridView();
        }


        private void initDataGridView()
        {
            DataGridViewCheckBoxColumn checkBoxColumnCheck = new DataGridViewCheckBoxColumn();
            // Widths are fractions of the grid width: at 794 pixels the columns get 158, 317 and
            // 158.
            checkBoxColumnCheck.Width = mDgv_Plugins.Width / 5;
            checkBoxColumnCheck.HeaderText = COLUMN_NAME_CHECKED;
            DataGridViewTextBoxColumn textBoxColumnMaxValue = new DataGridViewTextBoxColumn();
            textBoxColumnMaxValue.Width = mDgv_Plugins.Width *4/ 10;
            textBoxColumnMaxValue.HeaderText = COLUMN_NAME_PLUGIN_NAME;
            DataGridViewTextBoxColumn textBoxColumnMinValue = new DataGridViewTextBoxColumn();
            textBoxColumnMinValue.Width = mDgv_Plugins.Width / 5;
            textBoxColumnMinValue.HeaderText = COLUMN_NAME_PLUGIN_VERSION;

            // The order in which columns are added fixes the cell indexes used below: 0 checkbox,
            // 1 module name, 2 version.
            mDgv_Plugins.Columns.Add(checkBoxColumnCheck);
            mDgv_Plugins.Columns.Add(textBoxColumnMaxValue);
            mDgv_Plugins.Columns.Add(textBoxColumnMinValue);

            mDgv_Plugins.Rows.Clear();

            //设置整体居中（所有的）
            // 在表格的默认样式上改 (字体, 颜色): Mono 不会为新样式里没设的项补上默认值
            DataGridViewCellStyle style = new DataGridViewCellStyle(mDgv_Plugins.DefaultCellStyle);
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mDgv_Plugins.DefaultCellStyle = style;
            mDgv_Plugins.ColumnHeadersDefaultCellStyle = style;


            foreach (BMS_PC_Display.Core.IPlugin item in BMS_PC_Display.Core.PluginLoader.getWholePluginList())
            {
                bool isLoad = false;
                // Matching is by ModuleName, so a plugin counts as loaded when any loaded plugin
                // shares its module name.
                foreach (BMS_PC_Display.Core.IPlugin plugin in BMS_PC_Display.Core.PluginLoader.getLoadedPluginList())
                {
                    if (plugin.ModuleName == item.ModuleName)
                    {
                        isLoad = true;
                        break;
                    }
                }

                int index = mDgv_Plugins.Rows.Add();
                // Storing a bool here lets the OK handler cast the cell value straight to bool.
                mDgv_Plugins.Rows[index].Cells[0].Value = isLoad;
                mDgv_Plugins.Rows[index].Cells[1].Value =item.ModuleName;
                mDgv_Plugins.Rows[index].Cells[2].Value =item.PluginInfo.Version;
            }
        }

        private void mBtn_Plugin_OK_Click(object sender, EventArgs e)
        {
            // Commits a pending checkbox edit so the values read below include the user's last
            // click.
            this.mDgv_Plugins.EndEdit();
            
            //获得所有选中打开的插件
            List<BMS_PC_Display.Core.PluginLoader.PluginInfo> LoadPluginList = new List<BMS_PC_Display.Core.PluginLoader.PluginInfo>();
            for (int i = 0; i < mDgv_Plugins.Rows.Count; i++)
            {
                if ((bool)mDgv_Plugins.Rows[i].Cells[0].Value)
                {
                    // Only ModelName and Version are filled, and these are the fields
                    // savePluginVisibleState reads.
                    BMS_PC_Display.Core.PluginLoader.PluginInfo info = new BMS_PC_Display.Core.PluginLoader.PluginInfo();
                    info.ModelName = (string)mDgv_Plugins.Rows[i].Cells[1].Value;
                    info.Version = (string)mDgv_Plugins.Rows[i].Cells[2].Value;
                    LoadPluginList.Add(info);
                }
            }

            // The file is saved before the callback runs, so the callback works against the
            // updated file.
            BMS_PC_Display.Core.PluginLoader.savePluginVisibleState(LoadPluginList);
            if (RefreshPluginsLoad != null)
            {
                RefreshPluginsLoad();
            }
            this.Close();
        }
    }
}
