/*
 * Connects the calibration feature to a host application and routes work by Global.IsFactoryMode.
 * In factory mode, serial-port state changes and raw text data go to the factory handler, and
 * StartOpStopSerialPort opens or closes the standard, test and current-standard ports as a toggle.
 * In normal mode, dictionary replies with protocol cellInfo update the string count shown on the
 * form. Each StartCalibrate method sets the normal handler's command type and calibration index,
 * then calls Start. Clearing and reading calibration values go through the host as priority
 * commands, and a reply is accepted only if it carries protocol calibrate.
 */
using System;
using System.Collections.Generic;
using BMS_PC_Display.Core;
using PelmeNex.Handler;
using PelmeNex.Utils;
using Tools;
using Tools.Command.Cmd2;
using static PelmeNex.Constants.CalibrationType;

namespace PelmeNex.Controllers {

    /// <summary>
    /// 电压校准插件控制器
    /// </summary>
    [PluginInfo("PelmeNex", "5.1", "校准", "DEV", true, 2, false)]
    internal class PluginController : APlugin {
        private const string TAG = "PelmeNex-PluginController";
        /// <summary>
        /// 请求串数的命令
        /// </summary>
        private const string REQUEST_CELL_INFO = "{\"protocol\":\"cellInfo\",\"RW\":\"0\"}";

        /// <summary>
        /// 清除所有校准系数的命令
        /// </summary>
        private const string CLEAR_ALL_CALIBRATE = "{\"protocol\":\"calibrate\",\"RW\":1, \"clrCali\":1}";

        /// <summary>
        /// 查询所有校准校准系数的命令
        /// </summary>
        private const string READ_ALL_CALIBRATE = "{\"protocol\":\"calibrate\",\"RW\":0}";

        /// <summary>
        /// 写入校准的命令
        /// </summary>
        private const string WRITE_ALL_CALIBRATE_1 = "{\"protocol\":\"calibrate\",\"RW\":1, \"key1\":value1}";

        /// <summary>
        /// 标准表对应的索引
        /// </summary>
        private const int STANDARD_SP_INDEX = 0;

        /// <summary>
        /// 测试产品对应的索引
        /// </summary>
        private const int TEST_SP_INDEX = 1;
        private PelmeNexForm _form;

        private TemperatureCalibrate _temperatureCalibrate;

        /// <summary>
        /// 串数
        /// </summary>
        public int _stringCount;

        private PelmeNex.Handler.NormalModeHandler _normalModeHandler;

        private PelmeNex.Handler.FactoryModeHandler _factoryModeHandler;

        public PluginController() {
            // The base-class form is cast here, so a form of any other type makes the cast throw.
            // Both handlers and the temperature helper receive this same instance.
            _form = (PelmeNexForm) mProductTypeForm;
            _temperatureCalibrate = new PelmeNex.Utils.TemperatureCalibrate(this, _form);
            _normalModeHandler = new PelmeNex.Handler.NormalModeHandler(this, _form);
            _factoryModeHandler = new PelmeNex.Handler.FactoryModeHandler(this, _form);
        }

        public override string ModuleName {
            get { return "校准"; }
        }

        /// <summary>
        /// Creates a new PelmeNexForm on every call.
        /// </summary>
        public override IProductTypeForm getForm() {
            return new PelmeNexForm();
        }

        public override bool containPluginFunction() {
            return true;
        }

        public override bool containSerialPortFunction() {
            return true;
        }

        /// <summary>
        /// Matches the two ports, standard and test, that StartOpStopSerialPort passes to
        /// SetSerialPorts.
        /// </summary>
        public override bool getIsMultiSerialPort() {
            return true;
        }

        public override void serialPortStateChange(bool isConnect, string serialportName, string serialportBaudRate) {
            CommonTools.Log.Debug(TAG, "串口状态改变, portName: " + serialportName + " ,baudRate: " + serialportBaudRate);
            // Outside factory mode, a port state change is only logged.
            if (Global.IsFactoryMode) {
                _factoryModeHandler.ChangeConnectedState(serialportName, isConnect);
                _form.ChangeBtnConnectState(_factoryModeHandler.IsSerialPortConnect());
            }
        }

        public override void parseData(string portName, string data) {
            if (Global.IsFactoryMode) {
                
                // Raw text is handled only in factory mode; in normal mode it is dropped.
                _factoryModeHandler.HandleData(portName, data);
            }
        }

        public override void parseData(string portName, Dictionary<string, string> data) {
            if (!Global.IsFactoryMode) {
                // Counts C1, C2 and so on up to the first missing key, so a reply with C1 to C16
                // gives 16. The form is rebuilt only when the count changes, so repeated replies
                // with the same count do nothing.
                if (data.ContainsKey("protocol") && ("cellInfo".Equals(data["protocol"]))) {
                    int count = 0;
                    string key = "C" + (count + 1);
                    while(data.ContainsKey(key)) {
                        count++;
                        key = "C" + (count + 1);
                    }
                    if(_stringCount != count) {
                        _stringCount = count;
                        _form.UpdateStandardVoltageViews(_stringCount, "3000");
                    }
                }
            }
        }

        public int GetStringCount() {
            return _stringCount;
        }

        public override void hostFormClosing() {
            // Saves the standard values from the form when the host window closes.
            _form.SaveStandardValues();
        }

        public void StartCalibrateSingleTemperature(int index) {
            _normalModeHandler.CmdType = CALIBRATION_TEMPERATURE;
            _normalModeHandler.SetCalibrateIndex(index);
            _normalModeHandler.Start();
        }

        public void StartCalibrateSingleVoltage(int index) {
            _normalModeHandler.CmdType = CALIBRATION_VOLTAGE_SINGLE;
            _normalModeHandler.SetCalibrateIndex(index);
            _normalModeHandler.Start();
        }

        public void StartCalibrateAllVoltages() {
            // Uses the same command type as single-string calibration; only the index
            // CALIBRATE_ALL_STRING_INDEX selects every string.
            _normalModeHandler.CmdType = CALIBRATION_VOLTAGE_SINGLE;
            _normalModeHandler.SetCalibrateIndex(CALIBRATE_ALL_STRING_INDEX);
            _normalModeHandler.Start();
        }

        public void StartCalibrateVoltagesAndCurrents() {
            _normalModeHandler.SetCalibrateIndex(CALIBRATE_ALL_STRING_INDEX);
            _normalModeHandler.CmdType = CALIBRATION_VOLTAGE;
            _normalModeHandler.Start();
        }

        internal void StartCalibrateCurrent() {
            _normalModeHandler.CmdType = CALIBRATION_CURRENT;
            // Current calibration passes index 0.
            _normalModeHandler.SetCalibrateIndex(0);
            _normalModeHandler.Start();
        }

        internal void OpenPluginView() {
            mHostForm.displayPluginConfigForm();
        }

        /// <summary>
        /// Works as a toggle. If at least one port is connected, everything is stopped; otherwise
        /// all ports are configured and started.
        /// </summary>
        internal void StartOpStopSerialPort(string standardSp, int standardBr, string testSp, int testBr, string currentSp, int currentBr, string[] curCmds) {
            if (!Global.IsFactoryMode) {
                return;
            }
            if(_factoryModeHandler.IsAtleastSerialPortConnect()) {
                mHostForm.stopSerialPort();
                _factoryModeHandler.StopCurStandardSerialPort();
            } else {
                // Port names go to the factory handler before the host starts. The
                // current-standard port is opened by the handler rather than the host. The host
                // receives the standard and test ports with their baud rates in the same order.
                _factoryModeHandler.SetVolStandardPortName(standardSp).SetVolTestPortName(testSp);
                _factoryModeHandler.StartCurStandardSerialPort(currentSp, currentBr);
                _factoryModeHandler.SetCurStandardCmdList(curCmds);
                mHostForm.SetSerialPorts(new string[] { standardSp, testSp}, new int[] { standardBr, testBr});
                mHostForm.startSerialPort();
            }
        }

        internal void ClearAllCalibrate() {
            // The first lambda accepts a reply only when its protocol is calibrate. The next two
            // show the success or failure message on the UI thread. The numeric arguments are
            // passed to PriorityCommand as they are.
            mHostForm.SendPriorityCommand(new PriorityCommand(CLEAR_ALL_CALIBRATE, 5, TAG,
                (result) => {
                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "calibrate")) {
                        return true;
                    }
                    return false;
                },
                (cmd, result) => {
                    _form.runOnUiThread(() => {
                        System.Windows.Forms.MessageBox.Show("清除校准系数成功");
                    });
                },
                (cmd) => {
                    _form.runOnUiThread(() => {
                        System.Windows.Forms.MessageBox.Show("清除校准系数失败");
                    });
                }, 3, 2000));
        }

        internal void ReadCurrentOffset() {
            mHostForm.SendPriorityCommand(new PriorityCommand(READ_ALL_CALIBRATE, 5, TAG,
                 (result) => {
                     if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), "protocol", "calibrate")) {
                         return true;
                     }
                     return false;
                 },
                 (cmd, result) => {
                     // Reads offsetCur from the reply dictionary and passes it straight to the
                     // form, not through runOnUiThread as the failure path does.
                     _form.UpdateCurrentOffset(((Dictionary<string, string>)result)["offsetCur"]);
                 },
                 (cmd) => {
                     _form.runOnUiThread(() => {
                         System.Windows.Forms.MessageBox.Show("读取电流偏移系数失败");
                     });
                 }, 3, 2000));
        }

        internal void SetCurrentOffset(string currentOffset) {
            // Unlike the StartCalibrate methods, no calibration index is set before Start.
            _normalModeHandler.CmdType = CALIBRATION_CURRENT_OFFSET;
            _normalModeHandler.Start();
        }
    }
}
