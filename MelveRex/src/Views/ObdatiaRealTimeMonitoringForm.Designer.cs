using System.Windows.Forms;
using BMS_PC_Display.Core;

namespace MelveRex.Views
{
    public partial class ObdatiaRealTimeMonitoringForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Builds the fixed layout; cell, temperature and status controls start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            TbRecycleTime = new System.Windows.Forms.TextBox();
            label10 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            TbFullCap = new System.Windows.Forms.TextBox();
            label12 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            TbSOH = new System.Windows.Forms.TextBox();
            label14 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            TbTotalCurrent = new System.Windows.Forms.TextBox();
            label16 = new System.Windows.Forms.Label();
            TbAddress = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            TbRemainingCap = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            TbSOC = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            TbTotalVoltage = new System.Windows.Forms.TextBox();
            LabTotalVoltage = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            TbSingleVol32 = new System.Windows.Forms.TextBox();
            LabSingleVol32 = new System.Windows.Forms.Label();
            TbSingleVol31 = new System.Windows.Forms.TextBox();
            LabSingleVol31 = new System.Windows.Forms.Label();
            TbSingleVol30 = new System.Windows.Forms.TextBox();
            LabSingleVol30 = new System.Windows.Forms.Label();
            TbSingleVol29 = new System.Windows.Forms.TextBox();
            LabSingleVol29 = new System.Windows.Forms.Label();
            TbSingleVol28 = new System.Windows.Forms.TextBox();
            LabSingleVol28 = new System.Windows.Forms.Label();
            TbSingleVol27 = new System.Windows.Forms.TextBox();
            LabSingleVol27 = new System.Windows.Forms.Label();
            TbSingleVol26 = new System.Windows.Forms.TextBox();
            LabSingleVol26 = new System.Windows.Forms.Label();
            TbSingleVol25 = new System.Windows.Forms.TextBox();
            LabSingleVol25 = new System.Windows.Forms.Label();
            TbSingleVol24 = new System.Windows.Forms.TextBox();
            LabSingleVol24 = new System.Windows.Forms.Label();
            TbSingleVol23 = new System.Windows.Forms.TextBox();
            LabSingleVol23 = new System.Windows.Forms.Label();
            TbSingleVol22 = new System.Windows.Forms.TextBox();
            LabSingleVol22 = new System.Windows.Forms.Label();
            TbSingleVol21 = new System.Windows.Forms.TextBox();
            LabSingleVol21 = new System.Windows.Forms.Label();
            TbSingleVol20 = new System.Windows.Forms.TextBox();
            LabSingleVol20 = new System.Windows.Forms.Label();
            TbSingleVol19 = new System.Windows.Forms.TextBox();
            LabSingleVol19 = new System.Windows.Forms.Label();
            TbSingleVol18 = new System.Windows.Forms.TextBox();
            LabSingleVol18 = new System.Windows.Forms.Label();
            TbSingleVol17 = new System.Windows.Forms.TextBox();
            LabSingleVol17 = new System.Windows.Forms.Label();
            TbSingleVol16 = new System.Windows.Forms.TextBox();
            LabSingleVol16 = new System.Windows.Forms.Label();
            TbSingleVol15 = new System.Windows.Forms.TextBox();
            LabSingleVol15 = new System.Windows.Forms.Label();
            TbSingleVol14 = new System.Windows.Forms.TextBox();
            LabSingleVol14 = new System.Windows.Forms.Label();
            TbSingleVol13 = new System.Windows.Forms.TextBox();
            LabSingleVol13 = new System.Windows.Forms.Label();
            TbSingleVol12 = new System.Windows.Forms.TextBox();
            LabSingleVol12 = new System.Windows.Forms.Label();
            TbSingleVol11 = new System.Windows.Forms.TextBox();
            LabSingleVol11 = new System.Windows.Forms.Label();
            TbSingleVol10 = new System.Windows.Forms.TextBox();
            LabSingleVol10 = new System.Windows.Forms.Label();
            TbSingleVol9 = new System.Windows.Forms.TextBox();
            LabSingleVol9 = new System.Windows.Forms.Label();
            TbSingleVol8 = new System.Windows.Forms.TextBox();
            LabSingleVol8 = new System.Windows.Forms.Label();
            TbSingleVol7 = new System.Windows.Forms.TextBox();
            LabSingleVol7 = new System.Windows.Forms.Label();
            TbSingleVol6 = new System.Windows.Forms.TextBox();
            LabSingleVol6 = new System.Windows.Forms.Label();
            TbSingleVol5 = new System.Windows.Forms.TextBox();
            LabSingleVol5 = new System.Windows.Forms.Label();
            TbSingleVol4 = new System.Windows.Forms.TextBox();
            LabSingleVol4 = new System.Windows.Forms.Label();
            TbSingleVol3 = new System.Windows.Forms.TextBox();
            LabSingleVol3 = new System.Windows.Forms.Label();
            TbSingleVol2 = new System.Windows.Forms.TextBox();
            LabSingleVol2 = new System.Windows.Forms.Label();
            TbSingleVol1 = new System.Windows.Forms.TextBox();
            LabSingleVol1 = new System.Windows.Forms.Label();
            TbMaxVolDiff = new System.Windows.Forms.TextBox();
            label9 = new System.Windows.Forms.Label();
            TbLowestVol = new System.Windows.Forms.TextBox();
            TbLowestVolIndex = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            TbHighestVol = new System.Windows.Forms.TextBox();
            TbHighestVolIndex = new System.Windows.Forms.TextBox();
            label17 = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            TbTemperature7 = new System.Windows.Forms.TextBox();
            LabTemperature7 = new System.Windows.Forms.Label();
            TbTemperature6 = new System.Windows.Forms.TextBox();
            LabTemperature6 = new System.Windows.Forms.Label();
            TbTemperatureAir = new System.Windows.Forms.TextBox();
            TbTemperatureMos = new System.Windows.Forms.TextBox();
            LabTemperatureAir = new System.Windows.Forms.Label();
            LabTemperature1 = new System.Windows.Forms.Label();
            TbTemperature1 = new System.Windows.Forms.TextBox();
            LabTemperatureMos = new System.Windows.Forms.Label();
            LabTemperature2 = new System.Windows.Forms.Label();
            TbTemperatureDiff = new System.Windows.Forms.TextBox();
            TbTemperature2 = new System.Windows.Forms.TextBox();
            label52 = new System.Windows.Forms.Label();
            LabTemperature3 = new System.Windows.Forms.Label();
            TbTemperature5 = new System.Windows.Forms.TextBox();
            TbTemperature3 = new System.Windows.Forms.TextBox();
            LabTemperature5 = new System.Windows.Forms.Label();
            LabTemperature4 = new System.Windows.Forms.Label();
            TbTemperature4 = new System.Windows.Forms.TextBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            label58 = new System.Windows.Forms.Label();
            TbBatteryCode = new System.Windows.Forms.TextBox();
            label59 = new System.Windows.Forms.Label();
            TbHardwareVersion = new System.Windows.Forms.TextBox();
            LbLastUpdateTime = new System.Windows.Forms.Label();
            TbLastUpdateTime = new System.Windows.Forms.TextBox();
            TbSoftwareVersion = new System.Windows.Forms.TextBox();
            label64 = new System.Windows.Forms.Label();
            TbSn2 = new System.Windows.Forms.TextBox();
            label60 = new System.Windows.Forms.Label();
            label61 = new System.Windows.Forms.Label();
            TbFirmware = new System.Windows.Forms.TextBox();
            TbDtuSw = new System.Windows.Forms.TextBox();
            label62 = new System.Windows.Forms.Label();
            groupBoxOutput = new System.Windows.Forms.GroupBox();
            LabOutputVoltage = new System.Windows.Forms.Label();
            TbOutputVoltage = new System.Windows.Forms.TextBox();
            LabOutputVoltageUnit = new System.Windows.Forms.Label();
            LabOutputCurrent = new System.Windows.Forms.Label();
            TbOutputCurrent = new System.Windows.Forms.TextBox();
            LabOutputCurrentUnit = new System.Windows.Forms.Label();
            LabOutputEfficiency = new System.Windows.Forms.Label();
            TbOutputEfficiency = new System.Windows.Forms.TextBox();
            LabOutputEfficiencyUnit = new System.Windows.Forms.Label();
            groupBox5 = new System.Windows.Forms.GroupBox();
            LabCanName = new System.Windows.Forms.Label();
            BtnMonitor = new System.Windows.Forms.Button();
            BtnSerialPort = new System.Windows.Forms.Button();
            pollingCheckbox = new System.Windows.Forms.CheckBox();
            CbIntervalTime = new System.Windows.Forms.ComboBox();
            label66 = new System.Windows.Forms.Label();
            CbBaudRate = new System.Windows.Forms.ComboBox();
            label65 = new System.Windows.Forms.Label();
            CbSerialPort = new System.Windows.Forms.ComboBox();
            LabPortName = new System.Windows.Forms.Label();
            GbEnergyStorageChangeAddress = new System.Windows.Forms.GroupBox();
            BtnChangeAddress = new System.Windows.Forms.Button();
            CbChangeAddress = new System.Windows.Forms.ComboBox();
            groupBox6 = new System.Windows.Forms.GroupBox();
            LabTripUnit = new System.Windows.Forms.Label();
            LabBalance = new System.Windows.Forms.Label();
            LabFullCharge = new System.Windows.Forms.Label();
            LabCharger = new System.Windows.Forms.Label();
            LabPrechargeMos = new System.Windows.Forms.Label();
            LabHit = new System.Windows.Forms.Label();
            LabLimiting = new System.Windows.Forms.Label();
            LabDisChargeValid = new System.Windows.Forms.Label();
            LabChargeValid = new System.Windows.Forms.Label();
            LabStateDisChargeMos = new System.Windows.Forms.Label();
            LabStateChargeMos = new System.Windows.Forms.Label();
            LabForbidFire = new System.Windows.Forms.Label();
            LabChargePair = new System.Windows.Forms.Label();
            groupBox7 = new System.Windows.Forms.GroupBox();
            TbFaultNotice = new System.Windows.Forms.RichTextBox();
            groupBox8 = new System.Windows.Forms.GroupBox();
            TbWarnNotice = new System.Windows.Forms.RichTextBox();
            groupBox9 = new System.Windows.Forms.GroupBox();
            TbProtectNotice = new System.Windows.Forms.RichTextBox();
            groupBox10 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            BtnClearFault = new System.Windows.Forms.Button();
            BtnReboot = new System.Windows.Forms.Button();
            label82 = new System.Windows.Forms.Label();
            BtnSleep = new System.Windows.Forms.Button();
            label81 = new System.Windows.Forms.Label();
            BtnDisconnectDischargeMos = new System.Windows.Forms.Button();
            BtnConnectDischargeMos = new System.Windows.Forms.Button();
            label80 = new System.Windows.Forms.Label();
            BtnDisconnectChargeMos = new System.Windows.Forms.Button();
            BtnConnectChargeMos = new System.Windows.Forms.Button();
            label79 = new System.Windows.Forms.Label();
            GbPack = new System.Windows.Forms.GroupBox();
            BtnPack32 = new System.Windows.Forms.RadioButton();
            BtnPack31 = new System.Windows.Forms.RadioButton();
            BtnPack30 = new System.Windows.Forms.RadioButton();
            BtnPack29 = new System.Windows.Forms.RadioButton();
            BtnPack28 = new System.Windows.Forms.RadioButton();
            BtnPack27 = new System.Windows.Forms.RadioButton();
            BtnPack13 = new System.Windows.Forms.RadioButton();
            BtnPack26 = new System.Windows.Forms.RadioButton();
            BtnPack12 = new System.Windows.Forms.RadioButton();
            BtnPack25 = new System.Windows.Forms.RadioButton();
            BtnPack11 = new System.Windows.Forms.RadioButton();
            BtnPack24 = new System.Windows.Forms.RadioButton();
            BtnPack10 = new System.Windows.Forms.RadioButton();
            BtnPack23 = new System.Windows.Forms.RadioButton();
            BtnPack9 = new System.Windows.Forms.RadioButton();
            BtnPack22 = new System.Windows.Forms.RadioButton();
            BtnPack8 = new System.Windows.Forms.RadioButton();
            BtnPack21 = new System.Windows.Forms.RadioButton();
            BtnPack7 = new System.Windows.Forms.RadioButton();
            BtnPack20 = new System.Windows.Forms.RadioButton();
            BtnPack6 = new System.Windows.Forms.RadioButton();
            BtnPack19 = new System.Windows.Forms.RadioButton();
            BtnPack5 = new System.Windows.Forms.RadioButton();
            BtnPack18 = new System.Windows.Forms.RadioButton();
            BtnPack4 = new System.Windows.Forms.RadioButton();
            BtnPack17 = new System.Windows.Forms.RadioButton();
            BtnPack3 = new System.Windows.Forms.RadioButton();
            BtnPack16 = new System.Windows.Forms.RadioButton();
            BtnPack2 = new System.Windows.Forms.RadioButton();
            BtnPack15 = new System.Windows.Forms.RadioButton();
            BtnPack1 = new System.Windows.Forms.RadioButton();
            BtnPack14 = new System.Windows.Forms.RadioButton();
            BtnPackAuto = new System.Windows.Forms.Button();
            LabBmsTime = new System.Windows.Forms.Label();
            PbLoadProgress = new FenvoNo.Widgets.ProgressBarEx();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBoxOutput.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox5.SuspendLayout();
            GbEnergyStorageChangeAddress.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox8.SuspendLayout();
            groupBox9.SuspendLayout();
            groupBox10.SuspendLayout();
            GbPack.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(TbRecycleTime);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(TbFullCap);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(TbSOH);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(label15);
            groupBox1.Controls.Add(TbTotalCurrent);
            groupBox1.Controls.Add(label16);
            groupBox1.Controls.Add(TbAddress);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(TbRemainingCap);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(TbSOC);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(TbTotalVoltage);
            groupBox1.Controls.Add(LabTotalVoltage);
            groupBox1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox1.Location = new System.Drawing.Point(4, 14);
            groupBox1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox1.Size = new System.Drawing.Size(1395, 163);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Tag = "groupBox_Pack_P";
            groupBox1.Text = "电池信息";
            // 
            // TbRecycleTime
            // 
            TbRecycleTime.Location = new System.Drawing.Point(1230, 103);
            TbRecycleTime.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbRecycleTime.Name = "TbRecycleTime";
            TbRecycleTime.ReadOnly = true;
            TbRecycleTime.Size = new System.Drawing.Size(105, 35);
            TbRecycleTime.TabIndex = 22;
            TbRecycleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label10
            // 
            label10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label10.Location = new System.Drawing.Point(1091, 105);
            label10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(138, 33);
            label10.TabIndex = 21;
            label10.Tag = "label_Pack_P8";
            label10.Text = "循环次数";
            label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label11.Location = new System.Drawing.Point(1023, 108);
            label11.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(38, 25);
            label11.TabIndex = 20;
            label11.Text = "AH";
            // 
            // TbFullCap
            // 
            TbFullCap.Location = new System.Drawing.Point(906, 102);
            TbFullCap.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbFullCap.Name = "TbFullCap";
            TbFullCap.ReadOnly = true;
            TbFullCap.Size = new System.Drawing.Size(105, 35);
            TbFullCap.TabIndex = 19;
            TbFullCap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            TbFullCap.TextChanged += TbFullCap_TextChanged;
            // 
            // label12
            // 
            label12.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label12.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label12.Location = new System.Drawing.Point(676, 105);
            label12.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(226, 33);
            label12.TabIndex = 18;
            label12.Tag = "label_Pack_P6";
            label12.Text = "满充容量";
            label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label13.Location = new System.Drawing.Point(638, 107);
            label13.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(25, 25);
            label13.TabIndex = 17;
            label13.Text = "%";
            // 
            // TbSOH
            // 
            TbSOH.Location = new System.Drawing.Point(521, 100);
            TbSOH.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSOH.Name = "TbSOH";
            TbSOH.ReadOnly = true;
            TbSOH.Size = new System.Drawing.Size(105, 35);
            TbSOH.TabIndex = 16;
            TbSOH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label14
            // 
            label14.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label14.Location = new System.Drawing.Point(455, 105);
            label14.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(51, 33);
            label14.TabIndex = 15;
            label14.Tag = "label_Pack_P4";
            label14.Text = "SOH";
            label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label15.Location = new System.Drawing.Point(321, 108);
            label15.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(25, 25);
            label15.TabIndex = 14;
            label15.Text = "A";
            // 
            // TbTotalCurrent
            // 
            TbTotalCurrent.Location = new System.Drawing.Point(204, 102);
            TbTotalCurrent.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTotalCurrent.Name = "TbTotalCurrent";
            TbTotalCurrent.ReadOnly = true;
            TbTotalCurrent.Size = new System.Drawing.Size(105, 35);
            TbTotalCurrent.TabIndex = 13;
            TbTotalCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            TbTotalCurrent.TextChanged += TbTotalCurrent_TextChanged;
            // 
            // label16
            // 
            label16.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label16.Location = new System.Drawing.Point(13, 105);
            label16.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(176, 33);
            label16.TabIndex = 12;
            label16.Tag = "label_Pack_P2";
            label16.Text = "总电流";
            label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbAddress
            // 
            TbAddress.Location = new System.Drawing.Point(1230, 42);
            TbAddress.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbAddress.Name = "TbAddress";
            TbAddress.ReadOnly = true;
            TbAddress.Size = new System.Drawing.Size(105, 35);
            TbAddress.TabIndex = OUTPUT_BOX_GAP;
            TbAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label8
            // 
            label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label8.Location = new System.Drawing.Point(1093, 44);
            label8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(138, 33);
            label8.TabIndex = 9;
            label8.Tag = "label_Pack_P7";
            label8.Text = "地址";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label5.Location = new System.Drawing.Point(1023, 47);
            label5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(38, 25);
            label5.TabIndex = 8;
            label5.Text = "AH";
            // 
            // TbRemainingCap
            // 
            TbRemainingCap.Location = new System.Drawing.Point(906, 40);
            TbRemainingCap.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbRemainingCap.Name = "TbRemainingCap";
            TbRemainingCap.ReadOnly = true;
            TbRemainingCap.Size = new System.Drawing.Size(105, 35);
            TbRemainingCap.TabIndex = 7;
            TbRemainingCap.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            TbRemainingCap.TextChanged += TbRemainingCap_TextChanged;
            // 
            // label6
            // 
            label6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            label6.Location = new System.Drawing.Point(678, 44);
            label6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label6.Name = "label6";
            label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label6.Size = new System.Drawing.Size(226, 33);
            label6.TabIndex = 6;
            label6.Tag = "label_Pack_P5";
            label6.Text = "剩余容量";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label3.Location = new System.Drawing.Point(638, 46);
            label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(25, 25);
            label3.TabIndex = 5;
            label3.Text = "%";
            // 
            // TbSOC
            // 
            TbSOC.Location = new System.Drawing.Point(521, 38);
            TbSOC.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSOC.Name = "TbSOC";
            TbSOC.ReadOnly = true;
            TbSOC.Size = new System.Drawing.Size(105, 35);
            TbSOC.TabIndex = 4;
            TbSOC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            label4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label4.Location = new System.Drawing.Point(455, 44);
            label4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(51, 33);
            label4.TabIndex = 3;
            label4.Tag = "label_Pack_P3";
            label4.Text = "SOC";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label2.Location = new System.Drawing.Point(321, 47);
            label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(25, 25);
            label2.TabIndex = 2;
            label2.Text = "V";
            // 
            // TbTotalVoltage
            // 
            TbTotalVoltage.Location = new System.Drawing.Point(204, 40);
            TbTotalVoltage.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTotalVoltage.Name = "TbTotalVoltage";
            TbTotalVoltage.ReadOnly = true;
            TbTotalVoltage.Size = new System.Drawing.Size(105, 35);
            TbTotalVoltage.TabIndex = 1;
            TbTotalVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTotalVoltage
            // 
            LabTotalVoltage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTotalVoltage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            LabTotalVoltage.Location = new System.Drawing.Point(13, 44);
            LabTotalVoltage.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTotalVoltage.Name = "LabTotalVoltage";
            LabTotalVoltage.Size = new System.Drawing.Size(176, 33);
            LabTotalVoltage.TabIndex = 0;
            LabTotalVoltage.Tag = "label_Pack_P1";
            LabTotalVoltage.Text = "总电压";
            LabTotalVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(TbSingleVol32);
            groupBox2.Controls.Add(LabSingleVol32);
            groupBox2.Controls.Add(TbSingleVol31);
            groupBox2.Controls.Add(LabSingleVol31);
            groupBox2.Controls.Add(TbSingleVol30);
            groupBox2.Controls.Add(LabSingleVol30);
            groupBox2.Controls.Add(TbSingleVol29);
            groupBox2.Controls.Add(LabSingleVol29);
            groupBox2.Controls.Add(TbSingleVol28);
            groupBox2.Controls.Add(LabSingleVol28);
            groupBox2.Controls.Add(TbSingleVol27);
            groupBox2.Controls.Add(LabSingleVol27);
            groupBox2.Controls.Add(TbSingleVol26);
            groupBox2.Controls.Add(LabSingleVol26);
            groupBox2.Controls.Add(TbSingleVol25);
            groupBox2.Controls.Add(LabSingleVol25);
            groupBox2.Controls.Add(TbSingleVol24);
            groupBox2.Controls.Add(LabSingleVol24);
            groupBox2.Controls.Add(TbSingleVol23);
            groupBox2.Controls.Add(LabSingleVol23);
            groupBox2.Controls.Add(TbSingleVol22);
            groupBox2.Controls.Add(LabSingleVol22);
            groupBox2.Controls.Add(TbSingleVol21);
            groupBox2.Controls.Add(LabSingleVol21);
            groupBox2.Controls.Add(TbSingleVol20);
            groupBox2.Controls.Add(LabSingleVol20);
            groupBox2.Controls.Add(TbSingleVol19);
            groupBox2.Controls.Add(LabSingleVol19);
            groupBox2.Controls.Add(TbSingleVol18);
            groupBox2.Controls.Add(LabSingleVol18);
            groupBox2.Controls.Add(TbSingleVol17);
            groupBox2.Controls.Add(LabSingleVol17);
            groupBox2.Controls.Add(TbSingleVol16);
            groupBox2.Controls.Add(LabSingleVol16);
            groupBox2.Controls.Add(TbSingleVol15);
            groupBox2.Controls.Add(LabSingleVol15);
            groupBox2.Controls.Add(TbSingleVol14);
            groupBox2.Controls.Add(LabSingleVol14);
            groupBox2.Controls.Add(TbSingleVol13);
            groupBox2.Controls.Add(LabSingleVol13);
            groupBox2.Controls.Add(TbSingleVol12);
            groupBox2.Controls.Add(LabSingleVol12);
            groupBox2.Controls.Add(TbSingleVol11);
            groupBox2.Controls.Add(LabSingleVol11);
            groupBox2.Controls.Add(TbSingleVol10);
            groupBox2.Controls.Add(LabSingleVol10);
            groupBox2.Controls.Add(TbSingleVol9);
            groupBox2.Controls.Add(LabSingleVol9);
            groupBox2.Controls.Add(TbSingleVol8);
            groupBox2.Controls.Add(LabSingleVol8);
            groupBox2.Controls.Add(TbSingleVol7);
            groupBox2.Controls.Add(LabSingleVol7);
            groupBox2.Controls.Add(TbSingleVol6);
            groupBox2.Controls.Add(LabSingleVol6);
            groupBox2.Controls.Add(TbSingleVol5);
            groupBox2.Controls.Add(LabSingleVol5);
            groupBox2.Controls.Add(TbSingleVol4);
            groupBox2.Controls.Add(LabSingleVol4);
            groupBox2.Controls.Add(TbSingleVol3);
            groupBox2.Controls.Add(LabSingleVol3);
            groupBox2.Controls.Add(TbSingleVol2);
            groupBox2.Controls.Add(LabSingleVol2);
            groupBox2.Controls.Add(TbSingleVol1);
            groupBox2.Controls.Add(LabSingleVol1);
            groupBox2.Controls.Add(TbMaxVolDiff);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(TbLowestVol);
            groupBox2.Controls.Add(TbLowestVolIndex);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(TbHighestVol);
            groupBox2.Controls.Add(TbHighestVolIndex);
            groupBox2.Controls.Add(label17);
            groupBox2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox2.Location = new System.Drawing.Point(4, 197);
            groupBox2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox2.Name = "groupBox2";
            groupBox2.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox2.Size = new System.Drawing.Size(1395, GROUPBOX_CELL_HEIGHT_R3);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Tag = "groupBox_cell";
            groupBox2.Text = "单体电压(mV)";
            groupBoxOutput.Controls.Add(LabOutputVoltage);
            groupBoxOutput.Controls.Add(TbOutputVoltage);
            groupBoxOutput.Controls.Add(LabOutputVoltageUnit);
            groupBoxOutput.Controls.Add(LabOutputCurrent);
            groupBoxOutput.Controls.Add(TbOutputCurrent);
            groupBoxOutput.Controls.Add(LabOutputCurrentUnit);
            groupBoxOutput.Controls.Add(LabOutputEfficiency);
            groupBoxOutput.Controls.Add(TbOutputEfficiency);
            groupBoxOutput.Controls.Add(LabOutputEfficiencyUnit);
            groupBoxOutput.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBoxOutput.Location = new System.Drawing.Point(4, 516);
            groupBoxOutput.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBoxOutput.Name = "groupBoxOutput";
            groupBoxOutput.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBoxOutput.Size = new System.Drawing.Size(1395, 193);
            groupBoxOutput.TabIndex = 11;
            groupBoxOutput.TabStop = false;
            groupBoxOutput.Tag = "groupBox_output";
            groupBoxOutput.Text = "输出信息";
            groupBoxOutput.Visible = false;
            // 
            // LabOutputVoltage
            // 
            LabOutputVoltage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputVoltage.Location = new System.Drawing.Point(13, 96);
            LabOutputVoltage.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputVoltage.Name = "LabOutputVoltage";
            LabOutputVoltage.Size = new System.Drawing.Size(176, 33);
            LabOutputVoltage.TabIndex = 1;
            LabOutputVoltage.Tag = "label_output_voltage";
            LabOutputVoltage.Text = "输出电压";
            LabOutputVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbOutputVoltage
            // 
            TbOutputVoltage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbOutputVoltage.Location = new System.Drawing.Point(204, 92);
            TbOutputVoltage.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbOutputVoltage.Name = "TbOutputVoltage";
            TbOutputVoltage.ReadOnly = true;
            TbOutputVoltage.Size = new System.Drawing.Size(105, 35);
            TbOutputVoltage.TabIndex = 2;
            TbOutputVoltage.Text = "0";
            TbOutputVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabOutputVoltageUnit
            // 
            LabOutputVoltageUnit.AutoSize = true;
            LabOutputVoltageUnit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputVoltageUnit.Location = new System.Drawing.Point(321, 99);
            LabOutputVoltageUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputVoltageUnit.Name = "LabOutputVoltageUnit";
            LabOutputVoltageUnit.Size = new System.Drawing.Size(25, 25);
            LabOutputVoltageUnit.TabIndex = 3;
            LabOutputVoltageUnit.Text = "V";
            // 
            // LabOutputCurrent
            // 
            LabOutputCurrent.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputCurrent.Location = new System.Drawing.Point(350, 96);
            LabOutputCurrent.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputCurrent.Name = "LabOutputCurrent";
            LabOutputCurrent.Size = new System.Drawing.Size(156, 33);
            LabOutputCurrent.TabIndex = 4;
            LabOutputCurrent.Tag = "label_output_current";
            LabOutputCurrent.Text = "输出电流";
            LabOutputCurrent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbOutputCurrent
            // 
            TbOutputCurrent.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbOutputCurrent.Location = new System.Drawing.Point(521, 92);
            TbOutputCurrent.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbOutputCurrent.Name = "TbOutputCurrent";
            TbOutputCurrent.ReadOnly = true;
            TbOutputCurrent.Size = new System.Drawing.Size(105, 35);
            TbOutputCurrent.TabIndex = 5;
            TbOutputCurrent.Text = "0";
            TbOutputCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabOutputCurrentUnit
            // 
            LabOutputCurrentUnit.AutoSize = true;
            LabOutputCurrentUnit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputCurrentUnit.Location = new System.Drawing.Point(638, 99);
            LabOutputCurrentUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputCurrentUnit.Name = "LabOutputCurrentUnit";
            LabOutputCurrentUnit.Size = new System.Drawing.Size(25, 25);
            LabOutputCurrentUnit.TabIndex = 6;
            LabOutputCurrentUnit.Text = "A";
            // 
            // LabOutputEfficiency
            // 
            LabOutputEfficiency.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputEfficiency.Location = new System.Drawing.Point(678, 96);
            LabOutputEfficiency.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputEfficiency.Name = "LabOutputEfficiency";
            LabOutputEfficiency.Size = new System.Drawing.Size(226, 33);
            LabOutputEfficiency.TabIndex = 7;
            LabOutputEfficiency.Tag = "label_output_efficiency";
            LabOutputEfficiency.Text = "转换效率";
            LabOutputEfficiency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbOutputEfficiency
            // 
            TbOutputEfficiency.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbOutputEfficiency.Location = new System.Drawing.Point(906, 92);
            TbOutputEfficiency.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbOutputEfficiency.Name = "TbOutputEfficiency";
            TbOutputEfficiency.ReadOnly = true;
            TbOutputEfficiency.Size = new System.Drawing.Size(105, 35);
            TbOutputEfficiency.TabIndex = 8;
            TbOutputEfficiency.Text = "0";
            TbOutputEfficiency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabOutputEfficiencyUnit
            // 
            LabOutputEfficiencyUnit.AutoSize = true;
            LabOutputEfficiencyUnit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabOutputEfficiencyUnit.Location = new System.Drawing.Point(1023, 99);
            LabOutputEfficiencyUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabOutputEfficiencyUnit.Name = "LabOutputEfficiencyUnit";
            LabOutputEfficiencyUnit.Size = new System.Drawing.Size(25, 25);
            LabOutputEfficiencyUnit.TabIndex = 9;
            LabOutputEfficiencyUnit.Text = "%";
            // 
            // TbSingleVol32
            // 
            TbSingleVol32.Enabled = false;
            TbSingleVol32.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol32.Location = new System.Drawing.Point(1243, 446);
            TbSingleVol32.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol32.Name = "TbSingleVol32";
            TbSingleVol32.ReadOnly = true;
            TbSingleVol32.Size = new System.Drawing.Size(112, 35);
            TbSingleVol32.TabIndex = 72;
            TbSingleVol32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol32
            // 
            LabSingleVol32.Enabled = false;
            LabSingleVol32.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol32.Location = new System.Drawing.Point(1109, 452);
            LabSingleVol32.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol32.Name = "LabSingleVol32";
            LabSingleVol32.Size = new System.Drawing.Size(114, 24);
            LabSingleVol32.TabIndex = 71;
            LabSingleVol32.Tag = "label_cell32";
            LabSingleVol32.Text = "电池32";
            LabSingleVol32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol31
            // 
            TbSingleVol31.Enabled = false;
            TbSingleVol31.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol31.Location = new System.Drawing.Point(911, 446);
            TbSingleVol31.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol31.Name = "TbSingleVol31";
            TbSingleVol31.ReadOnly = true;
            TbSingleVol31.Size = new System.Drawing.Size(112, 35);
            TbSingleVol31.TabIndex = 70;
            TbSingleVol31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol31
            // 
            LabSingleVol31.Enabled = false;
            LabSingleVol31.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol31.Location = new System.Drawing.Point(776, 452);
            LabSingleVol31.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol31.Name = "LabSingleVol31";
            LabSingleVol31.Size = new System.Drawing.Size(114, 24);
            LabSingleVol31.TabIndex = 69;
            LabSingleVol31.Tag = "label_cell31";
            LabSingleVol31.Text = "电池31";
            LabSingleVol31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol30
            // 
            TbSingleVol30.Enabled = false;
            TbSingleVol30.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol30.Location = new System.Drawing.Point(515, 446);
            TbSingleVol30.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol30.Name = "TbSingleVol30";
            TbSingleVol30.ReadOnly = true;
            TbSingleVol30.Size = new System.Drawing.Size(112, 35);
            TbSingleVol30.TabIndex = 68;
            TbSingleVol30.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol30
            // 
            LabSingleVol30.Enabled = false;
            LabSingleVol30.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol30.Location = new System.Drawing.Point(383, 452);
            LabSingleVol30.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol30.Name = "LabSingleVol30";
            LabSingleVol30.Size = new System.Drawing.Size(114, 24);
            LabSingleVol30.TabIndex = 67;
            LabSingleVol30.Tag = "label_cell30";
            LabSingleVol30.Text = "电池30";
            LabSingleVol30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol29
            // 
            TbSingleVol29.Enabled = false;
            TbSingleVol29.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol29.Location = new System.Drawing.Point(138, 446);
            TbSingleVol29.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol29.Name = "TbSingleVol29";
            TbSingleVol29.ReadOnly = true;
            TbSingleVol29.Size = new System.Drawing.Size(112, 35);
            TbSingleVol29.TabIndex = 66;
            TbSingleVol29.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol29
            // 
            LabSingleVol29.Enabled = false;
            LabSingleVol29.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol29.Location = new System.Drawing.Point(15, 452);
            LabSingleVol29.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol29.Name = "LabSingleVol29";
            LabSingleVol29.Size = new System.Drawing.Size(114, 24);
            LabSingleVol29.TabIndex = 65;
            LabSingleVol29.Tag = "label_cell29";
            LabSingleVol29.Text = "电池29";
            LabSingleVol29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol28
            // 
            TbSingleVol28.Enabled = false;
            TbSingleVol28.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol28.Location = new System.Drawing.Point(1243, 396);
            TbSingleVol28.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol28.Name = "TbSingleVol28";
            TbSingleVol28.ReadOnly = true;
            TbSingleVol28.Size = new System.Drawing.Size(112, 35);
            TbSingleVol28.TabIndex = 64;
            TbSingleVol28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol28
            // 
            LabSingleVol28.Enabled = false;
            LabSingleVol28.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol28.Location = new System.Drawing.Point(1109, 401);
            LabSingleVol28.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol28.Name = "LabSingleVol28";
            LabSingleVol28.Size = new System.Drawing.Size(114, 24);
            LabSingleVol28.TabIndex = 63;
            LabSingleVol28.Tag = "label_cell28";
            LabSingleVol28.Text = "电池28";
            LabSingleVol28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol27
            // 
            TbSingleVol27.Enabled = false;
            TbSingleVol27.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol27.Location = new System.Drawing.Point(911, 396);
            TbSingleVol27.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol27.Name = "TbSingleVol27";
            TbSingleVol27.ReadOnly = true;
            TbSingleVol27.Size = new System.Drawing.Size(112, 35);
            TbSingleVol27.TabIndex = 62;
            TbSingleVol27.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol27
            // 
            LabSingleVol27.Enabled = false;
            LabSingleVol27.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol27.Location = new System.Drawing.Point(776, 401);
            LabSingleVol27.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol27.Name = "LabSingleVol27";
            LabSingleVol27.Size = new System.Drawing.Size(114, 24);
            LabSingleVol27.TabIndex = 61;
            LabSingleVol27.Tag = "label_cell27";
            LabSingleVol27.Text = "电池27";
            LabSingleVol27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol26
            // 
            TbSingleVol26.Enabled = false;
            TbSingleVol26.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol26.Location = new System.Drawing.Point(515, 396);
            TbSingleVol26.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol26.Name = "TbSingleVol26";
            TbSingleVol26.ReadOnly = true;
            TbSingleVol26.Size = new System.Drawing.Size(112, 35);
            TbSingleVol26.TabIndex = 60;
            TbSingleVol26.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol26
            // 
            LabSingleVol26.Enabled = false;
            LabSingleVol26.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol26.Location = new System.Drawing.Point(383, 401);
            LabSingleVol26.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol26.Name = "LabSingleVol26";
            LabSingleVol26.Size = new System.Drawing.Size(114, 24);
            LabSingleVol26.TabIndex = 59;
            LabSingleVol26.Tag = "label_cell26";
            LabSingleVol26.Text = "电池26";
            LabSingleVol26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol25
            // 
            TbSingleVol25.Enabled = false;
            TbSingleVol25.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol25.Location = new System.Drawing.Point(138, 396);
            TbSingleVol25.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol25.Name = "TbSingleVol25";
            TbSingleVol25.ReadOnly = true;
            TbSingleVol25.Size = new System.Drawing.Size(112, 35);
            TbSingleVol25.TabIndex = 58;
            TbSingleVol25.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol25
            // 
            LabSingleVol25.Enabled = false;
            LabSingleVol25.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol25.Location = new System.Drawing.Point(15, 401);
            LabSingleVol25.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol25.Name = "LabSingleVol25";
            LabSingleVol25.Size = new System.Drawing.Size(114, 24);
            LabSingleVol25.TabIndex = 57;
            LabSingleVol25.Tag = "label_cell25";
            LabSingleVol25.Text = "电池25";
            LabSingleVol25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol24
            // 
            TbSingleVol24.Enabled = false;
            TbSingleVol24.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol24.Location = new System.Drawing.Point(1243, 345);
            TbSingleVol24.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol24.Name = "TbSingleVol24";
            TbSingleVol24.ReadOnly = true;
            TbSingleVol24.Size = new System.Drawing.Size(112, 35);
            TbSingleVol24.TabIndex = 56;
            TbSingleVol24.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol24
            // 
            LabSingleVol24.Enabled = false;
            LabSingleVol24.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol24.Location = new System.Drawing.Point(1109, 350);
            LabSingleVol24.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol24.Name = "LabSingleVol24";
            LabSingleVol24.Size = new System.Drawing.Size(114, 24);
            LabSingleVol24.TabIndex = 55;
            LabSingleVol24.Tag = "label_cell24";
            LabSingleVol24.Text = "电池24";
            LabSingleVol24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol23
            // 
            TbSingleVol23.Enabled = false;
            TbSingleVol23.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol23.Location = new System.Drawing.Point(911, 345);
            TbSingleVol23.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol23.Name = "TbSingleVol23";
            TbSingleVol23.ReadOnly = true;
            TbSingleVol23.Size = new System.Drawing.Size(112, 35);
            TbSingleVol23.TabIndex = 54;
            TbSingleVol23.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol23
            // 
            LabSingleVol23.Enabled = false;
            LabSingleVol23.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol23.Location = new System.Drawing.Point(776, 350);
            LabSingleVol23.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol23.Name = "LabSingleVol23";
            LabSingleVol23.Size = new System.Drawing.Size(114, 24);
            LabSingleVol23.TabIndex = 53;
            LabSingleVol23.Tag = "label_cell23";
            LabSingleVol23.Text = "电池23";
            LabSingleVol23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol22
            // 
            TbSingleVol22.Enabled = false;
            TbSingleVol22.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol22.Location = new System.Drawing.Point(515, 345);
            TbSingleVol22.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol22.Name = "TbSingleVol22";
            TbSingleVol22.ReadOnly = true;
            TbSingleVol22.Size = new System.Drawing.Size(112, 35);
            TbSingleVol22.TabIndex = 52;
            TbSingleVol22.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol22
            // 
            LabSingleVol22.Enabled = false;
            LabSingleVol22.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol22.Location = new System.Drawing.Point(383, 350);
            LabSingleVol22.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol22.Name = "LabSingleVol22";
            LabSingleVol22.Size = new System.Drawing.Size(114, 24);
            LabSingleVol22.TabIndex = 51;
            LabSingleVol22.Tag = "label_cell22";
            LabSingleVol22.Text = "电池22";
            LabSingleVol22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol21
            // 
            TbSingleVol21.Enabled = false;
            TbSingleVol21.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol21.Location = new System.Drawing.Point(138, 345);
            TbSingleVol21.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol21.Name = "TbSingleVol21";
            TbSingleVol21.ReadOnly = true;
            TbSingleVol21.Size = new System.Drawing.Size(112, 35);
            TbSingleVol21.TabIndex = 50;
            TbSingleVol21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol21
            // 
            LabSingleVol21.Enabled = false;
            LabSingleVol21.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol21.Location = new System.Drawing.Point(15, 350);
            LabSingleVol21.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol21.Name = "LabSingleVol21";
            LabSingleVol21.Size = new System.Drawing.Size(114, 24);
            LabSingleVol21.TabIndex = 49;
            LabSingleVol21.Tag = "label_cell21";
            LabSingleVol21.Text = "电池21";
            LabSingleVol21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol20
            // 
            TbSingleVol20.Enabled = false;
            TbSingleVol20.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol20.Location = new System.Drawing.Point(1243, 294);
            TbSingleVol20.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol20.Name = "TbSingleVol20";
            TbSingleVol20.ReadOnly = true;
            TbSingleVol20.Size = new System.Drawing.Size(112, 35);
            TbSingleVol20.TabIndex = 48;
            TbSingleVol20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol20
            // 
            LabSingleVol20.Enabled = false;
            LabSingleVol20.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol20.Location = new System.Drawing.Point(1109, 299);
            LabSingleVol20.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol20.Name = "LabSingleVol20";
            LabSingleVol20.Size = new System.Drawing.Size(114, 24);
            LabSingleVol20.TabIndex = 47;
            LabSingleVol20.Tag = "label_cell20";
            LabSingleVol20.Text = "电池20";
            LabSingleVol20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol19
            // 
            TbSingleVol19.Enabled = false;
            TbSingleVol19.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol19.Location = new System.Drawing.Point(911, 294);
            TbSingleVol19.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol19.Name = "TbSingleVol19";
            TbSingleVol19.ReadOnly = true;
            TbSingleVol19.Size = new System.Drawing.Size(112, 35);
            TbSingleVol19.TabIndex = 46;
            TbSingleVol19.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol19
            // 
            LabSingleVol19.Enabled = false;
            LabSingleVol19.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol19.Location = new System.Drawing.Point(776, 299);
            LabSingleVol19.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol19.Name = "LabSingleVol19";
            LabSingleVol19.Size = new System.Drawing.Size(114, 24);
            LabSingleVol19.TabIndex = 45;
            LabSingleVol19.Tag = "label_cell19";
            LabSingleVol19.Text = "电池19";
            LabSingleVol19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol18
            // 
            TbSingleVol18.Enabled = false;
            TbSingleVol18.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol18.Location = new System.Drawing.Point(515, 294);
            TbSingleVol18.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol18.Name = "TbSingleVol18";
            TbSingleVol18.ReadOnly = true;
            TbSingleVol18.Size = new System.Drawing.Size(112, 35);
            TbSingleVol18.TabIndex = 44;
            TbSingleVol18.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol18
            // 
            LabSingleVol18.Enabled = false;
            LabSingleVol18.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol18.Location = new System.Drawing.Point(383, 299);
            LabSingleVol18.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol18.Name = "LabSingleVol18";
            LabSingleVol18.Size = new System.Drawing.Size(114, 24);
            LabSingleVol18.TabIndex = 43;
            LabSingleVol18.Tag = "label_cell18";
            LabSingleVol18.Text = "电池18";
            LabSingleVol18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol17
            // 
            TbSingleVol17.Enabled = false;
            TbSingleVol17.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol17.Location = new System.Drawing.Point(138, 294);
            TbSingleVol17.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol17.Name = "TbSingleVol17";
            TbSingleVol17.ReadOnly = true;
            TbSingleVol17.Size = new System.Drawing.Size(112, 35);
            TbSingleVol17.TabIndex = 42;
            TbSingleVol17.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol17
            // 
            LabSingleVol17.Enabled = false;
            LabSingleVol17.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol17.Location = new System.Drawing.Point(15, 299);
            LabSingleVol17.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol17.Name = "LabSingleVol17";
            LabSingleVol17.Size = new System.Drawing.Size(114, 24);
            LabSingleVol17.TabIndex = 41;
            LabSingleVol17.Tag = "label_cell17";
            LabSingleVol17.Text = "电池17";
            LabSingleVol17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol16
            // 
            TbSingleVol16.Enabled = false;
            TbSingleVol16.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol16.Location = new System.Drawing.Point(1243, 243);
            TbSingleVol16.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol16.Name = "TbSingleVol16";
            TbSingleVol16.ReadOnly = true;
            TbSingleVol16.Size = new System.Drawing.Size(112, 35);
            TbSingleVol16.TabIndex = 40;
            TbSingleVol16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol16
            // 
            LabSingleVol16.Enabled = false;
            LabSingleVol16.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol16.Location = new System.Drawing.Point(1109, 248);
            LabSingleVol16.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol16.Name = "LabSingleVol16";
            LabSingleVol16.Size = new System.Drawing.Size(114, 24);
            LabSingleVol16.TabIndex = 39;
            LabSingleVol16.Tag = "label_cell16";
            LabSingleVol16.Text = "电池16";
            LabSingleVol16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol15
            // 
            TbSingleVol15.Enabled = false;
            TbSingleVol15.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol15.Location = new System.Drawing.Point(911, 243);
            TbSingleVol15.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol15.Name = "TbSingleVol15";
            TbSingleVol15.ReadOnly = true;
            TbSingleVol15.Size = new System.Drawing.Size(112, 35);
            TbSingleVol15.TabIndex = 38;
            TbSingleVol15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol15
            // 
            LabSingleVol15.Enabled = false;
            LabSingleVol15.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol15.Location = new System.Drawing.Point(776, 248);
            LabSingleVol15.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol15.Name = "LabSingleVol15";
            LabSingleVol15.Size = new System.Drawing.Size(114, 24);
            LabSingleVol15.TabIndex = 37;
            LabSingleVol15.Tag = "label_cell15";
            LabSingleVol15.Text = "电池15";
            LabSingleVol15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol14
            // 
            TbSingleVol14.Enabled = false;
            TbSingleVol14.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol14.Location = new System.Drawing.Point(515, 243);
            TbSingleVol14.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol14.Name = "TbSingleVol14";
            TbSingleVol14.ReadOnly = true;
            TbSingleVol14.Size = new System.Drawing.Size(112, 35);
            TbSingleVol14.TabIndex = 36;
            TbSingleVol14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol14
            // 
            LabSingleVol14.Enabled = false;
            LabSingleVol14.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol14.Location = new System.Drawing.Point(383, 248);
            LabSingleVol14.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol14.Name = "LabSingleVol14";
            LabSingleVol14.Size = new System.Drawing.Size(114, 24);
            LabSingleVol14.TabIndex = 35;
            LabSingleVol14.Tag = "label_cell14";
            LabSingleVol14.Text = "电池14";
            LabSingleVol14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol13
            // 
            TbSingleVol13.Enabled = false;
            TbSingleVol13.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol13.Location = new System.Drawing.Point(138, 243);
            TbSingleVol13.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol13.Name = "TbSingleVol13";
            TbSingleVol13.ReadOnly = true;
            TbSingleVol13.Size = new System.Drawing.Size(112, 35);
            TbSingleVol13.TabIndex = 34;
            TbSingleVol13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol13
            // 
            LabSingleVol13.Enabled = false;
            LabSingleVol13.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol13.Location = new System.Drawing.Point(15, 248);
            LabSingleVol13.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol13.Name = "LabSingleVol13";
            LabSingleVol13.Size = new System.Drawing.Size(114, 24);
            LabSingleVol13.TabIndex = 33;
            LabSingleVol13.Tag = "label_cell13";
            LabSingleVol13.Text = "电池13";
            LabSingleVol13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol12
            // 
            TbSingleVol12.Enabled = false;
            TbSingleVol12.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol12.Location = new System.Drawing.Point(1243, 192);
            TbSingleVol12.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol12.Name = "TbSingleVol12";
            TbSingleVol12.ReadOnly = true;
            TbSingleVol12.Size = new System.Drawing.Size(112, 35);
            TbSingleVol12.TabIndex = 32;
            TbSingleVol12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol12
            // 
            LabSingleVol12.Enabled = false;
            LabSingleVol12.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol12.Location = new System.Drawing.Point(1109, 198);
            LabSingleVol12.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol12.Name = "LabSingleVol12";
            LabSingleVol12.Size = new System.Drawing.Size(114, 24);
            LabSingleVol12.TabIndex = 31;
            LabSingleVol12.Tag = "label_cell12";
            LabSingleVol12.Text = "电池12";
            LabSingleVol12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol11
            // 
            TbSingleVol11.Enabled = false;
            TbSingleVol11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol11.Location = new System.Drawing.Point(911, 192);
            TbSingleVol11.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol11.Name = "TbSingleVol11";
            TbSingleVol11.ReadOnly = true;
            TbSingleVol11.Size = new System.Drawing.Size(112, 35);
            TbSingleVol11.TabIndex = 30;
            TbSingleVol11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol11
            // 
            LabSingleVol11.Enabled = false;
            LabSingleVol11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol11.Location = new System.Drawing.Point(776, 198);
            LabSingleVol11.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol11.Name = "LabSingleVol11";
            LabSingleVol11.Size = new System.Drawing.Size(114, 24);
            LabSingleVol11.TabIndex = 29;
            LabSingleVol11.Tag = "label_cell11";
            LabSingleVol11.Text = "电池11";
            LabSingleVol11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol10
            // 
            TbSingleVol10.Enabled = false;
            TbSingleVol10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol10.Location = new System.Drawing.Point(515, 192);
            TbSingleVol10.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol10.Name = "TbSingleVol10";
            TbSingleVol10.ReadOnly = true;
            TbSingleVol10.Size = new System.Drawing.Size(112, 35);
            TbSingleVol10.TabIndex = 28;
            TbSingleVol10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol10
            // 
            LabSingleVol10.Enabled = false;
            LabSingleVol10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol10.Location = new System.Drawing.Point(383, 198);
            LabSingleVol10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol10.Name = "LabSingleVol10";
            LabSingleVol10.Size = new System.Drawing.Size(114, 24);
            LabSingleVol10.TabIndex = 27;
            LabSingleVol10.Tag = "label_cell10";
            LabSingleVol10.Text = "电池10";
            LabSingleVol10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol9
            // 
            TbSingleVol9.Enabled = false;
            TbSingleVol9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol9.Location = new System.Drawing.Point(138, 192);
            TbSingleVol9.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol9.Name = "TbSingleVol9";
            TbSingleVol9.ReadOnly = true;
            TbSingleVol9.Size = new System.Drawing.Size(112, 35);
            TbSingleVol9.TabIndex = 26;
            TbSingleVol9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol9
            // 
            LabSingleVol9.Enabled = false;
            LabSingleVol9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol9.Location = new System.Drawing.Point(15, 198);
            LabSingleVol9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol9.Name = "LabSingleVol9";
            LabSingleVol9.Size = new System.Drawing.Size(114, 24);
            LabSingleVol9.TabIndex = 25;
            LabSingleVol9.Tag = "label_cell9";
            LabSingleVol9.Text = "电池 9";
            LabSingleVol9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol8
            // 
            TbSingleVol8.Enabled = false;
            TbSingleVol8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol8.Location = new System.Drawing.Point(1243, 142);
            TbSingleVol8.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol8.Name = "TbSingleVol8";
            TbSingleVol8.ReadOnly = true;
            TbSingleVol8.Size = new System.Drawing.Size(112, 35);
            TbSingleVol8.TabIndex = 24;
            TbSingleVol8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol8
            // 
            LabSingleVol8.Enabled = false;
            LabSingleVol8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol8.Location = new System.Drawing.Point(1109, 147);
            LabSingleVol8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol8.Name = "LabSingleVol8";
            LabSingleVol8.Size = new System.Drawing.Size(114, 24);
            LabSingleVol8.TabIndex = 23;
            LabSingleVol8.Tag = "label_cell8";
            LabSingleVol8.Text = "电池8";
            LabSingleVol8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol7
            // 
            TbSingleVol7.Enabled = false;
            TbSingleVol7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol7.Location = new System.Drawing.Point(911, 142);
            TbSingleVol7.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol7.Name = "TbSingleVol7";
            TbSingleVol7.ReadOnly = true;
            TbSingleVol7.Size = new System.Drawing.Size(112, 35);
            TbSingleVol7.TabIndex = 22;
            TbSingleVol7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol7
            // 
            LabSingleVol7.Enabled = false;
            LabSingleVol7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol7.Location = new System.Drawing.Point(776, 147);
            LabSingleVol7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol7.Name = "LabSingleVol7";
            LabSingleVol7.Size = new System.Drawing.Size(114, 24);
            LabSingleVol7.TabIndex = 21;
            LabSingleVol7.Tag = "label_cell7";
            LabSingleVol7.Text = "电池7";
            LabSingleVol7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol6
            // 
            TbSingleVol6.Enabled = false;
            TbSingleVol6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol6.Location = new System.Drawing.Point(515, 142);
            TbSingleVol6.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol6.Name = "TbSingleVol6";
            TbSingleVol6.ReadOnly = true;
            TbSingleVol6.Size = new System.Drawing.Size(112, 35);
            TbSingleVol6.TabIndex = 20;
            TbSingleVol6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol6
            // 
            LabSingleVol6.Enabled = false;
            LabSingleVol6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol6.Location = new System.Drawing.Point(383, 147);
            LabSingleVol6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol6.Name = "LabSingleVol6";
            LabSingleVol6.Size = new System.Drawing.Size(114, 24);
            LabSingleVol6.TabIndex = 19;
            LabSingleVol6.Tag = "label_cell6";
            LabSingleVol6.Text = "电池6";
            LabSingleVol6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol5
            // 
            TbSingleVol5.Enabled = false;
            TbSingleVol5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol5.Location = new System.Drawing.Point(138, 142);
            TbSingleVol5.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol5.Name = "TbSingleVol5";
            TbSingleVol5.ReadOnly = true;
            TbSingleVol5.Size = new System.Drawing.Size(112, 35);
            TbSingleVol5.TabIndex = 18;
            TbSingleVol5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol5
            // 
            LabSingleVol5.Enabled = false;
            LabSingleVol5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol5.Location = new System.Drawing.Point(15, 147);
            LabSingleVol5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol5.Name = "LabSingleVol5";
            LabSingleVol5.Size = new System.Drawing.Size(114, 24);
            LabSingleVol5.TabIndex = 17;
            LabSingleVol5.Tag = "label_cell5";
            LabSingleVol5.Text = "电池5";
            LabSingleVol5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol4
            // 
            TbSingleVol4.Enabled = false;
            TbSingleVol4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol4.Location = new System.Drawing.Point(1243, 91);
            TbSingleVol4.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol4.Name = "TbSingleVol4";
            TbSingleVol4.ReadOnly = true;
            TbSingleVol4.Size = new System.Drawing.Size(112, 35);
            TbSingleVol4.TabIndex = 16;
            TbSingleVol4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol4
            // 
            LabSingleVol4.Enabled = false;
            LabSingleVol4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol4.Location = new System.Drawing.Point(1109, 96);
            LabSingleVol4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol4.Name = "LabSingleVol4";
            LabSingleVol4.Size = new System.Drawing.Size(114, 24);
            LabSingleVol4.TabIndex = 15;
            LabSingleVol4.Tag = "label_cell4";
            LabSingleVol4.Text = "电池4";
            LabSingleVol4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol3
            // 
            TbSingleVol3.Enabled = false;
            TbSingleVol3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol3.Location = new System.Drawing.Point(911, 91);
            TbSingleVol3.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol3.Name = "TbSingleVol3";
            TbSingleVol3.ReadOnly = true;
            TbSingleVol3.Size = new System.Drawing.Size(112, 35);
            TbSingleVol3.TabIndex = 14;
            TbSingleVol3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            TbSingleVol3.TextChanged += TbSingleVol3_TextChanged;
            // 
            // LabSingleVol3
            // 
            LabSingleVol3.Enabled = false;
            LabSingleVol3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol3.Location = new System.Drawing.Point(776, 96);
            LabSingleVol3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol3.Name = "LabSingleVol3";
            LabSingleVol3.Size = new System.Drawing.Size(114, 24);
            LabSingleVol3.TabIndex = 13;
            LabSingleVol3.Tag = "label_cell3";
            LabSingleVol3.Text = "电池3";
            LabSingleVol3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol2
            // 
            TbSingleVol2.Enabled = false;
            TbSingleVol2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol2.Location = new System.Drawing.Point(515, 91);
            TbSingleVol2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol2.Name = "TbSingleVol2";
            TbSingleVol2.ReadOnly = true;
            TbSingleVol2.Size = new System.Drawing.Size(112, 35);
            TbSingleVol2.TabIndex = 12;
            TbSingleVol2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            TbSingleVol2.TextChanged += TbSingleVol2_TextChanged;
            // 
            // LabSingleVol2
            // 
            LabSingleVol2.Enabled = false;
            LabSingleVol2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol2.Location = new System.Drawing.Point(383, 96);
            LabSingleVol2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol2.Name = "LabSingleVol2";
            LabSingleVol2.Size = new System.Drawing.Size(114, 24);
            LabSingleVol2.TabIndex = 11;
            LabSingleVol2.Tag = "label_cell2";
            LabSingleVol2.Text = "电池2";
            LabSingleVol2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSingleVol1
            // 
            TbSingleVol1.Enabled = false;
            TbSingleVol1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbSingleVol1.Location = new System.Drawing.Point(138, 91);
            TbSingleVol1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSingleVol1.Name = "TbSingleVol1";
            TbSingleVol1.ReadOnly = true;
            TbSingleVol1.Size = new System.Drawing.Size(112, 35);
            TbSingleVol1.TabIndex = OUTPUT_BOX_GAP;
            TbSingleVol1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabSingleVol1
            // 
            LabSingleVol1.Enabled = false;
            LabSingleVol1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabSingleVol1.Location = new System.Drawing.Point(15, 96);
            LabSingleVol1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabSingleVol1.Name = "LabSingleVol1";
            LabSingleVol1.Size = new System.Drawing.Size(114, 24);
            LabSingleVol1.TabIndex = 9;
            LabSingleVol1.Tag = "label_cell1";
            LabSingleVol1.Text = "电池1";
            LabSingleVol1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbMaxVolDiff
            // 
            TbMaxVolDiff.BackColor = System.Drawing.SystemColors.Control;
            TbMaxVolDiff.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbMaxVolDiff.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            TbMaxVolDiff.Location = new System.Drawing.Point(1175, 38);
            TbMaxVolDiff.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbMaxVolDiff.Name = "TbMaxVolDiff";
            TbMaxVolDiff.ReadOnly = true;
            TbMaxVolDiff.Size = new System.Drawing.Size(110, 35);
            TbMaxVolDiff.TabIndex = 8;
            TbMaxVolDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label9
            // 
            label9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label9.Location = new System.Drawing.Point(911, 44);
            label9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(253, 24);
            label9.TabIndex = 7;
            label9.Tag = "label_max_diff";
            label9.Text = "最大压差";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbLowestVol
            // 
            TbLowestVol.BackColor = System.Drawing.SystemColors.Control;
            TbLowestVol.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbLowestVol.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            TbLowestVol.Location = new System.Drawing.Point(779, 38);
            TbLowestVol.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbLowestVol.Name = "TbLowestVol";
            TbLowestVol.ReadOnly = true;
            TbLowestVol.Size = new System.Drawing.Size(92, 35);
            TbLowestVol.TabIndex = 6;
            TbLowestVol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbLowestVolIndex
            // 
            TbLowestVolIndex.BackColor = System.Drawing.SystemColors.Control;
            TbLowestVolIndex.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbLowestVolIndex.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            TbLowestVolIndex.Location = new System.Drawing.Point(710, 38);
            TbLowestVolIndex.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbLowestVolIndex.Name = "TbLowestVolIndex";
            TbLowestVolIndex.ReadOnly = true;
            TbLowestVolIndex.Size = new System.Drawing.Size(55, 35);
            TbLowestVolIndex.TabIndex = 5;
            TbLowestVolIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label7
            // 
            label7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label7.Location = new System.Drawing.Point(532, 44);
            label7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(170, 24);
            label7.TabIndex = 4;
            label7.Tag = "label_cell_min";
            label7.Text = "最低电压";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbHighestVol
            // 
            TbHighestVol.BackColor = System.Drawing.SystemColors.Control;
            TbHighestVol.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbHighestVol.ForeColor = System.Drawing.Color.Red;
            TbHighestVol.Location = new System.Drawing.Point(253, 38);
            TbHighestVol.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbHighestVol.Name = "TbHighestVol";
            TbHighestVol.ReadOnly = true;
            TbHighestVol.Size = new System.Drawing.Size(92, 35);
            TbHighestVol.TabIndex = 3;
            TbHighestVol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbHighestVolIndex
            // 
            TbHighestVolIndex.BackColor = System.Drawing.SystemColors.Control;
            TbHighestVolIndex.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            TbHighestVolIndex.ForeColor = System.Drawing.Color.Red;
            TbHighestVolIndex.Location = new System.Drawing.Point(183, 38);
            TbHighestVolIndex.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbHighestVolIndex.Name = "TbHighestVolIndex";
            TbHighestVolIndex.ReadOnly = true;
            TbHighestVolIndex.Size = new System.Drawing.Size(55, 35);
            TbHighestVolIndex.TabIndex = 2;
            TbHighestVolIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label17
            // 
            label17.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label17.Location = new System.Drawing.Point(24, 44);
            label17.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(152, 24);
            label17.TabIndex = 1;
            label17.Tag = "label_cell_max";
            label17.Text = "最高电压";
            label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(TbTemperature7);
            groupBox3.Controls.Add(LabTemperature7);
            groupBox3.Controls.Add(TbTemperature6);
            groupBox3.Controls.Add(LabTemperature6);
            groupBox3.Controls.Add(TbTemperatureAir);
            groupBox3.Controls.Add(TbTemperatureMos);
            groupBox3.Controls.Add(LabTemperatureAir);
            groupBox3.Controls.Add(LabTemperature1);
            groupBox3.Controls.Add(TbTemperature1);
            groupBox3.Controls.Add(LabTemperatureMos);
            groupBox3.Controls.Add(LabTemperature2);
            groupBox3.Controls.Add(TbTemperatureDiff);
            groupBox3.Controls.Add(TbTemperature2);
            groupBox3.Controls.Add(label52);
            groupBox3.Controls.Add(LabTemperature3);
            groupBox3.Controls.Add(TbTemperature5);
            groupBox3.Controls.Add(TbTemperature3);
            groupBox3.Controls.Add(LabTemperature5);
            groupBox3.Controls.Add(LabTemperature4);
            groupBox3.Controls.Add(TbTemperature4);
            groupBox3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox3.Location = new System.Drawing.Point(4, 719);
            groupBox3.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox3.Name = "groupBox3";
            groupBox3.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox3.Size = new System.Drawing.Size(1395, 145);
            groupBox3.TabIndex = 2;
            groupBox3.TabStop = false;
            groupBox3.Tag = "groupBox_temp";
            groupBox3.Text = "温度信息(℃)";
            // 
            // TbTemperature7
            // 
            TbTemperature7.Enabled = false;
            TbTemperature7.Location = new System.Drawing.Point(437, 86);
            TbTemperature7.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature7.Name = "TbTemperature7";
            TbTemperature7.ReadOnly = true;
            TbTemperature7.Size = new System.Drawing.Size(112, 35);
            TbTemperature7.TabIndex = 92;
            TbTemperature7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTemperature7
            // 
            LabTemperature7.Enabled = false;
            LabTemperature7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature7.Location = new System.Drawing.Point(301, 91);
            LabTemperature7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature7.Name = "LabTemperature7";
            LabTemperature7.Size = new System.Drawing.Size(132, 24);
            LabTemperature7.TabIndex = 91;
            LabTemperature7.Tag = "label_temp7";
            LabTemperature7.Text = "环境温度";
            LabTemperature7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperature6
            // 
            TbTemperature6.Enabled = false;
            TbTemperature6.Location = new System.Drawing.Point(723, 86);
            TbTemperature6.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature6.Name = "TbTemperature6";
            TbTemperature6.ReadOnly = true;
            TbTemperature6.Size = new System.Drawing.Size(112, 35);
            TbTemperature6.TabIndex = 90;
            TbTemperature6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTemperature6
            // 
            LabTemperature6.Enabled = false;
            LabTemperature6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature6.Location = new System.Drawing.Point(587, 91);
            LabTemperature6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature6.Name = "LabTemperature6";
            LabTemperature6.Size = new System.Drawing.Size(132, 24);
            LabTemperature6.TabIndex = 89;
            LabTemperature6.Tag = "label_temp6";
            LabTemperature6.Text = "充放MOS";
            LabTemperature6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperatureAir
            // 
            TbTemperatureAir.Enabled = false;
            TbTemperatureAir.Location = new System.Drawing.Point(1269, 86);
            TbTemperatureAir.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperatureAir.Name = "TbTemperatureAir";
            TbTemperatureAir.ReadOnly = true;
            TbTemperatureAir.Size = new System.Drawing.Size(112, 35);
            TbTemperatureAir.Visible = false;
            TbTemperatureAir.TabIndex = 88;
            TbTemperatureAir.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbTemperatureMos
            // 
            TbTemperatureMos.Enabled = false;
            TbTemperatureMos.Location = new System.Drawing.Point(1007, 86);
            TbTemperatureMos.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperatureMos.Name = "TbTemperatureMos";
            TbTemperatureMos.ReadOnly = true;
            TbTemperatureMos.Size = new System.Drawing.Size(112, 35);
            TbTemperatureMos.TabIndex = 86;
            TbTemperatureMos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTemperatureAir
            // 
            LabTemperatureAir.Enabled = false;
            LabTemperatureAir.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperatureAir.Location = new System.Drawing.Point(1133, 91);
            LabTemperatureAir.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperatureAir.Name = "LabTemperatureAir";
            LabTemperatureAir.Size = new System.Drawing.Size(132, 24);
            LabTemperatureAir.Visible = false;
            LabTemperatureAir.TabIndex = 87;
            LabTemperatureAir.Tag = "label_temp_air";
            LabTemperatureAir.Text = "环境温度";
            LabTemperatureAir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabTemperature1
            // 
            LabTemperature1.Enabled = false;
            LabTemperature1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature1.Location = new System.Drawing.Point(9, 40);
            LabTemperature1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature1.Name = "LabTemperature1";
            LabTemperature1.Size = new System.Drawing.Size(132, 24);
            LabTemperature1.TabIndex = 73;
            LabTemperature1.Tag = "label_temp1";
            LabTemperature1.Text = "电芯温度1";
            LabTemperature1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperature1
            // 
            TbTemperature1.Enabled = false;
            TbTemperature1.Location = new System.Drawing.Point(145, 35);
            TbTemperature1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature1.Name = "TbTemperature1";
            TbTemperature1.ReadOnly = true;
            TbTemperature1.Size = new System.Drawing.Size(112, 35);
            TbTemperature1.TabIndex = 74;
            TbTemperature1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTemperatureMos
            // 
            LabTemperatureMos.Enabled = false;
            LabTemperatureMos.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperatureMos.Location = new System.Drawing.Point(871, 91);
            LabTemperatureMos.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperatureMos.Name = "LabTemperatureMos";
            LabTemperatureMos.Size = new System.Drawing.Size(132, 24);
            LabTemperatureMos.TabIndex = 85;
            LabTemperatureMos.Tag = "label_temp_mos";
            LabTemperatureMos.Text = "加热膜";
            LabTemperatureMos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabTemperature2
            // 
            LabTemperature2.Enabled = false;
            LabTemperature2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature2.Location = new System.Drawing.Point(301, 40);
            LabTemperature2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature2.Name = "LabTemperature2";
            LabTemperature2.Size = new System.Drawing.Size(132, 24);
            LabTemperature2.TabIndex = 75;
            LabTemperature2.Tag = "label_temp2";
            LabTemperature2.Text = "电芯温度2";
            LabTemperature2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperatureDiff
            // 
            TbTemperatureDiff.Enabled = false;
            TbTemperatureDiff.Location = new System.Drawing.Point(145, 86);
            TbTemperatureDiff.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperatureDiff.Name = "TbTemperatureDiff";
            TbTemperatureDiff.ReadOnly = true;
            TbTemperatureDiff.Size = new System.Drawing.Size(112, 35);
            TbTemperatureDiff.TabIndex = 84;
            TbTemperatureDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbTemperature2
            // 
            TbTemperature2.Enabled = false;
            TbTemperature2.Location = new System.Drawing.Point(437, 35);
            TbTemperature2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature2.Name = "TbTemperature2";
            TbTemperature2.ReadOnly = true;
            TbTemperature2.Size = new System.Drawing.Size(112, 35);
            TbTemperature2.TabIndex = 76;
            TbTemperature2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label52
            // 
            label52.Enabled = false;
            label52.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label52.Location = new System.Drawing.Point(9, 91);
            label52.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(132, 24);
            label52.TabIndex = 83;
            label52.Tag = "label_temp8";
            label52.Text = "电芯温差";
            label52.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabTemperature3
            // 
            LabTemperature3.Enabled = false;
            LabTemperature3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature3.Location = new System.Drawing.Point(587, 40);
            LabTemperature3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature3.Name = "LabTemperature3";
            LabTemperature3.Size = new System.Drawing.Size(132, 24);
            LabTemperature3.TabIndex = 77;
            LabTemperature3.Tag = "label_temp3";
            LabTemperature3.Text = "电芯温度3";
            LabTemperature3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperature5
            // 
            TbTemperature5.Enabled = false;
            TbTemperature5.Location = new System.Drawing.Point(1269, 35);
            TbTemperature5.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature5.Name = "TbTemperature5";
            TbTemperature5.ReadOnly = true;
            TbTemperature5.Size = new System.Drawing.Size(112, 35);
            TbTemperature5.TabIndex = 82;
            TbTemperature5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbTemperature3
            // 
            TbTemperature3.Enabled = false;
            TbTemperature3.Location = new System.Drawing.Point(723, 35);
            TbTemperature3.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature3.Name = "TbTemperature3";
            TbTemperature3.ReadOnly = true;
            TbTemperature3.Size = new System.Drawing.Size(112, 35);
            TbTemperature3.TabIndex = 78;
            TbTemperature3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LabTemperature5
            // 
            LabTemperature5.Enabled = false;
            LabTemperature5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature5.Location = new System.Drawing.Point(1133, 40);
            LabTemperature5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature5.Name = "LabTemperature5";
            LabTemperature5.Size = new System.Drawing.Size(132, 24);
            LabTemperature5.TabIndex = 81;
            LabTemperature5.Tag = "label_temp5";
            LabTemperature5.Text = "MOS温度";
            LabTemperature5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabTemperature4
            // 
            LabTemperature4.Enabled = false;
            LabTemperature4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabTemperature4.Location = new System.Drawing.Point(871, 40);
            LabTemperature4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTemperature4.Name = "LabTemperature4";
            LabTemperature4.Size = new System.Drawing.Size(132, 24);
            LabTemperature4.TabIndex = 79;
            LabTemperature4.Tag = "label_temp4";
            LabTemperature4.Text = "电芯温度4";
            LabTemperature4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbTemperature4
            // 
            TbTemperature4.Enabled = false;
            TbTemperature4.Location = new System.Drawing.Point(1007, 35);
            TbTemperature4.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbTemperature4.Name = "TbTemperature4";
            TbTemperature4.ReadOnly = true;
            TbTemperature4.Size = new System.Drawing.Size(112, 35);
            TbTemperature4.TabIndex = 80;
            TbTemperature4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label58);
            groupBox4.Controls.Add(TbBatteryCode);
            groupBox4.Controls.Add(label59);
            groupBox4.Controls.Add(TbHardwareVersion);
            groupBox4.Controls.Add(LbLastUpdateTime);
            groupBox4.Controls.Add(TbLastUpdateTime);
            groupBox4.Controls.Add(TbSoftwareVersion);
            groupBox4.Controls.Add(label64);
            groupBox4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox4.Location = new System.Drawing.Point(4, 878);
            groupBox4.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox4.Name = "groupBox4";
            groupBox4.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox4.Size = new System.Drawing.Size(1395, 135);
            groupBox4.TabIndex = 89;
            groupBox4.TabStop = false;
            groupBox4.Tag = "groupBox_firmware";
            groupBox4.Text = "其他信息";
            // 
            // label58
            // 
            label58.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label58.Location = new System.Drawing.Point(64, 86);
            label58.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label58.Name = "label58";
            label58.Size = new System.Drawing.Size(116, 24);
            label58.TabIndex = 85;
            label58.Tag = "label_PackSN";
            label58.Text = "电池编号";
            label58.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbBatteryCode
            // 
            TbBatteryCode.Location = new System.Drawing.Point(191, 80);
            TbBatteryCode.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbBatteryCode.Name = "TbBatteryCode";
            TbBatteryCode.ReadOnly = true;
            TbBatteryCode.Size = new System.Drawing.Size(433, 35);
            TbBatteryCode.TabIndex = 86;
            TbBatteryCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label59
            // 
            label59.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label59.Location = new System.Drawing.Point(64, 40);
            label59.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(116, 24);
            label59.TabIndex = 73;
            label59.Tag = "label15";
            label59.Text = "硬件版本";
            label59.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbHardwareVersion
            // 
            TbHardwareVersion.Location = new System.Drawing.Point(191, 35);
            TbHardwareVersion.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbHardwareVersion.Name = "TbHardwareVersion";
            TbHardwareVersion.ReadOnly = true;
            TbHardwareVersion.Size = new System.Drawing.Size(433, 35);
            TbHardwareVersion.TabIndex = 74;
            TbHardwareVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // LbLastUpdateTime
            // 
            LbLastUpdateTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LbLastUpdateTime.Location = new System.Drawing.Point(643, 86);
            LbLastUpdateTime.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LbLastUpdateTime.Name = "LbLastUpdateTime";
            LbLastUpdateTime.Size = new System.Drawing.Size(164, 24);
            LbLastUpdateTime.TabIndex = 83;
            LbLastUpdateTime.Tag = "label_last_update_time";
            LbLastUpdateTime.Text = "最后更新";
            LbLastUpdateTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbLastUpdateTime
            // 
            TbLastUpdateTime.Location = new System.Drawing.Point(818, 80);
            TbLastUpdateTime.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbLastUpdateTime.Name = "TbLastUpdateTime";
            TbLastUpdateTime.ReadOnly = true;
            TbLastUpdateTime.Size = new System.Drawing.Size(539, 35);
            TbLastUpdateTime.TabIndex = 84;
            TbLastUpdateTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbSoftwareVersion
            // 
            TbSoftwareVersion.Location = new System.Drawing.Point(818, 33);
            TbSoftwareVersion.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbSoftwareVersion.Name = "TbSoftwareVersion";
            TbSoftwareVersion.ReadOnly = true;
            TbSoftwareVersion.Size = new System.Drawing.Size(539, 35);
            TbSoftwareVersion.TabIndex = 82;
            TbSoftwareVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label64
            // 
            label64.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label64.Location = new System.Drawing.Point(691, 40);
            label64.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label64.Name = "label64";
            label64.Size = new System.Drawing.Size(116, 24);
            label64.TabIndex = 81;
            label64.Tag = "label_soft_version";
            label64.Text = "软件版本";
            label64.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbSn2
            // 
            TbSn2.Location = new System.Drawing.Point(105, 72);
            TbSn2.Name = "TbSn2";
            TbSn2.ReadOnly = true;
            TbSn2.Size = new System.Drawing.Size(237, 31);
            TbSn2.TabIndex = 88;
            TbSn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label60
            // 
            label60.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label60.Location = new System.Drawing.Point(47, 75);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(49, 14);
            label60.TabIndex = 87;
            label60.Text = "BMS SN";
            label60.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label61
            // 
            label61.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label61.Location = new System.Drawing.Point(347, 75);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(93, 14);
            label61.TabIndex = 75;
            label61.Tag = "label16";
            label61.Text = "DTU版本";
            label61.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TbFirmware
            // 
            TbFirmware.Location = new System.Drawing.Point(446, 46);
            TbFirmware.Name = "TbFirmware";
            TbFirmware.ReadOnly = true;
            TbFirmware.Size = new System.Drawing.Size(296, 31);
            TbFirmware.TabIndex = 84;
            TbFirmware.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbDtuSw
            // 
            TbDtuSw.Location = new System.Drawing.Point(446, 72);
            TbDtuSw.Name = "TbDtuSw";
            TbDtuSw.ReadOnly = true;
            TbDtuSw.Size = new System.Drawing.Size(296, 31);
            TbDtuSw.TabIndex = 76;
            TbDtuSw.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label62
            // 
            label62.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label62.Location = new System.Drawing.Point(377, 49);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(63, 14);
            label62.TabIndex = 83;
            label62.Tag = "label_firmware_version";
            label62.Text = "固件版本";
            label62.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(LabCanName);
            groupBox5.Controls.Add(BtnMonitor);
            groupBox5.Controls.Add(BtnSerialPort);
            groupBox5.Controls.Add(pollingCheckbox);
            groupBox5.Controls.Add(CbIntervalTime);
            groupBox5.Controls.Add(label66);
            groupBox5.Controls.Add(CbBaudRate);
            groupBox5.Controls.Add(label65);
            groupBox5.Controls.Add(CbSerialPort);
            groupBox5.Controls.Add(LabPortName);
            groupBox5.Controls.Add(GbEnergyStorageChangeAddress);
            groupBox5.Location = new System.Drawing.Point(1410, 14);
            groupBox5.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox5.Name = "groupBox5";
            groupBox5.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox5.Size = new System.Drawing.Size(728, 163);
            groupBox5.TabIndex = 90;
            groupBox5.TabStop = false;
            // 
            // LabCanName
            // 
            LabCanName.AutoSize = true;
            LabCanName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabCanName.Location = new System.Drawing.Point(172, 30);
            LabCanName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabCanName.Name = "LabCanName";
            LabCanName.Size = new System.Drawing.Size(51, 25);
            LabCanName.TabIndex = 95;
            LabCanName.Tag = "label_can";
            LabCanName.Text = "CAN";
            // 
            // BtnMonitor
            // 
            BtnMonitor.Location = new System.Drawing.Point(513, 70);
            BtnMonitor.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnMonitor.Name = "BtnMonitor";
            BtnMonitor.Size = new System.Drawing.Size(180, 44);
            BtnMonitor.TabIndex = 94;
            BtnMonitor.Text = STR_START_MONITOR;
            BtnMonitor.UseVisualStyleBackColor = true;
            BtnMonitor.Click += BtnMonitor_Click;
            // 
            // BtnSerialPort
            // 
            BtnSerialPort.Location = new System.Drawing.Point(513, 19);
            BtnSerialPort.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnSerialPort.Name = "BtnSerialPort";
            BtnSerialPort.Size = new System.Drawing.Size(180, 44);
            BtnSerialPort.TabIndex = 93;
            BtnSerialPort.Text = STR_OPEN_SERIALPORT;
            BtnSerialPort.UseVisualStyleBackColor = true;
            BtnSerialPort.Click += BtnSerialPort_Click;
            // 
            // pollingCheckbox
            // 
            pollingCheckbox.AutoSize = true;
            pollingCheckbox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            pollingCheckbox.Location = new System.Drawing.Point(513, 122);
            pollingCheckbox.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            pollingCheckbox.Name = "pollingCheckbox";
            pollingCheckbox.Size = new System.Drawing.Size(78, 25);
            pollingCheckbox.TabIndex = 94;
            pollingCheckbox.Tag = "pollingCheckboxTxt";
            pollingCheckbox.Text = "轮询";
            pollingCheckbox.UseVisualStyleBackColor = true;
            pollingCheckbox.CheckedChanged += pollingCheckbox_CheckedChanged;
            // 
            // CbIntervalTime
            // 
            CbIntervalTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbIntervalTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            CbIntervalTime.FormattingEnabled = true;
            CbIntervalTime.Location = new System.Drawing.Point(258, 112);
            CbIntervalTime.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            CbIntervalTime.Name = "CbIntervalTime";
            CbIntervalTime.Size = new System.Drawing.Size(218, 32);
            CbIntervalTime.TabIndex = 92;
            CbIntervalTime.SelectedIndexChanged += CbIntervalTime_SelectedIndexChanged;
            // 
            // label66
            // 
            label66.AutoSize = true;
            label66.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label66.Location = new System.Drawing.Point(120, 116);
            label66.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label66.Name = "label66";
            label66.Size = new System.Drawing.Size(112, 25);
            label66.TabIndex = 91;
            label66.Tag = "label_interval";
            label66.Text = "间隔时间";
            // 
            // CbBaudRate
            // 
            CbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbBaudRate.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            CbBaudRate.FormattingEnabled = true;
            CbBaudRate.Location = new System.Drawing.Point(258, 68);
            CbBaudRate.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            CbBaudRate.Name = "CbBaudRate";
            CbBaudRate.Size = new System.Drawing.Size(218, 32);
            CbBaudRate.TabIndex = 13;
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label65.Location = new System.Drawing.Point(120, 75);
            label65.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label65.Name = "label65";
            label65.Size = new System.Drawing.Size(87, 25);
            label65.TabIndex = 12;
            label65.Tag = "label_baudrate1";
            label65.Text = "波特率";
            // 
            // CbSerialPort
            // 
            CbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbSerialPort.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            CbSerialPort.FormattingEnabled = true;
            CbSerialPort.Location = new System.Drawing.Point(258, 23);
            CbSerialPort.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            CbSerialPort.Name = "CbSerialPort";
            CbSerialPort.Size = new System.Drawing.Size(218, 32);
            CbSerialPort.TabIndex = 11;
            // 
            // LabPortName
            // 
            LabPortName.AutoSize = true;
            LabPortName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabPortName.Location = new System.Drawing.Point(120, 30);
            LabPortName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabPortName.Name = "LabPortName";
            LabPortName.Size = new System.Drawing.Size(62, 25);
            LabPortName.TabIndex = OUTPUT_BOX_GAP;
            LabPortName.Tag = "label_port";
            LabPortName.Text = "串口";
            // 
            // GbEnergyStorageChangeAddress
            // 
            GbEnergyStorageChangeAddress.Controls.Add(BtnChangeAddress);
            GbEnergyStorageChangeAddress.Controls.Add(CbChangeAddress);
            GbEnergyStorageChangeAddress.Location = new System.Drawing.Point(6, 11);
            GbEnergyStorageChangeAddress.Name = "GbEnergyStorageChangeAddress";
            GbEnergyStorageChangeAddress.Size = new System.Drawing.Size(110, 145);
            GbEnergyStorageChangeAddress.TabIndex = 96;
            GbEnergyStorageChangeAddress.TabStop = false;
            GbEnergyStorageChangeAddress.Tag = "gb_change_address";
            GbEnergyStorageChangeAddress.Text = "修改地址";
            // 
            // BtnChangeAddress
            // 
            BtnChangeAddress.Location = new System.Drawing.Point(6, 90);
            BtnChangeAddress.Name = "BtnChangeAddress";
            BtnChangeAddress.Size = new System.Drawing.Size(98, 44);
            BtnChangeAddress.TabIndex = 99;
            BtnChangeAddress.Tag = "btn_change_address";
            BtnChangeAddress.Text = "确定";
            BtnChangeAddress.UseVisualStyleBackColor = true;
            BtnChangeAddress.Click += BtnChangeAddress_Click;
            // 
            // CbChangeAddress
            // 
            CbChangeAddress.FormattingEnabled = true;
            CbChangeAddress.Location = new System.Drawing.Point(6, 40);
            CbChangeAddress.Name = "CbChangeAddress";
            CbChangeAddress.Size = new System.Drawing.Size(98, 29);
            CbChangeAddress.TabIndex = 98;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(LabTripUnit);
            groupBox6.Controls.Add(LabBalance);
            groupBox6.Controls.Add(LabFullCharge);
            groupBox6.Controls.Add(LabCharger);
            groupBox6.Controls.Add(LabPrechargeMos);
            groupBox6.Controls.Add(LabHit);
            groupBox6.Controls.Add(LabLimiting);
            groupBox6.Controls.Add(LabDisChargeValid);
            groupBox6.Controls.Add(LabChargeValid);
            groupBox6.Controls.Add(LabStateDisChargeMos);
            groupBox6.Controls.Add(LabStateChargeMos);
            groupBox6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox6.Location = new System.Drawing.Point(1410, 186);
            groupBox6.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox6.Name = "groupBox6";
            groupBox6.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox6.Size = new System.Drawing.Size(728, 164);
            groupBox6.TabIndex = 91;
            groupBox6.TabStop = false;
            groupBox6.Tag = "groupBox_Status";
            groupBox6.Text = "系统状态";
            // 
            // LabTripUnit
            // 
            LabTripUnit.AutoSize = true;
            LabTripUnit.Enabled = false;
            LabTripUnit.ForeColor = System.Drawing.Color.Green;
            LabTripUnit.Location = new System.Drawing.Point(50, 119);
            LabTripUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabTripUnit.Name = "LabTripUnit";
            LabTripUnit.Size = new System.Drawing.Size(90, 25);
            LabTripUnit.TabIndex = 12;
            LabTripUnit.Tag = "label_trip_unit";
            LabTripUnit.Text = "脱扣器";
            // 
            // LabBalance
            // 
            LabBalance.AutoSize = true;
            LabBalance.Enabled = false;
            LabBalance.ForeColor = System.Drawing.Color.Green;
            LabBalance.Location = new System.Drawing.Point(231, 119);
            LabBalance.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabBalance.Name = "LabBalance";
            LabBalance.Size = new System.Drawing.Size(64, 25);
            LabBalance.TabIndex = 11;
            LabBalance.Tag = "label_status_balance";
            LabBalance.Text = "均衡";
            LabBalance.Click += LabBalance_Click;
            // 
            // LabFullCharge
            // 
            LabFullCharge.AutoSize = true;
            LabFullCharge.Enabled = false;
            LabFullCharge.ForeColor = System.Drawing.Color.Green;
            LabFullCharge.Location = new System.Drawing.Point(605, 77);
            LabFullCharge.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabFullCharge.Name = "LabFullCharge";
            LabFullCharge.Size = new System.Drawing.Size(64, 25);
            LabFullCharge.TabIndex = OUTPUT_BOX_GAP;
            LabFullCharge.Tag = "label_status_8";
            LabFullCharge.Text = "满充";
            // 
            // LabCharger
            // 
            LabCharger.AutoSize = true;
            LabCharger.Enabled = false;
            LabCharger.ForeColor = System.Drawing.Color.Green;
            LabCharger.Location = new System.Drawing.Point(605, 35);
            LabCharger.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabCharger.Name = "LabCharger";
            LabCharger.Size = new System.Drawing.Size(90, 25);
            LabCharger.TabIndex = 9;
            LabCharger.Tag = "label_status_4";
            LabCharger.Text = "充电器";
            // 
            // LabPrechargeMos
            // 
            LabPrechargeMos.AutoSize = true;
            LabPrechargeMos.Enabled = false;
            LabPrechargeMos.ForeColor = System.Drawing.Color.Green;
            LabPrechargeMos.Location = new System.Drawing.Point(600, 119);
            LabPrechargeMos.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabPrechargeMos.Name = "LabPrechargeMos";
            LabPrechargeMos.Size = new System.Drawing.Size(106, 25);
            LabPrechargeMos.TabIndex = 8;
            LabPrechargeMos.Tag = "label_status_11";
            LabPrechargeMos.Text = "预充MOS";
            LabPrechargeMos.Visible = false;
            LabPrechargeMos.Click += LabPrechargeMos_Click;
            // 
            // LabHit
            // 
            LabHit.AutoSize = true;
            LabHit.Enabled = false;
            LabHit.ForeColor = System.Drawing.Color.Green;
            LabHit.Location = new System.Drawing.Point(425, 77);
            LabHit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabHit.Name = "LabHit";
            LabHit.Size = new System.Drawing.Size(90, 25);
            LabHit.TabIndex = 7;
            LabHit.Tag = "label_status_7";
            LabHit.Text = "加热膜";
            // 
            // LabLimiting
            // 
            LabLimiting.AutoSize = true;
            LabLimiting.Enabled = false;
            LabLimiting.ForeColor = System.Drawing.Color.Green;
            LabLimiting.Location = new System.Drawing.Point(425, 35);
            LabLimiting.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabLimiting.Name = "LabLimiting";
            LabLimiting.Size = new System.Drawing.Size(116, 25);
            LabLimiting.TabIndex = 6;
            LabLimiting.Tag = "label_status_3";
            LabLimiting.Text = "限流模块";
            // 
            // LabDisChargeValid
            // 
            LabDisChargeValid.AutoSize = true;
            LabDisChargeValid.Enabled = false;
            LabDisChargeValid.ForeColor = System.Drawing.Color.Green;
            LabDisChargeValid.Location = new System.Drawing.Point(231, 77);
            LabDisChargeValid.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabDisChargeValid.Name = "LabDisChargeValid";
            LabDisChargeValid.Size = new System.Drawing.Size(116, 25);
            LabDisChargeValid.TabIndex = 4;
            LabDisChargeValid.Tag = "label_status_6";
            LabDisChargeValid.Text = "有效放电";
            // 
            // LabChargeValid
            // 
            LabChargeValid.AutoSize = true;
            LabChargeValid.Enabled = false;
            LabChargeValid.ForeColor = System.Drawing.Color.Green;
            LabChargeValid.Location = new System.Drawing.Point(231, 35);
            LabChargeValid.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabChargeValid.Name = "LabChargeValid";
            LabChargeValid.Size = new System.Drawing.Size(116, 25);
            LabChargeValid.TabIndex = 3;
            LabChargeValid.Tag = "label_status_2";
            LabChargeValid.Text = "有效充电";
            // 
            // LabStateDisChargeMos
            // 
            LabStateDisChargeMos.AutoSize = true;
            LabStateDisChargeMos.Enabled = false;
            LabStateDisChargeMos.ForeColor = System.Drawing.Color.Green;
            LabStateDisChargeMos.Location = new System.Drawing.Point(50, 77);
            LabStateDisChargeMos.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabStateDisChargeMos.Name = "LabStateDisChargeMos";
            LabStateDisChargeMos.Size = new System.Drawing.Size(106, 25);
            LabStateDisChargeMos.TabIndex = 1;
            LabStateDisChargeMos.Tag = "label_status_5";
            LabStateDisChargeMos.Text = "放电MOS";
            // 
            // LabStateChargeMos
            // 
            LabStateChargeMos.AutoSize = true;
            LabStateChargeMos.Enabled = false;
            LabStateChargeMos.ForeColor = System.Drawing.Color.Green;
            LabStateChargeMos.Location = new System.Drawing.Point(50, 35);
            LabStateChargeMos.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabStateChargeMos.Name = "LabStateChargeMos";
            LabStateChargeMos.Size = new System.Drawing.Size(106, 25);
            LabStateChargeMos.TabIndex = 0;
            LabStateChargeMos.Tag = "label_status_1";
            LabStateChargeMos.Text = "充电MOS";
            // 
            // LabForbidFire
            // 
            LabForbidFire.AutoSize = true;
            LabForbidFire.Enabled = false;
            LabForbidFire.ForeColor = System.Drawing.Color.Green;
            LabForbidFire.Location = new System.Drawing.Point(231, 119);
            LabForbidFire.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabForbidFire.Name = "LabForbidFire";
            LabForbidFire.Size = new System.Drawing.Size(90, 25);
            LabForbidFire.TabIndex = 5;
            LabForbidFire.Tag = "label_status_10";
            LabForbidFire.Text = "防打火";
            // 
            // LabChargePair
            // 
            LabChargePair.AutoSize = true;
            LabChargePair.Enabled = false;
            LabChargePair.ForeColor = System.Drawing.Color.Green;
            LabChargePair.Location = new System.Drawing.Point(50, 119);
            LabChargePair.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabChargePair.Name = "LabChargePair";
            LabChargePair.Size = new System.Drawing.Size(116, 25);
            LabChargePair.TabIndex = 2;
            LabChargePair.Tag = "label_status_9";
            LabChargePair.Text = "充电匹配";
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(TbFaultNotice);
            groupBox7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox7.Location = new System.Drawing.Point(1410, 361);
            groupBox7.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox7.Name = "groupBox7";
            groupBox7.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox7.Size = new System.Drawing.Size(728, 187);
            groupBox7.TabIndex = 92;
            groupBox7.TabStop = false;
            groupBox7.Tag = "groupBox_Fault";
            groupBox7.Text = "故障状态";
            // 
            // TbFaultNotice
            // 
            TbFaultNotice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TbFaultNotice.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            TbFaultNotice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TbFaultNotice.ForeColor = System.Drawing.Color.Red;
            TbFaultNotice.Location = new System.Drawing.Point(13, 37);
            TbFaultNotice.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbFaultNotice.Name = "TbFaultNotice";
            TbFaultNotice.ReadOnly = true;
            TbFaultNotice.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            TbFaultNotice.Size = new System.Drawing.Size(701, 137);
            TbFaultNotice.TabIndex = 0;
            TbFaultNotice.TabStop = false;
            TbFaultNotice.Text = "";
            // 
            // groupBox8
            // 
            groupBox8.Controls.Add(TbWarnNotice);
            groupBox8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox8.Location = new System.Drawing.Point(1410, 562);
            groupBox8.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox8.Name = "groupBox8";
            groupBox8.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox8.Size = new System.Drawing.Size(728, 187);
            groupBox8.TabIndex = 93;
            groupBox8.TabStop = false;
            groupBox8.Tag = "groupBox_Warning";
            groupBox8.Text = "告警状态";
            // 
            // TbWarnNotice
            // 
            TbWarnNotice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TbWarnNotice.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            TbWarnNotice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TbWarnNotice.ForeColor = System.Drawing.Color.Red;
            TbWarnNotice.Location = new System.Drawing.Point(13, 37);
            TbWarnNotice.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbWarnNotice.Name = "TbWarnNotice";
            TbWarnNotice.ReadOnly = true;
            TbWarnNotice.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            TbWarnNotice.Size = new System.Drawing.Size(701, 137);
            TbWarnNotice.TabIndex = 0;
            TbWarnNotice.TabStop = false;
            TbWarnNotice.Text = "";
            // 
            // groupBox9
            // 
            groupBox9.Controls.Add(TbProtectNotice);
            groupBox9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            groupBox9.Location = new System.Drawing.Point(1410, 758);
            groupBox9.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox9.Name = "groupBox9";
            groupBox9.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox9.Size = new System.Drawing.Size(728, 147);
            groupBox9.TabIndex = 94;
            groupBox9.TabStop = false;
            groupBox9.Tag = "groupBox_Protect";
            groupBox9.Text = "保护状态";
            // 
            // TbProtectNotice
            // 
            TbProtectNotice.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TbProtectNotice.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            TbProtectNotice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            TbProtectNotice.ForeColor = System.Drawing.Color.Red;
            TbProtectNotice.Location = new System.Drawing.Point(13, 37);
            TbProtectNotice.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            TbProtectNotice.Name = "TbProtectNotice";
            TbProtectNotice.ReadOnly = true;
            TbProtectNotice.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            TbProtectNotice.Size = new System.Drawing.Size(701, 97);
            TbProtectNotice.TabIndex = 0;
            TbProtectNotice.TabStop = false;
            TbProtectNotice.Text = "";
            // 
            // groupBox10
            // 
            groupBox10.Controls.Add(label1);
            groupBox10.Controls.Add(BtnClearFault);
            groupBox10.Controls.Add(BtnReboot);
            groupBox10.Controls.Add(label82);
            groupBox10.Controls.Add(BtnSleep);
            groupBox10.Controls.Add(label81);
            groupBox10.Controls.Add(label79);
            groupBox10.Controls.Add(BtnConnectChargeMos);
            groupBox10.Controls.Add(BtnDisconnectChargeMos);
            groupBox10.Controls.Add(label80);
            groupBox10.Controls.Add(BtnConnectDischargeMos);
            groupBox10.Controls.Add(BtnDisconnectDischargeMos);
            groupBox10.Location = new System.Drawing.Point(1410, 904);
            groupBox10.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox10.Name = "groupBox10";
            groupBox10.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            groupBox10.Size = new System.Drawing.Size(728, 176);
            groupBox10.TabIndex = 95;
            groupBox10.TabStop = false;
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label1.Location = new System.Drawing.Point(6, 83);
            label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label1.Name = "label1";
            label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label1.Size = new System.Drawing.Size(152, 21);
            label1.TabIndex = 69;
            label1.Tag = "label_clear_fault";
            label1.Text = "解除故障";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnClearFault
            // 
            BtnClearFault.Location = new System.Drawing.Point(160, 75);
            BtnClearFault.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnClearFault.Name = "BtnClearFault";
            BtnClearFault.Size = new System.Drawing.Size(213, 40);
            BtnClearFault.TabIndex = 68;
            BtnClearFault.Tag = "button_release_fault";
            BtnClearFault.Text = "解除";
            BtnClearFault.UseVisualStyleBackColor = true;
            BtnClearFault.Click += BtnClearFault_Click;
            // 
            // BtnReboot
            // 
            BtnReboot.Location = new System.Drawing.Point(507, 24);
            BtnReboot.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnReboot.Name = "BtnReboot";
            BtnReboot.Size = new System.Drawing.Size(213, 40);
            BtnReboot.TabIndex = 67;
            BtnReboot.Tag = "button_Reset";
            BtnReboot.Text = "重启";
            BtnReboot.UseVisualStyleBackColor = true;
            BtnReboot.Click += BtnReboot_Click;
            // 
            // label82
            // 
            label82.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label82.Location = new System.Drawing.Point(409, 33);
            label82.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label82.Name = "label82";
            label82.Size = new System.Drawing.Size(86, 21);
            label82.TabIndex = 66;
            label82.Tag = "label24";
            label82.Text = "重启BMS";
            label82.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnSleep
            // 
            BtnSleep.Location = new System.Drawing.Point(160, 24);
            BtnSleep.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnSleep.Name = "BtnSleep";
            BtnSleep.Size = new System.Drawing.Size(213, 40);
            BtnSleep.TabIndex = 65;
            BtnSleep.Tag = "button_sleep";
            BtnSleep.Text = "关机";
            BtnSleep.UseVisualStyleBackColor = true;
            BtnSleep.Click += BtnSleep_Click;
            // 
            // label81
            // 
            label81.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label81.Location = new System.Drawing.Point(6, 33);
            label81.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            label81.Name = "label81";
            label81.Size = new System.Drawing.Size(152, 21);
            label81.TabIndex = 64;
            label81.Tag = "label118";
            label81.Text = "休眠";
            label81.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnDisconnectDischargeMos
            // 
            BtnDisconnectDischargeMos.Location = new System.Drawing.Point(620, 126);
            BtnDisconnectDischargeMos.Name = "BtnDisconnectDischargeMos";
            BtnDisconnectDischargeMos.Size = new System.Drawing.Size(100, 40);
            BtnDisconnectDischargeMos.TabIndex = 63;
            BtnDisconnectDischargeMos.Tag = "button_discharge_mos_close";
            BtnDisconnectDischargeMos.Text = "断开";
            BtnDisconnectDischargeMos.UseVisualStyleBackColor = true;
            BtnDisconnectDischargeMos.Click += BtnDisconnectDischargeMos_Click;
            // 
            // BtnConnectDischargeMos
            // 
            BtnConnectDischargeMos.Location = new System.Drawing.Point(507, 126);
            BtnConnectDischargeMos.Name = "BtnConnectDischargeMos";
            BtnConnectDischargeMos.Size = new System.Drawing.Size(100, 40);
            BtnConnectDischargeMos.TabIndex = 62;
            BtnConnectDischargeMos.Tag = "button_discharge_mos_open";
            BtnConnectDischargeMos.Text = "闭合";
            BtnConnectDischargeMos.UseVisualStyleBackColor = true;
            BtnConnectDischargeMos.Click += BtnConnectDischargeMos_Click;
            // 
            // label80
            // 
            label80.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label80.Location = new System.Drawing.Point(379, 135);
            label80.Name = "label80";
            label80.Size = new System.Drawing.Size(116, 21);
            label80.TabIndex = 61;
            label80.Tag = "label_dschg_mos";
            label80.Text = "放电MOS";
            // 
            // BtnDisconnectChargeMos
            // 
            BtnDisconnectChargeMos.Location = new System.Drawing.Point(620, 75);
            BtnDisconnectChargeMos.Name = "BtnDisconnectChargeMos";
            BtnDisconnectChargeMos.Size = new System.Drawing.Size(100, 40);
            BtnDisconnectChargeMos.TabIndex = 60;
            BtnDisconnectChargeMos.Tag = "button_charge_mos_close";
            BtnDisconnectChargeMos.Text = "断开";
            BtnDisconnectChargeMos.UseVisualStyleBackColor = true;
            BtnDisconnectChargeMos.Click += BtnDisconnectChargeMos_Click;
            // 
            // BtnConnectChargeMos
            // 
            BtnConnectChargeMos.Location = new System.Drawing.Point(507, 75);
            BtnConnectChargeMos.Name = "BtnConnectChargeMos";
            BtnConnectChargeMos.Size = new System.Drawing.Size(100, 40);
            BtnConnectChargeMos.TabIndex = 59;
            BtnConnectChargeMos.Tag = "button_charge_mos_open";
            BtnConnectChargeMos.Text = "闭合";
            BtnConnectChargeMos.UseVisualStyleBackColor = true;
            BtnConnectChargeMos.Click += BtnConnectChargeMos_Click;
            // 
            // label79
            // 
            label79.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            label79.Location = new System.Drawing.Point(379, 84);
            label79.Name = "label79";
            label79.Size = new System.Drawing.Size(116, 21);
            label79.TabIndex = 58;
            label79.Tag = "label_chg_mos";
            label79.Text = "充电MOS";
            label79.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GbPack
            // 
            GbPack.Controls.Add(BtnPack32);
            GbPack.Controls.Add(BtnPack31);
            GbPack.Controls.Add(BtnPack30);
            GbPack.Controls.Add(BtnPack29);
            GbPack.Controls.Add(BtnPack28);
            GbPack.Controls.Add(BtnPack27);
            GbPack.Controls.Add(BtnPack13);
            GbPack.Controls.Add(BtnPack26);
            GbPack.Controls.Add(BtnPack12);
            GbPack.Controls.Add(BtnPack25);
            GbPack.Controls.Add(BtnPack11);
            GbPack.Controls.Add(BtnPack24);
            GbPack.Controls.Add(BtnPack10);
            GbPack.Controls.Add(BtnPack23);
            GbPack.Controls.Add(BtnPack9);
            GbPack.Controls.Add(BtnPack22);
            GbPack.Controls.Add(BtnPack8);
            GbPack.Controls.Add(BtnPack21);
            GbPack.Controls.Add(BtnPack7);
            GbPack.Controls.Add(BtnPack20);
            GbPack.Controls.Add(BtnPack6);
            GbPack.Controls.Add(BtnPack19);
            GbPack.Controls.Add(BtnPack5);
            GbPack.Controls.Add(BtnPack18);
            GbPack.Controls.Add(BtnPack4);
            GbPack.Controls.Add(BtnPack17);
            GbPack.Controls.Add(BtnPack3);
            GbPack.Controls.Add(BtnPack16);
            GbPack.Controls.Add(BtnPack2);
            GbPack.Controls.Add(BtnPack15);
            GbPack.Controls.Add(BtnPack1);
            GbPack.Controls.Add(BtnPack14);
            GbPack.Controls.Add(BtnPackAuto);
            GbPack.Location = new System.Drawing.Point(2145, 14);
            GbPack.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            GbPack.Name = "GbPack";
            GbPack.Padding = new System.Windows.Forms.Padding(6, 5, 6, 5);
            GbPack.Size = new System.Drawing.Size(170, 1069);
            GbPack.TabIndex = 98;
            GbPack.TabStop = false;
            GbPack.Text = "Pack";
            GbPack.Visible = false;
            // 
            // BtnPack32
            // 
            BtnPack32.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack32.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack32.Location = new System.Drawing.Point(112, 298);
            BtnPack32.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack32.Name = "BtnPack32";
            BtnPack32.Size = new System.Drawing.Size(55, 58);
            BtnPack32.TabIndex = 33;
            BtnPack32.Text = "32";
            BtnPack32.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack31
            // 
            BtnPack31.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack31.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack31.Location = new System.Drawing.Point(112, 229);
            BtnPack31.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack31.Name = "BtnPack31";
            BtnPack31.Size = new System.Drawing.Size(55, 58);
            BtnPack31.TabIndex = 32;
            BtnPack31.Text = "31";
            BtnPack31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack30
            // 
            BtnPack30.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack30.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack30.Location = new System.Drawing.Point(112, 159);
            BtnPack30.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack30.Name = "BtnPack30";
            BtnPack30.Size = new System.Drawing.Size(55, 58);
            BtnPack30.TabIndex = 31;
            BtnPack30.Text = "30";
            BtnPack30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack29
            // 
            BtnPack29.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack29.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack29.Location = new System.Drawing.Point(112, 89);
            BtnPack29.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack29.Name = "BtnPack29";
            BtnPack29.Size = new System.Drawing.Size(55, 58);
            BtnPack29.TabIndex = 30;
            BtnPack29.Text = "29";
            BtnPack29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack28
            // 
            BtnPack28.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack28.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack28.Location = new System.Drawing.Point(59, 998);
            BtnPack28.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack28.Name = "BtnPack28";
            BtnPack28.Size = new System.Drawing.Size(55, 58);
            BtnPack28.TabIndex = 29;
            BtnPack28.Text = "28";
            BtnPack28.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack27
            // 
            BtnPack27.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack27.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack27.Location = new System.Drawing.Point(59, 929);
            BtnPack27.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack27.Name = "BtnPack27";
            BtnPack27.Size = new System.Drawing.Size(55, 58);
            BtnPack27.TabIndex = 28;
            BtnPack27.Text = "27";
            BtnPack27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack13
            // 
            BtnPack13.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack13.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack13.Location = new System.Drawing.Point(4, 929);
            BtnPack13.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack13.Name = "BtnPack13";
            BtnPack13.Size = new System.Drawing.Size(55, 58);
            BtnPack13.TabIndex = 27;
            BtnPack13.Text = "13";
            BtnPack13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack26
            // 
            BtnPack26.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack26.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack26.Location = new System.Drawing.Point(59, 859);
            BtnPack26.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack26.Name = "BtnPack26";
            BtnPack26.Size = new System.Drawing.Size(55, 58);
            BtnPack26.TabIndex = 26;
            BtnPack26.Text = "26";
            BtnPack26.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack12
            // 
            BtnPack12.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack12.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack12.Location = new System.Drawing.Point(4, 859);
            BtnPack12.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack12.Name = "BtnPack12";
            BtnPack12.Size = new System.Drawing.Size(55, 58);
            BtnPack12.TabIndex = 25;
            BtnPack12.Text = "12";
            BtnPack12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack25
            // 
            BtnPack25.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack25.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack25.Location = new System.Drawing.Point(59, 789);
            BtnPack25.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack25.Name = "BtnPack25";
            BtnPack25.Size = new System.Drawing.Size(55, 58);
            BtnPack25.TabIndex = 24;
            BtnPack25.Text = "25";
            BtnPack25.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack11
            // 
            BtnPack11.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack11.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack11.Location = new System.Drawing.Point(4, 789);
            BtnPack11.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack11.Name = "BtnPack11";
            BtnPack11.Size = new System.Drawing.Size(55, 58);
            BtnPack11.TabIndex = 23;
            BtnPack11.Text = "11";
            BtnPack11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack24
            // 
            BtnPack24.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack24.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack24.Location = new System.Drawing.Point(59, 719);
            BtnPack24.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack24.Name = "BtnPack24";
            BtnPack24.Size = new System.Drawing.Size(55, 58);
            BtnPack24.TabIndex = 22;
            BtnPack24.Text = "24";
            BtnPack24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack10
            // 
            BtnPack10.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack10.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack10.Location = new System.Drawing.Point(4, 719);
            BtnPack10.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack10.Name = "BtnPack10";
            BtnPack10.Size = new System.Drawing.Size(55, 58);
            BtnPack10.TabIndex = 21;
            BtnPack10.Text = "10";
            BtnPack10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack23
            // 
            BtnPack23.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack23.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack23.Location = new System.Drawing.Point(59, 649);
            BtnPack23.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack23.Name = "BtnPack23";
            BtnPack23.Size = new System.Drawing.Size(55, 58);
            BtnPack23.TabIndex = 20;
            BtnPack23.Text = "23";
            BtnPack23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack9
            // 
            BtnPack9.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack9.Location = new System.Drawing.Point(4, 649);
            BtnPack9.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack9.Name = "BtnPack9";
            BtnPack9.Size = new System.Drawing.Size(55, 58);
            BtnPack9.TabIndex = 19;
            BtnPack9.Text = "9";
            BtnPack9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack22
            // 
            BtnPack22.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack22.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack22.Location = new System.Drawing.Point(59, 579);
            BtnPack22.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack22.Name = "BtnPack22";
            BtnPack22.Size = new System.Drawing.Size(55, 58);
            BtnPack22.TabIndex = 18;
            BtnPack22.Text = "22";
            BtnPack22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack8
            // 
            BtnPack8.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack8.Location = new System.Drawing.Point(4, 579);
            BtnPack8.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack8.Name = "BtnPack8";
            BtnPack8.Size = new System.Drawing.Size(55, 58);
            BtnPack8.TabIndex = 17;
            BtnPack8.Text = "8";
            BtnPack8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack21
            // 
            BtnPack21.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack21.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack21.Location = new System.Drawing.Point(59, 509);
            BtnPack21.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack21.Name = "BtnPack21";
            BtnPack21.Size = new System.Drawing.Size(55, 58);
            BtnPack21.TabIndex = 16;
            BtnPack21.Text = "21";
            BtnPack21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack7
            // 
            BtnPack7.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack7.Location = new System.Drawing.Point(4, 509);
            BtnPack7.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack7.Name = "BtnPack7";
            BtnPack7.Size = new System.Drawing.Size(55, 58);
            BtnPack7.TabIndex = 15;
            BtnPack7.Text = "7";
            BtnPack7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack20
            // 
            BtnPack20.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack20.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack20.Location = new System.Drawing.Point(59, 439);
            BtnPack20.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack20.Name = "BtnPack20";
            BtnPack20.Size = new System.Drawing.Size(55, 58);
            BtnPack20.TabIndex = 14;
            BtnPack20.Text = "20";
            BtnPack20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack6
            // 
            BtnPack6.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack6.Location = new System.Drawing.Point(4, 439);
            BtnPack6.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack6.Name = "BtnPack6";
            BtnPack6.Size = new System.Drawing.Size(55, 58);
            BtnPack6.TabIndex = 13;
            BtnPack6.Text = "6";
            BtnPack6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack19
            // 
            BtnPack19.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack19.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack19.Location = new System.Drawing.Point(59, 369);
            BtnPack19.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack19.Name = "BtnPack19";
            BtnPack19.Size = new System.Drawing.Size(55, 58);
            BtnPack19.TabIndex = 12;
            BtnPack19.Text = "19";
            BtnPack19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack5
            // 
            BtnPack5.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack5.Location = new System.Drawing.Point(4, 369);
            BtnPack5.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack5.Name = "BtnPack5";
            BtnPack5.Size = new System.Drawing.Size(55, 58);
            BtnPack5.TabIndex = 11;
            BtnPack5.Text = "5";
            BtnPack5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack18
            // 
            BtnPack18.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack18.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack18.Location = new System.Drawing.Point(59, 299);
            BtnPack18.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack18.Name = "BtnPack18";
            BtnPack18.Size = new System.Drawing.Size(55, 58);
            BtnPack18.TabIndex = OUTPUT_BOX_GAP;
            BtnPack18.Text = "18";
            BtnPack18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack4
            // 
            BtnPack4.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack4.Location = new System.Drawing.Point(4, 299);
            BtnPack4.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack4.Name = "BtnPack4";
            BtnPack4.Size = new System.Drawing.Size(55, 58);
            BtnPack4.TabIndex = 9;
            BtnPack4.Text = "4";
            BtnPack4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack17
            // 
            BtnPack17.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack17.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack17.Location = new System.Drawing.Point(59, 229);
            BtnPack17.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack17.Name = "BtnPack17";
            BtnPack17.Size = new System.Drawing.Size(55, 58);
            BtnPack17.TabIndex = 8;
            BtnPack17.Text = "17";
            BtnPack17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack3
            // 
            BtnPack3.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack3.Location = new System.Drawing.Point(4, 229);
            BtnPack3.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack3.Name = "BtnPack3";
            BtnPack3.Size = new System.Drawing.Size(55, 58);
            BtnPack3.TabIndex = 7;
            BtnPack3.Text = "3";
            BtnPack3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack16
            // 
            BtnPack16.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack16.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack16.Location = new System.Drawing.Point(59, 159);
            BtnPack16.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack16.Name = "BtnPack16";
            BtnPack16.Size = new System.Drawing.Size(55, 58);
            BtnPack16.TabIndex = 6;
            BtnPack16.Text = "16";
            BtnPack16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack2
            // 
            BtnPack2.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack2.Location = new System.Drawing.Point(4, 159);
            BtnPack2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack2.Name = "BtnPack2";
            BtnPack2.Size = new System.Drawing.Size(55, 58);
            BtnPack2.TabIndex = 5;
            BtnPack2.Text = "2";
            BtnPack2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack15
            // 
            BtnPack15.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack15.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack15.Location = new System.Drawing.Point(59, 89);
            BtnPack15.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack15.Name = "BtnPack15";
            BtnPack15.Size = new System.Drawing.Size(55, 58);
            BtnPack15.TabIndex = 4;
            BtnPack15.Text = "15";
            BtnPack15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack1
            // 
            BtnPack1.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack1.Location = new System.Drawing.Point(4, 89);
            BtnPack1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack1.Name = "BtnPack1";
            BtnPack1.Size = new System.Drawing.Size(55, 58);
            BtnPack1.TabIndex = 3;
            BtnPack1.Text = "1";
            BtnPack1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPack14
            // 
            BtnPack14.Appearance = System.Windows.Forms.Appearance.Button;
            BtnPack14.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            BtnPack14.Location = new System.Drawing.Point(4, 998);
            BtnPack14.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPack14.Name = "BtnPack14";
            BtnPack14.Size = new System.Drawing.Size(55, 58);
            BtnPack14.TabIndex = 2;
            BtnPack14.Text = "14";
            BtnPack14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnPackAuto
            // 
            BtnPackAuto.Location = new System.Drawing.Point(6, 26);
            BtnPackAuto.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            BtnPackAuto.Name = "BtnPackAuto";
            BtnPackAuto.Size = new System.Drawing.Size(160, 56);
            BtnPackAuto.TabIndex = 0;
            BtnPackAuto.Tag = "search";
            BtnPackAuto.Text = "Search";
            BtnPackAuto.UseVisualStyleBackColor = true;
            BtnPackAuto.Click += BtnPackAuto_Click;
            // 
            // LabBmsTime
            // 
            LabBmsTime.AutoSize = true;
            LabBmsTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            LabBmsTime.Location = new System.Drawing.Point(1116, 1040);
            LabBmsTime.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            LabBmsTime.Name = "LabBmsTime";
            LabBmsTime.Size = new System.Drawing.Size(38, 25);
            LabBmsTime.TabIndex = 101;
            LabBmsTime.Text = "--";
            // 
            // PbLoadProgress
            // 
            PbLoadProgress.FontColor = System.Drawing.Color.Black;
            PbLoadProgress.Location = new System.Drawing.Point(4, 1027);
            PbLoadProgress.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            PbLoadProgress.Name = "PbLoadProgress";
            PbLoadProgress.ShowText = false;
            PbLoadProgress.Size = new System.Drawing.Size(1102, 53);
            PbLoadProgress.TabIndex = 97;
            // 
            // ObdatiaRealTimeMonitoringForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(11F, 21F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(2400, 1080);
            Controls.Add(LabBmsTime);
            Controls.Add(GbPack);
            Controls.Add(PbLoadProgress);
            Controls.Add(groupBox10);
            Controls.Add(groupBox9);
            Controls.Add(groupBox8);
            Controls.Add(groupBox7);
            Controls.Add(groupBox6);
            Controls.Add(groupBox5);
            Controls.Add(groupBox4);
            Controls.Add(groupBox3);
            Controls.Add(groupBoxOutput);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            Name = "ObdatiaRealTimeMonitoringForm";
            Text = "FenvetoRealTimeMonitoringForm";
            Load += FenvetoRealTimeMonitoringForm_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBoxOutput.ResumeLayout(false);
            groupBoxOutput.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            GbEnergyStorageChangeAddress.ResumeLayout(false);
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox8.ResumeLayout(false);
            groupBox9.ResumeLayout(false);
            groupBox10.ResumeLayout(false);
            GbPack.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
