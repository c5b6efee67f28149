/*
 * Turns the form's logged-in state into visible write controls, clears the on-screen parameter
 * fields, and passes typed values to mPluginController. Read clicks first fetch the newest data on
 * a worker thread, then on later clicks blank the current tab's boxes and ask the controller for
 * that tab's values. Each write button sends one key and its box's text through one of four write
 * calls: a voltage/general or temperature call, each in a plain and a warning form. The construct
 * methods build the same keys into dictionaries for batch sending, without sending them. The POV
 * and PUV values are scaled by 100 in both the single-write handlers and the batch builder.
 */
using BMS_PC_Display.Core;
using EvdaRex.Bean;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
 
namespace EvdaRex
 
 
 
{
    public partial class BrivadorParamSettingForm : Form,IProductTypeForm
    {

        #region 认证
        /// <summary>
        /// 设备认证
        /// </summary>
        /// <param name="isLogin">已登录true 未登录false</param>
        public void InitViewByAccountType(bool isLogin)
        {
            //写按钮
            //写按钮TAB1
            this.mBtn_COVW_Write.Visible = isLogin;
            // Most write buttons take the flag directly, so false hides them and true shows them
            // again. Buttons whose key ends in _W (the W and WR columns) go through the warning
            // write calls, and the others go through the plain write calls. The group order here
            // matches the Tab1 text-box groups cleared in ClearTab1AllTextBox.
            this.mBtn_COVWR_Write.Visible = isLogin;
            this.mBtn_COV_Write.Visible = isLogin;
            this.mBtn_COVR_Write.Visible = isLogin;
            this.mBtn_COVD_Write.Visible = isLogin;

            this.mBtn_CUVW_Write.Visible = isLogin;
            this.mBtn_CUVWR_Write.Visible = isLogin;
            this.mBtn_CUV_Write.Visible = isLogin;
            this.mBtn_CUVR_Write.Visible = isLogin;
            this.mBtn_CUVD_Write.Visible = isLogin;

            this.mBtn_POVW_Write.Visible = isLogin;
            this.mBtn_POVWR_Write.Visible = isLogin;
            this.mBtn_POV_Write.Visible = isLogin;
            this.mBtn_POVR_Write.Visible = isLogin;
            this.mBtn_POVD_Write.Visible = isLogin;

            this.mBtn_PUVW_Write.Visible = isLogin;
            this.mBtn_PUVWR_Write.Visible = isLogin;
            this.mBtn_PUV_Write.Visible = isLogin;
            this.mBtn_PUVR_Write.Visible = isLogin;
            this.mBtn_PUVD_Write.Visible = isLogin;

            this.mBtn_DCVD_Write.Visible = isLogin;

            // This block mixes the BS/BSV and current-delay buttons with the temperature buttons
            // whose handlers call WriteTData or WriteTWarnData. Their text boxes are cleared by
            // two methods: ClearTab1AllTextBox covers the charge/discharge temperatures and
            // ClearTab2AllTextBox covers the ambient, MOS and BHT ones.
            this.mBtn_BS_Write.Visible = isLogin;
            this.mBtn_BSV_Write.Visible = isLogin;
            this.mBtn_COCD_Write.Visible = isLogin;
            this.mBtn_COCDW_Write.Visible = isLogin;
            this.mBtn_COCDD_Write.Visible = isLogin;
            this.mBtn_DOCD_Write.Visible = isLogin;
            this.mBtn_DOCDW_Write.Visible = isLogin;
            this.mBtn_COCD_R_T_Write.Visible = isLogin;
            this.mBtn_COCD_W_R_Write.Visible = isLogin;
            this.mBtn_COCD2_Write.Visible = isLogin;
            this.mBtn_COCD2_D_Write.Visible = isLogin;
            this.mBtn_CLTD_Write.Visible = isLogin;
            this.mBtn_DLTD_Write.Visible = isLogin;
            this.mBtn_CHTD_Write.Visible = isLogin;
            this.mBtn_DHTD_Write.Visible = isLogin;
            this.mBtn_DOCD_W_R_Write.Visible = isLogin;
            this.mBtn_DOCDD_Write.Visible = isLogin;
            this.mBtn_DOCD_R_T_Write.Visible = isLogin;
            this.mBtn_BOCD_Write.Visible = isLogin;
            this.mBtn_BOCDD_Write.Visible = isLogin;
            this.mBtn_CHTW_Write.Visible = isLogin;
            this.mBtn_CHTWR_Write.Visible = isLogin;
            this.mBtn_CHT_Write.Visible = isLogin;
            this.mBtn_CHTR_Write.Visible = isLogin;
            this.mBtn_CLTW_Write.Visible = isLogin;
            this.mBtn_CLTWR_Write.Visible = isLogin;
            this.mBtn_CLT_Write.Visible = isLogin;
            this.mBtn_CLTR_Write.Visible = isLogin;
            this.mBtn_DHTW_Write.Visible = isLogin;
            this.mBtn_DHTWR_Write.Visible = isLogin;
            this.mBtn_DHT_Write.Visible = isLogin;
            this.mBtn_DHTR_Write.Visible = isLogin;
            this.mBtn_DLTW_Write.Visible = isLogin;
            this.mBtn_DLTWR_Write.Visible = isLogin;
            this.mBtn_DLT_Write.Visible = isLogin;
            this.mBtn_DLTR_Write.Visible = isLogin;
            this.mBtn_AHTW_Write.Visible = isLogin;
            this.mBtn_AHTWR_Write.Visible = isLogin;
            this.mBtn_AHT_Write.Visible = isLogin;
            this.mBtn_AHTR_Write.Visible = isLogin;
            this.mBtn_ALTW_Write.Visible = isLogin;
            this.mBtn_ALTWR_Write.Visible = isLogin;
            this.mBtn_ALT_Write.Visible = isLogin;
            this.mBtn_ALTR_Write.Visible = isLogin;
            this.mBtn_MHTW_Write.Visible = isLogin;
            this.mBtn_MHTWR_Write.Visible = isLogin;
            this.mBtn_MHT_Write.Visible = isLogin;
            this.mBtn_MHTR_Write.Visible = isLogin;
            this.mBtn_BHT_Write.Visible = IsLogin;
            this.mBtn_BHTR_Write.Visible = isLogin;

            this.mBtn_BSCD_Write.Visible = isLogin;
            this.mBtn_BSCDD_Write.Visible = isLogin;
            this.mBtn_SCD_R_D_Write.Visible = isLogin;
            this.mBtn_SCD_R_T_Write.Visible = isLogin;

            // This includes mBtn_Write_Batch, so batch writing is hidden together with the single
            // writes when the flag is false.
            this.mBtn_BP_Write.Visible = isLogin;
            this.mBtn_BPV_Write.Visible = isLogin;
            this.mTb_CHV_Write.Visible = isLogin;
            this.mBtn_AHTD_Write.Visible = isLogin;
            this.mBtn_ALTD_Write.Visible = isLogin;
            this.mBtn_MHTD_Write.Visible = isLogin;
            this.mBtn_BHTD_Write.Visible = isLogin;
            this.mBtn_Write_Batch.Visible = isLogin;

            this.mTb_CLV_Write.Visible = isLogin;
            this.mBtn_DCVW_Write.Visible = isLogin;
            this.mBtn_DCVWR_Write.Visible = isLogin;
            this.mBtn_DCV_Write.Visible = isLogin;
            this.mBtn_DCVR_Write.Visible = isLogin;
            this.mBtn_DCVD_Write.Visible = isLogin;
            // Tab2:
            this.mBtn_HST_Write.Visible = isLogin && heatFilmVisible;
            // The heating-film buttons, this one and its HST/HSV neighbours, need both the login
            // flag and heatFilmVisible. A logged-in user still can't see them unless
            // heatFilmVisible is also true.
            this.mBtn_HPT_Write.Visible = isLogin && heatFilmVisible;
            this.mBtn_HSV_Write.Visible = isLogin && heatFilmVisible;
            // The SOCL write buttons follow the login flag alone; their boxes are cleared with the
            // rest of Tab2.
            this.mBtn_SOCL_W_Write.Visible = isLogin;
            this.mBtn_SOCL_W_R_Write.Visible = isLogin;

            // Tab3 :
            this.TbHighVoltageSleepWrite.Visible = isLogin;
            // These Tab3 buttons write values that ConstructSysCfg also collects: the sleep times,
            // the sleep, cut-off and passive-limit values, and the brand name.
            this.TbLowVoltageSleepWrite.Visible = isLogin;
            this.single_sleep_voltage_write_btn.Visible = isLogin;
            this.cut_off_voltage_write_btn.Visible = isLogin;
            this.cut_off_current_write_btn.Visible = isLogin;
            this.TbPassiveLimitWrite.Visible = isLogin;
            this.brand_name_write_btn.Visible = isLogin;

            // These four buttons cover the function, protection, warning and inverter settings.
            // Their matching values appear in ConstructSysCfg as cfgFun, fltFun, warnFun and the
            // can/485 entries.
            this.BtnFunctionSettingWrite.Visible = isLogin;
            this.BtnProtectSettingWrite.Visible = isLogin;
            this.BtnWarnSettingWrite.Visible = isLogin;
            this.BtnInverterWrite.Visible = isLogin;


            // The four SOC write buttons are on Tab3, but ClearTab2AllTextBox clears their input
            // fields, not ClearTab3AllTextBox.
            this.discharge_cut_off_soc_btn_write.Visible =isLogin;
            this.discharge_recovery_soc_btn_write.Visible = isLogin;
            this.charge_boost_soc_btn_write.Visible = isLogin;
            this.charge_recovery_soc_btn_write.Visible= isLogin;
    }
        #endregion
        #region Action

        private void TbPassword_TextChanged(object sender, EventArgs e)
        {
            // Once logged in, typing does nothing more. This early return also absorbs the
            // TextChanged event raised when the box is cleared below.
            if (IsLogin)
            {
                return;
            }
            // Leading and trailing spaces are trimmed before comparing. Text that matches neither
            // constant leaves the box as typed, with no message, and the check runs again on the
            // next keystroke.
            string p = TbPassword.Text.Trim();
            if (USER_PASSWORD.Equals(p))
            {
                IsLogin = true;
                this.InitViewByAccountType(IsLogin);
                // Setting Text here raises TextChanged again, but IsLogin is already true, so the
                // re-entered call returns at the top.
                TbPassword.Text = "";
                return;
            }
            else if (RECOVERY_PASSWORD.Equals(p))
            {
                IsLogin = true;
                this.InitViewByAccountType(IsLogin);
                // The recovery password also shows BtnSetFactory. InitViewByAccountType never
                // touches that button, so a later call with false does not hide it.
                BtnSetFactory.Visible = true;
                TbPassword.Text = "";
                return;
            }
        }

        private void ClearTab3AllTextBox()
        {
            // The Read handler calls this for tab index 2, together with
            // ClearOtherFunctionDisplay, right before requesting the Tab3 values. brand_name_input
            // and the inverter combo boxes are left as they are.
            TbHighVoltageSleep.Text = "";
            TbLowVoltageSleep.Text = "";
            single_sleep_voltage_input.Text = "";
            cut_off_voltage_input.Text = "";
            cut_off_current_input.Text = "";

            // These three calls reset the function, protection and warning setting displays that
            // ConstructSysCfg reads through _cfgFunc, _protectFunc and _warnFunc.
            this.ClearFunctionFunc();
            this.ClearProtectFunc();
            this.ClearWarnFunc();

        }



        private void ClearTab2AllTextBox()
        {
            // The Read handler calls this for tab index 1. It covers the BS/BP values, the
            // ambient, MOS and BHT temperatures, the heating film, SOCL, CHV/CLV and DCV groups,
            // and also the Tab3 SOC fields below.
            mTb_BS.Text = "";
            mTb_BP.Text = "";
            mTb_BSV.Text = "";
            mTb_BPV.Text = "";


            mTB_AHTW.Text = "";
            mTB_AHTWR.Text = "";
            mTB_AHT.Text = "";
            mTB_AHTR.Text = "";
            mTB_AHT_D.Text = "";

            mTB_ALTW.Text = "";
            mTB_ALTWR.Text = "";
            mTB_ALT.Text = "";
            mTB_ALTR.Text = "";
            mTB_ALT_D.Text = "";


            mTB_MHTW.Text = "";
            mTB_MHTWR.Text = "";
            mTB_MHT.Text = "";
            mTB_MHTR.Text = "";
            mTB_MHT_D.Text = "";

            mTB_BHT.Text = "";
            mTB_BHT_R.Text = "";
            mTB_BHT_D.Text = "";

            mTb_HST.Text = "";
            mTb_HPT.Text = "";
            mTb_HSV.Text = "";

            mTb_SOCL_W.Text = "";
            mTb_SOCL_W_R.Text = "";

            mTb_CHV.Text = "";
            mTb_CLV.Text = "";


            mTb_DCVW.Text = "";
            mTb_DCVWR.Text = "";
            mTb_DCV.Text = "";
            mTb_DCVR.Text = "";
            mTb_DCVD.Text = "";

            //Tab3：
            discharge_cut_off_soc_input_field.Text = "";
            // These SOC inputs belong to Tab3, yet they are blanked only when Tab2 is read.
            discharge_recovery_soc_input_field.Text="";
            charge_boost_soc_input_field.Text="";
            charge_recovery_soc_input_field.Text="";

        }


        private void ClearTab1AllTextBox()
        {
            // The Read handler calls this for tab index 0. It clears the cell and pack voltage
            // groups, the current and short-circuit delays, and the charge/discharge temperature
            // groups.
            mTb_COVW.Text = "";
            mTb_COVWR.Text = "";
            mTb_COV.Text = "";
            mTb_COVR.Text = "";
            mTb_COVD.Text = "";

            mTb_CUVW.Text = "";
            mTb_CUVWR.Text = "";
            mTb_CUV.Text = "";
            mTb_CUVR.Text = "";
            mTb_CUVD.Text = "";


            mTb_POVW.Text = "";
            mTb_POVWR.Text = "";
            mTb_POV.Text = "";
            mTb_POVR.Text = "";
            mTb_POVD.Text = "";


            mTb_PUVW.Text = "";
            mTb_PUVWR.Text = "";
            mTb_PUV.Text = "";
            mTb_PUVR.Text = "";
            mTb_PUVD.Text = "";


            // The over-current and short-circuit boxes are cleared here with Tab1. Their write
            // buttons send COCD_W and DOCD_W through the warning call and the rest through
            // WriteVOLData.
            mTb_COCD.Text = "";
            mTb_COCDW.Text = "";
            mTb_COCDD.Text = "";
            mTb_COCD_R_T.Text = "";
            mTb_COCD_W_R.Text = "";
            mTb_COCD2.Text = "";
            mTb_COCD2_D.Text = "";

            mTb_DOCDW.Text = "";
            mTb_DOCD_W_R.Text = "";
            mTb_DOCD.Text = "";
            mTb_DOCDD.Text = "";
            mTb_DOCD_R_T.Text = "";
            mTb_BOCD.Text = "";
            mTb_BOCDD.Text = "";
            mTb_BSCD.Text = "";
            mTb_SCD_R_T.Text = "";
            mTb_BSCDD.Text = "";
            mTb_SCD_R_D.Text = "";

            mTB_CHTW.Text = "";
            mTB_CHTWR.Text = "";
            mTB_CHT.Text = "";
            mTB_CHTR.Text = "";
            mTB_CHT_D.Text = "";

            mTB_CLTW.Text = "";
            mTB_CLTWR.Text = "";
            mTB_CLT.Text = "";
            mTB_CLTR.Text = "";
            mTB_CLT_D.Text = "";

            mTB_DHTW.Text = "";
            mTB_DHTWR.Text = "";
            mTB_DHT.Text = "";
            mTB_DHTR.Text = "";
            mTB_DHT_D.Text = "";

            mTB_DLTW.Text = "";
            mTB_DLTWR.Text = "";
            mTB_DLT.Text = "";
            mTB_DLTR.Text = "";
            mTB_DLT_D.Text = "";

        }

        private void ClearOtherFunctionDisplay()
        {
            //Tab3：
            CbTripUnit.Checked = false;
            // This resets the Tab3 check boxes and the passive limit box. Only the Read handler
            // for tab index 2 calls it.
            CbHeat.Checked = false;
            TbPassiveLimit.Text = "";
        }


        private async void mBtn_Read_Click(object sender, EventArgs e)
        {
            // The tab index is taken when the click arrives, so switching tabs while the first
            // fetch is awaited does not change which branch runs.
            int selIndex = this.TabControl.SelectedIndex;
            // OperationCnt works as a two-state switch. At 0 the first click only fetches the
            // newest data and clears nothing. At 1, each later click clears and re-requests by
            // tab.
            if (OperationCnt == 0)
            {
                await GetDataAsync();
                // The counter is set only after the await completes. A second click that arrives
                // while the first fetch is still running still sees 0 and starts another fetch.
                OperationCnt = 1;

            }
            else if (OperationCnt == 1)
            {
                switch (selIndex)
                {
                    case 0:
                        // Tabs 0 and 1 both request the Tab1 and the Tab2 values, but each clears
                        // only its own boxes. For example, reading on tab 0 leaves the old Tab2
                        // text on screen until the reply arrives.
                        ClearTab1AllTextBox();
                        mPluginController.GetRequestTab1Value();
                        mPluginController.GetRequestTab2Value();
                        break;
                    case 1:
                        ClearTab2AllTextBox();
                        mPluginController.GetRequestTab1Value();
                        mPluginController.GetRequestTab2Value();
                        break;
                    case 2:
                        // Tab 2 clears both the Tab3 text boxes and the check-box display, then
                        // requests only the Tab3 values. Any other index does nothing.
                        ClearTab3AllTextBox();
                        ClearOtherFunctionDisplay();
                        mPluginController.GetRequestTab3Value();
                        break;
                    default:
                        break;
                }
            }
        }
        private async Task GetDataAsync()
        {
            // GetNewestData runs on a thread-pool thread so the UI thread is not blocked. The
            // await resumes on the UI thread, so the following OperationCnt assignment happens
            // there.
            await Task.Run(() =>
            {
                mPluginController.GetNewestData();
            });
        }

        private void mBtn_COVW_Write_Click(object sender, EventArgs e)
        {
            // The box text is passed unchanged, with no parsing or trimming here. Empty or
            // non-numeric text reaches the controller as typed.
            this.mPluginController.WriteVOLWarnData("COV_W", this.mTb_COVW.Text);
        }

        private void mBtn_COVWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("COVR_W", this.mTb_COVWR.Text);
        }

        private void mBtn_COV_Write_Click(object sender, EventArgs e)
        {
            // Protection values go through WriteVOLData and warning values through
            // WriteVOLWarnData. The key strings must match those built in constructTab1WarnData
            // for the batch and single paths to agree.
            this.mPluginController.WriteVOLData("COV",this.mTb_COV.Text);
        }

        private void mBtn_COVR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("COVR", this.mTb_COVR.Text);
        }

        private void mBtn_COVD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("COVD", this.mTb_COVD.Text);
        }

        private void mBtn_CUVW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("CUV_W", this.mTb_CUVW.Text);
        }

        private void mBtn_CUVWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("CUVR_W", this.mTb_CUVWR.Text);
        }

        private void mBtn_CUV_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("CUV", this.mTb_CUV.Text);
        }

        private void mBtn_CUVR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("CUVR", this.mTb_CUVR.Text);
        }

        private void mBtn_CUVD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("CUVD", this.mTb_CUVD.Text);
        }

        private void mBtn_POVW_Write_Click(object sender, EventArgs e)
        {
            // The POV and PUV values are parsed as double in the current culture and multiplied by
            // 100 before sending. For example, "3.5" becomes 350 and is sent as "350".
            string text = this.mTb_POVW.Text;
            double r = 0;
            // If parsing fails, r ends up as 0, so empty or invalid text is sent as "0" rather
            // than skipped.
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLWarnData("POV_W", r + "");
        }

        private void mBtn_POVWR_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_POVWR.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLWarnData("POVR_W", r+"");
        }

        private void mBtn_POV_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_POV.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLData("POV", r + "");
        }

        private void mBtn_POVR_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_POVR.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLData("POVR", r + "");
        }

        private void mBtn_POVD_Write_Click(object sender, EventArgs e)
        {
            // The POV delay is sent as raw text without the ×100 scaling that its four
            // neighbouring POV values get.
            this.mPluginController.WriteVOLData("POVD", this.mTb_POVD.Text);
        }

        private void mBtn_PUVW_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_PUVW.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLWarnData("PUV_W", r + "");
        }

        private void mBtn_PUVWR_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_PUVWR.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLWarnData("PUVR_W", r + "");
        }

        private void mBtn_PUV_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_PUV.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLData("PUV", r + "");
        }

        private void mBtn_PUVR_Write_Click(object sender, EventArgs e)
        {
            string text = this.mTb_PUVR.Text;
            double r = 0;
            double.TryParse(text, out r);
            r = r * 100;
            this.mPluginController.WriteVOLData("PUVR", r + "");
        }

        private void mBtn_PUVD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("PUVD", this.mTb_PUVD.Text);
        }

        private void mBtn_DCVW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("DCV_W", this.mTb_DCVW.Text);
        }

        private void mBtn_DCVWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("DCVR_W", this.mTb_DCVWR.Text);
        }

        private void mBtn_DCV_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("DCV", this.mTb_DCV.Text);
        }

        private void mBtn_DCVR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("DCVR", this.mTb_DCVR.Text);
        }

        private void mBtn_DCVD_Write_Click(object sender, EventArgs e)
        {
            // This key is "DCV_D" with an underscore, while the COV, CUV, POV and PUV delays use
            // "COVD", "CUVD", "POVD" and "PUVD".
            this.mPluginController.WriteVOLData("DCV_D", this.mTb_DCVD.Text);
        }

        private void mBtn_BS_Write_Click(object sender, EventArgs e)
        {
            // The BS, BP, BSV and BPV values all go through WriteVOLData unscaled. None of them
            // appear in the construct methods.
            this.mPluginController.WriteVOLData("BS", this.mTb_BS.Text);
        }

        private void mBtn_BP_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("BP", this.mTb_BP.Text);
        }

        private void mBtn_BSV_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("BSV", this.mTb_BSV.Text);
        }

        private void mBtn_BPV_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("BPV", this.mTb_BPV.Text);
        }

        private void mBtn_COCD_Write_Click(object sender, EventArgs e)
        {
            // The plain and delay current values use WriteVOLData with the keys "COCD" and
            // "COCD_D". Only the COCD_W value goes through the warning call.
            this.mPluginController.WriteVOLData("COCD", this.mTb_COCD.Text);
        }

        private void mBtn_COCDW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("COCD_W", this.mTb_COCDW.Text);
        }

        private void mBtn_COCDD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("COCD_D", this.mTb_COCDD.Text);
        }

        private void mBtn_DOCD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("DOCD", this.mTb_DOCD.Text);
        }

        private void mBtn_DOCDW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLWarnData("DOCD_W", this.mTb_DOCDW.Text);
        }

        private void mBtn_DOCDD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteVOLData("DOCD_D", this.mTb_DOCDD.Text);
        }

        private void mBtn_CHTW_Write_Click(object sender, EventArgs e)
        {
            // Temperature warnings use WriteTWarnData with keys ending in _W. The recovery variant
            // inserts R before the suffix, as in "CHTR_W".
            this.mPluginController.WriteTWarnData("CHT_W", this.mTB_CHTW.Text);
        }

        private void mBtn_CHTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("CHTR_W", this.mTB_CHTWR.Text);
        }

        private void mBtn_CHT_Write_Click(object sender, EventArgs e)
        {
            // The temperature value, recovery and delay all go through WriteTData. The delay key
            // has an underscore, as in "CHT_D", unlike the voltage delays.
            this.mPluginController.WriteTData("CHT", this.mTB_CHT.Text);
        }

        private void mBtn_CHTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("CHTR", this.mTB_CHTR.Text);
        }

        private void mBtn_CHTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("CHT_D", this.mTB_CHT_D.Text);
        }

        private void mBtn_CLTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("CLT_W", this.mTB_CLTW.Text);
        }

        private void mBtn_CLTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("CLTR_W", this.mTB_CLTWR.Text);
        }

        private void mBtn_CLT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("CLT", this.mTB_CLT.Text);
        }

        private void mBtn_CLTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("CLTR", this.mTB_CLTR.Text);
        }

        private void mBtn_CLTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("CLT_D", this.mTB_CLT_D.Text);
        }

        private void mBtn_DHTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("DHT_W", this.mTB_DHTW.Text);
        }

        private void mBtn_DHTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("DHTR_W", this.mTB_DHTWR.Text);
        }

        private void mBtn_DHT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DHT", this.mTB_DHT.Text);
        }

        private void mBtn_DHTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DHTR", this.mTB_DHTR.Text);
        }

        private void mBtn_DHTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DHT_D", this.mTB_DHT_D.Text);
        }

        private void mBtn_DLTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("DLT_W", this.mTB_DLTW.Text);
        }

        private void mBtn_DLTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("DLTR_W", this.mTB_DLTWR.Text);
        }

        private void mBtn_DLT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DLT", this.mTB_DLT.Text);
        }

        private void mBtn_DLTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DLTR", this.mTB_DLTR.Text);
        }

        private void mBtn_DLTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("DLT_D", this.mTB_DLT_D.Text);
        }

        private void mBtn_AHTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("AHT_W", this.mTB_AHTW.Text);
        }

        private void mBtn_AHTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("AHTR_W", this.mTB_AHTWR.Text);
        }

        private void mBtn_AHT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("AHT", this.mTB_AHT.Text);
        }

        private void mBtn_AHTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("AHTR", this.mTB_AHTR.Text);
        }

        private void mBtn_AHTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("AHT_D", this.mTB_AHT_D.Text);
        }

        private void mBtn_ALTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("ALT_W", this.mTB_ALTW.Text);
        }

        private void mBtn_ALTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("ALTR_W", this.mTB_ALTWR.Text);
        }

        private void mBtn_ALT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("ALT", this.mTB_ALT.Text);
        }

        private void mBtn_ALTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("ALTR", this.mTB_ALTR.Text);
        }

        private void mBtn_ALTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("ALT_D", this.mTB_ALT_D.Text);
        }

        private void mBtn_MHTW_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("MHT_W", this.mTB_MHTW.Text);
        }

        private void mBtn_MHTWR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTWarnData("MHTR_W", this.mTB_MHTWR.Text);
        }

        private void mBtn_MHT_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("MHT", this.mTB_MHT.Text);
        }

        private void mBtn_MHTR_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("MHTR", this.mTB_MHTR.Text);
        }

        private void mBtn_MHTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("MHT_D", this.mTB_MHT_D.Text);
        }

        private void mBtn_BHTW_Write_Click(object sender, EventArgs e)
        {
        }

        private void mBtn_BHTWR_Write_Click(object sender, EventArgs e)
        {

        }

        private void mBtn_BHT_Write_Click(object sender, EventArgs e)
        {
            // BHT has only plain-call keys. It has no _W warning entry in constructTab2WarnData.
            this.mPluginController.WriteTData("BHT", this.mTB_BHT.Text);
        }

        private void mBtn_BHTR_Write_Click(object sender, EventArgs e)
        {
            // The BHT recovery key is "BHT_R", not "BHTR" as the other temperature recoveries use.
            // constructTab2NormalData uses the same spelling.
            this.mPluginController.WriteTData("BHT_R", this.mTB_BHT_R.Text);
        }

        private void mBtn_BHTD_Write_Click(object sender, EventArgs e)
        {
            this.mPluginController.WriteTData("BHT_D", this.mTB_BHT_D.Text);
        }

        /// <summary>
        /// 构造 Tab2 报警包数据
        /// </summary>
        /// <returns>组织好但未发送的包</returns>
        public Dictionary<string, string> constructTab2WarnData()
        {
            // The keys match those sent by the single temperature-warning handlers, and every
            // value is the box text unchanged. The dictionary initializer throws on a duplicate
            // key, so each key appears once.
            Dictionary<string, string> result = new Dictionary<string, string>()
            {
                { "CHT_W", this.mTB_CHTW.Text },
                { "CHTR_W", mTB_CHTWR.Text },

                { "CLT_W", mTB_CLTW.Text },
                { "CLTR_W", mTB_CLTWR.Text },

                { "DHT_W", mTB_DHTW.Text },
                { "DHTR_W", mTB_DHTWR.Text },

                { "DLT_W", mTB_DLTW.Text },
                { "DLTR_W", mTB_DLTWR.Text },

                { "AHT_W", mTB_AHTW.Text },
                { "AHTR_W", mTB_AHTWR.Text },

                { "ALT_W", mTB_ALTW.Text },
                { "ALTR_W", mTB_ALTWR.Text },

                { "MHT_W", mTB_MHTW.Text },
                { "MHTR_W", mTB_MHTWR.Text }
            };
            return result;
        }


        /// <summary>
        /// 构造 Tab2 数据包
        /// </summary>
        /// <returns>组织好但未发送的包</returns>
        public Dictionary<string, string> constructTab2NormalData()
        {
            // This gathers the value, recovery and delay for each of the eight temperature groups
            // as raw text, giving 24 entries in total, with BHT using "BHT_R".
            Dictionary<string, string> result = new Dictionary<string, string>()
            {
                { "CHT", mTB_CHT.Text },
                { "CHTR", mTB_CHTR.Text },
                { "CHT_D", mTB_CHT_D.Text },

                { "CLT", this.mTB_CLT.Text },
                { "CLTR", mTB_CLTR.Text },
                { "CLT_D", mTB_CLT_D.Text },

                { "DHT", mTB_DHT.Text },
                { "DHTR", mTB_DHTR.Text },
                { "DHT_D", mTB_DHT_D.Text },

                { "DLT", mTB_DLT.Text },
                { "DLTR", mTB_DLTR.Text },
                { "DLT_D", mTB_DLT_D.Text },

                { "AHT", mTB_AHT.Text },
                { "AHTR", mTB_AHTR.Text },
                { "AHT_D", mTB_AHT_D.Text },

                { "ALT", mTB_ALT.Text },
                { "ALTR", mTB_ALTR.Text },
                { "ALT_D", mTB_ALT_D.Text },

                { "MHT", mTB_MHT.Text },
                { "MHTR", mTB_MHTR.Text },
                { "MHT_D", mTB_MHT_D.Text },

                { "BHT",mTB_BHT.Text},
                { "BHT_R",mTB_BHT_R.Text },
                { "BHT_D",mTB_BHT_D.Text }
            };
            return result;
        }

        /// <summary>
        /// 构造 Tab1 报警包数据
        /// </summary>
        /// <returns>组织好但未发送的包</returns>
        public Dictionary<string, string> constructTab1WarnData()
        {
            // The COV and CUV warning values go in as raw text. The POV and PUV values are added
            // below with scaling.
            Dictionary<string, string> result = new Dictionary<string, string>()
            {
                { "COV_W", this.mTb_COVW.Text },
                { "COVR_W", this.mTb_COVWR.Text },

                { "CUV_W", this.mTb_CUVW.Text },
                { "CUVR_W", this.mTb_CUVWR.Text }
            };
            // The POV and PUV warnings are scaled the same way as their single-write handlers, so
            // a batch and a single write send equal strings. For example, "0.5" gives "50", and a
            // box that fails to parse gives "0".
            double p = 0;
            double.TryParse(mTb_POVW.Text, out p);
            p = p * 100;
            result.Add("POV_W", p+"");
            p = 0;
            double.TryParse(mTb_POVWR.Text, out p);
            p = p * 100;
            result.Add("POVR_W", p+"");
            p = 0;
            double.TryParse(mTb_PUVW.Text, out p);
            p = p * 100;
            result.Add("PUV_W", p+"");
            p = 0;
            double.TryParse(mTb_PUVWR.Text, out p);
            p = p * 100;
            result.Add("PUVR_W", p+"");
            // The current-delay warnings are added unscaled, so this warning package holds ten
            // keys in total.
            result.Add("COCD_W", this.mTb_COCDW.Text);
            result.Add("DOCD_W", this.mTb_DOCDW.Text);
            return result;
        }

        /// <summary>
        /// 构造 系统配置命令字数据包
        /// </summary>
        /// <returns>组织好但未发送的命令字</returns>
        public Dictionary<string, string> ConstructSysCfg()
        {
            // The keys here are only added when their box parses. This differs from the Tab1
            // warning package, where a failed parse still sends "0".
            Dictionary<string, string> result = new Dictionary<string, string>();
            int p = 0;
            // int.TryParse rejects decimals, so "12.5" or an empty box leaves HVST out of the
            // dictionary entirely. " 12 " parses, because surrounding white space is allowed, and
            // is re-emitted as "12".
            if(int.TryParse(TbHighVoltageSleep.Text,out p))
            {
                result.Add("HVST", p + "");
            }
            p = 0;
            if (int.TryParse(TbLowVoltageSleep.Text, out p))
            {
                result.Add("LVST", p + "");
            }

            p = 0;
            if (int.TryParse(single_sleep_voltage_input.Text, out p))
            {
                result.Add("SSV", p + "");
            }

            p = 0;
            if (int.TryParse(cut_off_voltage_input.Text, out p))
            {
                result.Add("CUT_OFF_V", p + "");
            }

            p = 0;
            if (int.TryParse(cut_off_current_input.Text, out p))
            {
                result.Add("CUT_OFF_C", p + "");
            }

            p = 0;
            if (int.TryParse(TbPassiveLimit.Text, out p))
            {
                // The passive limit uses the camel-case key "passiveLimit" while the other keys
                // here are upper case. Like the fields above, it is omitted when its box does not
                // parse.
                result.Add("passiveLimit", p + "");
            }

            // The brand name is always added, even when empty, and is wrapped in double quotes. An
            // empty box gives the two-character string of two quote marks.
            result.Add("BMS_M_BN", "\"" + this.brand_name_input.Text + "\"");
            // Control.Invoke runs the lambda synchronously on the UI thread, so the combo-box
            // reads are marshalled there when this method is called from another thread. The can
            // and 485 entries are already in the dictionary once Invoke returns.
            this.Invoke(new Action(() =>
            {
                object itemObj = this.CB_Inverter_485.SelectedItem;
                object canItemObj = this.CB_Inverter_Can.SelectedItem;
                if(canItemObj != null)
                {
                    InverterItem tp = (InverterItem)canItemObj;
                    // The item's ID must be an integer string, or int.Parse throws. Re-formatting
                    // normalizes it, so an ID of "007" is sent as "7". A combo box with nothing
                    // selected adds no key.
                    int mp = int.Parse(tp.ID);
                    result.Add("can", mp + "");
                }
                if(itemObj != null)
                {
                    InverterItem tp = (InverterItem)itemObj;
                    int mp = int.Parse(tp.ID);
                    result.Add("485", mp + "");
                }
            }));
            // The three setting words come from each helper's Collection call, given the last
            // stored value, and are turned into strings with + "". These keys are always present,
            // unlike the parsed fields above.
            result.Add("cfgFun", this._cfgFunc.Collection(this._LastCfgFun) + "");

            result.Add("fltFun", this._protectFunc.Collection(this._LastProtectFun) +"");
            result.Add("warnFun", this._warnFunc.Collection(this._LastWarnFun)+"");

            // The dictionary is only returned, not sent. It holds the brand name and the three
            // setting words, plus whichever parsed fields and inverter selections were available.
            return result;
        }

        #endregion




    }


}
