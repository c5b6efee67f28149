using System.Drawing;
using System.Windows.Forms;
using BMS_PC_Display.Core;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Builds the calibration layout; cell rows C1–C30 map to controls numbered 0–29.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            CB_Special_29 = new CheckBox();
            CB_Special_28 = new CheckBox();
            CB_Special_27 = new CheckBox();
            CB_Special_26 = new CheckBox();
            CB_Special_25 = new CheckBox();
            CB_Special_24 = new CheckBox();
            CB_Special_23 = new CheckBox();
            CB_Special_22 = new CheckBox();
            CB_Special_21 = new CheckBox();
            CB_Special_20 = new CheckBox();
            CB_Special_19 = new CheckBox();
            CB_Special_18 = new CheckBox();
            CB_Special_17 = new CheckBox();
            CB_Special_16 = new CheckBox();
            CB_Special_15 = new CheckBox();
            label34 = new Label();
            CB_Special_14 = new CheckBox();
            CB_Special_13 = new CheckBox();
            CB_Special_12 = new CheckBox();
            CB_Special_11 = new CheckBox();
            CB_Special_10 = new CheckBox();
            CB_Special_9 = new CheckBox();
            CB_Special_8 = new CheckBox();
            CB_Special_7 = new CheckBox();
            CB_Special_6 = new CheckBox();
            CB_Special_5 = new CheckBox();
            CB_Special_4 = new CheckBox();
            CB_Special_3 = new CheckBox();
            CB_Special_2 = new CheckBox();
            CB_Special_1 = new CheckBox();
            CB_Special_0 = new CheckBox();
            label31 = new Label();
            Lab_Total_Voltage_Notice = new Label();
            TbTotalStandardVoltage = new TextBox();
            BtnVolCalibrate30 = new Button();
            BtnVolCalibrate29 = new Button();
            BtnVolCalibrate28 = new Button();
            BtnVolCalibrate27 = new Button();
            BtnVolCalibrate26 = new Button();
            BtnVolCalibrate25 = new Button();
            BtnVolCalibrate24 = new Button();
            BtnVolCalibrate23 = new Button();
            BtnVolCalibrate22 = new Button();
            BtnVolCalibrate21 = new Button();
            BtnVolCalibrate20 = new Button();
            BtnVolCalibrate19 = new Button();
            BtnVolCalibrate18 = new Button();
            BtnVolCalibrate17 = new Button();
            BtnVolCalibrate16 = new Button();
            BtnVolCalibrate15 = new Button();
            BtnVolCalibrate14 = new Button();
            BtnVolCalibrate13 = new Button();
            BtnVolCalibrate12 = new Button();
            BtnVolCalibrate11 = new Button();
            BtnVolCalibrate10 = new Button();
            BtnVolCalibrate9 = new Button();
            BtnVolCalibrate8 = new Button();
            BtnVolCalibrate7 = new Button();
            BtnVolCalibrate6 = new Button();
            BtnVolCalibrate5 = new Button();
            BtnVolCalibrate4 = new Button();
            BtnVolCalibrate3 = new Button();
            BtnVolCalibrate2 = new Button();
            BtnVolCalibrate1 = new Button();
            BtnStartCalibration = new Button();
            TbVolDiff29 = new TextBox();
            TbVolDiff28 = new TextBox();
            TbVolDiff27 = new TextBox();
            TbVolDiff26 = new TextBox();
            TbVolDiff25 = new TextBox();
            TbVolDiff24 = new TextBox();
            TbVolDiff23 = new TextBox();
            TbVolDiff22 = new TextBox();
            TbVolDiff21 = new TextBox();
            TbVolDiff20 = new TextBox();
            TbVolDiff19 = new TextBox();
            TbVolDiff18 = new TextBox();
            TbVolDiff17 = new TextBox();
            TbVolDiff16 = new TextBox();
            TbVolDiff15 = new TextBox();
            TbVolDiff14 = new TextBox();
            TbVolDiff13 = new TextBox();
            TbVolDiff12 = new TextBox();
            TbVolDiff11 = new TextBox();
            TbVolDiff10 = new TextBox();
            label2 = new Label();
            TbVolDiff9 = new TextBox();
            TbVolDiff8 = new TextBox();
            TbVolDiff7 = new TextBox();
            TbVolDiff6 = new TextBox();
            TbVolDiff5 = new TextBox();
            TbVolDiff4 = new TextBox();
            TbVolDiff3 = new TextBox();
            TbVolDiff2 = new TextBox();
            TbVolDiff1 = new TextBox();
            TbVolDiff0 = new TextBox();
            label1 = new Label();
            TbTestVol29 = new TextBox();
            TbStandardVol29 = new TextBox();
            TbTestVol28 = new TextBox();
            TbStandardVol28 = new TextBox();
            TbTestVol27 = new TextBox();
            TbStandardVol27 = new TextBox();
            TbTestVol26 = new TextBox();
            TbStandardVol26 = new TextBox();
            TbTestVol25 = new TextBox();
            TbStandardVol25 = new TextBox();
            TbTestVol24 = new TextBox();
            TbStandardVol24 = new TextBox();
            TbTestVol23 = new TextBox();
            TbStandardVol23 = new TextBox();
            TbTestVol22 = new TextBox();
            TbStandardVol22 = new TextBox();
            TbTestVol21 = new TextBox();
            TbStandardVol21 = new TextBox();
            TbTestVol20 = new TextBox();
            TbStandardVol20 = new TextBox();
            LabC30 = new Label();
            LabC29 = new Label();
            LabC28 = new Label();
            LabC27 = new Label();
            LabC26 = new Label();
            LabC25 = new Label();
            LabC24 = new Label();
            LabC23 = new Label();
            LabC22 = new Label();
            LabC21 = new Label();
            TbTestVol19 = new TextBox();
            TbStandardVol19 = new TextBox();
            TbTestVol18 = new TextBox();
            TbStandardVol18 = new TextBox();
            TbTestVol17 = new TextBox();
            TbStandardVol17 = new TextBox();
            TbTestVol16 = new TextBox();
            TbStandardVol16 = new TextBox();
            TbTestVol15 = new TextBox();
            TbStandardVol15 = new TextBox();
            TbTestVol14 = new TextBox();
            TbStandardVol14 = new TextBox();
            TbTestVol13 = new TextBox();
            TbStandardVol13 = new TextBox();
            TbTestVol12 = new TextBox();
            TbStandardVol12 = new TextBox();
            TbTestVol11 = new TextBox();
            TbStandardVol11 = new TextBox();
            TbTestVol10 = new TextBox();
            TbStandardVol10 = new TextBox();
            LabC20 = new Label();
            LabC19 = new Label();
            LabC18 = new Label();
            LabC17 = new Label();
            LabC16 = new Label();
            LabC15 = new Label();
            LabC14 = new Label();
            LabC13 = new Label();
            LabC12 = new Label();
            LabC11 = new Label();
            label26 = new Label();
            label27 = new Label();
            TbTestVol9 = new TextBox();
            TbStandardVol9 = new TextBox();
            TbTestVol8 = new TextBox();
            TbStandardVol8 = new TextBox();
            TbTestVol7 = new TextBox();
            TbStandardVol7 = new TextBox();
            TbTestVol6 = new TextBox();
            TbStandardVol6 = new TextBox();
            TbTestVol5 = new TextBox();
            TbStandardVol5 = new TextBox();
            TbTestVol4 = new TextBox();
            TbStandardVol4 = new TextBox();
            TbTestVol3 = new TextBox();
            TbStandardVol3 = new TextBox();
            TbTestVol2 = new TextBox();
            TbStandardVol2 = new TextBox();
            TbTestVol1 = new TextBox();
            TbStandardVol1 = new TextBox();
            TbTestVol0 = new TextBox();
            TbStandardVol0 = new TextBox();
            LabC10 = new Label();
            LabC9 = new Label();
            LabC8 = new Label();
            LabC7 = new Label();
            LabC6 = new Label();
            LabC5 = new Label();
            LabC4 = new Label();
            LabC3 = new Label();
            LabC2 = new Label();
            LabC1 = new Label();
            label5 = new Label();
            label4 = new Label();
            TbNotice = new TextBox();
            label12 = new Label();
            label8 = new Label();
            label10 = new Label();
            label11 = new Label();
            BtnCurrentCalibrate = new Button();
            TbCurrentDiff = new TextBox();
            TbTestCurrent = new TextBox();
            TbStandardCur = new TextBox();
            label7 = new Label();
            groupBox3 = new GroupBox();
            label18 = new Label();
            label19 = new Label();
            label20 = new Label();
            BtnTempMosCalibrate = new Button();
            TbTempDiffMos = new TextBox();
            TbTestTempMos = new TextBox();
            TbStandardTempMos = new TextBox();
            label17 = new Label();
            BtnTempAirCalibrate = new Button();
            TbTempDiffAir = new TextBox();
            TbTestTempAir = new TextBox();
            TbStandardTempAir = new TextBox();
            label16 = new Label();
            BtnTempCalibrate6 = new Button();
            TbTempDiff5 = new TextBox();
            TbTestTemp5 = new TextBox();
            TbStandardTemp5 = new TextBox();
            label15 = new Label();
            BtnTempCalibrate5 = new Button();
            TbTempDiff4 = new TextBox();
            TbTestTemp4 = new TextBox();
            TbStandardTemp4 = new TextBox();
            label14 = new Label();
            BtnTempCalibrate4 = new Button();
            TbTempDiff3 = new TextBox();
            TbTestTemp3 = new TextBox();
            TbStandardTemp3 = new TextBox();
            label13 = new Label();
            BtnTempCalibrate3 = new Button();
            TbTempDiff2 = new TextBox();
            TbTestTemp2 = new TextBox();
            TbStandardTemp2 = new TextBox();
            label9 = new Label();
            BtnTempCalibrate2 = new Button();
            TbTempDiff1 = new TextBox();
            TbTestTemp1 = new TextBox();
            TbStandardTemp1 = new TextBox();
            label6 = new Label();
            BtnTempCalibrate1 = new Button();
            TbTempDiff0 = new TextBox();
            TbTestTemp0 = new TextBox();
            TbStandardTemp0 = new TextBox();
            label3 = new Label();
            groupBox4 = new GroupBox();
            BtnCalibraiteVoltageAndCurrent = new Button();
            LabVoltageAndCurrentResult = new Label();
            _cbCurrentMachineSerialPort = new ComboBox();
            Gb_Current_Calibrate = new GroupBox();
            TbCurrentStandardCmd = new TextBox();
            label24 = new Label();
            label23 = new Label();
            label22 = new Label();
            _cbCurrentMachineBaudrate = new ComboBox();
            Btn_Mode_Change = new Button();
            GbVoltageSerialPort = new GroupBox();
            _cbTestBaudrate = new ComboBox();
            label29 = new Label();
            _cbTestSp = new ComboBox();
            label30 = new Label();
            _cbStandardBaudrate = new ComboBox();
            label21 = new Label();
            _cbStandardSp = new ComboBox();
            label28 = new Label();
            _btnVoltageConnect = new Button();
            Gb_Calibrate_Result = new GroupBox();
            BtnShowPlugin = new Button();
            _btnFactorySetting = new Button();
            Gb_Calibrate = new GroupBox();
            BtnClearAllCalibrate = new Button();
            _gb_simulation = new GroupBox();
            BtnCurrentOffsetRead = new Button();
            label33 = new Label();
            label32 = new Label();
            TbSetOffset = new TextBox();
            BtnCurrentOffsetWrite = new Button();
            label25 = new Label();
            TbCurrentCurrentOffset = new TextBox();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            Gb_Current_Calibrate.SuspendLayout();
            GbVoltageSerialPort.SuspendLayout();
            Gb_Calibrate_Result.SuspendLayout();
            Gb_Calibrate.SuspendLayout();
            _gb_simulation.SuspendLayout();
            SuspendLayout();

            // groupBox1
            groupBox1.Controls.AddRange(new Control[]
            {
                CB_Special_29, CB_Special_28, CB_Special_27, CB_Special_26, CB_Special_25, CB_Special_24,
                CB_Special_23, CB_Special_22, CB_Special_21, CB_Special_20, CB_Special_19, CB_Special_18,
                CB_Special_17, CB_Special_16, CB_Special_15, label34, CB_Special_14, CB_Special_13,
                CB_Special_12, CB_Special_11, CB_Special_10, CB_Special_9, CB_Special_8, CB_Special_7,
                CB_Special_6, CB_Special_5, CB_Special_4, CB_Special_3, CB_Special_2, CB_Special_1,
                CB_Special_0, label31, Lab_Total_Voltage_Notice, TbTotalStandardVoltage,
                BtnVolCalibrate30, BtnVolCalibrate29, BtnVolCalibrate28, BtnVolCalibrate27, BtnVolCalibrate26,
                BtnVolCalibrate25, BtnVolCalibrate24, BtnVolCalibrate23, BtnVolCalibrate22, BtnVolCalibrate21,
                BtnVolCalibrate20, BtnVolCalibrate19, BtnVolCalibrate18, BtnVolCalibrate17, BtnVolCalibrate16,
                BtnVolCalibrate15, BtnVolCalibrate14, BtnVolCalibrate13, BtnVolCalibrate12, BtnVolCalibrate11,
                BtnVolCalibrate10, BtnVolCalibrate9, BtnVolCalibrate8, BtnVolCalibrate7, BtnVolCalibrate6,
                BtnVolCalibrate5, BtnVolCalibrate4, BtnVolCalibrate3, BtnVolCalibrate2, BtnVolCalibrate1,
                BtnStartCalibration,
                TbVolDiff29, TbVolDiff28, TbVolDiff27, TbVolDiff26, TbVolDiff25, TbVolDiff24, TbVolDiff23,
                TbVolDiff22, TbVolDiff21, TbVolDiff20, TbVolDiff19, TbVolDiff18, TbVolDiff17, TbVolDiff16,
                TbVolDiff15, TbVolDiff14, TbVolDiff13, TbVolDiff12, TbVolDiff11, TbVolDiff10, label2,
                TbVolDiff9, TbVolDiff8, TbVolDiff7, TbVolDiff6, TbVolDiff5, TbVolDiff4, TbVolDiff3,
                TbVolDiff2, TbVolDiff1, TbVolDiff0, label1,
                TbTestVol29, TbStandardVol29, TbTestVol28, TbStandardVol28, TbTestVol27, TbStandardVol27,
                TbTestVol26, TbStandardVol26, TbTestVol25, TbStandardVol25, TbTestVol24, TbStandardVol24,
                TbTestVol23, TbStandardVol23, TbTestVol22, TbStandardVol22, TbTestVol21, TbStandardVol21,
                TbTestVol20, TbStandardVol20,
                LabC30, LabC29, LabC28, LabC27, LabC26, LabC25, LabC24, LabC23, LabC22, LabC21,
                TbTestVol19, TbStandardVol19, TbTestVol18, TbStandardVol18, TbTestVol17, TbStandardVol17,
                TbTestVol16, TbStandardVol16, TbTestVol15, TbStandardVol15, TbTestVol14, TbStandardVol14,
                TbTestVol13, TbStandardVol13, TbTestVol12, TbStandardVol12, TbTestVol11, TbStandardVol11,
                TbTestVol10, TbStandardVol10,
                LabC20, LabC19, LabC18, LabC17, LabC16, LabC15, LabC14, LabC13, LabC12, LabC11,
                label26, label27,
                TbTestVol9, TbStandardVol9, TbTestVol8, TbStandardVol8, TbTestVol7, TbStandardVol7,
                TbTestVol6, TbStandardVol6, TbTestVol5, TbStandardVol5, TbTestVol4, TbStandardVol4,
                TbTestVol3, TbStandardVol3, TbTestVol2, TbStandardVol2, TbTestVol1, TbStandardVol1,
                TbTestVol0, TbStandardVol0,
                LabC10, LabC9, LabC8, LabC7, LabC6, LabC5, LabC4, LabC3, LabC2, LabC1,
                label5, label4
            });
            groupBox1.Location = new Point(5, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(707, 506);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "校准电压";

            // CB_Special_29
            CB_Special_29.AutoSize = true;
            CB_Special_29.Location = new Point(676, 430);
            CB_Special_29.Name = "CB_Special_29";
            CB_Special_29.Size = new Size(15, 14);
            CB_Special_29.TabIndex = 198;
            CB_Special_29.UseVisualStyleBackColor = true;
            CB_Special_29.Visible = false;
            // CB_Special_28
            CB_Special_28.AutoSize = true;
            CB_Special_28.Location = new Point(676, 404);
            CB_Special_28.Name = "CB_Special_28";
            CB_Special_28.Size = new Size(15, 14);
            CB_Special_28.TabIndex = 197;
            CB_Special_28.UseVisualStyleBackColor = true;
            CB_Special_28.Visible = false;
            // CB_Special_27
            CB_Special_27.AutoSize = true;
            CB_Special_27.Location = new Point(676, 374);
            CB_Special_27.Name = "CB_Special_27";
            CB_Special_27.Size = new Size(15, 14);
            CB_Special_27.TabIndex = 196;
            CB_Special_27.UseVisualStyleBackColor = true;
            CB_Special_27.Visible = false;
            // CB_Special_26
            CB_Special_26.AutoSize = true;
            CB_Special_26.Location = new Point(676, 348);
            CB_Special_26.Name = "CB_Special_26";
            CB_Special_26.Size = new Size(15, 14);
            CB_Special_26.TabIndex = 195;
            CB_Special_26.UseVisualStyleBackColor = true;
            CB_Special_26.Visible = false;
            // CB_Special_25
            CB_Special_25.AutoSize = true;
            CB_Special_25.Location = new Point(676, 320);
            CB_Special_25.Name = "CB_Special_25";
            CB_Special_25.Size = new Size(15, 14);
            CB_Special_25.TabIndex = 194;
            CB_Special_25.UseVisualStyleBackColor = true;
            CB_Special_25.Visible = false;
            // CB_Special_24
            CB_Special_24.AutoSize = true;
            CB_Special_24.Location = new Point(676, 294);
            CB_Special_24.Name = "CB_Special_24";
            CB_Special_24.Size = new Size(15, 14);
            CB_Special_24.TabIndex = 193;
            CB_Special_24.UseVisualStyleBackColor = true;
            CB_Special_24.Visible = false;
            // CB_Special_23
            CB_Special_23.AutoSize = true;
            CB_Special_23.Location = new Point(676, 264);
            CB_Special_23.Name = "CB_Special_23";
            CB_Special_23.Size = new Size(15, 14);
            CB_Special_23.TabIndex = 192;
            CB_Special_23.UseVisualStyleBackColor = true;
            CB_Special_23.Visible = false;
            // CB_Special_22
            CB_Special_22.AutoSize = true;
            CB_Special_22.Location = new Point(676, 240);
            CB_Special_22.Name = "CB_Special_22";
            CB_Special_22.Size = new Size(15, 14);
            CB_Special_22.TabIndex = 191;
            CB_Special_22.UseVisualStyleBackColor = true;
            CB_Special_22.Visible = false;
            // CB_Special_21
            CB_Special_21.AutoSize = true;
            CB_Special_21.Location = new Point(676, 212);
            CB_Special_21.Name = "CB_Special_21";
            CB_Special_21.Size = new Size(15, 14);
            CB_Special_21.TabIndex = 190;
            CB_Special_21.UseVisualStyleBackColor = true;
            CB_Special_21.Visible = false;
            // CB_Special_20
            CB_Special_20.AutoSize = true;
            CB_Special_20.Location = new Point(676, 186);
            CB_Special_20.Name = "CB_Special_20";
            CB_Special_20.Size = new Size(15, 14);
            CB_Special_20.TabIndex = 189;
            CB_Special_20.UseVisualStyleBackColor = true;
            CB_Special_20.Visible = false;
            // CB_Special_19
            CB_Special_19.AutoSize = true;
            CB_Special_19.Location = new Point(676, 156);
            CB_Special_19.Name = "CB_Special_19";
            CB_Special_19.Size = new Size(15, 14);
            CB_Special_19.TabIndex = 188;
            CB_Special_19.UseVisualStyleBackColor = true;
            CB_Special_19.Visible = false;
            // CB_Special_18
            CB_Special_18.AutoSize = true;
            CB_Special_18.Location = new Point(676, 130);
            CB_Special_18.Name = "CB_Special_18";
            CB_Special_18.Size = new Size(15, 14);
            CB_Special_18.TabIndex = 187;
            CB_Special_18.UseVisualStyleBackColor = true;
            CB_Special_18.Visible = false;
            // CB_Special_17
            CB_Special_17.AutoSize = true;
            CB_Special_17.Location = new Point(676, 102);
            CB_Special_17.Name = "CB_Special_17";
            CB_Special_17.Size = new Size(15, 14);
            CB_Special_17.TabIndex = 186;
            CB_Special_17.UseVisualStyleBackColor = true;
            CB_Special_17.Visible = false;
            // CB_Special_16
            CB_Special_16.AutoSize = true;
            CB_Special_16.Location = new Point(676, 76);
            CB_Special_16.Name = "CB_Special_16";
            CB_Special_16.Size = new Size(15, 14);
            CB_Special_16.TabIndex = 185;
            CB_Special_16.UseVisualStyleBackColor = true;
            CB_Special_16.Visible = false;
            // CB_Special_15
            CB_Special_15.AutoSize = true;
            CB_Special_15.Location = new Point(676, 46);
            CB_Special_15.Name = "CB_Special_15";
            CB_Special_15.Size = new Size(15, 14);
            CB_Special_15.TabIndex = 184;
            CB_Special_15.UseVisualStyleBackColor = true;
            CB_Special_15.Visible = false;
            // label34
            label34.AutoSize = true;
            label34.Location = new Point(660, 18);
            label34.Name = "label34";
            label34.Size = new Size(41, 12);
            label34.TabIndex = 183;
            label34.Text = "特殊串";
            label34.Visible = false;
            // CB_Special_14
            CB_Special_14.AutoSize = true;
            CB_Special_14.Location = new Point(334, 430);
            CB_Special_14.Name = "CB_Special_14";
            CB_Special_14.Size = new Size(15, 14);
            CB_Special_14.TabIndex = 182;
            CB_Special_14.UseVisualStyleBackColor = true;
            CB_Special_14.Visible = false;
            // CB_Special_13
            CB_Special_13.AutoSize = true;
            CB_Special_13.Location = new Point(334, 404);
            CB_Special_13.Name = "CB_Special_13";
            CB_Special_13.Size = new Size(15, 14);
            CB_Special_13.TabIndex = 181;
            CB_Special_13.UseVisualStyleBackColor = true;
            CB_Special_13.Visible = false;
            // CB_Special_12
            CB_Special_12.AutoSize = true;
            CB_Special_12.Location = new Point(334, 374);
            CB_Special_12.Name = "CB_Special_12";
            CB_Special_12.Size = new Size(15, 14);
            CB_Special_12.TabIndex = 180;
            CB_Special_12.UseVisualStyleBackColor = true;
            CB_Special_12.Visible = false;
            // CB_Special_11
            CB_Special_11.AutoSize = true;
            CB_Special_11.Location = new Point(334, 348);
            CB_Special_11.Name = "CB_Special_11";
            CB_Special_11.Size = new Size(15, 14);
            CB_Special_11.TabIndex = 179;
            CB_Special_11.UseVisualStyleBackColor = true;
            CB_Special_11.Visible = false;
            // CB_Special_10
            CB_Special_10.AutoSize = true;
            CB_Special_10.Location = new Point(334, 320);
            CB_Special_10.Name = "CB_Special_10";
            CB_Special_10.Size = new Size(15, 14);
            CB_Special_10.TabIndex = 178;
            CB_Special_10.UseVisualStyleBackColor = true;
            CB_Special_10.Visible = false;
            // CB_Special_9
            CB_Special_9.AutoSize = true;
            CB_Special_9.Location = new Point(334, 294);
            CB_Special_9.Name = "CB_Special_9";
            CB_Special_9.Size = new Size(15, 14);
            CB_Special_9.TabIndex = 177;
            CB_Special_9.UseVisualStyleBackColor = true;
            CB_Special_9.Visible = false;
            // CB_Special_8
            CB_Special_8.AutoSize = true;
            CB_Special_8.Location = new Point(334, 264);
            CB_Special_8.Name = "CB_Special_8";
            CB_Special_8.Size = new Size(15, 14);
            CB_Special_8.TabIndex = 176;
            CB_Special_8.UseVisualStyleBackColor = true;
            CB_Special_8.Visible = false;
            // CB_Special_7
            CB_Special_7.AutoSize = true;
            CB_Special_7.Location = new Point(334, 240);
            CB_Special_7.Name = "CB_Special_7";
            CB_Special_7.Size = new Size(15, 14);
            CB_Special_7.TabIndex = 175;
            CB_Special_7.UseVisualStyleBackColor = true;
            CB_Special_7.Visible = false;
            // CB_Special_6
            CB_Special_6.AutoSize = true;
            CB_Special_6.Location = new Point(334, 212);
            CB_Special_6.Name = "CB_Special_6";
            CB_Special_6.Size = new Size(15, 14);
            CB_Special_6.TabIndex = 174;
            CB_Special_6.UseVisualStyleBackColor = true;
            CB_Special_6.Visible = false;
            // CB_Special_5
            CB_Special_5.AutoSize = true;
            CB_Special_5.Location = new Point(334, 186);
            CB_Special_5.Name = "CB_Special_5";
            CB_Special_5.Size = new Size(15, 14);
            CB_Special_5.TabIndex = 173;
            CB_Special_5.UseVisualStyleBackColor = true;
            CB_Special_5.Visible = false;
            // CB_Special_4
            CB_Special_4.AutoSize = true;
            CB_Special_4.Location = new Point(334, 156);
            CB_Special_4.Name = "CB_Special_4";
            CB_Special_4.Size = new Size(15, 14);
            CB_Special_4.TabIndex = 172;
            CB_Special_4.UseVisualStyleBackColor = true;
            CB_Special_4.Visible = false;
            // CB_Special_3
            CB_Special_3.AutoSize = true;
            CB_Special_3.Location = new Point(334, 130);
            CB_Special_3.Name = "CB_Special_3";
            CB_Special_3.Size = new Size(15, 14);
            CB_Special_3.TabIndex = 171;
            CB_Special_3.UseVisualStyleBackColor = true;
            CB_Special_3.Visible = false;
            // CB_Special_2
            CB_Special_2.AutoSize = true;
            CB_Special_2.Location = new Point(334, 102);
            CB_Special_2.Name = "CB_Special_2";
            CB_Special_2.Size = new Size(15, 14);
            CB_Special_2.TabIndex = 170;
            CB_Special_2.UseVisualStyleBackColor = true;
            CB_Special_2.Visible = false;
            // CB_Special_1
            CB_Special_1.AutoSize = true;
            CB_Special_1.Location = new Point(334, 76);
            CB_Special_1.Name = "CB_Special_1";
            CB_Special_1.Size = new Size(15, 14);
            CB_Special_1.TabIndex = 169;
            CB_Special_1.UseVisualStyleBackColor = true;
            CB_Special_1.Visible = false;
            // CB_Special_0
            CB_Special_0.AutoSize = true;
            CB_Special_0.Location = new Point(334, 46);
            CB_Special_0.Name = "CB_Special_0";
            CB_Special_0.Size = new Size(15, 14);
            CB_Special_0.TabIndex = 168;
            CB_Special_0.UseVisualStyleBackColor = true;
            CB_Special_0.Visible = false;
            // label31
            label31.AutoSize = true;
            label31.Location = new Point(318, 18);
            label31.Name = "label31";
            label31.Size = new Size(41, 12);
            label31.TabIndex = 167;
            label31.Text = "特殊串";
            label31.Visible = false;
            // Lab_Total_Voltage_Notice
            Lab_Total_Voltage_Notice.AutoSize = true;
            Lab_Total_Voltage_Notice.Location = new Point(136, 475);
            Lab_Total_Voltage_Notice.Name = "Lab_Total_Voltage_Notice";
            Lab_Total_Voltage_Notice.Size = new Size(95, 12);
            Lab_Total_Voltage_Notice.TabIndex = 166;
            Lab_Total_Voltage_Notice.Text = "串电压统一设定:";
            // TbTotalStandardVoltage
            TbTotalStandardVoltage.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTotalStandardVoltage.Location = new Point(237, 469);
            TbTotalStandardVoltage.Name = "TbTotalStandardVoltage";
            TbTotalStandardVoltage.Size = new Size(54, 23);
            TbTotalStandardVoltage.TabIndex = 165;
            TbTotalStandardVoltage.TextAlign = HorizontalAlignment.Center;
            TbTotalStandardVoltage.TextChanged += TbTotalStandardVoltage_TextChanged;

            // BtnVolCalibrate30
            BtnVolCalibrate30.Location = new Point(616, 421);
            BtnVolCalibrate30.Name = "BtnVolCalibrate30";
            BtnVolCalibrate30.Size = new Size(54, 25);
            BtnVolCalibrate30.TabIndex = 164;
            BtnVolCalibrate30.Text = "校准";
            BtnVolCalibrate30.UseVisualStyleBackColor = true;
            BtnVolCalibrate30.Click += BtnVolCalibrate30_Click;
            // BtnVolCalibrate29
            BtnVolCalibrate29.Location = new Point(616, 389);
            BtnVolCalibrate29.Name = "BtnVolCalibrate29";
            BtnVolCalibrate29.Size = new Size(54, 25);
            BtnVolCalibrate29.TabIndex = 163;
            BtnVolCalibrate29.Text = "校准";
            BtnVolCalibrate29.UseVisualStyleBackColor = true;
            BtnVolCalibrate29.Click += BtnVolCalibrate29_Click;
            // BtnVolCalibrate28
            BtnVolCalibrate28.Location = new Point(616, 362);
            BtnVolCalibrate28.Name = "BtnVolCalibrate28";
            BtnVolCalibrate28.Size = new Size(54, 25);
            BtnVolCalibrate28.TabIndex = 162;
            BtnVolCalibrate28.Text = "校准";
            BtnVolCalibrate28.UseVisualStyleBackColor = true;
            BtnVolCalibrate28.Click += BtnVolCalibrate28_Click;
            // BtnVolCalibrate27
            BtnVolCalibrate27.Location = new Point(616, 335);
            BtnVolCalibrate27.Name = "BtnVolCalibrate27";
            BtnVolCalibrate27.Size = new Size(54, 25);
            BtnVolCalibrate27.TabIndex = 161;
            BtnVolCalibrate27.Text = "校准";
            BtnVolCalibrate27.UseVisualStyleBackColor = true;
            BtnVolCalibrate27.Click += BtnVolCalibrate27_Click;
            // BtnVolCalibrate26
            BtnVolCalibrate26.Location = new Point(616, 308);
            BtnVolCalibrate26.Name = "BtnVolCalibrate26";
            BtnVolCalibrate26.Size = new Size(54, 25);
            BtnVolCalibrate26.TabIndex = 160;
            BtnVolCalibrate26.Text = "校准";
            BtnVolCalibrate26.UseVisualStyleBackColor = true;
            BtnVolCalibrate26.Click += BtnVolCalibrate26_Click;
            // BtnVolCalibrate25
            BtnVolCalibrate25.Location = new Point(616, 281);
            BtnVolCalibrate25.Name = "BtnVolCalibrate25";
            BtnVolCalibrate25.Size = new Size(54, 25);
            BtnVolCalibrate25.TabIndex = 159;
            BtnVolCalibrate25.Text = "校准";
            BtnVolCalibrate25.UseVisualStyleBackColor = true;
            BtnVolCalibrate25.Click += BtnVolCalibrate25_Click;
            // BtnVolCalibrate24
            BtnVolCalibrate24.Location = new Point(616, 254);
            BtnVolCalibrate24.Name = "BtnVolCalibrate24";
            BtnVolCalibrate24.Size = new Size(54, 25);
            BtnVolCalibrate24.TabIndex = 158;
            BtnVolCalibrate24.Text = "校准";
            BtnVolCalibrate24.UseVisualStyleBackColor = true;
            BtnVolCalibrate24.Click += BtnVolCalibrate24_Click;
            // BtnVolCalibrate23
            BtnVolCalibrate23.Location = new Point(616, 227);
            BtnVolCalibrate23.Name = "BtnVolCalibrate23";
            BtnVolCalibrate23.Size = new Size(54, 25);
            BtnVolCalibrate23.TabIndex = 157;
            BtnVolCalibrate23.Text = "校准";
            BtnVolCalibrate23.UseVisualStyleBackColor = true;
            BtnVolCalibrate23.Click += BtnVolCalibrate23_Click;
            // BtnVolCalibrate22
            BtnVolCalibrate22.Location = new Point(616, 200);
            BtnVolCalibrate22.Name = "BtnVolCalibrate22";
            BtnVolCalibrate22.Size = new Size(54, 25);
            BtnVolCalibrate22.TabIndex = 156;
            BtnVolCalibrate22.Text = "校准";
            BtnVolCalibrate22.UseVisualStyleBackColor = true;
            BtnVolCalibrate22.Click += BtnVolCalibrate22_Click;
            // BtnVolCalibrate21
            BtnVolCalibrate21.Location = new Point(616, 173);
            BtnVolCalibrate21.Name = "BtnVolCalibrate21";
            BtnVolCalibrate21.Size = new Size(54, 25);
            BtnVolCalibrate21.TabIndex = 155;
            BtnVolCalibrate21.Text = "校准";
            BtnVolCalibrate21.UseVisualStyleBackColor = true;
            BtnVolCalibrate21.Click += BtnVolCalibrate21_Click;
            // BtnVolCalibrate20
            BtnVolCalibrate20.Location = new Point(616, 146);
            BtnVolCalibrate20.Name = "BtnVolCalibrate20";
            BtnVolCalibrate20.Size = new Size(54, 25);
            BtnVolCalibrate20.TabIndex = 154;
            BtnVolCalibrate20.Text = "校准";
            BtnVolCalibrate20.UseVisualStyleBackColor = true;
            BtnVolCalibrate20.Click += BtnVolCalibrate20_Click;
            // BtnVolCalibrate19
            BtnVolCalibrate19.Location = new Point(616, 119);
            BtnVolCalibrate19.Name = "BtnVolCalibrate19";
            BtnVolCalibrate19.Size = new Size(54, 25);
            BtnVolCalibrate19.TabIndex = 153;
            BtnVolCalibrate19.Text = "校准";
            BtnVolCalibrate19.UseVisualStyleBackColor = true;
            BtnVolCalibrate19.Click += BtnVolCalibrate19_Click;
            // BtnVolCalibrate18
            BtnVolCalibrate18.Location = new Point(616, 92);
            BtnVolCalibrate18.Name = "BtnVolCalibrate18";
            BtnVolCalibrate18.Size = new Size(54, 25);
            BtnVolCalibrate18.TabIndex = 152;
            BtnVolCalibrate18.Text = "校准";
            BtnVolCalibrate18.UseVisualStyleBackColor = true;
            BtnVolCalibrate18.Click += BtnVolCalibrate18_Click;
            // BtnVolCalibrate17
            BtnVolCalibrate17.Location = new Point(616, 65);
            BtnVolCalibrate17.Name = "BtnVolCalibrate17";
            BtnVolCalibrate17.Size = new Size(54, 25);
            BtnVolCalibrate17.TabIndex = 151;
            BtnVolCalibrate17.Text = "校准";
            BtnVolCalibrate17.UseVisualStyleBackColor = true;
            BtnVolCalibrate17.Click += BtnVolCalibrate17_Click;
            // BtnVolCalibrate16
            BtnVolCalibrate16.Location = new Point(616, 38);
            BtnVolCalibrate16.Name = "BtnVolCalibrate16";
            BtnVolCalibrate16.Size = new Size(54, 25);
            BtnVolCalibrate16.TabIndex = 150;
            BtnVolCalibrate16.Text = "校准";
            BtnVolCalibrate16.UseVisualStyleBackColor = true;
            BtnVolCalibrate16.Click += BtnVolCalibrate16_Click;
            // BtnVolCalibrate15
            BtnVolCalibrate15.Location = new Point(263, 419);
            BtnVolCalibrate15.Name = "BtnVolCalibrate15";
            BtnVolCalibrate15.Size = new Size(54, 25);
            BtnVolCalibrate15.TabIndex = 149;
            BtnVolCalibrate15.Text = "校准";
            BtnVolCalibrate15.UseVisualStyleBackColor = true;
            BtnVolCalibrate15.Click += BtnVolCalibrate15_Click;
            // BtnVolCalibrate14
            BtnVolCalibrate14.Location = new Point(263, 392);
            BtnVolCalibrate14.Name = "BtnVolCalibrate14";
            BtnVolCalibrate14.Size = new Size(54, 25);
            BtnVolCalibrate14.TabIndex = 148;
            BtnVolCalibrate14.Text = "校准";
            BtnVolCalibrate14.UseVisualStyleBackColor = true;
            BtnVolCalibrate14.Click += BtnVolCalibrate14_Click;
            // BtnVolCalibrate13
            BtnVolCalibrate13.Location = new Point(263, 365);
            BtnVolCalibrate13.Name = "BtnVolCalibrate13";
            BtnVolCalibrate13.Size = new Size(54, 25);
            BtnVolCalibrate13.TabIndex = 147;
            BtnVolCalibrate13.Text = "校准";
            BtnVolCalibrate13.UseVisualStyleBackColor = true;
            BtnVolCalibrate13.Click += BtnVolCalibrate13_Click;
            // BtnVolCalibrate12
            BtnVolCalibrate12.Location = new Point(263, 338);
            BtnVolCalibrate12.Name = "BtnVolCalibrate12";
            BtnVolCalibrate12.Size = new Size(54, 25);
            BtnVolCalibrate12.TabIndex = 146;
            BtnVolCalibrate12.Text = "校准";
            BtnVolCalibrate12.UseVisualStyleBackColor = true;
            BtnVolCalibrate12.Click += BtnVolCalibrate12_Click;
            // BtnVolCalibrate11
            BtnVolCalibrate11.Location = new Point(263, 311);
            BtnVolCalibrate11.Name = "BtnVolCalibrate11";
            BtnVolCalibrate11.Size = new Size(54, 25);
            BtnVolCalibrate11.TabIndex = 145;
            BtnVolCalibrate11.Text = "校准";
            BtnVolCalibrate11.UseVisualStyleBackColor = true;
            BtnVolCalibrate11.Click += BtnVolCalibrate11_Click;
            // BtnVolCalibrate10
            BtnVolCalibrate10.Location = new Point(263, 284);
            BtnVolCalibrate10.Name = "BtnVolCalibrate10";
            BtnVolCalibrate10.Size = new Size(54, 25);
            BtnVolCalibrate10.TabIndex = 144;
            BtnVolCalibrate10.Text = "校准";
            BtnVolCalibrate10.UseVisualStyleBackColor = true;
            BtnVolCalibrate10.Click += BtnVolCalibrate10_Click;
            // BtnVolCalibrate9
            BtnVolCalibrate9.Location = new Point(263, 257);
            BtnVolCalibrate9.Name = "BtnVolCalibrate9";
            BtnVolCalibrate9.Size = new Size(54, 25);
            BtnVolCalibrate9.TabIndex = 143;
            BtnVolCalibrate9.Text = "校准";
            BtnVolCalibrate9.UseVisualStyleBackColor = true;
            BtnVolCalibrate9.Click += BtnVolCalibrate9_Click;
            // BtnVolCalibrate8
            BtnVolCalibrate8.Location = new Point(263, 230);
            BtnVolCalibrate8.Name = "BtnVolCalibrate8";
            BtnVolCalibrate8.Size = new Size(54, 25);
            BtnVolCalibrate8.TabIndex = 142;
            BtnVolCalibrate8.Text = "校准";
            BtnVolCalibrate8.UseVisualStyleBackColor = true;
            BtnVolCalibrate8.Click += BtnVolCalibrate8_Click;
            // BtnVolCalibrate7
            BtnVolCalibrate7.Location = new Point(263, 203);
            BtnVolCalibrate7.Name = "BtnVolCalibrate7";
            BtnVolCalibrate7.Size = new Size(54, 25);
            BtnVolCalibrate7.TabIndex = 141;
            BtnVolCalibrate7.Text = "校准";
            BtnVolCalibrate7.UseVisualStyleBackColor = true;
            BtnVolCalibrate7.Click += BtnVolCalibrate7_Click;
            // BtnVolCalibrate6
            BtnVolCalibrate6.Location = new Point(263, 176);
            BtnVolCalibrate6.Name = "BtnVolCalibrate6";
            BtnVolCalibrate6.Size = new Size(54, 25);
            BtnVolCalibrate6.TabIndex = 140;
            BtnVolCalibrate6.Text = "校准";
            BtnVolCalibrate6.UseVisualStyleBackColor = true;
            BtnVolCalibrate6.Click += BtnVolCalibrate6_Click;
            // BtnVolCalibrate5
            BtnVolCalibrate5.Location = new Point(263, 149);
            BtnVolCalibrate5.Name = "BtnVolCalibrate5";
            BtnVolCalibrate5.Size = new Size(54, 25);
            BtnVolCalibrate5.TabIndex = 139;
            BtnVolCalibrate5.Text = "校准";
            BtnVolCalibrate5.UseVisualStyleBackColor = true;
            BtnVolCalibrate5.Click += BtnVolCalibrate5_Click;
            // BtnVolCalibrate4
            BtnVolCalibrate4.Location = new Point(263, 122);
            BtnVolCalibrate4.Name = "BtnVolCalibrate4";
            BtnVolCalibrate4.Size = new Size(54, 25);
            BtnVolCalibrate4.TabIndex = 138;
            BtnVolCalibrate4.Text = "校准";
            BtnVolCalibrate4.UseVisualStyleBackColor = true;
            BtnVolCalibrate4.Click += BtnVolCalibrate4_Click;
            // BtnVolCalibrate3
            BtnVolCalibrate3.Location = new Point(263, 95);
            BtnVolCalibrate3.Name = "BtnVolCalibrate3";
            BtnVolCalibrate3.Size = new Size(54, 25);
            BtnVolCalibrate3.TabIndex = 137;
            BtnVolCalibrate3.Text = "校准";
            BtnVolCalibrate3.UseVisualStyleBackColor = true;
            BtnVolCalibrate3.Click += BtnVolCalibrate3_Click;
            // BtnVolCalibrate2
            BtnVolCalibrate2.Location = new Point(263, 68);
            BtnVolCalibrate2.Name = "BtnVolCalibrate2";
            BtnVolCalibrate2.Size = new Size(54, 25);
            BtnVolCalibrate2.TabIndex = 136;
            BtnVolCalibrate2.Text = "校准";
            BtnVolCalibrate2.UseVisualStyleBackColor = true;
            BtnVolCalibrate2.Click += BtnVolCalibrate2_Click;
            // BtnVolCalibrate1
            BtnVolCalibrate1.Location = new Point(263, 41);
            BtnVolCalibrate1.Name = "BtnVolCalibrate1";
            BtnVolCalibrate1.Size = new Size(54, 25);
            BtnVolCalibrate1.TabIndex = 135;
            BtnVolCalibrate1.Text = "校准";
            BtnVolCalibrate1.UseVisualStyleBackColor = true;
            BtnVolCalibrate1.Click += BtnVolCalibrate1_Click;
            // BtnStartCalibration
            BtnStartCalibration.Location = new Point(9, 463);
            BtnStartCalibration.Name = "BtnStartCalibration";
            BtnStartCalibration.Size = new Size(100, 37);
            BtnStartCalibration.TabIndex = 133;
            BtnStartCalibration.Text = "批量校准电压";
            BtnStartCalibration.UseVisualStyleBackColor = true;
            BtnStartCalibration.Click += BtnStartCalibration_Click;

            // TbVolDiff29
            TbVolDiff29.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff29.Location = new Point(551, 419);
            TbVolDiff29.Name = "TbVolDiff29";
            TbVolDiff29.ReadOnly = true;
            TbVolDiff29.Size = new Size(48, 23);
            TbVolDiff29.TabIndex = 132;
            TbVolDiff29.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff28
            TbVolDiff28.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff28.Location = new Point(551, 392);
            TbVolDiff28.Name = "TbVolDiff28";
            TbVolDiff28.ReadOnly = true;
            TbVolDiff28.Size = new Size(48, 23);
            TbVolDiff28.TabIndex = 131;
            TbVolDiff28.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff27
            TbVolDiff27.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff27.Location = new Point(551, 365);
            TbVolDiff27.Name = "TbVolDiff27";
            TbVolDiff27.ReadOnly = true;
            TbVolDiff27.Size = new Size(48, 23);
            TbVolDiff27.TabIndex = 130;
            TbVolDiff27.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff26
            TbVolDiff26.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff26.Location = new Point(551, 338);
            TbVolDiff26.Name = "TbVolDiff26";
            TbVolDiff26.ReadOnly = true;
            TbVolDiff26.Size = new Size(48, 23);
            TbVolDiff26.TabIndex = 129;
            TbVolDiff26.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff25
            TbVolDiff25.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff25.Location = new Point(551, 311);
            TbVolDiff25.Name = "TbVolDiff25";
            TbVolDiff25.ReadOnly = true;
            TbVolDiff25.Size = new Size(48, 23);
            TbVolDiff25.TabIndex = 128;
            TbVolDiff25.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff24
            TbVolDiff24.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff24.Location = new Point(551, 284);
            TbVolDiff24.Name = "TbVolDiff24";
            TbVolDiff24.ReadOnly = true;
            TbVolDiff24.Size = new Size(48, 23);
            TbVolDiff24.TabIndex = 127;
            TbVolDiff24.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff23
            TbVolDiff23.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff23.Location = new Point(551, 257);
            TbVolDiff23.Name = "TbVolDiff23";
            TbVolDiff23.ReadOnly = true;
            TbVolDiff23.Size = new Size(48, 23);
            TbVolDiff23.TabIndex = 126;
            TbVolDiff23.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff22
            TbVolDiff22.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff22.Location = new Point(551, 230);
            TbVolDiff22.Name = "TbVolDiff22";
            TbVolDiff22.ReadOnly = true;
            TbVolDiff22.Size = new Size(48, 23);
            TbVolDiff22.TabIndex = 125;
            TbVolDiff22.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff21
            TbVolDiff21.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff21.Location = new Point(551, 203);
            TbVolDiff21.Name = "TbVolDiff21";
            TbVolDiff21.ReadOnly = true;
            TbVolDiff21.Size = new Size(48, 23);
            TbVolDiff21.TabIndex = 124;
            TbVolDiff21.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff20
            TbVolDiff20.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff20.Location = new Point(551, 176);
            TbVolDiff20.Name = "TbVolDiff20";
            TbVolDiff20.ReadOnly = true;
            TbVolDiff20.Size = new Size(48, 23);
            TbVolDiff20.TabIndex = 123;
            TbVolDiff20.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff19
            TbVolDiff19.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff19.Location = new Point(551, 149);
            TbVolDiff19.Name = "TbVolDiff19";
            TbVolDiff19.ReadOnly = true;
            TbVolDiff19.Size = new Size(48, 23);
            TbVolDiff19.TabIndex = 121;
            TbVolDiff19.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff18
            TbVolDiff18.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff18.Location = new Point(551, 122);
            TbVolDiff18.Name = "TbVolDiff18";
            TbVolDiff18.ReadOnly = true;
            TbVolDiff18.Size = new Size(48, 23);
            TbVolDiff18.TabIndex = 120;
            TbVolDiff18.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff17
            TbVolDiff17.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff17.Location = new Point(551, 95);
            TbVolDiff17.Name = "TbVolDiff17";
            TbVolDiff17.ReadOnly = true;
            TbVolDiff17.Size = new Size(48, 23);
            TbVolDiff17.TabIndex = 119;
            TbVolDiff17.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff16
            TbVolDiff16.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff16.Location = new Point(551, 68);
            TbVolDiff16.Name = "TbVolDiff16";
            TbVolDiff16.ReadOnly = true;
            TbVolDiff16.Size = new Size(48, 23);
            TbVolDiff16.TabIndex = 118;
            TbVolDiff16.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff15
            TbVolDiff15.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff15.Location = new Point(551, 41);
            TbVolDiff15.Name = "TbVolDiff15";
            TbVolDiff15.ReadOnly = true;
            TbVolDiff15.Size = new Size(48, 23);
            TbVolDiff15.TabIndex = 117;
            TbVolDiff15.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff14
            TbVolDiff14.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff14.Location = new Point(199, 419);
            TbVolDiff14.Name = "TbVolDiff14";
            TbVolDiff14.ReadOnly = true;
            TbVolDiff14.Size = new Size(48, 23);
            TbVolDiff14.TabIndex = 116;
            TbVolDiff14.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff13
            TbVolDiff13.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff13.Location = new Point(199, 392);
            TbVolDiff13.Name = "TbVolDiff13";
            TbVolDiff13.ReadOnly = true;
            TbVolDiff13.Size = new Size(48, 23);
            TbVolDiff13.TabIndex = 115;
            TbVolDiff13.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff12
            TbVolDiff12.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff12.Location = new Point(199, 365);
            TbVolDiff12.Name = "TbVolDiff12";
            TbVolDiff12.ReadOnly = true;
            TbVolDiff12.Size = new Size(48, 23);
            TbVolDiff12.TabIndex = 114;
            TbVolDiff12.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff11
            TbVolDiff11.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff11.Location = new Point(199, 338);
            TbVolDiff11.Name = "TbVolDiff11";
            TbVolDiff11.ReadOnly = true;
            TbVolDiff11.Size = new Size(48, 23);
            TbVolDiff11.TabIndex = 113;
            TbVolDiff11.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff10
            TbVolDiff10.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff10.Location = new Point(199, 311);
            TbVolDiff10.Name = "TbVolDiff10";
            TbVolDiff10.ReadOnly = true;
            TbVolDiff10.Size = new Size(48, 23);
            TbVolDiff10.TabIndex = 112;
            TbVolDiff10.TextAlign = HorizontalAlignment.Center;
            // label2
            label2.AutoSize = true;
            label2.Location = new Point(555, 18);
            label2.Name = "label2";
            label2.Size = new Size(41, 12);
            label2.TabIndex = 111;
            label2.Text = "偏差值";
            // TbVolDiff9
            TbVolDiff9.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff9.Location = new Point(198, 284);
            TbVolDiff9.Name = "TbVolDiff9";
            TbVolDiff9.ReadOnly = true;
            TbVolDiff9.Size = new Size(48, 23);
            TbVolDiff9.TabIndex = 110;
            TbVolDiff9.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff8
            TbVolDiff8.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff8.Location = new Point(198, 257);
            TbVolDiff8.Name = "TbVolDiff8";
            TbVolDiff8.ReadOnly = true;
            TbVolDiff8.Size = new Size(48, 23);
            TbVolDiff8.TabIndex = 109;
            TbVolDiff8.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff7
            TbVolDiff7.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff7.Location = new Point(198, 230);
            TbVolDiff7.Name = "TbVolDiff7";
            TbVolDiff7.ReadOnly = true;
            TbVolDiff7.Size = new Size(48, 23);
            TbVolDiff7.TabIndex = 108;
            TbVolDiff7.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff6
            TbVolDiff6.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff6.Location = new Point(198, 203);
            TbVolDiff6.Name = "TbVolDiff6";
            TbVolDiff6.ReadOnly = true;
            TbVolDiff6.Size = new Size(48, 23);
            TbVolDiff6.TabIndex = 107;
            TbVolDiff6.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff5
            TbVolDiff5.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff5.Location = new Point(198, 176);
            TbVolDiff5.Name = "TbVolDiff5";
            TbVolDiff5.ReadOnly = true;
            TbVolDiff5.Size = new Size(48, 23);
            TbVolDiff5.TabIndex = 106;
            TbVolDiff5.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff4
            TbVolDiff4.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff4.Location = new Point(198, 149);
            TbVolDiff4.Name = "TbVolDiff4";
            TbVolDiff4.ReadOnly = true;
            TbVolDiff4.Size = new Size(48, 23);
            TbVolDiff4.TabIndex = 105;
            TbVolDiff4.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff3
            TbVolDiff3.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff3.Location = new Point(198, 122);
            TbVolDiff3.Name = "TbVolDiff3";
            TbVolDiff3.ReadOnly = true;
            TbVolDiff3.Size = new Size(48, 23);
            TbVolDiff3.TabIndex = 104;
            TbVolDiff3.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff2
            TbVolDiff2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff2.Location = new Point(198, 95);
            TbVolDiff2.Name = "TbVolDiff2";
            TbVolDiff2.ReadOnly = true;
            TbVolDiff2.Size = new Size(48, 23);
            TbVolDiff2.TabIndex = 103;
            TbVolDiff2.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff1
            TbVolDiff1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff1.Location = new Point(198, 68);
            TbVolDiff1.Name = "TbVolDiff1";
            TbVolDiff1.ReadOnly = true;
            TbVolDiff1.Size = new Size(48, 23);
            TbVolDiff1.TabIndex = 102;
            TbVolDiff1.TextAlign = HorizontalAlignment.Center;
            // TbVolDiff0
            TbVolDiff0.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbVolDiff0.Location = new Point(198, 41);
            TbVolDiff0.Name = "TbVolDiff0";
            TbVolDiff0.ReadOnly = true;
            TbVolDiff0.Size = new Size(48, 23);
            TbVolDiff0.TabIndex = 101;
            TbVolDiff0.TextAlign = HorizontalAlignment.Center;
            // label1
            label1.AutoSize = true;
            label1.Location = new Point(200, 18);
            label1.Name = "label1";
            label1.Size = new Size(41, 12);
            label1.TabIndex = 100;
            label1.Text = "偏差值";

            // TbTestVol29 / TbStandardVol29
            TbTestVol29.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol29.Location = new Point(486, 419);
            TbTestVol29.Name = "TbTestVol29";
            TbTestVol29.ReadOnly = true;
            TbTestVol29.Size = new Size(48, 23);
            TbTestVol29.TabIndex = 98;
            TbTestVol29.TextAlign = HorizontalAlignment.Center;
            TbStandardVol29.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol29.Location = new Point(425, 419);
            TbStandardVol29.Name = "TbStandardVol29";
            TbStandardVol29.Size = new Size(48, 23);
            TbStandardVol29.TabIndex = 97;
            TbStandardVol29.Tag = "29";
            TbStandardVol29.TextAlign = HorizontalAlignment.Center;
            // TbTestVol28 / TbStandardVol28
            TbTestVol28.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol28.Location = new Point(486, 392);
            TbTestVol28.Name = "TbTestVol28";
            TbTestVol28.ReadOnly = true;
            TbTestVol28.Size = new Size(48, 23);
            TbTestVol28.TabIndex = 96;
            TbTestVol28.TextAlign = HorizontalAlignment.Center;
            TbStandardVol28.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol28.Location = new Point(425, 392);
            TbStandardVol28.Name = "TbStandardVol28";
            TbStandardVol28.Size = new Size(48, 23);
            TbStandardVol28.TabIndex = 95;
            TbStandardVol28.Tag = "28";
            TbStandardVol28.TextAlign = HorizontalAlignment.Center;
            // TbTestVol27 / TbStandardVol27
            TbTestVol27.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol27.Location = new Point(486, 365);
            TbTestVol27.Name = "TbTestVol27";
            TbTestVol27.ReadOnly = true;
            TbTestVol27.Size = new Size(48, 23);
            TbTestVol27.TabIndex = 94;
            TbTestVol27.TextAlign = HorizontalAlignment.Center;
            TbStandardVol27.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol27.Location = new Point(425, 365);
            TbStandardVol27.Name = "TbStandardVol27";
            TbStandardVol27.Size = new Size(48, 23);
            TbStandardVol27.TabIndex = 93;
            TbStandardVol27.Tag = "27";
            TbStandardVol27.TextAlign = HorizontalAlignment.Center;
            // TbTestVol26 / TbStandardVol26
            TbTestVol26.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol26.Location = new Point(486, 338);
            TbTestVol26.Name = "TbTestVol26";
            TbTestVol26.ReadOnly = true;
            TbTestVol26.Size = new Size(48, 23);
            TbTestVol26.TabIndex = 92;
            TbTestVol26.TextAlign = HorizontalAlignment.Center;
            TbStandardVol26.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol26.Location = new Point(425, 338);
            TbStandardVol26.Name = "TbStandardVol26";
            TbStandardVol26.Size = new Size(48, 23);
            TbStandardVol26.TabIndex = 91;
            TbStandardVol26.Tag = "26";
            TbStandardVol26.TextAlign = HorizontalAlignment.Center;
            // TbTestVol25 / TbStandardVol25
            TbTestVol25.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol25.Location = new Point(486, 311);
            TbTestVol25.Name = "TbTestVol25";
            TbTestVol25.ReadOnly = true;
            TbTestVol25.Size = new Size(48, 23);
            TbTestVol25.TabIndex = 90;
            TbTestVol25.TextAlign = HorizontalAlignment.Center;
            TbStandardVol25.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol25.Location = new Point(425, 311);
            TbStandardVol25.Name = "TbStandardVol25";
            TbStandardVol25.Size = new Size(48, 23);
            TbStandardVol25.TabIndex = 89;
            TbStandardVol25.Tag = "25";
            TbStandardVol25.TextAlign = HorizontalAlignment.Center;
            // TbTestVol24 / TbStandardVol24
            TbTestVol24.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol24.Location = new Point(486, 284);
            TbTestVol24.Name = "TbTestVol24";
            TbTestVol24.ReadOnly = true;
            TbTestVol24.Size = new Size(48, 23);
            TbTestVol24.TabIndex = 88;
            TbTestVol24.TextAlign = HorizontalAlignment.Center;
            TbStandardVol24.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol24.Location = new Point(425, 284);
            TbStandardVol24.Name = "TbStandardVol24";
            TbStandardVol24.Size = new Size(48, 23);
            TbStandardVol24.TabIndex = 87;
            TbStandardVol24.Tag = "24";
            TbStandardVol24.TextAlign = HorizontalAlignment.Center;
            // TbTestVol23 / TbStandardVol23
            TbTestVol23.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol23.Location = new Point(486, 257);
            TbTestVol23.Name = "TbTestVol23";
            TbTestVol23.ReadOnly = true;
            TbTestVol23.Size = new Size(48, 23);
            TbTestVol23.TabIndex = 86;
            TbTestVol23.TextAlign = HorizontalAlignment.Center;
            TbStandardVol23.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol23.Location = new Point(425, 257);
            TbStandardVol23.Name = "TbStandardVol23";
            TbStandardVol23.Size = new Size(48, 23);
            TbStandardVol23.TabIndex = 85;
            TbStandardVol23.Tag = "23";
            TbStandardVol23.TextAlign = HorizontalAlignment.Center;
            // TbTestVol22 / TbStandardVol22
            TbTestVol22.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol22.Location = new Point(486, 230);
            TbTestVol22.Name = "TbTestVol22";
            TbTestVol22.ReadOnly = true;
            TbTestVol22.Size = new Size(48, 23);
            TbTestVol22.TabIndex = 84;
            TbTestVol22.TextAlign = HorizontalAlignment.Center;
            TbStandardVol22.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol22.Location = new Point(425, 230);
            TbStandardVol22.Name = "TbStandardVol22";
            TbStandardVol22.Size = new Size(48, 23);
            TbStandardVol22.TabIndex = 83;
            TbStandardVol22.Tag = "22";
            TbStandardVol22.TextAlign = HorizontalAlignment.Center;
            // TbTestVol21 / TbStandardVol21
            TbTestVol21.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol21.Location = new Point(486, 203);
            TbTestVol21.Name = "TbTestVol21";
            TbTestVol21.ReadOnly = true;
            TbTestVol21.Size = new Size(48, 23);
            TbTestVol21.TabIndex = 82;
            TbTestVol21.TextAlign = HorizontalAlignment.Center;
            TbStandardVol21.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol21.Location = new Point(425, 203);
            TbStandardVol21.Name = "TbStandardVol21";
            TbStandardVol21.Size = new Size(48, 23);
            TbStandardVol21.TabIndex = 81;
            TbStandardVol21.Tag = "21";
            TbStandardVol21.TextAlign = HorizontalAlignment.Center;
            // TbTestVol20 / TbStandardVol20
            TbTestVol20.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol20.Location = new Point(486, 176);
            TbTestVol20.Name = "TbTestVol20";
            TbTestVol20.ReadOnly = true;
            TbTestVol20.Size = new Size(48, 23);
            TbTestVol20.TabIndex = 80;
            TbTestVol20.TextAlign = HorizontalAlignment.Center;
            TbStandardVol20.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol20.Location = new Point(425, 176);
            TbStandardVol20.Name = "TbStandardVol20";
            TbStandardVol20.Size = new Size(48, 23);
            TbStandardVol20.TabIndex = 79;
            TbStandardVol20.Tag = "20";
            TbStandardVol20.TextAlign = HorizontalAlignment.Center;

            // LabC30 .. LabC21
            LabC30.AutoSize = true;
            LabC30.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC30.Location = new Point(367, 425);
            LabC30.Name = "LabC30";
            LabC30.Size = new Size(56, 14);
            LabC30.TabIndex = 78;
            LabC30.Text = "C30(mV)";
            LabC29.AutoSize = true;
            LabC29.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC29.Location = new Point(367, 398);
            LabC29.Name = "LabC29";
            LabC29.Size = new Size(56, 14);
            LabC29.TabIndex = 77;
            LabC29.Text = "C29(mV)";
            LabC28.AutoSize = true;
            LabC28.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC28.Location = new Point(367, 367);
            LabC28.Name = "LabC28";
            LabC28.Size = new Size(56, 14);
            LabC28.TabIndex = 76;
            LabC28.Text = "C28(mV)";
            LabC27.AutoSize = true;
            LabC27.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC27.Location = new Point(367, 337);
            LabC27.Name = "LabC27";
            LabC27.Size = new Size(56, 14);
            LabC27.TabIndex = 75;
            LabC27.Text = "C27(mV)";
            LabC26.AutoSize = true;
            LabC26.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC26.Location = new Point(367, 310);
            LabC26.Name = "LabC26";
            LabC26.Size = new Size(56, 14);
            LabC26.TabIndex = 74;
            LabC26.Text = "C26(mV)";
            LabC25.AutoSize = true;
            LabC25.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC25.Location = new Point(367, 285);
            LabC25.Name = "LabC25";
            LabC25.Size = new Size(56, 14);
            LabC25.TabIndex = 73;
            LabC25.Text = "C25(mV)";
            LabC24.AutoSize = true;
            LabC24.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC24.Location = new Point(367, 258);
            LabC24.Name = "LabC24";
            LabC24.Size = new Size(56, 14);
            LabC24.TabIndex = 72;
            LabC24.Text = "C24(mV)";
            LabC23.AutoSize = true;
            LabC23.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC23.Location = new Point(367, 231);
            LabC23.Name = "LabC23";
            LabC23.Size = new Size(56, 14);
            LabC23.TabIndex = 71;
            LabC23.Text = "C23(mV)";
            LabC22.AutoSize = true;
            LabC22.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC22.Location = new Point(367, 204);
            LabC22.Name = "LabC22";
            LabC22.Size = new Size(56, 14);
            LabC22.TabIndex = 70;
            LabC22.Text = "C22(mV)";
            LabC21.AutoSize = true;
            LabC21.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC21.Location = new Point(367, 180);
            LabC21.Name = "LabC21";
            LabC21.Size = new Size(56, 14);
            LabC21.TabIndex = 69;
            LabC21.Text = "C21(mV)";

            // TbTestVol19 / TbStandardVol19
            TbTestVol19.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol19.Location = new Point(486, 149);
            TbTestVol19.Name = "TbTestVol19";
            TbTestVol19.ReadOnly = true;
            TbTestVol19.Size = new Size(48, 23);
            TbTestVol19.TabIndex = 65;
            TbTestVol19.TextAlign = HorizontalAlignment.Center;
            TbStandardVol19.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol19.Location = new Point(425, 149);
            TbStandardVol19.Name = "TbStandardVol19";
            TbStandardVol19.Size = new Size(48, 23);
            TbStandardVol19.TabIndex = 64;
            TbStandardVol19.Tag = "19";
            TbStandardVol19.Text = "3350";
            TbStandardVol19.TextAlign = HorizontalAlignment.Center;
            // TbTestVol18 / TbStandardVol18
            TbTestVol18.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol18.Location = new Point(486, 122);
            TbTestVol18.Name = "TbTestVol18";
            TbTestVol18.ReadOnly = true;
            TbTestVol18.Size = new Size(48, 23);
            TbTestVol18.TabIndex = 63;
            TbTestVol18.TextAlign = HorizontalAlignment.Center;
            TbStandardVol18.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol18.Location = new Point(425, 122);
            TbStandardVol18.Name = "TbStandardVol18";
            TbStandardVol18.Size = new Size(48, 23);
            TbStandardVol18.TabIndex = 62;
            TbStandardVol18.Tag = "18";
            TbStandardVol18.Text = "3350";
            TbStandardVol18.TextAlign = HorizontalAlignment.Center;
            // TbTestVol17 / TbStandardVol17
            TbTestVol17.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol17.Location = new Point(486, 95);
            TbTestVol17.Name = "TbTestVol17";
            TbTestVol17.ReadOnly = true;
            TbTestVol17.Size = new Size(48, 23);
            TbTestVol17.TabIndex = 61;
            TbTestVol17.TextAlign = HorizontalAlignment.Center;
            TbStandardVol17.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol17.Location = new Point(425, 95);
            TbStandardVol17.Name = "TbStandardVol17";
            TbStandardVol17.Size = new Size(48, 23);
            TbStandardVol17.TabIndex = 60;
            TbStandardVol17.Tag = "17";
            TbStandardVol17.Text = "3350";
            TbStandardVol17.TextAlign = HorizontalAlignment.Center;
            // TbTestVol16 / TbStandardVol16
            TbTestVol16.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol16.Location = new Point(486, 68);
            TbTestVol16.Name = "TbTestVol16";
            TbTestVol16.ReadOnly = true;
            TbTestVol16.Size = new Size(48, 23);
            TbTestVol16.TabIndex = 59;
            TbTestVol16.TextAlign = HorizontalAlignment.Center;
            TbStandardVol16.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol16.Location = new Point(426, 68);
            TbStandardVol16.Name = "TbStandardVol16";
            TbStandardVol16.Size = new Size(48, 23);
            TbStandardVol16.TabIndex = 58;
            TbStandardVol16.Tag = "16";
            TbStandardVol16.Text = "3350";
            TbStandardVol16.TextAlign = HorizontalAlignment.Center;
            // TbTestVol15 / TbStandardVol15
            TbTestVol15.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol15.Location = new Point(486, 41);
            TbTestVol15.Name = "TbTestVol15";
            TbTestVol15.ReadOnly = true;
            TbTestVol15.Size = new Size(48, 23);
            TbTestVol15.TabIndex = 57;
            TbTestVol15.TextAlign = HorizontalAlignment.Center;
            TbStandardVol15.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol15.Location = new Point(426, 41);
            TbStandardVol15.Name = "TbStandardVol15";
            TbStandardVol15.Size = new Size(48, 23);
            TbStandardVol15.TabIndex = 56;
            TbStandardVol15.Tag = "15";
            TbStandardVol15.Text = "3350";
            TbStandardVol15.TextAlign = HorizontalAlignment.Center;
            // TbTestVol14 / TbStandardVol14
            TbTestVol14.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol14.Location = new Point(133, 419);
            TbTestVol14.Name = "TbTestVol14";
            TbTestVol14.ReadOnly = true;
            TbTestVol14.Size = new Size(48, 23);
            TbTestVol14.TabIndex = 55;
            TbTestVol14.TextAlign = HorizontalAlignment.Center;
            TbStandardVol14.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol14.Location = new Point(68, 419);
            TbStandardVol14.Name = "TbStandardVol14";
            TbStandardVol14.Size = new Size(48, 23);
            TbStandardVol14.TabIndex = 54;
            TbStandardVol14.Tag = "14";
            TbStandardVol14.Text = "3350";
            TbStandardVol14.TextAlign = HorizontalAlignment.Center;
            // TbTestVol13 / TbStandardVol13
            TbTestVol13.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol13.Location = new Point(133, 392);
            TbTestVol13.Name = "TbTestVol13";
            TbTestVol13.ReadOnly = true;
            TbTestVol13.Size = new Size(48, 23);
            TbTestVol13.TabIndex = 53;
            TbTestVol13.TextAlign = HorizontalAlignment.Center;
            TbStandardVol13.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol13.Location = new Point(68, 392);
            TbStandardVol13.Name = "TbStandardVol13";
            TbStandardVol13.Size = new Size(48, 23);
            TbStandardVol13.TabIndex = 52;
            TbStandardVol13.Tag = "13";
            TbStandardVol13.Text = "3350";
            TbStandardVol13.TextAlign = HorizontalAlignment.Center;
            // TbTestVol12 / TbStandardVol12
            TbTestVol12.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol12.Location = new Point(133, 365);
            TbTestVol12.Name = "TbTestVol12";
            TbTestVol12.ReadOnly = true;
            TbTestVol12.Size = new Size(48, 23);
            TbTestVol12.TabIndex = 51;
            TbTestVol12.TextAlign = HorizontalAlignment.Center;
            TbStandardVol12.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol12.Location = new Point(68, 365);
            TbStandardVol12.Name = "TbStandardVol12";
            TbStandardVol12.Size = new Size(48, 23);
            TbStandardVol12.TabIndex = 50;
            TbStandardVol12.Tag = "12";
            TbStandardVol12.Text = "3350";
            TbStandardVol12.TextAlign = HorizontalAlignment.Center;
            // TbTestVol11 / TbStandardVol11
            TbTestVol11.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol11.Location = new Point(133, 338);
            TbTestVol11.Name = "TbTestVol11";
            TbTestVol11.ReadOnly = true;
            TbTestVol11.Size = new Size(48, 23);
            TbTestVol11.TabIndex = 49;
            TbTestVol11.TextAlign = HorizontalAlignment.Center;
            TbStandardVol11.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol11.Location = new Point(68, 338);
            TbStandardVol11.Name = "TbStandardVol11";
            TbStandardVol11.Size = new Size(48, 23);
            TbStandardVol11.TabIndex = 48;
            TbStandardVol11.Tag = "11";
            TbStandardVol11.Text = "3350";
            TbStandardVol11.TextAlign = HorizontalAlignment.Center;
            // TbTestVol10 / TbStandardVol10
            TbTestVol10.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol10.Location = new Point(133, 311);
            TbTestVol10.Name = "TbTestVol10";
            TbTestVol10.ReadOnly = true;
            TbTestVol10.Size = new Size(48, 23);
            TbTestVol10.TabIndex = 47;
            TbTestVol10.TextAlign = HorizontalAlignment.Center;
            TbStandardVol10.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol10.Location = new Point(68, 311);
            TbStandardVol10.Name = "TbStandardVol10";
            TbStandardVol10.Size = new Size(48, 23);
            TbStandardVol10.TabIndex = 46;
            TbStandardVol10.Tag = "10";
            TbStandardVol10.Text = "3350";
            TbStandardVol10.TextAlign = HorizontalAlignment.Center;

            // LabC20 .. LabC11
            LabC20.AutoSize = true;
            LabC20.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC20.Location = new Point(367, 153);
            LabC20.Name = "LabC20";
            LabC20.Size = new Size(56, 14);
            LabC20.TabIndex = 45;
            LabC20.Text = "C20(mV)";
            LabC19.AutoSize = true;
            LabC19.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC19.Location = new Point(367, 126);
            LabC19.Name = "LabC19";
            LabC19.Size = new Size(56, 14);
            LabC19.TabIndex = 44;
            LabC19.Text = "C19(mV)";
            LabC18.AutoSize = true;
            LabC18.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC18.Location = new Point(367, 100);
            LabC18.Name = "LabC18";
            LabC18.Size = new Size(56, 14);
            LabC18.TabIndex = 43;
            LabC18.Text = "C18(mV)";
            LabC17.AutoSize = true;
            LabC17.BackColor = SystemColors.Control;
            LabC17.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC17.Location = new Point(366, 74);
            LabC17.Name = "LabC17";
            LabC17.Size = new Size(56, 14);
            LabC17.TabIndex = 42;
            LabC17.Text = "C17(mV)";
            LabC16.AutoSize = true;
            LabC16.BackColor = SystemColors.Control;
            LabC16.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC16.Location = new Point(364, 47);
            LabC16.Name = "LabC16";
            LabC16.Size = new Size(56, 14);
            LabC16.TabIndex = 41;
            LabC16.Text = "C16(mV)";
            LabC15.AutoSize = true;
            LabC15.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC15.Location = new Point(6, 424);
            LabC15.Name = "LabC15";
            LabC15.Size = new Size(56, 14);
            LabC15.TabIndex = 40;
            LabC15.Text = "C15(mV)";
            LabC14.AutoSize = true;
            LabC14.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC14.Location = new Point(6, 397);
            LabC14.Name = "LabC14";
            LabC14.Size = new Size(56, 14);
            LabC14.TabIndex = 39;
            LabC14.Text = "C14(mV)";
            LabC13.AutoSize = true;
            LabC13.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC13.Location = new Point(6, 370);
            LabC13.Name = "LabC13";
            LabC13.Size = new Size(56, 14);
            LabC13.TabIndex = 38;
            LabC13.Text = "C13(mV)";
            LabC12.AutoSize = true;
            LabC12.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC12.Location = new Point(6, 343);
            LabC12.Name = "LabC12";
            LabC12.Size = new Size(56, 14);
            LabC12.TabIndex = 37;
            LabC12.Text = "C12(mV)";
            LabC11.AutoSize = true;
            LabC11.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC11.Location = new Point(6, 316);
            LabC11.Name = "LabC11";
            LabC11.Size = new Size(56, 14);
            LabC11.TabIndex = 36;
            LabC11.Text = "C11(mV)";
            // label26
            label26.AutoSize = true;
            label26.Location = new Point(490, 18);
            label26.Name = "label26";
            label26.Size = new Size(41, 12);
            label26.TabIndex = 35;
            label26.Text = "读取值";
            // label27
            label27.AutoSize = true;
            label27.Location = new Point(430, 18);
            label27.Name = "label27";
            label27.Size = new Size(41, 12);
            label27.TabIndex = 34;
            label27.Text = "校准值";

            // TbTestVol9 / TbStandardVol9
            TbTestVol9.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol9.Location = new Point(133, 284);
            TbTestVol9.Name = "TbTestVol9";
            TbTestVol9.ReadOnly = true;
            TbTestVol9.Size = new Size(48, 23);
            TbTestVol9.TabIndex = 32;
            TbTestVol9.TextAlign = HorizontalAlignment.Center;
            TbStandardVol9.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol9.Location = new Point(68, 284);
            TbStandardVol9.Name = "TbStandardVol9";
            TbStandardVol9.Size = new Size(48, 23);
            TbStandardVol9.TabIndex = 31;
            TbStandardVol9.Tag = "9";
            TbStandardVol9.Text = "3350";
            TbStandardVol9.TextAlign = HorizontalAlignment.Center;
            // TbTestVol8 / TbStandardVol8
            TbTestVol8.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol8.Location = new Point(133, 257);
            TbTestVol8.Name = "TbTestVol8";
            TbTestVol8.ReadOnly = true;
            TbTestVol8.Size = new Size(48, 23);
            TbTestVol8.TabIndex = 30;
            TbTestVol8.TextAlign = HorizontalAlignment.Center;
            TbStandardVol8.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol8.Location = new Point(68, 257);
            TbStandardVol8.Name = "TbStandardVol8";
            TbStandardVol8.Size = new Size(48, 23);
            TbStandardVol8.TabIndex = 29;
            TbStandardVol8.Tag = "8";
            TbStandardVol8.Text = "3350";
            TbStandardVol8.TextAlign = HorizontalAlignment.Center;
            // TbTestVol7 / TbStandardVol7
            TbTestVol7.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol7.Location = new Point(133, 230);
            TbTestVol7.Name = "TbTestVol7";
            TbTestVol7.ReadOnly = true;
            TbTestVol7.Size = new Size(48, 23);
            TbTestVol7.TabIndex = 28;
            TbTestVol7.TextAlign = HorizontalAlignment.Center;
            TbStandardVol7.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol7.Location = new Point(68, 230);
            TbStandardVol7.Name = "TbStandardVol7";
            TbStandardVol7.Size = new Size(48, 23);
            TbStandardVol7.TabIndex = 27;
            TbStandardVol7.Tag = "7";
            TbStandardVol7.Text = "3350";
            TbStandardVol7.TextAlign = HorizontalAlignment.Center;
            // TbTestVol6 / TbStandardVol6
            TbTestVol6.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol6.Location = new Point(133, 203);
            TbTestVol6.Name = "TbTestVol6";
            TbTestVol6.ReadOnly = true;
            TbTestVol6.Size = new Size(48, 23);
            TbTestVol6.TabIndex = 26;
            TbTestVol6.TextAlign = HorizontalAlignment.Center;
            TbStandardVol6.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol6.Location = new Point(68, 203);
            TbStandardVol6.Name = "TbStandardVol6";
            TbStandardVol6.Size = new Size(48, 23);
            TbStandardVol6.TabIndex = 25;
            TbStandardVol6.Tag = "6";
            TbStandardVol6.Text = "3350";
            TbStandardVol6.TextAlign = HorizontalAlignment.Center;
            // TbTestVol5 / TbStandardVol5
            TbTestVol5.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol5.Location = new Point(133, 176);
            TbTestVol5.Name = "TbTestVol5";
            TbTestVol5.ReadOnly = true;
            TbTestVol5.Size = new Size(48, 23);
            TbTestVol5.TabIndex = 24;
            TbTestVol5.TextAlign = HorizontalAlignment.Center;
            TbStandardVol5.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol5.Location = new Point(68, 176);
            TbStandardVol5.Name = "TbStandardVol5";
            TbStandardVol5.Size = new Size(48, 23);
            TbStandardVol5.TabIndex = 23;
            TbStandardVol5.Tag = "5";
            TbStandardVol5.Text = "3350";
            TbStandardVol5.TextAlign = HorizontalAlignment.Center;
            // TbTestVol4 / TbStandardVol4
            TbTestVol4.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol4.Location = new Point(133, 149);
            TbTestVol4.Name = "TbTestVol4";
            TbTestVol4.ReadOnly = true;
            TbTestVol4.Size = new Size(48, 23);
            TbTestVol4.TabIndex = 22;
            TbTestVol4.TextAlign = HorizontalAlignment.Center;
            TbStandardVol4.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol4.Location = new Point(68, 149);
            TbStandardVol4.Name = "TbStandardVol4";
            TbStandardVol4.Size = new Size(48, 23);
            TbStandardVol4.TabIndex = 21;
            TbStandardVol4.Tag = "4";
            TbStandardVol4.Text = "3350";
            TbStandardVol4.TextAlign = HorizontalAlignment.Center;
            // TbTestVol3 / TbStandardVol3
            TbTestVol3.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol3.Location = new Point(133, 122);
            TbTestVol3.Name = "TbTestVol3";
            TbTestVol3.ReadOnly = true;
            TbTestVol3.Size = new Size(48, 23);
            TbTestVol3.TabIndex = 20;
            TbTestVol3.TextAlign = HorizontalAlignment.Center;
            TbStandardVol3.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol3.Location = new Point(68, 122);
            TbStandardVol3.Name = "TbStandardVol3";
            TbStandardVol3.Size = new Size(48, 23);
            TbStandardVol3.TabIndex = 19;
            TbStandardVol3.Tag = "3";
            TbStandardVol3.Text = "3350";
            TbStandardVol3.TextAlign = HorizontalAlignment.Center;
            // TbTestVol2 / TbStandardVol2
            TbTestVol2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol2.Location = new Point(133, 95);
            TbTestVol2.Name = "TbTestVol2";
            TbTestVol2.ReadOnly = true;
            TbTestVol2.Size = new Size(48, 23);
            TbTestVol2.TabIndex = 18;
            TbTestVol2.TextAlign = HorizontalAlignment.Center;
            TbStandardVol2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol2.Location = new Point(68, 95);
            TbStandardVol2.Name = "TbStandardVol2";
            TbStandardVol2.Size = new Size(48, 23);
            TbStandardVol2.TabIndex = 17;
            TbStandardVol2.Tag = "2";
            TbStandardVol2.Text = "3350";
            TbStandardVol2.TextAlign = HorizontalAlignment.Center;
            // TbTestVol1 / TbStandardVol1
            TbTestVol1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol1.Location = new Point(133, 68);
            TbTestVol1.Name = "TbTestVol1";
            TbTestVol1.ReadOnly = true;
            TbTestVol1.Size = new Size(48, 23);
            TbTestVol1.TabIndex = 16;
            TbTestVol1.TextAlign = HorizontalAlignment.Center;
            TbStandardVol1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol1.Location = new Point(68, 68);
            TbStandardVol1.Name = "TbStandardVol1";
            TbStandardVol1.Size = new Size(48, 23);
            TbStandardVol1.TabIndex = 15;
            TbStandardVol1.Tag = "1";
            TbStandardVol1.Text = "3350";
            TbStandardVol1.TextAlign = HorizontalAlignment.Center;
            // TbTestVol0 / TbStandardVol0
            TbTestVol0.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbTestVol0.Location = new Point(133, 41);
            TbTestVol0.Name = "TbTestVol0";
            TbTestVol0.ReadOnly = true;
            TbTestVol0.Size = new Size(48, 23);
            TbTestVol0.TabIndex = 14;
            TbTestVol0.TextAlign = HorizontalAlignment.Center;
            TbStandardVol0.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            TbStandardVol0.Location = new Point(68, 41);
            TbStandardVol0.Name = "TbStandardVol0";
            TbStandardVol0.Size = new Size(48, 23);
            TbStandardVol0.TabIndex = 13;
            TbStandardVol0.Tag = "0";
            TbStandardVol0.Text = "3350";
            TbStandardVol0.TextAlign = HorizontalAlignment.Center;

            // LabC10 .. LabC1
            LabC10.AutoSize = true;
            LabC10.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC10.Location = new Point(8, 289);
            LabC10.Name = "LabC10";
            LabC10.Size = new Size(56, 14);
            LabC10.TabIndex = 12;
            LabC10.Text = "C10(mV)";
            LabC9.AutoSize = true;
            LabC9.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC9.Location = new Point(15, 262);
            LabC9.Name = "LabC9";
            LabC9.Size = new Size(49, 14);
            LabC9.TabIndex = 11;
            LabC9.Text = "C9(mV)";
            LabC8.AutoSize = true;
            LabC8.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC8.Location = new Point(15, 235);
            LabC8.Name = "LabC8";
            LabC8.Size = new Size(49, 14);
            LabC8.TabIndex = 10;
            LabC8.Text = "C8(mV)";
            LabC7.AutoSize = true;
            LabC7.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC7.Location = new Point(15, 208);
            LabC7.Name = "LabC7";
            LabC7.Size = new Size(49, 14);
            LabC7.TabIndex = 9;
            LabC7.Text = "C7(mV)";
            LabC6.AutoSize = true;
            LabC6.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC6.Location = new Point(15, 181);
            LabC6.Name = "LabC6";
            LabC6.Size = new Size(49, 14);
            LabC6.TabIndex = 8;
            LabC6.Text = "C6(mV)";
            LabC5.AutoSize = true;
            LabC5.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC5.Location = new Point(15, 154);
            LabC5.Name = "LabC5";
            LabC5.Size = new Size(49, 14);
            LabC5.TabIndex = 7;
            LabC5.Text = "C5(mV)";
            LabC4.AutoSize = true;
            LabC4.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC4.Location = new Point(15, 127);
            LabC4.Name = "LabC4";
            LabC4.Size = new Size(49, 14);
            LabC4.TabIndex = 6;
            LabC4.Text = "C4(mV)";
            LabC3.AutoSize = true;
            LabC3.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC3.Location = new Point(15, 100);
            LabC3.Name = "LabC3";
            LabC3.Size = new Size(49, 14);
            LabC3.TabIndex = 5;
            LabC3.Text = "C3(mV)";
            LabC2.AutoSize = true;
            LabC2.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC2.Location = new Point(15, 73);
            LabC2.Name = "LabC2";
            LabC2.Size = new Size(49, 14);
            LabC2.TabIndex = 4;
            LabC2.Text = "C2(mV)";
            LabC1.AutoSize = true;
            LabC1.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabC1.Location = new Point(16, 46);
            LabC1.Name = "LabC1";
            LabC1.Size = new Size(49, 14);
            LabC1.TabIndex = 3;
            LabC1.Text = "C1(mV)";
            // label5
            label5.AutoSize = true;
            label5.Location = new Point(134, 18);
            label5.Name = "label5";
            label5.Size = new Size(41, 12);
            label5.TabIndex = 2;
            label5.Text = "读取值";
            // label4
            label4.AutoSize = true;
            label4.Location = new Point(73, 18);
            label4.Name = "label4";
            label4.Size = new Size(41, 12);
            label4.TabIndex = 1;
            label4.Text = "校准值";

            // TbNotice
            TbNotice.Location = new Point(297, 518);
            TbNotice.Multiline = true;
            TbNotice.Name = "TbNotice";
            TbNotice.ScrollBars = ScrollBars.Vertical;
            TbNotice.Size = new Size(289, 97);
            TbNotice.TabIndex = 11;
            // label12
            label12.AutoSize = true;
            label12.ForeColor = Color.Red;
            label12.Location = new Point(14, 21);
            label12.Name = "label12";
            label12.Size = new Size(245, 12);
            label12.TabIndex = 151;
            label12.Text = "(校准电流设置的正负值不影响校准后的结果)";
            // label8
            label8.AutoSize = true;
            label8.Location = new Point(248, 45);
            label8.Name = "label8";
            label8.Size = new Size(41, 12);
            label8.TabIndex = 150;
            label8.Text = "偏差值";
            // label10
            label10.AutoSize = true;
            label10.Location = new Point(182, 45);
            label10.Name = "label10";
            label10.Size = new Size(41, 12);
            label10.TabIndex = 149;
            label10.Text = "读取值";
            // label11
            label11.AutoSize = true;
            label11.Location = new Point(119, 45);
            label11.Name = "label11";
            label11.Size = new Size(41, 12);
            label11.TabIndex = 148;
            label11.Text = "校准值";
            // BtnCurrentCalibrate
            BtnCurrentCalibrate.Location = new Point(307, 66);
            BtnCurrentCalibrate.Name = "BtnCurrentCalibrate";
            BtnCurrentCalibrate.Size = new Size(54, 25);
            BtnCurrentCalibrate.TabIndex = 146;
            BtnCurrentCalibrate.Text = "校准";
            BtnCurrentCalibrate.UseVisualStyleBackColor = true;
            BtnCurrentCalibrate.Click += BtnCurrentCalibrate_Click;
            // TbCurrentDiff
            TbCurrentDiff.Location = new Point(243, 67);
            TbCurrentDiff.Name = "TbCurrentDiff";
            TbCurrentDiff.ReadOnly = true;
            TbCurrentDiff.Size = new Size(51, 21);
            TbCurrentDiff.TabIndex = 145;
            TbCurrentDiff.TextAlign = HorizontalAlignment.Center;
            // TbTestCurrent
            TbTestCurrent.Location = new Point(177, 67);
            TbTestCurrent.Name = "TbTestCurrent";
            TbTestCurrent.ReadOnly = true;
            TbTestCurrent.Size = new Size(51, 21);
            TbTestCurrent.TabIndex = 144;
            TbTestCurrent.TextAlign = HorizontalAlignment.Center;
            // TbStandardCur
            TbStandardCur.Location = new Point(114, 67);
            TbStandardCur.Name = "TbStandardCur";
            TbStandardCur.Size = new Size(51, 21);
            TbStandardCur.TabIndex = 143;
            TbStandardCur.Tag = "9";
            TbStandardCur.Text = "10000";
            TbStandardCur.TextAlign = HorizontalAlignment.Center;
            // label7
            label7.AutoSize = true;
            label7.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label7.Location = new Point(13, 71);
            label7.Name = "label7";
            label7.Size = new Size(91, 14);
            label7.TabIndex = 142;
            label7.Text = "电流系数(mA)";

            // groupBox3
            groupBox3.Controls.AddRange(new Control[]
            {
                label18, label19, label20,
                BtnTempMosCalibrate, TbTempDiffMos, TbTestTempMos, TbStandardTempMos, label17,
                BtnTempAirCalibrate, TbTempDiffAir, TbTestTempAir, TbStandardTempAir, label16,
                BtnTempCalibrate6, TbTempDiff5, TbTestTemp5, TbStandardTemp5, label15,
                BtnTempCalibrate5, TbTempDiff4, TbTestTemp4, TbStandardTemp4, label14,
                BtnTempCalibrate4, TbTempDiff3, TbTestTemp3, TbStandardTemp3, label13,
                BtnTempCalibrate3, TbTempDiff2, TbTestTemp2, TbStandardTemp2, label9,
                BtnTempCalibrate2, TbTempDiff1, TbTestTemp1, TbStandardTemp1, label6,
                BtnTempCalibrate1, TbTempDiff0, TbTestTemp0, TbStandardTemp0, label3
            });
            groupBox3.Location = new Point(715, 121);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(383, 287);
            groupBox3.TabIndex = 13;
            groupBox3.TabStop = false;
            groupBox3.Text = "校准温度";
            // label18
            label18.AutoSize = true;
            label18.Location = new Point(241, 17);
            label18.Name = "label18";
            label18.Size = new Size(41, 12);
            label18.TabIndex = 195;
            label18.Text = "偏差值";
            // label19
            label19.AutoSize = true;
            label19.Location = new Point(175, 17);
            label19.Name = "label19";
            label19.Size = new Size(41, 12);
            label19.TabIndex = 194;
            label19.Text = "读取值";
            // label20
            label20.AutoSize = true;
            label20.Location = new Point(112, 17);
            label20.Name = "label20";
            label20.Size = new Size(41, 12);
            label20.TabIndex = 193;
            label20.Text = "校准值";
            // BtnTempMosCalibrate
            BtnTempMosCalibrate.Location = new Point(301, 253);
            BtnTempMosCalibrate.Name = "BtnTempMosCalibrate";
            BtnTempMosCalibrate.Size = new Size(54, 25);
            BtnTempMosCalibrate.TabIndex = 192;
            BtnTempMosCalibrate.Text = "校准";
            BtnTempMosCalibrate.UseVisualStyleBackColor = true;
            BtnTempMosCalibrate.Click += BtnTempMosCalibrate_Click;
            // TbTempDiffMos
            TbTempDiffMos.Location = new Point(236, 256);
            TbTempDiffMos.Name = "TbTempDiffMos";
            TbTempDiffMos.ReadOnly = true;
            TbTempDiffMos.Size = new Size(48, 21);
            TbTempDiffMos.TabIndex = 191;
            TbTempDiffMos.TextAlign = HorizontalAlignment.Center;
            // TbTestTempMos
            TbTestTempMos.Location = new Point(171, 256);
            TbTestTempMos.Name = "TbTestTempMos";
            TbTestTempMos.ReadOnly = true;
            TbTestTempMos.Size = new Size(48, 21);
            TbTestTempMos.TabIndex = 190;
            TbTestTempMos.TextAlign = HorizontalAlignment.Center;
            // TbStandardTempMos
            TbStandardTempMos.Location = new Point(110, 256);
            TbStandardTempMos.Name = "TbStandardTempMos";
            TbStandardTempMos.Size = new Size(48, 21);
            TbStandardTempMos.TabIndex = 189;
            TbStandardTempMos.Tag = "17";
            TbStandardTempMos.TextAlign = HorizontalAlignment.Center;
            // label17
            label17.AutoSize = true;
            label17.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label17.Location = new Point(13, 261);
            label17.Name = "label17";
            label17.Size = new Size(98, 14);
            label17.TabIndex = 188;
            label17.Text = "MOS  温度(℃)";
            // BtnTempAirCalibrate
            BtnTempAirCalibrate.Location = new Point(301, 222);
            BtnTempAirCalibrate.Name = "BtnTempAirCalibrate";
            BtnTempAirCalibrate.Size = new Size(54, 25);
            BtnTempAirCalibrate.TabIndex = 187;
            BtnTempAirCalibrate.Text = "校准";
            BtnTempAirCalibrate.UseVisualStyleBackColor = true;
            BtnTempAirCalibrate.Click += BtnTempAirCalibrate_Click;
            // TbTempDiffAir
            TbTempDiffAir.Location = new Point(236, 225);
            TbTempDiffAir.Name = "TbTempDiffAir";
            TbTempDiffAir.ReadOnly = true;
            TbTempDiffAir.Size = new Size(48, 21);
            TbTempDiffAir.TabIndex = 186;
            TbTempDiffAir.TextAlign = HorizontalAlignment.Center;
            // TbTestTempAir
            TbTestTempAir.Location = new Point(171, 225);
            TbTestTempAir.Name = "TbTestTempAir";
            TbTestTempAir.ReadOnly = true;
            TbTestTempAir.Size = new Size(48, 21);
            TbTestTempAir.TabIndex = 185;
            TbTestTempAir.TextAlign = HorizontalAlignment.Center;
            // TbStandardTempAir
            TbStandardTempAir.Location = new Point(110, 225);
            TbStandardTempAir.Name = "TbStandardTempAir";
            TbStandardTempAir.Size = new Size(48, 21);
            TbStandardTempAir.TabIndex = 184;
            TbStandardTempAir.Tag = "17";
            TbStandardTempAir.TextAlign = HorizontalAlignment.Center;
            // label16
            label16.AutoSize = true;
            label16.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label16.Location = new Point(13, 230);
            label16.Name = "label16";
            label16.Size = new Size(98, 14);
            label16.TabIndex = 183;
            label16.Text = "环境 温度(℃)";
            // BtnTempCalibrate6
            BtnTempCalibrate6.Location = new Point(301, 191);
            BtnTempCalibrate6.Name = "BtnTempCalibrate6";
            BtnTempCalibrate6.Size = new Size(54, 25);
            BtnTempCalibrate6.TabIndex = 182;
            BtnTempCalibrate6.Text = "校准";
            BtnTempCalibrate6.UseVisualStyleBackColor = true;
            BtnTempCalibrate6.Click += BtnTempCalibrate6_Click;
            // TbTempDiff5
            TbTempDiff5.Location = new Point(236, 194);
            TbTempDiff5.Name = "TbTempDiff5";
            TbTempDiff5.ReadOnly = true;
            TbTempDiff5.Size = new Size(48, 21);
            TbTempDiff5.TabIndex = 181;
            TbTempDiff5.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp5
            TbTestTemp5.Location = new Point(171, 194);
            TbTestTemp5.Name = "TbTestTemp5";
            TbTestTemp5.ReadOnly = true;
            TbTestTemp5.Size = new Size(48, 21);
            TbTestTemp5.TabIndex = 180;
            TbTestTemp5.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp5
            TbStandardTemp5.Location = new Point(110, 194);
            TbStandardTemp5.Name = "TbStandardTemp5";
            TbStandardTemp5.Size = new Size(48, 21);
            TbStandardTemp5.TabIndex = 179;
            TbStandardTemp5.Tag = "17";
            TbStandardTemp5.TextAlign = HorizontalAlignment.Center;
            // label15
            label15.AutoSize = true;
            label15.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label15.Location = new Point(13, 199);
            label15.Name = "label15";
            label15.Size = new Size(98, 14);
            label15.TabIndex = 178;
            label15.Text = "电芯温度6(℃)";
            // BtnTempCalibrate5
            BtnTempCalibrate5.Location = new Point(301, 160);
            BtnTempCalibrate5.Name = "BtnTempCalibrate5";
            BtnTempCalibrate5.Size = new Size(54, 25);
            BtnTempCalibrate5.TabIndex = 177;
            BtnTempCalibrate5.Text = "校准";
            BtnTempCalibrate5.UseVisualStyleBackColor = true;
            BtnTempCalibrate5.Click += BtnTempCalibrate5_Click;
            // TbTempDiff4
            TbTempDiff4.Location = new Point(236, 163);
            TbTempDiff4.Name = "TbTempDiff4";
            TbTempDiff4.ReadOnly = true;
            TbTempDiff4.Size = new Size(48, 21);
            TbTempDiff4.TabIndex = 176;
            TbTempDiff4.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp4
            TbTestTemp4.Location = new Point(171, 163);
            TbTestTemp4.Name = "TbTestTemp4";
            TbTestTemp4.ReadOnly = true;
            TbTestTemp4.Size = new Size(48, 21);
            TbTestTemp4.TabIndex = 175;
            TbTestTemp4.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp4
            TbStandardTemp4.Location = new Point(110, 163);
            TbStandardTemp4.Name = "TbStandardTemp4";
            TbStandardTemp4.Size = new Size(48, 21);
            TbStandardTemp4.TabIndex = 174;
            TbStandardTemp4.Tag = "17";
            TbStandardTemp4.TextAlign = HorizontalAlignment.Center;
            // label14
            label14.AutoSize = true;
            label14.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label14.Location = new Point(13, 168);
            label14.Name = "label14";
            label14.Size = new Size(98, 14);
            label14.TabIndex = 173;
            label14.Text = "电芯温度5(℃)";
            // BtnTempCalibrate4
            BtnTempCalibrate4.Location = new Point(301, 129);
            BtnTempCalibrate4.Name = "BtnTempCalibrate4";
            BtnTempCalibrate4.Size = new Size(54, 25);
            BtnTempCalibrate4.TabIndex = 172;
            BtnTempCalibrate4.Text = "校准";
            BtnTempCalibrate4.UseVisualStyleBackColor = true;
            BtnTempCalibrate4.Click += BtnTempCalibrate4_Click;
            // TbTempDiff3
            TbTempDiff3.Location = new Point(236, 132);
            TbTempDiff3.Name = "TbTempDiff3";
            TbTempDiff3.ReadOnly = true;
            TbTempDiff3.Size = new Size(48, 21);
            TbTempDiff3.TabIndex = 171;
            TbTempDiff3.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp3
            TbTestTemp3.Location = new Point(171, 132);
            TbTestTemp3.Name = "TbTestTemp3";
            TbTestTemp3.ReadOnly = true;
            TbTestTemp3.Size = new Size(48, 21);
            TbTestTemp3.TabIndex = 170;
            TbTestTemp3.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp3
            TbStandardTemp3.Location = new Point(110, 132);
            TbStandardTemp3.Name = "TbStandardTemp3";
            TbStandardTemp3.Size = new Size(48, 21);
            TbStandardTemp3.TabIndex = 169;
            TbStandardTemp3.Tag = "17";
            TbStandardTemp3.TextAlign = HorizontalAlignment.Center;
            // label13
            label13.AutoSize = true;
            label13.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label13.Location = new Point(13, 137);
            label13.Name = "label13";
            label13.Size = new Size(98, 14);
            label13.TabIndex = 168;
            label13.Text = "电芯温度4(℃)";
            // BtnTempCalibrate3
            BtnTempCalibrate3.Location = new Point(301, 98);
            BtnTempCalibrate3.Name = "BtnTempCalibrate3";
            BtnTempCalibrate3.Size = new Size(54, 25);
            BtnTempCalibrate3.TabIndex = 167;
            BtnTempCalibrate3.Text = "校准";
            BtnTempCalibrate3.UseVisualStyleBackColor = true;
            BtnTempCalibrate3.Click += BtnTempCalibrate3_Click;
            // TbTempDiff2
            TbTempDiff2.Location = new Point(236, 101);
            TbTempDiff2.Name = "TbTempDiff2";
            TbTempDiff2.ReadOnly = true;
            TbTempDiff2.Size = new Size(48, 21);
            TbTempDiff2.TabIndex = 166;
            TbTempDiff2.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp2
            TbTestTemp2.Location = new Point(171, 101);
            TbTestTemp2.Name = "TbTestTemp2";
            TbTestTemp2.ReadOnly = true;
            TbTestTemp2.Size = new Size(48, 21);
            TbTestTemp2.TabIndex = 165;
            TbTestTemp2.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp2
            TbStandardTemp2.Location = new Point(110, 101);
            TbStandardTemp2.Name = "TbStandardTemp2";
            TbStandardTemp2.Size = new Size(48, 21);
            TbStandardTemp2.TabIndex = 164;
            TbStandardTemp2.Tag = "17";
            TbStandardTemp2.TextAlign = HorizontalAlignment.Center;
            // label9
            label9.AutoSize = true;
            label9.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label9.Location = new Point(13, 106);
            label9.Name = "label9";
            label9.Size = new Size(98, 14);
            label9.TabIndex = 163;
            label9.Text = "电芯温度3(℃)";
            // BtnTempCalibrate2
            BtnTempCalibrate2.Location = new Point(301, 67);
            BtnTempCalibrate2.Name = "BtnTempCalibrate2";
            BtnTempCalibrate2.Size = new Size(54, 25);
            BtnTempCalibrate2.TabIndex = 162;
            BtnTempCalibrate2.Text = "校准";
            BtnTempCalibrate2.UseVisualStyleBackColor = true;
            BtnTempCalibrate2.Click += BtnTempCalibrate2_Click;
            // TbTempDiff1
            TbTempDiff1.Location = new Point(236, 70);
            TbTempDiff1.Name = "TbTempDiff1";
            TbTempDiff1.ReadOnly = true;
            TbTempDiff1.Size = new Size(48, 21);
            TbTempDiff1.TabIndex = 161;
            TbTempDiff1.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp1
            TbTestTemp1.Location = new Point(171, 70);
            TbTestTemp1.Name = "TbTestTemp1";
            TbTestTemp1.ReadOnly = true;
            TbTestTemp1.Size = new Size(48, 21);
            TbTestTemp1.TabIndex = 160;
            TbTestTemp1.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp1
            TbStandardTemp1.Location = new Point(110, 70);
            TbStandardTemp1.Name = "TbStandardTemp1";
            TbStandardTemp1.Size = new Size(48, 21);
            TbStandardTemp1.TabIndex = 159;
            TbStandardTemp1.Tag = "17";
            TbStandardTemp1.TextAlign = HorizontalAlignment.Center;
            // label6
            label6.AutoSize = true;
            label6.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label6.Location = new Point(13, 75);
            label6.Name = "label6";
            label6.Size = new Size(98, 14);
            label6.TabIndex = 158;
            label6.Text = "电芯温度2(℃)";
            // BtnTempCalibrate1
            BtnTempCalibrate1.Location = new Point(301, 36);
            BtnTempCalibrate1.Name = "BtnTempCalibrate1";
            BtnTempCalibrate1.Size = new Size(54, 25);
            BtnTempCalibrate1.TabIndex = 157;
            BtnTempCalibrate1.Text = "校准";
            BtnTempCalibrate1.UseVisualStyleBackColor = true;
            BtnTempCalibrate1.Click += BtnTempCalibrate1_Click;
            // TbTempDiff0
            TbTempDiff0.Location = new Point(236, 39);
            TbTempDiff0.Name = "TbTempDiff0";
            TbTempDiff0.ReadOnly = true;
            TbTempDiff0.Size = new Size(48, 21);
            TbTempDiff0.TabIndex = 156;
            TbTempDiff0.TextAlign = HorizontalAlignment.Center;
            // TbTestTemp0
            TbTestTemp0.Location = new Point(171, 39);
            TbTestTemp0.Name = "TbTestTemp0";
            TbTestTemp0.ReadOnly = true;
            TbTestTemp0.Size = new Size(48, 21);
            TbTestTemp0.TabIndex = 155;
            TbTestTemp0.TextAlign = HorizontalAlignment.Center;
            // TbStandardTemp0
            TbStandardTemp0.Location = new Point(110, 39);
            TbStandardTemp0.Name = "TbStandardTemp0";
            TbStandardTemp0.Size = new Size(48, 21);
            TbStandardTemp0.TabIndex = 154;
            TbStandardTemp0.Tag = "17";
            TbStandardTemp0.TextAlign = HorizontalAlignment.Center;
            // label3
            label3.AutoSize = true;
            label3.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label3.Location = new Point(13, 44);
            label3.Name = "label3";
            label3.Size = new Size(98, 14);
            label3.TabIndex = 153;
            label3.Text = "电芯温度1(℃)";

            // groupBox4
            groupBox4.Controls.AddRange(new Control[]
            {
                label12, TbCurrentDiff, BtnCurrentCalibrate, label7, label8, TbStandardCur, label10,
                TbTestCurrent, label11
            });
            groupBox4.Location = new Point(715, 6);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(383, 114);
            groupBox4.TabIndex = 14;
            groupBox4.TabStop = false;
            groupBox4.Text = "校准电流";
            // BtnCalibraiteVoltageAndCurrent
            BtnCalibraiteVoltageAndCurrent.Enabled = false;
            BtnCalibraiteVoltageAndCurrent.Location = new Point(111, 517);
            BtnCalibraiteVoltageAndCurrent.Name = "BtnCalibraiteVoltageAndCurrent";
            BtnCalibraiteVoltageAndCurrent.Size = new Size(184, 97);
            BtnCalibraiteVoltageAndCurrent.TabIndex = 15;
            BtnCalibraiteVoltageAndCurrent.Text = "电压电流同时校准";
            BtnCalibraiteVoltageAndCurrent.UseVisualStyleBackColor = true;
            BtnCalibraiteVoltageAndCurrent.Click += BtnCalibraiteVoltageAndCurrent_Click;
            // LabVoltageAndCurrentResult
            LabVoltageAndCurrentResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabVoltageAndCurrentResult.Font = new Font("宋体", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 134);
            LabVoltageAndCurrentResult.Location = new Point(7, 14);
            LabVoltageAndCurrentResult.Name = "LabVoltageAndCurrentResult";
            LabVoltageAndCurrentResult.Size = new Size(211, 84);
            LabVoltageAndCurrentResult.TabIndex = 17;
            LabVoltageAndCurrentResult.Text = "--";
            LabVoltageAndCurrentResult.TextAlign = ContentAlignment.MiddleCenter;
            // _cbCurrentMachineSerialPort
            _cbCurrentMachineSerialPort.FormattingEnabled = true;
            _cbCurrentMachineSerialPort.Location = new Point(4, 90);
            _cbCurrentMachineSerialPort.Name = "_cbCurrentMachineSerialPort";
            _cbCurrentMachineSerialPort.Size = new Size(134, 20);
            _cbCurrentMachineSerialPort.TabIndex = 19;
            // Gb_Current_Calibrate
            Gb_Current_Calibrate.Controls.AddRange(new Control[]
            {
                TbCurrentStandardCmd, label24, label23, label22, _cbCurrentMachineBaudrate,
                _cbCurrentMachineSerialPort
            });
            Gb_Current_Calibrate.Location = new Point(4, 247);
            Gb_Current_Calibrate.Name = "Gb_Current_Calibrate";
            Gb_Current_Calibrate.Size = new Size(143, 307);
            Gb_Current_Calibrate.TabIndex = 21;
            Gb_Current_Calibrate.TabStop = false;
            Gb_Current_Calibrate.Text = "电流校准";
            // TbCurrentStandardCmd
            TbCurrentStandardCmd.Location = new Point(5, 167);
            TbCurrentStandardCmd.Multiline = true;
            TbCurrentStandardCmd.Name = "TbCurrentStandardCmd";
            TbCurrentStandardCmd.Size = new Size(138, 134);
            TbCurrentStandardCmd.TabIndex = 25;
            // label24
            label24.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label24.ForeColor = Color.Red;
            label24.Location = new Point(3, 19);
            label24.Name = "label24";
            label24.Size = new Size(135, 44);
            label24.TabIndex = 24;
            label24.Text = "(注意:当选择仪器校准后,手动设置的校准值将不再生效)";
            // label23
            label23.AutoSize = true;
            label23.Location = new Point(9, 117);
            label23.Name = "label23";
            label23.Size = new Size(47, 12);
            label23.TabIndex = 23;
            label23.Text = "波特率:";
            // label22
            label22.AutoSize = true;
            label22.Location = new Point(9, 71);
            label22.Name = "label22";
            label22.Size = new Size(47, 12);
            label22.TabIndex = 22;
            label22.Text = "串口号:";
            // _cbCurrentMachineBaudrate
            _cbCurrentMachineBaudrate.FormattingEnabled = true;
            _cbCurrentMachineBaudrate.Location = new Point(4, 135);
            _cbCurrentMachineBaudrate.Name = "_cbCurrentMachineBaudrate";
            _cbCurrentMachineBaudrate.Size = new Size(134, 20);
            _cbCurrentMachineBaudrate.TabIndex = 21;
            // Btn_Mode_Change
            Btn_Mode_Change.Location = new Point(12, 518);
            Btn_Mode_Change.Name = "Btn_Mode_Change";
            Btn_Mode_Change.Size = new Size(93, 30);
            Btn_Mode_Change.TabIndex = 22;
            Btn_Mode_Change.Text = "工厂模式";
            Btn_Mode_Change.UseVisualStyleBackColor = true;
            Btn_Mode_Change.Click += Btn_Mode_Change_Click;
            // GbVoltageSerialPort
            GbVoltageSerialPort.Controls.AddRange(new Control[]
            {
                _cbTestBaudrate, label29, _cbTestSp, label30, _cbStandardBaudrate, label21, _cbStandardSp, label28
            });
            GbVoltageSerialPort.Location = new Point(4, 16);
            GbVoltageSerialPort.Name = "GbVoltageSerialPort";
            GbVoltageSerialPort.Size = new Size(143, 228);
            GbVoltageSerialPort.TabIndex = 23;
            GbVoltageSerialPort.TabStop = false;
            GbVoltageSerialPort.Text = "电压校准";
            // _cbTestBaudrate
            _cbTestBaudrate.FormattingEnabled = true;
            _cbTestBaudrate.Location = new Point(4, 190);
            _cbTestBaudrate.Name = "_cbTestBaudrate";
            _cbTestBaudrate.Size = new Size(134, 20);
            _cbTestBaudrate.TabIndex = 26;
            // label29
            label29.AutoSize = true;
            label29.Location = new Point(11, 172);
            label29.Name = "label29";
            label29.Size = new Size(83, 12);
            label29.TabIndex = 25;
            label29.Text = "测试板波特率:";
            // _cbTestSp
            _cbTestSp.FormattingEnabled = true;
            _cbTestSp.Location = new Point(4, 141);
            _cbTestSp.Name = "_cbTestSp";
            _cbTestSp.Size = new Size(134, 20);
            _cbTestSp.TabIndex = 24;
            // label30
            label30.AutoSize = true;
            label30.Location = new Point(11, 123);
            label30.Name = "label30";
            label30.Size = new Size(71, 12);
            label30.TabIndex = 23;
            label30.Text = "测试板串口:";
            // _cbStandardBaudrate
            _cbStandardBaudrate.FormattingEnabled = true;
            _cbStandardBaudrate.Location = new Point(4, 88);
            _cbStandardBaudrate.Name = "_cbStandardBaudrate";
            _cbStandardBaudrate.Size = new Size(134, 20);
            _cbStandardBaudrate.TabIndex = 22;
            // label21
            label21.AutoSize = true;
            label21.Location = new Point(11, 70);
            label21.Name = "label21";
            label21.Size = new Size(83, 12);
            label21.TabIndex = 21;
            label21.Text = "基准板波特率:";
            // _cbStandardSp
            _cbStandardSp.FormattingEnabled = true;
            _cbStandardSp.Location = new Point(4, 39);
            _cbStandardSp.Name = "_cbStandardSp";
            _cbStandardSp.Size = new Size(134, 20);
            _cbStandardSp.TabIndex = 20;
            // label28
            label28.AutoSize = true;
            label28.Location = new Point(11, 21);
            label28.Name = "label28";
            label28.Size = new Size(71, 12);
            label28.TabIndex = 0;
            label28.Text = "基准板串口:";
            // _btnVoltageConnect
            _btnVoltageConnect.Location = new Point(46, 560);
            _btnVoltageConnect.Name = "_btnVoltageConnect";
            _btnVoltageConnect.Size = new Size(77, 40);
            _btnVoltageConnect.TabIndex = 27;
            _btnVoltageConnect.Text = "连  接";
            _btnVoltageConnect.UseVisualStyleBackColor = true;
            _btnVoltageConnect.Click += BtnVoltageConnect_Click;
            // Gb_Calibrate_Result
            Gb_Calibrate_Result.Controls.Add(LabVoltageAndCurrentResult);
            Gb_Calibrate_Result.Location = new Point(775, 512);
            Gb_Calibrate_Result.Name = "Gb_Calibrate_Result";
            Gb_Calibrate_Result.Size = new Size(223, 105);
            Gb_Calibrate_Result.TabIndex = 24;
            Gb_Calibrate_Result.TabStop = false;
            Gb_Calibrate_Result.Text = "标定结果";
            // BtnShowPlugin
            BtnShowPlugin.Location = new Point(12, 583);
            BtnShowPlugin.Name = "BtnShowPlugin";
            BtnShowPlugin.Size = new Size(93, 30);
            BtnShowPlugin.TabIndex = 25;
            BtnShowPlugin.Text = "配置插件";
            BtnShowPlugin.UseVisualStyleBackColor = true;
            BtnShowPlugin.Click += BtnShowPlugin_Click;
            // _btnFactorySetting
            _btnFactorySetting.Location = new Point(12, 551);
            _btnFactorySetting.Name = "_btnFactorySetting";
            _btnFactorySetting.Size = new Size(93, 30);
            _btnFactorySetting.TabIndex = 26;
            _btnFactorySetting.Text = "参数设置";
            _btnFactorySetting.UseVisualStyleBackColor = true;
            _btnFactorySetting.Click += _btnFactorySetting_Click;
            // Gb_Calibrate
            Gb_Calibrate.Controls.AddRange(new Control[] { _btnVoltageConnect, GbVoltageSerialPort, Gb_Current_Calibrate });
            Gb_Calibrate.Location = new Point(1102, 7);
            Gb_Calibrate.Name = "Gb_Calibrate";
            Gb_Calibrate.Size = new Size(162, 606);
            Gb_Calibrate.TabIndex = 27;
            Gb_Calibrate.TabStop = false;
            Gb_Calibrate.Text = "校准";
            // BtnClearAllCalibrate
            BtnClearAllCalibrate.Location = new Point(1001, 516);
            BtnClearAllCalibrate.Name = "BtnClearAllCalibrate";
            BtnClearAllCalibrate.Size = new Size(97, 101);
            BtnClearAllCalibrate.TabIndex = 28;
            BtnClearAllCalibrate.Text = "清空所有校准";
            BtnClearAllCalibrate.UseVisualStyleBackColor = true;
            BtnClearAllCalibrate.Click += BtnClearAllCalibrate_Click;
            // _gb_simulation
            _gb_simulation.Controls.AddRange(new Control[]
            {
                BtnCurrentOffsetRead, label33, label32, TbSetOffset, BtnCurrentOffsetWrite, label25,
                TbCurrentCurrentOffset
            });
            _gb_simulation.Location = new Point(715, 412);
            _gb_simulation.Name = "_gb_simulation";
            _gb_simulation.Size = new Size(383, 100);
            _gb_simulation.TabIndex = 29;
            _gb_simulation.TabStop = false;
            _gb_simulation.Text = "模拟电流";
            // BtnCurrentOffsetRead
            BtnCurrentOffsetRead.Location = new Point(245, 57);
            BtnCurrentOffsetRead.Name = "BtnCurrentOffsetRead";
            BtnCurrentOffsetRead.Size = new Size(54, 25);
            BtnCurrentOffsetRead.TabIndex = 169;
            BtnCurrentOffsetRead.Text = "读取";
            BtnCurrentOffsetRead.UseVisualStyleBackColor = true;
            BtnCurrentOffsetRead.Click += BtnCurrentOffsetRead_Click;
            // label33
            label33.AutoSize = true;
            label33.Location = new Point(177, 41);
            label33.Name = "label33";
            label33.Size = new Size(41, 12);
            label33.TabIndex = 168;
            label33.Text = "读取值";
            // label32
            label32.AutoSize = true;
            label32.Location = new Point(114, 41);
            label32.Name = "label32";
            label32.Size = new Size(41, 12);
            label32.TabIndex = 167;
            label32.Text = "设置值";
            // TbSetOffset
            TbSetOffset.Location = new Point(109, 60);
            TbSetOffset.Name = "TbSetOffset";
            TbSetOffset.Size = new Size(51, 21);
            TbSetOffset.TabIndex = 165;
            TbSetOffset.Tag = "9";
            TbSetOffset.Text = "0";
            TbSetOffset.TextAlign = HorizontalAlignment.Center;
            // BtnCurrentOffsetWrite
            BtnCurrentOffsetWrite.Location = new Point(302, 57);
            BtnCurrentOffsetWrite.Name = "BtnCurrentOffsetWrite";
            BtnCurrentOffsetWrite.Size = new Size(54, 25);
            BtnCurrentOffsetWrite.TabIndex = 164;
            BtnCurrentOffsetWrite.Text = "校准";
            BtnCurrentOffsetWrite.UseVisualStyleBackColor = true;
            BtnCurrentOffsetWrite.Click += BtnCurrentOffsetWrite_Click;
            // label25
            label25.AutoSize = true;
            label25.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label25.Location = new Point(8, 67);
            label25.Name = "label25";
            label25.Size = new Size(91, 14);
            label25.TabIndex = 162;
            label25.Text = "电流偏移(mA)";
            // TbCurrentCurrentOffset
            TbCurrentCurrentOffset.Location = new Point(172, 60);
            TbCurrentCurrentOffset.Name = "TbCurrentCurrentOffset";
            TbCurrentCurrentOffset.ReadOnly = true;
            TbCurrentCurrentOffset.Size = new Size(51, 21);
            TbCurrentCurrentOffset.TabIndex = 163;
            TbCurrentCurrentOffset.TextAlign = HorizontalAlignment.Center;

            // PelmeNexForm
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1309, 628);
            Controls.AddRange(new Control[]
            {
                _gb_simulation, BtnClearAllCalibrate, Gb_Calibrate, _btnFactorySetting, BtnShowPlugin,
                Gb_Calibrate_Result, Btn_Mode_Change, BtnCalibraiteVoltageAndCurrent, TbNotice, groupBox4,
                groupBox3, groupBox1
            });
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            Name = "PelmeNexForm";
            Text = "Form1";
            Load += Form1_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            Gb_Current_Calibrate.ResumeLayout(false);
            Gb_Current_Calibrate.PerformLayout();
            GbVoltageSerialPort.ResumeLayout(false);
            GbVoltageSerialPort.PerformLayout();
            Gb_Calibrate_Result.ResumeLayout(false);
            Gb_Calibrate.ResumeLayout(false);
            _gb_simulation.ResumeLayout(false);
            _gb_simulation.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
