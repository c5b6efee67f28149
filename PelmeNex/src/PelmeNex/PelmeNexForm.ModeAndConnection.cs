/*
 * Reads per-channel voltage, special-channel flag, temperature and current defaults from the INI
 * file, and switches the window between factory and normal layouts. It also validates the
 * serial-port settings before handing connect or disconnect to the plugin controller, and it
 * pushes controller results back into the text boxes. The public update methods wrap their control
 * changes in runOnUiThread, so a controller can call them from any thread. While a connection is
 * open, ChangeBtnConnectState locks the mode switch and the port settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using CommonTools.COMMON;
using PelmeNex.Controllers;
using PelmeNex.Views;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {
        /// <summary>
        /// 获取各通道电压默认值
        /// </summary>
        /// <returns></returns>
        public string[] GetIniVoltages()
        {
            // Each key is the prefix followed by the channel index, so channel 3 is read from the
            // prefix plus "3".
            var vs = new string[VOLTAGE_STRINGS_COUNT];
            int i = 0;
            for (; i < vs.Length; i++)
            {
                vs[i] = _iniFile.IniReadValue(INI_SECTION_VOLTAGES_KEY, string.Format("{0}{1}", VOLTAGE_KEY_PREFIX, i));
            }
            return vs;
        }

        /// <summary>
        /// 获取各通道参数默认值
        /// </summary>
        /// <returns></returns>
        public bool[] GetIniIsSpecialStrings()
        {
            var ss = new bool[VOLTAGE_STRINGS_COUNT];
            int i = 0;
            for (; i < ss.Length; i++)
            {
                // A missing or unparsable value makes TryParse write false into the slot, so such
                // channels count as not special.
                bool.TryParse(_iniFile.IniReadValue(INI_SECTION_SPECIAL_STRING_KEY, string.Format("{0}{1}", SPECIAL_STRING_KEY_PREFIX, i)), out ss[i]);
            }
            return ss;
        }

        /// <summary>
        /// Works like GetIniVoltages but over the temperature section, with
        /// TEMPERATURE_STRINGS_COUNT entries.
        /// </summary>
        public string[] GetIniTemperature()
        {
            var ts = new string[TEMPERATURE_STRINGS_COUNT];
            for (int i = 0; i < ts.Length; i++)
            {
                ts[i] = _iniFile.IniReadValue(INI_SECTION_TEMPERATURES_KEY, string.Format("{0}{1}", TEMPERATURE_KEY_PREFIX, i));
            }
            return ts;
        }

        public string GetIniCurrent()
        {
            // Only one current channel is kept, so the key is written out in full rather than
            // built from a prefix and an index.
            return _iniFile.IniReadValue(INI_SECTION_CURRENTS_KEY, "current0");
        }

        /// <summary>
        /// 设置UI界面
        /// </summary>
        /// <param name="factoryMode"></param>
        private void ChangeMode(bool factoryMode)
        {
            // The caption comes from Global.IsFactoryMode, not from the parameter; every shown
            // caller passes that same flag, so both agree.
            Btn_Mode_Change.Text = Global.IsFactoryMode ? "普通模式" : "工厂模式";


            // Normal mode shows the per-channel calibration inputs and buttons, the simulation
            // group and the offset controls; factory mode shows the calibration group, factory
            // settings and plugin buttons instead.
            BtnStartCalibration.Visible = factoryMode == false;
            Lab_Total_Voltage_Notice.Visible = factoryMode == false;
            TbTotalStandardVoltage.Visible = factoryMode == false;
            for (int i = 0; i < _standardVolTextBoxes.Length; i++)
            {
                _standardVolTextBoxes[i].Enabled = !factoryMode;
                _singleCalibrateButton[i].Enabled = !factoryMode;
            }
            for (int i = 0; i < _singleTempCalibrateButton.Length; i++)
            {
                _singleTempCalibrateButton[i].Enabled = !factoryMode;
                _standardTempTextBoxes[i].Enabled = !factoryMode;
            }
            BtnCurrentCalibrate.Enabled = !factoryMode;
            TbStandardCur.Enabled = !factoryMode;

            Gb_Calibrate.Visible = factoryMode;
            _btnFactorySetting.Visible = factoryMode;
            BtnShowPlugin.Visible = factoryMode;
            BtnClearAllCalibrate.Visible = !factoryMode;
            BtnCalibraiteVoltageAndCurrent.Visible = !factoryMode;

            _gb_simulation.Visible = !factoryMode;
            label25.Visible = !factoryMode;
            TbSetOffset.Visible = !factoryMode;
            TbCurrentCurrentOffset.Visible = !factoryMode;
            BtnCurrentOffsetRead.Visible = !factoryMode;
            BtnCurrentOffsetWrite.Visible = !factoryMode;
            label32.Visible = !factoryMode;
            label33.Visible = !factoryMode;

            // Both controls move horizontally by 372 pixels between modes (111 versus 483, and 403
            // versus 775) and keep their Y position, so they fill the space left by the hidden
            // controls.
            var point = TbNotice.Location;
            TbNotice.Location = new Point(factoryMode ? 111 : 483, point.Y);
            var point1 = Gb_Calibrate_Result.Location;
            Gb_Calibrate_Result.Location = new Point(factoryMode ? 403 : 775, point1.Y);
        }

        private void Btn_Mode_Change_Click(object sender, EventArgs e)
        {
            // A password is asked for only when leaving factory mode and only until it has been
            // entered once; after that _hasLogin lets every later toggle through without a dialog.
            if (Global.IsFactoryMode && !_hasLogin)
            {
                var passwordForm = new PasswordForm("1234");
                // A cancelled or failed dialog returns before the flag flips, so the mode and the
                // layout stay as they were.
                if (passwordForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                _hasLogin = true;
            }

            Global.IsFactoryMode = !Global.IsFactoryMode;

            ChangeMode(Global.IsFactoryMode);
        }

        /// <summary>
        /// 打开插件设置窗口
        /// </summary>
        private void BtnShowPlugin_Click(object sender, EventArgs e)
        {
            _pluginController.OpenPluginView();
        }
        

        private void BtnVoltageConnect_Click(object sender, EventArgs e)
        {
            // The baud-rate texts are later passed to int.Parse, so they must hold integer text as
            // well as being non-empty.
            if (string.IsNullOrEmpty(_cbStandardSp.Text)
                || string.IsNullOrEmpty(_cbStandardBaudrate.Text)
                || string.IsNullOrEmpty(_cbTestSp.Text)
                || string.IsNullOrEmpty(_cbTestBaudrate.Text)
                || string.IsNullOrEmpty(_cbCurrentMachineBaudrate.Text))
            {
                MessageBox.Show("串口数据不能为空");
                return;
            }

            // 连接+断开
            _pluginController.StartOpStopSerialPort(_cbStandardSp.Text,
                int.Parse(_cbStandardBaudrate.Text),
                _cbTestSp.Text,
                int.Parse(_cbTestBaudrate.Text),
                _cbCurrentMachineSerialPort.Text,
                int.Parse(_cbCurrentMachineBaudrate.Text),
                TbCurrentStandardCmd.Lines
                );
        }

        public void ChangeStandardSpState(bool isConn)
        {
            // Ports and baud rates can't be edited while the standard port is connected.
            runOnUiThread(() =>
            {
                _cbStandardSp.Enabled = !isConn;
                _cbStandardBaudrate.Enabled = !isConn;
            });
        }

        public void ChangeTestSpState(bool isConn)
        {
            runOnUiThread(() =>
            {
                _cbTestSp.Enabled = !isConn;
                _cbTestBaudrate.Enabled = !isConn;
                // The connect button is enabled again whatever the result. ChangeBtnConnectState
                // also sets the standard-port combos from this isConn, so it overrides an earlier
                // ChangeStandardSpState call.
                _btnVoltageConnect.Enabled = true;
                ChangeBtnConnectState(isConn);

            });
        }

        public void ChangeBtnConnectState(bool conn)
        {
            runOnUiThread(() =>
            {
                // The caption shows the action the next click will perform, because the same
                // handler both connects and disconnects.
                _btnVoltageConnect.Text = conn ? @"断 开" : @"连 接";
                // While connected, mode switching, factory settings, plugins and all port settings
                // stay locked, so the settings can't change under an open connection.
                Btn_Mode_Change.Enabled = !conn;
                _btnFactorySetting.Enabled = !conn;
                BtnShowPlugin.Enabled = !conn;
                _cbStandardSp.Enabled = !conn;
                _cbStandardBaudrate.Enabled = !conn;
                _cbTestSp.Enabled = !conn;
                _cbTestBaudrate.Enabled = !conn;
                _cbCurrentMachineSerialPort.Enabled = !conn;
                _cbCurrentMachineBaudrate.Enabled = !conn;
                TbCurrentStandardCmd.Enabled = !conn;
            });
        }

        /// <summary>
        /// 打开工厂模式设置窗口
        /// </summary>
        private void _btnFactorySetting_Click(object sender, EventArgs e)
        {
            new FactoryModeSetting().ShowDialog();
        }

        /// <summary>
        /// UI相关参数清零
        /// </summary>
        public void ClearAllViewData()
        {
            // Temperature boxes and the offset boxes are not cleared here.
            runOnUiThread(() =>
            {
                for (int i = 0; i < _standardVolTextBoxes.Length; i++)
                {
                    _standardVolTextBoxes[i].Text = "";
                }
                for (int i = 0; i < _testVolTextBoxes.Length; i++)
                {
                    _testVolTextBoxes[i].Text = "";
                }
                for (int i = 0; i < _volDiffTextBoxes.Length; i++)
                {
                    _volDiffTextBoxes[i].Text = "";
                }
                TbStandardCur.Text = "";
                TbTestCurrent.Text = "";
                TbCurrentDiff.Text = "";
                TbNotice.Clear();
                LabVoltageAndCurrentResult.Text = @"Waiting....";
            });
        }

        /// <summary>
        /// 更新标准通道默认值
        /// </summary>
        /// <param name="count">通道数量</param>
        /// <param name="defaultVoltage">默认电压值</param>
        public void UpdateStandardVoltageViews(int count, string defaultVoltage)
        {
            runOnUiThread(() =>
            {
                // For example, with count 10 and 16 boxes, empty boxes 0 to 9 receive the default
                // and boxes 10 to 15 are cleared. Boxes that already hold text keep the user's
                // values.
                int showCount = Math.Min(count, _standardVolTextBoxes.Length);
                for (int i = 0; i < showCount; i++)
                {
                    if (string.IsNullOrEmpty(_standardVolTextBoxes[i].Text))
                    {
                        _standardVolTextBoxes[i].Text = defaultVoltage;
                    }
                }
                for (int i = showCount; i < _standardVolTextBoxes.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_standardVolTextBoxes[i].Text))
                    {
                        _standardVolTextBoxes[i].Text = "";
                    }
                }
            });
        }

        /// <summary>
        /// 更新标准通道默认值
        /// </summary>
        /// <param name="data"></param>
        public void UpdateStandardVoltageViews(List<int> data)
        {
            runOnUiThread(() =>
            {
                // Extra list entries beyond the number of boxes are ignored. Boxes past the list's
                // length keep their old text.
                var showCount = Math.Min(data.Count, _standardVolTextBoxes.Length);
                for (int i = 0; i < showCount; i++)
                {
                    // Concatenating with an empty string turns the int into its decimal text.
                    _standardVolTextBoxes[i].Text = data[i] + "";
                }
            });
        }

        /// <summary>
        /// 更新测试通道真实值
        /// </summary>
        /// <param name="data"></param>
        public void UpdateTestVoltageViews(List<int> data)
        {
            runOnUiThread(() =>
            {
                // Uses the same clamping as the standard overload: at most one value per box, and
                // trailing boxes are left untouched.
                var showCount = Math.Min(data.Count, _testVolTextBoxes.Length);
                for (int i = 0; i < showCount; i++)
                {
                    _testVolTextBoxes[i].Text = data[i] + "";
                }
            });
        }

        /// <summary>
        /// 清除校准系数
        /// </summary>
        private void BtnClearAllCalibrate_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否清除所有校准系数", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                == DialogResult.OK)
            {
                _pluginController.ClearAllCalibrate();
            }
        }

        public void UpdateCurrentOffset(string data)
        {
            // The controller's reply after ReadCurrentOffset arrives here.
            runOnUiThread(() => { TbCurrentCurrentOffset.Text = data; });
        }

        private void BtnCurrentOffsetRead_Click(object sender, EventArgs e)
        {
            // The box is emptied first, so a value still shown after the read came from this read
            // and not from an earlier one.
            TbCurrentCurrentOffset.Text = "";
            _pluginController.ReadCurrentOffset();
        }

        private void BtnCurrentOffsetWrite_Click(object sender, EventArgs e)
        {
            // The raw text is passed on unvalidated; parsing is left to the controller.
            _pluginController.SetCurrentOffset(TbSetOffset.Text);
        }

        public string GetCurrentOffset()
        {
            // Returns the value being set (TbSetOffset), not the offset read back into
            // TbCurrentCurrentOffset.
            return TbSetOffset.Text;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
