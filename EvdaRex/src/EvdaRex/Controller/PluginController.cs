/*
 * Serves as the parameter-setting tab of a host application. It turns form actions into JSON
 * commands, queues them through the host's SendPriorityCommand, and routes the replies back into
 * the form. Reads hand each accepted reply to a DataHandler bound to the same form, while writes
 * confirm by echo and report through the form's message helpers. The batch write sends four
 * parameter groups and then system config, in sequence, on a background task. It uses one
 * CountdownEvent per group and the shared hasError and errorCode fields to stop at the first
 * failure. INI save and load run on threads that read the path from InitFilePath, so the path must
 * be stored before each thread starts, and many methods index _Translation directly, so
 * ChangeLanguage must have loaded those keys first.
 */
using BMS_PC_Display.Core;
using BMS_PC_Display.Utils;
using BMS_PC_Display.Widgets;
using CommonTools;
using CommonTools.COMMON;
using CommonTools.Utils;
using EvdaRex.Bean;
using EvdaRex.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tools.Command.Cmd2;

namespace EvdaRex.Controller
{
    /// <summary>
    /// The plugin attribute registers this tab with the host; the values are read by the host, so
    /// change them only together with it.
    /// </summary>
    [PluginInfo("ParamSettingPlugin", "5.1", "tab_parameter_setting", "QXR", true, 7, false)]
    public class PluginController : APlugin
    {
        /// <summary>
        /// Passed as the tag of every PriorityCommand built here and as the tag of every log line,
        /// so all traffic and logging from this tab share one label.
        /// </summary>
        private const string TAG = "EvdaRex-PluginController";

        /// <summary>
        /// Read requests send RW 0. The device answers with the same protocol name, and each reply
        /// check matches on that name.
        /// </summary>
        private const string REQUEST_P_VOL_COMMAND = "{\"protocol\":\"P_VOL\",\"RW\":0}";
        /// <summary>
        /// Warning-voltage read. RequestTab1PWVol matches its reply on the literal "P_W_VOL",
        /// because no named constant exists for that protocol.
        /// </summary>
        private const string REQUEST_P_W_VOL_COMMAND = "{\"protocol\":\"P_W_VOL\",\"RW\":0}";
        /// <summary>
        /// Normal temperature read. RequestTab2PT matches its reply on PROTOCOL_VALUE_P_T.
        /// </summary>
        private const string REQUEST_P_T_COMMAND = "{\"protocol\":\"P_T\",\"RW\":0}";
        /// <summary>
        /// Warning-temperature read. RequestTab2PWT matches its reply on the literal "P_W_T".
        /// </summary>
        private const string REQUEST_P_W_T_COMMAND = "{\"protocol\":\"P_W_T\",\"RW\":0}";
        /// <summary>
        /// System config read sent by RequestPSysCfg, and therefore by GetNewestData and
        /// GetRequestTab3Value.
        /// </summary>
        private const string REQUEST_P_SYS_CFG = "{\"protocol\":\"P_SYS_CFG\",\"RW\":0}";

        /// <summary>
        /// Single-field write templates. The key and value go in by plain string replacement, and
        /// the value stays inside quotes, so it is sent as a JSON string. "replaceKey" is replaced
        /// before "replaceValue". Because "replaceValue" does not contain "replaceKey", the first
        /// pass never touches the value placeholder.
        /// </summary>
        private const string WRITE_P_T_COMMAND_1 = "{\"protocol\":\"P_T\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";
        /// <summary>
        /// Key and value are inserted without escaping. Neither may contain a double quote or a
        /// backslash, or the resulting text is no longer the intended JSON object.
        /// </summary>
        private const string WRITE_P_W_T_COMMAND_1 = "{\"protocol\":\"P_W_T\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";
        /// <summary>
        /// Used by WriteVOLData. Key COV with value 3650 becomes
        /// {"protocol":"P_VOL","RW":1,"COV":"3650"}, with the number sent as a quoted string.
        /// </summary>
        private const string WRITE_P_VOL_COMMAND_1 = "{\"protocol\":\"P_VOL\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";
        /// <summary>
        /// Used by WriteVOLWarnData, with the same key-then-value replacement as the other
        /// single-field templates.
        /// </summary>
        private const string WRITE_P_W_VOL_COMMAND_1 = "{\"protocol\":\"P_W_VOL\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";
        /// <summary>
        /// Used by SetFunc, which turns its int argument into text before inserting it. The value
        /// therefore still ends up quoted.
        /// </summary>
        private const string WRITE_P_SYS_CFG_1 = "{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";

        /// <summary>
        /// Batch templates. "replace" is swapped for a run of ,"key":value pairs built from a
        /// dictionary. For example, {COV:3650, CUV:2800} gives
        /// {"protocol":"P_VOL","RW":1,"COV":3650,"CUV":2800}. The values are not quoted, so each
        /// one must already be a valid JSON literal. An empty dictionary leaves just
        /// {"protocol":"P_VOL","RW":1}.
        /// </summary>
        private const string WRITE_P_VOL_COMMAND_BATCH = "{\"protocol\":\"P_VOL\",\"RW\":1replace}";
        /// <summary>
        /// Warning-voltage batch, the first group WriteAllBatchData sends, through
        /// WriteVOLWarnBatchData.
        /// </summary>
        private const string WRITE_P_W_VOL_COMMAND_BATCH = "{\"protocol\":\"P_W_VOL\",\"RW\":1replace}";
        /// <summary>
        /// Normal temperature batch. "replace" occurs only once in the template and not inside
        /// "P_T", so String.Replace changes only the placeholder.
        /// </summary>
        private const string WRITE_P_T_COMMAND_BATCH = "{\"protocol\":\"P_T\",\"RW\":1replace}";
        /// <summary>
        /// Warning-temperature batch used by WriteTWarnBatchData, the fourth group of a batch run.
        /// </summary>
        private const string WRITE_P_W_T_COMMAND_BATCH = "{\"protocol\":\"P_W_T\",\"RW\":1replace}";

        /// <summary>
        /// System config batch, the last group of a batch run, built by WriteSysCfgBatchData.
        /// </summary>
        private const string WRITE_P_SYS_CFG_BATCH = "{\"protocol\":\"P_SYS_CFG\",\"RW\":1replace}";
        /// <summary>
        /// Factory reset goes through P_SET, so its reply is matched on "P_SET" rather than on one
        /// of the parameter protocols.
        /// </summary>
        private const string REQUEST_RECOVERY_FACTORY = "{\"protocol\":\"P_SET\",\"RW\":1,\"defaultPara\":1}";


        /// <summary>
        /// The can ID is replaced first and the 485 ID second. If the can ID text itself contains
        /// "485ID", the second replacement also rewrites that text.
        /// </summary>
        private const string WRITE_INVERTER = "{\"protocol\":\"P_SYS_CFG\",\"RW\":1,\"can\":\"canID\",\"485\":\"485ID\"}";
        /// <summary>
        /// SOC read, sent only by RequestTab1SOC.
        /// </summary>
        private const string REQUEST_P_SOC_COMMAND = "{\"protocol\":\"P_SOC\",\"RW\":0}";
        /// <summary>
        /// Despite the REQUEST prefix, this is a write template (RW 1), used by WriteSocData.
        /// </summary>
        private const string REQUEST_P_W_SOC_COMMAND = "{\"protocol\":\"P_SOC\",\"RW\":1,\"replaceKey\":\"replaceValue\"}";

        /// <summary>
        /// Every reply check looks for this key, with the expected protocol name as its value.
        /// </summary>
        private const string PROTOCOL_KEY = "protocol";
        /// <summary>
        /// These protocol names serve two purposes. Reply checks compare against them, and the save
        /// and load workers use them as INI section names. The warning protocols have no constant
        /// and are written as literals wherever they are matched.
        /// </summary>
        private const string PROTOCOL_VALUE_P_VOL = "P_VOL";
        /// <summary>
        /// Also names the INI section that holds the four SOC keys read back in the load worker.
        /// </summary>
        private const string PROTOCOL_VALUE_P_SOC = "P_SOC";
        /// <summary>
        /// Normal and warning temperature data are both saved under this one section, and both are
        /// read back from it.
        /// </summary>
        private const string PROTOCOL_VALUE_P_T = "P_T";
        /// <summary>
        /// Shared by the system config read, every system config write, and the INI section for the
        /// system settings and BMS manufacturer key.
        /// </summary>
        private const string PROTOCOL_VALUE_P_SYS_CFG = "P_SYS_CFG";


        private const string REQUEST_SYS_CFG = "{\"protocol\":\"P_SYS_CFG\"}";
        /// <summary>
        /// Four-field system config write. Each numbered placeholder is replaced key first, then
        /// value. The values stay quoted.
        /// </summary>
        private const string SET_SYS_CFG_4 = "{\"protocol\":\"P_SYS_CFG\", \"RW\":1, \"replaceKey1\":\"replaceValue1\", \"replaceKey2\":\"replaceValue2\", \"replaceKey3\":\"replaceValue3\", \"replaceKey4\":\"replaceValue4\"}";
        /// <summary>
        /// Here the placeholders include the braces, so WriteSysCfg must replace "{replaceKey1}"
        /// and "{replaceValue1}" exactly as written.
        /// </summary>
        private const string SET_SYS_CFG_1 = "{\"protocol\":\"P_SYS_CFG\", \"RW\":1, \"{replaceKey1}\":\"{replaceValue1}\"}";

        public const int PV_COEFFICIENT = 100;
        /// <summary>
        /// The language table is read from resources/lang-parametersetting.csv under the current
        /// working directory, not under the assembly folder.
        /// </summary>
        private const string LANG_FOLDER = "resources";
        /// <summary>
        /// Combined with LANG_FOLDER and the working directory by Path.Combine in ChangeLanguage.
        /// </summary>
        private const string LANG_FILE = "lang-parametersetting.csv";

        /// <summary>
        /// The form this controller drives. It is assigned once in the constructor and also given
        /// to mDataHandler, so reply-driven updates and direct calls land on the same instance.
        /// </summary>
        private BrivadorParamSettingForm mForm;
        /// <summary>
        /// Turns reply dictionaries into form updates. Every read success callback and the factory
        /// reset success callback pass through it, always with an empty port name.
        /// </summary>
        private DataHandler mDataHandler;

        /// <summary>
        /// The host shows this name for the tab.
        /// </summary>
        public override string ModuleName => "参数设置";

        //标志位 
        private volatile bool hasError = false;
        /// <summary>
        /// hasError and errorCode are written from command callbacks and read on the batch task
        /// thread, which is why they are volatile. Only WriteAllBatchData resets them.
        /// </summary>
        private volatile string errorCode = null;

        //翻译字典
        public Dictionary<string, string> _Translation;

        /// <summary>
        /// Set by SaveConfig and LoadConfig just before a worker thread starts, and read by that
        /// worker. An empty path makes the worker do nothing.
        /// </summary>
        private String InitFilePath = "";

        /// <summary>
        /// Each batch callback appends one entry, true for success and false for failure. The list
        /// is cleared at the start of WriteAllBatchData. Nothing shown here reads it.
        /// </summary>
        private List<bool> ResultList = new List<bool>();

        /// <summary>
        /// The form comes from the base class field mProductTypeForm and is cast to the concrete
        /// form type. The data handler routes device replies into that same form.
        /// </summary>
        public PluginController()
        {
            // The cast throws InvalidCastException if the base class holds a form of another type.
            // It yields null when mProductTypeForm is null, and later mForm calls would then
            // throw.
            mForm = (BrivadorParamSettingForm)mProductTypeForm;
            // Created after mForm is assigned, so the handler receives the same form reference the
            // controller uses.
            mDataHandler = new DataHandler(mForm);
        }

        /// <summary>
        /// Each call builds a new form instance.
        /// </summary>
        public override IProductTypeForm getForm()
        {
            // The new instance is returned but not stored by this method. mForm is taken from
            // mProductTypeForm in the constructor instead.
            return new BrivadorParamSettingForm();
        }

        /// <summary>
        /// Unsolicited port data is ignored here. This tab only acts on replies to its own
        /// PriorityCommands.
        /// </summary>
        public override void parseData(string portName, string data)
        {
        }

        /// <summary>
        /// The dictionary overload is empty as well. Parsed frames that do not belong to one of
        /// this tab's PriorityCommands never reach the form.
        /// </summary>
        public override void parseData(string portName, Dictionary<string, string> data)
        {
        }

        /// <summary>
        /// Makes sure the product type is pushed to the form only on the first selection of the
        /// tab.
        /// </summary>
        private bool _IsFirstIn = true;

        /// <summary>
        /// On every selection the batch-write button is re-enabled and the hardware profile is
        /// applied again. A hardware change made while the tab was hidden is therefore still
        /// reflected.
        /// </summary>
        public override void tabSelected(int from)
        {
            CommonTools.Log.Debug(TAG, "当前选择到参数配置界面");
            // The product type is read from the host only on this first pass. This method does not
            // push a later change of product type to the form.
            if (_IsFirstIn)
            {
                // The flag is cleared before the update call. If UpdateProductType throws, it is
                // still not retried on the next selection.
                _IsFirstIn = false;
                // The host's product type value is passed through unchanged. No mapping to the
                // ProductType constants happens here.
                mForm.UpdateProductType(mHostForm.GetProductType());
            }

            // Re-enabled on every selection. This happens regardless of whether a batch task
            // started earlier is still running, because that task runs independently of the UI.
            mForm.UpdateBtnWriteBatchEnabled(true);
            // The hardware string is fetched from the host each time, so the profile always
            // follows the host's current value rather than a cached one.
            _ApplyHardwareProfile(mHostForm.getHardware());
        }

        /// <summary>
        /// Applies the profile right away with the given string. It does not touch the product type
        /// or the batch button, unlike tabSelected.
        /// </summary>
        public override void HardwareChanged(string hardware)
        {
            _ApplyHardwareProfile(hardware);
        }

        /// <summary>
        /// The heat-film controls are hidden for HeatFilmSS hardware. The config section is hidden
        /// for UiSubtypeA hardware. Every other profile shows both.
        /// </summary>
        private void _ApplyHardwareProfile(string hardware)
        {
            // Only the HeatFilmSS and UiSubtypeA results change anything below. Any other profile
            // leaves both sections visible.
            HardwareProfile profile = HardwareProfileResolver.Resolve(hardware);
            bool isHeatFilm = (profile == HardwareProfile.HeatFilmSS);
            bool isSubtypeA = (profile == HardwareProfile.UiSubtypeA);
            // Visibility is the negation of the match, so HeatFilmSS hides the heat-film controls
            // and every other profile shows them.
            mForm.SetHeatFilmVisible(!isHeatFilm);
            // A single profile value cannot equal both HeatFilmSS and UiSubtypeA, so at most one
            // of the two sections is hidden at a time.
            mForm.SetConfigSectionVisible(!isSubtypeA);
        }

        /// <summary>
        /// _Translation is replaced even when the file is missing or empty. In that case the view
        /// keeps its current texts. Any later _Translation["..."] lookup throws if the key is
        /// absent or the table is null.
        /// </summary>
        public override void ChangeLanguage(String lang)
        {
            // Logged before loading, so the log records the requested language even when the file
            // turns out to be missing.
            CommonTools.Log.Debug(TAG, "ChangeLanguage: " + lang);
            // The path depends on the process working directory at the time of the call. If
            // another part of the process changes the directory, a different file is looked up.
            _Translation = CommonTools.Utils.CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            // The null test comes first, so Count is never read on a null table.
            if (_Translation == null || _Translation.Count == 0)
            {
                CommonTools.Log.Warn(TAG, "当前中英文件不存在, 不进行翻译");
                return;
            }
            // The whole table goes to the view. Which keys the view looks up is decided by the
            // form.
            mForm.ChangeViewLanguage(_Translation);
        }

        /// <summary>
        /// Runs on a plain Thread started by LoadConfig. It does nothing when no file was chosen.
        /// The int argument is only checked for its type and not used otherwise.
        /// </summary>
        private void LoadConfigInWorkerThread(object obj)
        {
            // Checked before the argument, so a dismissed file dialog ends the thread before any
            // file is opened or any view is touched.
            if (string.IsNullOrEmpty(InitFilePath))
            {
                return;
            }

            // Thread.Start boxes the int index, so it passes this check. A null or any other
            // object ends the thread.
            if (!(obj is int))
            {
                return;
            }

            // One IniFile instance serves all four sections read below.
            IniFile iniFile = new IniFile(InitFilePath);

            // IniResult collects keys cumulatively. Each getDictionary call below includes every
            // key added so far, so later views also receive the earlier keys.
            IniResult iniVol = new IniResult(iniFile, PROTOCOL_VALUE_P_VOL);
            // Looked up under the [P_VOL] section named when iniVol was created. COV through CUVD
            // are read without a factor.
            iniVol.addDictionary("COV");
            iniVol.addDictionary("COVR");
            iniVol.addDictionary("COVD");
            iniVol.addDictionary("CUV");
            iniVol.addDictionary("CUVR");
            iniVol.addDictionary("CUVD");
            // These pressure-level keys take a 0.01 factor. The other keys are read with no
            // factor.
            iniVol.addDictionary("POV", 0.01);
            // POVR takes the same 0.01 factor as POV, so the limit and its recovery value are
            // scaled alike. POVD, the next key, takes no factor.
            iniVol.addDictionary("POVR", 0.01);
            iniVol.addDictionary("POVD");
            // PUV and PUVR mirror POV and POVR with the 0.01 factor, and PUVD again has none.
            iniVol.addDictionary("PUV", 0.01);
            iniVol.addDictionary("PUVR", 0.01);
            iniVol.addDictionary("PUVD");
            // From here to the end of this group, the current, short-circuit, balance and voltage
            // keys are all added without a factor.
            iniVol.addDictionary("COCD");
            iniVol.addDictionary("COCD_D");
            iniVol.addDictionary("COCD_R_T");
            iniVol.addDictionary("COCD2");
            iniVol.addDictionary("COCD2_D");
            iniVol.addDictionary("DOCD");
            iniVol.addDictionary("DOCD_D");
            iniVol.addDictionary("DOCD_R_T");
            iniVol.addDictionary("BOCD");
            iniVol.addDictionary("BOCDD");
            iniVol.addDictionary("BSCD");
            iniVol.addDictionary("BSCDD");
            iniVol.addDictionary("SCD_R_D");
            iniVol.addDictionary("SCD_R_T");
            iniVol.addDictionary("HSV");
            iniVol.addDictionary("CHV");
            iniVol.addDictionary("CLV");
            iniVol.addDictionary("DCV");
            iniVol.addDictionary("DCVR");
            iniVol.addDictionary("DCV_D");
            iniVol.addDictionary("BS");
            iniVol.addDictionary("BP");
            iniVol.addDictionary("BSV");
            iniVol.addDictionary("BPV");

            //一级参数界面 - 电压 - 常规参数
            mForm.UpdateVoltageNormalView(iniVol.getDictionary());

            //3.0大屏需要用到的字段
            iniVol.addDictionary("COVR_W");
            // The warning-only keys start here. The normal view was already filled above, so it
            // never receives them, while the warning view gets both the normal and these keys.
            iniVol.addDictionary("COV_W");
            iniVol.addDictionary("CUVR_W");
            iniVol.addDictionary("CUV_W");
            // The four warning pressure keys take the same 0.01 factor as their normal
            // counterparts POV, POVR, PUV and PUVR.
            iniVol.addDictionary("POVR_W", 0.01);
            iniVol.addDictionary("POV_W", 0.01);
            iniVol.addDictionary("PUVR_W", 0.01);
            iniVol.addDictionary("PUV_W", 0.01);

            // The current and SOC warning keys follow, all without a factor.
            iniVol.addDictionary("COCD_W");
            iniVol.addDictionary("COCD_W_R");
            iniVol.addDictionary("DOCD_W");
            iniVol.addDictionary("DOCD_W_R");
            iniVol.addDictionary("SOCL_W");
            iniVol.addDictionary("SOCL_W_R");

            // DCV_W and DCVR_W are the last keys added before the warning voltage view is filled.
            iniVol.addDictionary("DCV_W");
            iniVol.addDictionary("DCVR_W");
            //一级参数界面 - 电压 - 预警参数
            mForm.UpdateVoltageWarnView(iniVol.getDictionary());

            // A separate IniResult reads the [P_T] section, so none of the voltage keys collected
            // above reach the temperature views.
            IniResult iniT = new IniResult(iniFile, PROTOCOL_VALUE_P_T);
            // Temperature keys are read without a factor, unlike the pressure voltage keys.
            iniT.addDictionary("CLT");
            iniT.addDictionary("CLTR");
            iniT.addDictionary("CLT_D");
            iniT.addDictionary("DLT");
            iniT.addDictionary("DLTR");
            iniT.addDictionary("DLT_D");
            iniT.addDictionary("CHT");
            iniT.addDictionary("CHTR");
            iniT.addDictionary("CHT_D");
            iniT.addDictionary("DHT");
            iniT.addDictionary("DHTR");
            iniT.addDictionary("DHT_D");
            iniT.addDictionary("AHT");
            iniT.addDictionary("AHTR");
            iniT.addDictionary("AHT_D");
            iniT.addDictionary("ALT");
            iniT.addDictionary("ALTR");
            iniT.addDictionary("ALT_D");
            iniT.addDictionary("MHT");
            iniT.addDictionary("MHTR");
            iniT.addDictionary("MHT_D");
            // HST, HPT and the three BHT keys close the normal temperature list before its view is
            // filled.
            iniT.addDictionary("HST");
            iniT.addDictionary("HPT");
            iniT.addDictionary("BHT");
            iniT.addDictionary("BHT_R");
            iniT.addDictionary("BHT_D");
            //一级参数界面 - 温度 - 常规参数
            mForm.UpdateTemperatureNormalView(iniT.getDictionary());

            //3.0大屏需要用到的字段
            iniT.addDictionary("CLT_W");
            // As with voltage, the warning temperature keys are added only after the normal
            // temperature view was filled. Only the warning view receives them.
            iniT.addDictionary("CLTR_W");
            iniT.addDictionary("DLT_W");
            iniT.addDictionary("DLTR_W");
            iniT.addDictionary("CHT_W");
            iniT.addDictionary("CHTR_W");
            iniT.addDictionary("DHT_W");
            iniT.addDictionary("DHTR_W");
            iniT.addDictionary("AHT_W");
            iniT.addDictionary("AHTR_W");
            iniT.addDictionary("ALT_W");
            iniT.addDictionary("ALTR_W");
            iniT.addDictionary("MHT_W");
            iniT.addDictionary("MHTR_W");
            //一级参数界面 - 温度 - 预警参数
            mForm.UpdateTemperatureWarnView(iniT.getDictionary());

            // The system config keys are read from the [P_SYS_CFG] section that the save worker
            // writes with ConstructSysCfg data.
            IniResult iniSysCfg = new IniResult(iniFile, PROTOCOL_VALUE_P_SYS_CFG);
            iniSysCfg.addDictionary("HVST");
            iniSysCfg.addDictionary("LVST");
            iniSysCfg.addDictionary("SSV");
            iniSysCfg.addDictionary("CUT_OFF_V");
            iniSysCfg.addDictionary("CUT_OFF_C");
            iniSysCfg.addDictionary("fltFun");
            iniSysCfg.addDictionary("warnFun");
            iniSysCfg.addDictionary("cfgFun");
            iniSysCfg.addDictionary("passiveLimit");
            // "485" and "can" are the same key names that setInverterState writes to the device.
            iniSysCfg.addDictionary("485");
            iniSysCfg.addDictionary("can");
            //一级参数界面 - 系统配置
            mForm.UpdateSysCfgView(iniSysCfg.getDictionary());
            //一级参数界面 - BMS厂家
            iniSysCfg.addDictionary("BMS_M_BN");
            // BMS_M_BN was added after UpdateSysCfgView ran, so only the manufacturer view
            // receives it, along with every system config key listed before it.
            mForm.UpdateBmsManufacturerView(iniSysCfg.getDictionary());

            // SOC is read from the P_SOC section.
            IniResult iniSOC = new IniResult(iniFile, PROTOCOL_VALUE_P_SOC);
            // SOC feeds a single view, so all four keys are added before its only update. These
            // key names match the ones WriteSocData can send to the P_SOC protocol.
            iniSOC.addDictionary("P_SOC_CUT_OFF");
            iniSOC.addDictionary("P_SOC_DIS_REC");
            iniSOC.addDictionary("P_SOC_C_B");
            iniSOC.addDictionary("P_SOC_C_REC");
            //一级参数界面 SOC常规
            mForm.UpdateSocNormalView(iniSOC.getDictionary());
        }

        /// <summary>
        /// Writes every pair of dic under one INI section. A null dictionary writes nothing.
        /// Repeated keys overwrite the earlier value in the file.
        /// </summary>
        private void SaveIniDictionary(IniFile iniFile, string section, Dictionary<string, string> dic)
        {
            // A null from one of the form's Construct methods skips that group without stopping
            // the rest of the save.
            if (dic == null)
            {
                return;
            }
            // Each pair goes through its own IniWriteValue call under the same section, so keys
            // from different dictionaries can share one section.
            foreach (KeyValuePair<string, string> kv in dic)
            {
                // The value text is written exactly as the form built it. No scaling happens on
                // this side.
                iniFile.IniWriteValue(section, kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Runs on a worker thread started by SaveConfig. Normal and warning data share a section
        /// per protocol, so a key present in both dictionaries ends with the warning value.
        /// </summary>
        private void SaveAllConfig2FileInWorkerThread(object obj)
        {
            // Same guards as the load worker. A missing path or a non-int argument ends the thread
            // before the file is opened or the form is read.
            if (string.IsNullOrEmpty(InitFilePath))
            {
                return;
            }

            if (!(obj is int))
            {
                return;
            }

            int index = (int)obj;
            // The file may not exist yet. When the user confirmed an overwrite, SaveConfig deleted
            // the old file, so only the keys written below end up in it.
            IniFile iniFile = new IniFile(InitFilePath);

            // The Construct methods are called from this worker thread, not from the thread that
            // owns the form.
            Dictionary<string, string> volTemp = mForm.ConstructVoltageNormalData();
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_VOL, volTemp);

            volTemp = mForm.ConstructVoltageWarnData();
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_VOL, volTemp);

            // Temperature follows the same normal-then-warning order into [P_T] as voltage does
            // into [P_VOL].
            Dictionary<string, string> tempTemp = mForm.ConstructTemperatureNormalData();
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_T, tempTemp);

            tempTemp = mForm.ConstructTemperatureWarnData();
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_T, tempTemp);

            // System config and SOC each have one dictionary and one section, so order between
            // them does not matter.
            Dictionary<string, string> sysCfgTemp = mForm.ConstructSysCfg();
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_SYS_CFG, sysCfgTemp);

            // The SOC dictionary is passed straight into the call. A null result is handled by
            // SaveIniDictionary's null check.
            SaveIniDictionary(iniFile, PROTOCOL_VALUE_P_SOC, mForm.ConstructSocData());

            // The success box is shown from the worker thread and needs save_success, notice and
            // ok in the translation table.
            CustomMessageBox.Show(_Translation["save_success"], _Translation["notice"], _Translation["ok"], MessageBoxIcon.Information);
        }


        /// <summary>
        /// The default file name carries a timestamp so repeated saves suggest different names.
        /// </summary>
        public void SaveConfig(int index)
        {
            // The dialog title comes from config_info in _Translation, so the table must already
            // be loaded. The suggested name is a fixed prefix plus the local time formatted as
            // year-month-day-hour-minute-second.
            String filePath = DialogUtil.SaveFileDialog(_Translation["config_info"], "NORLABEX-Param-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
            if (string.IsNullOrEmpty(filePath))
            {
                // An empty path means the dialog was dismissed. Choosing OK on the prompt abandons
                // the save. Cancel reopens the file dialog until a path is chosen.
                while (true)
                {
                    // DialogResult.OK here means the user accepts dropping the save. The method
                    // returns without setting InitFilePath or starting a worker.
                    if (CustomMessageBox.Show(_Translation["no_save_config_path"], _Translation["notice"],
                            _Translation["ok"], _Translation["cancel"], MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Asterisk) == DialogResult.OK)
                    {
                        return;
                    }

                    // A fresh timestamp is taken on each retry, so the suggested name can change
                    // between attempts.
                    filePath = DialogUtil.SaveFileDialog(_Translation["config_info"],
                        "NORLABEX-Param-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                    // Only a non-empty path leaves the loop. Another empty result shows the
                    // abandon prompt again.
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        break;
                    }
                }
            }
            else
            {
                // When the file exists, only OK leaves this loop, and it deletes the file first.
                // Cancel brings the same prompt back.
                while (File.Exists(filePath))
                {
                    // The prompt text comes from cover_file, and the buttons from ok and cancel,
                    // all in the translation table.
                    DialogResult iswrite = CustomMessageBox.Show(_Translation["cover_file"], _Translation["notice"],
                        _Translation["ok"], _Translation["cancel"], MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Asterisk);
                    if (DialogResult.OK == iswrite)
                    {
                        // The old file is removed before the worker runs. Without this,
                        // IniWriteValue would add to the existing sections and keep any keys this
                        // save no longer writes.
                        File.Delete(filePath);
                        break;
                    }
                }
            }

            CommonTools.Log.Debug(TAG, "开始保存当前配置文件");
            // The path is stored before the worker starts, because the worker reads it from the
            // field.
            InitFilePath = filePath;
            Thread loadConfigThread = new Thread(SaveAllConfig2FileInWorkerThread);
            // Starting the thread boxes the index, which satisfies the worker's int check.
            // SaveConfig returns at once, without waiting for the file or the success box.
            loadConfigThread.Start(index);
        }

        /// <summary>
        /// The path can be empty if the dialog is dismissed. The worker then returns without
        /// loading.
        /// </summary>
        public void LoadConfig(int index)
        {
            // The filter limits the dialog to .ini files. The field is overwritten on every call,
            // even when the result is empty.
            InitFilePath = DialogUtil.GetFilePath("Files (*.ini)|*.ini");
            // The worker starts even when no path was chosen. Its own empty-path guard then stops
            // it.
            Thread loadConfigThread = new Thread(LoadConfigInWorkerThread);
            // LoadConfig returns at once. The form views are filled from the worker thread, one
            // section after another.
            loadConfigThread.Start(index);
        }





        /// <summary>获取P_W_T</summary>
        /// <date>2023/3/31 13:53</date>
        public void RequestTab2PWT()
        {
            // Reads warning temperatures. The reply must carry protocol P_W_T before its fields
            // are handed to the data handler. The numeric arguments (5, 3, 2000) are the same as
            // in the other single reads.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_W_T_COMMAND,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    // The check must pass before the success callback
                                                                    // runs. The success callback then casts the parsed
                                                                    // reply to a string dictionary.
                                                                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), PROTOCOL_KEY, "P_W_T"))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                                    // The whole parsed reply, including the protocol key
                                                                    // the check required, goes to the handler with an
                                                                    // empty port name.
                                                                    mDataHandler.HandleData("", dictionary);
                                                                },
                                                                null,
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Same as RequestTab2PWT, but for the normal P_T temperature parameters.
        /// </summary>
        public void RequestTab2PT()
        {
            // Called by GetNewestData and GetRequestTab2Value, each time as its own queued command
            // with its own reply check.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_T_COMMAND,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), PROTOCOL_KEY, PROTOCOL_VALUE_P_T))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                                    // Temperature replies take the same handler path as
                                                                    // voltage replies. The handler decides which view
                                                                    // the fields belong to.
                                                                    mDataHandler.HandleData("", dictionary);
                                                                },
                                                                null,
                                                                3,
                                                                2000));
        }



        /// <summary>获取P_W_VOL</summary>
        /// <date>2023/3/31 13:53</date>
        public void RequestTab1PWVol()
        {
            // Reads warning voltages. The reply must carry protocol P_W_VOL.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_W_VOL_COMMAND,
                                                    5,
                                                    TAG,
                                                    (result) =>
                                                    {
                                                        if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), PROTOCOL_KEY, "P_W_VOL"))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    },
                                                    (cmd, result) =>
                                                    {
                                                        Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                        mDataHandler.HandleData("", dictionary);
                                                    },
                                                    null,
                                                    3,
                                                    2000));
        }

        /// <summary>
        /// Reads normal voltages. The reply must carry protocol P_VOL.
        /// </summary>
        public void RequestTab1PVol()
        {
            // Sent first by both GetNewestData and GetRequestTab1Value.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_VOL_COMMAND,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), PROTOCOL_KEY, PROTOCOL_VALUE_P_VOL))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                                    // The success callback only runs after the P_VOL
                                                                    // check above has passed, so the handler never sees
                                                                    // a reply from another protocol.
                                                                    mDataHandler.HandleData("", dictionary);
                                                                },
                                                                null,
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Reads SOC parameters. GetNewestData does not call this.
        /// </summary>
        public void RequestTab1SOC()
        {
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_SOC_COMMAND,
                                                    5,
                                                    TAG,
                                                    (result) =>
                                                    {
                                                        if (PriorityCommand.IsContain(PriorityCommand.HandleDictionaryReply<string, string>(result), PROTOCOL_KEY, PROTOCOL_VALUE_P_SOC))
                                                        {
                                                            return true;
                                                        }

                                                        return false;
                                                    },
                                                    (cmd, result) =>
                                                    {
                                                        Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                        // SOC replies go to the handler like every other
                                                        // read, with an empty port name.
                                                        mDataHandler.HandleData("", dictionary);
                                                    },
                                                    null,
                                                    3,
                                                    2000));
        }

        //获取最新参数
        public void GetNewestData()
        {
            // The requests are queued from a thread-pool task, in this order: voltage, voltage
            // warning, temperature, temperature warning, system config. This method returns before
            // any reply arrives.
            Task task = new Task(() =>
            {
                // Running the sends inside a task keeps the caller's thread free while the
                // commands are handed to the host.
                RequestTab1PVol();
                RequestTab1PWVol();
                RequestTab2PT();
                RequestTab2PWT();
                RequestPSysCfg();
            });
            // Nothing awaits the task, so the caller gets no signal when the five requests have
            // been handed over.
            task.Start();
        }

        /// <summary>
        /// Refreshes only the voltage page, normal first and then warning, from a task like
        /// GetNewestData.
        /// </summary>
        public void GetRequestTab1Value()
        {
            Task task = new Task(() =>
            {
                RequestTab1PVol();
                RequestTab1PWVol();
            });
            task.Start();
        }

        /// <summary>
        /// Refreshes only the temperature page, normal first and then warning.
        /// </summary>
        public void GetRequestTab2Value()
        {
            Task task = new Task(() =>
            {
                RequestTab2PT();
                RequestTab2PWT();
            });
            task.Start();
        }

        /// <summary>
        /// Refreshes only the system config page. The single call still runs on a task, so the
        /// caller is not held up.
        /// </summary>
        public void GetRequestTab3Value()
        {
            Task task = new Task(() =>
            {
                RequestPSysCfg();
            });
            task.Start();
        }




        /// <summary>
        /// A single write succeeds only when the reply echoes protocol P_W_T and the same key with
        /// the same string value. A device that clamps or reformats the value is reported through
        /// the failure path.
        /// </summary>
        public void WriteTWarnData(string key, string value)
        {
            // For example, key CLT_W with value 45 gives {"protocol":"P_W_T","RW":1,"CLT_W":"45"},
            // where 45 travels as a quoted string.
            string command = WRITE_P_W_T_COMMAND_1.Replace("replaceKey", key).Replace("replaceValue", value);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // key and value are captured from the method
                                                                    // arguments, so the reply is compared with exactly
                                                                    // what this call sent.
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, "P_W_T")
                                                                    && PriorityCommand.IsContain(dictionary, key, value))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    // The reply object is not used. Only the form's
                                                                    // MessageBoxShow(true) runs.
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    // The failure argument goes straight to the form,
                                                                    // which chooses the message. The batch path passes
                                                                    // its stored errorCode to the same method.
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }
        /// <summary>
        /// Single normal-temperature write. Success requires the P_T echo and an unchanged key and
        /// value.
        /// </summary>
        public void WriteTData(string key, string value)
        {
            // For example, key CHT with value 55 gives {"protocol":"P_T","RW":1,"CHT":"55"}.
            string command = WRITE_P_T_COMMAND_1.Replace("replaceKey", key).Replace("replaceValue", value);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_T)
                                                                    && PriorityCommand.IsContain(dictionary, key, value))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Single warning-voltage write. Success requires the P_W_VOL echo and an unchanged key and
        /// value.
        /// </summary>
        public void WriteVOLWarnData(string key, string value)
        {
            // The value is inserted as text, so 3.2 is sent as "3.2" and must come back as the
            // same text to count as success.
            string command = WRITE_P_W_VOL_COMMAND_1.Replace("replaceKey", key).Replace("replaceValue", value);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, "P_W_VOL")
                                                                    && PriorityCommand.IsContain(dictionary, key, value))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Single normal-voltage write. Success requires the P_VOL echo and an unchanged key and
        /// value.
        /// </summary>
        public void WriteVOLData(string key, string value)
        {
            // COV with 3650 gives {"protocol":"P_VOL","RW":1,"COV":"3650"}, quoted. The batch path
            // sends the same pair unquoted, as "COV":3650.
            string command = WRITE_P_VOL_COMMAND_1.Replace("replaceKey", key).Replace("replaceValue", value);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_VOL)
                                                                    && PriorityCommand.IsContain(dictionary, key, value))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Single SOC write. Success requires the P_SOC echo and an unchanged key and value.
        /// </summary>
        public void WriteSocData(string key, string value)
        {
            // Uses the P_SOC write template. Key names such as P_SOC_CUT_OFF are the same ones the
            // load worker reads from the [P_SOC] section.
            string command = REQUEST_P_W_SOC_COMMAND.Replace("replaceKey", key).Replace("replaceValue", value);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SOC)
                                                                    && PriorityCommand.IsContain(dictionary, key, value))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Each batch helper must signal cde exactly once: when skipping on an earlier error, on
        /// success, or on failure. Otherwise WriteAllBatchData blocks forever in Wait.
        /// </summary>
        private void WriteTBatchData(Dictionary<string, string> dictionary, CountdownEvent cde = null)
        {
            // hasError is cleared by WriteAllBatchData and set only by a batch failure callback.
            // Here it means an earlier group in this run already failed.
            if (hasError)
            {
                if (cde != null)
                {
                    // 如果发生错误，立即释放 CDE，以便主线程可以继续。
                    cde.Signal();
                }
                return;
            }

            // For example, {CHT:55, DHT:60} builds the text ,"CHT":55,"DHT":60, which then
            // replaces the placeholder.
            StringBuilder builder = new StringBuilder();

            // A null dictionary throws NullReferenceException here, before any command is sent or
            // cde is signalled.
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                // Values are appended without quotes. See the batch template note for the
                // resulting JSON.
                builder.Append(",").Append("\"").Append(keyValuePair.Key).Append("\"").Append(":").Append(keyValuePair.Value);
            }

            // "replace" occurs once in the template, so exactly the placeholder is swapped for the
            // built pairs.
            string command = WRITE_P_T_COMMAND_BATCH.Replace("replace", builder.ToString());

            // The last argument is 3000 for batch commands, where the single reads and writes pass
            // 2000.
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                    5,
                                                    TAG,
                                                    (result) =>
                                                    {
                                                        Dictionary<string, string> reply = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                        // Unlike single writes, a batch only checks the
                                                        // protocol echo, not each value.
                                                        if (PriorityCommand.IsContain(reply, PROTOCOL_KEY, PROTOCOL_VALUE_P_T))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    },
                                                    (cmd, obj) =>
                                                    {
                                                        // Success records true and releases the waiting
                                                        // task. It does not touch hasError or errorCode.
                                                        ResultList.Add(true);
                                                        if (cde != null)
                                                        {
                                                            cde.Signal();
                                                        }
                                                    },
                                                    (cmd) =>
                                                    {
                                                        ResultList.Add(false);
                                                        // The failure argument is read with as. If it is not
                                                        // a string, code is null, and that null is what
                                                        // ShowCommandResultMessage later receives.
                                                        string code = cmd as string;
                                                        // 设备返回错误码或超时失败时，停止批量写入
                                                        if (!hasError)
                                                        {
                                                            // Only the first failure in a run sets errorCode.
                                                            // Later failures leave it as it is.
                                                            hasError = true;
                                                            errorCode = code;
                                                        }
                                                        CommonTools.Log.Debug(TAG, "WriteTBatchData_False");
                                                        // 失败时也释放CDE，避免主线程一直等待
                                                        if (cde != null)
                                                        {
                                                            cde.Signal();
                                                        }
                                                    },
                                                    3,
                                                    3000));
        }

        /// <summary>
        /// This helper has no leading hasError check. It always sends its batch.
        /// </summary>
        private void WriteSysCfgBatchData(Dictionary<string, string> dictionary, CountdownEvent cde = null)
        {
            // WriteAllBatchData checks hasError right before calling this, so a failed earlier
            // group still stops the run before this send.
            StringBuilder builder = new StringBuilder();

            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                builder.Append(",").Append("\"").Append(keyValuePair.Key).Append("\"").Append(":").Append(keyValuePair.Value);
            }

            // For {cfgFun:3} the command is {"protocol":"P_SYS_CFG","RW":1,"cfgFun":3}, with an
            // unquoted 3, unlike SetFunc, which sends "cfgFun":"3".
            string command = WRITE_P_SYS_CFG_BATCH.Replace("replace", builder.ToString());
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                        5,
                                                                        TAG,
                                                                        (result) =>
                                                                        {
                                                                            Dictionary<string, string> reply = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                            if (PriorityCommand.IsContain(reply, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                            {
                                                                                return true;
                                                                            }
                                                                            return false;
                                                                        },
                                                                        (cmd, obj) =>
                                                                        {
                                                                            // Records success and signals, which lets
                                                                            // WriteAllBatchData reach its final success message.
                                                                            ResultList.Add(true);
                                                                            if (cde != null)
                                                                            {
                                                                                cde.Signal();
                                                                            }
                                                                        },
                                                                        (cmd) =>
                                                                        {
                                                                            ResultList.Add(false);
                                                                            // Same error capture as the other batch helpers. A
                                                                            // non-string failure argument leaves code null.
                                                                            string code = cmd as string;
                                                                            if (!hasError)
                                                                            {
                                                                                hasError = true;
                                                                                errorCode = code;
                                                                            }
                                                                            CommonTools.Log.Debug(TAG, "WriteSysCfgBatchData_False");
                                                                            if (cde != null)
                                                                            {
                                                                                cde.Signal();
                                                                            }
                                                                        },
                                                                        3,
                                                                        3000));
        }

        /// <summary>
        /// This helper has no leading hasError check. It always sends its batch.
        /// </summary>
        private void WriteTWarnBatchData(Dictionary<string, string> dictionary, CountdownEvent cde = null)
        {
            // As with the system config helper, WriteAllBatchData tests hasError just before
            // calling this, so a failure in an earlier group still prevents this send.
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                builder.Append(",").Append("\"").Append(keyValuePair.Key).Append("\"").Append(":").Append(keyValuePair.Value);
            }

            // The same unquoted pair format as the other batch helpers. For example, {CLT_W:5}
            // gives ,"CLT_W":5.
            string command = WRITE_P_W_T_COMMAND_BATCH.Replace("replace", builder.ToString());

            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> reply = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // Matched on the literal P_W_T, as in the single
                                                                    // warning-temperature read and write.
                                                                    if (PriorityCommand.IsContain(reply, PROTOCOL_KEY, "P_W_T"))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    ResultList.Add(true);
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    ResultList.Add(false);
                                                                    string code = cmd as string;
                                                                    if (!hasError)
                                                                    {
                                                                        hasError = true;
                                                                        errorCode = code;
                                                                    }
                                                                    CommonTools.Log.Debug(TAG, "WriteTWarnBatchData_False");
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                3,
                                                                3000));
        }

        /// <summary>
        /// Runs on a thread-pool task so the Wait calls do not block the UI thread. The order is
        /// fixed: voltage warning, voltage, temperature, temperature warning, system config. Each
        /// batch waits for its reply before the next one is sent.
        /// </summary>
        public void WriteAllBatchData(Dictionary<string, string> volData, Dictionary<string, string> volWarnData, Dictionary<string, string> tempData, Dictionary<string, string> tempWarnData, Dictionary<string, string> sysCfg)
        {
            // The five dictionaries are captured by the lambda and enumerated only when each
            // helper runs. Changing them after this call can change what is sent.
            Task task = new Task(() =>
            {
                CommonTools.Log.Debug(TAG, "批量写入参数开始");
                // The shared state is reset before the first send. A stale hasError from an
                // earlier run would otherwise skip batches.
                ResultList.Clear();
                // 重置写入状态和错误码
                hasError = false;
                errorCode = null;

                // A fresh CountdownEvent(1) is used per batch. One Signal from the helper releases
                // the Wait.
                CountdownEvent cdeBatchVolWarn = new CountdownEvent(1);
                WriteVOLWarnBatchData(volWarnData, cdeBatchVolWarn);
                // Wait has no timeout. It returns only after the helper or one of its callbacks
                // calls Signal.
                cdeBatchVolWarn.Wait();
                //检测VOL预警参数是否下发成功
                if (hasError)
                {
                    // 使用设备返回的错误码进行提示
                    mForm.ShowCommandResultMessage(errorCode);
                    // The button is re-enabled on each failure return and on success, so the user
                    // can retry after any reported outcome.
                    mForm.UpdateBtnWriteBatchEnabled(true);
                    // Returning here leaves the later groups unsent. Groups that already succeeded
                    // are not rolled back.
                    return;
                }


                // A new event per group avoids reusing one that has already reached zero. Each
                // starts with a count of one.
                CountdownEvent cdeBatchVol = new CountdownEvent(1);
                WriteVOLBatchData(volData, cdeBatchVol);
                // Blocks this task, not the UI, until the normal voltage batch has been answered
                // or has failed.
                cdeBatchVol.Wait();

                //检测VOL参数是否下发成功
                if (hasError)
                {
                    // 使用设备返回的错误码进行提示
                    mForm.ShowCommandResultMessage(errorCode);
                    mForm.UpdateBtnWriteBatchEnabled(true);
                    return;
                }


                // Temperatures are sent third, only after both voltage groups have succeeded.
                CountdownEvent cdeBatchTemp = new CountdownEvent(1);
                // WriteTBatchData has its own hasError skip, but the check above has already
                // returned in that case.
                WriteTBatchData(tempData, cdeBatchTemp);
                cdeBatchTemp.Wait();

                //检测温度参数是否下发成功
                if (hasError)
                {
                    // 使用设备返回的错误码进行提示
                    mForm.ShowCommandResultMessage(errorCode);
                    mForm.UpdateBtnWriteBatchEnabled(true);
                    return;
                }


                // Fourth group, the warning temperatures, sent only after the normal temperatures
                // succeeded.
                CountdownEvent cdeBatchTempWarn = new CountdownEvent(1);
                WriteTWarnBatchData(tempWarnData, cdeBatchTempWarn);
                cdeBatchTempWarn.Wait();

                //检测温度预警参数是否下发成功
                if (hasError)
                {
                    // 使用设备返回的错误码进行提示
                    mForm.ShowCommandResultMessage(errorCode);
                    mForm.UpdateBtnWriteBatchEnabled(true);
                    return;
                }


                // System config goes last, and its failure is reported the same way as the groups
                // before it.
                CountdownEvent cdeSysCfg = new CountdownEvent(1);
                WriteSysCfgBatchData(sysCfg, cdeSysCfg);
                cdeSysCfg.Wait();

                //检测系统配置是否下发成功
                if (hasError)
                {
                    // 使用设备返回的错误码进行提示
                    mForm.ShowCommandResultMessage(errorCode);
                    mForm.UpdateBtnWriteBatchEnabled(true);
                    return;
                }

                // This point is reached only when every batch was answered.
                CommonTools.Log.Debug(TAG, "批量写入参数成功");
                // Success is shown once for the whole run, not once per group.
                mForm.MessageBoxShow(true);
                mForm.UpdateBtnWriteBatchEnabled(true);
            });
            // Start returns at once. The caller learns the outcome only through the form calls
            // made inside the task.
            task.Start();
        }




        /// <summary>
        /// Skips and releases cde when an earlier batch already stopped the run. As the first batch
        /// after the reset, it sends normally.
        /// </summary>
        private void WriteVOLWarnBatchData(Dictionary<string, string> dictionary, CountdownEvent cde = null)
        {
            if (hasError)
            {
                if (cde != null)
                {
                    cde.Signal();
                }
                return;
            }
            // For example, {COV_W:3600} gives the command
            // {"protocol":"P_W_VOL","RW":1,"COV_W":3600}.
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                builder.Append(",").Append("\"").Append(keyValuePair.Key).Append("\"").Append(":").Append(keyValuePair.Value);
            }

            string command = WRITE_P_W_VOL_COMMAND_BATCH.Replace("replace", builder.ToString());
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> reply = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // The batch succeeds on the P_W_VOL echo alone.
                                                                    if (PriorityCommand.IsContain(reply, PROTOCOL_KEY, "P_W_VOL"))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    ResultList.Add(true);
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    ResultList.Add(false);

                                                                    // A non-string failure argument leaves code null.
                                                                    // hasError is still set, so the run stops with a
                                                                    // null code.
                                                                    string code = cmd as string;
                                                                    if (!hasError)
                                                                    {
                                                                        hasError = true;
                                                                        errorCode = code;
                                                                    }
                                                                    CommonTools.Log.Debug(TAG, "WriteVOLWarnBatchData_False");
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                3,
                                                                3000));
        }

        /// <summary>
        /// Same flow as WriteVOLWarnBatchData, for P_VOL.
        /// </summary>
        private void WriteVOLBatchData(Dictionary<string, string> dictionary, CountdownEvent cde = null)
        {
            if (hasError)
            {
                if (cde != null)
                {
                    cde.Signal();
                }
                return;
            }
            // Sent second in a batch run, after the warning voltage group has succeeded.
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
            {
                builder.Append(",").Append("\"").Append(keyValuePair.Key).Append("\"").Append(":").Append(keyValuePair.Value);
            }

            // With an empty dictionary the command is just {"protocol":"P_VOL","RW":1}, and it is
            // still sent and awaited.
            string command = WRITE_P_VOL_COMMAND_BATCH.Replace("replace", builder.ToString());
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> reply = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(reply, PROTOCOL_KEY, PROTOCOL_VALUE_P_VOL))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    ResultList.Add(true);
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    ResultList.Add(false);
                                                                    string code = cmd as string;
                                                                    if (!hasError)
                                                                    {
                                                                        hasError = true;
                                                                        errorCode = code;
                                                                    }
                                                                    CommonTools.Log.Debug(TAG, "WriteVOLBatchData_False");
                                                                    if (cde != null)
                                                                    {
                                                                        cde.Signal();
                                                                    }
                                                                },
                                                                3,
                                                                3000));
        }

        /// <summary>
        /// On success the reply is passed to the data handler so the form shows the values returned
        /// with the reset. The success message needs messagebox_reset_factory_success in the
        /// translation table.
        /// </summary>
        public void RequestRecoveryFactory()
        {
            // The command is fixed, so there is nothing to insert before sending.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_RECOVERY_FACTORY,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // Only the P_SET echo is checked. No particular
                                                                    // field is required in the reply.
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, "P_SET"))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, obj) =>
                                                                {
                                                                    // The handler runs before the message, so the form
                                                                    // already shows the returned values when the user
                                                                    // sees the result.
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)obj;
                                                                    mDataHandler.HandleData("", dictionary);
                                                                    mForm.MessageBoxShow(_Translation["messagebox_reset_factory_success"]);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    // The failure argument is not used. A fixed
                                                                    // translated text is shown instead of the device
                                                                    // code.
                                                                    mForm.MessageBoxShow(_Translation["messagebox_reset_factory_fail"]);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Each flag is sent as the quoted string "1" or "0".
        /// </summary>
        internal void WriteFunctionSetting(bool forbidChgSw, bool staticSleep, bool forbidFire, bool socProtect)
        {
            // Each parameter maps to a device key: staticSleep to sleepSet and socProtect to
            // socLSet. With only forbidChgSw true, the body holds "forbidChgSw":"1",
            // "sleepSet":"0", "forbidFire":"0", "socLSet":"0". The placeholders run from 1 to 4,
            // so replacing "replaceKey1" cannot touch another placeholder.
            string command = SET_SYS_CFG_4.Replace("replaceKey1", "forbidChgSw").Replace("replaceValue1", forbidChgSw ? "1" : "0")
                .Replace("replaceKey2", "sleepSet").Replace("replaceValue2", staticSleep ? "1" : "0")
                .Replace("replaceKey3", "forbidFire").Replace("replaceValue3", forbidFire ? "1" : "0")
                .Replace("replaceKey4", "socLSet").Replace("replaceValue4", socProtect ? "1" : "0");

            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // Only the protocol echo is checked here. The four
                                                                    // keys are read later, in the success callback.
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    // The reply must contain all four keys, or the
                                                                    // indexer throws. forbidChgSw is on only for "1".
                                                                    // The other three are on for any value other than
                                                                    // "0".
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                                    // For example, a reply with forbidChgSw "2" shows
                                                                    // the switch as off, while forbidFire "2" shows fire
                                                                    // as on.
                                                                    mForm.UpdateForbidChgSw("1".Equals(dictionary["forbidChgSw"]));
                                                                    mForm.UpdateForbidFire(!"0".Equals(dictionary["forbidFire"]));
                                                                    mForm.UpdateStaticSleep(!"0".Equals(dictionary["sleepSet"]));
                                                                    mForm.UpdateSocProtect(!"0".Equals(dictionary["socLSet"]));
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    // The failure message comes from the translation
                                                                    // table, not from the device code.
                                                                    mForm.ShowMessageBox(_Translation["set_fail"]);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Writes one system config field. The value is inserted as text inside quotes. The reply
        /// is only checked for the P_SYS_CFG echo.
        /// </summary>
        internal void WriteSysCfg(string key, string second)
        {
            // For example, key HVST with second 3650 gives {"protocol":"P_SYS_CFG", "RW":1,
            // "HVST":"3650"}.
            string command = SET_SYS_CFG_1.Replace("{replaceKey1}", key).Replace("{replaceValue1}", second);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    // On success the reply values are not read back into
                                                                    // the form. Only the success box is shown.
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Reads the full system config. GetNewestData and GetRequestTab3Value call it from their
        /// tasks.
        /// </summary>
        internal void RequestPSysCfg()
        {
            // The failure callback is empty. A failed system config read leaves the form unchanged
            // and shows nothing.
            mHostForm.SendPriorityCommand(new PriorityCommand(REQUEST_P_SYS_CFG,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = (Dictionary<string, string>)result;
                                                                    // Accepted replies reach the form through the same
                                                                    // handler as the voltage and temperature reads.
                                                                    mDataHandler.HandleData("", dictionary);
                                                                },
                                                                (cmd) =>
                                                                {

                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// Both IDs are sent as quoted strings in one P_SYS_CFG write.
        /// </summary>
        internal void setInverterState(string inverter485Id, string inverterCanId)
        {
            // For example, 485 ID 1 and can ID 2 give "can":"2","485":"1" in the sent command.
            string command = WRITE_INVERTER.Replace("canID", inverterCanId).Replace("485ID", inverter485Id);
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    // The reply is only checked for the protocol. The
                                                                    // IDs it may contain are not compared with the ones
                                                                    // sent.
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }

        /// <summary>
        /// The int is turned into text and sent quoted. For example, key "cfgFun" with value 3
        /// gives "cfgFun":"3".
        /// </summary>
        internal void SetFunc(string key, int value)
        {
            // value + "" turns the int into its text, which is then inserted inside quotes.
            string command = WRITE_P_SYS_CFG_1.Replace("replaceKey", key).Replace("replaceValue", value + "");
            mHostForm.SendPriorityCommand(new PriorityCommand(command,
                                                                5,
                                                                TAG,
                                                                (result) =>
                                                                {
                                                                    Dictionary<string, string> dictionary = PriorityCommand.HandleDictionaryReply<string, string>(result);
                                                                    // Unlike the single voltage, temperature and SOC
                                                                    // writes, the sent key and value are not compared
                                                                    // with the reply. The P_SYS_CFG echo alone counts as
                                                                    // success.
                                                                    if (PriorityCommand.IsContain(dictionary, PROTOCOL_KEY, PROTOCOL_VALUE_P_SYS_CFG))
                                                                    {
                                                                        return true;
                                                                    }
                                                                    return false;
                                                                },
                                                                (cmd, result) =>
                                                                {
                                                                    mForm.MessageBoxShow(true);
                                                                },
                                                                (cmd) =>
                                                                {
                                                                    mForm.ShowCommandResultMessage(cmd);
                                                                },
                                                                3,
                                                                2000));
        }
    }
}
