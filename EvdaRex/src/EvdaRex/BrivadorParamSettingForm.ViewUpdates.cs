/*
 * Moves battery-protection parameter values between string data and the form's text boxes and
 * inverter combo boxes, in both directions. Every method that writes to the controls queues its
 * work on the UI thread through runOnUiThread, so callers on background threads never touch the
 * controls directly. The array-based Show* methods skip null or empty entries. The
 * dictionary-based Update* and SetTab* methods overwrite every box they name and require each key
 * to be present. Reading goes the other way: ConstructTab1Data and ConstructTab2Data turn the
 * current text into keyed dictionaries, and GetUIValueInUIThread runs such a builder on the UI
 * thread and hands back its result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BMS_PC_Display.Core;

namespace EvdaRex
{
    public partial class BrivadorParamSettingForm : Form, IProductTypeForm
    {

        #region 铁锂ui
        /// <summary>
        /// Fills the four SOC boxes from positions 0 to 3 of data. The write is only queued, so the
        /// caller returns before the boxes change. An array with fewer than four entries fails
        /// inside the queued delegate on the UI thread, not in the caller.
        /// </summary>
        public void ShowSOCData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(discharge_cut_off_soc_input_field, data[0]);
                ShowTextBox(discharge_recovery_soc_input_field, data[1]);
                ShowTextBox(charge_boost_soc_input_field, data[2]);
                ShowTextBox(charge_recovery_soc_input_field, data[3]);
            });
        }

        /// <summary>
        /// A null or empty name leaves the current box text in place, because ShowTextBox ignores
        /// it.
        /// </summary>
        public void ShowBrandName(string brandName)
        {
            this.runOnUiThread(() =>
            {
                ShowTextBox(brand_name_input, brandName);
            });
        }
       
        /// <summary>
        /// This and the other two-box and three-box Show* methods map array positions one-to-one
        /// onto the listed boxes in order. Each entry is applied on its own, so one empty entry
        /// does not stop the others from being written.
        /// </summary>
        public void ShowPUVWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_PUVW, data[0]);
                ShowTextBox(mTb_PUVWR, data[1]);
            });
        }

        /// <summary>
        /// Needs at least three entries; for example, {"", "3.2", "2"} keeps mTb_PUV's current text
        /// and writes the other two boxes.
        /// </summary>
        public void ShowPUVData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_PUV, data[0]);
                ShowTextBox(mTb_PUVR, data[1]);
                ShowTextBox(mTb_PUVD, data[2]);
            });
        }

        public void ShowPOVWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_POVW, data[0]);
                ShowTextBox(mTb_POVWR, data[1]);
            });
        }

        public void ShowPOVData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_POV, data[0]);
                ShowTextBox(mTb_POVR, data[1]);
                ShowTextBox(mTb_POVD, data[2]);
            });
        }

        public void ShowCUVWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_CUVW, data[0]);
                ShowTextBox(mTb_CUVWR, data[1]);
            });
        }

        public void ShowCUVData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_CUV, data[0]);
                ShowTextBox(mTb_CUVR, data[1]);
                ShowTextBox(mTb_CUVD, data[2]);
            });
        }

        public void ShowCOVWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_COVW, data[0]);
                ShowTextBox(mTb_COVWR, data[1]);
            });
        }

        public void ShowCOVData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTb_COV, data[0]);
                ShowTextBox(mTb_COVR, data[1]);
                ShowTextBox(mTb_COVD, data[2]);
            });
        }


        /// <summary>
        /// Unlike the other three-box methods, the third box is filled from data[4] rather than
        /// data[2], so the array must hold at least five entries; positions 2 and 3 are never read
        /// here.
        /// </summary>
        public void ShowBHTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_BHT, data[0]);
                ShowTextBox(mTB_BHT_R, data[1]);
                ShowTextBox(mTB_BHT_D, data[4]);
            });
        }

        public void ShowMHTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_MHTW, data[0]);
                ShowTextBox(mTB_MHTWR, data[1]);
            });
        }

        public void ShowMHTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_MHT, data[0]);
                ShowTextBox(mTB_MHTR, data[1]);
                ShowTextBox(mTB_MHT_D, data[2]);
            });
        }

        public void ShowALTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_ALTW, data[0]);
                ShowTextBox(mTB_ALTWR, data[1]);
            });
        }

        public void ShowALTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_ALT, data[0]);
                ShowTextBox(mTB_ALTR, data[1]);
                ShowTextBox(mTB_ALT_D, data[2]);
            });
        }

        public void ShowAHTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_AHTW, data[0]);
                ShowTextBox(mTB_AHTWR, data[1]);
            });
        }

        public void ShowAHTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_AHT, data[0]);
                ShowTextBox(mTB_AHTR, data[1]);
                ShowTextBox(mTB_AHT_D, data[2]);
            });
        }

        public void ShowDLTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_DLTW, data[0]);
                ShowTextBox(mTB_DLTWR, data[1]);
            });
        }

        public void ShowDLTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_DLT, data[0]);
                ShowTextBox(mTB_DLTR, data[1]);
                ShowTextBox(mTB_DLT_D, data[2]);
            });
        }

        public void ShowDHTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_DHTW, data[0]);
                ShowTextBox(mTB_DHTWR, data[1]);
            });
        }

        public void ShowDHTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_DHT, data[0]);
                ShowTextBox(mTB_DHTR, data[1]);
                ShowTextBox(mTB_DHT_D, data[2]);
            });
        }

        public void ShowCLTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_CLTW, data[0]);
                ShowTextBox(mTB_CLTWR, data[1]);
            });
        }

        public void ShowCLTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_CLT, data[0]);
                ShowTextBox(mTB_CLTR, data[1]);
                ShowTextBox(mTB_CLT_D, data[2]);
            });
        }

        public void ShowCHTWData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_CHTW, data[0]);
                ShowTextBox(mTB_CHTWR, data[1]);
            });
        }

        public void ShowCHTData(string[] data)
        {
            this.runOnUiThread(() => {
                ShowTextBox(mTB_CHT, data[0]);
                ShowTextBox(mTB_CHTR, data[1]);
                ShowTextBox(mTB_CHT_D, data[2]);
            });
        }

        /// <summary>
        /// Shared guard for the Show* methods: null or empty input counts as no value and leaves
        /// the box unchanged, while any other string, including whitespace, replaces the text. It
        /// writes Text directly, so it must run on the UI thread; every caller here invokes it
        /// inside runOnUiThread.
        /// </summary>
        private void ShowTextBox(TextBox textBox, string newValue)
        {
            if(string.IsNullOrEmpty(newValue))
            {
                return;
            }
            textBox.Text = newValue;
        }

        /// <summary>
        /// Works in two stages: three integer flags are parsed on the calling thread, and the
        /// display values are then written later on the UI thread.
        /// </summary>
        public void UpdateSysCfgView(Dictionary<string, string> dictionary)
        {
            // Each flag is applied only when its key exists and its text parses as an int;
            // otherwise both the Analyze call and the stored _Last* value are skipped, and the
            // previous value survives. For "fltFun" = "12", _protectFunc.Analyze(12) runs and
            // _LastProtectFun becomes 12, while "0x0C" fails to parse and changes nothing.
            if (dictionary.TryGetValue("fltFun", out string fltFun) && int.TryParse(fltFun, out int protectValue))
            {
                // The Analyze calls and the _Last* assignments run on the caller's thread, before
                // the queued UI delegate below has been posted.
                _protectFunc.Analyze(protectValue);
                _LastProtectFun = protectValue;
            }
            if (dictionary.TryGetValue("warnFun", out string warnFun) && int.TryParse(warnFun, out int warmValue))
            {
                _warnFunc.Analyze(warmValue);
                _LastWarnFun = warmValue;
            }
            if (dictionary.TryGetValue("cfgFun", out string cfgFun) && int.TryParse(cfgFun, out int cfgValue))
            {
                _cfgFunc.Analyze(cfgValue);
                _LastCfgFun = cfgValue;
            }
            // The lambda captures the dictionary by reference and reads it later on the UI thread,
            // so changes the caller makes to it after this method returns can still reach the
            // controls.
            this.runOnUiThread(() =>
            {
                // These six keys are read with the indexer and are required. A missing key throws
                // KeyNotFoundException on the UI thread, and the remaining assignments, including
                // the inverter selections, are skipped. Values are written as-is, so an empty
                // string clears its box.
                TbHighVoltageSleep.Text = dictionary["HVST"];
                TbLowVoltageSleep.Text = dictionary["LVST"];
                single_sleep_voltage_input.Text = dictionary["SSV"];
                cut_off_voltage_input.Text = dictionary["CUT_OFF_V"];
                cut_off_current_input.Text = dictionary["CUT_OFF_C"];
                TbPassiveLimit.Text = dictionary["passiveLimit"];
                // The inverter keys are optional. Combo items are matched by comparing their ID
                // string, and an absent key or no matching item leaves the current selection
                // alone.
                if (dictionary.TryGetValue("485", out string _485))
                {
                    // The loop has no break, so if several items share the same ID, the last one
                    // becomes the selection.
                    foreach (Bean.InverterItem item in CB_Inverter_485.Items)
                    {
                        if (item.ID == _485)
                        {
                            CB_Inverter_485.SelectedItem = item;
                        }
                    }
                }
                if (dictionary.TryGetValue("can", out string can))
                {
                    foreach (Bean.InverterItem item in CB_Inverter_Can.Items)
                    {
                        if (item.ID == can)
                        {
                            CB_Inverter_Can.SelectedItem = item;
                        }
                    }
                }

            });

        }

        /// <summary>
        /// Unlike the Show* methods, these dictionary updates write every value unconditionally, so
        /// an empty string clears its box. Every listed key must be present, or the indexer throws
        /// on the UI thread and the boxes after it stay unchanged.
        /// </summary>
        public void UpdateTemperatureWarnView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTB_CLTW.Text = dictionary["CLT_W"];
                mTB_CLTWR.Text = dictionary["CLTR_W"];
                mTB_DLTW.Text = dictionary["DLT_W"];
                mTB_DLTWR.Text = dictionary["DLTR_W"];
                mTB_CHTW.Text = dictionary["CHT_W"];
                mTB_CHTWR.Text = dictionary["CHTR_W"];
                mTB_DHTW.Text = dictionary["DHT_W"];
                mTB_DHTWR.Text = dictionary["DHTR_W"];
                mTB_AHTW.Text = dictionary["AHT_W"];
                mTB_AHTWR.Text = dictionary["AHTR_W"];
                mTB_ALTW.Text = dictionary["ALT_W"];
                mTB_ALTWR.Text = dictionary["ALTR_W"];
                mTB_MHTW.Text = dictionary["MHT_W"];
                mTB_MHTWR.Text = dictionary["MHTR_W"];
            });
        }

        /// <summary>
        /// Covers the 26 non-warning temperature boxes, including mTb_HST, mTb_HPT and the three
        /// BHT boxes; all 26 keys are required.
        /// </summary>
        public void UpdateTemperatureNormalView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTB_CLT.Text = dictionary["CLT"];
                mTB_CLTR.Text = dictionary["CLTR"];
                mTB_CLT_D.Text = dictionary["CLT_D"];
                mTB_DLT.Text = dictionary["DLT"];
                mTB_DLTR.Text = dictionary["DLTR"];
                mTB_DLT_D.Text = dictionary["DLT_D"];
                mTB_CHT.Text = dictionary["CHT"];
                mTB_CHTR.Text = dictionary["CHTR"];
                mTB_CHT_D.Text = dictionary["CHT_D"];
                mTB_DHT.Text = dictionary["DHT"];
                mTB_DHTR.Text = dictionary["DHTR"];
                mTB_DHT_D.Text = dictionary["DHT_D"];
                mTB_AHT.Text = dictionary["AHT"];
                mTB_AHTR.Text = dictionary["AHTR"];
                mTB_AHT_D.Text = dictionary["AHT_D"];
                mTB_ALT.Text = dictionary["ALT"];
                mTB_ALTR.Text = dictionary["ALTR"];
                mTB_ALT_D.Text = dictionary["ALT_D"];
                mTB_MHT.Text = dictionary["MHT"];
                mTB_MHTR.Text = dictionary["MHTR"];
                mTB_MHT_D.Text = dictionary["MHT_D"];
                mTb_HST.Text = dictionary["HST"];
                mTb_HPT.Text = dictionary["HPT"];
                mTB_BHT.Text = dictionary["BHT"];
                mTB_BHT_R.Text = dictionary["BHT_R"];
                mTB_BHT_D.Text = dictionary["BHT_D"];
            });
        }

        /// <summary>
        /// Fills 16 warning boxes from 16 required keys. In the keys the R comes before _W, but in
        /// the control names it comes after W: "COVR_W" goes to mTb_COVWR.
        /// </summary>
        public void UpdateVoltageWarnView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTb_COVW.Text = dictionary["COV_W"];
                mTb_COVWR.Text = dictionary["COVR_W"];
                mTb_CUVW.Text = dictionary["CUV_W"];
                mTb_CUVWR.Text = dictionary["CUVR_W"];
                mTb_POVW.Text = dictionary["POV_W"];
                mTb_POVWR.Text = dictionary["POVR_W"];
                mTb_PUVW.Text = dictionary["PUV_W"];
                mTb_PUVWR.Text = dictionary["PUVR_W"];
                mTb_COCDW.Text = dictionary["COCD_W"];
                mTb_COCD_W_R.Text = dictionary["COCD_W_R"];
                mTb_DOCDW.Text = dictionary["DOCD_W"];
                mTb_DOCD_W_R.Text = dictionary["DOCD_W_R"];
                mTb_SOCL_W.Text = dictionary["SOCL_W"];
                mTb_SOCL_W_R.Text = dictionary["SOCL_W_R"];
                mTb_DCVW.Text = dictionary["DCV_W"];
                mTb_DCVWR.Text = dictionary["DCVR_W"];
            });
        }

        /// <summary>
        /// Writes 36 boxes from 36 required keys. Key and control names mostly match, but "COCD_D"
        /// feeds mTb_COCDD and "DCV_D" feeds mTb_DCVD, while "BOCDD" and "BSCDD" have no underscore
        /// in the key either.
        /// </summary>
        public void UpdateVoltageNormalView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTb_COV.Text = dictionary["COV"];
                mTb_COVR.Text = dictionary["COVR"];
                mTb_COVD.Text = dictionary["COVD"];
                mTb_CUV.Text = dictionary["CUV"];
                mTb_CUVR.Text = dictionary["CUVR"];
                mTb_CUVD.Text = dictionary["CUVD"];
                mTb_POV.Text = dictionary["POV"];
                mTb_POVR.Text = dictionary["POVR"];
                mTb_POVD.Text = dictionary["POVD"];
                mTb_PUV.Text = dictionary["PUV"];
                mTb_PUVR.Text = dictionary["PUVR"];
                mTb_PUVD.Text = dictionary["PUVD"];
                mTb_COCD.Text = dictionary["COCD"];
                mTb_COCDD.Text = dictionary["COCD_D"];
                mTb_COCD_R_T.Text = dictionary["COCD_R_T"];
                mTb_COCD2.Text = dictionary["COCD2"];
                mTb_COCD2_D.Text = dictionary["COCD2_D"];
                mTb_DOCD.Text = dictionary["DOCD"];
                mTb_DOCDD.Text = dictionary["DOCD_D"];
                mTb_DOCD_R_T.Text = dictionary["DOCD_R_T"];
                mTb_BOCD.Text = dictionary["BOCD"];
                mTb_BOCDD.Text = dictionary["BOCDD"];
                mTb_BSCD.Text = dictionary["BSCD"];
                mTb_BSCDD.Text = dictionary["BSCDD"];
                mTb_SCD_R_D.Text = dictionary["SCD_R_D"];
                mTb_SCD_R_T.Text = dictionary["SCD_R_T"];
                mTb_HSV.Text = dictionary["HSV"];
                mTb_CHV.Text = dictionary["CHV"];
                mTb_CLV.Text = dictionary["CLV"];
                mTb_DCV.Text = dictionary["DCV"];
                mTb_DCVR.Text = dictionary["DCVR"];
                mTb_DCVD.Text = dictionary["DCV_D"];
                mTb_BS.Text = dictionary["BS"];
                mTb_BP.Text = dictionary["BP"];
                mTb_BSV.Text = dictionary["BSV"];
                mTb_BPV.Text = dictionary["BPV"];
            });
        }

        /// <summary>
        /// Dictionary counterpart of ShowSOCData, except that it writes all four values
        /// unconditionally and requires all four keys.
        /// </summary>
        public void UpdateSocNormalView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                discharge_cut_off_soc_input_field.Text = dictionary["P_SOC_CUT_OFF"];
                discharge_recovery_soc_input_field.Text = dictionary["P_SOC_DIS_REC"];
                charge_boost_soc_input_field.Text = dictionary["P_SOC_C_B"];
                charge_recovery_soc_input_field.Text = dictionary["P_SOC_C_REC"];
            });
        }

        /// <summary>
        /// Requires "BMS_M_BN"; an empty value clears brand_name_input, which ShowBrandName would
        /// not do.
        /// </summary>
        public void UpdateBmsManufacturerView(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                brand_name_input.Text = dictionary["BMS_M_BN"];
            });
        }

        /// <summary>
        /// Reads the same 30 keys that ConstructTab1Data produces; every key is required.
        /// </summary>
        public void SetTab1Data(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTb_COV.Text = dictionary["COV"];
                mTb_COVR.Text = dictionary["COVR"];
                mTb_COVW.Text = dictionary["COV_W"];
                mTb_COVWR.Text = dictionary["COVR_W"];
                mTb_COVD.Text = dictionary["COVD"];
                mTb_CUV.Text = dictionary["CUV"];
                mTb_CUVR.Text = dictionary["CUVR"];
                mTb_CUVW.Text = dictionary["CUV_W"];
                mTb_CUVWR.Text = dictionary["CUVR_W"];
                mTb_CUVD.Text = dictionary["CUVD"];
                mTb_POV.Text = dictionary["POV"];
                mTb_POVR.Text = dictionary["POVR"];
                mTb_POVW.Text = dictionary["POV_W"];
                mTb_POVWR.Text = dictionary["POVR_W"];
                mTb_POVD.Text = dictionary["POVD"];
                mTb_PUV.Text = dictionary["PUV"];
                mTb_PUVR.Text = dictionary["PUVR"];
                mTb_PUVW.Text = dictionary["PUV_W"];
                mTb_PUVWR.Text = dictionary["PUVR_W"];
                mTb_PUVD.Text = dictionary["PUVD"];
                mTb_BS.Text = dictionary["BS"];
                mTb_BP.Text = dictionary["BP"];
                mTb_BSV.Text = dictionary["BSV"];
                mTb_BPV.Text = dictionary["BPV"];
                mTb_COCD.Text = dictionary["COCD"];
                mTb_COCDW.Text = dictionary["COCD_W"];
                mTb_COCDD.Text = dictionary["COCD_D"];
                mTb_DOCD.Text = dictionary["DOCD"];
                mTb_DOCDW.Text = dictionary["DOCD_W"];
                mTb_DOCDD.Text = dictionary["DOCD_D"];
            });
        }

        /// <summary>
        /// Reads the same 38 keys that ConstructTab2Data produces; every key is required.
        /// </summary>
        public void SetTab2Data(Dictionary<string, string> dictionary)
        {
            this.runOnUiThread(() =>
            {
                mTB_CHT.Text = dictionary["CHT"];
                mTB_CHTR.Text = dictionary["CHTR"];
                mTB_CHTW.Text = dictionary["CHT_W"];
                mTB_CHTWR.Text = dictionary["CHTR_W"];
                mTB_CHT_D.Text = dictionary["CHT_D"];
                mTB_CLT.Text = dictionary["CLT"];
                mTB_CLTR.Text = dictionary["CLTR"];
                mTB_CLTW.Text = dictionary["CLT_W"];
                mTB_CLTWR.Text = dictionary["CLTR_W"];
                mTB_CLT_D.Text = dictionary["CLT_D"];
                mTB_DHT.Text = dictionary["DHT"];
                mTB_DHTR.Text = dictionary["DHTR"];
                mTB_DHTW.Text = dictionary["DHT_W"];
                mTB_DHTWR.Text = dictionary["DHTR_W"];
                mTB_DHT_D.Text = dictionary["DHT_D"];
                mTB_DLT.Text = dictionary["DLT"];
                mTB_DLTR.Text = dictionary["DLTR"];
                mTB_DLTW.Text = dictionary["DLT_W"];
                mTB_DLTWR.Text = dictionary["DLTR_W"];
                mTB_DLT_D.Text = dictionary["DLT_D"];
                mTB_AHT.Text = dictionary["AHT"];
                mTB_AHTR.Text = dictionary["AHTR"];
                mTB_AHTW.Text = dictionary["AHT_W"];
                mTB_AHTWR.Text = dictionary["AHTR_W"];
                mTB_AHT_D.Text = dictionary["AHT_D"];
                mTB_ALT.Text = dictionary["ALT"];
                mTB_ALTR.Text = dictionary["ALTR"];
                mTB_ALTW.Text = dictionary["ALT_W"];
                mTB_ALTWR.Text = dictionary["ALTR_W"];
                mTB_ALT_D.Text = dictionary["ALT_D"];
                mTB_MHT.Text = dictionary["MHT"];
                mTB_MHTR.Text = dictionary["MHTR"];
                mTB_MHTW.Text = dictionary["MHT_W"];
                mTB_MHTWR.Text = dictionary["MHTR_W"];
                mTB_MHT_D.Text = dictionary["MHT_D"];
                mTB_BHT.Text = dictionary["BHT"];
                mTB_BHT_R.Text = dictionary["BHT_R"];
                mTB_BHT_D.Text = dictionary["BHT_D"];
            });
        }
        #endregion

        /// <summary>
        /// Posts action with BeginInvoke and returns at once, even when already on the UI thread,
        /// so the action always runs later, once the current message has been handled. Posted
        /// actions run in the order they were queued. BeginInvoke throws InvalidOperationException
        /// if the form's window handle has not been created yet.
        /// </summary>
        public void runOnUiThread(Action action)
        {
            BeginInvoke((MethodInvoker)delegate ()
            {
                action();
            });
        }

        #region 点击事件

        /// <summary>
        /// Passes the zero-based index of the selected tab to the plugin controller's LoadConfig;
        /// SelectedIndex is -1 when no tab is selected.
        /// </summary>
        private void BtnImportParam_Click(object sender, EventArgs e)
        {
            var selectTab = TabControl.SelectedIndex;
            mPluginController.LoadConfig(selectTab);
        }

        /// <summary>
        /// Uses the same tab-index convention as import, but calls SaveConfig instead.
        /// </summary>
        private void BtnExportParam_Click(object sender, EventArgs e)
        {
            var selectTab = TabControl.SelectedIndex;
            mPluginController.SaveConfig(selectTab);
        }
        #endregion

        /// <summary>
        /// Runs a value-reading function on the thread that owns the controls and returns its
        /// result synchronously. From a worker thread, the function is posted with BeginInvoke, and
        /// EndInvoke blocks until the UI thread has run it. An exception thrown by func is rethrown
        /// from EndInvoke in the caller.
        /// </summary>
        public Dictionary<string, string> GetUIValueInUIThread(Func<Dictionary<string, string>> func)
        {
            if (InvokeRequired)
            {
                // EndInvoke returns object, and the as-cast yields null rather than throwing if
                // the result is not a Dictionary<string, string>.
                return EndInvoke(BeginInvoke(new GetControlsValueDelegate(func))) as Dictionary<string, string>;
            }
            else
            {
                // Already on the UI thread, so the function is called directly with nothing
                // queued.
                return func();
            }
        }

        /// <summary>
        /// Reads the tab-1 boxes into a 30-key dictionary. It touches control Text, so it must run
        /// on the UI thread, for example through GetUIValueInUIThread. Values not scaled below pass
        /// through as raw, unvalidated text.
        /// </summary>
        public Dictionary<string, string> ConstructTab1Data()
        {
            var data = new Dictionary<string, string>()
            {
                { "COV",mTb_COV.Text},
                { "COVR",mTb_COVR.Text},
                { "COV_W",mTb_COVW.Text},
                { "COVR_W",mTb_COVWR.Text},
                { "COVD",mTb_COVD.Text},
                { "CUV",mTb_CUV.Text},
                { "CUVR",mTb_CUVR.Text},
                { "CUV_W",mTb_CUVW.Text},
                { "CUVR_W",mTb_CUVWR.Text},
                { "CUVD",mTb_CUVD.Text}
            };
            // Each of the four POV and four PUV values is scaled by 100, so "3.5" becomes "350". A
            // box that is empty or does not parse yields 0, so "abc" is sent as "0" rather than
            // rejected. Parsing and ToString both follow the current culture, so the decimal
            // separator depends on the machine's settings.
            double.TryParse(mTb_POV.Text, out double before_value);
            before_value = before_value * 100;
            data.Add("POV", before_value.ToString());

            // Reusing before_value is harmless: TryParse assigns its out argument on every call,
            // setting it to 0 on failure, so no earlier value carries over.
            double.TryParse(mTb_POVR.Text, out before_value);
            before_value = before_value * 100;
            data.Add("POVR", before_value.ToString());

            double.TryParse(mTb_POVW.Text, out before_value);
            before_value = before_value * 100;
            data.Add("POV_W", before_value.ToString());

            double.TryParse(mTb_POVWR.Text, out before_value);
            before_value = before_value * 100;
            data.Add("POVR_W", before_value.ToString());

            // POVD and, further down, PUVD are added as raw text, without parsing or scaling.
            data.Add("POVD", mTb_POVD.Text);


            double.TryParse(mTb_PUV.Text, out before_value);
            before_value = before_value * 100;
            data.Add("PUV", before_value.ToString());

            double.TryParse(mTb_PUVR.Text, out before_value);
            before_value = before_value * 100;
            data.Add("PUVR", before_value.ToString());

            double.TryParse(mTb_PUVW.Text, out before_value);
            before_value = before_value * 100;
            data.Add("PUV_W", before_value.ToString());

            double.TryParse(mTb_PUVWR.Text, out before_value);
            before_value = before_value * 100;
            data.Add("PUVR_W", before_value.ToString());

            data.Add("PUVD", mTb_PUVD.Text);

            // Empty boxes produce empty strings here; nothing checks the text.
            data.Add("BS", mTb_BS.Text);
            data.Add("BP", mTb_BP.Text);
            data.Add("BSV", mTb_BSV.Text);
            data.Add("BPV", mTb_BPV.Text);

            data.Add("COCD", mTb_COCD.Text);
            data.Add("COCD_W", mTb_COCDW.Text);
            data.Add("COCD_D", mTb_COCDD.Text);

            data.Add("DOCD", mTb_DOCD.Text);
            data.Add("DOCD_W", mTb_DOCDW.Text);
            data.Add("DOCD_D", mTb_DOCDD.Text);

            // Dictionary.Add would throw on a repeated key; all 30 keys added to this dictionary
            // are distinct.
            return data;

        }

        /// <summary>
        /// Reads the tab-2 boxes into 38 entries of raw text, with no parsing or scaling. It
        /// touches control Text, so it must run on the UI thread.
        /// </summary>
        public Dictionary<string, string> ConstructTab2Data()
        {
            var data = new Dictionary<string, string>()
            {
                { "CHT",mTB_CHT.Text},
                { "CHTR",mTB_CHTR.Text},
                { "CHT_W",mTB_CHTW.Text},
                { "CHTR_W",mTB_CHTWR.Text},
                { "CHT_D",mTB_CHT_D.Text},

                { "CLT",mTB_CLT.Text},
                { "CLTR",mTB_CLTR.Text},
                { "CLT_W",mTB_CLTW.Text},
                { "CLTR_W",mTB_CLTWR.Text},
                { "CLT_D",mTB_CLT_D.Text},

                { "DHT",mTB_DHT.Text},
                { "DHTR",mTB_DHTR.Text},
                { "DHT_W",mTB_DHTW.Text},
                { "DHTR_W",mTB_DHTWR.Text},
                { "DHT_D",mTB_DHT_D.Text},

                { "DLT",mTB_DLT.Text},
                { "DLTR",mTB_DLTR.Text},
                { "DLT_W",mTB_DLTW.Text},
                { "DLTR_W",mTB_DLTWR.Text},
                { "DLT_D",mTB_DLT_D.Text},

                { "AHT",mTB_AHT.Text},
                { "AHTR",mTB_AHTR.Text},
                { "AHT_W",mTB_AHTW.Text},
                { "AHTR_W",mTB_AHTWR.Text},
                { "AHT_D",mTB_AHT_D.Text},

                { "ALT",mTB_ALT.Text},
                { "ALTR",mTB_ALTR.Text},
                { "ALT_W",mTB_ALTW.Text},
                { "ALTR_W",mTB_ALTWR.Text},
                { "ALT_D",mTB_ALT_D.Text},

                { "MHT",mTB_MHT.Text},
                { "MHTR",mTB_MHTR.Text},
                { "MHT_W",mTB_MHTW.Text},
                { "MHTR_W",mTB_MHTWR.Text},
                { "MHT_D",mTB_MHT_D.Text},

                { "BHT",mTB_BHT.Text},
                { "BHT_R",mTB_BHT_R.Text},
                { "BHT_D",mTB_BHT_D.Text}
            };
            return data;
        }
    }
}
