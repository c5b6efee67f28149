/*
 * Runs a factory calibration of a test board against a standard board and a standard current
 * source, as a Stateless state machine that usually moves one state per device reply. Each
 * voltage-board step wraps a JSON request in a PriorityCommand and sends it through the host form
 * to the standard or test board's port. Its reply check decides whether a reply is accepted, and
 * its success and failure delegates fire Next or the parameterised Fail trigger. The current
 * source is driven directly over its own SerialPort, and its newline-terminated reply fires Next
 * from the receive handler. The two StringInfo objects carry voltages, string counts, coefficients
 * and currents between states, and a successful run is stored in SQLite. The port names and the
 * current-source command list must be set before the boot identifier reaches HandleData and starts
 * a run.
 */
using PelmeNex.Bean;
using PelmeNex.Controllers;
using PelmeNex.Utils;
using Stateless;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Tools.Command.Cmd2;

namespace PelmeNex.Handler
{
    /// <summary>
    /// Owns the calibration state machine and the standard current port. The plugin controller's
    /// host form sends the voltage-board commands, and the form shows progress and results.
    /// </summary>
    class FactoryModeHandler
    {
        /// <summary>
        /// Tag passed to the log calls and to every PriorityCommand built here.
        /// </summary>
        const string TAG = "PelmeNex-FactoryModeHandler";

        const int STANDARD_SP_INDEX = 0;
        const int TEST_SP_INDEX = 1;

        /// <summary>
        /// Request sent to either voltage board; a reply is accepted when its protocol field is
        /// cellInfo, and replies carry C1, C2, … string voltages and a cur field that later states
        /// read.
        /// </summary>
        const string REQUEST_CELL_INFO = "{\"protocol\":\"cellInfo\"}";
        /// <summary>
        /// Write request that clears the test board's calibration values before new ones are
        /// computed from a fresh voltage reading.
        /// </summary>
        const string INITIALIZE_ALL_CALIBRATE_VALUE = "{\"protocol\":\"calibrate\",\"RW\":1,\"clrCali\":1}";
        /// <summary>
        /// Template that is not valid JSON as written: the literal text replaceValue is swapped for
        /// one or more "key":value pairs, so "cur":20 gives
        /// {"protocol":"calibrate","RW":1,"cur":20}.
        /// </summary>
        const string SEND_CALIBRATE = "{\"protocol\":\"calibrate\",\"RW\":1,replaceValue}";
        /// <summary>
        /// Write request setting gprs_power to 0 on the test board; the reply must echo both
        /// protocol P_SET and gprs_power 0.
        /// </summary>
        const string CLOSE_GPS_MODEL_STATE = "{\"protocol\":\"P_SET\",\"RW\":1,\"gprs_power\":0}";
        /// <summary>
        /// Read request (RW 0) for the system configuration, from which the test board's AD
        /// coefficients are parsed.
        /// </summary>
        const string REQUEST_ADC_COEFFI = "{\"protocol\":\"P_SYS_CFG\",\"RW\":0}";

        /// <summary>
        /// Fragment appended once per special string: {value1} becomes the zero-based
        /// special-string offset and {value2} the coefficient, so offset 1 with 1015 gives
        /// ,"adCcoeffi1":1015. The leading comma follows the RW field or the previous fragment.
        /// </summary>
        const string SINGLE_ADC_COEFFICI_COMMAND = ",\"adCcoeffi{value1}\":{value2}";

        /// <summary>
        /// Gives access to mHostForm, through which every voltage-board PriorityCommand is queued
        /// by port name.
        /// </summary>
        PluginController _pluginController;
        /// <summary>
        /// Receives every progress notice and all voltage, current and result view updates.
        /// </summary>
        PelmeNexForm _form;

        // 状态机
        StateMachine<State, Trigger> _StateMachine = new StateMachine<State, Trigger>(State.Standby);

        // 标准电源的信息
        StringInfo _standardStringInfo;

        // 测试电源的信息
        StringInfo _testStringInfo;

        /// <summary>
        /// Port name used to route standard-board commands and matched in ChangeConnectedState.
        /// </summary>
        string _volStandardBoardPortName;
        /// <summary>
        /// Test-board port name; the GPS, clear, voltage, coefficient and current requests all go
        /// here.
        /// </summary>
        string _volTestBoardPortName;

        /// <summary>
        /// Flags reflect only what callers report through ChangeConnectedState.
        /// </summary>
        bool IsStandardVolSpConnected;
        bool IsTestVolSpConnected;

        // 检查电流
        SerialPort _standardCurSp;
        /// <summary>
        /// Commands for the standard current source, each ending in Environment.NewLine. All but
        /// the last are sent on entering ReadStandardCurrent, and the last is sent when
        /// SetTestCurrentCoefficient is left.
        /// </summary>
        List<string> _curStandardMachineComand = new List<string>();

        // 标准电流串口接收缓存
        List<byte> _StandardCurrentByteList;

        /// <summary>
        /// Typed Fail trigger carrying the failure text. It is assigned at the end of
        /// InitStateMachine, and the earlier states' closures read this field only when they run,
        /// after construction, so they see the assigned value.
        /// </summary>
        StateMachine<State, Trigger>.TriggerWithParameters<string> triggerFailWithArgument;

        /// <summary>
        /// Stores the CalibrateRecord built on entering Success.
        /// </summary>
        SQLiteHelper _sqliteHelper;

        public FactoryModeHandler(PluginController pluginController,
            PelmeNexForm form)
        {
            _pluginController = pluginController;
            _form = form;
            // Both StringInfo holders exist before InitStateMachine, so the fields the state
            // actions use are set.
            _standardStringInfo = new StringInfo();
            _testStringInfo = new StringInfo();

            // Only configures the machine. No entry action runs here, because Stateless starts in
            // Standby without a transition.
            InitStateMachine();

            _sqliteHelper = new SQLiteHelper();

            // Created unopened; its name and baud rate are set in StartCurStandardSerialPort.
            _standardCurSp = new SerialPort();
            // Accumulates current-source bytes across receive events until a chunk ends in 0x0A.
            _StandardCurrentByteList = new List<byte>();
        }

        /// <summary>
        /// Writes a string command to the current source as one line after checking the port is
        /// open; a command whose SendCommand is not a string is neither sent nor reported.
        /// </summary>
        private void StandardCurrentReliableSendCommand(PriorityCommand command)
        {
            if (_standardCurSp == null || !_standardCurSp.IsOpen)
            {
                _form.AppendNotice("标准电流的串口没有打开,数据发送失败");
                return;
            }

            if (command.SendCommand is string)
            {
                _standardCurSp.WriteLine((string)command.SendCommand);
                _form.AppendNotice("发送设置标准电流命令成功: " + command.SendCommand);
            }

        }

        /// <summary>
        /// Fluent setter, like the next two, so the port names and the command list can be chained.
        /// It must run before a run starts, since the states read these fields when entered.
        /// </summary>
        public FactoryModeHandler SetVolStandardPortName(string portName)
        {
            _volStandardBoardPortName = portName;
            return this;
        }

        public FactoryModeHandler SetVolTestPortName(string portName)
        {
            _volTestBoardPortName = portName;
            return this;
        }

        /// <summary>
        /// Replaces the whole list, appending Environment.NewLine only where it is missing: with a
        /// CRLF newline, "A" becomes "A\r\n" and "A\r\n" stays as is.
        /// </summary>
        public FactoryModeHandler SetCurStandardCmdList(string[] cmds)
        {
            _curStandardMachineComand.Clear();
            foreach(string cmd in cmds)
            {
                _curStandardMachineComand.Add(cmd + (cmd.EndsWith(Environment.NewLine) ? "" : Environment.NewLine));
            }
            return this;
        }

        /// <summary>
        /// True only when both voltage boards are reported connected and the current-source port is
        /// open.
        /// </summary>
        public bool IsSerialPortConnect()
        {
            return IsStandardVolSpConnected && IsTestVolSpConnected && _standardCurSp.IsOpen;
        }

        /// <summary>
        /// True when either voltage board is reported connected; the current-source port is not
        /// considered.
        /// </summary>
        public bool IsAtleastSerialPortConnect()
        {
            return IsStandardVolSpConnected || IsTestVolSpConnected;
        }

        /// <summary>
        /// Checks the standard board first, so if both names are equal only the standard flag
        /// changes; an unknown name changes nothing.
        /// </summary>
        public void ChangeConnectedState(string portName, bool isConnected)
        {
            if (portName.Equals(_volStandardBoardPortName))
            {
                IsStandardVolSpConnected = isConnected;
            } else if(portName.Equals(_volTestBoardPortName))
            {
                IsTestVolSpConnected = isConnected;
            }
        }

        /// <summary>
        /// Closes an open port first so its name and baud rate can be changed, then opens it and
        /// attaches the receive handler. Any exception from Open or Attach returns false, and a
        /// failed Open leaves the port closed.
        /// </summary>
        public bool StartCurStandardSerialPort(string portName, int baudRate)
        {
            if (_standardCurSp.IsOpen)
            {
                _standardCurSp.Close();
            }

            _standardCurSp.PortName = portName;
            _standardCurSp.BaudRate = baudRate;

            try
            {
                _standardCurSp.Open();
                CommonTools.COMMON.SerialPortReceivePump.Attach(_standardCurSp, _standardCurSp_DataReceived);
                return true;
            } catch (Exception)
            {
                return false;
            }
        }

        public void StopCurStandardSerialPort()
        {
            // Closing is skipped when the port is already closed.
            if (_standardCurSp.IsOpen)
            {
                _standardCurSp.Close();
            }
        }

        /// <summary>
        /// 注意外部从端口接收的数据不一定是一条完整的协议数据
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="data"></param>
        public void HandleData(string portName, string data)
        {
            // Only the boot identifier is looked for, and other data is ignored; a null or empty
            // identifier disables the check. Every state permits Init, so a match starts the run
            // from Standby or restarts it at ReadStandardVoltages from any other state, including
            // Success and Fail.
            if(!string.IsNullOrEmpty(Global.FactoryModeBootIdentifier) && data.Contains(Global.FactoryModeBootIdentifier))
            {
                // Boot启动
                _StateMachine.Fire(Trigger.Init);
            }
            
        }

        /// <summary>
        /// 状态机
        /// </summary>
        void InitStateMachine()
        {
            // 准备测试
            _StateMachine.Configure(State.Standby)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.ReadStandardVoltages)
                .OnEntry(() =>
                {
                    _form.AppendNotice("准备开始测试....");
                    // Marks both voltage and current results as not passed, with no failure text.
                    _form.UpdateVoltageAndCurrentResult(false, false, null);
                    _form.ClearAllViewData();
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Standby exit");
                });

            // 读取标准电压
            _StateMachine.Configure(State.ReadStandardVoltages)
                .PermitReentry(Trigger.Init)
                .Permit(Trigger.Next, State.CloseTestGPS)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
               {
                   // This entry runs on every Init, reentry included, so everything from a
                   // previous run is reset before the first request.
                   _form.AppendNotice("读取标准板信息....");

                   // Clearing both holders keeps a restarted run from reusing voltages, counts,
                   // coefficients or currents from the last one.
                   _standardStringInfo.Clear();
                   _testStringInfo.Clear();

                   _form.CancelSuccessMessageBox();
                   _form.ClearAllViewData();

                    // Only checks that the standard board answers cellInfo. This reply is not
                    // parsed; the voltages used for calibration come from the second read in
                    // ReReadStandardVoltages.
                    PriorityCommand command = new PriorityCommand(REQUEST_CELL_INFO,
                        5,
                        TAG,
                        delegate (object result)
                        {
                            // Reply check: HandleDictionaryReply turns the raw reply into a string
                            // dictionary, and only a protocol of cellInfo counts as an answer to
                            // this request.
                            if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
                                "protocol",
                                "cellInfo"))
                            {
                                return true;
                            }

                            return false;
                        },

                        delegate (object cmd, object result)
                        {
                            _form.AppendNotice("读取标准板信息成功");
                            // Next leads to CloseTestGPS.
                            _StateMachine.Fire(Trigger.Next);
                        },

                        delegate (object cmd)
                        {
                            _form.AppendNotice("读取标准板信息失败");
                            // The string becomes the notice argument of the Fail state's entry
                            // action.
                            _StateMachine.Fire(triggerFailWithArgument, "读取标准板信息失败");
                        },

                        // 3次机会 
                        3,

                        // 每次命令的超时时间2s
                        2000

                        );

                    // Sent to the standard board's port. The machine stays in this state until the
                    // success or failure delegate fires a trigger.
                    _pluginController.mHostForm.SendPriorityCommand(_volStandardBoardPortName, command);
                   
               })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.ReadStandardVoltages exit");
                });

            // 关闭测试模块的GPS
            _StateMachine.Configure(State.CloseTestGPS)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.ReReadStandardVoltages)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("关闭GPS....");

                    // The check needs both protocol P_SET and gprs_power 0 in the same reply, so a
                    // reply showing any other power value is not accepted.
                    PriorityCommand command = new PriorityCommand(CLOSE_GPS_MODEL_STATE,
                        5,
                        TAG,
                        delegate (object result)
                        {
                            Dictionary<string, string> recieve = PriorityCommand.HandleDictionaryReply<string, string>(result);
                            if (PriorityCommand.IsContain(recieve,
                                "protocol",
                                "P_SET")
                                && PriorityCommand.IsContain (recieve,
                                "gprs_power",
                                "0"))
                            {
                                return true;
                            }

                            return false;
                        },

                        delegate (object cmd, object result)
                        {
                            _form.AppendNotice("关闭GPS成功");
                            // Moves on to the second standard-voltage read.
                            _StateMachine.Fire(Trigger.Next);
                        },

                        delegate (object cmd)
                        {
                            _form.AppendNotice("关闭GPS失败");
                            _StateMachine.Fire(triggerFailWithArgument, "关闭GPS失败");
                        },

                        // 3次机会 
                        3,

                        // 每次命令的超时时间2s
                        2000

                        );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.CloseGPS exit");
                });

            // 重新读取标准电压板
            _StateMachine.Configure(State.ReReadStandardVoltages)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.InitTestAllCoefficient)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // Three one-second sleeps with a countdown notice block whichever thread fired
                    // Next for about 3 s before the standard board is read again.
                    _form.AppendNotice("3s后读取标准板电压....");
                    System.Threading.Thread.Sleep(1000);
                    _form.AppendNotice("2s后读取标准板电压....");
                    System.Threading.Thread.Sleep(1000);
                    _form.AppendNotice("1s后读取标准板电压....");
                    System.Threading.Thread.Sleep(1000);

                    PriorityCommand command = new PriorityCommand(REQUEST_CELL_INFO,
                        5,
                        TAG,
                        delegate (object result)
                        {
                            if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
                                "protocol",
                                "cellInfo"))
                            {
                                return true;
                            }

                            return false;
                        },

                        delegate (object cmd, object result)
                        {
                            _form.AppendNotice("读取标准电压成功");

                            // Casts result directly, while the check went through
                            // HandleDictionaryReply, so this relies on result already being a
                            // Dictionary<string, string>.
                            Dictionary<string, string> dict = (Dictionary<string, string>) result;
                            // Collects C1, C2, … in order and stops at the first missing key: with
                            // C1 to C16 present it yields 16 voltages, and with only C1, C2 and C4
                            // it yields 2. int.Parse throws on a value that is not an integer.
                            int index = 1;
                            string key = "C" + index.ToString();

                            List<int> voltages = new List<int>();
                            // 找到所有的有值的电压
                            while (dict.ContainsKey(key))
                            {
                                voltages.Add(int.Parse(dict[key]));

                                ++index;
                                key = "C" + index.ToString();
                            }

                            // The standard voltages and string count used from here on come from
                            // this reply. ParseVoltageCache's result is ignored here, unlike on
                            // the test board, where it decides the reply check.
                            _standardStringInfo.ParseVoltageCache(dict);
                            _form.UpdateStandardVoltageViews(voltages);

                            // Next goes to InitTestAllCoefficient.
                            _StateMachine.Fire(Trigger.Next);
                        },

                        delegate (object cmd)
                        {
                            _form.AppendNotice("读取标准电压失败");
                            _StateMachine.Fire(triggerFailWithArgument, "读取标准电压失败");
                        },

                        // 3次机会 
                        3,

                        // 每次命令的超时时间2s
                        2000

                        );

                    _pluginController.mHostForm.SendPriorityCommand(_volStandardBoardPortName, command);

                   
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.CloseGPS exit");
                });

            _StateMachine.Configure(State.InitTestAllCoefficient)
            .Permit(Trigger.Init, State.ReadStandardVoltages)
            .Permit(Trigger.Next, State.ReadTestVoltages)
            .Permit(Trigger.Fail, State.Fail)
            .OnEntry(() =>
            {
                _form.AppendNotice("初始化测试板[所有]系数....");

                // 如果根据标准电压板的串数来计算，串数为0的话，后面的命令会发不出去
                if (_standardStringInfo.StringCount <= 0)
                {
                    // Fails before the test board is touched, so its calibration values are not
                    // cleared.
                    _StateMachine.Fire(triggerFailWithArgument, "串数<=0");
                    return;
                }

                // Clears all test-board calibration values, so the voltages read next are measured
                // after the clear; the reply is checked only for protocol calibrate.
                PriorityCommand command = new PriorityCommand(INITIALIZE_ALL_CALIBRATE_VALUE,
                5,
                TAG,
                delegate (object result)
                {
                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
                        "protocol",
                        "calibrate"))
                    {
                        return true;
                    }

                    return false;
                },

                delegate (object cmd, object result)
                {
                    _form.AppendNotice("初始化测试板[所有]系数成功");
                    // Next reads the test-board voltages.
                    _StateMachine.Fire(Trigger.Next);
                },

                delegate (object cmd)
                {
                    _form.AppendNotice("初始化测试板[所有]系数失败");
                    _StateMachine.Fire(triggerFailWithArgument, "初始化测试板[所有]系数失败");
                },

                // 3次机会 
                3,

                // 每次命令的超时时间2s
                2000

                );

                _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);

                
            })
            .OnExit(() =>
            {
                CommonTools.Log.Debug(TAG, "State.InitTestVoltageCoefficient exit");
            });

                    // 读取测试板电压
                    _StateMachine.Configure(State.ReadTestVoltages)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.CalibrateNormalString)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("读取测试板电压值....");

                    PriorityCommand command = new PriorityCommand(REQUEST_CELL_INFO,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        // Parsing happens inside the reply check, so a cellInfo reply that
                        // ParseVoltageCache rejects counts as not matching, and a later accepted
                        // reply overwrites _testStringInfo.
                        Dictionary<string, string> recieve = PriorityCommand.HandleDictionaryReply<string, string>(result);
                        if (PriorityCommand.IsContain(recieve,
                            "protocol",
                            "cellInfo")
                            && _testStringInfo.ParseVoltageCache(recieve))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                        _form.AppendNotice("读取测试板电压值成功");

                        // Shows the test voltages from offset 0 for StringCount strings.
                        _form.UpdateTestVoltageViews(_testStringInfo.StringVoltages, 0, _testStringInfo.StringCount);

                        _StateMachine.Fire(Trigger.Next);
                    },

                    delegate (object cmd)
                    {
                        _form.AppendNotice("读取测试板电压值失败");
                        _StateMachine.Fire(triggerFailWithArgument, "读取测试板电压值失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);

                    
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.ReadTestVoltages exit");
                });

            // 计算测试板普通电压校准系数
            _StateMachine.Configure(State.CalibrateNormalString)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.ReadStandardCurrent)
                .Permit(Trigger.SetSpecialBoard, State.GetAdCcoeffi)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置测试板电压系数....");

                    // 如果标准电压的串数小于测试电压的串数，则校准失败需要重新开始校准
                    if (_standardStringInfo.StringCount < _testStringInfo.StringCount)
                    {
                        // Compared before any arithmetic, because the loop below indexes the
                        // standard voltages up to the test count.
                        _StateMachine.Fire(triggerFailWithArgument, "标准板串数小于测试板串数");
                        return;
                    }

                    // 普通电压校准的串数
                    int normalStringCount = _testStringInfo.StringCount;

                    // A special test board is calibrated here on its first 15 strings only,
                    // whatever its StringCount; its AD-coefficient strings are set later in
                    // SetAdCcoeffi.
                    if (_testStringInfo.IsSpecialString)
                    {
                        normalStringCount = 15;
                    }

                    StringBuilder sb = new StringBuilder();

                    int[] standardVoltages = _standardStringInfo.StringVoltages;
                    int[] testVoltages = _testStringInfo.StringVoltages;

                    // Sized by the standard count, which is at least the test count here. Entries
                    // past normalStringCount stay 0 and are shown as 0 by UpdateVoltageDiff.
                    int[] diffVoltages = new int[_standardStringInfo.StringCount];
                    for (int i = 0; i < normalStringCount; ++i)
                    {
                        // Offset is standard minus test: standard 3300 and test 3290 give 10,
                        // appended as "C1":10, for the first string. A negative offset means the
                        // test board reads high.
                        diffVoltages[i] = standardVoltages[i] - testVoltages[i];

                        int absDiffVol = Math.Abs(diffVoltages[i]);
                        // 判断电压差值,如果超过最大设定的电压差值，则校准失败需要重新开始校准
                        if (absDiffVol > Global.FactoryModeMaxVoltageDiff)
                        {
                            // The message ends in the 1-based string number and the absolute
                            // difference, such as ",3-45" for string 3 off by 45. No calibrate
                            // command is sent.
                            _StateMachine.Fire(triggerFailWithArgument, "电压差值大于设定范围," + (i + 1).ToString() + "-" + absDiffVol.ToString());
                            return;
                        }

                        sb.Append("\"C" + (i + 1).ToString() + "\":" + diffVoltages[i].ToString() + ",");
                    }

                    // Drops the trailing comma, so two strings give "C1":10,"C2":-5.
                    sb.Length = sb.Length - 1;

                    // With the example above this gives
                    // {"protocol":"calibrate","RW":1,"C1":10,"C2":-5}.
                    string calibrateCommand = SEND_CALIBRATE.Replace("replaceValue", sb.ToString());

                    // Shows the differences from string offset 0.
                    _form.UpdateVoltageDiff(0, diffVoltages);

                    PriorityCommand command = new PriorityCommand(calibrateCommand,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        Dictionary<string, string> recieve = PriorityCommand.HandleDictionaryReply<string, string>(result);
                        if (PriorityCommand.IsContain(recieve,
                            "protocol",
                            "calibrate"))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                    // 特殊串不需要继续校准
                    if (_testStringInfo.IsSpecialString)
                        {
                            // SetSpecialBoard leads to GetAdCcoeffi, while Next on a normal board
                            // goes straight to ReadStandardCurrent.
                            _form.AppendNotice("设置特殊测试板一般电压系数成功");
                            _StateMachine.Fire(Trigger.SetSpecialBoard);
                        } else
                        {
                            _form.AppendNotice("设置普通测试板所有电压系数成功");
                            _StateMachine.Fire(Trigger.Next);
                        }
                    },

                    delegate (object cmd)
                    {
                        _form.AppendNotice("设置测试板电压系数失败");
                        _StateMachine.Fire(triggerFailWithArgument, "设置测试板电压系数失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);

                   
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SetTestVoltageCoefficient exit");
                });

            // 获取特殊串的校准系数
            _StateMachine.Configure(State.GetAdCcoeffi)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.SetAdCcoeffi)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("请求特殊串的校准系数....");

                    PriorityCommand command = new PriorityCommand(REQUEST_ADC_COEFFI,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        // ParseAdCcoefficient fills _testStringInfo from the reply as part of the
                        // check, so a P_SYS_CFG reply it rejects is not accepted.
                        Dictionary<string, string> recieve = PriorityCommand.HandleDictionaryReply<string, string>(result);
                        if (PriorityCommand.IsContain(recieve,
                            "protocol",
                            "P_SYS_CFG")
                            && _testStringInfo.ParseAdCcoefficient(recieve))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                        // No notice is added on success here. A failure shows only through the
                        // Fail state's text.
                        _StateMachine.Fire(Trigger.Next);
                    },

                    delegate (object cmd)
                    {
                        _StateMachine.Fire(triggerFailWithArgument, "请求特殊串的校准系数失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);
                    
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.GetAdCcoeffi exit");
                });

            // 计算测试板特殊电压校准系数
            _StateMachine.Configure(State.SetAdCcoeffi)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.ReadStandardCurrent)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置特殊串的校准系数....");

                    // The factory run calibrates every special string (index -1). A failed
                    // calculation returns an empty command, and the run fails.
                    string command = ConstructAdCcoeffiCommand(StringInfo.CALIBVOLTAGE_RATION_INDEX_ALL);

                    // An empty command means the index was out of range or the coefficients could
                    // not be computed, for example because a test voltage was zero or there are no
                    // special strings.
                    if (String.IsNullOrEmpty(command))
                    {
                        _form.AppendNotice("发送AdcCoeffi校准命令失败");
                        _StateMachine.Fire(triggerFailWithArgument, "发送AdcCoeffi校准命令失败");
                        return;
                    }

                    PriorityCommand comandObj = new PriorityCommand(command,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        // Acceptance needs only protocol P_SYS_CFG; the written values are not
                        // read back.
                        Dictionary<string, string> recieve = PriorityCommand.HandleDictionaryReply<string, string>(result);
                        if (PriorityCommand.IsContain(recieve,
                            "protocol",
                            "P_SYS_CFG"))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                        _form.AppendNotice("AdCcoeffi校准成功");
                        // Next joins the normal path at ReadStandardCurrent.
                        _StateMachine.Fire(Trigger.Next);
                    },

                    delegate (object cmd)
                    {
                        _form.AppendNotice("AdCcoeffi校准失败");
                        _StateMachine.Fire(triggerFailWithArgument, "AdCcoeffi校准失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, comandObj);

                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.SetAdCcoeffi Exit");
                });

            // 读取标准电流
            _StateMachine.Configure(State.ReadStandardCurrent)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.ReadTestCurrent)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // This entry sends no PriorityCommand and fires no trigger. The state is left
                    // when _standardCurSp_DataReceived parses a reading from the current source
                    // and fires Next.
                    _form.AppendNotice("读取标准电流....");

                    // Sends every command except the last, which is kept for the exit of
                    // SetTestCurrentCoefficient; with three commands, two are sent here.
                    for (int i = 0; i < _curStandardMachineComand.Count - 1; ++i)
                    {
                        _form.AppendNotice("发送命令: " + _curStandardMachineComand[i]);
                        _standardCurSp.WriteLine(_curStandardMachineComand[i]);

                        // 等1秒让电压源稳定
                        Thread.Sleep(1000);
                    }
                    
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.ReadStandardCurrent exit");
                });

            // 读取测试板电流
            _StateMachine.Configure(State.ReadTestCurrent)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.SetTestCurrentCoefficient)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("读取测试板电流....");

                    // Sends the same cellInfo request again, this time to read the test board's
                    // cur field.
                    PriorityCommand command = new PriorityCommand(REQUEST_CELL_INFO,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
                            "protocol",
                            "cellInfo"))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                        // Casts result directly, as in ReReadStandardVoltages. A cur value that is
                        // not an integer fires Fail from inside the success delegate.
                        Dictionary<string, string> dict = (Dictionary<string, string>)result;
                        int current = 0;
                        if (int.TryParse(dict["cur"], out current))
                        {
                            _form.AppendNotice("读取测试板电流成功");

                            // 电流缓存转换
                            int absCurrent = Math.Abs(current);
                            // The magnitude is stored for the coefficient, so a reading of -980 is
                            // kept as 980 while the view shows -980.
                            _testStringInfo.Current = absCurrent;
                            _form.UpdateWholeTestCurrent(current.ToString());

                            _StateMachine.Fire(Trigger.Next);

                        } else
                        {
                            _form.AppendNotice("读取测试板电流失败");
                            _StateMachine.Fire(triggerFailWithArgument,"获取测试板电流出错");
                        }

                    },

                    delegate (object cmd)
                    {
                        _form.AppendNotice("读取测试板电流失败");
                        _StateMachine.Fire(triggerFailWithArgument, "读取测试板电流失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);

                   
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.ReadTestCurrent exit");
                });

            // 计算测试板电流校准系数
            _StateMachine.Configure(State.SetTestCurrentCoefficient)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .Permit(Trigger.Next, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置测试板电流系数....");

                    // Compares the standard current, scaled by 1000 when received, with the test
                    // board's magnitude. A gap beyond Global.FactoryModeMaxCurrentDiff fails
                    // before the zero check runs.
                    if(Math.Abs(_standardStringInfo.Current - _testStringInfo.Current) > Global.FactoryModeMaxCurrentDiff)
                    {
                        _StateMachine.Fire(triggerFailWithArgument, "电流差值大于设定范围");
                        return;
                    }

                    // Guards the division below. It is reached only after the difference check, so
                    // a zero reading with a small standard current still fails here.
                    if (_testStringInfo.Current == 0)
                    {
                        _StateMachine.Fire(triggerFailWithArgument, "被测板电流等于0");
                        return;
                    }

                    // Thousandths of the ratio's excess over 1, truncated toward zero: standard
                    // 1000 and test 980 give 1.0204, then 20.4, then 20. A test board reading high
                    // gives a negative value, as 1000 over 1020 gives -19.
                    int current = (int)((Math.Abs((double)(_standardStringInfo.Current) / _testStringInfo.Current) - 1) * 1000);

                    // For the first example this gives {"protocol":"calibrate","RW":1,"cur":20}.
                    string calibrateCommand = SEND_CALIBRATE.Replace("replaceValue", "\"cur\":" + current.ToString());

                    _form.UpdateCurrentDiff(current.ToString());

                    PriorityCommand command = new PriorityCommand(calibrateCommand,
                    5,
                    TAG,
                    delegate (object result)
                    {
                        if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result),
                            "protocol",
                            "calibrate"))
                        {
                            return true;
                        }

                        return false;
                    },

                    delegate (object cmd, object result)
                    {
                        _form.AppendNotice("设置测试板电流系数成功");
                        _StateMachine.Fire(Trigger.Next);
                    },

                    delegate (object cmd)
                    {
                        _form.AppendNotice("设置测试板电流系数失败");
                        _StateMachine.Fire(triggerFailWithArgument, "设置测试板电流系数失败");
                    },

                    // 3次机会 
                    3,

                    // 每次命令的超时时间2s
                    2000

                    );

                    _pluginController.mHostForm.SendPriorityCommand(_volTestBoardPortName, command);

                })
                .OnExit(() =>
                {
                    // 关闭电流
                    _standardCurSp.WriteLine(_curStandardMachineComand[_curStandardMachineComand.Count - 1]);
                    // The preceding write runs on every exit from this state, whether by Next,
                    // Fail or Init, so the last command in the list goes to the current source
                    // each time the state is left.
                    CommonTools.Log.Debug(TAG, "State.SetTestCurrentCoefficient exit");
                });

            // 成功
            _StateMachine.Configure(State.Success)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .OnEntry(() =>
                {
                    _form.AppendNotice("系数校准成功....");

                    // Both results are marked passed, with no failure text.
                    _form.UpdateVoltageAndCurrentResult(true, true, null);

                    _form.AppendNotice("保存结果到本地...");
                    // Builds the record from the current StringInfo contents; GetCalibrateRecord
                    // reads 20 voltages from each board.
                    _sqliteHelper.Add(GetCalibrateRecord());
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Success exit");
                });

            // 失败
            triggerFailWithArgument = _StateMachine.SetTriggerParameters<string>(Trigger.Fail);
            _StateMachine.Configure(State.Fail)
                .Permit(Trigger.Init, State.ReadStandardVoltages)
                .OnEntryFrom(triggerFailWithArgument, notice =>
                {
                    // Runs only on entry through the parameterised Fail trigger, so notice is the
                    // text passed by the state that failed.
                    _form.AppendNotice("系数校准失败...." + notice);
                    _form.UpdateVoltageAndCurrentResult(false, false, notice);
                })
                .OnExit(() =>
                {
                    CommonTools.Log.Debug(TAG, "State.Fail exit");
                });
        }

        /// <summary>
        /// 构造AdcCoefficient的串口命令
        /// </summary>
        /// <returns></returns>
        string ConstructAdCcoeffiCommand(int stringIndex)
        {
            // 特殊串查询
            int specialStringCount = _testStringInfo.AdStringCount;

            // 上限
            int endIndex = StringInfo.ADC_COEFFI_STRING_START_INDEX + specialStringCount;

            // stringIndex 15 ~ endIndex-1表示具体的Index, stringIndex==-1表示校正所有的特殊串
            if (stringIndex < StringInfo.ADC_COEFFI_STRING_START_INDEX || stringIndex >= endIndex)
            {
                // An index outside the special-string range is rejected unless it is the
                // all-strings value, which lies outside that range and is let through.
                if(stringIndex != StringInfo.CALIBVOLTAGE_RATION_INDEX_ALL)
                {
                    return "";
                }
            }

            // Coefficients are computed for every special string, even when only one index is
            // requested.
            int[] adCcoefficient = CalcAdcCoefficient();
            
            // Null means a zero test voltage, and an empty array means AdStringCount is 0. Both
            // return an empty command, which SetAdCcoeffi treats as a failure.
            if (adCcoefficient == null || adCcoefficient.Length == 0)
            {
                return "";
            }

            StringBuilder resultBuilder = new StringBuilder();
            // Opens the write request; each appended fragment brings its own leading comma, and
            // the closing brace is added at the end.
            resultBuilder.Append("{\"protocol\":\"P_SYS_CFG\",\"RW\":1");

            if(stringIndex == StringInfo.CALIBVOLTAGE_RATION_INDEX_ALL)
            {
                // Keys use the offset from the start index, while the view is updated at the
                // absolute string index. With AdStringCount 2, the first two special strings give
                // adCcoeffi0 and adCcoeffi1.
                for (int i = StringInfo.ADC_COEFFI_STRING_START_INDEX; i < endIndex; ++i)
                {
                    resultBuilder.Append(SINGLE_ADC_COEFFICI_COMMAND
                        .Replace("{value1}", (i - StringInfo.ADC_COEFFI_STRING_START_INDEX).ToString())
                        .Replace("{value2}", adCcoefficient[i - StringInfo.ADC_COEFFI_STRING_START_INDEX].ToString()));

                    _form.UpdateVoltageDiffByIndex(i, adCcoefficient[i - StringInfo.ADC_COEFFI_STRING_START_INDEX]);
                }
            } else
            {
                // A single index writes only its own key, so start index + 1 gives adCcoeffi1.
                resultBuilder.Append(SINGLE_ADC_COEFFICI_COMMAND
                        .Replace("{value1}", (stringIndex - StringInfo.ADC_COEFFI_STRING_START_INDEX).ToString())
                        .Replace("{value2}", adCcoefficient[stringIndex - StringInfo.ADC_COEFFI_STRING_START_INDEX].ToString()));

                _form.UpdateVoltageDiffByIndex(stringIndex, adCcoefficient[stringIndex - StringInfo.ADC_COEFFI_STRING_START_INDEX]);
            }


            resultBuilder.Append("}");

            // For example {"protocol":"P_SYS_CFG","RW":1,"adCcoeffi0":1015,"adCcoeffi1":998}.
            return resultBuilder.ToString();
        }
        

        /// <summary>
        /// 计算特殊串的校准系数
        /// </summary>
        /// <returns></returns>
        int[] CalcAdcCoefficient()
        {
            // One result per special string; the count comes from the test board's configuration
            // parsed in GetAdCcoeffi.
            int specialStringCount = _testStringInfo.AdStringCount;
            int[] results = new int[specialStringCount];

            for (int i = 0; i < specialStringCount; ++i)
            {
                // A zero test voltage would divide by zero, so the whole calculation is abandoned
                // and null is returned. The notice shows the zero-based special-string offset.
                if (_testStringInfo.StringVoltages[i + StringInfo.ADC_COEFFI_STRING_START_INDEX] == 0)
                {
                    _form.AppendNotice("adCcoefficient " + i.ToString() + " 系数为 0");
                    return null;
                }

                // Scales the board's current coefficient by standard over test voltage in integer
                // arithmetic, multiplying first so truncation happens once: standard 3300,
                // coefficient 1000 and test 3250 give 3300000 / 3250 = 1015.
                results[i] = _standardStringInfo.StringVoltages[i + StringInfo.ADC_COEFFI_STRING_START_INDEX] * _testStringInfo.AdCcoefficents[i] / _testStringInfo.StringVoltages[i + StringInfo.ADC_COEFFI_STRING_START_INDEX];
            }

            return results;
        }

        /// <summary>
        /// 串口返回数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _standardCurSp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort curSp = (SerialPort)sender;
            // Takes whatever bytes are waiting now, which may be part of a line.
            byte[] buff = new byte[curSp.BytesToRead];
            curSp.Read(buff, 0, buff.Length);

            // Skipping an empty read also keeps the last-byte check from indexing an empty array.
            if (buff.Length == 0)
            {
                return;
            }

            _StandardCurrentByteList.AddRange(buff);

            // 判断最后一个字节，如果不是0x0A则不做处理，继续接收数据, 0x0A 表示/n
            if(buff[buff.Length - 1] != 0x0A)
            {
                // The partial chunk is shown in hex and stays in the buffer until a chunk ends in
                // a newline.
                _form.AppendNotice("读取标准电流数据最后一个字节不是0x0A, 继续读取: " + BitConverter.ToString(buff));
                return;
            }

            // Decodes everything buffered, so a reading split over several events is parsed as one
            // string.
            string strCurrentValue = Encoding.ASCII.GetString(_StandardCurrentByteList.ToArray());

            // 清除当前的缓存
            _StandardCurrentByteList.Clear();

            _form.AppendNotice("获取电流值: " + strCurrentValue);
            Double current = 0;
            // Double.TryParse uses the current culture and allows surrounding whitespace, so a
            // line such as 1.2345 followed by CR LF parses. The value is then scaled by 1000 and
            // truncated, giving 1234.
            if (Double.TryParse(strCurrentValue, out current))
            {
                _standardStringInfo.Current = (int)(current * 1000);
                _form.UpdateWholeStandardCurrent(_standardStringInfo.Current.ToString());
                // This Next is what leaves ReadStandardCurrent for ReadTestCurrent. It fires in
                // whatever state the machine is in when a line arrives.
                _StateMachine.Fire(Trigger.Next);
            } else
            {
                // A line that does not parse fails the run; the buffer was already cleared, so the
                // next line starts fresh.
                _StateMachine.Fire(triggerFailWithArgument, "标准电流出错");
            }
            
        }

        /// <summary>
        /// 收集校准设备信息
        /// </summary>
        /// <returns></returns>
        private CalibrateRecord GetCalibrateRecord()
        {
            CalibrateRecord result = new CalibrateRecord();
            // Local time, taken when the record is built on entering Success.
            result.Time = DateTime.Now;

            
            // Indexes 0 to 19 of both voltage arrays are read, so both StringInfo arrays must hold
            // at least 20 entries.
            int[] standardVoltages = _standardStringInfo.StringVoltages;

            result.StandardC1 = standardVoltages[0];
            result.StandardC2 = standardVoltages[1];
            result.StandardC3 = standardVoltages[2];
            result.StandardC4 = standardVoltages[3];
            result.StandardC5 = standardVoltages[4];
            result.StandardC6 = standardVoltages[5];
            result.StandardC7 = standardVoltages[6];
            result.StandardC8 = standardVoltages[7];
            result.StandardC9 = standardVoltages[8];
            result.StandardC10 = standardVoltages[9];
            result.StandardC11 = standardVoltages[10];
            result.StandardC12 = standardVoltages[11];
            result.StandardC13 = standardVoltages[12];
            result.StandardC14 = standardVoltages[13];
            result.StandardC15 = standardVoltages[14];
            result.StandardC16 = standardVoltages[15];
            result.StandardC17 = standardVoltages[16];
            result.StandardC18 = standardVoltages[17];
            result.StandardC19 = standardVoltages[18];
            result.StandardC20 = standardVoltages[19];


            int[] testVoltages = _testStringInfo.StringVoltages;

            result.TestC1 = testVoltages[0];
            result.TestC2 = testVoltages[1];
            result.TestC3 = testVoltages[2];
            result.TestC4 = testVoltages[3];
            result.TestC5 = testVoltages[4];
            result.TestC6 = testVoltages[5];
            result.TestC7 = testVoltages[6];
            result.TestC8 = testVoltages[7];
            result.TestC9 = testVoltages[8];
            result.TestC10 = testVoltages[9];
            result.TestC11 = testVoltages[10];
            result.TestC12 = testVoltages[11];
            result.TestC13 = testVoltages[12];
            result.TestC14 = testVoltages[13];
            result.TestC15 = testVoltages[14];
            result.TestC16 = testVoltages[15];
            result.TestC17 = testVoltages[16];
            result.TestC18 = testVoltages[17];
            result.TestC19 = testVoltages[18];
            result.TestC20 = testVoltages[19];


            // Stores the standard-minus-test voltage differences, the same kind of values sent for
            // normal strings, not the AD or current coefficients.
            result.CoefficientC1 = standardVoltages[0] - testVoltages[0];
            result.CoefficientC2 = standardVoltages[1] - testVoltages[1];
            result.CoefficientC3 = standardVoltages[2] - testVoltages[2];
            result.CoefficientC4 = standardVoltages[3] - testVoltages[3];
            result.CoefficientC5 = standardVoltages[4] - testVoltages[4];
            result.CoefficientC6 = standardVoltages[5] - testVoltages[5];
            result.CoefficientC7 = standardVoltages[6] - testVoltages[6];
            result.CoefficientC8 = standardVoltages[7] - testVoltages[7];
            result.CoefficientC9 = standardVoltages[8] - testVoltages[8];
            result.CoefficientC10 = standardVoltages[9] - testVoltages[9];
            result.CoefficientC11 = standardVoltages[10] - testVoltages[10];
            result.CoefficientC12 = standardVoltages[11] - testVoltages[11];
            result.CoefficientC13 = standardVoltages[12] - testVoltages[12];
            result.CoefficientC14 = standardVoltages[13] - testVoltages[13];
            result.CoefficientC15 = standardVoltages[14] - testVoltages[14];
            result.CoefficientC16 = standardVoltages[15] - testVoltages[15];
            result.CoefficientC17 = standardVoltages[16] - testVoltages[16];
            result.CoefficientC18 = standardVoltages[17] - testVoltages[17];
            result.CoefficientC19 = standardVoltages[18] - testVoltages[18];
            result.CoefficientC20 = standardVoltages[19] - testVoltages[19];

            // Standard current, scaled by 1000 on receipt, minus the test board's magnitude: 1000
            // and 980 give 20.
            result.CurrentDiff = _standardStringInfo.Current - _testStringInfo.Current;

            return result;
        }

        /// <summary>
        /// States in run order. A normal board goes from CalibrateNormalString to
        /// ReadStandardCurrent, while a special board goes through GetAdCcoeffi and SetAdCcoeffi
        /// first. Every state except Standby, Success and Fail permits Fail.
        /// </summary>
        public enum State
        {
            // 等待
            Standby,

            // 读取标准电压板的电压
            ReadStandardVoltages,

            // 关闭GPS
            CloseTestGPS,

            // 等待3s后重新读电压
            ReReadStandardVoltages,

            // 初始化所有电压系数
            InitTestAllCoefficient,

            // 读取测试板的电压
            ReadTestVoltages,

            // 校正普通串
            CalibrateNormalString,

            // 获取测试板特殊电压电压系数
            GetAdCcoeffi,

            // 设置测试板特殊电压系数
            SetAdCcoeffi,

            // 读取标准电流
            ReadStandardCurrent,

            // 读取测试电流
            ReadTestCurrent,

            // 设置测试板电流校准系数
            SetTestCurrentCoefficient,

            // 测试通过
            Success,

            // 测试失败
            Fail
        };

        /// <summary>
        /// Init restarts at ReadStandardVoltages from every state, and Next advances one step.
        /// SetSpecialBoard is permitted only from CalibrateNormalString. Fail is fired through
        /// triggerFailWithArgument so that the Fail entry action receives its text.
        /// </summary>
        public enum Trigger
        {
            // Boot启动
            Init,

            // 某个动作需要进入下一步的时候
            Next,

            // 如果是特殊的检具
            SetSpecialBoard,

            // 动作出错
            Fail

        };
    }
}
