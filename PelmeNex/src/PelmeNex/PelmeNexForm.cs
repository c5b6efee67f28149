/*
 * Backs a Windows Forms calibration window that shows reference ("standard") and measured ("test")
 * values with their differences for 30 voltage strings, eight temperatures and one current, and
 * restores saved settings from an INI file. On load, three steps run in order: InitView, then
 * InitHandler, which wires the serial-port and baud-rate drop-downs and opens the INI file, then
 * InitStandardValueViews, which copies stored reference values, special-string flags, mode,
 * factory limits and port settings into the controls and into the static fields of Global. The
 * fixed-size control arrays link each channel index to its controls. The INI handle created in
 * InitHandler is shared state that every later read depends on.
 */
using BMS_PC_Display.Core;
using CommonTools.COMMON;
using PelmeNex.Controllers;
using PelmeNex.KeyPressHandler;
using Stateless;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static PelmeNex.Global;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Sizes every per-string voltage array and the special-string checkbox array;
        /// InitStandardValueViews loops up to these array lengths, so changing this changes how
        /// many stored values it reads.
        /// </summary>
        public const int VOLTAGE_STRINGS_COUNT = 30;
        /// <summary>
        /// Eight matches the standard-temperature text box fields declared below: six numbered 0 to
        /// 5, plus the Mos and Air boxes.
        /// </summary>
        public const int TEMPERATURE_STRINGS_COUNT = 8;
        /// <summary>
        /// Only one current channel exists, so the current button array holds a single slot.
        /// </summary>
        public const int CURRENT_STRING_COUNT = 1;

        /// <summary>
        /// The control arrays are created with null elements; InitStandardValueViews writes to each
        /// element's Text or Checked, so every slot must point at a real control before that method
        /// runs.
        /// </summary>
        private TextBox[] _standardVolTextBoxes = new TextBox[VOLTAGE_STRINGS_COUNT];
        private TextBox[] _testVolTextBoxes = new TextBox[VOLTAGE_STRINGS_COUNT];
        private TextBox[] _volDiffTextBoxes = new TextBox[VOLTAGE_STRINGS_COUNT];

        private TextBox[] _standardTempTextBoxes = new TextBox[TEMPERATURE_STRINGS_COUNT];
        private TextBox[] _testTempTextBoxes = new TextBox[TEMPERATURE_STRINGS_COUNT];
        private TextBox[] _tempDiffTextBoxes = new TextBox[TEMPERATURE_STRINGS_COUNT];

        private Button[] _singleCalibrateButton = new Button[VOLTAGE_STRINGS_COUNT];
        private Button[] _singleTempCalibrateButton = new Button[TEMPERATURE_STRINGS_COUNT];
        private Button[] _singleCurrentCalibrateButton = new Button[CURRENT_STRING_COUNT];

        /// <summary>
        /// One key-press handler instance per kind of input, each kept for the life of the form.
        /// </summary>
        private VoltageTextBoxKeyPressHandler _voltageTextBoxKeyPressHandler = new VoltageTextBoxKeyPressHandler();
        private CurrentTextBoxKeyPressHandler _currentTextBoxKeyPressHandler = new CurrentTextBoxKeyPressHandler();
        private TemperatureTextBoxKeyPressHandler _temperatureTextBoxKeyPressHandler = new TemperatureTextBoxKeyPressHandler();

        private PluginController _pluginController;
        /// <summary>
        /// One checkbox per voltage string; InitStandardValueViews sets its Checked state from the
        /// INI file, one stored flag per index.
        /// </summary>
        private CheckBox[] _SpecialStringCheckBoxes = new CheckBox[VOLTAGE_STRINGS_COUNT];
        /// <summary>
        /// Section names in the INI file; the config section holds the mode, the factory limits and
        /// the saved serial-port settings read in InitStandardValueViews.
        /// </summary>
        private const string INI_SECTION_VOLTAGES_KEY = "voltages";
        private const string INI_SECTION_TEMPERATURES_KEY = "temperatures";
        private const string INI_SECTION_CURRENTS_KEY = "currents";
        private const string INI_SECTION_CONFIG = "config";
        private const string INI_SECTION_SPECIAL_STRING_KEY = "special_strings";

        private const string VOLTAGE_KEY_PREFIX = "voltage";
        private const string TEMPERATURE_KEY_PREFIX = "temperature";
        private const string CURRENT_KEY_PREFIX = "current";
        private const string SPECIAL_STRING_KEY_PREFIX = "special_string";

        /// <summary>
        /// Created in InitHandler and read by InitStandardValueViews; any use before InitHandler
        /// runs would hit a null reference.
        /// </summary>
        private CommonTools.COMMON.IniFile _iniFile;
        private string _totalTextBoxPreValue;
        private bool _hasLogin;

        /// <summary>
        /// Keys inside the config section; each constant is passed to IniReadValue together with
        /// INI_SECTION_CONFIG.
        /// </summary>
        private const string MODE = "mode";
        private const string FACTORY_MODE_BOOT_IDENTIFIER = "factory_boot_identifier";
        private const string FACTORY_MODE_MAX_VOLTAGE_DIFF = "factory_max_voltage_diff";
        private const string FACTORY_MODE_MAX_CURRENT_DIFF = "factory_max_current_diff";
        private const string FACTORY_MODE_CURRENT_CMD = "factory_current_cmd";

        /// <summary>
        /// Saved serial-port names and baud rates for the standard voltage source, the voltage
        /// under test and the standard current source, restored into the matching combo boxes.
        /// </summary>
        private const string STANDARD_VOL_SERIAL_PORT_NAME = "standard_vol_serial_port_name";
        private const string STANDARD_VOL_BAUDRATE_NAME = "standard_vol_baudrate_name";
        private const string TEST_VOL_SERIAL_PORT_NAME = "test_vol_serial_port_name";
        private const string TEST_VOL_BAUDRATE_NAME = "test_vol_baudrate_name";
        private const string STANDARD_CUR_SERIAL_PORT_NAME = "standard_cur_serial_port_name";
        private const string STANDARD_CUR_BAUDRATE_NAME = "standard_cur_baudrate_name";

        /// <summary>
        /// Designer-created controls. The voltage text boxes and special checkboxes are numbered
        /// from 0, while BtnVolCalibrate and LabC are numbered from 1, so their names are offset by
        /// one from the zero-based field names.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox TbTestVol29;
        private TextBox TbStandardVol29;
        private TextBox TbTestVol28;
        private TextBox TbStandardVol28;
        private TextBox TbTestVol27;
        private TextBox TbStandardVol27;
        private TextBox TbTestVol26;
        private TextBox TbStandardVol26;
        private TextBox TbTestVol25;
        private TextBox TbStandardVol25;
        private TextBox TbTestVol24;
        private TextBox TbStandardVol24;
        private TextBox TbTestVol23;
        private TextBox TbStandardVol23;
        private TextBox TbTestVol22;
        private TextBox TbStandardVol22;
        private TextBox TbTestVol21;
        private TextBox TbStandardVol21;
        private TextBox TbTestVol20;
        private TextBox TbStandardVol20;
        private Label LabC30;
        private Label LabC29;
        private Label LabC28;
        private Label LabC27;
        private Label LabC26;
        private Label LabC25;
        private Label LabC24;
        private Label LabC23;
        private Label LabC22;
        private Label LabC21;
        private TextBox TbTestVol19;
        private TextBox TbStandardVol19;
        private TextBox TbTestVol18;
        private TextBox TbStandardVol18;
        private TextBox TbTestVol17;
        private TextBox TbStandardVol17;
        private TextBox TbTestVol16;
        private TextBox TbStandardVol16;
        private TextBox TbTestVol15;
        private TextBox TbStandardVol15;
        private TextBox TbTestVol14;
        private TextBox TbStandardVol14;
        private TextBox TbTestVol13;
        private TextBox TbStandardVol13;
        private TextBox TbTestVol12;
        private TextBox TbStandardVol12;
        private TextBox TbTestVol11;
        private TextBox TbStandardVol11;
        private TextBox TbTestVol10;
        private TextBox TbStandardVol10;
        private Label LabC20;
        private Label LabC19;
        private Label LabC18;
        private Label LabC17;
        private Label LabC16;
        private Label LabC15;
        private Label LabC14;
        private Label LabC13;
        private Label LabC12;
        private Label LabC11;
        private Label label26;
        private Label label27;
        private TextBox TbTestVol9;
        private TextBox TbStandardVol9;
        private TextBox TbTestVol8;
        private TextBox TbStandardVol8;
        private TextBox TbTestVol7;
        private TextBox TbStandardVol7;
        private TextBox TbTestVol6;
        private TextBox TbStandardVol6;
        private TextBox TbTestVol5;
        private TextBox TbStandardVol5;
        private TextBox TbTestVol4;
        private TextBox TbStandardVol4;
        private TextBox TbTestVol3;
        private TextBox TbStandardVol3;
        private TextBox TbTestVol2;
        private TextBox TbStandardVol2;
        private TextBox TbTestVol1;
        private TextBox TbStandardVol1;
        private TextBox TbTestVol0;
        private TextBox TbStandardVol0;
        private Label LabC10;
        private Label LabC9;
        private Label LabC8;
        private Label LabC7;
        private Label LabC6;
        private Label LabC5;
        private Label LabC4;
        private Label LabC3;
        private Label LabC2;
        private Label LabC1;
        private Label label5;
        private Label label4;
        private Label label1;
        private TextBox TbVolDiff9;
        private TextBox TbVolDiff8;
        private TextBox TbVolDiff7;
        private TextBox TbVolDiff6;
        private TextBox TbVolDiff5;
        private TextBox TbVolDiff4;
        private TextBox TbVolDiff3;
        private TextBox TbVolDiff2;
        private TextBox TbVolDiff1;
        private TextBox TbVolDiff0;
        private TextBox TbVolDiff19;
        private TextBox TbVolDiff18;
        private TextBox TbVolDiff17;
        private TextBox TbVolDiff16;
        private TextBox TbVolDiff15;
        private TextBox TbVolDiff14;
        private TextBox TbVolDiff13;
        private TextBox TbVolDiff12;
        private TextBox TbVolDiff11;
        private TextBox TbVolDiff10;
        private Label label2;
        private TextBox TbVolDiff29;
        private TextBox TbVolDiff28;
        private TextBox TbVolDiff27;
        private TextBox TbVolDiff26;
        private TextBox TbVolDiff25;
        private TextBox TbVolDiff24;
        private TextBox TbVolDiff23;
        private TextBox TbVolDiff22;
        private TextBox TbVolDiff21;
        private TextBox TbVolDiff20;
        private TextBox TbNotice;
        private Button BtnCurrentCalibrate;
        private TextBox TbCurrentDiff;
        private TextBox TbTestCurrent;
        private TextBox TbStandardCur;
        private Label label7;
        private Label label8;
        private Label label10;
        private Label label11;
        private Label label12;
        private Button BtnVolCalibrate1;
        private Button BtnVolCalibrate10;
        private Button BtnVolCalibrate9;
        private Button BtnVolCalibrate8;
        private Button BtnVolCalibrate7;
        private Button BtnVolCalibrate6;
        private Button BtnVolCalibrate5;
        private Button BtnVolCalibrate4;
        private Button BtnVolCalibrate3;
        private Button BtnVolCalibrate2;
        private Button BtnVolCalibrate15;
        private Button BtnVolCalibrate14;
        private Button BtnVolCalibrate13;
        private Button BtnVolCalibrate12;
        private Button BtnVolCalibrate11;
        private Button BtnVolCalibrate30;
        private Button BtnVolCalibrate29;
        private Button BtnVolCalibrate28;
        private Button BtnVolCalibrate27;
        private Button BtnVolCalibrate26;
        private Button BtnVolCalibrate25;
        private Button BtnVolCalibrate24;
        private Button BtnVolCalibrate23;
        private Button BtnVolCalibrate22;
        private Button BtnVolCalibrate21;
        private Button BtnVolCalibrate20;
        private Button BtnVolCalibrate19;
        private Button BtnVolCalibrate18;
        private Button BtnVolCalibrate17;
        private Button BtnVolCalibrate16;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private Button BtnTempCalibrate1;
        private TextBox TbTempDiff0;
        private TextBox TbTestTemp0;
        private TextBox TbStandardTemp0;
        private Label label3;
        private Button BtnTempMosCalibrate;
        private TextBox TbTempDiffMos;
        private TextBox TbTestTempMos;
        private TextBox TbStandardTempMos;
        private Label label17;
        private Button BtnTempAirCalibrate;
        private TextBox TbTempDiffAir;
        private TextBox TbTestTempAir;
        private TextBox TbStandardTempAir;
        private Label label16;
        private Button BtnTempCalibrate6;
        private TextBox TbTempDiff5;
        private TextBox TbTestTemp5;
        private TextBox TbStandardTemp5;
        private Label label15;
        private Button BtnTempCalibrate5;
        private TextBox TbTempDiff4;
        private TextBox TbTestTemp4;
        private TextBox TbStandardTemp4;
        private Label label14;
        private Button BtnTempCalibrate4;
        private TextBox TbTempDiff3;
        private TextBox TbTestTemp3;
        private TextBox TbStandardTemp3;
        private Label label13;
        private Button BtnTempCalibrate3;
        private TextBox TbTempDiff2;
        private TextBox TbTestTemp2;
        private TextBox TbStandardTemp2;
        private Label label9;
        private Button BtnTempCalibrate2;
        private TextBox TbTempDiff1;
        private TextBox TbTestTemp1;
        private TextBox TbStandardTemp1;
        private Label label6;
        private Button BtnCalibraiteVoltageAndCurrent;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label LabVoltageAndCurrentResult;
        private TextBox TbTotalStandardVoltage;
        private Label Lab_Total_Voltage_Notice;
        private ComboBox _cbCurrentMachineSerialPort;
        private GroupBox Gb_Current_Calibrate;
        private ComboBox _cbCurrentMachineBaudrate;
        private Label label22;
        private Label label23;
        private Label label24;
        private Button Btn_Mode_Change;
        private GroupBox GbVoltageSerialPort;
        private ComboBox _cbStandardSp;
        private Label label28;
        private GroupBox Gb_Calibrate_Result;
        private ComboBox _cbStandardBaudrate;
        private Label label21;
        private ComboBox _cbTestBaudrate;
        private Label label29;
        private ComboBox _cbTestSp;
        private Label label30;
        private Button _btnVoltageConnect;
        private Button BtnShowPlugin;
        private Button _btnFactorySetting;
        private GroupBox Gb_Calibrate;
        private TextBox TbCurrentStandardCmd;
        private Button BtnClearAllCalibrate;
        private Button BtnStartCalibration;
        private GroupBox _gb_simulation;
        private Button BtnCurrentOffsetRead;
        private Label label33;
        private Label label32;
        private TextBox TbSetOffset;
        private Button BtnCurrentOffsetWrite;
        private Label label25;
        private TextBox TbCurrentCurrentOffset;
        private CheckBox CB_Special_7;
        private CheckBox CB_Special_6;
        private CheckBox CB_Special_5;
        private CheckBox CB_Special_4;
        private CheckBox CB_Special_3;
        private CheckBox CB_Special_2;
        private CheckBox CB_Special_1;
        private CheckBox CB_Special_0;
        private Label label31;
        private CheckBox CB_Special_29;
        private CheckBox CB_Special_28;
        private CheckBox CB_Special_27;
        private CheckBox CB_Special_26;
        private CheckBox CB_Special_25;
        private CheckBox CB_Special_24;
        private CheckBox CB_Special_23;
        private CheckBox CB_Special_22;
        private CheckBox CB_Special_21;
        private CheckBox CB_Special_20;
        private CheckBox CB_Special_19;
        private CheckBox CB_Special_18;
        private CheckBox CB_Special_17;
        private CheckBox CB_Special_16;
        private CheckBox CB_Special_15;
        private Label label34;
        private CheckBox CB_Special_14;
        private CheckBox CB_Special_13;
        private CheckBox CB_Special_12;
        private CheckBox CB_Special_11;
        private CheckBox CB_Special_10;
        private CheckBox CB_Special_9;
        private CheckBox CB_Special_8;

        /// <summary>
        /// InitializeComponent creates the designer controls; the settings are only read later,
        /// when the Load event fires.
        /// </summary>
        public PelmeNexForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: InitHandler must create _iniFile before InitStandardValueViews reads
        /// it. The control arrays must also be filled before that last step writes into them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            InitView();
            InitHandler();
            InitStandardValueViews();
        }

        /// <summary>
        /// Attaches DropDown handlers so that each list is rebuilt every time the user opens it,
        /// then opens the configuration file at the path held in Global.
        /// </summary>
        private void InitHandler()
        {
            // The current-source port box uses its own handler, CbSp_DropDown, while the two
            // voltage port boxes share _cbSp_DropDown.
            _cbCurrentMachineSerialPort.DropDown += new System.EventHandler(CbSp_DropDown);
            _cbStandardSp.DropDown += new System.EventHandler(_cbSp_DropDown);
            _cbTestSp.DropDown += new System.EventHandler(_cbSp_DropDown);
            _cbStandardBaudrate.DropDown += new System.EventHandler(_cbBaudrate_DropDown);
            _cbTestBaudrate.DropDown += new System.EventHandler(_cbBaudrate_DropDown);

            _iniFile = new CommonTools.COMMON.IniFile(CONFIG_FILE_PATH);
        }

        /// <summary>
        /// Shared by both voltage baud-rate boxes; the sender cast picks whichever box was opened.
        /// </summary>
        private void _cbBaudrate_DropDown(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Clearing first stops each reopening from appending a second copy of the choices.
            comboBox.Items.Clear();
            // Only these two rates are offered. A different saved rate can still appear, because
            // InitStandardValueViews assigns it directly as the box's Text.
            foreach (var baudrate in new string[] { "9600", "115200" })
            {
                comboBox.Items.Add(baudrate);
            }
        }

        /// <summary>
        /// Shared by the standard and test voltage port boxes; the cast selects whichever one
        /// raised the event.
        /// </summary>
        private void _cbSp_DropDown(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            comboBox.Items.Clear();
            // The system port list is read on every open, so adapters plugged in after start-up
            // appear. With no ports present, the list is simply left empty.
            foreach (var port in System.IO.Ports.SerialPort.GetPortNames())
            {
                comboBox.Items.Add(port);
            }
        }

        private void InitStandardValueViews()
        {
            // Without a settings file the form keeps its designer defaults: no reference values,
            // mode, limits or port settings are loaded; the controls are set for the current mode.
            if (!_iniFile.ExistINIFile())
            {
                // This uses whatever value Global.IsFactoryMode already holds, because no mode can
                // be read from the file.
                ChangeMode(Global.IsFactoryMode);
                return;
            }
            // Indexes the result for every one of the 30 voltage boxes, so the returned list must
            // have at least that many entries.
            var voltages = GetIniVoltages();
            for (int i = 0; i < _standardVolTextBoxes.Length; i++)
            {
                _standardVolTextBoxes[i].Text = voltages[i];
            }

            // One boolean per voltage string, matched by index to the checkboxes.
            var isSpecialStrings = GetIniIsSpecialStrings();
            for (int i = 0; i < _SpecialStringCheckBoxes.Length; i++)
            {
                _SpecialStringCheckBoxes[i].Checked = isSpecialStrings[i];
            }

            // Fills all eight standard-temperature boxes by index, so the returned list needs
            // eight entries.
            var temperatures = GetIniTemperature();
            for (int i = 0; i < _standardTempTextBoxes.Length; i++)
            {
                _standardTempTextBoxes[i].Text = temperatures[i];
            }

            // A single reference value, because only one current channel exists.
            var current = GetIniCurrent();
            TbStandardCur.Text = current;

            // The TryParse output goes straight into the static Global field. A missing or
            // unparsable value leaves it false, and case-insensitive "True" gives true. ChangeMode
            // must come after this read so the controls match the stored mode.
            bool.TryParse(_iniFile.IniReadValue(INI_SECTION_CONFIG, MODE), out Global.IsFactoryMode);
            ChangeMode(Global.IsFactoryMode);

            // Stored as raw text, with no parsing or validation.
            Global.FactoryModeBootIdentifier = _iniFile.IniReadValue(INI_SECTION_CONFIG, FACTORY_MODE_BOOT_IDENTIFIER);
            // On parse failure, int.TryParse sets the limit to 0. For example, a stored "12.5" is
            // not an integer, so FactoryModeMaxVoltageDiff becomes 0. The current limit behaves
            // the same way.
            int.TryParse(_iniFile.IniReadValue(INI_SECTION_CONFIG, FACTORY_MODE_MAX_VOLTAGE_DIFF), out Global.FactoryModeMaxVoltageDiff);
            int.TryParse(_iniFile.IniReadValue(INI_SECTION_CONFIG, FACTORY_MODE_MAX_CURRENT_DIFF), out Global.FactoryModeMaxCurrentDiff);
            // The command is stored on one INI line with '@' separating its lines. For example,
            // "A@B" becomes two text box lines, "A" and "B", and a value without '@' becomes one
            // line.
            this.TbCurrentStandardCmd.Lines = _iniFile.IniReadValue(INI_SECTION_CONFIG, FACTORY_MODE_CURRENT_CMD).Split(new char[] { '@' });

            // The saved port and baud settings are restored as each box's displayed text. The item
            // lists are filled only when a box is opened, by the DropDown handlers wired in
            // InitHandler.
            _cbStandardSp.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, STANDARD_VOL_SERIAL_PORT_NAME);
            _cbStandardBaudrate.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, STANDARD_VOL_BAUDRATE_NAME);
            _cbTestSp.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, TEST_VOL_SERIAL_PORT_NAME);
            _cbTestBaudrate.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, TEST_VOL_BAUDRATE_NAME);
            _cbCurrentMachineSerialPort.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, STANDARD_CUR_SERIAL_PORT_NAME);
            _cbCurrentMachineBaudrate.Text = _iniFile.IniReadValue(INI_SECTION_CONFIG, STANDARD_CUR_BAUDRATE_NAME);
        }
    }
}
