using System;
using System.Drawing;
using BMS_PC_Display.Widgets;
using FenvoNo.Widgets;
namespace FenvoNo
{
    partial class FenvoNoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView DgvRuntimeHistory;
        private System.Windows.Forms.DataGridView DgvWarnHistory;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button BtnRead;
        private System.Windows.Forms.Button BtnContinue;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.TextBox TbRTC;
        private System.Windows.Forms.Button BtnSetSystemRTC;
        private System.Windows.Forms.Button BtnReadRTC;
        private System.Windows.Forms.TextBox TbRuntimeCurPage;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TbRuntimeTotalPage;
        private System.Windows.Forms.Button BtnRuntimePrePage;
        private System.Windows.Forms.Button BtnRuntimeNextPage;
        private System.Windows.Forms.TextBox TbRuntimePageJump;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button BtnRuntimePageJump;
        private FenvoNo.Widgets.ProgressBarEx PbExRuntimeHistory;
        private FenvoNo.Widgets.ProgressBarEx PbExWarnHistory;
        private System.Windows.Forms.Button BtnWarnPageJump;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TbWarnPageJump;
        private System.Windows.Forms.Button BtnWarnNextPage;
        private System.Windows.Forms.Button BtnWarnPrePage;
        private System.Windows.Forms.TextBox TbWarnTotalPage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TbWarnCurPage;
        private System.Windows.Forms.Button BtnClearHistory;
        private System.Windows.Forms.TextBox TbPassword;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.BtnRuntimePageJump = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TbRuntimePageJump = new System.Windows.Forms.TextBox();
            this.BtnRuntimeNextPage = new System.Windows.Forms.Button();
            this.BtnRuntimePrePage = new System.Windows.Forms.Button();
            this.TbRuntimeTotalPage = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TbRuntimeCurPage = new System.Windows.Forms.TextBox();
            this.DgvRuntimeHistory = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.BtnWarnPageJump = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.TbWarnPageJump = new System.Windows.Forms.TextBox();
            this.BtnWarnNextPage = new System.Windows.Forms.Button();
            this.BtnWarnPrePage = new System.Windows.Forms.Button();
            this.TbWarnTotalPage = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TbWarnCurPage = new System.Windows.Forms.TextBox();
            this.DgvWarnHistory = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TbPassword = new System.Windows.Forms.TextBox();
            this.BtnClearHistory = new System.Windows.Forms.Button();
            this.PbExWarnHistory = new FenvoNo.Widgets.ProgressBarEx();
            this.PbExRuntimeHistory = new FenvoNo.Widgets.ProgressBarEx();
            this.BtnSetSystemRTC = new System.Windows.Forms.Button();
            this.BtnReadRTC = new System.Windows.Forms.Button();
            this.TbRTC = new System.Windows.Forms.TextBox();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnContinue = new System.Windows.Forms.Button();
            this.BtnRead = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvRuntimeHistory)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvWarnHistory)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.tabControl1.Size = new System.Drawing.Size(1250, 548);
            this.tabControl1.TabIndex = 0;
            //
            // tabPage1
            //
            this.tabPage1.Controls.Add(this.BtnRuntimePageJump);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.TbRuntimePageJump);
            this.tabPage1.Controls.Add(this.BtnRuntimeNextPage);
            this.tabPage1.Controls.Add(this.BtnRuntimePrePage);
            this.tabPage1.Controls.Add(this.TbRuntimeTotalPage);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.TbRuntimeCurPage);
            this.tabPage1.Controls.Add(this.DgvRuntimeHistory);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1242, 522);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Tag = "running_data";
            this.tabPage1.Text = "运行数据";
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            // BtnRuntimePageJump
            //
            this.BtnRuntimePageJump.Location = new System.Drawing.Point(1176, 493);
            this.BtnRuntimePageJump.Size = new System.Drawing.Size(61, 25);
            this.BtnRuntimePageJump.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnRuntimePageJump.Text = "跳转";
            this.BtnRuntimePageJump.Tag = "jump";
            this.BtnRuntimePageJump.Click += BtnRuntimePageJump_Click;
            this.BtnRuntimePageJump.UseVisualStyleBackColor = true;
            this.BtnRuntimePageJump.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label5.Location = new System.Drawing.Point(1143, 498);
            this.label5.Tag = "page";
            this.label5.Text = "页";
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label4.Location = new System.Drawing.Point(891, 498);
            this.label4.Tag = "page";
            this.label4.Text = "页";
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbRuntimePageJump
            //
            this.TbRuntimePageJump.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbRuntimePageJump.Location = new System.Drawing.Point(1098, 493);
            this.TbRuntimePageJump.Name = "TbRuntimePageJump";
            this.TbRuntimePageJump.Size = new System.Drawing.Size(42, 25);
            this.TbRuntimePageJump.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbRuntimePageJump.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // BtnRuntimeNextPage
            //
            this.BtnRuntimeNextPage.Location = new System.Drawing.Point(1012, 493);
            this.BtnRuntimeNextPage.Size = new System.Drawing.Size(75, 25);
            this.BtnRuntimeNextPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnRuntimeNextPage.Tag = "next_page";
            this.BtnRuntimeNextPage.Text = "下一页";
            this.BtnRuntimeNextPage.UseVisualStyleBackColor = true;
            this.BtnRuntimeNextPage.Click += BtnRuntimeNextPage_Click;
            this.BtnRuntimeNextPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // BtnRuntimePrePage
            //
            this.BtnRuntimePrePage.Location = new System.Drawing.Point(931, 493);
            this.BtnRuntimePrePage.Size = new System.Drawing.Size(75, 25);
            this.BtnRuntimePrePage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnRuntimePrePage.Tag = "pre_page";
            this.BtnRuntimePrePage.Text = "上一页";
            this.BtnRuntimePrePage.UseVisualStyleBackColor = true;
            this.BtnRuntimePrePage.Click += BtnRuntimePrePage_Click;
            this.BtnRuntimePrePage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbRuntimeTotalPage
            //
            this.TbRuntimeTotalPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbRuntimeTotalPage.Location = new System.Drawing.Point(842, 493);
            this.TbRuntimeTotalPage.Name = "TbRuntimeTotalPage";
            this.TbRuntimeTotalPage.ReadOnly = true;
            this.TbRuntimeTotalPage.Size = new System.Drawing.Size(42, 25);
            this.TbRuntimeTotalPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbRuntimeTotalPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label3.Location = new System.Drawing.Point(822, 498);
            this.label3.Text = "/";
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbRuntimeCurPage
            //
            this.TbRuntimeCurPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbRuntimeCurPage.Location = new System.Drawing.Point(776, 493);
            this.TbRuntimeCurPage.Name = "TbRuntimeCurPage";
            this.TbRuntimeCurPage.ReadOnly = true;
            this.TbRuntimeCurPage.Size = new System.Drawing.Size(42, 25);
            this.TbRuntimeCurPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbRuntimeCurPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // DgvRuntimeHistory
            //
            this.DgvRuntimeHistory.AllowUserToAddRows = false;
            this.DgvRuntimeHistory.AllowUserToDeleteRows = false;
            this.DgvRuntimeHistory.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.DgvRuntimeHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DgvRuntimeHistory.Location = new System.Drawing.Point(1, 1);
            this.DgvRuntimeHistory.Size = new System.Drawing.Size(1242, 488);
            this.DgvRuntimeHistory.Name = "DgvRuntimeHistory";
            this.DgvRuntimeHistory.RowHeadersVisible = false;
            this.DgvRuntimeHistory.RowTemplate.Height = 25;
            this.DgvRuntimeHistory.TabIndex = 0;
            this.DgvRuntimeHistory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvRuntimeHistory_CellContentClick);
            this.DgvRuntimeHistory.BackgroundColor = System.Drawing.Color.White;
            this.DgvRuntimeHistory.GridColor = System.Drawing.ColorTranslator.FromHtml("#BBBBBB");
            this.DgvRuntimeHistory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.DgvRuntimeHistory.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F0F0F0");
            this.DgvRuntimeHistory.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            this.DgvRuntimeHistory.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("宋体", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.DgvRuntimeHistory.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvRuntimeHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DgvRuntimeHistory.ColumnHeadersHeight = 30;
            this.DgvRuntimeHistory.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.DgvRuntimeHistory.DefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            this.DgvRuntimeHistory.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DgvRuntimeHistory.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.DgvRuntimeHistory.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F7F7F7");
            this.DgvRuntimeHistory.DefaultCellStyle.SelectionBackColor = System.Drawing.ColorTranslator.FromHtml("#E1F5FE");
            this.DgvRuntimeHistory.DefaultCellStyle.SelectionForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            //
            // tabPage2
            //
            this.tabPage2.Controls.Add(this.BtnWarnPageJump);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.TbWarnPageJump);
            this.tabPage2.Controls.Add(this.BtnWarnNextPage);
            this.tabPage2.Controls.Add(this.BtnWarnPrePage);
            this.tabPage2.Controls.Add(this.TbWarnTotalPage);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.TbWarnCurPage);
            this.tabPage2.Controls.Add(this.DgvWarnHistory);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1242, 522);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Tag = "warnning_data";
            this.tabPage2.Text = "告警数据";
            this.tabPage2.UseVisualStyleBackColor = true;
            //
            // BtnWarnPageJump
            //
            this.BtnWarnPageJump.Location = new System.Drawing.Point(1176, 493);
            this.BtnWarnPageJump.Size = new System.Drawing.Size(61, 25);
            this.BtnWarnPageJump.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnWarnPageJump.Tag = "jump";
            this.BtnWarnPageJump.Text = "跳转";
            this.BtnWarnPageJump.UseVisualStyleBackColor = true;
            this.BtnWarnPageJump.Click += new System.EventHandler(this.BtnWarnPageJump_Click);
            this.BtnWarnPageJump.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label6.Location = new System.Drawing.Point(1143, 498);
            this.label6.Tag = "page";
            this.label6.Text = "页";
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label7.Location = new System.Drawing.Point(891, 498);
            this.label7.Tag = "page";
            this.label7.Text = "页";
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbWarnPageJump
            //
            this.TbWarnPageJump.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbWarnPageJump.Location = new System.Drawing.Point(1098, 493);
            this.TbWarnPageJump.Name = "TbWarnPageJump";
            this.TbWarnPageJump.Size = new System.Drawing.Size(42, 25);
            this.TbWarnPageJump.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbWarnPageJump.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // BtnWarnNextPage
            //
            this.BtnWarnNextPage.Location = new System.Drawing.Point(1012, 493);
            this.BtnWarnNextPage.Size = new System.Drawing.Size(75, 25);
            this.BtnWarnNextPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnWarnNextPage.Tag = "next_page";
            this.BtnWarnNextPage.Text = "下一页";
            this.BtnWarnNextPage.UseVisualStyleBackColor = true;
            this.BtnWarnNextPage.Click += new System.EventHandler(this.BtnWarnNextPage_Click);
            this.BtnWarnNextPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // BtnWarnPrePage
            //
            this.BtnWarnPrePage.Location = new System.Drawing.Point(931, 493);
            this.BtnWarnPrePage.Size = new System.Drawing.Size(75, 25);
            this.BtnWarnPrePage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnWarnPrePage.Tag = "pre_page";
            this.BtnWarnPrePage.Text = "上一页";
            this.BtnWarnPrePage.UseVisualStyleBackColor = true;
            this.BtnWarnPrePage.Click += new System.EventHandler(this.BtnWarnPrePage_Click);
            this.BtnWarnPrePage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbWarnTotalPage
            //
            this.TbWarnTotalPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbWarnTotalPage.Location = new System.Drawing.Point(842, 493);
            this.TbWarnTotalPage.Name = "TbWarnTotalPage";
            this.TbWarnTotalPage.ReadOnly = true;
            this.TbWarnTotalPage.Size = new System.Drawing.Size(42, 25);
            this.TbWarnTotalPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbWarnTotalPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label8.Location = new System.Drawing.Point(822, 498);
            this.label8.Text = "/";
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // TbWarnCurPage
            //
            this.TbWarnCurPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbWarnCurPage.Location = new System.Drawing.Point(776, 493);
            this.TbWarnCurPage.Name = "TbWarnCurPage";
            this.TbWarnCurPage.ReadOnly = true;
            this.TbWarnCurPage.Size = new System.Drawing.Size(42, 25);
            this.TbWarnCurPage.TabIndex = 10;
            this.TbWarnCurPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TbWarnCurPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            //
            // DgvWarnHistory
            //
            this.DgvWarnHistory.AllowUserToAddRows = false;
            this.DgvWarnHistory.AllowUserToDeleteRows = false;
            this.DgvWarnHistory.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.DgvWarnHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DgvWarnHistory.Location = new System.Drawing.Point(1, 1);
            this.DgvWarnHistory.Size = new System.Drawing.Size(1242, 488);
            this.DgvWarnHistory.Name = "DgvWarnHistory";
            this.DgvWarnHistory.RowHeadersVisible = false;
            this.DgvWarnHistory.RowTemplate.Height = 25;
            this.DgvWarnHistory.TabIndex = 0;
            this.DgvWarnHistory.BackgroundColor = System.Drawing.Color.White;
            this.DgvWarnHistory.GridColor = System.Drawing.ColorTranslator.FromHtml("#BBBBBB");
            this.DgvWarnHistory.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.DgvWarnHistory.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F0F0F0");
            this.DgvWarnHistory.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            this.DgvWarnHistory.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("宋体", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.DgvWarnHistory.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvWarnHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DgvWarnHistory.ColumnHeadersHeight = 30;
            this.DgvWarnHistory.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            this.DgvWarnHistory.DefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            this.DgvWarnHistory.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.DgvWarnHistory.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.DgvWarnHistory.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F7F7F7");
            this.DgvWarnHistory.DefaultCellStyle.SelectionBackColor = System.Drawing.ColorTranslator.FromHtml("#E1F5FE");
            this.DgvWarnHistory.DefaultCellStyle.SelectionForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.TbPassword);
            this.groupBox1.Controls.Add(this.BtnClearHistory);
            this.groupBox1.Controls.Add(this.PbExWarnHistory);
            this.groupBox1.Controls.Add(this.PbExRuntimeHistory);
            this.groupBox1.Controls.Add(this.BtnSetSystemRTC);
            this.groupBox1.Controls.Add(this.BtnReadRTC);
            this.groupBox1.Controls.Add(this.TbRTC);
            this.groupBox1.Controls.Add(this.BtnSave);
            this.groupBox1.Controls.Add(this.BtnContinue);
            this.groupBox1.Controls.Add(this.BtnRead);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Location = new System.Drawing.Point(8, 556);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1254, 72);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            //
            // TbPassword
            //
            this.TbPassword.Location = new System.Drawing.Point(1170, 26);
            this.TbPassword.Name = "TbPassword";
            this.TbPassword.Size = new System.Drawing.Size(55, 30);
            this.TbPassword.TabIndex = 13;
            this.TbPassword.UseSystemPasswordChar = true;
            this.TbPassword.TextChanged += new System.EventHandler(this.TbPassword_TextChanged);
            //
            // BtnClearHistory
            //
            this.BtnClearHistory.Location = new System.Drawing.Point(630, 23);
            this.BtnClearHistory.Size = new System.Drawing.Size(90, 30);
            this.BtnClearHistory.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnClearHistory.Name = "BtnClearHistory";
            this.BtnClearHistory.TabIndex = 12;
            this.BtnClearHistory.Tag = "button_history_clear";
            this.BtnClearHistory.Text = "清除记录";
            this.BtnClearHistory.UseVisualStyleBackColor = true;
            this.BtnClearHistory.Visible = false;
            this.BtnClearHistory.Click += new System.EventHandler(this.BtnClearHistory_Click);
            //
            // PbExRuntimeHistory
            //
            this.PbExRuntimeHistory.Location = new System.Drawing.Point(10, 40);
            this.PbExRuntimeHistory.Size = new System.Drawing.Size(120, 25);
            this.PbExRuntimeHistory.TabIndex = 10;
            //
            // PbExWarnHistory
            //
            this.PbExWarnHistory.Location = new System.Drawing.Point(140, 40);
            this.PbExWarnHistory.Size = new System.Drawing.Size(120, 25);
            this.PbExWarnHistory.TabIndex = 11;
            //
            // BtnSetSystemRTC
            //
            this.BtnSetSystemRTC.Location = new System.Drawing.Point(1030, 23);
            this.BtnSetSystemRTC.Size = new System.Drawing.Size(120, 30);
            this.BtnSetSystemRTC.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnSetSystemRTC.Name = "BtnSetSystemRTC";
            this.BtnSetSystemRTC.TabIndex = 9;
            this.BtnSetSystemRTC.Tag = "button_rtc_system";
            this.BtnSetSystemRTC.Text = "RTC=系统时间";
            this.BtnSetSystemRTC.UseVisualStyleBackColor = true;
            this.BtnSetSystemRTC.Click += new System.EventHandler(this.BtnSetSystemRTC_Click);
            //
            // BtnReadRTC
            //
            this.BtnReadRTC.Location = new System.Drawing.Point(930, 23);
            this.BtnReadRTC.Size = new System.Drawing.Size(90, 30);
            this.BtnReadRTC.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnReadRTC.Name = "BtnReadRTC";
            this.BtnReadRTC.TabIndex = 8;
            this.BtnReadRTC.Tag = "button_rtc_read";
            this.BtnReadRTC.Text = "读RTC";
            this.BtnReadRTC.UseVisualStyleBackColor = true;
            this.BtnReadRTC.Click += new System.EventHandler(this.BtnReadRTC_Click);
            //
            // TbRTC
            //
            this.TbRTC.Location = new System.Drawing.Point(750, 26);
            this.TbRTC.Size = new System.Drawing.Size(170, 30);
            this.TbRTC.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TbRTC.Name = "TbRTC";
            this.TbRTC.ReadOnly = true;
            this.TbRTC.TabIndex = 7;
            this.TbRTC.Text = "-- : -- : --";
            this.TbRTC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            //
            // BtnSave
            //
            this.BtnSave.Location = new System.Drawing.Point(530, 23);
            this.BtnSave.Size = new System.Drawing.Size(90, 30);
            this.BtnSave.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.TabIndex = 6;
            this.BtnSave.Tag = "button_history_save";
            this.BtnSave.Text = "保存";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            //
            // BtnContinue
            //
            this.BtnContinue.Location = new System.Drawing.Point(430, 23);
            this.BtnContinue.Size = new System.Drawing.Size(90, 30);
            this.BtnContinue.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnContinue.Name = "BtnContinue";
            this.BtnContinue.TabIndex = 5;
            this.BtnContinue.Tag = "button_history_continue";
            this.BtnContinue.Text = "继续";
            this.BtnContinue.UseVisualStyleBackColor = true;
            this.BtnContinue.Click += new System.EventHandler(this.BtnContinue_Click);
            //
            // BtnRead
            //
            this.BtnRead.Location = new System.Drawing.Point(330, 23);
            this.BtnRead.Size = new System.Drawing.Size(90, 30);
            this.BtnRead.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 134);
            this.BtnRead.Name = "BtnRead";
            this.BtnRead.TabIndex = 4;
            this.BtnRead.Tag = "button_history_read";
            this.BtnRead.Text = "读取";
            this.BtnRead.UseVisualStyleBackColor = true;
            this.BtnRead.Click += new System.EventHandler(this.BtnRead_Click);
            //
            // label1
            //
            this.label1.AutoSize = false;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Tag = "label_running_history";
            this.label1.Text = "运行数据进度";
            //
            // label2
            //
            this.label2.AutoSize = false;
            this.label2.Location = new System.Drawing.Point(140, 15);
            this.label2.Size = new System.Drawing.Size(120, 16);
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label2.Tag = "label_warnning_history";
            this.label2.Text = "告警数据进度";
            //
            // FenvoNoForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1268, 628);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FenvoNoForm";
            this.Text = "Form1";
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.BackColor = System.Drawing.Color.White;
            this.Load += new System.EventHandler(this.FenvoNoForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvRuntimeHistory)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvWarnHistory)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
