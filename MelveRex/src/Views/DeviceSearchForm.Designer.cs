namespace MelveRex.Views
{
    partial class DeviceSearchForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BtnIndex32 = new System.Windows.Forms.Button();
            this.BtnIndex31 = new System.Windows.Forms.Button();
            this.BtnIndex30 = new System.Windows.Forms.Button();
            this.BtnIndex29 = new System.Windows.Forms.Button();
            this.BtnIndex28 = new System.Windows.Forms.Button();
            this.BtnIndex27 = new System.Windows.Forms.Button();
            this.BtnIndex26 = new System.Windows.Forms.Button();
            this.BtnIndex25 = new System.Windows.Forms.Button();
            this.BtnIndex24 = new System.Windows.Forms.Button();
            this.BtnIndex23 = new System.Windows.Forms.Button();
            this.BtnIndex22 = new System.Windows.Forms.Button();
            this.BtnIndex21 = new System.Windows.Forms.Button();
            this.BtnIndex20 = new System.Windows.Forms.Button();
            this.BtnIndex19 = new System.Windows.Forms.Button();
            this.BtnIndex18 = new System.Windows.Forms.Button();
            this.BtnIndex17 = new System.Windows.Forms.Button();
            this.BtnIndex16 = new System.Windows.Forms.Button();
            this.BtnIndex15 = new System.Windows.Forms.Button();
            this.BtnIndex14 = new System.Windows.Forms.Button();
            this.BtnIndex13 = new System.Windows.Forms.Button();
            this.BtnIndex12 = new System.Windows.Forms.Button();
            this.BtnIndex11 = new System.Windows.Forms.Button();
            this.BtnIndex10 = new System.Windows.Forms.Button();
            this.BtnIndex9 = new System.Windows.Forms.Button();
            this.BtnIndex8 = new System.Windows.Forms.Button();
            this.BtnIndex7 = new System.Windows.Forms.Button();
            this.BtnIndex6 = new System.Windows.Forms.Button();
            this.BtnIndex5 = new System.Windows.Forms.Button();
            this.BtnIndex4 = new System.Windows.Forms.Button();
            this.BtnIndex3 = new System.Windows.Forms.Button();
            this.BtnIndex2 = new System.Windows.Forms.Button();
            this.BtnIndex1 = new System.Windows.Forms.Button();
            this.LabNotice = new System.Windows.Forms.Label();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.BtnIndex32);
            this.groupBox1.Controls.Add(this.BtnIndex31);
            this.groupBox1.Controls.Add(this.BtnIndex30);
            this.groupBox1.Controls.Add(this.BtnIndex29);
            this.groupBox1.Controls.Add(this.BtnIndex28);
            this.groupBox1.Controls.Add(this.BtnIndex27);
            this.groupBox1.Controls.Add(this.BtnIndex26);
            this.groupBox1.Controls.Add(this.BtnIndex25);
            this.groupBox1.Controls.Add(this.BtnIndex24);
            this.groupBox1.Controls.Add(this.BtnIndex23);
            this.groupBox1.Controls.Add(this.BtnIndex22);
            this.groupBox1.Controls.Add(this.BtnIndex21);
            this.groupBox1.Controls.Add(this.BtnIndex20);
            this.groupBox1.Controls.Add(this.BtnIndex19);
            this.groupBox1.Controls.Add(this.BtnIndex18);
            this.groupBox1.Controls.Add(this.BtnIndex17);
            this.groupBox1.Controls.Add(this.BtnIndex16);
            this.groupBox1.Controls.Add(this.BtnIndex15);
            this.groupBox1.Controls.Add(this.BtnIndex14);
            this.groupBox1.Controls.Add(this.BtnIndex13);
            this.groupBox1.Controls.Add(this.BtnIndex12);
            this.groupBox1.Controls.Add(this.BtnIndex11);
            this.groupBox1.Controls.Add(this.BtnIndex10);
            this.groupBox1.Controls.Add(this.BtnIndex9);
            this.groupBox1.Controls.Add(this.BtnIndex8);
            this.groupBox1.Controls.Add(this.BtnIndex7);
            this.groupBox1.Controls.Add(this.BtnIndex6);
            this.groupBox1.Controls.Add(this.BtnIndex5);
            this.groupBox1.Controls.Add(this.BtnIndex4);
            this.groupBox1.Controls.Add(this.BtnIndex3);
            this.groupBox1.Controls.Add(this.BtnIndex2);
            this.groupBox1.Controls.Add(this.BtnIndex1);
            this.groupBox1.Location = new System.Drawing.Point(2, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(601, 242);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // BtnIndex32
            // 
            this.BtnIndex32.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex32.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex32.Location = new System.Drawing.Point(278, 192);
            this.BtnIndex32.Name = "BtnIndex32";
            this.BtnIndex32.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex32.TabIndex = 32;
            this.BtnIndex32.Text = "32";
            this.BtnIndex32.UseVisualStyleBackColor = true;
            // 
            // BtnIndex31
            // 
            this.BtnIndex31.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex31.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex31.Location = new System.Drawing.Point(215, 192);
            this.BtnIndex31.Name = "BtnIndex31";
            this.BtnIndex31.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex31.TabIndex = 31;
            this.BtnIndex31.Text = "31";
            this.BtnIndex31.UseVisualStyleBackColor = true;
            // 
            // BtnIndex30
            // 
            this.BtnIndex30.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex30.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex30.Location = new System.Drawing.Point(152, 192);
            this.BtnIndex30.Name = "BtnIndex30";
            this.BtnIndex30.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex30.TabIndex = 30;
            this.BtnIndex30.Text = "30";
            this.BtnIndex30.UseVisualStyleBackColor = true;
            // 
            // BtnIndex29
            // 
            this.BtnIndex29.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex29.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex29.Location = new System.Drawing.Point(89, 192);
            this.BtnIndex29.Name = "BtnIndex29";
            this.BtnIndex29.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex29.TabIndex = 29;
            this.BtnIndex29.Text = "29";
            this.BtnIndex29.UseVisualStyleBackColor = true;
            // 
            // BtnIndex28
            // 
            this.BtnIndex28.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex28.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex28.Location = new System.Drawing.Point(26, 192);
            this.BtnIndex28.Name = "BtnIndex28";
            this.BtnIndex28.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex28.TabIndex = 28;
            this.BtnIndex28.Text = "28";
            this.BtnIndex28.UseVisualStyleBackColor = true;
            // 
            // BtnIndex27
            // 
            this.BtnIndex27.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex27.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex27.Location = new System.Drawing.Point(531, 139);
            this.BtnIndex27.Name = "BtnIndex27";
            this.BtnIndex27.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex27.TabIndex = 27;
            this.BtnIndex27.Text = "27";
            this.BtnIndex27.UseVisualStyleBackColor = true;
            // 
            // BtnIndex26
            // 
            this.BtnIndex26.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex26.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex26.Location = new System.Drawing.Point(468, 139);
            this.BtnIndex26.Name = "BtnIndex26";
            this.BtnIndex26.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex26.TabIndex = 26;
            this.BtnIndex26.Text = "26";
            this.BtnIndex26.UseVisualStyleBackColor = true;
            // 
            // BtnIndex25
            // 
            this.BtnIndex25.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex25.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex25.Location = new System.Drawing.Point(405, 139);
            this.BtnIndex25.Name = "BtnIndex25";
            this.BtnIndex25.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex25.TabIndex = 25;
            this.BtnIndex25.Text = "25";
            this.BtnIndex25.UseVisualStyleBackColor = true;
            // 
            // BtnIndex24
            // 
            this.BtnIndex24.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex24.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex24.Location = new System.Drawing.Point(342, 139);
            this.BtnIndex24.Name = "BtnIndex24";
            this.BtnIndex24.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex24.TabIndex = 24;
            this.BtnIndex24.Text = "24";
            this.BtnIndex24.UseVisualStyleBackColor = true;
            // 
            // BtnIndex23
            // 
            this.BtnIndex23.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex23.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex23.Location = new System.Drawing.Point(278, 139);
            this.BtnIndex23.Name = "BtnIndex23";
            this.BtnIndex23.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex23.TabIndex = 23;
            this.BtnIndex23.Text = "23";
            this.BtnIndex23.UseVisualStyleBackColor = true;
            // 
            // BtnIndex22
            // 
            this.BtnIndex22.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex22.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex22.Location = new System.Drawing.Point(215, 139);
            this.BtnIndex22.Name = "BtnIndex22";
            this.BtnIndex22.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex22.TabIndex = 22;
            this.BtnIndex22.Text = "22";
            this.BtnIndex22.UseVisualStyleBackColor = true;
            // 
            // BtnIndex21
            // 
            this.BtnIndex21.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex21.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex21.Location = new System.Drawing.Point(152, 139);
            this.BtnIndex21.Name = "BtnIndex21";
            this.BtnIndex21.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex21.TabIndex = 21;
            this.BtnIndex21.Text = "21";
            this.BtnIndex21.UseVisualStyleBackColor = true;
            // 
            // BtnIndex20
            // 
            this.BtnIndex20.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex20.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex20.Location = new System.Drawing.Point(89, 139);
            this.BtnIndex20.Name = "BtnIndex20";
            this.BtnIndex20.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex20.TabIndex = 20;
            this.BtnIndex20.Text = "20";
            this.BtnIndex20.UseVisualStyleBackColor = true;
            // 
            // BtnIndex19
            // 
            this.BtnIndex19.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex19.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex19.Location = new System.Drawing.Point(26, 139);
            this.BtnIndex19.Name = "BtnIndex19";
            this.BtnIndex19.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex19.TabIndex = 19;
            this.BtnIndex19.Text = "19";
            this.BtnIndex19.UseVisualStyleBackColor = true;
            // 
            // BtnIndex18
            // 
            this.BtnIndex18.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex18.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex18.Location = new System.Drawing.Point(531, 83);
            this.BtnIndex18.Name = "BtnIndex18";
            this.BtnIndex18.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex18.TabIndex = 18;
            this.BtnIndex18.Text = "18";
            this.BtnIndex18.UseVisualStyleBackColor = true;
            // 
            // BtnIndex17
            // 
            this.BtnIndex17.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex17.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex17.Location = new System.Drawing.Point(468, 83);
            this.BtnIndex17.Name = "BtnIndex17";
            this.BtnIndex17.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex17.TabIndex = 17;
            this.BtnIndex17.Text = "17";
            this.BtnIndex17.UseVisualStyleBackColor = true;
            // 
            // BtnIndex16
            // 
            this.BtnIndex16.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex16.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex16.Location = new System.Drawing.Point(405, 83);
            this.BtnIndex16.Name = "BtnIndex16";
            this.BtnIndex16.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex16.TabIndex = 16;
            this.BtnIndex16.Text = "16";
            this.BtnIndex16.UseVisualStyleBackColor = true;
            // 
            // BtnIndex15
            // 
            this.BtnIndex15.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex15.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex15.Location = new System.Drawing.Point(342, 83);
            this.BtnIndex15.Name = "BtnIndex15";
            this.BtnIndex15.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex15.TabIndex = 15;
            this.BtnIndex15.Text = "15";
            this.BtnIndex15.UseVisualStyleBackColor = true;
            // 
            // BtnIndex14
            // 
            this.BtnIndex14.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex14.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex14.Location = new System.Drawing.Point(278, 83);
            this.BtnIndex14.Name = "BtnIndex14";
            this.BtnIndex14.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex14.TabIndex = 14;
            this.BtnIndex14.Text = "14";
            this.BtnIndex14.UseVisualStyleBackColor = true;
            // 
            // BtnIndex13
            // 
            this.BtnIndex13.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex13.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex13.Location = new System.Drawing.Point(215, 83);
            this.BtnIndex13.Name = "BtnIndex13";
            this.BtnIndex13.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex13.TabIndex = 13;
            this.BtnIndex13.Text = "13";
            this.BtnIndex13.UseVisualStyleBackColor = true;
            // 
            // BtnIndex12
            // 
            this.BtnIndex12.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex12.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex12.Location = new System.Drawing.Point(152, 83);
            this.BtnIndex12.Name = "BtnIndex12";
            this.BtnIndex12.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex12.TabIndex = 12;
            this.BtnIndex12.Text = "12";
            this.BtnIndex12.UseVisualStyleBackColor = true;
            // 
            // BtnIndex11
            // 
            this.BtnIndex11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex11.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex11.Location = new System.Drawing.Point(89, 83);
            this.BtnIndex11.Name = "BtnIndex11";
            this.BtnIndex11.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex11.TabIndex = 11;
            this.BtnIndex11.Text = "11";
            this.BtnIndex11.UseVisualStyleBackColor = true;
            // 
            // BtnIndex10
            // 
            this.BtnIndex10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex10.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex10.Location = new System.Drawing.Point(26, 83);
            this.BtnIndex10.Name = "BtnIndex10";
            this.BtnIndex10.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex10.TabIndex = 10;
            this.BtnIndex10.Text = "10";
            this.BtnIndex10.UseVisualStyleBackColor = true;
            // 
            // BtnIndex9
            // 
            this.BtnIndex9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex9.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex9.Location = new System.Drawing.Point(531, 20);
            this.BtnIndex9.Name = "BtnIndex9";
            this.BtnIndex9.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex9.TabIndex = 9;
            this.BtnIndex9.Text = "9";
            this.BtnIndex9.UseVisualStyleBackColor = true;
            // 
            // BtnIndex8
            // 
            this.BtnIndex8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex8.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex8.Location = new System.Drawing.Point(468, 20);
            this.BtnIndex8.Name = "BtnIndex8";
            this.BtnIndex8.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex8.TabIndex = 8;
            this.BtnIndex8.Text = "8";
            this.BtnIndex8.UseVisualStyleBackColor = true;
            // 
            // BtnIndex7
            // 
            this.BtnIndex7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex7.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex7.Location = new System.Drawing.Point(405, 20);
            this.BtnIndex7.Name = "BtnIndex7";
            this.BtnIndex7.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex7.TabIndex = 7;
            this.BtnIndex7.Text = "7";
            this.BtnIndex7.UseVisualStyleBackColor = true;
            // 
            // BtnIndex6
            // 
            this.BtnIndex6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex6.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex6.Location = new System.Drawing.Point(342, 20);
            this.BtnIndex6.Name = "BtnIndex6";
            this.BtnIndex6.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex6.TabIndex = 6;
            this.BtnIndex6.Text = "6";
            this.BtnIndex6.UseVisualStyleBackColor = true;
            // 
            // BtnIndex5
            // 
            this.BtnIndex5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex5.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex5.Location = new System.Drawing.Point(278, 20);
            this.BtnIndex5.Name = "BtnIndex5";
            this.BtnIndex5.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex5.TabIndex = 5;
            this.BtnIndex5.Text = "5";
            this.BtnIndex5.UseVisualStyleBackColor = true;
            this.BtnIndex5.Click += new System.EventHandler(this.BtnIndex5_Click);
            // 
            // BtnIndex4
            // 
            this.BtnIndex4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex4.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex4.Location = new System.Drawing.Point(215, 20);
            this.BtnIndex4.Name = "BtnIndex4";
            this.BtnIndex4.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex4.TabIndex = 4;
            this.BtnIndex4.Text = "4";
            this.BtnIndex4.UseVisualStyleBackColor = true;
            // 
            // BtnIndex3
            // 
            this.BtnIndex3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex3.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex3.Location = new System.Drawing.Point(152, 20);
            this.BtnIndex3.Name = "BtnIndex3";
            this.BtnIndex3.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex3.TabIndex = 3;
            this.BtnIndex3.Text = "3";
            this.BtnIndex3.UseVisualStyleBackColor = true;
            // 
            // BtnIndex2
            // 
            this.BtnIndex2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex2.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex2.Location = new System.Drawing.Point(89, 20);
            this.BtnIndex2.Name = "BtnIndex2";
            this.BtnIndex2.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex2.TabIndex = 2;
            this.BtnIndex2.Text = "2";
            this.BtnIndex2.UseVisualStyleBackColor = true;
            // 
            // BtnIndex1
            // 
            this.BtnIndex1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.BtnIndex1.ForeColor = System.Drawing.Color.Blue;
            this.BtnIndex1.Location = new System.Drawing.Point(26, 20);
            this.BtnIndex1.Name = "BtnIndex1";
            this.BtnIndex1.Size = new System.Drawing.Size(35, 35);
            this.BtnIndex1.TabIndex = 1;
            this.BtnIndex1.Text = "1";
            this.BtnIndex1.UseVisualStyleBackColor = true;
            // 
            // LabNotice
            // 
            this.LabNotice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabNotice.BackColor = System.Drawing.Color.White;
            this.LabNotice.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.LabNotice.ForeColor = System.Drawing.Color.Blue;
            this.LabNotice.Location = new System.Drawing.Point(2, 247);
            this.LabNotice.Name = "LabNotice";
            this.LabNotice.Size = new System.Drawing.Size(601, 87);
            this.LabNotice.TabIndex = 2;
            this.LabNotice.Text = "Search.....";
            this.LabNotice.Tag = "searching_notice";
            this.LabNotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LabNotice.Click += new System.EventHandler(this.LabNotice_Click);
            // 
            // BtnSearch
            // 
            this.BtnSearch.Location = new System.Drawing.Point(236, 346);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(129, 48);
            this.BtnSearch.TabIndex = 3;
            this.BtnSearch.Text = "重新搜索";
            this.BtnSearch.Tag = "btn_search";
            this.BtnSearch.UseVisualStyleBackColor = true;
            this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // DeviceSearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 409);
            this.Controls.Add(this.BtnSearch);
            this.Controls.Add(this.LabNotice);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceSearchForm";
            this.Text = "搜索设备/Device Search";
            this.Tag = "title_device_search";
            this.Load += new System.EventHandler(this.DeviceSearchForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button BtnIndex1;
        private System.Windows.Forms.Button BtnIndex2;
        private System.Windows.Forms.Button BtnIndex5;
        private System.Windows.Forms.Button BtnIndex4;
        private System.Windows.Forms.Button BtnIndex3;
        private System.Windows.Forms.Button BtnIndex17;
        private System.Windows.Forms.Button BtnIndex16;
        private System.Windows.Forms.Button BtnIndex15;
        private System.Windows.Forms.Button BtnIndex14;
        private System.Windows.Forms.Button BtnIndex13;
        private System.Windows.Forms.Button BtnIndex12;
        private System.Windows.Forms.Button BtnIndex11;
        private System.Windows.Forms.Button BtnIndex10;
        private System.Windows.Forms.Button BtnIndex9;
        private System.Windows.Forms.Button BtnIndex8;
        private System.Windows.Forms.Button BtnIndex7;
        private System.Windows.Forms.Button BtnIndex6;
        private System.Windows.Forms.Button BtnIndex26;
        private System.Windows.Forms.Button BtnIndex25;
        private System.Windows.Forms.Button BtnIndex24;
        private System.Windows.Forms.Button BtnIndex23;
        private System.Windows.Forms.Button BtnIndex22;
        private System.Windows.Forms.Button BtnIndex21;
        private System.Windows.Forms.Button BtnIndex20;
        private System.Windows.Forms.Button BtnIndex19;
        private System.Windows.Forms.Button BtnIndex18;
        private System.Windows.Forms.Button BtnIndex27;
        private System.Windows.Forms.Label LabNotice;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.Button BtnIndex32;
        private System.Windows.Forms.Button BtnIndex31;
        private System.Windows.Forms.Button BtnIndex30;
        private System.Windows.Forms.Button BtnIndex29;
        private System.Windows.Forms.Button BtnIndex28;
    }
}
