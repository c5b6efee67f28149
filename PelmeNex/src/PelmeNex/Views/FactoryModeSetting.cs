/*
 * This modal dialog edits three factory-mode settings kept in Global: the boot identifier and the
 * maximum voltage and current differences. The constructor fills each box with Global's current
 * value through AddRow. OK validates the input and writes all three values back, then closes with
 * DialogResult.OK. Cancel or Escape closes the dialog without changing Global.
 */
using System;
using System.Windows.Forms;

namespace PelmeNex.Views
{
    /// <summary>
    /// 工厂模式参数设置: 开机标识, 电压/电流最大差值
    /// </summary>
    public class FactoryModeSetting : Form
    {
        private TextBox TbBootIdentifier;
        private TextBox TbMaxVoltageDiff;
        private TextBox TbMaxCurrentDiff;

        public FactoryModeSetting()
        {
            Text = "参数设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(330, 150);
            TbBootIdentifier = AddRow("开机标识:", 12, Global.FactoryModeBootIdentifier);
            TbMaxVoltageDiff = AddRow("电压最大差值(mV):", 42, Global.FactoryModeMaxVoltageDiff.ToString());
            TbMaxCurrentDiff = AddRow("电流最大差值(mA):", 72, Global.FactoryModeMaxCurrentDiff.ToString());
            var btnOk = new Button { Text = "确定", Left = 70, Top = 110 };
            var btnCancel = new Button { Text = "取消", Left = 180, Top = 110, DialogResult = DialogResult.Cancel };
            btnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Adds a label and a text box on one row at the given top, with the label 3 pixels lower.
        /// Returns the box so the constructor can keep it in a field.
        /// </summary>
        private TextBox AddRow(string label, int top, string value)
        {
            var textBox = new TextBox { Left = 140, Top = top, Width = 170, Text = value };
            Controls.Add(new Label { Text = label, Left = 12, Top = top + 3, Width = 125 });
            Controls.Add(textBox);
            return textBox;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            int maxVoltageDiff, maxCurrentDiff;
            // 开机标识为空时每一行数据都会重新开始校准
            if (string.IsNullOrEmpty(TbBootIdentifier.Text)
                || !int.TryParse(TbMaxVoltageDiff.Text, out maxVoltageDiff)
                || !int.TryParse(TbMaxCurrentDiff.Text, out maxCurrentDiff))
            {
                MessageBox.Show("参数不能为空, 差值必须为整数");
                return;
            }
            // Global changes only after every check passes, so a rejected entry leaves all three
            // settings as they were.
            Global.FactoryModeBootIdentifier = TbBootIdentifier.Text;
            Global.FactoryModeMaxVoltageDiff = maxVoltageDiff;
            Global.FactoryModeMaxCurrentDiff = maxCurrentDiff;
            // The OK button has no DialogResult of its own, so invalid input keeps the dialog
            // open. Setting DialogResult here is what closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
