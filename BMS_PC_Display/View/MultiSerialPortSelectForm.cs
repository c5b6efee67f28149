/*
 * Lets the user pick several serial ports and their baud rates from a grid, then stores the choice
 * in the SerialPortConfig cache and in an XML file. On first show, Load fills the grid from the
 * ports returned by SerialPortFindHelper and from the cached ports. The confirm button reads the
 * grid back, rebuilds the cache, saves the XML and closes the form. The static sInstance is the
 * only shared state: InstanceObject creates it on demand and the closing handler clears it, so
 * each opening after a close starts from a freshly built grid that reflects the current cache.
 */
using BMS_PC_Display.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace BMS_PC_Display.View
{
    /// <summary>
    /// Single-instance settings form. InstanceObject hands out the current form, and closing it
    /// clears the instance so the next call builds a fresh one.
    /// </summary>
    public class MultiSerialPortSelectForm : Form
    {
        //串口设置保存的XML文件名
        public static string MULTI_PORT_SERIAL_PORT_SETTING_XML_FILE_NAME = "MultiSerialPortSetting.xml";
        /// <summary>
        /// Shared by every caller of InstanceObject; it stays non-null from the first call until
        /// the form starts closing.
        /// </summary>
        private static MultiSerialPortSelectForm sInstance = null;
        /// <summary>
        /// The order matches the cell indexes used below: 0 check box, 1 port name, 2 baud rate.
        /// </summary>
        private static string[] SerialPortSettingDataGridViewColumnTitleName = new string[] { "选择", "串口号", "串口波特率" };

        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private GroupBox groupBox2;
        private DataGridView mDgv_SerialPort_Setting;
        private Button mBtn_Certain;

        public MultiSerialPortSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the same form while it is open, so repeated calls do not create a second window;
        /// after a close it builds a new one whose Load rereads the cache.
        /// </summary>
        public static MultiSerialPortSelectForm InstanceObject()
        {
            if (sInstance == null)
            {
                sInstance = new MultiSerialPortSelectForm();
            }
            return sInstance;
        }

        private void MultiSerialPortSelectForm_Load(object sender, EventArgs e)
        {
            // Load runs once per form instance, so the closing handler and the grid columns are
            // added only once.
            this.FormClosing += formClosing;
            initData();
        }

        private void initData()
        {
            initSerialPortSettingView();
        }

        /**
            * 初始化串口设置的视图
            */
        private void initSerialPortSettingView()
        {
            //先初始化列标题
            DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
            checkBoxColumn.HeaderText = SerialPortSettingDataGridViewColumnTitleName[0];

            DataGridViewTextBoxColumn portNameColumn = new DataGridViewTextBoxColumn();
            portNameColumn.HeaderText = SerialPortSettingDataGridViewColumnTitleName[1];

            DataGridViewTextBoxColumn baudRateColumn = new DataGridViewTextBoxColumn();
            baudRateColumn.HeaderText = SerialPortSettingDataGridViewColumnTitleName[2];

            mDgv_SerialPort_Setting.Columns.Add(checkBoxColumn);
            mDgv_SerialPort_Setting.Columns.Add(portNameColumn);
            mDgv_SerialPort_Setting.Columns.Add(baudRateColumn);

            //清空列表数据
            this.mDgv_SerialPort_Setting.Rows.Clear();
            //优先找所有未被占用的串口对象
            string[] portNameArrays = SerialPortFindHelper.getUnUsedSerialPortOnly();
            // Rows for detected free ports come first. A port already in the cache starts checked
            // with its cached baud rate; others start unchecked with DEFAULT_BAUD_RATE.
            string[] cacheSerialPorts = SerialPortConfig.getCacheSerialPorts().Keys.ToArray();

            foreach (string portNameItem in portNameArrays)
            {
                // Rows.Add() returns the new row's index, which is then used to fill cells 0, 1
                // and 2 in column order.
                int currentCt = this.mDgv_SerialPort_Setting.Rows.Add();

                this.mDgv_SerialPort_Setting.Rows[currentCt].Cells[0].Value = cacheSerialPorts.Contains(portNameItem) ? true : false;
                this.mDgv_SerialPort_Setting.Rows[currentCt].Cells[1].Value = portNameItem;
                // Example: with COM3 cached at 115200, and COM3 and COM5 detected, COM3 gets a
                // checked row at 115200 and COM5 gets an unchecked row at DEFAULT_BAUD_RATE.
                this.mDgv_SerialPort_Setting.Rows[currentCt].Cells[2].Value =
                        cacheSerialPorts.Contains(portNameItem) ?
                        SerialPortConfig.getCacheSerialPorts()[portNameItem].BaudRate : SerialPortConfig.DEFAULT_BAUD_RATE;
            }

            //将已选择的串口再枚举一遍，把未在串口列表里面找到的串口的显示出来（可能会有最近未插入情况）
            foreach (var item in SerialPortConfig.getCacheSerialPorts())
            {
                bool isExist = false;
                // Linear search over every row built so far, comparing the port name in cell 1 as
                // text with the cache key.
                for (int i = 0; i < mDgv_SerialPort_Setting.Rows.Count; i++)
                {
                    if (mDgv_SerialPort_Setting.Rows[i].Cells[1].Value.ToString() == item.Key)
                    {
                        isExist = true;
                        //更新波特率
                        mDgv_SerialPort_Setting.Rows[i].Cells[2].Value = item.Value.BaudRate;
                        break;
                    }
                }

                // Cached ports that are not detected now are still listed, and checked, so
                // confirming without changes keeps them in the saved set.
                if (!isExist)   //不存在的话，需新增
                {
                    // Continuing the example, a COM7 that is held in the cache but not detected
                    // now is appended below the detected ports.
                    int currentIndex = this.mDgv_SerialPort_Setting.Rows.Add();
                    mDgv_SerialPort_Setting.Rows[currentIndex].Cells[0].Value = true;
                    mDgv_SerialPort_Setting.Rows[currentIndex].Cells[1].Value = item.Key;
                    mDgv_SerialPort_Setting.Rows[currentIndex].Cells[2].Value = item.Value.BaudRate;
                }
            }
        }

        private void formClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the field here, rather than in Dispose, makes the next InstanceObject call
            // build a new form as soon as this one starts closing.
            sInstance = null;
        }

        /// <summary>
        /// Builds the new port set only from rows whose check box is ticked, in grid order.
        /// </summary>
        private void mBtn_Certain_Click(object sender, EventArgs e)
        {
            // The cache is emptied first so that after the loop it holds exactly the checked rows,
            // the same list written to the XML. With nothing checked, both end up empty.
            SerialPortConfig.clearCacheSerialPort();
            List<Bean.SerialPortModel> portList = new List<Bean.SerialPortModel>();

            for (int i = 0; i < mDgv_SerialPort_Setting.Rows.Count; i++)
            {
                // Every row is filled with true or false when built, so the cast to bool always
                // has a value to unbox.
                if ((bool)mDgv_SerialPort_Setting.Rows[i].Cells[0].Value)
                {
                    string portName = mDgv_SerialPort_Setting.Rows[i].Cells[1].Value.ToString();

                    int baudRate = SerialPortConfig.DEFAULT_BAUD_RATE;
                    // Cell 2 may hold an int set when the row was built or a value the user typed,
                    // so it is read back as text; for example, "9600" gives 9600.
                    if (!int.TryParse(mDgv_SerialPort_Setting.Rows[i].Cells[2].Value.ToString(), out baudRate))
                    {
                        // TryParse sets baudRate to 0 on failure, so the default must be restored
                        // here. Non-numeric text in the baud column becomes DEFAULT_BAUD_RATE.
                        baudRate = SerialPortConfig.DEFAULT_BAUD_RATE;
                    }
                    //添加串口对象
                    SerialPortConfig.builder(portName, baudRate);

                    // Every saved model is built with true as its first argument, since only
                    // ticked rows reach this point.
                    Bean.SerialPortModel portItem = new Bean.SerialPortModel(true, portName, baudRate);
                    //将串口添加到串口列表，用于保存
                    portList.Add(portItem);
                }
            }
            //将串口设置保存到指定xml路径，对应多口数据接口
            saveSpInXml(portList);
            // Closing raises FormClosing, which clears sInstance.
            this.Close();
        }

        private void saveSpInXml(List<Bean.SerialPortModel> list)
        {
            // The file sits directly under CommonTools.COMMON.AppDataDirectory.DataRoot, joined to
            // it with a backslash.
            Utils.XmlUtil.saveSerialPortXml(CommonTools.COMMON.AppDataDirectory.DataRoot + @"\" + MULTI_PORT_SERIAL_PORT_SETTING_XML_FILE_NAME, list);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so this branch is skipped and only the
            // base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets AllowUserToAddRows to false, so the grid holds only the rows the code adds; this
        /// keeps the confirm loop from meeting an empty new row whose check box value would not
        /// unbox to bool. It also wires the Load and Click handlers that drive the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.mDgv_SerialPort_Setting = new System.Windows.Forms.DataGridView();
            this.mBtn_Certain = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDgv_SerialPort_Setting)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(3, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(726, 302);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(718, 276);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "串口设置";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.mDgv_SerialPort_Setting);
            this.groupBox2.Location = new System.Drawing.Point(6, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(684, 262);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "串口设置";
            // 
            // mDgv_SerialPort_Setting
            // 
            this.mDgv_SerialPort_Setting.AllowUserToAddRows = false;
            this.mDgv_SerialPort_Setting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDgv_SerialPort_Setting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDgv_SerialPort_Setting.Location = new System.Drawing.Point(7, 21);
            this.mDgv_SerialPort_Setting.Name = "mDgv_SerialPort_Setting";
            this.mDgv_SerialPort_Setting.RowTemplate.Height = 23;
            this.mDgv_SerialPort_Setting.Size = new System.Drawing.Size(671, 235);
            this.mDgv_SerialPort_Setting.TabIndex = 0;
            // 
            // mBtn_Certain
            // 
            this.mBtn_Certain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mBtn_Certain.Location = new System.Drawing.Point(301, 313);
            this.mBtn_Certain.Name = "mBtn_Certain";
            this.mBtn_Certain.Size = new System.Drawing.Size(107, 31);
            this.mBtn_Certain.TabIndex = 4;
            this.mBtn_Certain.Text = "确  定";
            this.mBtn_Certain.UseVisualStyleBackColor = true;
            this.mBtn_Certain.Click += new System.EventHandler(this.mBtn_Certain_Click);
            // 
            // MultiSerialPortSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 387);
            this.Controls.Add(this.mBtn_Certain);
            this.Controls.Add(this.tabControl1);
            this.Name = "MultiSerialPortSelectForm";
            this.Text = "多串口设置";
            this.Load += new System.EventHandler(this.MultiSerialPortSelectForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDgv_SerialPort_Setting)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
