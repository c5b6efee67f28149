/*
 * Builds and resets the live battery-monitoring window. It fills selector lists and gathers the
 * designer's 32 cell-voltage boxes, four temperature rows and eleven state labels into arrays. For
 * product type 1 it replaces the designer's pack buttons with 72 generated ones in a scrolling
 * panel. setController must hand over a PluginController before InitSerialPortView, which reads
 * its communication method for baud rates, intervals and port names. InitView and
 * InitSerialPortView must both have run before ClearAllViewData, because that method walks the
 * arrays they create. Each clear method wraps its control writes in a lambda passed to
 * runOnUiThread.
 */
using BMS_PC_Display.Core;
using MelveRex.Bean;
using MelveRex.Controllers;
using MelveRex.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MelveRex.Views
{
    public partial class ObdatiaRealTimeMonitoringForm : Form, IProductTypeForm
    {
        // 添加模块尺寸常量
        private const int GROUPBOX_CELL_HEIGHT_R3 = 512;
        private const int GROUPBOX_CELL_HEIGHT_R5 = 309;
        /// <summary>
        /// InitView sets this to HardwareProfile.M24_4Temp right after building the four-entry
        /// temperature arrays.
        /// </summary>
        private HardwareProfile _tempProfile; // 缓存上一次的硬件配置

        Color COLOR_RED = Color.Red;
        Color COLOR_ORANGE = Color.Orange;

        /// <summary>
        /// Holds the generated pack buttons in address order, so entry i is the button for address
        /// i + 1. BuildPackButtons clears it before refilling, so it holds exactly 72 entries
        /// afterwards. It stays empty when the product type is not 1.
        /// </summary>
        private List<RadioButton> _PackBtnList = new List<RadioButton>();
        private readonly Color NormalBackColor = Color.WhiteSmoke;           // 未选中背景色
        private readonly Color NormalForeColor = Color.Black;                 // 未选中文字色
        private readonly Color SelectedBackColor = Color.SteelBlue;           // 选中背景色（换成你喜欢的颜色）
        private readonly Color SelectedForeColor = Color.White;               // 选中文字色
        private readonly Color DisabledBackColor = Color.LightGray;           // 禁用背景色
        private readonly Color DisabledForeColor = Color.Gray;                // 禁用文字色
        /// <summary>
        /// Starts at -1, which is outside the 1 to 72 range offered by the pack buttons and
        /// CbChangeAddress, so it cannot match a real address until something assigns it.
        /// </summary>
        private int _LastEnergyStorageDeviceAddress = -1;
        /// <summary>
        /// Only setController assigns this, and only when it receives a PluginController.
        /// InitSerialPortView and CbSerialPort_Refresh dereference it, so it must be set before
        /// either of them runs.
        /// </summary>
        private MelveRex.Controllers.PluginController mPluginController;

        private const int OUTPUT_BOX_GAP = 10;   // 同级模块间距
        private const int MIN_CELL_MODULE_HEIGHT = 150; // 单体电压/温度面板的最小高度

        private const int R5_VISIBLE_CELL_COUNT = 16;

        private const string STR_OPEN_SERIALPORT = "打开串口";
        private const string STR_OPEN_SERIALPORT_KEY = "btn_open_sp";
        private const string STR_CLOSE_SERIALPORT = "关闭串口";
        private const string STR_CLOSE_SERIALPORT_KEY = "btn_close_sp";
        private const string STR_START_MONITOR = "开始监控";
        private const string STR_START_MONITOR_KEY = "btn_start_monitor";
        private const string STR_STOP_MONITOR = "停止监控";
        private const string STR_STOP_MONITOR_KEY = "btn_stop_monitor";

        /// <summary>
        /// These arrays stay null until initialisation. The voltage and state arrays are built in
        /// InitSerialPortView and the temperature ones in InitView, and ClearAllViewData indexes
        /// all of them.
        /// </summary>
        private System.Windows.Forms.TextBox[] SingleVoltageTextBoxs;
        private System.Windows.Forms.Label[] SingleVoltageLabels;
        private System.Windows.Forms.Label[] SingleTemperatureLabels;
        private System.Windows.Forms.TextBox[] SingleTemperatureTextBox;
        private System.Windows.Forms.Label[] SystemStates;
        private Dictionary<string, string> _translation;
        private bool _isConnect;
        private bool _isMonitoring;
        private int _lastShowVoltageCount;
        private int _lastShowTempCount;

        /// <summary>
        /// Generated pack buttons are laid out two per row in address order, so the 72 addresses
        /// fill 36 rows inside the scroll panel.
        /// </summary>
        private const int PACK_BUTTON_COLUMNS = 2;
        private const int PACK_BUTTON_TOP_MARGIN = 4;
        /// <summary>
        /// These pixel margins place the scroll panel inside GbPack. The panel sits below
        /// BtnPackAuto by the top margin, is inset by the side margin on the left and right, and
        /// ends the bottom margin above the group box's client edge.
        /// </summary>
        private const int PACK_SCROLL_PANEL_TOP_MARGIN = 4;
        private const int PACK_SCROLL_PANEL_SIDE_MARGIN = 6;
        private const int PACK_SCROLL_PANEL_BOTTOM_MARGIN = 8;
        private Panel _packScrollPanel;
        /// <summary>
        /// The spacing, origin and size are copied once from the designer's pack buttons by
        /// CachePackButtonLayout, and CreatePackRadioButton places every generated button from
        /// these values.
        /// </summary>
        private int  _packButtonMarginX;
        private int  _packButtonMarginY;
        private int  _packButtonStartX;
        private int  _packButtonStartY;
        /// <summary>
        /// Size.Empty marks the layout as not yet cached. Once a real size is stored,
        /// CachePackButtonLayout returns early, which matters on repeat calls because the designer
        /// buttons it reads have been removed by then.
        /// </summary>
        private Size _packButtonSize = Size.Empty;

        private int fullOldState;
        private int fullNewState;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LabTotalVoltage;
        private System.Windows.Forms.TextBox TbRecycleTime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox TbFullCap;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox TbSOH;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox TbTotalCurrent;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox TbAddress;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TbRemainingCap;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TbSOC;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TbTotalVoltage;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.Label LabOutputVoltage;
        private System.Windows.Forms.TextBox TbOutputVoltage;
        private System.Windows.Forms.Label LabOutputVoltageUnit;
        private System.Windows.Forms.Label LabOutputCurrent;
        private System.Windows.Forms.TextBox TbOutputCurrent;
        private System.Windows.Forms.Label LabOutputCurrentUnit;
        private System.Windows.Forms.Label LabOutputEfficiency;
        private System.Windows.Forms.TextBox TbOutputEfficiency;
        private System.Windows.Forms.Label LabOutputEfficiencyUnit;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox TbHighestVol;
        private System.Windows.Forms.TextBox TbHighestVolIndex;
        private System.Windows.Forms.TextBox TbLowestVol;
        private System.Windows.Forms.TextBox TbLowestVolIndex;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TbMaxVolDiff;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox TbSingleVol1;
        private System.Windows.Forms.Label LabSingleVol1;
        private System.Windows.Forms.TextBox TbSingleVol4;
        private System.Windows.Forms.Label LabSingleVol4;
        private System.Windows.Forms.TextBox TbSingleVol3;
        private System.Windows.Forms.Label LabSingleVol3;
        private System.Windows.Forms.TextBox TbSingleVol2;
        private System.Windows.Forms.Label LabSingleVol2;
        private System.Windows.Forms.TextBox TbSingleVol8;
        private System.Windows.Forms.Label LabSingleVol8;
        private System.Windows.Forms.TextBox TbSingleVol7;
        private System.Windows.Forms.Label LabSingleVol7;
        private System.Windows.Forms.TextBox TbSingleVol6;
        private System.Windows.Forms.Label LabSingleVol6;
        private System.Windows.Forms.TextBox TbSingleVol5;
        private System.Windows.Forms.Label LabSingleVol5;
        private System.Windows.Forms.TextBox TbSingleVol32;
        private System.Windows.Forms.Label LabSingleVol32;
        private System.Windows.Forms.TextBox TbSingleVol31;
        private System.Windows.Forms.Label LabSingleVol31;
        private System.Windows.Forms.TextBox TbSingleVol30;
        private System.Windows.Forms.Label LabSingleVol30;
        private System.Windows.Forms.TextBox TbSingleVol29;
        private System.Windows.Forms.Label LabSingleVol29;
        private System.Windows.Forms.TextBox TbSingleVol28;
        private System.Windows.Forms.Label LabSingleVol28;
        private System.Windows.Forms.TextBox TbSingleVol27;
        private System.Windows.Forms.Label LabSingleVol27;
        private System.Windows.Forms.TextBox TbSingleVol26;
        private System.Windows.Forms.Label LabSingleVol26;
        private System.Windows.Forms.TextBox TbSingleVol25;
        private System.Windows.Forms.Label LabSingleVol25;
        private System.Windows.Forms.TextBox TbSingleVol24;
        private System.Windows.Forms.Label LabSingleVol24;
        private System.Windows.Forms.TextBox TbSingleVol23;
        private System.Windows.Forms.Label LabSingleVol23;
        private System.Windows.Forms.TextBox TbSingleVol22;
        private System.Windows.Forms.Label LabSingleVol22;
        private System.Windows.Forms.TextBox TbSingleVol21;
        private System.Windows.Forms.Label LabSingleVol21;
        private System.Windows.Forms.TextBox TbSingleVol20;
        private System.Windows.Forms.Label LabSingleVol20;
        private System.Windows.Forms.TextBox TbSingleVol19;
        private System.Windows.Forms.Label LabSingleVol19;
        private System.Windows.Forms.TextBox TbSingleVol18;
        private System.Windows.Forms.Label LabSingleVol18;
        private System.Windows.Forms.TextBox TbSingleVol17;
        private System.Windows.Forms.Label LabSingleVol17;
        private System.Windows.Forms.TextBox TbSingleVol16;
        private System.Windows.Forms.Label LabSingleVol16;
        private System.Windows.Forms.TextBox TbSingleVol15;
        private System.Windows.Forms.Label LabSingleVol15;
        private System.Windows.Forms.TextBox TbSingleVol14;
        private System.Windows.Forms.Label LabSingleVol14;
        private System.Windows.Forms.TextBox TbSingleVol13;
        private System.Windows.Forms.Label LabSingleVol13;
        private System.Windows.Forms.TextBox TbSingleVol12;
        private System.Windows.Forms.Label LabSingleVol12;
        private System.Windows.Forms.TextBox TbSingleVol11;
        private System.Windows.Forms.Label LabSingleVol11;
        private System.Windows.Forms.TextBox TbSingleVol10;
        private System.Windows.Forms.Label LabSingleVol10;
        private System.Windows.Forms.TextBox TbSingleVol9;
        private System.Windows.Forms.Label LabSingleVol9;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox TbTemperatureAir;
        private System.Windows.Forms.TextBox TbTemperatureMos;
        private System.Windows.Forms.Label LabTemperatureAir;
        private System.Windows.Forms.Label LabTemperature1;
        private System.Windows.Forms.TextBox TbTemperature1;
        private System.Windows.Forms.Label LabTemperatureMos;
        private System.Windows.Forms.Label LabTemperature2;
        private System.Windows.Forms.TextBox TbTemperatureDiff;
        private System.Windows.Forms.TextBox TbTemperature2;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label LabTemperature3;
        private System.Windows.Forms.TextBox TbTemperature5;
        private System.Windows.Forms.TextBox TbTemperature3;
        private System.Windows.Forms.Label LabTemperature5;
        private System.Windows.Forms.Label LabTemperature4;
        private System.Windows.Forms.TextBox TbTemperature4;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox TbHardwareVersion;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.TextBox TbFirmware;
        private System.Windows.Forms.TextBox TbLastUpdateTime;
        private System.Windows.Forms.TextBox TbDtuSw;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Label LbLastUpdateTime;
        private System.Windows.Forms.TextBox TbSoftwareVersion;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox TbSn2;
        private System.Windows.Forms.TextBox TbBatteryCode;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox CbIntervalTime;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.ComboBox CbBaudRate;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.ComboBox CbSerialPort;
        private System.Windows.Forms.Label LabPortName;
        private System.Windows.Forms.Button BtnMonitor;
        private System.Windows.Forms.Button BtnSerialPort;
        private System.Windows.Forms.CheckBox pollingCheckbox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label LabFullCharge;
        private System.Windows.Forms.Label LabCharger;
        private System.Windows.Forms.Label LabPrechargeMos;
        private System.Windows.Forms.Label LabHit;
        private System.Windows.Forms.Label LabLimiting;
        private System.Windows.Forms.Label LabForbidFire;
        private System.Windows.Forms.Label LabDisChargeValid;
        private System.Windows.Forms.Label LabChargeValid;
        private System.Windows.Forms.Label LabChargePair;
        private System.Windows.Forms.Label LabStateDisChargeMos;
        private System.Windows.Forms.Label LabStateChargeMos;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RichTextBox TbFaultNotice;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RichTextBox TbWarnNotice;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.RichTextBox TbProtectNotice;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.Button BtnDisconnectChargeMos;
        private System.Windows.Forms.Button BtnConnectChargeMos;
        private System.Windows.Forms.Button BtnDisconnectDischargeMos;
        private System.Windows.Forms.Button BtnConnectDischargeMos;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Button BtnReboot;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Button BtnSleep;
        private System.Windows.Forms.Label label81;
        private FenvoNo.Widgets.ProgressBarEx PbLoadProgress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnClearFault;
        private System.Windows.Forms.Label LabCanName;
        private System.Windows.Forms.GroupBox GbPack;
        private System.Windows.Forms.Button BtnPackAuto;
        private System.Windows.Forms.RadioButton BtnPack13;
        private System.Windows.Forms.RadioButton BtnPack12;
        private System.Windows.Forms.RadioButton BtnPack11;
        private System.Windows.Forms.RadioButton BtnPack10;
        private System.Windows.Forms.RadioButton BtnPack9;
        private System.Windows.Forms.RadioButton BtnPack8;
        private System.Windows.Forms.RadioButton BtnPack7;
        private System.Windows.Forms.RadioButton BtnPack6;
        private System.Windows.Forms.RadioButton BtnPack5;
        private System.Windows.Forms.RadioButton BtnPack4;
        private System.Windows.Forms.RadioButton BtnPack3;
        private System.Windows.Forms.RadioButton BtnPack2;
        private System.Windows.Forms.RadioButton BtnPack15;
        private System.Windows.Forms.RadioButton BtnPack1;
        private System.Windows.Forms.RadioButton BtnPack14;
        private System.Windows.Forms.Label LabBmsTime;
        private System.Windows.Forms.TextBox TbTemperature6;
        private System.Windows.Forms.Label LabTemperature6;
        private System.Windows.Forms.TextBox TbTemperature7;
        private System.Windows.Forms.Label LabTemperature7;
        private System.Windows.Forms.RadioButton BtnPack27;
        private System.Windows.Forms.RadioButton BtnPack26;
        private System.Windows.Forms.RadioButton BtnPack25;
        private System.Windows.Forms.RadioButton BtnPack24;
        private System.Windows.Forms.RadioButton BtnPack23;
        private System.Windows.Forms.RadioButton BtnPack22;
        private System.Windows.Forms.RadioButton BtnPack21;
        private System.Windows.Forms.RadioButton BtnPack20;
        private System.Windows.Forms.RadioButton BtnPack19;
        private System.Windows.Forms.RadioButton BtnPack18;
        private System.Windows.Forms.RadioButton BtnPack17;
        private System.Windows.Forms.RadioButton BtnPack16;
        private System.Windows.Forms.RadioButton BtnPack32;
        private System.Windows.Forms.RadioButton BtnPack31;
        private System.Windows.Forms.RadioButton BtnPack30;
        private System.Windows.Forms.RadioButton BtnPack29;
        private System.Windows.Forms.RadioButton BtnPack28;
        private System.Windows.Forms.Label LabBalance;
        private System.Windows.Forms.GroupBox GbEnergyStorageChangeAddress;
        private System.Windows.Forms.Button BtnChangeAddress;
        private System.Windows.Forms.ComboBox CbChangeAddress;
        private System.Windows.Forms.Label LabTripUnit;

        public ObdatiaRealTimeMonitoringForm()
        {
            // InitializeComponent creates the designer controls. None of the arrays or generated
            // pack buttons exist until InitView and InitSerialPortView run.
            InitializeComponent();
        }
        public void setController(BMS_PC_Display.Core.IPlugin controller)
        {
            // Any IPlugin that is not a MelveRex PluginController is ignored, which leaves the
            // previous controller, or null, in place.
            if (controller is MelveRex.Controllers.PluginController pluginController)
            {
                this.mPluginController = pluginController;
            }
            
        }
        public void setDifferentProductDisplay(string productType)
        {

        }
        #region 窗体加载
        private void FenvetoRealTimeMonitoringForm_Load(object sender, EventArgs e)
        {
            // Only set-up that needs nothing but the designer controls happens here. The
            // serial-port and array set-up is left to InitSerialPortView, which also needs the
            // controller.
            InitView();
        }
        #endregion

        #region 窗体初始化界面
        private void InitView()
        {
            PbLoadProgress.ShowText = true;
            // Clearing first keeps the list at exactly the addresses 1 to 72 if this runs again.
            // Each address is added as a string, so the selection yields values like "7" rather
            // than integers.
            CbChangeAddress.Items.Clear();
            for (int i = 1; i <= 72; i++)
            {
                CbChangeAddress.Items.Add((i.ToString() as object));
            }
            // Walks the whole form's control tree once, adjusting every read-only TextBox that
            // exists at this point.
            NormalizeDisplayTextBoxes(this);

            // Only four temperature rows are registered here, so ClearAllViewData clears
            // TbTemperature1 to 4. It leaves TbTemperature5 to 7 and the air and MOS boxes as they
            // are.
            this.SingleTemperatureLabels = new System.Windows.Forms.Label[] {
                this.LabTemperature1,
                this.LabTemperature2,
                this.LabTemperature3,
                this.LabTemperature4,
            };

            // 初始化温度TextBox数组
            SingleTemperatureTextBox = new System.Windows.Forms.TextBox[] {
                this.TbTemperature1,
                this.TbTemperature2,
                this.TbTemperature3,
                this.TbTemperature4,
            };

            _tempProfile = HardwareProfile.M24_4Temp; // 设置缓存的硬件配置
        }
        public void InitSerialPortView()
        {
            // Exactly one of the two name labels shows when CommunicationMethod is 0 or 1. Any
            // other value hides both.
            LabPortName.Visible = Global.CommunicationMethod == 0;// 显示串口名类
            LabCanName.Visible = Global.CommunicationMethod == 1;// 显示CAN
            // The port list is rebuilt each time the drop-down opens, so ports attached after
            // start-up appear in it.
            CbSerialPort.DropDown += CbSerialPort_DropDown;
            foreach (var baudRate in this.mPluginController.CommunicateMethod.GetBaudrate())
            {
                CbBaudRate.Items.Add(baudRate);
            }

            CbBaudRate.SelectedItem = this.mPluginController.CommunicateMethod.GetBaudrateDefault();
            foreach (var intervalTimeItem in this.mPluginController.CommunicateMethod.GetIntervalTime())
            {
                CbIntervalTime.Items.Add(intervalTimeItem + " S");
            }
            // Picks the first interval as the default. This assumes GetIntervalTime returned at
            // least one item, because setting index 0 on an empty ComboBox throws.
            CbIntervalTime.SelectedIndex = 0;

            // Saved settings override the defaults only when the file deserializes to an object. A
            // null result leaves the controller's defaults selected.
            SystemSetting _SystemSetting_Temp = Utils.XmlUtil.Deserialize2FromFile<SystemSetting>(PluginController.SystemSettingSavePath);
            if (_SystemSetting_Temp != null)
            {
                string Baudrate_Temp = "";
                int _IntervalIndex_Temp = 0;
                // CAN (method 1) reads the Can section. Every other method reads the Serial
                // section, so method 0 and any unknown value share it.
                if (Global.CommunicationMethod == 1)
                {
                    Baudrate_Temp = _SystemSetting_Temp.Can.Baudrate;
                    _IntervalIndex_Temp = _SystemSetting_Temp.Can.IntervalIndex;
                }
                else
                {
                    Baudrate_Temp = _SystemSetting_Temp.Serial.Baudrate;
                    _IntervalIndex_Temp = _SystemSetting_Temp.Serial.IntervalIndex;
                }
                // The saved baud rate is a string, so it goes into Text instead of being matched
                // against the items. The saved IntervalIndex must be below the interval count, or
                // the assignment throws.
                CbBaudRate.Text = Baudrate_Temp;
                CbIntervalTime.SelectedIndex = _IntervalIndex_Temp;
            }
            // The monitor button starts disabled, whatever the saved settings contain.
            BtnMonitor.Enabled = false;

            // Index i holds the box and label for cell i + 1. ClearAllViewData loops over the box
            // array's length and indexes the label array with the same i, so both arrays must stay
            // 32 long.
            SingleVoltageTextBoxs = new System.Windows.Forms.TextBox[32];
            SingleVoltageLabels = new System.Windows.Forms.Label[32];

            // 初始化电压控件数组
            SingleVoltageTextBoxs[0] = this.TbSingleVol1;
            SingleVoltageTextBoxs[1] = this.TbSingleVol2;
            SingleVoltageTextBoxs[2] = this.TbSingleVol3;
            SingleVoltageTextBoxs[3] = this.TbSingleVol4;
            SingleVoltageTextBoxs[4] = this.TbSingleVol5;
            SingleVoltageTextBoxs[5] = this.TbSingleVol6;
            SingleVoltageTextBoxs[6] = this.TbSingleVol7;
            SingleVoltageTextBoxs[7] = this.TbSingleVol8;
            SingleVoltageTextBoxs[8] = this.TbSingleVol9;
            SingleVoltageTextBoxs[9] = this.TbSingleVol10;
            SingleVoltageTextBoxs[10] = this.TbSingleVol11;
            SingleVoltageTextBoxs[11] = this.TbSingleVol12;
            SingleVoltageTextBoxs[12] = this.TbSingleVol13;
            SingleVoltageTextBoxs[13] = this.TbSingleVol14;
            SingleVoltageTextBoxs[14] = this.TbSingleVol15;
            SingleVoltageTextBoxs[15] = this.TbSingleVol16;
            SingleVoltageTextBoxs[16] = this.TbSingleVol17;
            SingleVoltageTextBoxs[17] = this.TbSingleVol18;
            SingleVoltageTextBoxs[18] = this.TbSingleVol19;
            SingleVoltageTextBoxs[19] = this.TbSingleVol20;
            SingleVoltageTextBoxs[20] = this.TbSingleVol21;
            SingleVoltageTextBoxs[21] = this.TbSingleVol22;
            SingleVoltageTextBoxs[22] = this.TbSingleVol23;
            SingleVoltageTextBoxs[23] = this.TbSingleVol24;
            SingleVoltageTextBoxs[24] = this.TbSingleVol25;
            SingleVoltageTextBoxs[25] = this.TbSingleVol26;
            SingleVoltageTextBoxs[26] = this.TbSingleVol27;
            SingleVoltageTextBoxs[27] = this.TbSingleVol28;
            SingleVoltageTextBoxs[28] = this.TbSingleVol29;
            SingleVoltageTextBoxs[29] = this.TbSingleVol30;
            SingleVoltageTextBoxs[30] = this.TbSingleVol31;
            SingleVoltageTextBoxs[31] = this.TbSingleVol32;

            SingleVoltageLabels[0] = this.LabSingleVol1;
            SingleVoltageLabels[1] = this.LabSingleVol2;
            SingleVoltageLabels[2] = this.LabSingleVol3;
            SingleVoltageLabels[3] = this.LabSingleVol4;
            SingleVoltageLabels[4] = this.LabSingleVol5;
            SingleVoltageLabels[5] = this.LabSingleVol6;
            SingleVoltageLabels[6] = this.LabSingleVol7;
            SingleVoltageLabels[7] = this.LabSingleVol8;
            SingleVoltageLabels[8] = this.LabSingleVol9;
            SingleVoltageLabels[9] = this.LabSingleVol10;
            SingleVoltageLabels[10] = this.LabSingleVol11;
            SingleVoltageLabels[11] = this.LabSingleVol12;
            SingleVoltageLabels[12] = this.LabSingleVol13;
            SingleVoltageLabels[13] = this.LabSingleVol14;
            SingleVoltageLabels[14] = this.LabSingleVol15;
            SingleVoltageLabels[15] = this.LabSingleVol16;
            SingleVoltageLabels[16] = this.LabSingleVol17;
            SingleVoltageLabels[17] = this.LabSingleVol18;
            SingleVoltageLabels[18] = this.LabSingleVol19;
            SingleVoltageLabels[19] = this.LabSingleVol20;
            SingleVoltageLabels[20] = this.LabSingleVol21;
            SingleVoltageLabels[21] = this.LabSingleVol22;
            SingleVoltageLabels[22] = this.LabSingleVol23;
            SingleVoltageLabels[23] = this.LabSingleVol24;
            SingleVoltageLabels[24] = this.LabSingleVol25;
            SingleVoltageLabels[25] = this.LabSingleVol26;
            SingleVoltageLabels[26] = this.LabSingleVol27;
            SingleVoltageLabels[27] = this.LabSingleVol28;
            SingleVoltageLabels[28] = this.LabSingleVol29;
            SingleVoltageLabels[29] = this.LabSingleVol30;
            SingleVoltageLabels[30] = this.LabSingleVol31;
            SingleVoltageLabels[31] = this.LabSingleVol32;

            // The eleven state labels get fixed positions 0 to 10 in this order, from charge MOS
            // through full charge. Code that reaches them through SystemStates by index relies on
            // this order.
            SystemStates = new System.Windows.Forms.Label[11];
            SystemStates[0] = this.LabStateChargeMos;
            SystemStates[1] = this.LabStateDisChargeMos;
            SystemStates[2] = this.LabChargePair;
            SystemStates[3] = this.LabChargeValid;
            SystemStates[4] = this.LabDisChargeValid;
            SystemStates[5] = this.LabForbidFire;
            SystemStates[6] = this.LabLimiting;
            SystemStates[7] = this.LabHit;
            SystemStates[8] = this.LabPrechargeMos;
            SystemStates[9] = this.LabCharger;
            SystemStates[10] = this.LabFullCharge;
            // Product type 1 shows the pack selector, trip unit and address-change group, and
            // hides the charge-pair and forbid-fire labels. Every other type does the reverse,
            // while LabBalance is shown in both cases.
            bool energyStorage = Global.ProductType == 1;
            GbPack.Visible = energyStorage;
            if (energyStorage)
            {
                BuildPackButtons();
                // The generated buttons also start disabled (CreatePackRadioButton sets Enabled to
                // false), so the whole pack selector is inert right after set-up.
                BtnPackAuto.Enabled = false;
            }
            LabTripUnit.Visible = energyStorage;
            LabChargePair.Visible = !energyStorage;
            LabForbidFire.Visible = !energyStorage;
            LabBalance.Visible = true;
            GbEnergyStorageChangeAddress.Visible = energyStorage;
        }

        private void BuildPackButtons()
        {
            // The panel must exist and the layout must be cached before the designer buttons are
            // removed below, because CachePackButtonLayout reads their positions.
            EnsurePackScrollPanel();
            CachePackButtonLayout();

            // ToList takes a snapshot so the loop does not change GbPack.Controls while
            // enumerating it. Only RadioButtons are removed, which leaves BtnPackAuto and the
            // scroll panel in the group box.
            foreach (var button in GbPack.Controls.OfType<RadioButton>().ToList())
            {
                GbPack.Controls.Remove(button);
            }

            // Clearing both the panel and the list lets this method run again without doubling the
            // buttons.
            _packScrollPanel.Controls.Clear();
            _PackBtnList.Clear();

            // Addresses 1 to 72 match the CbChangeAddress entries filled in InitView.
            for (int address = 1; address <= 72; address++)
            {
                RadioButton button = CreatePackRadioButton(address);
                _PackBtnList.Add(button);
                _packScrollPanel.Controls.Add(button);
            }

            // Puts the auto button at the top of GbPack's z-order, above the scroll panel that
            // EnsurePackScrollPanel also brought forward.
            BtnPackAuto.BringToFront();
        }

        private void EnsurePackScrollPanel()
        {
            // The panel is created once and reused on later calls. Its all-side anchor keeps it
            // sized with GbPack.
            if (_packScrollPanel != null)
            {
                return;
            }

            // With a 200 by 400 client area and BtnPackAuto.Bottom at 40, the panel sits at Left 6
            // and Top 44. It is 188 wide and 400 - 40 - 4 - 8 = 348 high, and AutoScroll adds a
            // scroll bar when the 36 button rows need more height than that.
            _packScrollPanel = new Panel
            {
                Name = "PackScrollPanel",
                AutoScroll = true,
                BorderStyle = BorderStyle.None,
                Left = PACK_SCROLL_PANEL_SIDE_MARGIN,
                Top = BtnPackAuto.Bottom + PACK_SCROLL_PANEL_TOP_MARGIN,
                Width = GbPack.ClientSize.Width - (PACK_SCROLL_PANEL_SIDE_MARGIN * 2),
                Height = GbPack.ClientSize.Height - BtnPackAuto.Bottom - PACK_SCROLL_PANEL_TOP_MARGIN - PACK_SCROLL_PANEL_BOTTOM_MARGIN,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };

            GbPack.Controls.Add(_packScrollPanel);
            _packScrollPanel.BringToFront();
        }

        private void CachePackButtonLayout()
        {
            if (_packButtonSize != Size.Empty)
            {
                return;
            }

            RadioButton[] designerButtons = GetDesignerPackButtons();
            // The first button gives the size and origin, the second (BtnPack15) the horizontal
            // step and the third (BtnPack2) the vertical step. For example, if BtnPack1 is 60 wide
            // at Left 10 and BtnPack15 is at Left 80, the horizontal gap is 80 - 10 - 60 = 10. The
            // formulas assume BtnPack15 sits right of BtnPack1 and BtnPack2 below it.
            _packButtonSize = designerButtons[0].Size;
            _packButtonStartX = designerButtons[0].Left;
            _packButtonStartY = designerButtons[0].Top;
            _packButtonMarginX = designerButtons[1].Left - designerButtons[0].Left - _packButtonSize.Width;
            _packButtonMarginY = designerButtons[2].Top - designerButtons[0].Top - _packButtonSize.Height;
        }

        private RadioButton[] GetDesignerPackButtons()
        {
            // The order matters, because CachePackButtonLayout reads entries 0 to 2 by position.
            return new RadioButton[]
            {
                BtnPack1,
                BtnPack15,
                BtnPack2,
                BtnPack16
            };
        }

        private RadioButton CreatePackRadioButton(int address)
        {
            // Address 6 gives index 5, row 2 and column 1, so that button sits at X = startX +
            // width + marginX and Y = 4 + 2 * (height + marginY). X keeps the designer's left
            // offset, but Y restarts from PACK_BUTTON_TOP_MARGIN because the buttons live inside
            // the scroll panel instead of GbPack.
            int index = address - 1;
            int rowIndex = index / PACK_BUTTON_COLUMNS;
            int columnIndex = index % PACK_BUTTON_COLUMNS;

            // Appearance.Button draws each RadioButton as a push-style toggle. Because they all
            // share one parent panel, WinForms keeps only one of them checked at a time. TabIndex
            // is address + 1, and every button starts disabled.
            var button = new RadioButton
            {
                Appearance = Appearance.Button,
                Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, 134),
                Location = new Point(
                    _packButtonStartX + (columnIndex * (_packButtonSize.Width + _packButtonMarginX)),
                    PACK_BUTTON_TOP_MARGIN + (rowIndex * (_packButtonSize.Height + _packButtonMarginY))),
                Margin = new Padding(6, 5, 6, 5),
                Name = "BtnPack" + address.ToString(),
                Size = _packButtonSize,
                TabIndex = address + 1,
                Text = address.ToString(),
                TextAlign = ContentAlignment.MiddleCenter,
                Enabled = false
            };
            button.Click += BtnPack_Click;
            return button;
        }

        private void NormalizeDisplayTextBoxes(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // Only read-only TextBoxes are changed; editable ones keep their cursor and tab
                // stop.
                if (control is TextBox textBox && textBox.ReadOnly)
                {
                    textBox.Cursor = Cursors.Default;
                    textBox.TabStop = false;
                    // Clearing ActiveControl whenever such a box gains focus pushes focus off it,
                    // so no caret lingers in display-only fields.
                    textBox.GotFocus += (s, e) => this.ActiveControl = null;
                }

                // Recursion reaches boxes nested inside group boxes and panels at any depth.
                if (control.HasChildren)
                {
                    NormalizeDisplayTextBoxes(control);
                }
            }
        }
        #endregion

        #region 串口控件刷新
        private void CbSerialPort_DropDown(object sender, EventArgs e)
        {
            CbSerialPort_Refresh();
        }
        /// <summary>
        /// This is public, so it can be called directly as well as from the drop-down handler. It
        /// clears the list first, so a port that has gone away drops out.
        /// </summary>
        public void CbSerialPort_Refresh()
        {
            CbSerialPort.Items.Clear();
            foreach (var portName in this.mPluginController.GetCommunicationPortName())
            {
                CbSerialPort.Items.Add(portName);
            }
        }
        #endregion

        #region 清空界面显示数据
        public void ClearCellInfoViewData()
        {
            runOnUiThread(() =>
            {
            });
        }

        public void ClearSysInfoViewData()
        {
            runOnUiThread(() =>
            {
                // Clears only the version, last-update, SOH and TbRecycleTime fields, leaving the
                // live readings in place.
                TbSoftwareVersion.Text = null;
                TbHardwareVersion.Text = null;
                TbFirmware.Text = null;
                TbLastUpdateTime.Text = null;
                TbSOH.Text = null;
                TbRecycleTime.Text = null;
            });
        }
        public void ClearSysCfgViewData()
        {
            runOnUiThread(() =>
            {
                // Clears the capacity, battery code, TbSn2 and remaining-capacity fields.
                // TbRemainingCap is cleared here, not in ClearSysInfoViewData.
                TbFullCap.Text = null;
                TbBatteryCode.Text = null;
                TbSn2.Text = null;
                TbRemainingCap.Text = null;
            });
        }

        public void ClearAllViewData()
        {
            runOnUiThread(() =>
            {

                // Covers every field the two narrower clear methods touch, plus the live summary
                // readings, TbDtuSw and the three notice boxes.
                TbTotalVoltage.Text = null;
                TbTotalCurrent.Text = null;
                TbSOC.Text = null;
                TbSOH.Text = null;
                TbRemainingCap.Text = null;
                TbFullCap.Text = null;
                TbRecycleTime.Text = null;
                TbHighestVolIndex.Text = null;
                TbHighestVol.Text = null;
                TbLowestVolIndex.Text = null;
                TbLowestVol.Text = null;
                TbMaxVolDiff.Text = null;
                // Cell rows are disabled as well as emptied, and their labels are reset to white,
                // so they stay greyed out until something re-enables each row.
                for (int i = 0; i < SingleVoltageTextBoxs.Length; i++)
                {
                    SingleVoltageLabels[i].Enabled = false;
                    SingleVoltageTextBoxs[i].Enabled = false;
                    SingleVoltageTextBoxs[i].Text = null;
                    SingleVoltageLabels[i].BackColor = Color.White;
                }
                for (int i = 0; i < SingleTemperatureLabels.Length; i++)
                {
                    SingleTemperatureLabels[i].Enabled = false;
                    SingleTemperatureTextBox[i].Enabled = false;
                    SingleTemperatureTextBox[i].Text = null;
                    SingleTemperatureLabels[i].BackColor = Color.White;
                }
                TbTemperatureDiff.Text = null;
                TbTemperatureDiff.Enabled = false;

                TbHardwareVersion.Text = null;
                TbSoftwareVersion.Text = null;
                TbDtuSw.Text = null;
                TbFirmware.Text = null;
                TbLastUpdateTime.Text = null;

                TbBatteryCode.Text = null;
                TbSn2.Text = null;
                // State labels are only disabled; their text and colours are left as they are.
                for (int i = 0; i < SystemStates.Length; i++)
                {
                    SystemStates[i].Enabled = false;
                }
                TbFaultNotice.Text = null;
                TbWarnNotice.Text = null;
                TbProtectNotice.Text = null;
            });
        }
        #endregion

    }
}
