/*
 * Shows system-configuration values from the plugin controller and sends the user's edits back to
 * it. Update and Show methods receive values, switch to the UI thread where they touch controls,
 * and fill text boxes, combo boxes or bit-mapped check-box groups. Button handlers come in pairs:
 * Write passes a field key and the box text to a controller write call, and Read clears the box
 * and asks the controller for the values again. For the bit words, the last word parsed is kept in
 * a field, and the matching write handler passes it to Collection together with the check boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using CommonTools.COMMON;
using EvdaRex.Bean;
using EvdaRex.Utils;

namespace EvdaRex
{
    public partial class BrivadorParamSettingForm : Form, IProductTypeForm
    {
        // 产品类型决定限流的显示: 换电项目用限流模块勾选框, 储能项目用储能限流下拉框
        public void UpdateProductType(int productType)
        {
            // Callers may be off the UI thread, and WinForms controls may only be touched from the
            // thread that created them.
            this.runOnUiThread(() =>
            {
                // Any value other than ProductType.StorageBattery is treated as the non-storage
                // case and shows the check box.
                bool isStorage = productType == ProductType.StorageBattery;
                CbCurrentLimitModule.Visible = !isStorage;
                // The parent container is toggled, so the storage combo box hides together with
                // everything else in that container.
                CBStorageEnergyLimit.Parent.Visible = isStorage;
            });
        }

        // 加热开启温度, 加热停止温度
        public void ShowOtherT(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // data needs at least two entries in this order; a shorter array throws
                // IndexOutOfRangeException inside the UI callback.
                ShowTextBox(mTb_HST, data[0]);
                ShowTextBox(mTb_HPT, data[1]);
            });
        }

        // 加热膜电压
        public void ShowOtherVoltage(string[] data)
        {
            this.runOnUiThread(() =>
            {
                // Only the first entry is used; extra entries are ignored and an empty array
                // throws.
                ShowTextBox(mTb_HSV, data[0]);
            });
        }

        public void UpdatePassiveLimit(string value)
        {
            this.runOnUiThread(() =>
            {
                // A null value shows as an empty box.
                TbPassiveLimit.Text = value ?? "";
            });
        }

        // 功能字, 保护字, 告警字: 按位显示到勾选框, 并记下原值以便写入时保留未显示的位
        public void UpdateCfgFun(string value)
        {
            // Text that does not parse as an integer is ignored, leaving the check boxes and the
            // remembered word unchanged. There is no UI-thread switch here; Analyze runs on the
            // caller's thread.
            if (int.TryParse(value, out int cfgValue))
            {
                _cfgFunc.Analyze(cfgValue);
                // Set only after a successful parse, so the write handler merges into the most
                // recent valid word.
                _LastCfgFun = cfgValue;
            }
        }

        public void UpdateFaultFun(string value)
        {
            if (int.TryParse(value, out int protectValue))
            {
                // Same parse-then-remember rule, for the protection word that
                // BtnProtectSettingWrite_Click passes to Collection.
                _protectFunc.Analyze(protectValue);
                _LastProtectFun = protectValue;
            }
        }

        public void UpdateWarnFun(string value)
        {
            if (int.TryParse(value, out int warnValue))
            {
                _warnFunc.Analyze(warnValue);
                _LastWarnFun = warnValue;
            }
        }

        public void updateInverterCan(string id)
        {
            this.runOnUiThread(() => SelectInverterItem(CB_Inverter_Can, id));
        }

        public void updateInverter485(string id)
        {
            this.runOnUiThread(() => SelectInverterItem(CB_Inverter_485, id));
        }

        /// <summary>
        /// Compares IDs with string equality and keeps scanning after a match, so with duplicate
        /// IDs the last one wins. If nothing matches, the current selection stays. Every item must
        /// be an InverterItem, or the foreach cast throws.
        /// </summary>
        private void SelectInverterItem(ComboBox comboBox, string id)
        {
            foreach (InverterItem item in comboBox.Items)
            {
                if (item.ID == id)
                {
                    comboBox.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Unticks every warning box, so after a read only bits set in the newly received word end
        /// up ticked.
        /// </summary>
        private void ClearWarnFunc()
        {
            CbWarnTotalVoltageHigh.Checked = false;
            CbWarnTotalVoltageLow.Checked = false;
            CbWarnSingleHighVoltage.Checked = false;
            CbWarnSingleLowVoltage.Checked = false;
            CbWarnChargingOverCurrent.Checked = false;
            CbWarnDischargeLevel1Overcurrent.Checked = false;
            CbWarnCellChargelTemp.Checked = false;
            CbWarnCellDischargelTemp.Checked = false;
            CbWarnEnvHighTemp.Checked = false;
            CbWarnEnvLowTemp.Checked = false;
            CbWarnChargeCellLowTemp.Checked = false;
            CbWarnDischargeCellLowTemp.Checked = false;
            CbWarnMosTemp.Checked = false;
            CbWarnBigVoltageDiff.Checked = false;
            CbWarnBSocLow.Checked = false;
        }

        // SOC 阈值, 导出到 [P_SOC]
        public Dictionary<string, string> ConstructSocData()
        {
            // Values are the raw box texts with no checks, so an empty string is exported if a
            // Read cleared a box and no value has come back yet. The keys are the same ones the
            // SOC write buttons send.
            return new Dictionary<string, string>
            {
                { "P_SOC_CUT_OFF", discharge_cut_off_soc_input_field.Text },
                { "P_SOC_DIS_REC", discharge_recovery_soc_input_field.Text },
                { "P_SOC_C_B", charge_boost_soc_input_field.Text },
                { "P_SOC_C_REC", charge_recovery_soc_input_field.Text }
            };
        }

        // 逆变器协议列表: 第一次从 inverter_item.ini 读取, 显示名称按当前语言翻译
        private void refreshInverterItem()
        {
            // Both dictionaries are filled together, so checking one is enough; after the first
            // call the ini file is not read again.
            if (_Inverter485ItemsDict == null)
            {
                // The constant is appended directly to StartupPath, so it has to begin with its
                // own path separator.
                IniFile iniFile = new IniFile(Application.StartupPath + INVERTER_ITEM_FILE_NAME);
                _Inverter485ItemsDict = ReadInverterItems(iniFile, INVERTER_485_SECTION_KEY);
                _InverterCanItemsDict = ReadInverterItems(iniFile, INVERTER_CAN_SECTION_KEY);
            }
            // The combo boxes are rebuilt with the current translation on every call, so calling
            // this again after a language change updates the names without rereading the file.
            UIThreadHelper.RefreshComboBox(CB_Inverter_485, _Inverter485ItemsDict, mPluginController._Translation);
            UIThreadHelper.RefreshComboBox(CB_Inverter_Can, _InverterCanItemsDict, mPluginController._Translation);
        }

        private Dictionary<string, string> ReadInverterItems(IniFile iniFile, string section)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            foreach (string key in iniFile.ReadKeys(section))
            {
                // Uses the indexer rather than Add, so a repeated key overwrites the earlier value
                // instead of throwing.
                items[key] = iniFile.IniReadValue(section, key);
            }
            return items;
        }

        #region 没有处理方法的按钮
        /// <summary>
        /// Write handlers send a fixed key plus the box text unchanged; the key decides which value
        /// the controller writes.
        /// </summary>
        private void mBtn_COCD_W_R_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLWarnData("COCD_W_R", mTb_COCD_W_R.Text);
        private void mBtn_DOCD_W_R_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLWarnData("DOCD_W_R", mTb_DOCD_W_R.Text);
        private void mBtn_SOCL_W_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLWarnData("SOCL_W", mTb_SOCL_W.Text);
        private void mBtn_SOCL_W_R_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLWarnData("SOCL_W_R", mTb_SOCL_W_R.Text);
        /// <summary>
        /// Read handlers clear the box before requesting, so an empty box means nothing has come
        /// back yet. Many boxes share one request method, so reading one box also re-requests its
        /// neighbours.
        /// </summary>
        private void mTb_DCVW_Read_Click(object sender, EventArgs e) { mTb_DCVW.Text = ""; mPluginController.RequestTab1PWVol(); }
        private void mTb_DCVWR_Read_Click(object sender, EventArgs e) { mTb_DCVWR.Text = ""; mPluginController.RequestTab1PWVol(); }

        private void mTb_CHV_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("CHV", mTb_CHV.Text);
        private void mTb_CHV_Read_Click(object sender, EventArgs e) { mTb_CHV.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mTb_CLV_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("CLV", mTb_CLV.Text);
        private void mTb_CLV_Read_Click(object sender, EventArgs e) { mTb_CLV.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_HSV_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("HSV", mTb_HSV.Text);
        private void mBtn_HSV_Read_Click(object sender, EventArgs e) { mTb_HSV.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_BSCD_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("BSCD", mTb_BSCD.Text);
        private void mBtn_BSCD_Read_Click(object sender, EventArgs e) { mTb_BSCD.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_BSCDD_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("BSCDD", mTb_BSCDD.Text);
        private void mBtn_BSCDD_Read_Click(object sender, EventArgs e) { mTb_BSCDD.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_SCD_R_D_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("SCD_R_D", mTb_SCD_R_D.Text);
        private void mBtn_SCD_R_D_Read_Click(object sender, EventArgs e) { mTb_SCD_R_D.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_SCD_R_T_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("SCD_R_T", mTb_SCD_R_T.Text);
        private void mBtn_SCD_R_T_Read_Click(object sender, EventArgs e) { mTb_SCD_R_T.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_COCD2_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("COCD2", mTb_COCD2.Text);
        private void mBtn_COCD2_Read_Click(object sender, EventArgs e) { mTb_COCD2.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_COCD2_D_Write_Click(object sender, EventArgs e) => mPluginController.WriteVOLData("COCD2_D", mTb_COCD2_D.Text);
        private void mBtn_COCD2_D_Read_Click(object sender, EventArgs e) { mTb_COCD2_D.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_DCV_Read_Click(object sender, EventArgs e) { mTb_DCV.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_DCVR_Read_Click(object sender, EventArgs e) { mTb_DCVR.Text = ""; mPluginController.RequestTab1PVol(); }
        private void mBtn_DCVD_Read_Click(object sender, EventArgs e) { mTb_DCVD.Text = ""; mPluginController.RequestTab1PVol(); }

        private void mBtn_HST_Write_Click(object sender, EventArgs e) => mPluginController.WriteTData("HST", mTb_HST.Text);
        private void mBtn_HST_Read_Click(object sender, EventArgs e) { mTb_HST.Text = ""; mPluginController.RequestTab2PT(); }
        private void mBtn_HPT_Write_Click(object sender, EventArgs e) => mPluginController.WriteTData("HPT", mTb_HPT.Text);
        private void mBtn_HPT_Read_Click(object sender, EventArgs e) { mTb_HPT.Text = ""; mPluginController.RequestTab2PT(); }

        private void discharge_cut_off_soc_btn_write_Click(object sender, EventArgs e) => mPluginController.WriteSocData("P_SOC_CUT_OFF", discharge_cut_off_soc_input_field.Text);
        private void discharge_cut_off_soc_btn_read_Click(object sender, EventArgs e) { discharge_cut_off_soc_input_field.Text = ""; mPluginController.RequestTab1SOC(); }
        private void discharge_recovery_soc_btn_write_Click(object sender, EventArgs e) => mPluginController.WriteSocData("P_SOC_DIS_REC", discharge_recovery_soc_input_field.Text);
        private void discharge_recovery_soc_btn_read_Click(object sender, EventArgs e) { discharge_recovery_soc_input_field.Text = ""; mPluginController.RequestTab1SOC(); }
        private void charge_boost_soc_btn_write_Click(object sender, EventArgs e) => mPluginController.WriteSocData("P_SOC_C_B", charge_boost_soc_input_field.Text);
        private void charge_boost_soc_btn_read_Click(object sender, EventArgs e) { charge_boost_soc_input_field.Text = ""; mPluginController.RequestTab1SOC(); }
        private void charge_recovery_soc_btn_write_Click(object sender, EventArgs e) => mPluginController.WriteSocData("P_SOC_C_REC", charge_recovery_soc_input_field.Text);
        private void charge_recovery_soc_btn_read_Click(object sender, EventArgs e) { charge_recovery_soc_input_field.Text = ""; mPluginController.RequestTab1SOC(); }

        /// <summary>
        /// Collection receives the last warning word read, so do a read first if bits without a
        /// check box should keep the device's values.
        /// </summary>
        private void BtnWarnSettingWrite_Click(object sender, EventArgs e) => mPluginController.SetFunc("warnFun", _warnFunc.Collection(_LastWarnFun));
        /// <summary>
        /// Clears the boxes before asking again, so stale ticks are gone before UpdateWarnFun runs.
        /// </summary>
        private void BtnWarnSettingRead_Click(object sender, EventArgs e) { ClearWarnFunc(); mPluginController.RequestPSysCfg(); }
        private void BtnProtectSettingWrite_Click(object sender, EventArgs e) => mPluginController.SetFunc("fltFun", _protectFunc.Collection(_LastProtectFun));
        private void TbPassiveLimitWrite_Click(object sender, EventArgs e) => mPluginController.WriteSysCfg("passiveLimit", TbPassiveLimit.Text);
        private void TbPassiveLimitRead_Click(object sender, EventArgs e) { TbPassiveLimit.Text = ""; mPluginController.RequestPSysCfg(); }

        private void brand_name_write_btn_Click(object sender, EventArgs e)
        {
            // An invalid name is never sent; MessageBoxShow(false) is shown instead.
            if (CommonUtil.IsValidName(brand_name_input.Text))
            {
                mPluginController.WriteSysCfg("BMS_M_BN", brand_name_input.Text);
            }
            else
            {
                MessageBoxShow(false);
            }
        }

        private void BtnInverterWrite_Click(object sender, EventArgs e)
        {
            // Both combo boxes need an InverterItem selected; if either has none, the click does
            // nothing and shows no message.
            if (CB_Inverter_485.SelectedItem is InverterItem item485 && CB_Inverter_Can.SelectedItem is InverterItem itemCan)
            {
                mPluginController.setInverterState(item485.ID, itemCan.ID);
            }
        }

        /// <summary>
        /// Uses the same RequestPSysCfg call as the warning and passive-limit reads.
        /// </summary>
        private void BtnInverterRead_Click(object sender, EventArgs e) => mPluginController.RequestPSysCfg();
        #endregion
    }
}
