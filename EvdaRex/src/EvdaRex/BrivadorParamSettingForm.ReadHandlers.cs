/*
 * Gathers the parameter textboxes into string dictionaries for writing, and wires each per-field
 * Read button to clear its box and ask the controller for that field's whole group. Values go out
 * through mPluginController (WriteAllBatchData, WriteVOLData, WriteSysCfg, SetFunc) and come back
 * through the public Update and MessageBox methods, which pass every control change to
 * runOnUiThread so they can be called from any thread. The batch path follows a fixed order: the
 * Write Batch button is disabled, the payloads are built, the controller is called, and only
 * UpdateBtnWriteBatchEnabled turns the button back on. Dialog text comes from the controller's
 * _Translation table, while ChangeViewLanguage relabels the form's own controls.
 */
namespace EvdaRex
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using BMS_PC_Display.Core;
    using BMS_PC_Display.Widgets;
    using CommonTools.Utils;

    using Timer = System.Windows.Forms.Timer;

    public partial class BrivadorParamSettingForm: Form,IProductTypeForm
    {
        /// <summary>
        /// Builds the temperature protection payload from raw textbox text without parsing, so
        /// empty fields are sent as empty strings. The heat-film keys HST and HPT are included even
        /// when SetHeatFilmVisible has hidden those boxes.
        /// </summary>
        public Dictionary<string, string> ConstructTemperatureNormalData()
        {
            // The collection initializer calls Add for each pair, so listing a key twice throws
            // ArgumentException when this method runs, not at build time. The BHT keys are spelled
            // BHT_R and BHT_D, unlike the CLTR and CLT_D pattern of the other rows, so a row
            // copied from another group must keep its own spelling.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "CLT", mTB_CLT.Text },
                { "CLTR", mTB_CLTR.Text },
                { "CLT_D", mTB_CLT_D.Text },
                { "DLT", mTB_DLT.Text },
                { "DLTR", mTB_DLTR.Text },
                { "DLT_D", mTB_DLT_D.Text },
                { "CHT", mTB_CHT.Text },
                { "CHTR", mTB_CHTR.Text },
                { "CHT_D", mTB_CHT_D.Text },
                { "DHT", mTB_DHT.Text },
                { "DHTR", mTB_DHTR.Text },
                { "DHT_D", mTB_DHT_D.Text },
                { "AHT", mTB_AHT.Text },
                { "AHTR", mTB_AHTR.Text },
                { "AHT_D", mTB_AHT_D.Text },
                { "ALT", mTB_ALT.Text },
                { "ALTR", mTB_ALTR.Text },
                { "ALT_D", mTB_ALT_D.Text },
                { "MHT", mTB_MHT.Text },
                { "MHTR", mTB_MHTR.Text },
                { "MHT_D", mTB_MHT_D.Text },
                { "HST", mTb_HST.Text},
                { "HPT",mTb_HPT.Text },
                { "BHT",mTB_BHT.Text },
                { "BHT_R",mTB_BHT_R.Text },
                { "BHT_D",mTB_BHT_D.Text }
            };
            // A new dictionary is built on every call. The text is captured as it is now, so
            // typing into a box afterwards does not change a payload already handed to the
            // controller.
            return dic;
        }

        /// <summary>
        /// Builds the temperature warning payload with values taken verbatim from the textboxes,
        /// keyed with a _W suffix.
        /// </summary>
        public Dictionary<string, string> ConstructTemperatureWarnData()
        {
            // Each group contributes two pairs, XX_W from mTB_XXW and XXR_W from mTB_XXWR. Unlike
            // the protection payload, there is no delay (_D) key in the warning set.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "CLT_W", mTB_CLTW.Text },
                { "CLTR_W", mTB_CLTWR.Text },
                { "DLT_W", mTB_DLTW.Text },
                { "DLTR_W", mTB_DLTWR.Text },
                { "CHT_W", mTB_CHTW.Text },
                { "CHTR_W", mTB_CHTWR.Text },
                { "DHT_W", mTB_DHTW.Text },
                { "DHTR_W", mTB_DHTWR.Text },
                { "AHT_W", mTB_AHTW.Text },
                { "AHTR_W", mTB_AHTWR.Text },
                { "ALT_W", mTB_ALTW.Text },
                { "ALTR_W", mTB_ALTWR.Text },
                { "MHT_W", mTB_MHTW.Text },
                { "MHTR_W", mTB_MHTWR.Text },
            };
            return dic;
        }

        /// <summary>
        /// Builds the voltage and current warning payload. Cell-level values pass through as text,
        /// and pack-level values are scaled as below.
        /// </summary>
        public Dictionary<string, string> ConstructVoltageWarnData()
        {
            // Only the four cell warning pairs are in the initializer. The rest are appended with
            // Add below, and any key already present would throw, so every new key must be unique
            // across both parts.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "COV_W", mTb_COVW.Text },
                { "COVR_W", mTb_COVWR.Text },
                { "CUV_W", mTb_CUVW.Text },
                { "CUVR_W", mTb_CUVWR.Text },
            };
            // The pack-level voltage thresholds are scaled by 100 before sending, so an entry of
            // 54.6 is sent as "5460". TryParse failure leaves value at 0, so blank or non-numeric
            // text is sent as "0" rather than rejected. Parsing uses the current culture, so a
            // comma decimal separator is only accepted where the culture allows it.
            double value = 0;
            // Math.Round with no mode argument uses round-half-to-even. A product that lands
            // exactly on .5 goes to the even integer: 0.125 becomes 12.5 and then "12", while
            // 0.375 becomes 37.5 and then "38".
            double.TryParse(mTb_POVW.Text, out value);
            value = Math.Round(value * 100);
            // After rounding, the double holds a whole number, so ToString gives only digits, with
            // a leading minus sign for a negative entry, and no decimal separator.
            dic.Add("POV_W", value.ToString());
            value = 0;
            double.TryParse(mTb_POVWR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("POVR_W", value.ToString());
            value = 0;
            double.TryParse(mTb_PUVW.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUV_W", value.ToString());
            value = 0;
            double.TryParse(mTb_PUVWR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUVR_W", value.ToString());
            // The COCD, SOCL and DCV warning pairs are neither parsed nor scaled. A blank box is
            // sent as an empty string here, whereas a blank POV box above is sent as "0".
            dic.Add("COCD_W", mTb_COCDW.Text);
            dic.Add("COCD_W_R",  mTb_COCD_W_R.Text);
            dic.Add("DOCD_W", mTb_DOCDW.Text);
            dic.Add("DOCD_W_R",  mTb_DOCD_W_R.Text);
            dic.Add("SOCL_W", mTb_SOCL_W.Text);
            dic.Add("SOCL_W_R", mTb_SOCL_W_R.Text);
            dic.Add("DCV_W", mTb_DCVW.Text);
            dic.Add("DCVR_W", mTb_DCVWR.Text);
            return dic;
        }

        /// <summary>
        /// Builds the voltage protection payload that mBtn_Write_Batch_Click sends as its first
        /// dictionary. The payload covers the cell and pack thresholds with their recover and delay
        /// values, the overcurrent and short-circuit settings, HSV, CHV, CLV, DCV and the BS, BP,
        /// BSV and BPV values.
        /// </summary>
        public Dictionary<string, string> ConstructVoltageNormalData()
        {
            // The cell thresholds and their delays go in first, as typed.
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "COV", mTb_COV.Text },
                { "COVR", mTb_COVR.Text },
                { "COVD", mTb_COVD.Text },
                { "CUV", mTb_CUV.Text },
                { "CUVR", mTb_CUVR.Text },
                { "CUVD", mTb_CUVD.Text }
            };
            // Pack-level POV/POVR/PUV/PUVR are multiplied by 100, for example 58.4 becomes "5840".
            // Cell-level and delay fields above go out as the raw textbox text with no scaling or
            // validation.
            double value = 0;
            double.TryParse(mTb_POV.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("POV", value.ToString());
            // Resetting value is redundant after TryParse, which assigns 0 on failure, but keeps
            // each block self-contained if one is copied or reordered.
            value = 0;
            double.TryParse(mTb_POVR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("POVR", value.ToString());
            // POVD sits between the scaled values but is itself a delay field, so it is added as
            // raw text with no factor of 100.
            dic.Add("POVD", mTb_POVD.Text);
            value = 0;
            double.TryParse(mTb_PUV.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUV", value.ToString());
            value = 0;
            double.TryParse(mTb_PUVR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUVR", value.ToString());
            dic.Add("PUVD", mTb_PUVD.Text);

            // The overcurrent values, their delays and the COCD_R_T and DOCD_R_T entries are sent
            // as typed. The same two R_T keys can also be written one at a time by their own Write
            // buttons.
            dic.Add("COCD", mTb_COCD.Text);
            dic.Add("COCD_D", mTb_COCDD.Text);
            dic.Add("COCD_R_T", mTb_COCD_R_T.Text);
            dic.Add("COCD2", mTb_COCD2.Text);
            dic.Add("COCD2_D", mTb_COCD2_D.Text);
            dic.Add("DOCD", mTb_DOCD.Text);
            dic.Add("DOCD_D", mTb_DOCDD.Text);
            dic.Add("DOCD_R_T", mTb_DOCD_R_T.Text);

            // BOCD, BOCDD, BSCD, BSCDD and the SCD_R values are raw text. BOCD and BOCDD also have
            // single-field Write handlers below that send the same keys through WriteVOLData.
            dic.Add("BOCD", mTb_BOCD.Text);
            dic.Add("BOCDD",  mTb_BOCDD.Text);
            dic.Add("BSCD", mTb_BSCD.Text);
            dic.Add("BSCDD",  mTb_BSCDD.Text);
            dic.Add("SCD_R_D",  mTb_SCD_R_D.Text);
            dic.Add("SCD_R_T",  mTb_SCD_R_T.Text);
            // HSV is always included, even while SetHeatFilmVisible has hidden mTb_HSV, so a
            // hidden box still contributes whatever text it holds.
            dic.Add("HSV", mTb_HSV.Text);
            dic.Add("CHV", mTb_CHV.Text);
            dic.Add("CLV", mTb_CLV.Text);
            dic.Add("DCV", mTb_DCV.Text);
            dic.Add("DCVR", mTb_DCVR.Text);
            dic.Add("DCV_D", mTb_DCVD.Text);

            // The BS, BP, BSV and BPV values close the payload unscaled. All four are refreshed by
            // RequestTab1PVol, like the other protection fields.
            dic.Add("BS", mTb_BS.Text);
            dic.Add("BP", mTb_BP.Text);
            dic.Add("BSV", mTb_BSV.Text);
            dic.Add("BPV", mTb_BPV.Text);
            return dic;
        }

        /// <summary>
        /// Uses the same key names and the same scaling as ConstructVoltageNormalData, so the same
        /// textbox gives the same string in either payload. A change to the factor of 100, or to
        /// how parse failures are handled, has to be made in both methods.
        /// </summary>
        public Dictionary<string, string> constructTab1NormalData()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>
            {
                { "COV", mTb_COV.Text },
                { "COVR", mTb_COVR.Text },
                { "COVD", mTb_COVD.Text },
                { "CUV", mTb_CUV.Text },
                { "CUVR", mTb_CUVR.Text },
                { "CUVD", mTb_CUVD.Text }
            };
            // Same scaling as ConstructVoltageNormalData: pack voltages are multiplied by 100, and
            // unparsable text becomes "0". This dictionary is a smaller subset: it lacks the
            // second-level overcurrent, short-circuit and heat-film keys.
            double value = 0;
            double.TryParse(mTb_POV.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("POV", value.ToString());
            value = 0;
            double.TryParse(mTb_POVR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("POVR", value.ToString());
            dic.Add("POVD", mTb_POVD.Text);
            value = 0;
            double.TryParse(mTb_PUV.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUV", value.ToString());
            value = 0;
            double.TryParse(mTb_PUVR.Text, out value);
            value = Math.Round(value * 100);
            dic.Add("PUVR", value.ToString());
            dic.Add("PUVD", mTb_PUVD.Text);
            // Here the BS group comes before the overcurrent keys, the reverse of the order in
            // ConstructVoltageNormalData. Only COCD, COCD_D, DOCD and DOCD_D from the overcurrent
            // set are included.
            dic.Add("BS", mTb_BS.Text);
            dic.Add("BP", mTb_BP.Text);
            dic.Add("BSV", mTb_BSV.Text);
            dic.Add("BPV", mTb_BPV.Text);

            dic.Add("COCD", mTb_COCD.Text);
            dic.Add("COCD_D", mTb_COCDD.Text);
            dic.Add("DOCD", mTb_DOCD.Text);
            dic.Add("DOCD_D", mTb_DOCDD.Text);
            return dic;
        }

        /// <summary>
        /// This is the counterpart of the disable in mBtn_Write_Batch_Click. Passing true is the
        /// only path shown that turns the batch button back on.
        /// </summary>
        public void UpdateBtnWriteBatchEnabled(bool enabled)
        {
            // Control properties may only be touched on the UI thread, and this method can be
            // called from the controller's communication thread.
            this.runOnUiThread(() =>
            {
                mBtn_Write_Batch.Enabled = enabled;
            });
        }

        /// <summary>
        /// Shows or hides the HST, HPT and HSV rows together: the textboxes, their Read and Write
        /// buttons, their labels and CbHeat. A Write button also needs IsLogin, so it stays hidden
        /// for a user who is not logged in even when visible is true. IsLogin is read when the
        /// queued delegate runs, not when this method is called.
        /// </summary>
        public void SetHeatFilmVisible(bool visible)
        {
            // The flag is stored immediately, outside the UI-thread call, so readers see the new
            // state even before the controls update.
            this.heatFilmVisible = visible;
            this.runOnUiThread(() =>
            {
                this.label211.Visible = visible;
                this.label214.Visible = visible;
                this.label215.Visible = visible;
                this.mBtn_HST_Read.Visible = visible;
                this.mBtn_HST_Write.Visible = visible && IsLogin;
                this.label213.Visible = visible;
                this.label212.Visible = visible;
                this.mTb_HPT.Visible = visible;
                this.mBtn_HPT_Read.Visible = visible;
                this.mBtn_HPT_Write.Visible = visible && IsLogin;
                this.label211.Visible = visible;
                this.label210.Visible = visible;
                this.mTb_HSV.Visible = visible;
                this.mBtn_HSV_Read.Visible = visible;
                this.mBtn_HSV_Write.Visible = visible && IsLogin;
                this.mTb_HST.Visible = visible;
                CbHeat.Visible = visible;
            });
        }

        /// <summary>
        /// Toggles the storage-energy-limit label and combo, the passive limit group box and
        /// CbTripUnit as one unit. The UI-thread call lets the controller call this during product
        /// detection from any thread.
        /// </summary>
        public void SetConfigSectionVisible(bool visible)
        {
            this.runOnUiThread(() =>
            {
                LabelStorageEnergyLimit.Visible = visible;
                CBStorageEnergyLimit.Visible = visible;
                GBPassiveLimit.Visible = visible;
                CbTripUnit.Visible = visible;
            });
        }

        /// <summary>
        /// Handles the batch write button. The index is read from TabControl at click time, so the
        /// same button serves the voltage, temperature and config tabs.
        /// </summary>
        private void mBtn_Write_Batch_Click(object sender, EventArgs e)
        {
            // Only the first three tabs trigger a batch write. Any other tab index falls through
            // the switch and does nothing, leaving the button enabled.
            int index = TabControl.SelectedIndex;
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // The button is disabled before the write starts so a second click cannot
                    // queue a duplicate batch. It is re-enabled only through
                    // UpdateBtnWriteBatchEnabled, so the write path must call that on both success
                    // and failure.
                    mBtn_Write_Batch.Enabled = false;
                    // All five dictionaries are read from the textboxes on the UI thread here,
                    // before handing off, because control Text must not be read from another
                    // thread.
                    var allVoltageDic = ConstructVoltageNormalData();
                    var warnVoltageDic = ConstructVoltageWarnData();
                    var allTemperatureDic = ConstructTemperatureNormalData();
                    var warnTemperatureDic = ConstructTemperatureWarnData();
                    var sysCfgDic = ConstructSysCfg();
                    // The five dictionaries are passed in a fixed order: voltage protection,
                    // voltage warning, temperature protection, temperature warning, then the
                    // config dictionary from ConstructSysCfg. The controller receives these
                    // dictionaries and no textbox references.
                    this.mPluginController.WriteAllBatchData(allVoltageDic, warnVoltageDic, allTemperatureDic,
                        warnTemperatureDic, sysCfgDic);
                    break;
            }
        }

        /// <summary>
        /// When result is true, the dialog shows param_set_success with an information icon. When
        /// false, it shows param_set_fail with an error icon. These keys, along with notice and ok,
        /// are read by indexer with no ContainsKey check, unlike the error-code overload below.
        /// </summary>
        public void MessageBoxShow(bool result)
        {
            this.runOnUiThread(() =>
            {
                CustomMessageBox.Show(result ? mPluginController._Translation["param_set_success"] : mPluginController._Translation["param_set_fail"],
                    mPluginController._Translation["notice"], mPluginController._Translation["ok"], result ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }); ;
        }

        /// <summary>
        /// Shows caller-supplied text as-is with an information icon. Only the title and button
        /// captions are translated. It behaves the same as ShowMessageBox further down.
        /// </summary>
        public void MessageBoxShow(string msg)
        {
            this.runOnUiThread(() =>
            {
                CustomMessageBox.Show(msg, mPluginController._Translation["notice"], mPluginController._Translation["ok"], MessageBoxIcon.Information);
            }); ;
        }

        /// <summary>
        /// Always uses the error icon. Even a translated code that reads like a success is shown as
        /// an error.
        /// </summary>
        public void MessageBoxShow(string code, bool isErrorCode)
        {
            this.runOnUiThread(() =>
            {
                string msg;
                // Only codes present in the translation table are shown verbatim. An unknown code,
                // or any call with isErrorCode false, falls back to the generic failure text, so a
                // missing key never throws here.
                if (isErrorCode && mPluginController._Translation.ContainsKey(code))
                {
                    msg = mPluginController._Translation[code];
                }
                else
                {
                    msg = mPluginController._Translation["param_set_fail"];
                }
                CustomMessageBox.Show(msg, mPluginController._Translation["notice"], mPluginController._Translation["ok"], MessageBoxIcon.Error);
            });
        }

        /// <summary>
        /// Routes a controller reply to a dialog. For example, "SET_RESP_X" goes to
        /// MessageBoxShow("SET_RESP_X", true), which shows that key's translation when present, and
        /// otherwise param_set_fail.
        /// </summary>
        public void ShowCommandResultMessage(object cmd)
        {
            // Only string responses starting with "SET_RESP_" are looked up as error codes. Any
            // other object, a null or another string shows the generic failure box.
            if (cmd is string)
            {
                string resp = (string)cmd;
                // The StartsWith(string) overload is case-sensitive and uses the current culture,
                // so a lowercase "set_resp_" prefix does not match and falls through to the
                // generic failure box.
                if (resp.StartsWith("SET_RESP_"))
                {
                    MessageBoxShow(resp, true);
                    return;
                }
            }
            MessageBoxShow(false);
        }

        private void mBtn_COVW_Read_Click(object sender, EventArgs e)
        {
            // The textbox is cleared before the request, so stale values are not mistaken for the
            // device's reply. A blank box afterwards means no response arrived. Each read button
            // requests its whole group, so sibling boxes are refilled too.
            mTb_COVW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        /// <summary>
        /// The buttons follow one rule: a field that feeds ConstructVoltageWarnData is reread with
        /// RequestTab1PWVol, and one that feeds ConstructVoltageNormalData is reread with
        /// RequestTab1PVol. A new button should follow the same split.
        /// </summary>
        private void mBtn_COVWR_Read_Click(object sender, EventArgs e)
        {
            mTb_COVWR.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        /// <summary>
        /// The protection-side read fills the COV, COVR and COVD boxes along with the rest of the
        /// RequestTab1PVol group.
        /// </summary>
        private void mBtn_COV_Read_Click(object sender, EventArgs e)
        {
            mTb_COV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_COVR_Read_Click(object sender, EventArgs e)
        {
            mTb_COVR.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_COVD_Read_Click(object sender, EventArgs e)
        {
            mTb_COVD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_CUVW_Read_Click(object sender, EventArgs e)
        {
            mTb_CUVW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_CUVWR_Read_Click(object sender, EventArgs e)
        {
            mTb_CUVWR.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_CUV_Read_Click(object sender, EventArgs e)
        {
            mTb_CUV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_CUVR_Read_Click(object sender, EventArgs e)
        {
            mTb_CUVR.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_CUVD_Read_Click(object sender, EventArgs e)
        {
            mTb_CUVD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// The pack warning boxes are refreshed by the warning request. When they are written back,
        /// their text is scaled by 100 in ConstructVoltageWarnData.
        /// </summary>
        private void mBtn_POVW_Read_Click(object sender, EventArgs e)
        {
            mTb_POVW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_POVWR_Read_Click(object sender, EventArgs e)
        {
            mTb_POVWR.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_POV_Read_Click(object sender, EventArgs e)
        {
            mTb_POV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_POVR_Read_Click(object sender, EventArgs e)
        {
            mTb_POVR.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_POVD_Read_Click(object sender, EventArgs e)
        {
            mTb_POVD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_PUVW_Read_Click(object sender, EventArgs e)
        {
            mTb_PUVW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_PUVWR_Read_Click(object sender, EventArgs e)
        {
            mTb_PUVWR.Text= "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_PUV_Read_Click(object sender, EventArgs e)
        {
            mTb_PUV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_PUVR_Read_Click(object sender, EventArgs e)
        {
            mTb_PUVR.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_PUVD_Read_Click(object sender, EventArgs e)
        {
            mTb_PUVD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// BS, BP, BSV and BPV are in both protection payloads, so they are reread with
        /// RequestTab1PVol.
        /// </summary>
        private void mBtn_BS_Read_Click(object sender, EventArgs e)
        {
            mTb_BS.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_BP_Read_Click(object sender, EventArgs e)
        {
            mTb_BP.Text= "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_BSV_Read_Click(object sender, EventArgs e)
        {
            mTb_BSV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_BPV_Read_Click(object sender, EventArgs e)
        {
            mTb_BPV.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_COCD_Read_Click(object sender, EventArgs e)
        {
            mTb_COCD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// The COCD warning value lives in the warning payload, so this button uses
        /// RequestTab1PWVol, while mBtn_COCD_Read_Click uses RequestTab1PVol for the protection
        /// value.
        /// </summary>
        private void mBtn_COCDW_Read_Click(object sender, EventArgs e)
        {
            mTb_COCDW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_COCD_W_R_Read_Click(object sender, EventArgs e)
        {
            mTb_COCD_W_R.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_COCDD_Read_Click(object sender, EventArgs e)
        {
            mTb_COCDD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_DOCD_Read_Click(object sender, EventArgs e)
        {
            mTb_DOCD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_DOCDW_Read_Click(object sender, EventArgs e)
        {
            mTb_DOCDW.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_DOCD_W_R_Read_Click(object sender, EventArgs e)
        {
            mTb_DOCD_W_R.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_DOCDD_Read_Click(object sender, EventArgs e)
        {
            mTb_DOCDD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_CHTW_Read_Click(object sender, EventArgs e)
        {
            mTB_CHTW.Text = "";
            // The PWT request refills all temperature warning fields, not only this one.
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_CHTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_CHTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_CHT_Read_Click(object sender, EventArgs e)
        {
            mTB_CHT.Text = "";
            // The PT request refills all temperature protection fields for the group.
            mPluginController.RequestTab2PT();
        }

        private void mBtn_CHTR_Read_Click(object sender, EventArgs e)
        {
            mTB_CHTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_CHTD_Read_Click(object sender, EventArgs e)
        {
            mTB_CHT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        /// <summary>
        /// The same split applies to temperature: boxes in ConstructTemperatureWarnData are reread
        /// with RequestTab2PWT, and boxes in ConstructTemperatureNormalData with RequestTab2PT.
        /// </summary>
        private void mBtn_CLTW_Read_Click(object sender, EventArgs e)
        {
            mTB_CLTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_CLTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_CLTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_CLT_Read_Click(object sender, EventArgs e)
        {
            mTB_CLT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_CLTR_Read_Click(object sender, EventArgs e)
        {
            mTB_CLTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_CLTD_Read_Click(object sender, EventArgs e)
        {
            mTB_CLT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DHTW_Read_Click(object sender, EventArgs e)
        {
            mTB_DHTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_DHTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_DHTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_DHT_Read_Click(object sender, EventArgs e)
        {
            mTB_DHT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DHTR_Read_Click(object sender, EventArgs e)
        {
            mTB_DHTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DHTD_Read_Click(object sender, EventArgs e)
        {
            mTB_DHT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DLTW_Read_Click(object sender, EventArgs e)
        {
            mTB_DLTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_DLTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_DLTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_DLT_Read_Click(object sender, EventArgs e)
        {
            mTB_DLT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DLTR_Read_Click(object sender, EventArgs e)
        {
            mTB_DLTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_DLTD_Read_Click(object sender, EventArgs e)
        {
            mTB_DLT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_AHTW_Read_Click(object sender, EventArgs e)
        {
            mTB_AHTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_AHTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_AHTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_AHT_Read_Click(object sender, EventArgs e)
        {
            mTB_AHT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_AHTR_Read_Click(object sender, EventArgs e)
        {
            mTB_AHTR.Text= "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_AHTD_Read_Click(object sender, EventArgs e)
        {
            mTB_AHT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_ALTW_Read_Click(object sender, EventArgs e)
        {
            mTB_ALTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_ALTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_ALTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_ALT_Read_Click(object sender, EventArgs e)
        {
            mTB_ALT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_ALTR_Read_Click(object sender, EventArgs e)
        {
            mTB_ALTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_ALTD_Read_Click(object sender, EventArgs e)
        {
            mTB_ALT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_MHTW_Read_Click(object sender, EventArgs e)
        {
            mTB_MHTW.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_MHTWR_Read_Click(object sender, EventArgs e)
        {
            mTB_MHTWR.Text = "";
            mPluginController.RequestTab2PWT();
        }

        private void mBtn_MHT_Read_Click(object sender, EventArgs e)
        {
            mTB_MHT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_MHTR_Read_Click(object sender, EventArgs e)
        {
            mTB_MHTR.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_MHTD_Read_Click(object sender, EventArgs e)
        {
            mTB_MHT_D.Text = "";
            mPluginController.RequestTab2PT();
        }

        /// <summary>
        /// No read is issued for the BHT warning fields, and the BHT values are not part of
        /// ConstructTemperatureWarnData.
        /// </summary>
        private void mBtn_BHTW_Read_Click(object sender, EventArgs e)
        {
        }

        private void mBtn_BHTWR_Read_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The BHT, BHT_R and BHT_D boxes feed the temperature protection payload, so their reads
        /// go through RequestTab2PT like the other protection rows.
        /// </summary>
        private void mBtn_BHT_Read_Click(object sender, EventArgs e)
        {
            mTB_BHT.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_BHTR_Read_Click(object sender, EventArgs e)
        {
            mTB_BHT_R.Text = "";
            mPluginController.RequestTab2PT();
        }

        private void mBtn_BHTD_Read_Click(object sender, EventArgs e)
        {
            mTB_BHT_D.Text = "";
            mPluginController.RequestTab2PT();
        }


        /// <summary>
        /// Sends the recovery request directly. No confirmation dialog is shown here, and no
        /// textboxes are cleared, so the displayed values stay until a later read refreshes them.
        /// </summary>
        private void BtnRecovery_Click(object sender, EventArgs e)
        {
            mPluginController.RequestRecoveryFactory();
        }

        /// <summary>
        /// Relabels this form from the dictionary passed in. The dialogs above read from
        /// mPluginController._Translation instead of this parameter, so they follow whatever table
        /// the controller holds.
        /// </summary>
        internal void ChangeViewLanguage(Dictionary<string, string> translation)
        {
            this.runOnUiThread(() =>
            {
                // TraverseControls applies the translation to every control on the form. The
                // product-specific items below are refreshed afterwards so they are not
                // overwritten.
                CsvUtil.TraverseControls(translation, this, true);
                // The storage-energy-limit combo items are only retranslated for this one product
                // type, the only case where that section is populated.
                if(mPluginController.mHostForm.GetProductType() == BmsProductType.EFFI_82100_100_V2)
                {
                    UIThreadHelper.RefreshStorageEnergyLimit(CBStorageEnergyLimit, translation);
                }
                // Unlike the storage-energy-limit refresh, refreshInverterItem runs for every
                // product type, after TraverseControls has finished.
                refreshInverterItem();
            });
        }

        private void BtnFunctionSettingWrite_Click(object sender, EventArgs e)
        {
            // The function bitmask is built from _LastCfgFun, so bits not represented by the
            // checkboxes keep the value last read from the device.
            int func = _cfgFunc.Collection(_LastCfgFun);
            // The bitmask is sent under the cfgFun key as one integer, so all function flags are
            // written together. There is no per-checkbox write.
            this.mPluginController.SetFunc("cfgFun", func);
        }

        /// <summary>
        /// Unchecks the eleven function checkboxes. It must list every checkbox that the config
        /// reply can set, because one left out would keep its earlier state after a read.
        /// </summary>
        private void ClearFunctionFunc()
        {
            CbStaticSleep.Checked = false;
            CbBatteryFailure.Checked = false;
            CbChargeMatch.Checked = false;
            CbProtectSocLow.Checked = false;
            CbForbidFire.Checked = false;
            CbEqualization.Checked = false;
            CbLowPressureSleep.Checked = false;
            CbPowerUpCapacity.Checked = false;
            CbCurrentLimitModule.Checked = false;
            CbBuzzer.Checked = false;
            CbLed.Checked = false;
        }

        private void BtnFunctionSettingRead_Click(object sender, EventArgs e)
        {
            // The checkboxes are cleared first, so any flag the device does not report reads as
            // unchecked instead of keeping a stale state.
            ClearFunctionFunc();
            mPluginController.RequestPSysCfg();
        }

        /// <summary>
        /// Each Update method sets a single control inside runOnUiThread. Note that
        /// UpdateForbidChgSw drives CbChargeMatch, so the method name and the checkbox name differ.
        /// </summary>
        public void UpdateForbidChgSw(bool state)
        {
            this.runOnUiThread(() =>
            {
                CbChargeMatch.Checked = state;
            });
        }

        public void UpdateForbidFire(bool state)
        {
            this.runOnUiThread(() =>
            {
                CbForbidFire.Checked = state;
            });
        }

        public void UpdateStaticSleep(bool state)
        {
            this.runOnUiThread(() =>
            {
                CbStaticSleep.Checked = state;
            });
        }

        public void UpdateSocProtect(bool state)
        {
            this.runOnUiThread(() =>
            {
                CbProtectSocLow.Checked = state;
            });
        }

        /// <summary>
        /// Has the same effect as MessageBoxShow(string): the text is shown as given, with an
        /// information icon and translated notice and ok captions.
        /// </summary>
        public void ShowMessageBox(string msg)
        {
            this.runOnUiThread(() =>
            {
                CustomMessageBox.Show(msg, mPluginController._Translation["notice"], mPluginController._Translation["ok"], MessageBoxIcon.Information);
            });
        }

        private void BtnRecoveryFactory_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The value is shown as received, with no unit conversion or parsing, and is written back
        /// the same way by TbHighVoltageSleepWrite_Click.
        /// </summary>
        public void UpdateHighVoltageSleepTime(string second)
        {
            this.runOnUiThread(() =>
            {
                // A null from the controller is shown as an empty box instead of throwing.
                TbHighVoltageSleep.Text = second ?? "";
            });
        }

        private void TbHighVoltageSleepWrite_Click(object sender, EventArgs e)
        {
            // Text is sent unvalidated. Range and format checks, if any, happen in the controller
            // or on the device.
            string text = TbHighVoltageSleep.Text ?? "";
            mPluginController.WriteSysCfg("HVST", text);
        }

        /// <summary>
        /// Follows the same pattern as the high-voltage setter: null becomes an empty box, and the
        /// text is otherwise shown unchanged.
        /// </summary>
        public void UpdateLowVoltageSleepTime(string second)
        {
            this.runOnUiThread(() =>
            {
                TbLowVoltageSleep.Text = second ?? "";
            });
        }

        public void UpdateSingleSleepVoltage(string voltage)
        {
            this.runOnUiThread(() =>
            {
                single_sleep_voltage_input.Text = voltage ?? "";
            });
        }

        /// <summary>
        /// The cut-off voltage and cut-off current setters share this shape, and each fills the
        /// input box that its Write handler later reads back.
        /// </summary>
        public void UpdateCutOffVoltage(string voltage)
        {
            this.runOnUiThread(() =>
            {
                cut_off_voltage_input.Text = voltage ?? "";
            });
        }

        public void UpdateCutOffCurrent(string current)
        {
            this.runOnUiThread(() =>
            {
                cut_off_current_input.Text = current ?? "";
            });
        }

        /// <summary>
        /// Sends the low-voltage sleep time under the LVST key as raw text. This single-field write
        /// does not go through the batch path.
        /// </summary>
        private void TbLowVoltageSleepWrite_Click(object sender, EventArgs e)
        {
            string text = TbLowVoltageSleep.Text ?? "";
            mPluginController.WriteSysCfg("LVST", text);
        }

        /// <summary>
        /// Clears the box and then sends RequestPSysCfg, the same request used by the function and
        /// protect reads, so one click asks for the whole config reply.
        /// </summary>
        private void TbHighVoltageSleepRead_Click(object sender, EventArgs e)
        {
            TbHighVoltageSleep.Text = "";
            mPluginController.RequestPSysCfg();
        }

        private void TbLowVoltageSleepRead_Click(object sender, EventArgs e)
        {
            TbLowVoltageSleep.Text = "";
            mPluginController.RequestPSysCfg();
        }
        /// <summary>
        /// Like the other sleep reads, this clears only its own box before RequestPSysCfg.
        /// </summary>
        private void singleSleepVoltageRead_Click(object sender, EventArgs e)
        {
            single_sleep_voltage_input.Text = "";
            mPluginController.RequestPSysCfg();
        }

        /// <summary>
        /// Sends the text as typed under SSV. A blank box sends an empty string, because the ??
        /// only guards against null.
        /// </summary>
        private void singleSleepVoltageWrite_Click(object sender, EventArgs e)
        {
            string text = single_sleep_voltage_input.Text ?? "";
            mPluginController.WriteSysCfg("SSV", text);

        }

        /// <summary>
        /// Sends the cut-off voltage under the CUT_OFF_V key, unparsed and unscaled.
        /// </summary>
        private void cutOffVoltageWrite_Click(object sender, EventArgs e)
        {

            string text = cut_off_voltage_input.Text ?? "";
            mPluginController.WriteSysCfg("CUT_OFF_V", text);

        }

        /// <summary>
        /// Sends the cut-off current under CUT_OFF_C. The text is passed through exactly as the
        /// user typed it.
        /// </summary>
        private void cutOffCurrentWrite_Click(object sender, EventArgs e)
        {
            string text = cut_off_current_input.Text ?? "";
            mPluginController.WriteSysCfg("CUT_OFF_C", text);
        }

        /// <summary>
        /// COCD_R_T is in ConstructVoltageNormalData but not in constructTab1NormalData. Its read
        /// goes through RequestTab1PVol like the other protection fields.
        /// </summary>
        private void mBtn_Btn_COCD_R_T_Read_Click(object sender, EventArgs e)
        {
            mTb_COCD_R_T.Text = "";
            mPluginController.RequestTab1PVol();
        }

        private void mBtn_COCD_R_T_Write_Click(object sender, EventArgs e)
        {
            // The text is written as-is under the COCD_R_T key, unscaled, like the other
            // cell-level fields.
            string text = mTb_COCD_R_T.Text ?? "";
            mPluginController.WriteVOLData("COCD_R_T", text);
        }

        private void mBtn_DOCD_R_T_Read_Click(object sender, EventArgs e)
        {
            mTb_DOCD_R_T.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// Writes DOCD_R_T through WriteVOLData with the same key name that the batch payload uses.
        /// The text is not scaled.
        /// </summary>
        private void mBtn_DOCD_R_T_Write_Click(object sender, EventArgs e)
        {
            string text = mTb_DOCD_R_T.Text ?? "";
            mPluginController.WriteVOLData("DOCD_R_T", text);
        }



        /// <summary>
        /// The BOCD read clears only mTb_BOCD before the protection group request. Other boxes keep
        /// their text until the reply overwrites them.
        /// </summary>
        private void mBtn_BOCD_Read_Click(object sender, EventArgs e)
        {
            mTb_BOCD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// Writes BOCD as raw text under the key it also has in the batch payload.
        /// </summary>
        private void mBtn_BOCD_Write_Click(object sender, EventArgs e)
        {
            string text = mTb_BOCD.Text ?? "";
            mPluginController.WriteVOLData("BOCD", text);
        }

        private void mBtn_BOCDD_Read_Click(object sender, EventArgs e)
        {
            mTb_BOCDD.Text = "";
            mPluginController.RequestTab1PVol();
        }

        /// <summary>
        /// Sends BOCDD unscaled under BOCDD, the same key name used in ConstructVoltageNormalData.
        /// </summary>
        private void mBtn_BOCDD_Write_Click(object sender, EventArgs e)
        {
            string text = mTb_BOCDD.Text ?? "";
            mPluginController.WriteVOLData("BOCDD", text);
        }

        /// <summary>
        /// SOCL_W and SOCL_W_R feed the warning payload, so both reads use RequestTab1PWVol.
        /// </summary>
        private void mBtn_SOCL_W_Read_Click(object sender, EventArgs e)
        {
            mTb_SOCL_W.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void mBtn_SOCL_W_R_Read_Click(object sender, EventArgs e)
        {
            mTb_SOCL_W_R.Text = "";
            mPluginController.RequestTab1PWVol();
        }

        private void BtnProtectSettingRead_Click(object sender, EventArgs e)
        {
            // The protect checkboxes are cleared before the config read, so only flags set in the
            // reply end up checked.
            ClearProtectFunc();
            mPluginController.RequestPSysCfg();
        }

        /// <summary>
        /// Unchecks the fourteen protect checkboxes. Like ClearFunctionFunc, it must cover every
        /// flag the config reply can set, or a stale check survives the read.
        /// </summary>
        private void ClearProtectFunc()
        {
            CbProtectTotalVoltageHigh.Checked = false;
            CbProtectTotalVoltageLow.Checked = false;
            CbProtectSingleHighVoltage.Checked = false;
            CbProtectSingleLowVoltage.Checked = false;
            CbProtectChargingOverCurrent.Checked = false;
            CbProtectDischargeLevel1Overcurrent.Checked = false;
            CbProtectCellChargelTemp.Checked = false;
            CbProtectCellDischargelTemp.Checked = false;
            CbProtectEnvHighTemp.Checked = false;
            CbProtectEnvLowTemp.Checked = false;
            CbProtectChargeCellLowTemp.Checked = false;
            CbProtectDischargeCellLowTemp.Checked = false;
            CbProtectMosTemp.Checked = false;
            CbProtectBigVoltageDiff.Checked = false;
        }
    }
}
