/*
 * Runs board calibration as a Stateless state machine. Start fires Init, whose entry action clears
 * cached data and form rows, reads reference values from the form according to CmdType, and fires
 * the voltage, current, temperature or current-offset trigger. Each later state's entry action
 * queues one JSON command on the host form. The reply check may parse data into _testStringInfo,
 * and the success or failure callback fires the next trigger, so the run advances one reply at a
 * time. Reference values sit in _standardStringInfo and board readings in _testStringInfo, and
 * corrections are computed from both. Every path ends in Success or Fail, which only Init leaves.
 */
using BMS_PC_Display;
using PelmeNex.Bean;
using PelmeNex.Constants;
using PelmeNex.Controllers;
using PelmeNex.Utils;
using Stateless;
using System;
using System.Collections.Generic;
using System.Text;
using Tools.Command.Cmd2;
using CommonTools;
using static Tools.Command.Cmd2.PriorityCommand;
using static PelmeNex.Constants.CalibrationType;

namespace PelmeNex.Handler
{
    /// <summary>
    /// One instance drives one calibration at a time through its single state machine. CmdType and
    /// the calibrate index must be set before Start, because Init's entry action reads both to pick
    /// the flow and the form rows to clear, and later states read them again.
    /// </summary>
    class NormalModeHandler
    {
        /// <summary>
        /// Used as the log tag and passed with every PriorityCommand this class queues.
        /// </summary>
        private const string TAG = nameof(NormalModeHandler);

        // 电压标定相关命令
        /// <summary>
        /// 初始化所有串电压的校准系数
        /// </summary>
        private const string INITIALIZE_ALL_CALIBRATE_VALUE = "{\"protocol\":\"calibrate\",\"RW\":\"1\",\"C1\":0,\"C2\":0,\"C3\":0,\"C4\":0,\"C5\":0,\"C6\":0,\"C7\":0,\"C8\":0,\"C9\":0,\"C10\":0,\"C11\":0,\"C12\":0,\"C13\":0,\"C14\":0,\"C15\":0,\"C16\":0,\"C17\":0,\"C18\":0,\"C19\":0,\"C20\":0}";
        /// <summary>
        /// 初始化单个串电压的校准系数
        /// </summary>
        private const string INITIALIZE_SINGLE_CALIBRATE_VALUE = "{\"protocol\":\"calibrate\",\"RW\":\"1\",\"C{index}\":0}";
        /// <summary>
        /// 关闭GPS的命令
        /// </summary>
        private const string CLOSE_GPS_MODEL_STATE = "{\"protocol\":\"P_SET\",\"RW\":1,\"gprs_power\":0}";
        /// <summary>
        /// 打开GPS的命令
        /// </summary>
        private const string OPEN_GPS_MODEL_STATE = "{\"protocol\":\"P_SET\",\"RW\":1,\"gprs_power\":1}";
        /// <summary>
        /// 请求CELL_INFO的命令
        /// </summary>
        private const string REQUEST_CELL_INFO = "{\"protocol\":\"cellInfo\",\"RW\":\"0\"}";
        /// <summary>
        /// 电压缓存的最少次数
        /// </summary>
        private const int CALIBRATION_TIME = 1;
        /// <summary>
        /// 请求ADC的系数
        /// </summary>
        private const string REQUEST_ADC_COEFFI = "{\"protocol\":\"P_SYS_CFG\",\"RW\":0}";
        /// <summary>
        /// Per-string fragment appended after a calibrate header that has no closing brace.
        /// {value1} takes the 1-based string number and {value2} the correction, so index 2 with a
        /// correction of -5 becomes ,"C3":-5.
        /// </summary>
        private const string SINGLE_C_CALIBRATION_COMMAND = ",\"C{value1}\":{value2}";
        /// <summary>
        /// Fragment for one ADC coefficient. {value1} is the position counted from the first AD
        /// string, so with AD strings starting at index 15, string index 16 becomes adCcoeffi1.
        /// </summary>
        private const string SINGLE_ADC_COEFFICI_COMMAND = ",\"adCcoeffi{value1}\":{value2}";

        // 电流标定相关命令
        /// <summary>
        /// 初始化电流校准值
        /// </summary>
        private const string INIT_CALIBRATE_CURRENT = "{\"protocol\":\"calibrate\",\"RW\":\"1\",\"cur\":0}";

        // 温度标定相关命令
        /// <summary>
        /// 初始化单个温度校准值
        /// </summary>
        private const string INIT_SINGLE_CURRENT_CALIBRATE = "{\"protocol\":\"calibrate\",\"RW\":\"1\",\"{value1}\":0}";

        // 偏置电流标定
        private const string WRITE_ALL_CALIBRATE_1 = "{\"protocol\":\"calibrate\",\"RW\":1, \"key1\":value1}";

        /// <summary>
        /// 空调温度index
        /// </summary>
        public const int AIR_T_INDEX = 6;
        /// <summary>
        /// MOS温度index
        /// </summary>
        public const int MOS_T_INDEX = 7;
        /// <summary>
        /// Key of the air sensor. It is used both when its calibration is zeroed and when the new
        /// value is written, so the two writes target the same entry.
        /// </summary>
        private const string AIR_T_NAME = "airT";
        /// <summary>
        /// Key of the MOS sensor, with the same pairing between the clearing state and the writing
        /// state.
        /// </summary>
        private const string MOS_T_NAME = "mosT";
        /// <summary>
        /// Temperature fragment appended after a calibrate header. With mosT and a value of 3 it
        /// becomes ,"mosT":3.
        /// </summary>
        private const string TEMPERATURE_CALIBRATION_COMMAND = ",\"{value1}\":{value2}";

        // 读取校准系数
        private const string READ_CALIBRATE = "{\"protocol\":\"calibrate\"}";
        /// <summary>
        /// Four chains leave Init. Voltage runs from ReadTestVoltageCalibrate through OpenGPS to
        /// JudgeNeedCalibrateCurrent. Current runs from ReadTestCurrentCalibrate to
        /// GetTestCurrentValueWithCoefficient. Temperature runs from ReadTestTemperatureCalibrate
        /// to CalibrateTemperature and back to GetTestTemperature. Offset goes through
        /// ReadTestCurrentOffset and SetCurrentOffset. Success and Fail accept only Init.
        /// </summary>
        public enum State : int
        {
            Init,                                               // 初始化状态机

            ReadTestVoltageCalibrate,                           // 读取被测板子电压的校准系数
            CloseGPS,                                           // 关闭板子GPS
            GetTestVoltageValueWithoutCoefficient,              // 获取被测板子电压无校准系数的值
            JudgeBoardType,                                     // 判断电板类型: 换电普通板, 换电特殊板, 储能
            SetExchangeBatterySpecialBoardVoltage,              // 设置特殊板的电压信息
            CalibrateExchangeBatteryNormalString,               // 换电模式的标准板的电压校准
            GetStorageEnergyResistanceSamplingBit,              // 储能模式获取采样电阻所在位
            SetStorageEnergyNoResistanceSamplingBit,            // 储能模式设置非采样电阻位的电压校准值
            SetStorageEnergyResistanceSamplingBit,              // 储能模式设置标准板的电压与电阻采样位对应的值
            GetExchangeBatteryAdCcoeffi,                        // 获取板子的ADC的校准系数
            SetExchangeBatteryAdCcoeffi,                        // 设置板子的ADC的校准系数
            GetTestVoltageValueWithCoefficient,                 // 获取被测板子电压有校准系数的值
            OpenGPS,                                            // 打开板子GPS

            JudgeNeedCalibrateCurrent,                          // 判断是否需要进行电流校准

            ReadTestCurrentCalibrate,                           // 读取被测板子电流的校准
            ClearTestCurrentCalibrate,                          // 清除被测板子电流的校准值
            GetTestCurrentValueWithoutCoefficient,              // 获取被测板子电流无校准系数的值
            CalibrateCurrent,                                   // 标定电流值
            GetTestCurrentValueWithCoefficient,                 // 获取被测板子电流有校准系数的值

            ReadTestTemperatureCalibrate,                       // 读取被测板子温度的校准
            ClearTestTemperatureCalibrate,                      // 清除被测板子温度的校准值
            GetTestTemperature,                                 // 获取被测板子温度
            CalibrateTemperature,                               // 标定温度值

            ReadTestCurrentOffset,                               // 读取被测板子偏置电流
            SetCurrentOffset,                                   // 设置被测板子电流偏置

            Success,                                            // 成功状态
            Fail,                                               // 失败状态
        }

        /// <summary>
        /// Every configured state permits Init, so a new Start can leave any state. The same
        /// trigger can lead to different states depending on where it is fired; Success and Current
        /// are examples.
        /// </summary>
        public enum Trigger : int
        {
            Init,                                                       // 初始化触发器
            Voltage,                                                    // 校准电压触发器
            Current,                                                    // 校准电流触发器
            Temperature,                                                // 校准温度触发器
            CurrentOffset,                                              // 校准电流偏置触发器

            Next,                                                       // 进入下一级状态
            /// <summary>
            /// Only GetTestVoltageValueWithoutCoefficient permits Repeat. Reentry runs that state's
            /// exit and entry actions again, which resends the cell-info request.
            /// </summary>
            Repeat,                                                     // 再次进入当前状态
            /// <summary>
            /// From JudgeBoardType and from SetExchangeBatterySpecialBoardVoltage, this leads to
            /// CalibrateExchangeBatteryNormalString and selects its normal-board entry action.
            /// </summary>
            SetExchangeBatteryNormalBoard,                              // 设置普通板的状态（换电模式）
            /// <summary>
            /// When fired from JudgeBoardType this leads to SetExchangeBatterySpecialBoardVoltage.
            /// When fired from SetExchangeBatterySpecialBoardVoltage it leads to
            /// CalibrateExchangeBatteryNormalString and selects that state's special-board entry
            /// action.
            /// </summary>
            SetExchangeBatterySpecialBoard,                             // 设置特殊板的状态（换电模式）
            CalibrateNormalString,                                      // 校准普通串的状态
            CalibrateSpecialString,                                     // 校准特殊串的状态

            /// <summary>
            /// Besides ending runs, Success moves CalibrateTemperature back to GetTestTemperature.
            /// Only when fired from GetTestTemperature does this trigger reach State.Success.
            /// </summary>
            Success,                                                    // 成功
            Fail,                                                       // 失败
            /// <summary>
            /// Fired only by JudgeBoardType, for storage-energy products.
            /// </summary>
            GetStorageEnergyResistanceSamplingBit,                      // 获取储能采样电阻状态
        }

        /// <summary>
        /// The machine starts in Init without running Init's entry action. Start fires Init, and
        /// the permitted reentry runs exit and entry, which begins the run.
        /// </summary>
        private StateMachine<State, Trigger> _StateMachine = new StateMachine<State, Trigger>(State.Init);
        /// <summary>
        /// Provides mHostForm, through which every command is queued and the product type is read.
        /// </summary>
        private PluginController _pluginController;
        /// <summary>
        /// The form supplies reference values and the offset input, and shows notices, measured
        /// values and corrections.
        /// </summary>
        private PelmeNexForm _form;

        /// <summary>
        /// Reference readings from the form: string voltages, current, and the one temperature
        /// being calibrated. In this class they are filled only in Init's entry action.
        /// </summary>
        private StringInfo _standardStringInfo;
        /// <summary>
        /// Readings and coefficients from the board under test, plus CalibrateIndex. Reply checks
        /// and callbacks of the read states fill it, and later states of the same run reuse it.
        /// </summary>
        private StringInfoWithCoeffi _testStringInfo;

        // 校准命令类型
        private int _cmdType = -1;
        /// <summary>
        /// Read by Init's entry action to choose the flow, and again by JudgeNeedCalibrateCurrent.
        /// A change during a voltage run therefore decides whether current calibration follows.
        /// </summary>
        public int CmdType
        {
            get { return _cmdType; }
            set { _cmdType = value; }
        }
        /// <summary>
        /// Both info objects are created once and reused. Each Init clears them instead of
        /// replacing them.
        /// </summary>
        public NormalModeHandler(PluginController pluginController, PelmeNexForm form)
        {
            _pluginController = pluginController;
            _form = form;

            _standardStringInfo = new StringInfo();
            _testStringInfo = new StringInfoWithCoeffi();

            // Configuration happens once, here. The machine then stays idle in Init until Start.
            InitStateMachine();
        }

        /// <summary>
        /// -1 means every string. Otherwise this is a 0-based index into the board's strings or
        /// temperature sensors.
        /// </summary>
        public void SetCalibrateIndex(int index) => _testStringInfo.CalibrateIndex = index;

        /// <summary>
        /// Init permits reentry, so Start can restart a run from Init. It also resets the cached
        /// data and the UI.
        /// </summary>
        public void Start() => _StateMachine.Fire(Trigger.Init);

        /// <summary>
        /// 初始化状态机配置
        /// </summary>
        private void InitStateMachine()
        {
            // 初始状态
            _StateMachine.Configure(State.Init)
                .PermitReentry(Trigger.Init)
                .Permit(Trigger.Voltage, State.ReadTestVoltageCalibrate)
                .Permit(Trigger.Current, State.ReadTestCurrentCalibrate)
                .Permit(Trigger.Temperature, State.ReadTestTemperatureCalibrate)
                .Permit(Trigger.CurrentOffset, State.ReadTestCurrentOffset)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // Runs on every Start. The notice log and both info objects are cleared first,
                    // so readings from an earlier run stay out of this one.
                    _form.ClearNotice();

                    _standardStringInfo.Clear();
                    _testStringInfo.Clear();

                    _form.AppendNotice("初始化所有系数....");
                    // An unknown CmdType fires nothing and leaves the machine idle in Init.
                    switch (CmdType)
                    {
                        // A full voltage run also parses the reference current, because it
                        // continues into current calibration.
                        case CALIBRATION_VOLTAGE:
                            {
                                // A full voltage run clears every test row and diff row. The
                                // single-string case below clears only the row at CalibrateIndex.
                                _form.ClearTestVoltages();
                                _form.ClearDiffVoltages();

                                // Current rows are blanked as well, because this run may continue
                                // into current calibration and fill them again.
                                _form.UpdateWholeTestCurrent("");
                                _form.UpdateCurrentDiff("");

                                // 解析并保存标准板的电压
                                _standardStringInfo.ParseVoltageCache(_form.GetAllStandardVoltages());
                                _standardStringInfo.ParseCurrentCache(_form.GetStandardCurrent());

                                // Leads to ReadTestVoltageCalibrate, whose entry action sends the
                                // first board command.
                                _StateMachine.Fire(Trigger.Voltage);
                                break;
                            }
                        // Only voltages are parsed here. JudgeNeedCalibrateCurrent ends this flow
                        // in Success after the voltage work, so no reference current is needed.
                        case CALIBRATION_VOLTAGE_SINGLE:
                            {
                                // CalibrateIndex has not been range-checked at this point.
                                // GetTestVoltageValueWithoutCoefficient checks it against the
                                // board's string count later.
                                _form.ClearTestVoltages(_testStringInfo.CalibrateIndex);
                                _form.ClearDiffVoltages(_testStringInfo.CalibrateIndex);

                                // 解析并保存标准板的电压
                                _standardStringInfo.ParseVoltageCache(_form.GetAllStandardVoltages());

                                _StateMachine.Fire(Trigger.Voltage);


                                break;
                            }
                        // A current-only run needs just the reference current, so the voltage rows
                        // are left as they are.
                        case CALIBRATION_CURRENT:
                            {
                                _form.UpdateWholeTestCurrent("");
                                _form.UpdateCurrentDiff("");

                                // 解析并保存电流
                                _standardStringInfo.ParseCurrentCache(_form.GetStandardCurrent());

                                _StateMachine.Fire(Trigger.Current);
                                break;
                            }
                        case CALIBRATION_TEMPERATURE:
                            {
                                // Only the row of the sensor being calibrated is cleared, and its
                                // reference is read from the same row.
                                _form.ClearTestTemperature(_testStringInfo.CalibrateIndex);
                                _form.ClearDiffTemperature(_testStringInfo.CalibrateIndex);

                                string standardTemperature = _form.GetStandardTemperature(_testStringInfo.CalibrateIndex);

                                // Stays 0 when parsing fails, but the run then ends in Fail, so
                                // that 0 is never stored.
                                int standardTempValue = 0;
                                // A missing or non-integer reference temperature fails the run
                                // before any command is sent.
                                if (string.IsNullOrEmpty(standardTemperature) || !int.TryParse(standardTemperature, out standardTempValue))
                                {
                                    _StateMachine.Fire(Trigger.Fail);
                                    break;
                                }
                                // Indexes 6 and 7 are the air and MOS sensors and store into named
                                // fields; any other index stores into TTS. For example, index 6
                                // sets AirT, and index 2 sets TTS[2], which CalibrateTemperature
                                // later writes under key T3.
                                if (_testStringInfo.CalibrateIndex == AIR_T_INDEX)
                                {
                                    _standardStringInfo.AirT = standardTempValue;
                                }
                                else if (_testStringInfo.CalibrateIndex == MOS_T_INDEX)
                                {
                                    _standardStringInfo.MosT = standardTempValue;
                                }
                                else
                                {
                                    // The calibrate index picks the array slot for string
                                    // temperatures. It must be inside the TTS bounds.
                                    _standardStringInfo.TTS[_testStringInfo.CalibrateIndex] = standardTempValue;
                                }

                                _StateMachine.Fire(Trigger.Temperature);
                                break;
                            }
                        // No reference is read here. SetCurrentOffset takes the offset from the
                        // form when it builds its command.
                        case CALIBRATION_CURRENT_OFFSET:
                            {
                                _form.ClearCurrentOffset();
                                _StateMachine.Fire(Trigger.CurrentOffset);
                                break;
                            }
                    }
                })
                .OnExit(() =>
                {
                    // In this machine, exit actions only log. All work is done in entry actions
                    // and command callbacks.
                    Log.Debug(TAG, "State.Init Exit");
                });

            // Reads the board's stored calibration before anything is changed. The reply check
            // parses the coefficients into _testStringInfo. A calibrate reply that cannot be
            // parsed is rejected in the same way as a reply of another protocol.
            _StateMachine.Configure(State.ReadTestVoltageCalibrate)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.CloseGPS)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("读取电压系数....");

                    // The command is queued on the host form. The first lambda decides whether a
                    // reply answers it, the second runs for an accepted reply, and the third runs
                    // when the command fails. Every state below uses the same shape.
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(READ_CALIBRATE, 5, TAG,
                        (result) =>
                        {
                            // HandleDictionaryReply turns the reply into a string dictionary, and
                            // IsContain checks that its protocol entry equals calibrate.
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                // 解析系数
                                if (_testStringInfo.ParseCalibrateCoefficient(mDict))
                                {
                                    return true;
                                }
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            // Every callback checks the current state first. Late replies or
                            // timeouts from an earlier state, or from an earlier run, are then
                            // ignored instead of firing triggers the current state does not
                            // permit.
                            if (_StateMachine.State != State.ReadTestVoltageCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电压系数成功");
                            // Leads to CloseGPS.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.ReadTestVoltageCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电压系数失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.ReadTestVoltageCalibrate Exit");
                });

            // Writes gprs_power 0 before the voltages are sampled. Only the voltage paths that
            // reach OpenGPS write it back to 1.
            _StateMachine.Configure(State.CloseGPS)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.GetTestVoltageValueWithoutCoefficient)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("关闭GPS....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(CLOSE_GPS_MODEL_STATE, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            // Any P_SET reply is accepted; the returned gprs_power value is not
                            // checked.
                            if (IsContain(mDict, "protocol", "P_SET"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.CloseGPS)
                            {
                                return;
                            }

                            // The sleeps block the callback thread for 3 s while GPS power
                            // settles, before the voltages are sampled.
                            _form.AppendNotice("等待3s获取板子电压");
                            System.Threading.Thread.Sleep(1000);
                            _form.AppendNotice("等待2s获取板子电压");
                            System.Threading.Thread.Sleep(1000);
                            _form.AppendNotice("等待1s获取板子电压");
                            System.Threading.Thread.Sleep(1000);

                            // After the 3 s countdown, leads to the first voltage reading.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.CloseGPS)
                            {
                                return;
                            }

                            _form.AppendNotice("关闭GPS失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.CloseGPS Exit");
                });

            // Takes the board's voltages before any correction is written in this run. The reply
            // check caches them through ParseVoltageCache, and a cellInfo reply that fails to
            // parse is rejected.
            _StateMachine.Configure(State.GetTestVoltageValueWithoutCoefficient)
                .Permit(Trigger.Init, State.Init)
                .PermitReentry(Trigger.Repeat)
                .Permit(Trigger.Next, State.JudgeBoardType)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("获取被测板子电压值....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                        (result) =>
                        {
                            // Cell-info replies serve the voltage, current and temperature states
                            // alike. Each read state parses only the part it needs.
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "cellInfo"))
                            {
                                if (_testStringInfo.ParseVoltageCache(mDict))
                                {
                                    return true;
                                }
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetTestVoltageValueWithoutCoefficient)
                            {
                                return;
                            }

                            // With CALIBRATION_TIME at 1, this state repeats until at least one
                            // cell-info sample has been cached. Each repeat waits 1.5 s on the
                            // callback thread.
                            if (_testStringInfo.CacheTime < CALIBRATION_TIME)
                            {
                                _form.AppendNotice("准备等待1500ms");

                                System.Threading.Thread.Sleep(1500);
                                _StateMachine.Fire(Trigger.Repeat);
                                return;
                            }

                            // 更新被标定板子的电压信息
                            _form.UpdateTestVoltageViews(_testStringInfo.StringVoltages, 0, _testStringInfo.StringCount);

                            // -1 is the calibrate-all marker. Any other index must name an
                            // existing string.
                            if (_testStringInfo.CalibrateIndex >= -1 && _testStringInfo.CalibrateIndex < _testStringInfo.StringCount)
                            {
                                // This is the only range check on CalibrateIndex in the voltage
                                // flow, and later states rely on it. For example, with 16 strings,
                                // indexes -1 to 15 pass and 16 fails.
                                _StateMachine.Fire(Trigger.Next);
                            }
                            else
                            {
                                _form.AppendNotice($"测试板电压索引 {_testStringInfo.CalibrateIndex} 超过范围");
                                _StateMachine.Fire(Trigger.Fail);
                            }
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetTestVoltageValueWithoutCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("获取测试板信息失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetTestVoltageValueWithoutCoefficient Exit");
                });

            // Routing only, with no board I/O. The product type from the host and IsSpecialString
            // from the cached reading choose one of three voltage paths.
            _StateMachine.Configure(State.JudgeBoardType)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.SetExchangeBatteryNormalBoard, State.CalibrateExchangeBatteryNormalString)
                .Permit(Trigger.SetExchangeBatterySpecialBoard, State.SetExchangeBatterySpecialBoardVoltage)
                .Permit(Trigger.GetStorageEnergyResistanceSamplingBit, State.GetStorageEnergyResistanceSamplingBit)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // This guards against re-entrant firing. The parse and reply callbacks may run
                    // after the state has already moved on.
                    if (_StateMachine.State != State.JudgeBoardType)
                    {
                        return;
                    }

                    // If the product type is neither ExchangeBattery nor StorageEnergy, no trigger
                    // fires and the machine stays in JudgeBoardType with no result.
                    if (_pluginController.mHostForm.GetProductType() == ProductType.ExchangeBattery)
                    {
                        _form.AppendNotice("判断板子是否为换电特殊串....");

                        // 换电特殊板
                        if (_testStringInfo.IsSpecialString)
                        {
                            // Special boards first go through
                            // SetExchangeBatterySpecialBoardVoltage, which splits the work by
                            // CalibrateIndex.
                            _StateMachine.Fire(Trigger.SetExchangeBatterySpecialBoard);
                        }
                        else
                        {
                            // 换电普通板
                            _StateMachine.Fire(Trigger.SetExchangeBatteryNormalBoard);
                        }
                    }
                    else if (_pluginController.mHostForm.GetProductType() == ProductType.StorageEnergy)
                    {
                        _form.AppendNotice("当前产品为储能产品....");

                        // 储能产品
                        _StateMachine.Fire(Trigger.GetStorageEnergyResistanceSamplingBit);
                    }
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.JudgeBoardType Exit");
                });

            // Asks a storage-energy board which strings are resistance-sampling bits. The reply
            // check only matches the protocol; the bits are parsed in the success callback.
            _StateMachine.Configure(State.GetStorageEnergyResistanceSamplingBit)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.SetStorageEnergyNoResistanceSamplingBit)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("获取储能采样电阻bit位....");
                    // A read with no RW field, unlike the write commands in this class.
                    string command = "{\"protocol\":\"P_SYS_CFG_0x54\"}";
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(command, 5, TAG,
                        (result) =>
                        {
                            var dict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(dict, "protocol", "P_SYS_CFG_0x54"))
                            {
                                return true;
                            }
                            return false;

                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetStorageEnergyResistanceSamplingBit)
                            {
                                return;
                            }
                            _form.AppendNotice("读取采样电阻bit位成功");

                            // The reply is converted again here because the check lambda's
                            // dictionary is local to that lambda.
                            var mDict = HandleDictionaryReply<string, string>(result);
                            // The indexer throws if the reply lacks "resistanceState". The
                            // exception is not caught here.
                            _testStringInfo.ParseStorageEnergyResistanceSamplingBit(mDict["resistanceState"]);

                            // Leads to SetStorageEnergyNoResistanceSamplingBit, which uses the
                            // parsed bits to skip strings.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetStorageEnergyResistanceSamplingBit)
                            {
                                return;
                            }
                            _form.AppendNotice("读取采样电阻bit位失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetStorageEnergyEnergyResistanceSamplingBit Exit");
                });

            // Writes the storage-energy voltage corrections in one calibrate command. Here
            // CalcVoltageDiffWithCoeffi is called with true as its last argument; the
            // exchange-battery paths pass false.
            _StateMachine.Configure(State.SetStorageEnergyNoResistanceSamplingBit)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.SetStorageEnergyResistanceSamplingBit)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置储能采样bq位的电压值....");

                    StringBuilder sb = new StringBuilder();
                    // The header has no closing brace. Each fragment starts with a comma, and the
                    // brace is appended after the loop. For example, strings 0 and 1 with
                    // corrections 4 and -2 give the header, then ,"C1":4,"C2":-2}.
                    sb.AppendLine("{\"protocol\":\"calibrate\",\"RW\":1");

                    // -1 means calibrate all strings. Resistance-sampling bits are skipped because
                    // they get no voltage correction.
                    if (_testStringInfo.CalibrateIndex == CALIBRATE_ALL_STRING_INDEX)
                    {
                        // If every string is a resistance bit, the loop appends nothing, and the
                        // command is sent with only the header and the brace.
                        for (int i = 0; i < _testStringInfo.StringCount; i++)
                        {
                            if (_testStringInfo.IsStorageEnergyResistanceSampleBit(i))
                            {
                                Log.Warn(TAG, "储能电阻位,该位不进行电压校准, index: " + i);
                                continue;
                            }

                            int voltageDiff = CommonUtil.CalcVoltageDiffWithCoeffi(_standardStringInfo, _testStringInfo, i, true);

                            Log.Debug(TAG, "设置储能电压校准系数, index: " + i + " ,voltageDiff: " + voltageDiff);
                            // The diff row is updated before the board confirms the write, so it
                            // also shows corrections from a write that later fails.
                            _form.UpdateVoltageDiffByIndex(i, voltageDiff);
                            sb.Append(SINGLE_C_CALIBRATION_COMMAND
                                .Replace("{value1}", (i + 1) + "")
                                .Replace("{value2}", voltageDiff + ""));
                        }
                    }
                    else
                    {
                        // A single index that sits on a resistance bit sends nothing and moves
                        // straight on.
                        if (_testStringInfo.IsStorageEnergyResistanceSampleBit(_testStringInfo.CalibrateIndex))
                        {
                            // Firing Next here skips the command entirely and moves to
                            // SetStorageEnergyResistanceSamplingBit.
                            _StateMachine.Fire(Trigger.Next);
                            return;
                        }

                        // No range check is done here, because
                        // GetTestVoltageValueWithoutCoefficient already failed the run for indexes
                        // outside -1 to StringCount-1.
                        int voltageDiff = CommonUtil.CalcVoltageDiffWithCoeffi(_standardStringInfo, _testStringInfo,
                            _testStringInfo.CalibrateIndex, true);
                        _form.UpdateVoltageDiffByIndex(_testStringInfo.CalibrateIndex, voltageDiff);

                        sb.Append(SINGLE_C_CALIBRATION_COMMAND
                               .Replace("{value1}", (_testStringInfo.CalibrateIndex + 1) + "")
                               .Replace("{value2}", voltageDiff + ""));
                    }

                    sb.Append("}");
                    Log.Debug(TAG, "电压校准命令内容: " + sb.ToString());

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(sb.ToString(), 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {

                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.SetStorageEnergyNoResistanceSamplingBit)
                            {
                                return;
                            }
                            _form.AppendNotice("设置储能bq串电压成功");

                            // Leads to SetStorageEnergyResistanceSamplingBit.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.SetStorageEnergyNoResistanceSamplingBit)
                            {
                                return;
                            }
                            _form.AppendNotice("设置储能bq串电压失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));

                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.SetStorageEnergyNoResistanceSamplingBit Exit");
                });

            // There is no board I/O in this state. It passes straight through to OpenGPS.
            _StateMachine.Configure(State.SetStorageEnergyResistanceSamplingBit)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.OpenGPS)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置储能采样电阻的电压值....");
                    // Leads to OpenGPS, so storage-energy runs skip the ADC states and the
                    // corrected voltage read-back.
                    _StateMachine.Fire(Trigger.Next);
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.SetStorageEnergyNoResistanceSamplingBit Exit");
                });


            // Routes special exchange-battery boards without sending anything. From here, both
            // SetExchangeBatteryNormalBoard and SetExchangeBatterySpecialBoard lead to
            // CalibrateExchangeBatteryNormalString; the trigger only selects which of its entry
            // actions runs.
            _StateMachine.Configure(State.SetExchangeBatterySpecialBoardVoltage)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.SetExchangeBatteryNormalBoard, State.CalibrateExchangeBatteryNormalString)
                .Permit(Trigger.CalibrateSpecialString, State.GetExchangeBatteryAdCcoeffi)
                .Permit(Trigger.SetExchangeBatterySpecialBoard, State.CalibrateExchangeBatteryNormalString)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    if (_StateMachine.State != State.SetExchangeBatterySpecialBoardVoltage)
                    {
                        return;
                    }

                    _form.AppendNotice("校准特殊板的电压....");
                    if (_testStringInfo.CalibrateIndex == CALIBRATE_ALL_STRING_INDEX)
                    {
                        _form.AppendNotice("校准特殊板的所有电压");
                        // Leads to the entry action that writes C1 to C15 and then continues to
                        // the AD strings.
                        _StateMachine.Fire(Trigger.SetExchangeBatterySpecialBoard);
                    }
                    else if (_testStringInfo.CalibrateIndex >= 0 && _testStringInfo.CalibrateIndex < _testStringInfo.StringCount)
                    {
                        // On special boards, indexes 15 and 16 are the AD-measured strings and go
                        // through the ADC-coefficient path. All other indexes use the normal C-key
                        // path.
                        if (_testStringInfo.CalibrateIndex == 15 || _testStringInfo.CalibrateIndex == 16)
                        {
                            _form.AppendNotice("校准特殊板的特殊串的电压");
                            // Goes straight to reading the ADC coefficients; no C key is written
                            // in this case.
                            _StateMachine.Fire(Trigger.CalibrateSpecialString);
                        }
                        else
                        {
                            _form.AppendNotice("校准特殊板的普通串的电压");
                            // A single non-AD string on a special board is handled exactly like a
                            // string on a normal board.
                            _StateMachine.Fire(Trigger.SetExchangeBatteryNormalBoard);
                        }
                    }
                    else
                    {
                        // The notice shows the 1-based string number.
                        _form.AppendNotice("校准特殊板指定串错误: " + (_testStringInfo.CalibrateIndex + 1));
                        _StateMachine.Fire(Trigger.Fail);
                    }
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.SetSpecialBoardVoltage Exit");
                });

            // Has two entry actions, chosen by the entering trigger. The special-board action
            // writes C1 to C15 and continues to GetExchangeBatteryAdCcoeffi. The normal-board
            // action writes all strings or the chosen one and continues to the corrected
            // read-back.
            _StateMachine.Configure(State.CalibrateExchangeBatteryNormalString)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.GetTestVoltageValueWithCoefficient)
                .Permit(Trigger.CalibrateSpecialString, State.GetExchangeBatteryAdCcoeffi)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntryFrom(Trigger.SetExchangeBatterySpecialBoard, () =>
                {
                    // Reached only when a special board is calibrated as a whole, that is, with
                    // CalibrateIndex -1.
                    _form.AppendNotice("校准特殊板的所有普通串的电压....");

                    // Strings 0 to 14 are the ones covered by C keys. Strings from 15 onward are
                    // calibrated through adCcoeffi instead.
                    int batterySegNumber = 15;

                    StringBuilder sb = new StringBuilder();

                    // AppendLine puts a newline after the header. The receiver has to accept that
                    // whitespace inside the JSON.
                    sb.AppendLine("{\"protocol\":\"calibrate\",\"RW\":1");
                    // The loop bound is fixed and does not read StringCount, so C1 to C15 are
                    // always written here.
                    for (int i = 0; i < batterySegNumber; i++)
                    {
                        int voltageDiff = CommonUtil.CalcVoltageDiffWithCoeffi(_standardStringInfo, _testStringInfo, i, false);
                        // Rows 0 to 14 get their corrections here; rows from 15 onward are filled
                        // by ConstructAdCcoeffiCommand.
                        _form.UpdateVoltageDiffByIndex(i, voltageDiff);
                        sb.Append(SINGLE_C_CALIBRATION_COMMAND
                            .Replace("{value1}", (i + 1) + "")
                            .Replace("{value2}", voltageDiff + ""));
                    }

                    sb.Append("}");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(sb.ToString(), 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.CalibrateExchangeBatteryNormalString)
                            {
                                return;
                            }
                            // There is no notice on success. The AD coefficients are read next,
                            // and their write leads on to the corrected read-back.
                            _StateMachine.Fire(Trigger.CalibrateSpecialString);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.CalibrateExchangeBatteryNormalString)
                            {
                                return;
                            }
                            _form.AppendNotice("设置串电压失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnEntryFrom(Trigger.SetExchangeBatteryNormalBoard, () =>
                {
                    // Reached from JudgeBoardType for normal boards, and from
                    // SetExchangeBatterySpecialBoardVoltage for a single non-AD string on a
                    // special board.
                    _form.AppendNotice("校准普通板的普通串的电压....");

                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("{\"protocol\":\"calibrate\",\"RW\":1");

                    if (_testStringInfo.CalibrateIndex == CALIBRATE_ALL_STRING_INDEX)
                    {
                        // Every string up to StringCount is written, including any from 15 onward,
                        // because this path does not split off AD strings.
                        for (int i = 0; i < _testStringInfo.StringCount; i++)
                        {
                            int voltageDiff = CommonUtil.CalcVoltageDiffWithCoeffi(_standardStringInfo, _testStringInfo, i, false);
                            _form.UpdateVoltageDiffByIndex(i, voltageDiff);
                            sb.Append(SINGLE_C_CALIBRATION_COMMAND
                                .Replace("{value1}", (i + 1) + "")
                                .Replace("{value2}", voltageDiff + ""));
                        }
                    }
                    else
                    {
                        // Here CalibrateIndex is between 0 and StringCount-1, as checked in
                        // GetTestVoltageValueWithoutCoefficient.
                        int voltageDiff = CommonUtil.CalcVoltageDiffWithCoeffi(_standardStringInfo, _testStringInfo, _testStringInfo.CalibrateIndex, false);
                        _form.UpdateVoltageDiffByIndex(_testStringInfo.CalibrateIndex, voltageDiff);

                        sb.Append(SINGLE_C_CALIBRATION_COMMAND
                               .Replace("{value1}", (_testStringInfo.CalibrateIndex + 1) + "")
                               .Replace("{value2}", voltageDiff + ""));
                    }

                    sb.Append("}");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(sb.ToString(), 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.CalibrateExchangeBatteryNormalString)
                            {
                                return;
                            }
                            _form.AppendNotice("设置串电压成功");

                            // Leads to GetTestVoltageValueWithCoefficient, which reads the
                            // corrected voltages.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.CalibrateExchangeBatteryNormalString)
                            {
                                return;
                            }
                            _form.AppendNotice("设置串电压失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.CalibrateNormalString Exit");
                });

            // Reads the board's present ADC coefficients. ParseAdCcoefficient fills
            // _testStringInfo inside the reply check, and CalcAdcCoefficient later scales the
            // values stored there.
            _StateMachine.Configure(State.GetExchangeBatteryAdCcoeffi)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.SetExchangeBatteryAdCcoeffi)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("请求特殊串的校准系数....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_ADC_COEFFI, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "P_SYS_CFG"))
                            {
                                // 解析系数
                                if (_testStringInfo.ParseAdCcoefficient(mDict))
                                {
                                    return true;
                                }
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetExchangeBatteryAdCcoeffi)
                            {
                                return;
                            }

                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetExchangeBatteryAdCcoeffi)
                            {
                                return;
                            }

                            // Fails without a notice line, unlike most states.
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetAdCcoeffi Exit");
                });

            // Writes the scaled ADC coefficients: all of them for CalibrateIndex -1, or the one
            // for the chosen AD string.
            _StateMachine.Configure(State.SetExchangeBatteryAdCcoeffi)
              .Permit(Trigger.Init, State.Init)
              .Permit(Trigger.Next, State.GetTestVoltageValueWithCoefficient)
              .Permit(Trigger.Fail, State.Fail)
              .OnEntry(() =>
              {
                  _form.AppendNotice("设置特殊串的校准系数....");
                  string command = ConstructAdCcoeffiCommand(_testStringInfo.CalibrateIndex);
                  // An empty command means the index is outside the AD range or a measured AD
                  // voltage was zero. The run then fails without sending anything.
                  if (string.IsNullOrEmpty(command))
                  {
                      _form.AppendNotice("发送AdcCoeffi校准命令失败");
                      _StateMachine.Fire(Trigger.Fail);
                      return;
                  }

                  _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(command, 5, TAG,
                      (result) =>
                      {
                          var mDict = HandleDictionaryReply<string, string>(result);
                          if (IsContain(mDict, "protocol", "P_SYS_CFG"))
                          {
                              return true;
                          }
                          return false;
                      },
                      (cmd, result) =>
                      {
                          if (_StateMachine.State != State.SetExchangeBatteryAdCcoeffi)
                          {
                              return;
                          }

                          _form.AppendNotice("AdCcoeffi校准成功");

                          // Leads to the corrected voltage read-back.
                          _StateMachine.Fire(Trigger.Next);
                      },
                      (cmd) =>
                      {
                          if (_StateMachine.State != State.SetExchangeBatteryAdCcoeffi)
                          {
                              return;
                          }

                          _form.AppendNotice("AdCcoeffi校准失败");
                          _StateMachine.Fire(Trigger.Fail);
                      }, 3, 2000));
              })
              .OnExit(() =>
              {
                  Log.Debug(TAG, "State.SetAdCcoeffi Exit");
              });

            // Reads the voltages after the corrections were written. The reply check parses
            // nothing; the success callback hands the raw reply dictionary to the form.
            _StateMachine.Configure(State.GetTestVoltageValueWithCoefficient)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.OpenGPS)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("获取校准后的串电压值....");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "cellInfo"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetTestVoltageValueWithCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("获取CellInfo成功");
                            // 更新被标定板子的电压信息
                            _form.UpdateTestVoltageViews((Dictionary<string, string>)result);

                            // Leads to OpenGPS.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetTestVoltageValueWithCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("获取CellInfo数据失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));

                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetTestVoltageValueWithCoefficient Exit");
                });

            // Writes gprs_power back to 1. Reached from the exchange-battery read-back and from
            // the storage-energy path. Unlike CloseGPS, it waits no settling time.
            _StateMachine.Configure(State.OpenGPS)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.JudgeNeedCalibrateCurrent)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("打开GPS....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(OPEN_GPS_MODEL_STATE, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "P_SET"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.OpenGPS)
                            {
                                return;
                            }
                            // Leads to JudgeNeedCalibrateCurrent, which decides between current
                            // calibration and Success.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.OpenGPS)
                            {
                                return;
                            }

                            _form.AppendNotice("打开GPS失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.OpenGPS Exit");
                });

            _StateMachine.Configure(State.JudgeNeedCalibrateCurrent)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Current, State.ClearTestCurrentCalibrate)
                .Permit(Trigger.Next, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("判断是否需要进行电流校准....");

                    // Single-string voltage calibration stops after the voltage work. A full
                    // voltage run continues into current calibration, skipping the initial current
                    // read.
                    if (CmdType == CALIBRATION_VOLTAGE_SINGLE)
                    {
                        _form.AppendNotice("不进行电流校准");
                        _StateMachine.Fire(Trigger.Next);
                    }
                    else
                    {
                        _form.AppendNotice("需要进行电流校准");
                        // From this state, Trigger.Current leads to ClearTestCurrentCalibrate, not
                        // to ReadTestCurrentCalibrate as it does from Init.
                        _StateMachine.Fire(Trigger.Current);
                    }
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.JudgeNeedCalibrateCurrent Exit");
                });


            // First state of a current-only run. The reply check accepts any calibrate reply and
            // parses nothing, so this state only confirms that the board answers before its
            // current calibration is zeroed.
            _StateMachine.Configure(State.ReadTestCurrentCalibrate)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.ClearTestCurrentCalibrate)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("读取电流系数....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(READ_CALIBRATE, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.ReadTestCurrentCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流系数成功");
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.ReadTestCurrentCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流系数失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.ReadTestCurrentCalibrate Exit");
                });

            // Writes cur as 0 before the current is read; CalibrateCurrent later writes a new cur
            // computed from that reading. The 1 s wait in the success callback comes before the
            // reading.
            _StateMachine.Configure(State.ClearTestCurrentCalibrate)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.GetTestCurrentValueWithoutCoefficient)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("清空电流系数....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(INIT_CALIBRATE_CURRENT, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.ClearTestCurrentCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("等待1s获取电流值");
                            System.Threading.Thread.Sleep(1000);
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.ClearTestCurrentCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("清空电流系数失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.ClearTestCurrentCalibrate Exit");
                });

            // The reply check parses the cur entry into Current. A cellInfo reply without cur
            // makes the indexer throw inside the check.
            _StateMachine.Configure(State.GetTestCurrentValueWithoutCoefficient)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.CalibrateCurrent)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("请求电流值....");

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "cellInfo"))
                            {
                                if (_testStringInfo.ParseCurrentCache(mDict["cur"]))
                                {
                                    return true;
                                }
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetTestCurrentValueWithoutCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流成功");
                            // Shows the parsed integer Current, which CalibrateCurrent divides by.
                            _form.UpdateWholeTestCurrent($"{_testStringInfo.Current}");

                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetTestCurrentValueWithoutCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetTestCurrentValueWithoutCoefficient Exit");
                });

            // Computes the cur correction from the form's reference current and the reading just
            // taken, then writes it. The try covers the parse, the arithmetic and the queuing, and
            // any exception becomes Fail.
            _StateMachine.Configure(State.CalibrateCurrent)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.GetTestCurrentValueWithCoefficient)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("计算标定电流值....");

                    // The zero check below keeps the ratio from dividing by a measured current of
                    // 0.
                    try
                    {
                        // 计算电流
                        if (_testStringInfo.Current == 0)
                        {
                            _form.AppendNotice("读取电流为0, 标定失败");
                            _StateMachine.Fire(Trigger.Fail);
                            return;
                        }

                        // 计算电流的校准值
                        int standardCurrent = int.Parse(_form.GetStandardCurrent());
                        // int.Parse above throws for empty or non-integer reference text, and the
                        // catch turns that into Fail.
                        int testBoardCurrent = _testStringInfo.Current;
                        // The correction is in parts per thousand of the reference-to-measured
                        // ratio. Example: reference 1050, measured 1000 gives (1.05 - 1) * 1000 =
                        // 50. Math.Abs makes an opposite sign on the two readings give the same
                        // correction as matching signs.
                        int currentDifference = (int)(((Math.Abs(standardCurrent * 1.0 / testBoardCurrent) - 1) * 1000));
                        // The int cast truncates toward zero. For example, reference 1003 and
                        // measured 1500 give (0.66867 - 1) * 1000 = -331.3, which is shown and
                        // written as -331.
                        _form.UpdateCurrentDiff($"{currentDifference}");

                        // 校准电流
                        string command = "{\"protocol\":\"calibrate\",\"RW\": 1,\"cur\":{value}}";
                        command = command.Replace("{value}", currentDifference + "");
                        // For example, a correction of 50 sends {"protocol":"calibrate","RW":
                        // 1,"cur":50}.
                        _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(command, 5, TAG,
                            (result) =>
                            {
                                var mDict = HandleDictionaryReply<string, string>(result);
                                if (IsContain(mDict, "protocol", "calibrate"))
                                {
                                    return true;
                                }
                                return false;
                            },
                            (cmd, result) =>
                            {
                                if (_StateMachine.State != State.CalibrateCurrent)
                                {
                                    return;
                                }
                                _form.AppendNotice("电流标定成功");
                                // Leads to the read-back of the corrected current.
                                _StateMachine.Fire(Trigger.Next);
                            },
                            (cmd) =>
                            {
                                if (_StateMachine.State != State.CalibrateCurrent)
                                {
                                    return;
                                }
                                _form.AppendNotice("电流标定失败");
                                _StateMachine.Fire(Trigger.Fail);
                            }, 3, 2000));
                    }
                    catch
                    {
                        // The state check is kept so a catch that runs after a transition does not
                        // fire Fail from some other state.
                        if (_StateMachine.State != State.CalibrateCurrent)
                        {
                            return;
                        }
                        _form.AppendNotice("计算标定电流值出错");
                        _StateMachine.Fire(Trigger.Fail);
                    }
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.CalibrateCurrent Exit");
                });

            // Reads the current again after the write. The reply check parses nothing, and the
            // success callback shows the raw cur entry.
            _StateMachine.Configure(State.GetTestCurrentValueWithCoefficient)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("请求校准后的电流值....");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "cellInfo"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetTestCurrentValueWithCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流成功");
                            _form.UpdateWholeTestCurrent(((Dictionary<string, string>)result)["cur"]);

                            // Leads to Success, which ends both current-only runs and full voltage
                            // runs.
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetTestCurrentValueWithCoefficient)
                            {
                                return;
                            }

                            _form.AppendNotice("读取电流失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetTestCurrentValueWithCoefficient Exit");
                });

            // Like the current read, this only confirms a calibrate reply; no temperature
            // coefficient is parsed.
            _StateMachine.Configure(State.ReadTestTemperatureCalibrate)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.ClearTestTemperatureCalibrate)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("读取温度系数....");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(READ_CALIBRATE, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.ReadTestTemperatureCalibrate)
                            {
                                return;
                            }
                            _form.AppendNotice("读取温度系数成功");
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.ReadTestTemperatureCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("读取温度系数失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.ReadTestTemperatureCalibrate Exit");
                });

            // Zeroes the calibration of the one sensor chosen by CalibrateIndex before it is read.
            // This clear command carries RW as the string "1", as the constant defines it.
            _StateMachine.Configure(State.ClearTestTemperatureCalibrate)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.GetTestTemperature)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("初始化标定温度....");

                    // For example, index 6 gives key airT, index 7 gives mosT, and index 2 gives
                    // T3.
                    string command = "";
                    if (_testStringInfo.CalibrateIndex == AIR_T_INDEX)
                    {
                        command = INIT_SINGLE_CURRENT_CALIBRATE.Replace("{value1}", AIR_T_NAME);
                    }
                    else if (_testStringInfo.CalibrateIndex == MOS_T_INDEX)
                    {
                        command = INIT_SINGLE_CURRENT_CALIBRATE.Replace("{value1}", MOS_T_NAME);
                    }
                    else
                    {
                        // Same key mapping as in CalibrateTemperature. Clearing and writing must
                        // target the same key.
                        command = INIT_SINGLE_CURRENT_CALIBRATE.Replace("{value1}", $"T{_testStringInfo.CalibrateIndex + 1}");
                    }

                    Log.Debug(TAG, "标定温度的命令: " + command);

                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(command, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.ClearTestTemperatureCalibrate)
                            {
                                return;
                            }
                            _form.AppendNotice("等待1s获取板子温度值");
                            // The 1 s wait comes before the temperature reading.
                            System.Threading.Thread.Sleep(1000);
                            _StateMachine.Fire(Trigger.Next);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.ClearTestTemperatureCalibrate)
                            {
                                return;
                            }

                            _form.AppendNotice("初始化标定温度失败");
                            _StateMachine.Fire(Trigger.Fail);
                        }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.ClearTestTemperatureCalibrate Exit");
                });

            // Entered twice per temperature run. The first entry is by Next from
            // ClearTestTemperatureCalibrate, for the reading used in the calculation. The second
            // is by Success from CalibrateTemperature, for a read-back. Trigger.Success from here
            // leads to State.Success.
            _StateMachine.Configure(State.GetTestTemperature)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.CalibrateTemperature)
                .Permit(Trigger.Fail, State.Fail)
                .Permit(Trigger.Success, State.Success)
                .OnEntryFrom(Trigger.Success, () =>
                {
                    // This action runs when the state is entered by Trigger.Success, that is,
                    // after the correction has been written.
                    _form.AppendNotice("请求设置温度值....");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "cellInfo"))
                            {
                                if (_testStringInfo.ParseTemperatureCache(mDict))
                                {
                                    return true;
                                }
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.GetTestTemperature)
                            {
                                return;
                            }

                            _form.AppendNotice("读取设置温度成功");
                            // All sensors are shown, not only the calibrated one.
                            _form.UpdateTestTemperature(_testStringInfo.MosT, _testStringInfo.AirT, _testStringInfo.TTS, _testStringInfo.TempStringCount);
                            // Trigger.Success is permitted from GetTestTemperature and leads to
                            // State.Success, which finishes the temperature flow.
                            _StateMachine.Fire(Trigger.Success);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.GetTestTemperature)
                            {
                                return;
                            }

                            _form.AppendNotice("读取设置温度失败");
                            // A failed read-back also fires Success after its notice, so the run
                            // still ends in State.Success.
                            _StateMachine.Fire(Trigger.Success);
                        }, 3, 2000));
                })
                .OnEntry(() =>
                {
                    // The reading taken before the correction. ParseTemperatureCache stores it in
                    // _testStringInfo for CalibrateTemperature.
                    _form.AppendNotice("请求无系数温度值....");
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_CELL_INFO, 5, TAG,
                      (result) =>
                      {
                          var mDict = HandleDictionaryReply<string, string>(result);
                          if (IsContain(mDict, "protocol", "cellInfo"))
                          {
                              if (_testStringInfo.ParseTemperatureCache(mDict))
                              {
                                  return true;
                              }
                          }
                          return false;
                      },
                      (cmd, result) =>
                      {
                          if (_StateMachine.State != State.GetTestTemperature)
                          {
                              return;
                          }

                          _form.AppendNotice("读取温度成功");
                          _form.UpdateTestTemperature(_testStringInfo.MosT, _testStringInfo.AirT, _testStringInfo.TTS, _testStringInfo.TempStringCount);
                          // Leads to CalibrateTemperature, which compares this reading with the
                          // reference stored by Init's entry action.
                          _StateMachine.Fire(Trigger.Next);
                      },
                      (cmd) =>
                      {
                          if (_StateMachine.State != State.GetTestTemperature)
                          {
                              return;
                          }

                          _form.AppendNotice("读取温度失败");
                          _StateMachine.Fire(Trigger.Fail);
                      }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.GetTestTemperatureValueWithoutCoefficient Exit");
                });


            // 计算温度
            _StateMachine.Configure(State.CalibrateTemperature)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Success, State.GetTestTemperature)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    // Computes and writes one temperature correction, for the sensor at
                    // CalibrateIndex.
                    _form.AppendNotice("计算标定温度值....");

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("{\"protocol\":\"calibrate\",\"RW\":1");

                    // For example, CalibrateIndex 7 with a result of 3 sends the header followed
                    // by ,"mosT":3}. The MOS test comes first here while Init tests air first; the
                    // two indexes differ, so the order does not change the result.
                    int temperatureCalibrateValue = 0;
                    // The MOS and air sensors use named keys. Every other index maps to key
                    // T{index+1}, so index 0 writes T1.
                    if (_testStringInfo.CalibrateIndex == MOS_T_INDEX)
                    {
                        temperatureCalibrateValue = CommonUtil.CalcMosTemperature(_standardStringInfo, _testStringInfo);
                        sb.Append(TEMPERATURE_CALIBRATION_COMMAND
                           .Replace("{value1}", MOS_T_NAME)
                           .Replace("{value2}", temperatureCalibrateValue + ""));
                    }
                    else if (_testStringInfo.CalibrateIndex == AIR_T_INDEX)
                    {
                        temperatureCalibrateValue = CommonUtil.CalcAirTemperature(_standardStringInfo, _testStringInfo);
                        sb.Append(TEMPERATURE_CALIBRATION_COMMAND
                           .Replace("{value1}", AIR_T_NAME)
                           .Replace("{value2}", temperatureCalibrateValue + ""));
                    }
                    else
                    {
                        // For string sensors, CalcStringTemperature receives the index, and the
                        // reference it needs sits in TTS at that index.
                        temperatureCalibrateValue = CommonUtil.CalcStringTemperature(_standardStringInfo, _testStringInfo, _testStringInfo.CalibrateIndex);

                        sb.Append(TEMPERATURE_CALIBRATION_COMMAND
                                .Replace("{value1}", $"T{_testStringInfo.CalibrateIndex + 1}")
                                .Replace("{value2}", temperatureCalibrateValue + ""));
                    }

                    // The diff row shows the value before the board confirms it.
                    _form.UpdateTemperatureDiff(_testStringInfo.CalibrateIndex, temperatureCalibrateValue);


                    sb.Append("}");

                    Log.Debug(TAG, "发送校准温度命令: " + sb.ToString());
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(sb.ToString(), 5, TAG,
                        (result) =>
                        {
                            var mDict = HandleDictionaryReply<string, string>(result);
                            if (IsContain(mDict, "protocol", "calibrate"))
                            {
                                return true;
                            }
                            return false;
                        },
                        (cmd, result) =>
                        {
                            if (_StateMachine.State != State.CalibrateTemperature)
                            {
                                return;
                            }
                            _form.AppendNotice("标定温度值成功");
                            // From this state, Success leads back to GetTestTemperature for the
                            // read-back, not to State.Success.
                            _StateMachine.Fire(Trigger.Success);
                        },
                        (cmd) =>
                        {
                            if (_StateMachine.State != State.CalibrateTemperature)
                            {
                                return;
                            }

                            _form.AppendNotice("设置温度校准系数错误");
                            _StateMachine.Fire(Trigger.Fail);

                        }, 3, 2000));

                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.CalibrateTemperature Exit");
                });


            // Offset flow. This state confirms the board answers a calibrate read;
            // SetCurrentOffset then writes the value typed in the form.
            _StateMachine.Configure(State.ReadTestCurrentOffset)
               .Permit(Trigger.Init, State.Init)
               .Permit(Trigger.Next, State.SetCurrentOffset)
               .Permit(Trigger.Fail, State.Fail)
               .OnEntry(() =>
               {
                   _form.AppendNotice("读取电流系数....");
                   _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(READ_CALIBRATE, 5, TAG,
                       (result) =>
                       {
                           var mDict = HandleDictionaryReply<string, string>(result);
                           if (IsContain(mDict, "protocol", "calibrate"))
                           {
                               return true;
                           }
                           return false;
                       },
                       (cmd, result) =>
                       {
                           if (_StateMachine.State != State.ReadTestCurrentOffset)
                           {
                               return;
                           }

                           _form.AppendNotice("读取电流系数成功");
                           _StateMachine.Fire(Trigger.Next);
                       },
                       (cmd) =>
                       {
                           if (_StateMachine.State != State.ReadTestCurrentOffset)
                           {
                               return;
                           }

                           _form.AppendNotice("读取电流系数失败");
                           _StateMachine.Fire(Trigger.Fail);
                       }, 3, 2000));
               })
               .OnExit(() =>
               {
                   Log.Debug(TAG, "State.ReadTestCurrentOffset Exit");
               });

            _StateMachine.Configure(State.SetCurrentOffset)
                .Permit(Trigger.Init, State.Init)
                .Permit(Trigger.Next, State.Success)
                .Permit(Trigger.Fail, State.Fail)
                .OnEntry(() =>
                {
                    _form.AppendNotice("设置电流偏移值....");
                    // Raw text substitution. The offset from the form is inserted unquoted and
                    // unparsed, so it has to be a valid JSON number for the board to accept the
                    // write.
                    string command = WRITE_ALL_CALIBRATE_1.Replace("key1", "offsetCur").Replace("value1", _form.GetCurrentOffset());
                    // For example, an offset of 12 from the form sends
                    // {"protocol":"calibrate","RW":1, "offsetCur":12}.
                    _pluginController.mHostForm.SendPriorityCommand(new PriorityCommand(command, 5, TAG,
                        (result) =>
                       {
                           var mDict = HandleDictionaryReply<string, string>(result);
                           if (IsContain(mDict, "protocol", "calibrate"))
                           {
                               return true;
                           }
                           return false;
                       },
                       (cmd, result) =>
                       {
                           if (_StateMachine.State != State.SetCurrentOffset)
                           {
                               return;
                           }

                           _form.AppendNotice("设置标定电流偏移值成功");
                           // The indexer throws if the reply lacks "offsetCur".
                           _form.UpdateCurrentOffset(((Dictionary<string, string>)result)["offsetCur"]);

                           // Leads to Success.
                           _StateMachine.Fire(Trigger.Next);
                       },
                       (cmd) =>
                       {
                           if (_StateMachine.State != State.SetCurrentOffset)
                           {
                               return;
                           }

                           _form.AppendNotice("设置电流偏移值失败");
                           _StateMachine.Fire(Trigger.Fail);

                       }, 3, 2000));
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.SetCurrentOffset Exit");
                });


            // Terminal state of a finished run. Only Init leaves it, so the next Start begins a
            // new run.
            _StateMachine.Configure(State.Success)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                    _form.AppendNotice("校准成功....");
                    // The message box is shown through the UI thread because state entry runs on
                    // the command-callback thread.
                    _form.runOnUiThread(() =>
                    {
                        System.Windows.Forms.MessageBox.Show("校准成功", "提示");
                    });
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.Success Exit");
                });

            // Every state except Success and Fail itself permits Fail. Only Init leaves it.
            _StateMachine.Configure(State.Fail)
                .Permit(Trigger.Init, State.Init)
                .OnEntry(() =>
                {
                    _form.AppendNotice("校准失败....");
                    // The error box is shown through the UI thread, as in Success.
                    _form.runOnUiThread(() =>
                    {
                        System.Windows.Forms.MessageBox.Show("校准失败", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    });
                })
                .OnExit(() =>
                {
                    Log.Debug(TAG, "State.Fail Exit");
                });
        }

        /// <summary>
        /// Builds the P_SYS_CFG write for the AD strings, which start at string index 15. It
        /// returns an empty string when the index falls outside the AD range and is not the
        /// calibrate-all index, or when no coefficients could be computed. The caller treats an
        /// empty string as a failure.
        /// </summary>
        private string ConstructAdCcoeffiCommand(int stringIndex)
        {
            // For example, with AdStringCount 2, indexRange is 17, so indexes 15 and 16 are
            // accepted, as is -1.
            int adStringNumber = _testStringInfo.AdStringCount;
            int indexRange = StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX + adStringNumber;
            // The upper bound check uses '>=' against 15 + count, because an index equal to
            // indexRange lies one past the end of the coefficient array.
            if (stringIndex < StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX || stringIndex >= indexRange)
            {
                // 不为全部校准模式
                if (stringIndex != CALIBRATE_ALL_STRING_INDEX)
                {
                    return "";
                }
            }

            // Coefficients are computed for every AD string, even when only one is written.
            int[] adcCoeffci = CalcAdcCoefficient();
            if (adcCoeffci == null || adcCoeffci.Length == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            // Unlike the calibrate writes, the header is added with Append, so no newline follows
            // it.
            sb.Append("{\"protocol\":\"P_SYS_CFG\",\"RW\":1");

            if (stringIndex == CALIBRATE_ALL_STRING_INDEX)
            {
                // Coefficient keys are numbered from 0 (adCcoeffi0, adCcoeffi1, ...), while the UI
                // row uses the absolute string index i.
                for (int i = StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX; i < indexRange; i++)
                {
                    // For example, i = 16 appends ,"adCcoeffi1": followed by the second computed
                    // coefficient.
                    sb.Append(SINGLE_ADC_COEFFICI_COMMAND
                        .Replace("{value1}", "" + (i - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX))
                        .Replace("{value2}", adcCoeffci[i - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX] + ""));

                    // The form row is the absolute string index, so the AD corrections appear
                    // after rows 0 to 14.
                    _form.UpdateVoltageDiffByIndex(i, adcCoeffci[i - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX]);
                }
            }
            else
            {
                // For a single AD string the same offset applies, so string index 15 becomes
                // adCcoeffi0.
                sb.Append(SINGLE_ADC_COEFFICI_COMMAND
                        .Replace("{value1}", "" + (stringIndex - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX))
                        .Replace("{value2}", adcCoeffci[stringIndex - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX] + ""));

                _form.UpdateVoltageDiffByIndex(stringIndex, adcCoeffci[stringIndex - StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX]);
            }

            sb.Append("}");

            // For example, -1 with two AD strings whose coefficients come out as 1100 and 980
            // returns {"protocol":"P_SYS_CFG","RW":1,"adCcoeffi0":1100,"adCcoeffi1":980}.
            return sb.ToString();
        }

        /// <summary>
        /// Computes one ADC coefficient per AD string. AD string i is stored at voltage index i +
        /// 15, so both voltage arrays must hold at least 15 + AdStringCount entries and
        /// AdCcoefficents must hold AdStringCount entries. Returns null if any measured voltage at
        /// those indexes is zero.
        /// </summary>
        private int[] CalcAdcCoefficient()
        {
            // The array has one slot per AD string. With AdStringCount 0 it is empty, and
            // ConstructAdCcoeffiCommand treats that as a failure.
            int adStringNumber = _testStringInfo.AdStringCount;
            int[] adcCoefficient = new int[adStringNumber];
            for (int i = 0; i < adStringNumber; i++)
            {
                // A zero measured voltage would make the division below throw, so it is reported
                // and the whole computation returns null.
                if (_testStringInfo.StringVoltages[i + StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX] == 0)
                {
                    // The notice names the 0-based AD position, so a zero at string index 16 is
                    // reported as 1.
                    _form.AppendNotice("adCcoefficient " + i + " 系数为 0");
                    return null;
                }
                // Scales the board's current ADC coefficient by the ratio of reference to measured
                // voltage. Example: reference 3300, measured 3000, coefficient 1000 gives 3300 *
                // 1000 / 3000 = 1100. The multiplication runs before the integer division so the
                // fraction is not lost to truncation.
                adcCoefficient[i] = _standardStringInfo.StringVoltages[i + StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX] * _testStringInfo.AdCcoefficents[i] / _testStringInfo.StringVoltages[i + StringInfoWithCoeffi.ADC_COEFFI_STRING_START_INDEX];
            }
            return adcCoefficient;
        }
    }

}
