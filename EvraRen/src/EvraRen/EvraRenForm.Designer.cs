namespace EvraRen
{
    partial class EvraRenForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mGb_Update = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.TbHwVersion = new System.Windows.Forms.TextBox();
            this.BtnReadSwVersion = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TbSwVersion = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.LabFwVersion = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.LabSwVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.BtnFileSelector = new System.Windows.Forms.Button();
            this.LabelDownloadResult = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.LabelCostTime = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.PbDownload = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.TbDownloadFilePath = new System.Windows.Forms.TextBox();
            this.BtnDownload = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.mGb_Password = new System.Windows.Forms.GroupBox();
            this.mTb_Password = new System.Windows.Forms.TextBox();
            this.mBtn_Encrypt_Target_Folder = new System.Windows.Forms.Button();
            this.Tb_Output_File_Path = new System.Windows.Forms.TextBox();
            this.BtnChooseApplicationFile = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.Tb_Application_File_Path = new System.Windows.Forms.TextBox();
            this.Gb_Tool = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.button4 = new System.Windows.Forms.Button();
            this.Tb_Other_File = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Btn_Choose_Other_File = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.Tb_Boot_File_Path = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.BtnChooseBootFile = new System.Windows.Forms.Button();
            this.BtnRun = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.CbPack = new System.Windows.Forms.CheckBox();
            this.CbCombineBootAndApplication = new System.Windows.Forms.CheckBox();
            this.CbCalcMd5 = new System.Windows.Forms.CheckBox();
            this.CbEncrypt = new System.Windows.Forms.CheckBox();
            this.mGb_Update.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.mGb_Password.SuspendLayout();
            this.Gb_Tool.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGb_Update
            // 
            this.mGb_Update.Controls.Add(this.groupBox2);
            this.mGb_Update.Controls.Add(this.groupBox3);
            this.mGb_Update.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mGb_Update.Location = new System.Drawing.Point(13, 13);
            this.mGb_Update.Name = "mGb_Update";
            this.mGb_Update.Size = new System.Drawing.Size(524, 603);
            this.mGb_Update.TabIndex = 0;
            this.mGb_Update.TabStop = false;
            this.mGb_Update.Tag = "groupbox_bms_upgrade";
            this.mGb_Update.Text = "BMS升级";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.TbHwVersion);
            this.groupBox2.Controls.Add(this.BtnReadSwVersion);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.TbSwVersion);
            this.groupBox2.Location = new System.Drawing.Point(15, 351);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(492, 208);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "版本信息";
            this.groupBox2.Tag = "groupbox_version_info";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(4, 113);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(63, 14);
            this.label12.TabIndex = 3;
            this.label12.Tag = "label_fw_version";
            this.label12.Text = "固件版本";
            // 
            // TbHwVersion
            // 
            this.TbHwVersion.Location = new System.Drawing.Point(116, 105);
            this.TbHwVersion.Name = "TbHwVersion";
            this.TbHwVersion.ReadOnly = true;
            this.TbHwVersion.Size = new System.Drawing.Size(202, 23);
            this.TbHwVersion.TabIndex = 4;
            this.TbHwVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // BtnReadSwVersion
            // 
            this.BtnReadSwVersion.Font = new System.Drawing.Font("仿宋", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnReadSwVersion.Location = new System.Drawing.Point(380, 58);
            this.BtnReadSwVersion.Name = "BtnReadSwVersion";
            this.BtnReadSwVersion.Size = new System.Drawing.Size(96, 60);
            this.BtnReadSwVersion.TabIndex = 2;
            this.BtnReadSwVersion.Text = "读取";
            this.BtnReadSwVersion.Tag = "button_read_sw_version";
            this.BtnReadSwVersion.UseVisualStyleBackColor = true;
            this.BtnReadSwVersion.Click += new System.EventHandler(this.BtnReadSwVersion_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 14);
            this.label1.TabIndex = 0;
            this.label1.Tag = "label_sw_version";
            this.label1.Text = "软件版本";
            // 
            // TbSwVersion
            // 
            this.TbSwVersion.Location = new System.Drawing.Point(116, 54);
            this.TbSwVersion.Name = "TbSwVersion";
            this.TbSwVersion.ReadOnly = true;
            this.TbSwVersion.Size = new System.Drawing.Size(202, 23);
            this.TbSwVersion.TabIndex = 1;
            this.TbSwVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbSwVersion.TextChanged += new System.EventHandler(this.TbSwVersion_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.LabFwVersion);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.LabSwVersion);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.BtnFileSelector);
            this.groupBox3.Controls.Add(this.LabelDownloadResult);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.LabelCostTime);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.PbDownload);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.TbDownloadFilePath);
            this.groupBox3.Controls.Add(this.BtnDownload);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new System.Drawing.Point(15, 22);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(492, 305);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Tag = "groupbox_upgrade_operation";
            this.groupBox3.Text = "升级操作(自动对文件加密)";
            // 
            // LabFwVersion
            // 
            this.LabFwVersion.AutoSize = true;
            this.LabFwVersion.Location = new System.Drawing.Point(372, 215);
            this.LabFwVersion.Name = "LabFwVersion";
            this.LabFwVersion.Size = new System.Drawing.Size(21, 14);
            this.LabFwVersion.TabIndex = 15;
            this.LabFwVersion.Text = "--";
            this.LabFwVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabFwVersion.Click += new System.EventHandler(this.LabFwVersion_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(261, 215);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(105, 14);
            this.label9.TabIndex = 14;
            this.label9.Tag = "label_fw_version";
            this.label9.Text = "固件版本:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabSwVersion
            // 
            this.LabSwVersion.AutoSize = true;
            this.LabSwVersion.Location = new System.Drawing.Point(372, 191);
            this.LabSwVersion.Name = "LabSwVersion";
            this.LabSwVersion.Size = new System.Drawing.Size(21, 14);
            this.LabSwVersion.TabIndex = 13;
            this.LabSwVersion.Text = "--";
            this.LabSwVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabSwVersion.Click += new System.EventHandler(this.LabSwVersion_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(86, 244);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 19);
            this.label5.TabIndex = 12;
            this.label5.Tag = "label_upgrade_result";
            this.label5.Text = "烧录结果:";
            // 
            // BtnFileSelector
            // 
            this.BtnFileSelector.Location = new System.Drawing.Point(397, 42);
            this.BtnFileSelector.Name = "BtnFileSelector";
            this.BtnFileSelector.Size = new System.Drawing.Size(79, 59);
            this.BtnFileSelector.TabIndex = 11;
            this.BtnFileSelector.Tag = "button_choose_file";
            this.BtnFileSelector.Text = "打开文件";
            this.BtnFileSelector.UseVisualStyleBackColor = true;
            this.BtnFileSelector.Click += new System.EventHandler(this.BtnFileSelector_Click);
            // 
            // LabelDownloadResult
            // 
            this.LabelDownloadResult.AutoSize = true;
            this.LabelDownloadResult.Font = new System.Drawing.Font("仿宋", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabelDownloadResult.Location = new System.Drawing.Point(205, 235);
            this.LabelDownloadResult.Name = "LabelDownloadResult";
            this.LabelDownloadResult.Size = new System.Drawing.Size(53, 35);
            this.LabelDownloadResult.TabIndex = 10;
            this.LabelDownloadResult.Text = "--";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(261, 191);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 14);
            this.label7.TabIndex = 9;
            this.label7.Tag = "label_sw_version";
            this.label7.Text = "软件版本:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label7.Click += new System.EventHandler(this.label7_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(120, 192);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 14);
            this.label6.TabIndex = 8;
            this.label6.Tag = "label_second";
            this.label6.Text = "秒";
            // 
            // LabelCostTime
            // 
            this.LabelCostTime.Location = new System.Drawing.Point(86, 192);
            this.LabelCostTime.Name = "LabelCostTime";
            this.LabelCostTime.Size = new System.Drawing.Size(31, 14);
            this.LabelCostTime.TabIndex = 7;
            this.LabelCostTime.Text = "--";
            this.LabelCostTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 191);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 14);
            this.label4.TabIndex = 6;
            this.label4.Tag = "label_upgrade_time";
            this.label4.Text = "烧录用时";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PbDownload
            // 
            this.PbDownload.Location = new System.Drawing.Point(16, 137);
            this.PbDownload.Name = "PbDownload";
            this.PbDownload.Size = new System.Drawing.Size(373, 23);
            this.PbDownload.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 14);
            this.label3.TabIndex = 4;
            this.label3.Tag = "label_upgrade_progress";
            this.label3.Text = "烧录进度";
            // 
            // TbDownloadFilePath
            // 
            this.TbDownloadFilePath.Location = new System.Drawing.Point(13, 62);
            this.TbDownloadFilePath.Name = "TbDownloadFilePath";
            this.TbDownloadFilePath.ReadOnly = true;
            this.TbDownloadFilePath.Size = new System.Drawing.Size(376, 23);
            this.TbDownloadFilePath.TabIndex = 1;
            // 
            // BtnDownload
            // 
            this.BtnDownload.Location = new System.Drawing.Point(397, 117);
            this.BtnDownload.Name = "BtnDownload";
            this.BtnDownload.Size = new System.Drawing.Size(79, 59);
            this.BtnDownload.TabIndex = 3;
            this.BtnDownload.Tag = "button_upgrade";
            this.BtnDownload.Text = "烧录";
            this.BtnDownload.UseVisualStyleBackColor = true;
            this.BtnDownload.Click += new System.EventHandler(this.BtnDownload_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 14);
            this.label2.TabIndex = 2;
            this.label2.Tag = "label_upgrade_file";
            this.label2.Text = "升级文件";
            // 
            // mGb_Password
            // 
            this.mGb_Password.Controls.Add(this.mTb_Password);
            this.mGb_Password.Location = new System.Drawing.Point(1288, 19);
            this.mGb_Password.Name = "mGb_Password";
            this.mGb_Password.Size = new System.Drawing.Size(524, 597);
            this.mGb_Password.TabIndex = 15;
            this.mGb_Password.TabStop = false;
            this.mGb_Password.Tag = "groupbox_enter_password";
            this.mGb_Password.Text = "请输入密码";
            this.mGb_Password.Visible = false;
            // 
            // mTb_Password
            // 
            this.mTb_Password.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mTb_Password.Location = new System.Drawing.Point(138, 305);
            this.mTb_Password.Name = "mTb_Password";
            this.mTb_Password.PasswordChar = '*';
            this.mTb_Password.Size = new System.Drawing.Size(243, 31);
            this.mTb_Password.TabIndex = 0;
            this.mTb_Password.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mTb_Password.TextChanged += new System.EventHandler(this.mTb_Password_TextChanged);
            // 
            // mBtn_Encrypt_Target_Folder
            // 
            this.mBtn_Encrypt_Target_Folder.Location = new System.Drawing.Point(32, 55);
            this.mBtn_Encrypt_Target_Folder.Name = "mBtn_Encrypt_Target_Folder";
            this.mBtn_Encrypt_Target_Folder.Size = new System.Drawing.Size(291, 40);
            this.mBtn_Encrypt_Target_Folder.TabIndex = 15;
            this.mBtn_Encrypt_Target_Folder.Tag = "";
            this.mBtn_Encrypt_Target_Folder.Text = "选择文件夹";
            this.mBtn_Encrypt_Target_Folder.UseVisualStyleBackColor = true;
            this.mBtn_Encrypt_Target_Folder.Click += new System.EventHandler(this.mBtn_Choose_Target_Folder_Click);
            // 
            // Tb_Output_File_Path
            // 
            this.Tb_Output_File_Path.Font = new System.Drawing.Font("楷体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Tb_Output_File_Path.Location = new System.Drawing.Point(32, 19);
            this.Tb_Output_File_Path.Name = "Tb_Output_File_Path";
            this.Tb_Output_File_Path.ReadOnly = true;
            this.Tb_Output_File_Path.Size = new System.Drawing.Size(438, 29);
            this.Tb_Output_File_Path.TabIndex = 14;
            // 
            // BtnChooseApplicationFile
            // 
            this.BtnChooseApplicationFile.Location = new System.Drawing.Point(29, 170);
            this.BtnChooseApplicationFile.Name = "BtnChooseApplicationFile";
            this.BtnChooseApplicationFile.Size = new System.Drawing.Size(301, 40);
            this.BtnChooseApplicationFile.TabIndex = 12;
            this.BtnChooseApplicationFile.Tag = "";
            this.BtnChooseApplicationFile.Text = "选择文件";
            this.BtnChooseApplicationFile.UseVisualStyleBackColor = true;
            this.BtnChooseApplicationFile.Click += new System.EventHandler(this.mBtnEncryptSource_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("楷体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(28, 117);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(90, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "应用程序路径:";
            // 
            // Tb_Application_File_Path
            // 
            this.Tb_Application_File_Path.Font = new System.Drawing.Font("楷体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Tb_Application_File_Path.Location = new System.Drawing.Point(29, 135);
            this.Tb_Application_File_Path.Name = "Tb_Application_File_Path";
            this.Tb_Application_File_Path.ReadOnly = true;
            this.Tb_Application_File_Path.Size = new System.Drawing.Size(437, 29);
            this.Tb_Application_File_Path.TabIndex = 1;
            // 
            // Gb_Tool
            // 
            this.Gb_Tool.Controls.Add(this.groupBox6);
            this.Gb_Tool.Controls.Add(this.groupBox5);
            this.Gb_Tool.Controls.Add(this.BtnRun);
            this.Gb_Tool.Controls.Add(this.groupBox4);
            this.Gb_Tool.Location = new System.Drawing.Point(544, 13);
            this.Gb_Tool.Name = "Gb_Tool";
            this.Gb_Tool.Size = new System.Drawing.Size(527, 603);
            this.Gb_Tool.TabIndex = 18;
            this.Gb_Tool.TabStop = false;
            this.Gb_Tool.Text = "文件操作";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.button3);
            this.groupBox6.Controls.Add(this.Tb_Output_File_Path);
            this.groupBox6.Controls.Add(this.mBtn_Encrypt_Target_Folder);
            this.groupBox6.Location = new System.Drawing.Point(6, 336);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(509, 102);
            this.groupBox6.TabIndex = 19;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "存储路径(不选择默认保存到源文件路径)";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(341, 55);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(129, 39);
            this.button3.TabIndex = 18;
            this.button3.Text = "清 空";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.button4);
            this.groupBox5.Controls.Add(this.Tb_Other_File);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.Btn_Choose_Other_File);
            this.groupBox5.Controls.Add(this.button2);
            this.groupBox5.Controls.Add(this.button1);
            this.groupBox5.Controls.Add(this.Tb_Boot_File_Path);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Controls.Add(this.BtnChooseBootFile);
            this.groupBox5.Controls.Add(this.Tb_Application_File_Path);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.BtnChooseApplicationFile);
            this.groupBox5.Location = new System.Drawing.Point(6, 17);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(509, 313);
            this.groupBox5.TabIndex = 18;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "文件路径设置(可直接拖拽文件到下方框内)";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(340, 266);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(129, 39);
            this.button4.TabIndex = 21;
            this.button4.Text = "清 空";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Tb_Other_File
            // 
            this.Tb_Other_File.Font = new System.Drawing.Font("楷体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Tb_Other_File.Location = new System.Drawing.Point(31, 231);
            this.Tb_Other_File.Name = "Tb_Other_File";
            this.Tb_Other_File.ReadOnly = true;
            this.Tb_Other_File.Size = new System.Drawing.Size(437, 29);
            this.Tb_Other_File.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("楷体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(30, 212);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(384, 12);
            this.label8.TabIndex = 19;
            this.label8.Text = "附属文件路径(可添加多个文件,选择打包选项才会添加附属文件):";
            // 
            // Btn_Choose_Other_File
            // 
            this.Btn_Choose_Other_File.Location = new System.Drawing.Point(31, 266);
            this.Btn_Choose_Other_File.Name = "Btn_Choose_Other_File";
            this.Btn_Choose_Other_File.Size = new System.Drawing.Size(301, 40);
            this.Btn_Choose_Other_File.TabIndex = 20;
            this.Btn_Choose_Other_File.Tag = "";
            this.Btn_Choose_Other_File.Text = "选择文件";
            this.Btn_Choose_Other_File.UseVisualStyleBackColor = true;
            this.Btn_Choose_Other_File.Click += new System.EventHandler(this.Btn_Choose_Other_File_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(338, 170);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(129, 39);
            this.button2.TabIndex = 17;
            this.button2.Text = "清 空";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(337, 72);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(129, 39);
            this.button1.TabIndex = 16;
            this.button1.Text = "清 空";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Tb_Boot_File_Path
            // 
            this.Tb_Boot_File_Path.Font = new System.Drawing.Font("楷体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Tb_Boot_File_Path.Location = new System.Drawing.Point(30, 36);
            this.Tb_Boot_File_Path.Name = "Tb_Boot_File_Path";
            this.Tb_Boot_File_Path.ReadOnly = true;
            this.Tb_Boot_File_Path.Size = new System.Drawing.Size(437, 29);
            this.Tb_Boot_File_Path.TabIndex = 13;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("楷体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label16.Location = new System.Drawing.Point(29, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(92, 12);
            this.label16.TabIndex = 14;
            this.label16.Text = "Boot文件路径:";
            // 
            // BtnChooseBootFile
            // 
            this.BtnChooseBootFile.Location = new System.Drawing.Point(30, 71);
            this.BtnChooseBootFile.Name = "BtnChooseBootFile";
            this.BtnChooseBootFile.Size = new System.Drawing.Size(300, 40);
            this.BtnChooseBootFile.TabIndex = 15;
            this.BtnChooseBootFile.Tag = "";
            this.BtnChooseBootFile.Text = "选择文件";
            this.BtnChooseBootFile.UseVisualStyleBackColor = true;
            this.BtnChooseBootFile.Click += new System.EventHandler(this.BtnChooseBootFile_Click);
            // 
            // BtnRun
            // 
            this.BtnRun.Location = new System.Drawing.Point(212, 564);
            this.BtnRun.Name = "BtnRun";
            this.BtnRun.Size = new System.Drawing.Size(101, 34);
            this.BtnRun.TabIndex = 17;
            this.BtnRun.Tag = "";
            this.BtnRun.Text = "执 行";
            this.BtnRun.UseVisualStyleBackColor = true;
            this.BtnRun.Click += new System.EventHandler(this.BtnRun_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.CbPack);
            this.groupBox4.Controls.Add(this.CbCombineBootAndApplication);
            this.groupBox4.Controls.Add(this.CbCalcMd5);
            this.groupBox4.Controls.Add(this.CbEncrypt);
            this.groupBox4.Location = new System.Drawing.Point(6, 443);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(509, 117);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "操作选项";
            // 
            // CbPack
            // 
            this.CbPack.AutoSize = true;
            this.CbPack.Location = new System.Drawing.Point(40, 95);
            this.CbPack.Name = "CbPack";
            this.CbPack.Size = new System.Drawing.Size(48, 16);
            this.CbPack.TabIndex = 3;
            this.CbPack.Text = "打包";
            this.CbPack.UseVisualStyleBackColor = true;
            // 
            // CbCombineBootAndApplication
            // 
            this.CbCombineBootAndApplication.AutoSize = true;
            this.CbCombineBootAndApplication.Location = new System.Drawing.Point(40, 20);
            this.CbCombineBootAndApplication.Name = "CbCombineBootAndApplication";
            this.CbCombineBootAndApplication.Size = new System.Drawing.Size(132, 16);
            this.CbCombineBootAndApplication.TabIndex = 2;
            this.CbCombineBootAndApplication.Text = "合并boot和应用程序";
            this.CbCombineBootAndApplication.UseVisualStyleBackColor = true;
            // 
            // CbCalcMd5
            // 
            this.CbCalcMd5.AutoSize = true;
            this.CbCalcMd5.Location = new System.Drawing.Point(40, 73);
            this.CbCalcMd5.Name = "CbCalcMd5";
            this.CbCalcMd5.Size = new System.Drawing.Size(102, 16);
            this.CbCalcMd5.TabIndex = 1;
            this.CbCalcMd5.Text = "计算文件MD5值";
            this.CbCalcMd5.UseVisualStyleBackColor = true;
            // 
            // CbEncrypt
            // 
            this.CbEncrypt.AutoSize = true;
            this.CbEncrypt.Location = new System.Drawing.Point(40, 46);
            this.CbEncrypt.Name = "CbEncrypt";
            this.CbEncrypt.Size = new System.Drawing.Size(72, 16);
            this.CbEncrypt.TabIndex = 0;
            this.CbEncrypt.Text = "版本加密";
            this.CbEncrypt.UseVisualStyleBackColor = true;
            // 
            // EvraRenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1309, 628);
            this.Controls.Add(this.mGb_Password);
            this.Controls.Add(this.mGb_Update);
            this.Controls.Add(this.Gb_Tool);
            this.Font = new System.Drawing.Font("楷体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "EvraRenForm";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.EvraRen_Load);
            this.mGb_Update.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.mGb_Password.ResumeLayout(false);
            this.mGb_Password.PerformLayout();
            this.Gb_Tool.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox mGb_Update;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label LabelCostTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ProgressBar PbDownload;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TbDownloadFilePath;
        private System.Windows.Forms.Button BtnDownload;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LabelDownloadResult;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button BtnFileSelector;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button BtnReadSwVersion;
        private System.Windows.Forms.Label LabSwVersion;
        private System.Windows.Forms.GroupBox mGb_Password;
        private System.Windows.Forms.TextBox mTb_Password;
        private System.Windows.Forms.Label LabFwVersion;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox Tb_Application_File_Path;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button BtnChooseApplicationFile;
        private System.Windows.Forms.TextBox Tb_Output_File_Path;
        private System.Windows.Forms.Button mBtn_Encrypt_Target_Folder;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TbSwVersion;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox TbHwVersion;
        private System.Windows.Forms.GroupBox Gb_Tool;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox CbCalcMd5;
        private System.Windows.Forms.CheckBox CbEncrypt;
        private System.Windows.Forms.CheckBox CbCombineBootAndApplication;
        private System.Windows.Forms.Button BtnRun;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox Tb_Boot_File_Path;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button BtnChooseBootFile;
        private System.Windows.Forms.CheckBox CbPack;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox Tb_Other_File;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button Btn_Choose_Other_File;
    }
}
