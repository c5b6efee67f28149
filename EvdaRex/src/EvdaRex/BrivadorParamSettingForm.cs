/*
 * Declares the state and controls of a Windows Forms window that plugs into a host through
 * IProductTypeForm and reads and writes parameter settings. Non-control state comes first: two
 * fixed access passwords with a login flag, the path and section keys of an INI file that lists
 * inverter items, two dictionaries for those items, three ints holding the last protect, warn and
 * configuration words, and a process-wide operation counter. The rest are control references,
 * mostly sets of a Write button, a Read button, a TextBox and two labels per setting, plus check
 * box groups for protect, warn and function flags and two combo boxes for inverter protocols. No
 * methods are declared here, so these fields are the only state event handlers can share, and
 * whatever reads them sees null dictionaries, false IsLogin and zero words until something assigns
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using EvdaRex.Controller;
using Tools;

namespace EvdaRex
{
    public partial class BrivadorParamSettingForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Tag string for this form, kept equal to the class name so that entries written with it
        /// can be traced back here.
        /// </summary>
        private const string TAG = "BrivadorParamSettingForm";
        /// <summary>
        /// Host window that this plugin form runs inside. It is set through the IProductTypeForm
        /// contract, so the field stays unassigned until the host supplies it.
        /// </summary>
        private IHostForm _hostForm;

        /// <summary>
        /// Password for the ordinary user level. It is a compile-time constant, so changing it
        /// means rebuilding the plugin, and every build shares the same value.
        /// </summary>
        private const string USER_PASSWORD = "1234";
        /// <summary>
        /// Second, separate password for the recovery level. It is kept apart from USER_PASSWORD so
        /// the two access levels can be told apart by which text was entered.
        /// </summary>
        private const string RECOVERY_PASSWORD = "5678";

        /// <summary>
        /// 插件控制器
        /// </summary>
        private PluginController mPluginController;
        /// <summary>
        /// 是否成功登录
        /// </summary>
        private bool IsLogin = false;

        // 逆变器功能项对应的配置文件
        private const String INVERTER_ITEM_FILE_NAME = @"\configuration\parameter-setting\inverter_item.ini";
        // 逆变器功能项对应的配置文件节点
        private const String INVERTER_485_SECTION_KEY = "485_item";
        /// <summary>
        /// Section names inside the inverter item file. The RS485 and CAN item lists are kept in
        /// separate sections, so the two protocol lists can differ in length and content.
        /// </summary>
        private const String INVERTER_CAN_SECTION_KEY = "can_item";

        // 逆变器功能项定义数据存储
        private Dictionary<string, string> _Inverter485ItemsDict = null;

        /// <summary>
        /// Both dictionaries start as null rather than empty. Any code that reads them before they
        /// are filled must check for null, or it will throw a NullReferenceException.
        /// </summary>
        private Dictionary<string, string> _InverterCanItemsDict = null;
        
        /// <summary>
        /// Last known value of each function word: protection, warning and configuration. All three
        /// start at 0, which means every flag is cleared until the device has been read. If code
        /// compares against these values or merges into them before a read, it works from all-zero
        /// flags.
        /// </summary>
        private int _LastProtectFun = 0;
        /// <summary>
        /// This is a plain int, so one warning word can carry at most 32 flag bits, and its start
        /// value of 0 cannot be told apart from a real read that returned 0.
        /// </summary>
        private int _LastWarnFun = 0;
        /// <summary>
        /// Like the two fields above, this field is not static, so each form instance keeps its own
        /// copy, unlike OperationCnt, which all windows share.
        /// </summary>
        private int _LastCfgFun = 0;

        /// <summary>
        /// Static, so this one counter is shared by every instance of the form in the process, not
        /// reset per window. Opening the window a second time continues from the value the first
        /// window left behind.
        /// </summary>
        static int OperationCnt = 0;
        #region UI

        /// <summary>
        /// Container that the designer uses to dispose of components that are not controls. It must
        /// be disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The form is split into tab pages. tabPage3 holds the protection, warning and function
        /// check boxes, and those flags are read and written as whole groups.
        /// </summary>
        private TabControl TabControl;
        /// <summary>
        /// Tabs appear in the order they are added to TabControl.TabPages, not in the order of
        /// these fields, so tabPage3 being declared far below says nothing about where it shows.
        /// </summary>
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// GroupBox fields are numbered out of order (6, 4, 3, 2, 1, 9, 11 and so on), and their
        /// place in the window comes from layout, not from their number or their position in this
        /// list.
        /// </summary>
        private GroupBox groupBox6;
        /// <summary>
        /// Most settings follow one pattern: a Write button, a Read button, a TextBox and two
        /// labels sharing one name stem. These fields only hold references, so each reads as null
        /// until it is assigned, and any handler that touches them must run after the controls
        /// exist.
        /// </summary>
        private Button mBtn_COCDD_Write;
        private Button mBtn_COCDD_Read;
        /// <summary>
        /// TextBox.Text is a string, so a number typed here has to be parsed before it can be used
        /// as one, and an empty or non-numeric box will fail that parse.
        /// </summary>
        private TextBox mTb_COCDD;
        /// <summary>
        /// Labels only display text, so rewording one changes no stored or transferred value, and
        /// pairs such as label53 and label54 are tied to a setting only by where they are placed.
        /// </summary>
        private Label label53;
        private Label label54;
        private Button mBtn_COCDW_Write;
        private Button mBtn_COCDW_Read;
        private TextBox mTb_COCDW;
        private Label label55;
        private Label label56;
        private Button mBtn_COCD_Write;
        private Button mBtn_COCD_Read;
        private TextBox mTb_COCD;
        private Label label57;
        private Label label58;
        private GroupBox groupBox4;
        private Button mBtn_PUVD_Write;
        private Button mBtn_PUVD_Read;
        private TextBox mTb_PUVD;
        private Label label31;
        private Label label32;
        /// <summary>
        /// The declaration order is interleaved here: the PUVW and PUVWR buttons and text boxes are
        /// mixed together, so match controls by their full name, never by their position in the
        /// list.
        /// </summary>
        private Button mBtn_PUVWR_Write;
        private TextBox mTb_PUVW;
        private Button mBtn_PUVWR_Read;
        private Button mBtn_PUVW_Read;
        private Label label33;
        private TextBox mTb_PUVWR;
        private Button mBtn_PUVW_Write;
        private Label label34;
        private Label label35;
        private Label label36;
        private Button mBtn_PUVR_Write;
        private Button mBtn_PUVR_Read;
        private TextBox mTb_PUVR;
        private Label label37;
        private Label label38;
        private Button mBtn_PUV_Write;
        private Button mBtn_PUV_Read;
        private TextBox mTb_PUV;
        private Label label39;
        private Label label40;
        private GroupBox groupBox3;
        private Button mBtn_POVD_Write;
        private Button mBtn_POVD_Read;
        private TextBox mTb_POVD;
        private Label label21;
        private Label label22;
        private Button mBtn_POVWR_Write;
        private Button mBtn_POVWR_Read;
        private TextBox mTb_POVWR;
        private Button mBtn_POVR_Write;
        private Button mBtn_POVW_Write;
        private TextBox mTb_POVR;
        private Button mBtn_POVR_Read;
        private Label label23;
        private TextBox mTb_POVW;
        private Button mBtn_POVW_Read;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private Button mBtn_POV_Write;
        private Button mBtn_POV_Read;
        private TextBox mTb_POV;
        private Label label29;
        private Label label30;
        private GroupBox groupBox2;
        private Button mBtn_CUVD_Write;
        private Button mBtn_CUVD_Read;
        private TextBox mTb_CUVD;
        private Label label11;
        private Label label12;
        private Button mBtn_CUVWR_Write;
        private Button mBtn_CUVWR_Read;
        private TextBox mTb_CUVWR;
        private Button mBtn_CUVR_Read;
        private TextBox mTb_CUVR;
        private Button mBtn_CUV_Write;
        private Button mBtn_CUVR_Write;
        private Label label13;
        private TextBox mTb_CUV;
        private Button mBtn_CUV_Read;
        private Label label14;
        private Button mBtn_CUVW_Write;
        private Button mBtn_CUVW_Read;
        private TextBox mTb_CUVW;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private GroupBox groupBox1;
        private Button mBtn_COVD_Write;
        private Button mBtn_COVD_Read;
        private TextBox mTb_COVD;
        private Label label9;
        private Label label10;
        private Button mBtn_COVWR_Write;
        private Button mBtn_COVWR_Read;
        private TextBox mTb_COVWR;
        private Button mBtn_COVR_Write;
        private TextBox mTb_COV;
        private TextBox mTb_COVR;
        private Button mBtn_COVR_Read;
        private Button mBtn_COV_Read;
        private Label label7;
        private Button mBtn_COV_Write;
        private Label label8;
        private Button mBtn_COVW_Write;
        private Button mBtn_COVW_Read;
        private TextBox mTb_COVW;
        /// <summary>
        /// label1 to label6 come after the COV controls and run in reverse number order. The group
        /// each label sits in depends on which control's Controls collection it is added to, not on
        /// where it is declared.
        /// </summary>
        private Label label5;
        private Label label6;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
        private GroupBox groupBox9;
        private Button mBtn_AHTD_Write;
        private Button mBtn_AHTD_Read;
        /// <summary>
        /// Naming is not uniform. Fields from here on use the mTB prefix with an underscore before
        /// a D suffix (mTB_AHT_D), while earlier ones use mTb with no underscore (mTb_COVD), so a
        /// search by name pattern has to cover both spellings.
        /// </summary>
        private TextBox mTB_AHT_D;
        private Label label79;
        private Label label80;
        private Button mBtn_AHTR_Write;
        private Button mBtn_AHTR_Read;
        private TextBox mTB_AHTR;
        private Label label81;
        private Label label82;
        private Button mBtn_AHT_Write;
        private Button mBtn_AHT_Read;
        private TextBox mTB_AHT;
        private Label label83;
        private Label label84;
        private Button mBtn_AHTWR_Write;
        private Button mBtn_AHTWR_Read;
        private TextBox mTB_AHTWR;
        private Label label85;
        private Label label86;
        private Button mBtn_AHTW_Write;
        private Button mBtn_AHTW_Read;
        private TextBox mTB_AHTW;
        private Label label87;
        private Label label88;
        /// <summary>
        /// The BHT controls have no GroupBox field declared beside them, and mBtn_BHT_Read and
        /// mTB_BHT appear far below, next to groupBox7. Renaming or removing this setting means
        /// finding every piece across the list.
        /// </summary>
        private Button mBtn_BHTD_Write;
        private Button mBtn_BHTD_Read;
        private TextBox mTB_BHT_D;
        private Button mBtn_BHTR_Write;
        private Button mBtn_BHTR_Read;
        private TextBox mTB_BHT_R;
        private Button mBtn_BHT_Write;
        /// <summary>
        /// The group numbers jump from 9 to 11 here, and the numbers carry no meaning for order, so
        /// locate a group by its field name rather than by counting.
        /// </summary>
        private GroupBox groupBox11;
        private Button mBtn_MHTD_Write;
        private Button mBtn_MHTD_Read;
        private TextBox mTB_MHT_D;
        private Label label99;
        private Label label100;
        private Button mBtn_MHTR_Write;
        private Button mBtn_MHTR_Read;
        private TextBox mTB_MHTR;
        private Label label101;
        private Label label102;
        private Button mBtn_MHT_Write;
        private Button mBtn_MHT_Read;
        private TextBox mTB_MHT;
        private Label label103;
        private Label label104;
        private Button mBtn_MHTWR_Write;
        private Button mBtn_MHTWR_Read;
        private TextBox mTB_MHTWR;
        private Label label105;
        private Label label106;
        private Button mBtn_MHTW_Write;
        private Button mBtn_MHTW_Read;
        private TextBox mTB_MHTW;
        private Label label107;
        private Label label108;
        private GroupBox groupBox12;
        private Button mBtn_ALTD_Write;
        private Button mBtn_ALTD_Read;
        private TextBox mTB_ALT_D;
        private Label label157;
        private Label label158;
        private Button mBtn_ALTR_Write;
        private Button mBtn_ALTR_Read;
        private TextBox mTB_ALTR;
        private Label label109;
        private Label label110;
        private Button mBtn_ALT_Write;
        private Button mBtn_ALT_Read;
        private TextBox mTB_ALT;
        private Label label111;
        private Label label112;
        private Button mBtn_ALTWR_Write;
        private Button mBtn_ALTWR_Read;
        private TextBox mTB_ALTWR;
        private Label label113;
        private Label label114;
        private Button mBtn_ALTW_Write;
        private Button mBtn_ALTW_Read;
        private TextBox mTB_ALTW;
        private Label label115;
        private Label label116;
        /// <summary>
        /// These four buttons have no TextBox of their own, unlike the per-setting buttons above,
        /// so whatever they act on is not a single text value paired with them.
        /// </summary>
        private Button BtnExportParam;
        private Button BtnImportParam;
        private Button mBtn_Write_Batch;
        private Button mBtn_Read;
        /// <summary>
        /// Text entered here decides whether IsLogin becomes true. IsLogin starts as false, so the
        /// protected actions stay locked until a password has been accepted.
        /// </summary>
        private TextBox TbPassword;
        /// <summary>
        /// Being declared next to TbPassword creates no link between the two. Whether this button's
        /// action depends on IsLogin is decided only by its click handler.
        /// </summary>
        private Button BtnSetFactory;
        private GroupBox groupBox17;
        private Button mBtn_DOCDW_Write;
        private Button mBtn_DOCDW_Read;
        private TextBox mTb_DOCDW;
        private Label label43;
        private Label label44;
        private Button mBtn_DOCD_Write;
        private Button mBtn_DOCD_Read;
        private TextBox mTb_DOCD;
        private Label label51;
        private Label label52;
        /// <summary>
        /// W_R in these names and WR in names such as mBtn_COVWR_Write are different spellings, and
        /// nothing in the declarations ties the two together, so treat them as separate settings
        /// unless their handlers show otherwise.
        /// </summary>
        private Button mBtn_COCD_W_R_Write;
        private Button mBtn_COCD_W_R_Read;
        private TextBox mTb_COCD_W_R;
        private Label label159;
        private Label label160;
        private Button mBtn_DOCD_W_R_Write;
        private Button mBtn_DOCD_W_R_Read;
        private TextBox mTb_DOCD_W_R;
        private Label label161;
        private Label label162;
        private GroupBox groupBox15;
        private Button mBtn_CLTD_Write;
        private Button mBtn_CLTD_Read;
        private TextBox mTB_CLT_D;
        private Label label137;
        private Label label138;
        private Button mBtn_CLTR_Write;
        private Button mBtn_CLTR_Read;
        private TextBox mTB_CLTR;
        private Label label139;
        private Label label140;
        private Button mBtn_CLT_Write;
        private Button mBtn_CLT_Read;
        private TextBox mTB_CLT;
        private Label label141;
        private Label label142;
        private Button mBtn_CLTWR_Write;
        private Button mBtn_CLTWR_Read;
        private TextBox mTB_CLTWR;
        private Label label143;
        private Label label144;
        private Button mBtn_CLTW_Write;
        private Button mBtn_CLTW_Read;
        private TextBox mTB_CLTW;
        private Label label145;
        private Label label146;
        private GroupBox groupBox16;
        private Button mBtn_CHTD_Write;
        private Button mBtn_CHTD_Read;
        private TextBox mTB_CHT_D;
        private Label label147;
        private Label label148;
        private Button mBtn_CHTR_Write;
        private Button mBtn_CHTR_Read;
        private TextBox mTB_CHTR;
        private Label label149;
        private Label label150;
        private Button mBtn_CHT_Write;
        private Button mBtn_CHT_Read;
        private TextBox mTB_CHT;
        private Label label151;
        private Label label152;
        private Button mBtn_CHTWR_Write;
        private Button mBtn_CHTWR_Read;
        private TextBox mTB_CHTWR;
        private Label label153;
        private Label label154;
        private Button mBtn_CHTW_Write;
        private Button mBtn_CHTW_Read;
        private TextBox mTB_CHTW;
        private Label label155;
        private Label label156;
        /// <summary>
        /// The BPV, BSV, BP and BS sets in this group do not use the D, R, W and WR suffix pattern
        /// that most groups above follow.
        /// </summary>
        private GroupBox groupBox5;
        private Button mBtn_BPV_Write;
        private Button mBtn_BPV_Read;
        private TextBox mTb_BPV;
        private Label label41;
        private Label label42;
        private Button mBtn_BSV_Write;
        private Button mBtn_BSV_Read;
        private TextBox mTb_BSV;
        private Label label45;
        private Label label46;
        private Button mBtn_BP_Write;
        private Button mBtn_BP_Read;
        private TextBox mTb_BP;
        private Label label47;
        private Label label48;
        private Button mBtn_BS_Write;
        private Button mBtn_BS_Read;
        private TextBox mTb_BS;
        private Label label49;
        private Label label50;
        private GroupBox groupBox14;
        private Button mBtn_DHTD_Write;
        private Button mBtn_DHTD_Read;
        private TextBox mTB_DHT_D;
        private Label label127;
        private Label label128;
        private Button mBtn_DHTR_Write;
        private Button mBtn_DHTR_Read;
        private TextBox mTB_DHTR;
        private Label label129;
        private Label label130;
        private Button mBtn_DHT_Write;
        private Button mBtn_DHT_Read;
        private TextBox mTB_DHT;
        private Label label131;
        private Label label132;
        private Button mBtn_DHTWR_Write;
        private Button mBtn_DHTWR_Read;
        private TextBox mTB_DHTWR;
        private Label label133;
        private Label label134;
        private Button mBtn_DHTW_Write;
        private Button mBtn_DHTW_Read;
        private TextBox mTB_DHTW;
        private Label label135;
        private Label label136;
        private GroupBox groupBox13;
        private Button mBtn_DLTD_Write;
        private Button mBtn_DLTD_Read;
        private TextBox mTB_DLT_D;
        private Label label117;
        private Label label118;
        private Button mBtn_DLTR_Write;
        private Button mBtn_DLTR_Read;
        private TextBox mTB_DLTR;
        private Label label119;
        private Label label120;
        private Button mBtn_DLT_Write;
        private Button mBtn_DLT_Read;
        private TextBox mTB_DLT;
        private Label label121;
        private Label label122;
        private Button mBtn_DLTWR_Write;
        private Button mBtn_DLTWR_Read;
        private TextBox mTB_DLTWR;
        private Label label123;
        private Label label124;
        private Button mBtn_DLTW_Write;
        private Button mBtn_DLTW_Read;
        private TextBox mTB_DLTW;
        private Label label125;
        private Label label126;
        /// <summary>
        /// groupBox20 and groupBox21 are declared back to back. Whether one sits inside the other
        /// depends on which Controls collection each is added to, not on this order.
        /// </summary>
        private GroupBox groupBox20;
        private GroupBox groupBox21;
        private Button mBtn_DCVWR_Write;
        /// <summary>
        /// Despite the mTb prefix, mTb_DCVWR_Read and mTb_DCVW_Read are Buttons. Here the prefix
        /// does not tell the type, and only the declared type can be relied on.
        /// </summary>
        private Button mTb_DCVWR_Read;
        private TextBox mTb_DCVWR;
        private Label label193;
        private Label label194;
        private Button mBtn_DCVW_Write;
        private Button mTb_DCVW_Read;
        private TextBox mTb_DCVW;
        private Label label195;
        private Label label196;
        /// <summary>
        /// mTb_CLV_Write, mTb_CLV_Read, mTb_CHV_Write and mTb_CHV_Read are Buttons as well, while
        /// mTb_CLV and mTb_CHV are the actual TextBoxes.
        /// </summary>
        private Button mTb_CLV_Write;
        private Button mTb_CLV_Read;
        private TextBox mTb_CLV;
        private Label label185;
        private Label label186;
        private Button mTb_CHV_Write;
        private Button mTb_CHV_Read;
        /// <summary>
        /// These four SOC settings use snake_case names with _input_field and _btn_ parts, a fourth
        /// naming style in this list. Their roles (Label, TextBox, Button) are clear only from the
        /// declared types.
        /// </summary>
        private Label discharge_cut_off_soc;
        private TextBox discharge_cut_off_soc_input_field;
        private Button discharge_cut_off_soc_btn_write;
        private Button discharge_cut_off_soc_btn_read;
        private Label discharge_recovery_soc;
        private Button discharge_recovery_soc_btn_write;
        private Button discharge_recovery_soc_btn_read;
        private TextBox discharge_recovery_soc_input_field;
        private Label charge_boost_soc;
        private TextBox charge_boost_soc_input_field;
        private Button charge_boost_soc_btn_write;
        private Button charge_boost_soc_btn_read;
        private Label charge_recovery_soc;
        private TextBox charge_recovery_soc_input_field;
        private Button charge_recovery_soc_btn_write;
        private Button charge_recovery_soc_btn_read;
        /// <summary>
        /// mTb_CHV is declared well after its two buttons, with the SOC controls in between, which
        /// is one more case where a setting's pieces are not kept together.
        /// </summary>
        private TextBox mTb_CHV;
        private Label label187;
        private Label label188;
        /// <summary>
        /// groupBox22 holds SOCL sets that use the W_R spelling, and it is followed by HSV, HPT and
        /// HST sets that each have only a single value with no D, R or WR variants.
        /// </summary>
        private GroupBox groupBox22;
        private Button mBtn_SOCL_W_R_Write;
        private Button mBtn_SOCL_W_R_Read;
        private TextBox mTb_SOCL_W_R;
        private Label label197;
        private Label label198;
        private Button mBtn_SOCL_W_Write;
        private Button mBtn_SOCL_W_Read;
        private TextBox mTb_SOCL_W;
        private Label label199;
        private Label label200;
        private Button mBtn_HSV_Write;
        private Button mBtn_HSV_Read;
        private TextBox mTb_HSV;
        private Label label210;
        private Label label211;
        private Button mBtn_HPT_Write;
        private Button mBtn_HPT_Read;
        private TextBox mTb_HPT;
        private Label label212;
        private Label label213;
        private Button mBtn_HST_Write;
        private Button mBtn_HST_Read;
        private TextBox mTb_HST;
        private Label label214;
        private Label label215;
        /// <summary>
        /// tabPage3 is declared far below tabPage1 and tabPage2, but its position among the tabs
        /// depends on the order pages are added to TabControl, not on this list.
        /// </summary>
        private TabPage tabPage3;
        private GroupBox groupBox23;
        /// <summary>
        /// A two-state CheckBox yields one bool through Checked. If a group is packed into one of
        /// the int words above, each box needs its own bit position, and the number of boxes in the
        /// group must fit within 32.
        /// </summary>
        private CheckBox CbEqualization;
        private CheckBox CbPowerUpCapacity;
        private CheckBox CbStaticSleep;
        private CheckBox CbCurrentLimitModule;
        private CheckBox CbChargeMatch;
        private CheckBox CbForbidFire;
        private CheckBox CbProtectSocLow;
        /// <summary>
        /// More CbProtect boxes, such as CbProtectEnvHighTemp and CbProtectBigVoltageDiff, are
        /// declared further down, so the full protect set is not limited to this run.
        /// </summary>
        private GroupBox groupBox24;
        private CheckBox CbProtectCellChargelTemp;
        private CheckBox CbProtectDischargeLevel1Overcurrent;
        private CheckBox CbProtectChargingOverCurrent;
        private CheckBox CbProtectSingleLowVoltage;
        private CheckBox CbProtectSingleHighVoltage;
        private CheckBox CbProtectTotalVoltageLow;
        private CheckBox CbProtectTotalVoltageHigh;
        private CheckBox CbProtectMosTemp;
        private CheckBox CbProtectChargeCellLowTemp;
        /// <summary>
        /// The same holds for the warn group: CbWarnCellDischargelTemp, CbWarnEnvLowTemp,
        /// CbWarnBigVoltageDiff and CbWarnBSocLow appear later in the list.
        /// </summary>
        private GroupBox groupBox25;
        private CheckBox CbWarnMosTemp;
        private CheckBox CbWarnEnvHighTemp;
        private CheckBox CbWarnChargeCellLowTemp;
        private CheckBox CbWarnCellChargelTemp;
        private CheckBox CbWarnDischargeLevel1Overcurrent;
        private CheckBox CbWarnChargingOverCurrent;
        private CheckBox CbWarnSingleLowVoltage;
        private CheckBox CbWarnSingleHighVoltage;
        private CheckBox CbWarnTotalVoltageLow;
        private CheckBox CbWarnTotalVoltageHigh;
        /// <summary>
        /// Three Read and Write pairs, one named after each check box group. Each pair covers a
        /// whole group rather than one text value, which is unlike the per-setting buttons on the
        /// other pages.
        /// </summary>
        private Button BtnFunctionSettingRead;
        private Button BtnFunctionSettingWrite;
        private Button BtnWarnSettingWrite;
        private Button BtnWarnSettingRead;
        private Button BtnProtectSettingWrite;
        private Button BtnProtectSettingRead;
        /// <summary>
        /// The COCD, DOCD and BOCD sets here continue names that first appear much earlier, with
        /// R_T and R_D as yet another suffix style. Search by the name stem before renaming any of
        /// them.
        /// </summary>
        private Button mBtn_COCD_R_T_Write;
        private Button mBtn_COCD_R_T_Read;
        private TextBox mTb_COCD_R_T;
        private Label label245;
        private Label label246;
        private Button mBtn_DOCDD_Write;
        private Button mBtn_DOCDD_Read;
        private TextBox mTb_DOCDD;
        private Label label249;
        private Label label250;
        private Button mBtn_DOCD_R_T_Write;
        private Button mBtn_DOCD_R_T_Read;
        private TextBox mTb_DOCD_R_T;
        private Label label251;
        private Label label252;
        private Button mBtn_BOCD_Write;
        private Button mBtn_BOCD_Read;
        private TextBox mTb_BOCD;
        private Label label253;
        private Label label254;
        private Button mBtn_BOCDD_Write;
        private Button mBtn_BOCDD_Read;
        private TextBox mTb_BOCDD;
        private Label label255;
        private Label label256;
        private Label label263;
        private Label label264;
        private Label label259;
        private Label label260;
        private Label label261;
        private Label label262;
        private GroupBox groupBox27;
        /// <summary>
        /// TbHighVoltageSleepWrite and TbHighVoltageSleepRead are Buttons even though they carry
        /// the Tb prefix, and TbHighVoltageSleep is the only TextBox of the three.
        /// </summary>
        private Button TbHighVoltageSleepWrite;
        private Button TbHighVoltageSleepRead;
        private TextBox TbHighVoltageSleep;
        private Label label224;
        private Label label225;
        private Button mBtn_BHT_Read;
        private TextBox mTB_BHT;
        /// <summary>
        /// groupBox7 collects the SCD and BSCD sets. The BHT read button and text box declared just
        /// above it belong to the BHT set by name only.
        /// </summary>
        private GroupBox groupBox7;
        private Button mBtn_SCD_R_T_Write;
        private Button mBtn_SCD_R_T_Read;
        private TextBox mTb_SCD_R_T;
        private Label label59;
        private Label label60;
        private Button mBtn_SCD_R_D_Write;
        private Button mBtn_SCD_R_D_Read;
        private TextBox mTb_SCD_R_D;
        private Label label61;
        private Label label62;
        private Button mBtn_BSCDD_Write;
        private Button mBtn_BSCDD_Read;
        private TextBox mTb_BSCDD;
        private Label label63;
        private Label label64;
        private Button mBtn_BSCD_Write;
        private Button mBtn_BSCD_Read;
        private TextBox mTb_BSCD;
        private Label label65;
        private Label label66;
        /// <summary>
        /// This set mirrors the high-voltage one above: two Buttons with a Tb prefix and one
        /// TextBox.
        /// </summary>
        private Button TbLowVoltageSleepWrite;
        private Button TbLowVoltageSleepRead;
        private TextBox TbLowVoltageSleep;
        private Label label69;
        private Label label70;
        /// <summary>
        /// The fully qualified System.Windows.Forms types name exactly the same types as the short
        /// names above, since the namespace is imported, so the two spellings can be mixed freely.
        /// </summary>
        private System.Windows.Forms.Label single_sleep_voltage_label;
        private System.Windows.Forms.Label single_sleep_voltage_unit_label;
        private System.Windows.Forms.TextBox single_sleep_voltage_input;
        private System.Windows.Forms.Button single_sleep_voltage_read_btn;
        private System.Windows.Forms.Button single_sleep_voltage_write_btn;
        private System.Windows.Forms.GroupBox fully_charged_group;
        private System.Windows.Forms.Label cut_off_voltage_label;
        private System.Windows.Forms.Label cut_off_voltage_unit_label;
        private System.Windows.Forms.TextBox cut_off_voltage_input;
        /// <summary>
        /// cut_off_voltage and cut_off_current each declare only a write button. No read button
        /// exists in this list for either, so their boxes have no Read counterpart to refresh them.
        /// </summary>
        private System.Windows.Forms.Button cut_off_voltage_write_btn;
        private System.Windows.Forms.Label cut_off_current_label;
        private System.Windows.Forms.Label cut_off_current_unit_label;
        private System.Windows.Forms.TextBox cut_off_current_input;
        private System.Windows.Forms.Button cut_off_current_write_btn;
        private Button mBtn_DCVR_Write;
        private Button mBtn_DCVR_Read;
        private TextBox mTb_DCVR;
        private Label label73;
        private Label label74;
        private Button mBtn_DCV_Write;
        private Button mBtn_DCV_Read;
        private TextBox mTb_DCV;
        private Label label75;
        private Label label76;
        private Button mBtn_DCVD_Write;
        private Button mBtn_DCVD_Read;
        private TextBox mTb_DCVD;
        private Label label77;
        private Label label78;
        /// <summary>
        /// These check boxes come after the numeric controls. Which group each one appears in, and
        /// so which flag word it is read and written with, depends on its parent control, not on
        /// its place in this list.
        /// </summary>
        private CheckBox CbLowPressureSleep;
        private CheckBox CbProtectCellDischargelTemp;
        private CheckBox CbWarnCellDischargelTemp;
        private CheckBox CbProtectEnvLowTemp;
        private CheckBox CbWarnDischargeCellLowTemp;
        private CheckBox CbProtectEnvHighTemp;
        private CheckBox CbProtectDischargeCellLowTemp;
        private CheckBox CbWarnEnvLowTemp;
        private CheckBox CbBatteryFailure;
        private Button mBtn_COCD2_D_Write;
        private Button mBtn_COCD2_D_Read;
        private TextBox mTb_COCD2_D;
        private Label label67;
        private Label label68;
        private Button mBtn_COCD2_Write;
        private Button mBtn_COCD2_Read;
        private TextBox mTb_COCD2;
        private Label label71;
        private Label label72;
        /// <summary>
        /// A protect and warn pair for the same condition, declared far from the two main runs of
        /// CbProtect and CbWarn boxes.
        /// </summary>
        private CheckBox CbProtectBigVoltageDiff;
        private CheckBox CbWarnBigVoltageDiff;
        private CheckBox CbLed;
        private CheckBox CbBuzzer;
        private CheckBox CbHeat;
        /// <summary>
        /// checkBox5 and checkBox6 keep plain numbered names, so nothing in the declarations ties
        /// them to any flag. Only their text and their handlers show what they stand for.
        /// </summary>
        private CheckBox checkBox5;
        private CheckBox CbSoftSwitch;
        private CheckBox checkBox6;
        private CheckBox CbTripUnit;
        private CheckBox CbWarnBSocLow;
        /// <summary>
        /// Selection for the energy storage limit option, presented as a fixed list instead of free
        /// text.
        /// </summary>
        private ComboBox CBStorageEnergyLimit;
        /// <summary>
        /// The label and the combo box form a pair. The list items and the current selection sit in
        /// the ComboBox, and the label only carries the caption.
        /// </summary>
        private Label LabelStorageEnergyLimit;
        /// <summary>
        /// These groups use a GB prefix instead of the groupBoxN style used above, so there is one
        /// more naming pattern to check when searching for a GroupBox field.
        /// </summary>
        private GroupBox GBPassiveLimit;
        private GroupBox GB_bmsManufacturer;
        private Label brand_name_label;
        private Label label89;
        private Label label90;
        /// <summary>
        /// TbPassiveLimitWrite and TbPassiveLimitRead are Buttons with a Tb prefix. brand_name has
        /// only a write button and a TextBox, with no read button declared.
        /// </summary>
        private Button TbPassiveLimitWrite;
        private Button brand_name_write_btn;
        private Button TbPassiveLimitRead;
        private TextBox TbPassiveLimit;
        private TextBox brand_name_input;
        /// <summary>
        /// GBInverter groups the two protocol combo boxes with their labels and the shared read and
        /// write buttons.
        /// </summary>
        private GroupBox GBInverter;
        private Label label92;
        private Label label91;
        /// <summary>
        /// Choices for the inverter protocol over CAN. CB_Inverter_485 serves RS485 in the same
        /// way. They line up with the can_item and 485_item sections of the inverter item file, so
        /// an item can only be offered if it exists in the matching section.
        /// </summary>
        private ComboBox CB_Inverter_Can;
        /// <summary>
        /// When nothing is selected, ComboBox.SelectedIndex is -1 and SelectedItem is null. A write
        /// from these boxes has to handle that case, and a read has to handle a value that matches
        /// no item in the list.
        /// </summary>
        private Button BtnInverterWrite;
        private Button BtnInverterRead;
        /// <summary>
        /// RS485 counterpart of CB_Inverter_Can. Both boxes are read and written together through
        /// BtnInverterRead and BtnInverterWrite.
        /// </summary>
        private ComboBox CB_Inverter_485;
        /// <summary>
        /// Caption labels for the two inverter combo boxes. They hold no value that is read or
        /// written.
        /// </summary>
        private Label label94;
        private Label label93;
        #endregion

    }
}
