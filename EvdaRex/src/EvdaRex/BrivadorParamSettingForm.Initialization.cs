/*
 * Sets up the parameter-settings form and fills it with data. When the form loads, it adjusts the
 * view to the login state and fills three Param tables, for protection, warning and configuration
 * flags. Each table maps a flag index to a pair of callbacks: one writes a bool into a control and
 * the other reads it back. Loading also attaches numeric input filters with value ranges to the
 * parameter text boxes and initialises InputValidator. The controller given to setController is
 * kept in mPluginController, which the configuration callbacks and the validator's translation
 * lookup use later. The Show methods copy fixed positions of a string array into text boxes
 * through runOnUiThread.
 */
using BMS_PC_Display.Core;
using CommonTools;
using EvdaRex.Bean;
using EvdaRex.Controller;
using EvdaRex.Handler;
using EvdaRex.Utils;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace EvdaRex
{
    public partial class BrivadorParamSettingForm : Form, IProductTypeForm
    {
        /// <summary>
        /// These are three separate index tables, one for each flag group. The same index number
        /// means different things in each table: index 2 is charge overcurrent in the protect and
        /// warn tables but current limiting in the config table.
        /// </summary>
        private Param _protectFunc = new Param();
        private Param _warnFunc = new Param();
        private Param _cfgFunc = new Param();


        /// <summary>
        /// These handlers are per-unit key-press filters. In this file only the SOC handler is
        /// attached, and it goes straight onto KeyPress events rather than through inputHandler.
        /// </summary>
        private CurrentTextBoxKeyPressHandler _currentTextBoxKeyPressHandler = new CurrentTextBoxKeyPressHandler();
        private FrequencyTextBoxKeyPressHandler _frequencyTextBoxKeyPressHandler = new FrequencyTextBoxKeyPressHandler();
        private PercentTextBoxKeyPressHandler _percentTextBoxKeyPressHandler = new PercentTextBoxKeyPressHandler();
        private TemperatureTextBoxKeyPressHandler _temperatureTextBoxKeyPressHandler = new TemperatureTextBoxKeyPressHandler();
        private TimeTextBoxKeyPressHandler _timeTextBoxKeyPressHandler = new TimeTextBoxKeyPressHandler();
        private VoltageTextBoxKeyPressHandler _voltageTextBoxKeyPressHandler = new VoltageTextBoxKeyPressHandler();
        private SocTextBoxKeyPressHandler _socTextBoxKeyPressHandler = new SocTextBoxKeyPressHandler();
        /// <summary>
        /// One shared instance attaches the integer, decimal and signed-byte filters to every box
        /// set up in InitTextBoxKeyPressHandler.
        /// </summary>
        private NumericTextBoxInputHandler inputHandler = new NumericTextBoxInputHandler();

        private bool heatFilmVisible = true;

        /// <summary>
        /// The constructor only builds the designer controls. The flag tables, input filters and
        /// validator are not ready until the Load handler has run.
        /// </summary>
        public BrivadorParamSettingForm()
        {
            InitializeComponent();
        }

        // 设置下位机控制器
        public void setController(IPlugin controller)
        {
            // Any other IPlugin implementation is ignored and leaves mPluginController unchanged.
            // It can therefore stay null for the callbacks and the validator that dereference it
            // later.
            if (controller is PluginController)
            {
                this.mPluginController = (PluginController)controller;
            }
        }

        // 界面加载进来就会回调本方法
        private void BrivadorParamSettingForm_Load(object sender, EventArgs e)
        {
            // This runs first, so the account-dependent layout is applied before the flag tables
            // and filters are built. It receives IsLogin's value at the moment the form loads.
            InitViewByAccountType(IsLogin);
            // 初始化 保护，告警，配置 位标志，方便一键查看
            InitProtectFunc();
            // Each of these three calls fills its own table with index/callback pairs. No table is
            // shared between them.
            InitWarnFunc();
            // After the config table, the input filters are attached and the storage limit combo
            // is set to display each LimitItem's Name. InputValidator then gets a translator and a
            // message sink. The translator returns mPluginController._Translation[key] when the
            // key exists and otherwise returns the key itself, so an untranslated key is shown as
            // written. The sink shows validation messages through MessageBoxShow.
            InitCfgFunc();
            // 初始化监控器
            InitTextBoxKeyPressHandler();
            // 初始化储能下拉框
            CBStorageEnergyLimit.DisplayMember = nameof(LimitItem.Name);
            // 初始化 InputValidator
            InputValidator.Init(key => mPluginController._Translation.ContainsKey(key) ? mPluginController._Translation[key] : key, 
                                msg => MessageBoxShow(msg));
        }

        // 初始化  TextBox 的输入监听器
        private void InitTextBoxKeyPressHandler()
        {
            // 单体电压
            inputHandler.AttachIntegerOnlyHandler(mTb_COVW, 1, 60000);
            // Cell voltage warning, warning-recovery, protection and recovery fields take whole
            // numbers only, bounded by the two trailing arguments to 1–60000. The voltage and
            // delay groups below repeat these bounds.
            inputHandler.AttachIntegerOnlyHandler(mTb_COVWR, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COV, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COVR, 1, 60000);

            inputHandler.AttachIntegerOnlyHandler(mTb_CUVW, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_CUVWR, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_CUV, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_CUVR, 1, 60000);

            // BS, BP, BSV and BPV are the four boxes filled by ShowBSData, and all four share the
            // 1–60000 integer range.
            inputHandler.AttachIntegerOnlyHandler(mTb_BS, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BP, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BSV, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BPV, 1, 60000);

            // CHV and CLV are filled by ShowDCVData together with the total voltage fields, and
            // they use the same integer range.
            inputHandler.AttachIntegerOnlyHandler(mTb_CHV, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_CLV, 1, 60000);

            // 总电压
            inputHandler.AttachIntegerOnlyHandler(mTb_DCVW, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DCVWR, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DCV, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DCVR, 1, 60000);

            // 压差
            inputHandler.AttachDecimalHandler(mTb_POVW, 1, 10000);
            // The voltage-difference fields use the decimal variant with bounds of 1–10000, unlike
            // the integer-only voltage fields above.
            inputHandler.AttachDecimalHandler(mTb_POVWR, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_POV, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_POVR, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_PUVW, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_PUVWR, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_PUV, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_PUVR, 1, 10000);
            inputHandler.AttachDecimalHandler(mTb_HSV, 1, 10000);

            // 延时
            inputHandler.AttachIntegerOnlyHandler(mTb_COVD, 1, 60000);
            // Delay fields for the cell and voltage-difference groups take whole numbers from 1 to
            // 60000.
            inputHandler.AttachIntegerOnlyHandler(mTb_CUVD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_POVD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_PUVD, 1, 60000);

            inputHandler.AttachIntegerOnlyHandler(mTb_COCDD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DOCDD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_DLT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_SCD_R_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_CHT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_DHT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_AHT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_ALT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_MHT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTB_BHT_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DCVD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COCD2_D, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BOCDD, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BSCDD, 1, 60000);

            // 电流
            inputHandler.AttachIntegerOnlyHandler(mTb_COCDW, 1, 10000);
            // Current thresholds, their recovery values and the R_T fields are integer-only with
            // an upper bound of 10000. This is lower than the 60000 used for voltages and delays.
            inputHandler.AttachIntegerOnlyHandler(mTb_COCD_W_R, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COCD, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COCD2, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DOCDW, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DOCD_W_R, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DOCD, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BOCD, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_BSCD, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_COCD_R_T, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_DOCD_R_T, 1, 10000);
            inputHandler.AttachIntegerOnlyHandler(mTb_SCD_R_T, 1, 10000);


            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_CLTW);
            // Temperature thresholds use AttachInt8Handler, which receives no explicit range
            // arguments here, unlike the integer and decimal variants.
            inputHandler.AttachInt8Handler(mTB_CLTWR);
            inputHandler.AttachInt8Handler(mTB_CLT);
            inputHandler.AttachInt8Handler(mTB_CLTR);
            // The CLT delay box sits among the temperature fields but holds a delay. It therefore
            // gets the integer 1–60000 filter rather than the Int8 one.
            inputHandler.AttachIntegerOnlyHandler(mTB_CLT_D, 1, 60000);
            inputHandler.AttachInt8Handler(mTB_DLTW);
            inputHandler.AttachInt8Handler(mTB_DLTWR);
            inputHandler.AttachInt8Handler(mTB_DLT);
            inputHandler.AttachInt8Handler(mTB_DLTR);

            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_CHTW);
            inputHandler.AttachInt8Handler(mTB_CHTWR);
            inputHandler.AttachInt8Handler(mTB_CHT);
            inputHandler.AttachInt8Handler(mTB_CHTR);

            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_DHTW);
            inputHandler.AttachInt8Handler(mTB_DHTWR);
            inputHandler.AttachInt8Handler(mTB_DHT);
            inputHandler.AttachInt8Handler(mTB_DHTR);

            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_AHTW);
            inputHandler.AttachInt8Handler(mTB_AHTWR);
            inputHandler.AttachInt8Handler(mTB_AHT);
            inputHandler.AttachInt8Handler(mTB_AHTR);

            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_ALTW);
            inputHandler.AttachInt8Handler(mTB_ALTWR);
            inputHandler.AttachInt8Handler(mTB_ALT);
            inputHandler.AttachInt8Handler(mTB_ALTR);

            // 温度 有符号整数类型 byte
            inputHandler.AttachInt8Handler(mTB_MHTW);
            inputHandler.AttachInt8Handler(mTB_MHTWR);
            inputHandler.AttachInt8Handler(mTB_MHT);
            inputHandler.AttachInt8Handler(mTB_MHTR);
            // HST and HPT also use the Int8 filter, like the MHT group they follow.
            inputHandler.AttachInt8Handler(mTb_HST);
            inputHandler.AttachInt8Handler(mTb_HPT);

            // BHT and BHT_R take the Int8 filter. Their delay box, mTB_BHT_D, was set up earlier
            // with the other delays as an integer 1–60000 field.
            inputHandler.AttachInt8Handler(mTB_BHT);
            inputHandler.AttachInt8Handler(mTB_BHT_R);



            // SOC 保护和恢复 
            discharge_cut_off_soc_input_field.KeyPress += _socTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            // The four SOC cut-off and recovery boxes bypass inputHandler and subscribe
            // HandleKeyPressWithoutDot directly, so this method gives them no numeric range.
            // Because += adds a delegate each time, running this method twice would subscribe each
            // box twice.
            discharge_recovery_soc_input_field.KeyPress += _socTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            charge_boost_soc_input_field.KeyPress += _socTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            charge_recovery_soc_input_field.KeyPress += _socTextBoxKeyPressHandler.HandleKeyPressWithoutDot;

            // SOC 低值报警
            inputHandler.AttachIntegerOnlyHandler(mTb_SOCL_W, 1, 1000);
            // The SOC low-warning boxes, filled by ShowSOCL, take whole numbers capped at 1000.
            inputHandler.AttachIntegerOnlyHandler(mTb_SOCL_W_R, 1, 1000);


            // 工作电压配置类
            inputHandler.AttachIntegerOnlyHandler(TbHighVoltageSleep, 1, 60000);
            // The working-voltage configuration boxes use 1–60000, except cut_off_voltage_input,
            // whose upper bound is 65000.
            inputHandler.AttachIntegerOnlyHandler(TbLowVoltageSleep, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(single_sleep_voltage_input, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(cut_off_voltage_input, 1, 65000);
            inputHandler.AttachIntegerOnlyHandler(cut_off_current_input, 1, 60000);
            inputHandler.AttachIntegerOnlyHandler(TbPassiveLimit, 1, 60000);

        }

        // 配置解析方法集合
        private void InitCfgFunc()
        {
            // Config index 0 maps to the SOC-low protection check box. Like most entries below, it
            // is a plain two-way binding: the setter assigns Checked and the getter returns it.
            _cfgFunc.AddAnalyze(this, 0, result =>
            {
                this.CbProtectSocLow.Checked = result;
            }, () =>
            {
                return this.CbProtectSocLow.Checked;
            });

            _cfgFunc.AddAnalyze(this, 1, result =>
            {
                this.CbPowerUpCapacity.Checked = result;
            }, () =>
            {
                return this.CbPowerUpCapacity.Checked;
            });

            // 限流控制, 区分换电项目和储能项目
            _cfgFunc.AddAnalyze(this, 2, result =>
            {
                // Index 2 is interpreted by product type, which is read from the host form on
                // every call. For ChangeBattery it drives CbCurrentLimitModule; for StorageBattery
                // it drives the storage limit combo; for any other type the incoming value is
                // dropped.
                if (mPluginController.mHostForm.GetProductType() == ProductType.ChangeBattery)
                {
                    Log.Debug(BrivadorParamSettingForm.TAG, "当前是换电项目, 限流状态: " + result.ToString());
                    this.CbCurrentLimitModule.Checked = result;
                }
                else if (mPluginController.mHostForm.GetProductType() == ProductType.StorageBattery)
                {
                    Log.Debug(BrivadorParamSettingForm.TAG, "当前是储能项目, 储能限流状态: " + result.ToString());
                    // The combo is reset to position 0 first, so that false clears an earlier
                    // selection; true then moves it to position 1. For example, result=true ends
                    // at SelectedIndex 1 and result=false ends at 0. Index 12's setter can later
                    // move the combo to position 2, so the final selection depends on which of the
                    // two setters runs last.
                    this.CBStorageEnergyLimit.SelectedIndex = 0;
                    if (result)
                    {
                        this.CBStorageEnergyLimit.SelectedIndex = 1;
                    }
                }
            }, () =>
            {
                // The getter follows the setter's product split. In the storage case it compares
                // the selected LimitItem's ID with 1. The setter selects by position but the
                // getter tests ID, so the two agree only when the item at position 1 carries ID 1.
                if (mPluginController.mHostForm.GetProductType() == ProductType.ChangeBattery)
                {
                    return UIThreadHelper.SafeInvoke<bool>(this, () => this.CbCurrentLimitModule.Checked);
                }
                else if (mPluginController.mHostForm.GetProductType() == ProductType.StorageBattery)
                {
                    // If nothing is selected, this returns false.
                    return UIThreadHelper.SafeInvoke<bool>(this, () => (this.CBStorageEnergyLimit.SelectedItem as LimitItem)?.ID == 1);
                }
                // For any product type other than the two handled above, the flag reads as off.
                return false;
            });
            // 均衡功能
            _cfgFunc.AddAnalyze(this, 3, result =>
            {
                this.CbEqualization.Checked = result;
            }, () =>
            {
                return this.CbEqualization.Checked;
            });
            // 负极断线检测
            _cfgFunc.AddAnalyze(this, 4, result =>
            {
                this.CbBatteryFailure.Checked = result;
            }, () =>
            {
                return this.CbBatteryFailure.Checked;
            });
            // 充放电匹配检测
            _cfgFunc.AddAnalyze(this, 5, result =>
            {
                this.CbChargeMatch.Checked = result;
            }, () =>
            {
                return this.CbChargeMatch.Checked;
            });
            // 禁止火牛
            _cfgFunc.AddAnalyze(this, 6, result =>
            {
                this.CbForbidFire.Checked = result;
            }, () =>
            {
                return this.CbForbidFire.Checked;
            });
            // 低压休眠使能
            _cfgFunc.AddAnalyze(this, 7, result =>
            {
                this.CbLowPressureSleep.Checked = result;
            }, () =>
            {
                return this.CbLowPressureSleep.Checked;
            });
            // 静置休眠使能
            _cfgFunc.AddAnalyze(this, 8, result =>
            {
                this.CbStaticSleep.Checked = result;
            }, () =>
            {
                return this.CbStaticSleep.Checked;
            });
            // 蜂鸣器使能
            _cfgFunc.AddAnalyze(this, 9, result =>
            {
                this.CbBuzzer.Checked = result;
            }, () =>
            {
                return this.CbBuzzer.Checked;
            });
            // LED
            _cfgFunc.AddAnalyze(this, 10, result =>
            {
                this.CbLed.Checked = result;
            }, () =>
            {
                return this.CbLed.Checked;
            });
            // 加热膜使能
            _cfgFunc.AddAnalyze(this, 11, result =>
            {
                // Both directions write a debug line under TAG, so every read and write of the
                // heat-film flag leaves a trace in the log.
                Log.Debug(TAG, "更新加热膜状态: " + result.ToString());
                this.CbHeat.Checked = result; 
            }, () =>
            {
                Log.Debug(TAG, "设置加热膜状态: " + this.CbHeat.Checked.ToString());
                return this.CbHeat.Checked;
            });

            // Index 12 applies only to storage projects and can only select position 2. A false
            // value leaves the combo untouched and relies on index 2's setter to have reset it to
            // position 0.
            _cfgFunc.AddAnalyze(this, 12, result =>
            {
                if (mPluginController.mHostForm.GetProductType() == ProductType.StorageBattery)
                {
                    if (result)
                    {
                        this.CBStorageEnergyLimit.SelectedIndex = 2;
                    }
                }
            },()=>
            {
                // This reads true only when the selected LimitItem has ID 2. Since the item for
                // index 2 must have ID 1, indices 2 and 12 can never both read true at once.
                if (mPluginController.mHostForm.GetProductType() == ProductType.StorageBattery)
                {
                    return UIThreadHelper.SafeInvoke<bool>(this, () => (this.CBStorageEnergyLimit.SelectedItem as LimitItem)?.ID == 2);
                }

                // Outside storage projects, index 12 always reads false.
                return false;
            });

            // 斩波单元
            _cfgFunc.AddAnalyze(this, 13, result =>
            {
                // Indices 13 and 14 use the same plain check-box binding. The config table covers
                // every index from 0 to 14 with no gaps.
                this.CbTripUnit.Checked = result;
            }, () =>
            {
                return this.CbTripUnit.Checked;
            });

            // 软开关
            _cfgFunc.AddAnalyze(this, 14, result =>
            {
                this.CbSoftSwitch.Checked = result;
            }, () =>
            {
                return this.CbSoftSwitch.Checked;
            });
        }


        // 告警解析方法集合
        private void InitWarnFunc()
        {
            // 总电压高告警
            _warnFunc.AddAnalyze(this, 0, result =>
            {
                // Warning indices come in pairs that differ by 10. For example, total voltage high
                // is 0 and total voltage low is 10, and charge overcurrent is 2 while discharge
                // level-1 overcurrent is 12. Indices 20–23 cover MOS temperature, environment
                // temperature and voltage difference, and 16 is SOC low. Indices 5–9, 15 and 17–19
                // are not registered in this table.
                this.CbWarnTotalVoltageHigh.Checked = result;
            }, () =>
            {
                return this.CbWarnTotalVoltageHigh.Checked;
            });

            // 总电压低告警
            _warnFunc.AddAnalyze(this, 10, result =>
            {
                this.CbWarnTotalVoltageLow.Checked = result;
            }, () =>
            {
                return this.CbWarnTotalVoltageLow.Checked;
            });

            // 单体电压高告警
            _warnFunc.AddAnalyze(this, 1, result =>
            {
                this.CbWarnSingleHighVoltage.Checked = result;
            }, () =>
            {
                return this.CbWarnSingleHighVoltage.Checked;
            });

            // 单体低告警
            _warnFunc.AddAnalyze(this, 11, result =>
            {
                this.CbWarnSingleLowVoltage.Checked = result;
            }, () =>
            {
                return this.CbWarnSingleLowVoltage.Checked;
            });

            // 充电过电流
            _warnFunc.AddAnalyze(this, 2, result =>
            {
                this.CbWarnChargingOverCurrent.Checked = result;
            }, () =>
            {
                return this.CbWarnChargingOverCurrent.Checked;
            });
            // 放电过电流1级
            _warnFunc.AddAnalyze(this, 12, result =>
            {
                this.CbWarnDischargeLevel1Overcurrent.Checked = result;
            }, () =>
            {
                return this.CbWarnDischargeLevel1Overcurrent.Checked;
            });
            // 充电高温
            _warnFunc.AddAnalyze(this, 3, result =>
            {
                this.CbWarnCellChargelTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnCellChargelTemp.Checked;
            });
            // 放电高温
            _warnFunc.AddAnalyze(this, 13, result =>
            {
                this.CbWarnCellDischargelTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnCellDischargelTemp.Checked;
            });
            // 环境温度高
            _warnFunc.AddAnalyze(this, 21, result =>
            {
                this.CbWarnEnvHighTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnEnvHighTemp.Checked;
            });
            // 环境温度低
            _warnFunc.AddAnalyze(this, 22, result =>
            {
                this.CbWarnEnvLowTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnEnvLowTemp.Checked;
            });
            // 充电低温
            _warnFunc.AddAnalyze(this, 4, result =>
            {
                this.CbWarnChargeCellLowTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnChargeCellLowTemp.Checked;
            });
            // 放电低温
            _warnFunc.AddAnalyze(this, 14, result =>
            {
                this.CbWarnDischargeCellLowTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnDischargeCellLowTemp.Checked;
            });
            // MOS高温
            _warnFunc.AddAnalyze(this, 20, result =>
            {
                this.CbWarnMosTemp.Checked = result;
            }, () =>
            {
                return this.CbWarnMosTemp.Checked;
            });
            // 压差告警
            _warnFunc.AddAnalyze(this, 23, result =>
            {
                this.CbWarnBigVoltageDiff.Checked = result;
            }, () =>
            {
                return this.CbWarnBigVoltageDiff.Checked;
            });
            // SOC低告警
            _warnFunc.AddAnalyze(this, 16, result =>
            {
                // Index 16 appears only in the warning table, since _protectFunc has no entry for
                // it. SOC-low protection is instead config index 0, bound to CbProtectSocLow.
                this.CbWarnBSocLow.Checked = result;
            }, () =>
            {
                return this.CbWarnBSocLow.Checked;
            });
        }

        // 保护控制解析方法集合
        private void InitProtectFunc()
        {
            // This table uses the same index layout as _warnFunc, so an index names the same
            // condition in both, for example 20 is MOS temperature in each. It registers 14
            // entries, one fewer than the warning table because index 16 is missing.
            _protectFunc.AddAnalyze(this, 0, result =>
            {
                this.CbProtectTotalVoltageHigh.Checked = result;
            }, () =>
            {
                return this.CbProtectTotalVoltageHigh.Checked;
            });

            _protectFunc.AddAnalyze(this, 10, result =>
            {
                this.CbProtectTotalVoltageLow.Checked = result;
            }, () =>
            {
                return this.CbProtectTotalVoltageLow.Checked;
            });

            _protectFunc.AddAnalyze(this, 1, result =>
            {
                this.CbProtectSingleHighVoltage.Checked = result;
            }, () =>
            {
                return this.CbProtectSingleHighVoltage.Checked;
            });

            _protectFunc.AddAnalyze(this, 11, result =>
            {
                this.CbProtectSingleLowVoltage.Checked = result;
            }, () =>
            {
                return this.CbProtectSingleLowVoltage.Checked;
            });

            _protectFunc.AddAnalyze(this, 2, result =>
            {
                this.CbProtectChargingOverCurrent.Checked = result;
            }, () =>
            {
                return this.CbProtectChargingOverCurrent.Checked;
            });

            _protectFunc.AddAnalyze(this, 12, result =>
            {
                this.CbProtectDischargeLevel1Overcurrent.Checked = result;
            }, () =>
            {
                return this.CbProtectDischargeLevel1Overcurrent.Checked;
            });

            _protectFunc.AddAnalyze(this, 3, result =>
            {
                this.CbProtectCellChargelTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectCellChargelTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 13, result =>
            {
                this.CbProtectCellDischargelTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectCellDischargelTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 21, result =>
            {
                this.CbProtectEnvHighTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectEnvHighTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 22, result =>
            {
                this.CbProtectEnvLowTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectEnvLowTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 4, result =>
            {
                this.CbProtectChargeCellLowTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectChargeCellLowTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 14, result =>
            {
                this.CbProtectDischargeCellLowTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectDischargeCellLowTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 20, result =>
            {
                this.CbProtectMosTemp.Checked = result;
            }, () =>
            {
                return this.CbProtectMosTemp.Checked;
            });

            _protectFunc.AddAnalyze(this, 23, result =>
            {
                this.CbProtectBigVoltageDiff.Checked = result;
            }, () =>
            {
                return this.CbProtectBigVoltageDiff.Checked;
            });

        }


        // 不同类型项目的子界面的布局变化
        public void setDifferentProductDisplay(string productType)
        {

        }

        // 获取当前父界面的Tab位置
        public int getTabControllerSelectedIndex()
        {
            // WinForms reports TabControl.SelectedIndex as -1 when no tab is selected, so callers
            // must handle that value.
            return this.TabControl.SelectedIndex;
        }

        // 显示SOC低告警参数
        public void ShowSOCL(string[] data)
        {
            // data needs at least two entries: [0] is the SOC-low warning value and [1] its
            // recovery value. A shorter array throws IndexOutOfRangeException inside the delegate
            // given to runOnUiThread.
            this.runOnUiThread(() =>
            {
                this.ShowTextBox(mTb_SOCL_W, data[0]);
                this.ShowTextBox(mTb_SOCL_W_R, data[1]);
            });
        }

        public void ShowCOCDWData(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs four entries in this order: charge warning, charge warning
                // recovery, discharge warning, discharge warning recovery.
                this.ShowTextBox(mTb_COCDW, data[0]);
                this.ShowTextBox(mTb_COCD_W_R, data[1]);
                this.ShowTextBox(mTb_DOCDW, data[2]);
                this.ShowTextBox(mTb_DOCD_W_R, data[3]);
            });
        }

        public void ShowBSCD(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs four entries: [0] BSCD threshold, [1] its delay, [2] the SCD
                // recovery delay, [3] the SCD recovery time box.
                this.ShowTextBox(mTb_BSCD, data[0]);
                this.ShowTextBox(mTb_BSCDD, data[1]);
                this.ShowTextBox(mTb_SCD_R_D, data[2]);
                this.ShowTextBox(mTb_SCD_R_T, data[3]);
            });
        }

        public void ShowDOCDData(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs five entries: the discharge threshold, its delay and its R_T
                // value, followed by the BOCD threshold and its delay.
                this.ShowTextBox(mTb_DOCD, data[0]);
                this.ShowTextBox(mTb_DOCDD, data[1]);
                this.ShowTextBox(mTb_DOCD_R_T, data[2]);
                this.ShowTextBox(mTb_BOCD, data[3]);
                this.ShowTextBox(mTb_BOCDD, data[4]);
            });
        }

        public void ShowCOCDData(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs five entries: the first charge level with its delay and R_T
                // value, then the second charge level (COCD2) and its delay.
                this.ShowTextBox(mTb_COCD, data[0]);
                this.ShowTextBox(mTb_COCDD, data[1]);
                this.ShowTextBox(mTb_COCD_R_T, data[2]);
                this.ShowTextBox(mTb_COCD2, data[3]);
                this.ShowTextBox(mTb_COCD2_D, data[4]);
            });
        }

        public void ShowBSData(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs four entries, mapped in order to BS, BP, BSV and BPV.
                this.ShowTextBox(mTb_BS, data[0]);
                this.ShowTextBox(mTb_BP, data[1]);
                this.ShowTextBox(mTb_BSV, data[2]);
                this.ShowTextBox(mTb_BPV, data[3]);
            });
        }

        // 显示总压
        public void ShowDCVWData(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // The array needs two entries: [0] the total voltage warning value and [1] its
                // recovery value.
                this.ShowTextBox(mTb_DCVW, data[0]);
                this.ShowTextBox(mTb_DCVWR, data[1]);
            });
        }

        // 显示总压阈值
        public void ShowDCVData(string[] data)
        {
            this.runOnUiThread(()=>
            {
                // The array needs five entries. Positions 0 and 1 go to CHV and CLV, which are set
                // up with the cell voltage fields; positions 2–4 go to the total voltage
                // threshold, its recovery and its delay.
                this.ShowTextBox(mTb_CHV, data[0]);
                this.ShowTextBox(mTb_CLV, data[1]);
                this.ShowTextBox(mTb_DCV, data[2]);
                this.ShowTextBox(mTb_DCVR, data[3]);
                this.ShowTextBox(mTb_DCVD, data[4]);
            });
        }
    }
}
