using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EvdaRex
{
    partial class BrivadorParamSettingForm
    {
        private const int RowHeight = 30;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 界面: 顶部工具栏 (密码, 读取, 批量写入, 导出, 导入, 恢复出厂), 下面三个标签页, 每页若干分组;
        /// 参数行 = 名称 + 输入框 + 读取 + 写入. 文字由 Tag 作为键从 lang-parametersetting.csv 翻译
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            // 标签页 0: 电压, 电流, 温度保护
            TabPage page = tabPage1 = Page("tab_protect");
            GroupBox g = Group(page, groupBox1 = new GroupBox(), "grp_cov");
            Row(g, "lb_COV_W", mTb_COVW = T(), mBtn_COVW_Read = B(), mBtn_COVW_Write = B(), mBtn_COVW_Read_Click, mBtn_COVW_Write_Click);
            Row(g, "lb_COVR_W", mTb_COVWR = T(), mBtn_COVWR_Read = B(), mBtn_COVWR_Write = B(), mBtn_COVWR_Read_Click, mBtn_COVWR_Write_Click);
            Row(g, "lb_COV", mTb_COV = T(), mBtn_COV_Read = B(), mBtn_COV_Write = B(), mBtn_COV_Read_Click, mBtn_COV_Write_Click);
            Row(g, "lb_COVR", mTb_COVR = T(), mBtn_COVR_Read = B(), mBtn_COVR_Write = B(), mBtn_COVR_Read_Click, mBtn_COVR_Write_Click);
            Row(g, "lb_COVD", mTb_COVD = T(), mBtn_COVD_Read = B(), mBtn_COVD_Write = B(), mBtn_COVD_Read_Click, mBtn_COVD_Write_Click);
            g = Group(page, groupBox2 = new GroupBox(), "grp_cuv");
            Row(g, "lb_CUV_W", mTb_CUVW = T(), mBtn_CUVW_Read = B(), mBtn_CUVW_Write = B(), mBtn_CUVW_Read_Click, mBtn_CUVW_Write_Click);
            Row(g, "lb_CUVR_W", mTb_CUVWR = T(), mBtn_CUVWR_Read = B(), mBtn_CUVWR_Write = B(), mBtn_CUVWR_Read_Click, mBtn_CUVWR_Write_Click);
            Row(g, "lb_CUV", mTb_CUV = T(), mBtn_CUV_Read = B(), mBtn_CUV_Write = B(), mBtn_CUV_Read_Click, mBtn_CUV_Write_Click);
            Row(g, "lb_CUVR", mTb_CUVR = T(), mBtn_CUVR_Read = B(), mBtn_CUVR_Write = B(), mBtn_CUVR_Read_Click, mBtn_CUVR_Write_Click);
            Row(g, "lb_CUVD", mTb_CUVD = T(), mBtn_CUVD_Read = B(), mBtn_CUVD_Write = B(), mBtn_CUVD_Read_Click, mBtn_CUVD_Write_Click);
            g = Group(page, groupBox3 = new GroupBox(), "grp_pov");
            Row(g, "lb_POV_W", mTb_POVW = T(), mBtn_POVW_Read = B(), mBtn_POVW_Write = B(), mBtn_POVW_Read_Click, mBtn_POVW_Write_Click);
            Row(g, "lb_POVR_W", mTb_POVWR = T(), mBtn_POVWR_Read = B(), mBtn_POVWR_Write = B(), mBtn_POVWR_Read_Click, mBtn_POVWR_Write_Click);
            Row(g, "lb_POV", mTb_POV = T(), mBtn_POV_Read = B(), mBtn_POV_Write = B(), mBtn_POV_Read_Click, mBtn_POV_Write_Click);
            Row(g, "lb_POVR", mTb_POVR = T(), mBtn_POVR_Read = B(), mBtn_POVR_Write = B(), mBtn_POVR_Read_Click, mBtn_POVR_Write_Click);
            Row(g, "lb_POVD", mTb_POVD = T(), mBtn_POVD_Read = B(), mBtn_POVD_Write = B(), mBtn_POVD_Read_Click, mBtn_POVD_Write_Click);
            g = Group(page, groupBox4 = new GroupBox(), "grp_puv");
            Row(g, "lb_PUV_W", mTb_PUVW = T(), mBtn_PUVW_Read = B(), mBtn_PUVW_Write = B(), mBtn_PUVW_Read_Click, mBtn_PUVW_Write_Click);
            Row(g, "lb_PUVR_W", mTb_PUVWR = T(), mBtn_PUVWR_Read = B(), mBtn_PUVWR_Write = B(), mBtn_PUVWR_Read_Click, mBtn_PUVWR_Write_Click);
            Row(g, "lb_PUV", mTb_PUV = T(), mBtn_PUV_Read = B(), mBtn_PUV_Write = B(), mBtn_PUV_Read_Click, mBtn_PUV_Write_Click);
            Row(g, "lb_PUVR", mTb_PUVR = T(), mBtn_PUVR_Read = B(), mBtn_PUVR_Write = B(), mBtn_PUVR_Read_Click, mBtn_PUVR_Write_Click);
            Row(g, "lb_PUVD", mTb_PUVD = T(), mBtn_PUVD_Read = B(), mBtn_PUVD_Write = B(), mBtn_PUVD_Read_Click, mBtn_PUVD_Write_Click);
            g = Group(page, groupBox6 = new GroupBox(), "grp_cocd");
            Row(g, "lb_COCD_W", mTb_COCDW = T(), mBtn_COCDW_Read = B(), mBtn_COCDW_Write = B(), mBtn_COCDW_Read_Click, mBtn_COCDW_Write_Click);
            Row(g, "lb_COCD_W_R", mTb_COCD_W_R = T(), mBtn_COCD_W_R_Read = B(), mBtn_COCD_W_R_Write = B(), mBtn_COCD_W_R_Read_Click, mBtn_COCD_W_R_Write_Click);
            Row(g, "lb_COCD", mTb_COCD = T(), mBtn_COCD_Read = B(), mBtn_COCD_Write = B(), mBtn_COCD_Read_Click, mBtn_COCD_Write_Click);
            Row(g, "lb_COCD_D", mTb_COCDD = T(), mBtn_COCDD_Read = B(), mBtn_COCDD_Write = B(), mBtn_COCDD_Read_Click, mBtn_COCDD_Write_Click);
            Row(g, "lb_COCD_R_T", mTb_COCD_R_T = T(), mBtn_COCD_R_T_Read = B(), mBtn_COCD_R_T_Write = B(), mBtn_Btn_COCD_R_T_Read_Click, mBtn_COCD_R_T_Write_Click);
            Row(g, "lb_COCD2", mTb_COCD2 = T(), mBtn_COCD2_Read = B(), mBtn_COCD2_Write = B(), mBtn_COCD2_Read_Click, mBtn_COCD2_Write_Click);
            Row(g, "lb_COCD2_D", mTb_COCD2_D = T(), mBtn_COCD2_D_Read = B(), mBtn_COCD2_D_Write = B(), mBtn_COCD2_D_Read_Click, mBtn_COCD2_D_Write_Click);
            g = Group(page, groupBox17 = new GroupBox(), "grp_docd");
            Row(g, "lb_DOCD_W", mTb_DOCDW = T(), mBtn_DOCDW_Read = B(), mBtn_DOCDW_Write = B(), mBtn_DOCDW_Read_Click, mBtn_DOCDW_Write_Click);
            Row(g, "lb_DOCD_W_R", mTb_DOCD_W_R = T(), mBtn_DOCD_W_R_Read = B(), mBtn_DOCD_W_R_Write = B(), mBtn_DOCD_W_R_Read_Click, mBtn_DOCD_W_R_Write_Click);
            Row(g, "lb_DOCD", mTb_DOCD = T(), mBtn_DOCD_Read = B(), mBtn_DOCD_Write = B(), mBtn_DOCD_Read_Click, mBtn_DOCD_Write_Click);
            Row(g, "lb_DOCD_D", mTb_DOCDD = T(), mBtn_DOCDD_Read = B(), mBtn_DOCDD_Write = B(), mBtn_DOCDD_Read_Click, mBtn_DOCDD_Write_Click);
            Row(g, "lb_DOCD_R_T", mTb_DOCD_R_T = T(), mBtn_DOCD_R_T_Read = B(), mBtn_DOCD_R_T_Write = B(), mBtn_DOCD_R_T_Read_Click, mBtn_DOCD_R_T_Write_Click);
            Row(g, "lb_BOCD", mTb_BOCD = T(), mBtn_BOCD_Read = B(), mBtn_BOCD_Write = B(), mBtn_BOCD_Read_Click, mBtn_BOCD_Write_Click);
            Row(g, "lb_BOCDD", mTb_BOCDD = T(), mBtn_BOCDD_Read = B(), mBtn_BOCDD_Write = B(), mBtn_BOCDD_Read_Click, mBtn_BOCDD_Write_Click);
            g = Group(page, groupBox7 = new GroupBox(), "grp_scd");
            Row(g, "lb_BSCD", mTb_BSCD = T(), mBtn_BSCD_Read = B(), mBtn_BSCD_Write = B(), mBtn_BSCD_Read_Click, mBtn_BSCD_Write_Click);
            Row(g, "lb_BSCDD", mTb_BSCDD = T(), mBtn_BSCDD_Read = B(), mBtn_BSCDD_Write = B(), mBtn_BSCDD_Read_Click, mBtn_BSCDD_Write_Click);
            Row(g, "lb_SCD_R_D", mTb_SCD_R_D = T(), mBtn_SCD_R_D_Read = B(), mBtn_SCD_R_D_Write = B(), mBtn_SCD_R_D_Read_Click, mBtn_SCD_R_D_Write_Click);
            Row(g, "lb_SCD_R_T", mTb_SCD_R_T = T(), mBtn_SCD_R_T_Read = B(), mBtn_SCD_R_T_Write = B(), mBtn_SCD_R_T_Read_Click, mBtn_SCD_R_T_Write_Click);
            g = Group(page, groupBox16 = new GroupBox(), "grp_cht");
            Row(g, "lb_CHT_W", mTB_CHTW = T(), mBtn_CHTW_Read = B(), mBtn_CHTW_Write = B(), mBtn_CHTW_Read_Click, mBtn_CHTW_Write_Click);
            Row(g, "lb_CHTR_W", mTB_CHTWR = T(), mBtn_CHTWR_Read = B(), mBtn_CHTWR_Write = B(), mBtn_CHTWR_Read_Click, mBtn_CHTWR_Write_Click);
            Row(g, "lb_CHT", mTB_CHT = T(), mBtn_CHT_Read = B(), mBtn_CHT_Write = B(), mBtn_CHT_Read_Click, mBtn_CHT_Write_Click);
            Row(g, "lb_CHTR", mTB_CHTR = T(), mBtn_CHTR_Read = B(), mBtn_CHTR_Write = B(), mBtn_CHTR_Read_Click, mBtn_CHTR_Write_Click);
            Row(g, "lb_CHT_D", mTB_CHT_D = T(), mBtn_CHTD_Read = B(), mBtn_CHTD_Write = B(), mBtn_CHTD_Read_Click, mBtn_CHTD_Write_Click);
            g = Group(page, groupBox15 = new GroupBox(), "grp_clt");
            Row(g, "lb_CLT_W", mTB_CLTW = T(), mBtn_CLTW_Read = B(), mBtn_CLTW_Write = B(), mBtn_CLTW_Read_Click, mBtn_CLTW_Write_Click);
            Row(g, "lb_CLTR_W", mTB_CLTWR = T(), mBtn_CLTWR_Read = B(), mBtn_CLTWR_Write = B(), mBtn_CLTWR_Read_Click, mBtn_CLTWR_Write_Click);
            Row(g, "lb_CLT", mTB_CLT = T(), mBtn_CLT_Read = B(), mBtn_CLT_Write = B(), mBtn_CLT_Read_Click, mBtn_CLT_Write_Click);
            Row(g, "lb_CLTR", mTB_CLTR = T(), mBtn_CLTR_Read = B(), mBtn_CLTR_Write = B(), mBtn_CLTR_Read_Click, mBtn_CLTR_Write_Click);
            Row(g, "lb_CLT_D", mTB_CLT_D = T(), mBtn_CLTD_Read = B(), mBtn_CLTD_Write = B(), mBtn_CLTD_Read_Click, mBtn_CLTD_Write_Click);
            g = Group(page, groupBox14 = new GroupBox(), "grp_dht");
            Row(g, "lb_DHT_W", mTB_DHTW = T(), mBtn_DHTW_Read = B(), mBtn_DHTW_Write = B(), mBtn_DHTW_Read_Click, mBtn_DHTW_Write_Click);
            Row(g, "lb_DHTR_W", mTB_DHTWR = T(), mBtn_DHTWR_Read = B(), mBtn_DHTWR_Write = B(), mBtn_DHTWR_Read_Click, mBtn_DHTWR_Write_Click);
            Row(g, "lb_DHT", mTB_DHT = T(), mBtn_DHT_Read = B(), mBtn_DHT_Write = B(), mBtn_DHT_Read_Click, mBtn_DHT_Write_Click);
            Row(g, "lb_DHTR", mTB_DHTR = T(), mBtn_DHTR_Read = B(), mBtn_DHTR_Write = B(), mBtn_DHTR_Read_Click, mBtn_DHTR_Write_Click);
            Row(g, "lb_DHT_D", mTB_DHT_D = T(), mBtn_DHTD_Read = B(), mBtn_DHTD_Write = B(), mBtn_DHTD_Read_Click, mBtn_DHTD_Write_Click);
            g = Group(page, groupBox13 = new GroupBox(), "grp_dlt");
            Row(g, "lb_DLT_W", mTB_DLTW = T(), mBtn_DLTW_Read = B(), mBtn_DLTW_Write = B(), mBtn_DLTW_Read_Click, mBtn_DLTW_Write_Click);
            Row(g, "lb_DLTR_W", mTB_DLTWR = T(), mBtn_DLTWR_Read = B(), mBtn_DLTWR_Write = B(), mBtn_DLTWR_Read_Click, mBtn_DLTWR_Write_Click);
            Row(g, "lb_DLT", mTB_DLT = T(), mBtn_DLT_Read = B(), mBtn_DLT_Write = B(), mBtn_DLT_Read_Click, mBtn_DLT_Write_Click);
            Row(g, "lb_DLTR", mTB_DLTR = T(), mBtn_DLTR_Read = B(), mBtn_DLTR_Write = B(), mBtn_DLTR_Read_Click, mBtn_DLTR_Write_Click);
            Row(g, "lb_DLT_D", mTB_DLT_D = T(), mBtn_DLTD_Read = B(), mBtn_DLTD_Write = B(), mBtn_DLTD_Read_Click, mBtn_DLTD_Write_Click);

            // 标签页 1: 均衡, 压差, 环境/MOS/均衡温度, 加热膜, SOC 告警
            page = tabPage2 = Page("tab_other");
            g = Group(page, groupBox5 = new GroupBox(), "grp_balance");
            Row(g, "lb_BS", mTb_BS = T(), mBtn_BS_Read = B(), mBtn_BS_Write = B(), mBtn_BS_Read_Click, mBtn_BS_Write_Click);
            Row(g, "lb_BP", mTb_BP = T(), mBtn_BP_Read = B(), mBtn_BP_Write = B(), mBtn_BP_Read_Click, mBtn_BP_Write_Click);
            Row(g, "lb_BSV", mTb_BSV = T(), mBtn_BSV_Read = B(), mBtn_BSV_Write = B(), mBtn_BSV_Read_Click, mBtn_BSV_Write_Click);
            Row(g, "lb_BPV", mTb_BPV = T(), mBtn_BPV_Read = B(), mBtn_BPV_Write = B(), mBtn_BPV_Read_Click, mBtn_BPV_Write_Click);
            g = Group(page, groupBox21 = new GroupBox(), "grp_dcv");
            Row(g, "lb_DCV_W", mTb_DCVW = T(), mTb_DCVW_Read = B(), mBtn_DCVW_Write = B(), mTb_DCVW_Read_Click, mBtn_DCVW_Write_Click);
            Row(g, "lb_DCVR_W", mTb_DCVWR = T(), mTb_DCVWR_Read = B(), mBtn_DCVWR_Write = B(), mTb_DCVWR_Read_Click, mBtn_DCVWR_Write_Click);
            Row(g, "lb_DCV", mTb_DCV = T(), mBtn_DCV_Read = B(), mBtn_DCV_Write = B(), mBtn_DCV_Read_Click, mBtn_DCV_Write_Click);
            Row(g, "lb_DCVR", mTb_DCVR = T(), mBtn_DCVR_Read = B(), mBtn_DCVR_Write = B(), mBtn_DCVR_Read_Click, mBtn_DCVR_Write_Click);
            Row(g, "lb_DCV_D", mTb_DCVD = T(), mBtn_DCVD_Read = B(), mBtn_DCVD_Write = B(), mBtn_DCVD_Read_Click, mBtn_DCVD_Write_Click);
            Row(g, "lb_CHV", mTb_CHV = T(), mTb_CHV_Read = B(), mTb_CHV_Write = B(), mTb_CHV_Read_Click, mTb_CHV_Write_Click);
            Row(g, "lb_CLV", mTb_CLV = T(), mTb_CLV_Read = B(), mTb_CLV_Write = B(), mTb_CLV_Read_Click, mTb_CLV_Write_Click);
            g = Group(page, groupBox9 = new GroupBox(), "grp_aht");
            Row(g, "lb_AHT_W", mTB_AHTW = T(), mBtn_AHTW_Read = B(), mBtn_AHTW_Write = B(), mBtn_AHTW_Read_Click, mBtn_AHTW_Write_Click);
            Row(g, "lb_AHTR_W", mTB_AHTWR = T(), mBtn_AHTWR_Read = B(), mBtn_AHTWR_Write = B(), mBtn_AHTWR_Read_Click, mBtn_AHTWR_Write_Click);
            Row(g, "lb_AHT", mTB_AHT = T(), mBtn_AHT_Read = B(), mBtn_AHT_Write = B(), mBtn_AHT_Read_Click, mBtn_AHT_Write_Click);
            Row(g, "lb_AHTR", mTB_AHTR = T(), mBtn_AHTR_Read = B(), mBtn_AHTR_Write = B(), mBtn_AHTR_Read_Click, mBtn_AHTR_Write_Click);
            Row(g, "lb_AHT_D", mTB_AHT_D = T(), mBtn_AHTD_Read = B(), mBtn_AHTD_Write = B(), mBtn_AHTD_Read_Click, mBtn_AHTD_Write_Click);
            g = Group(page, groupBox12 = new GroupBox(), "grp_alt");
            Row(g, "lb_ALT_W", mTB_ALTW = T(), mBtn_ALTW_Read = B(), mBtn_ALTW_Write = B(), mBtn_ALTW_Read_Click, mBtn_ALTW_Write_Click);
            Row(g, "lb_ALTR_W", mTB_ALTWR = T(), mBtn_ALTWR_Read = B(), mBtn_ALTWR_Write = B(), mBtn_ALTWR_Read_Click, mBtn_ALTWR_Write_Click);
            Row(g, "lb_ALT", mTB_ALT = T(), mBtn_ALT_Read = B(), mBtn_ALT_Write = B(), mBtn_ALT_Read_Click, mBtn_ALT_Write_Click);
            Row(g, "lb_ALTR", mTB_ALTR = T(), mBtn_ALTR_Read = B(), mBtn_ALTR_Write = B(), mBtn_ALTR_Read_Click, mBtn_ALTR_Write_Click);
            Row(g, "lb_ALT_D", mTB_ALT_D = T(), mBtn_ALTD_Read = B(), mBtn_ALTD_Write = B(), mBtn_ALTD_Read_Click, mBtn_ALTD_Write_Click);
            g = Group(page, groupBox11 = new GroupBox(), "grp_mht");
            Row(g, "lb_MHT_W", mTB_MHTW = T(), mBtn_MHTW_Read = B(), mBtn_MHTW_Write = B(), mBtn_MHTW_Read_Click, mBtn_MHTW_Write_Click);
            Row(g, "lb_MHTR_W", mTB_MHTWR = T(), mBtn_MHTWR_Read = B(), mBtn_MHTWR_Write = B(), mBtn_MHTWR_Read_Click, mBtn_MHTWR_Write_Click);
            Row(g, "lb_MHT", mTB_MHT = T(), mBtn_MHT_Read = B(), mBtn_MHT_Write = B(), mBtn_MHT_Read_Click, mBtn_MHT_Write_Click);
            Row(g, "lb_MHTR", mTB_MHTR = T(), mBtn_MHTR_Read = B(), mBtn_MHTR_Write = B(), mBtn_MHTR_Read_Click, mBtn_MHTR_Write_Click);
            Row(g, "lb_MHT_D", mTB_MHT_D = T(), mBtn_MHTD_Read = B(), mBtn_MHTD_Write = B(), mBtn_MHTD_Read_Click, mBtn_MHTD_Write_Click);
            g = Group(page, groupBox20 = new GroupBox(), "grp_bht");
            Row(g, "lb_BHT", mTB_BHT = T(), mBtn_BHT_Read = B(), mBtn_BHT_Write = B(), mBtn_BHT_Read_Click, mBtn_BHT_Write_Click);
            Row(g, "lb_BHT_R", mTB_BHT_R = T(), mBtn_BHTR_Read = B(), mBtn_BHTR_Write = B(), mBtn_BHTR_Read_Click, mBtn_BHTR_Write_Click);
            Row(g, "lb_BHT_D", mTB_BHT_D = T(), mBtn_BHTD_Read = B(), mBtn_BHTD_Write = B(), mBtn_BHTD_Read_Click, mBtn_BHTD_Write_Click);
            g = Group(page, groupBox22 = new GroupBox(), "grp_heat_soc");
            Row(g, "lb_SOCL_W", mTb_SOCL_W = T(), mBtn_SOCL_W_Read = B(), mBtn_SOCL_W_Write = B(), mBtn_SOCL_W_Read_Click, mBtn_SOCL_W_Write_Click);
            Row(g, "lb_SOCL_W_R", mTb_SOCL_W_R = T(), mBtn_SOCL_W_R_Read = B(), mBtn_SOCL_W_R_Write = B(), mBtn_SOCL_W_R_Read_Click, mBtn_SOCL_W_R_Write_Click);
            Row(g, "lb_HSV", mTb_HSV = T(), mBtn_HSV_Read = B(), mBtn_HSV_Write = B(), mBtn_HSV_Read_Click, mBtn_HSV_Write_Click, label211 = new Label(), label210 = Unit("mV"));
            Row(g, "lb_HST", mTb_HST = T(), mBtn_HST_Read = B(), mBtn_HST_Write = B(), mBtn_HST_Read_Click, mBtn_HST_Write_Click, label214 = new Label(), label215 = Unit("℃"));
            Row(g, "lb_HPT", mTb_HPT = T(), mBtn_HPT_Read = B(), mBtn_HPT_Write = B(), mBtn_HPT_Read_Click, mBtn_HPT_Write_Click, label213 = new Label(), label212 = Unit("℃"));

            // 标签页 2: 系统配置
            page = tabPage3 = Page("tab_system");
            g = Group(page, groupBox27 = new GroupBox(), "grp_sleep");
            Row(g, "lb_HVST", TbHighVoltageSleep = T(), TbHighVoltageSleepRead = B(), TbHighVoltageSleepWrite = B(), TbHighVoltageSleepRead_Click, TbHighVoltageSleepWrite_Click);
            Row(g, "lb_LVST", TbLowVoltageSleep = T(), TbLowVoltageSleepRead = B(), TbLowVoltageSleepWrite = B(), TbLowVoltageSleepRead_Click, TbLowVoltageSleepWrite_Click);
            Row(g, "lb_SSV", single_sleep_voltage_input = T(), single_sleep_voltage_read_btn = B(), single_sleep_voltage_write_btn = B(), singleSleepVoltageRead_Click, singleSleepVoltageWrite_Click);
            g = Group(page, fully_charged_group = new GroupBox(), "grp_cut_off");
            Row(g, "lb_CUT_OFF_V", cut_off_voltage_input = T(), null, cut_off_voltage_write_btn = B(), null, cutOffVoltageWrite_Click);
            Row(g, "lb_CUT_OFF_C", cut_off_current_input = T(), null, cut_off_current_write_btn = B(), null, cutOffCurrentWrite_Click);
            g = Group(page, new GroupBox(), "grp_soc");
            Row(g, "lb_P_SOC_CUT_OFF", discharge_cut_off_soc_input_field = T(), discharge_cut_off_soc_btn_read = B(), discharge_cut_off_soc_btn_write = B(), discharge_cut_off_soc_btn_read_Click, discharge_cut_off_soc_btn_write_Click);
            Row(g, "lb_P_SOC_DIS_REC", discharge_recovery_soc_input_field = T(), discharge_recovery_soc_btn_read = B(), discharge_recovery_soc_btn_write = B(), discharge_recovery_soc_btn_read_Click, discharge_recovery_soc_btn_write_Click);
            Row(g, "lb_P_SOC_C_B", charge_boost_soc_input_field = T(), charge_boost_soc_btn_read = B(), charge_boost_soc_btn_write = B(), charge_boost_soc_btn_read_Click, charge_boost_soc_btn_write_Click);
            Row(g, "lb_P_SOC_C_REC", charge_recovery_soc_input_field = T(), charge_recovery_soc_btn_read = B(), charge_recovery_soc_btn_write = B(), charge_recovery_soc_btn_read_Click, charge_recovery_soc_btn_write_Click);
            g = Group(page, GBPassiveLimit = new GroupBox(), "grp_passive_limit");
            Row(g, "lb_passiveLimit", TbPassiveLimit = T(), TbPassiveLimitRead = B(), TbPassiveLimitWrite = B(), TbPassiveLimitRead_Click, TbPassiveLimitWrite_Click);
            g = Group(page, GB_bmsManufacturer = new GroupBox(), "grp_brand");
            Row(g, "lb_BMS_M_BN", brand_name_input = T(), null, brand_name_write_btn = B(), null, brand_name_write_btn_Click);
            g = Group(page, GBInverter = new GroupBox(), "grp_inverter");
            Place(g, Caption("lb_inverter_485", 190), CB_Inverter_485 = Combo());
            Place(g, Caption("lb_inverter_can", 190), CB_Inverter_Can = Combo());
            Place(g, Btn(BtnInverterRead = B(), "read", BtnInverterRead_Click), Btn(BtnInverterWrite = B(), "write", BtnInverterWrite_Click));

            g = Group(page, groupBox23 = new GroupBox(), "grp_function");
            Checks(g, (CbProtectSocLow = new CheckBox(), "cb_soc_low_protect"), (CbPowerUpCapacity = new CheckBox(), "cb_power_up_capacity"),
                (CbCurrentLimitModule = new CheckBox(), "cb_current_limit_module"), (CbEqualization = new CheckBox(), "cb_equalization"),
                (CbBatteryFailure = new CheckBox(), "cb_battery_failure"), (CbChargeMatch = new CheckBox(), "cb_charge_match"),
                (CbForbidFire = new CheckBox(), "cb_forbid_fire"), (CbLowPressureSleep = new CheckBox(), "cb_low_pressure_sleep"),
                (CbStaticSleep = new CheckBox(), "cb_static_sleep"), (CbBuzzer = new CheckBox(), "cb_buzzer"),
                (CbLed = new CheckBox(), "cb_led"), (CbHeat = new CheckBox(), "cb_heat"),
                (CbTripUnit = new CheckBox(), "cb_trip_unit"), (CbSoftSwitch = new CheckBox(), "cb_soft_switch"));
            // 储能项目的限流方式: UpdateProductType 按产品类型显示整行 (宿主默认的产品类型 0 为换电, 先不显示)
            Place(g, LabelStorageEnergyLimit = Caption("lb_storage_energy_limit", 190), CBStorageEnergyLimit = Combo()).Visible = false;
            Place(g, Btn(BtnFunctionSettingRead = B(), "read", BtnFunctionSettingRead_Click), Btn(BtnFunctionSettingWrite = B(), "write", BtnFunctionSettingWrite_Click));

            g = Group(page, groupBox24 = new GroupBox(), "grp_protect_switch");
            Checks(g, (CbProtectTotalVoltageHigh = new CheckBox(), "cb_total_voltage_high"), (CbProtectTotalVoltageLow = new CheckBox(), "cb_total_voltage_low"),
                (CbProtectSingleHighVoltage = new CheckBox(), "cb_single_voltage_high"), (CbProtectSingleLowVoltage = new CheckBox(), "cb_single_voltage_low"),
                (CbProtectChargingOverCurrent = new CheckBox(), "cb_charge_over_current"), (CbProtectDischargeLevel1Overcurrent = new CheckBox(), "cb_discharge_over_current"),
                (CbProtectCellChargelTemp = new CheckBox(), "cb_charge_high_temp"), (CbProtectCellDischargelTemp = new CheckBox(), "cb_discharge_high_temp"),
                (CbProtectChargeCellLowTemp = new CheckBox(), "cb_charge_low_temp"), (CbProtectDischargeCellLowTemp = new CheckBox(), "cb_discharge_low_temp"),
                (CbProtectEnvHighTemp = new CheckBox(), "cb_env_high_temp"), (CbProtectEnvLowTemp = new CheckBox(), "cb_env_low_temp"),
                (CbProtectMosTemp = new CheckBox(), "cb_mos_temp"), (CbProtectBigVoltageDiff = new CheckBox(), "cb_voltage_diff"));
            Place(g, Btn(BtnProtectSettingRead = B(), "read", BtnProtectSettingRead_Click), Btn(BtnProtectSettingWrite = B(), "write", BtnProtectSettingWrite_Click));

            g = Group(page, groupBox25 = new GroupBox(), "grp_warn_switch");
            Checks(g, (CbWarnTotalVoltageHigh = new CheckBox(), "cb_total_voltage_high"), (CbWarnTotalVoltageLow = new CheckBox(), "cb_total_voltage_low"),
                (CbWarnSingleHighVoltage = new CheckBox(), "cb_single_voltage_high"), (CbWarnSingleLowVoltage = new CheckBox(), "cb_single_voltage_low"),
                (CbWarnChargingOverCurrent = new CheckBox(), "cb_charge_over_current"), (CbWarnDischargeLevel1Overcurrent = new CheckBox(), "cb_discharge_over_current"),
                (CbWarnCellChargelTemp = new CheckBox(), "cb_charge_high_temp"), (CbWarnCellDischargelTemp = new CheckBox(), "cb_discharge_high_temp"),
                (CbWarnChargeCellLowTemp = new CheckBox(), "cb_charge_low_temp"), (CbWarnDischargeCellLowTemp = new CheckBox(), "cb_discharge_low_temp"),
                (CbWarnEnvHighTemp = new CheckBox(), "cb_env_high_temp"), (CbWarnEnvLowTemp = new CheckBox(), "cb_env_low_temp"),
                (CbWarnMosTemp = new CheckBox(), "cb_mos_temp"), (CbWarnBigVoltageDiff = new CheckBox(), "cb_voltage_diff"),
                (CbWarnBSocLow = new CheckBox(), "cb_soc_low"));
            Place(g, Btn(BtnWarnSettingRead = B(), "read", BtnWarnSettingRead_Click), Btn(BtnWarnSettingWrite = B(), "write", BtnWarnSettingWrite_Click));

            // 标签页容器; 标签页的顺序就是 TabControl.SelectedIndex 0, 1, 2
            this.TabControl = new TabControl { Dock = DockStyle.Fill };
            this.TabControl.TabPages.AddRange(new[] { tabPage1, tabPage2, tabPage3 });

            // 工具栏
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
            bar.Controls.Add(Caption("lb_password", 60));
            bar.Controls.Add(TbPassword = new TextBox { Width = 100, PasswordChar = '*' });
            bar.Controls.Add(Btn(mBtn_Read = B(), "btn_read_param", mBtn_Read_Click, 110));
            bar.Controls.Add(Btn(mBtn_Write_Batch = B(), "btn_write_batch", mBtn_Write_Batch_Click, 110));
            bar.Controls.Add(Btn(BtnExportParam = B(), "btn_export_param", BtnExportParam_Click, 110));
            bar.Controls.Add(Btn(BtnImportParam = B(), "btn_import_param", BtnImportParam_Click, 110));
            bar.Controls.Add(Btn(BtnSetFactory = B(), "btn_set_factory", BtnRecovery_Click, 110));
            BtnSetFactory.Visible = false;

            this.Controls.Add(this.TabControl);
            this.Controls.Add(bar);
            this.ClientSize = new Size(1280, 800);
            this.Text = "BrivadorParamSettingForm";
            this.Load += BrivadorParamSettingForm_Load;
            this.TbPassword.TextChanged += TbPassword_TextChanged;
            this.ResumeLayout(false);
        }

        private static TextBox T() => new TextBox();

        private static Button B() => new Button();

        private static ComboBox Combo() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };

        private static Label Unit(string unit) => new Label { Text = unit, AutoSize = true, Margin = new Padding(3, 8, 3, 3) };

        // 文字控件: Tag 是语言表的键, 没有翻译时显示键本身
        private static Label Caption(string key, int width, Label label = null)
        {
            label = label ?? new Label();
            label.Tag = key;
            label.Text = key;
            label.Width = width;
            label.Margin = new Padding(3, 8, 3, 3);
            return label;
        }

        private static Button Btn(Button button, string key, EventHandler click, int width = 60)
        {
            if (button == null)
            {
                return null;
            }
            button.Tag = key;
            button.Text = key;
            button.Width = width;
            button.Click += click;
            return button;
        }

        private static TabPage Page(string key)
        {
            var page = new TabPage { Tag = key, Text = key };
            page.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true });
            return page;
        }

        // 分组放在标签页的流式面板里, 高度随行数增加
        private static GroupBox Group(TabPage page, GroupBox box, string key)
        {
            box.Tag = key;
            box.Text = key;
            box.Size = new Size(430, 30);
            page.Controls[0].Controls.Add(box);
            return box;
        }

        private static FlowLayoutPanel Place(GroupBox box, params Control[] controls)
        {
            var row = new FlowLayoutPanel { Location = new Point(6, box.Height - 10), Size = new Size(box.Width - 12, RowHeight), WrapContents = false };
            row.Controls.AddRange(controls.Where(c => c != null).ToArray());
            box.Controls.Add(row);
            box.Height += RowHeight;
            return row;
        }

        // 参数行: 名称, 输入框, 读取, 写入 (没有读取按钮的行传 null), 可带单位
        private static Label Row(GroupBox box, string key, TextBox input, Button read, Button write, EventHandler onRead, EventHandler onWrite, Label label = null, Label unit = null)
        {
            label = Caption(key, 190, label);
            input.Width = 90;
            Place(box, label, input, Btn(read, "read", onRead), Btn(write, "write", onWrite), unit);
            return label;
        }

        // 勾选框两个一行
        private static void Checks(GroupBox box, params (CheckBox check, string key)[] checks)
        {
            for (int i = 0; i < checks.Length; i += 2)
            {
                Place(box, checks.Skip(i).Take(2).Select(c => (Control)Check(c.check, c.key)).ToArray());
            }
        }

        private static CheckBox Check(CheckBox check, string key)
        {
            check.Tag = key;
            check.Text = key;
            check.Width = 200;
            return check;
        }
    }
}
