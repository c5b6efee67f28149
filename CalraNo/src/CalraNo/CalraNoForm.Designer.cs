using System.ComponentModel;
using System.Windows.Forms;

namespace CalraNo
{
    partial class CalraNoForm
    {
        private IContainer components = null;
        private Panel PnlGridContainer;
        private DataGridView DgvParallelMonitoring;
        private Button BtnClear;
        private Button BtnOpenSaveFolder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.White;
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            
            this.DgvParallelMonitoring = new System.Windows.Forms.DataGridView();
            this.BtnClear = new System.Windows.Forms.Button();
            this.BtnOpenSaveFolder = new System.Windows.Forms.Button();

            ((System.ComponentModel.ISupportInitialize)(this.DgvParallelMonitoring)).BeginInit();
            this.SuspendLayout();
            
            // 表格控件
            this.DgvParallelMonitoring.AllowUserToAddRows = false;
this.DgvParallelMonitoring.AllowUserToDeleteRows = false;
this.DgvParallelMonitoring.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
| System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
this.DgvParallelMonitoring.BorderStyle = System.Windows.Forms.BorderStyle.None;
this.DgvParallelMonitoring.Location = new System.Drawing.Point(1, 0);
this.DgvParallelMonitoring.Size = new System.Drawing.Size(1284, 549);
this.DgvParallelMonitoring.Name = "DgvParallelMonitoring";
this.DgvParallelMonitoring.RowHeadersVisible = false;
this.DgvParallelMonitoring.RowTemplate.Height = 25;
this.DgvParallelMonitoring.TabIndex = 0;
this.DgvParallelMonitoring.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvParallelMonitoring_CellContentClick);
this.DgvParallelMonitoring.BackgroundColor = System.Drawing.Color.White;
this.DgvParallelMonitoring.GridColor = System.Drawing.ColorTranslator.FromHtml("#BBBBBB");
this.DgvParallelMonitoring.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
this.DgvParallelMonitoring.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F0F0F0");
this.DgvParallelMonitoring.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
this.DgvParallelMonitoring.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("宋体", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.DgvParallelMonitoring.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
this.DgvParallelMonitoring.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
this.DgvParallelMonitoring.ColumnHeadersHeight = 30;
this.DgvParallelMonitoring.DefaultCellStyle.BackColor = System.Drawing.Color.White;
this.DgvParallelMonitoring.DefaultCellStyle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");
this.DgvParallelMonitoring.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
this.DgvParallelMonitoring.DefaultCellStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.DgvParallelMonitoring.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.ColorTranslator.FromHtml("#F7F7F7");
this.DgvParallelMonitoring.DefaultCellStyle.SelectionBackColor = System.Drawing.ColorTranslator.FromHtml("#E1F5FE");
this.DgvParallelMonitoring.DefaultCellStyle.SelectionForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");

            // 清空按键
            this.BtnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
this.BtnClear.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.BtnClear.Location = new System.Drawing.Point(520, 569);
this.BtnClear.Name = "BtnClear";
this.BtnClear.Size = new System.Drawing.Size(75, 30);
this.BtnClear.TabIndex = 1;
this.BtnClear.Text = "清空";
this.BtnClear.Tag = "button_monitor_multipacks_clear";
this.BtnClear.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
this.BtnClear.UseVisualStyleBackColor = true;
this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);

            // 打开保存目录
            this.BtnOpenSaveFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
this.BtnOpenSaveFolder.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.BtnOpenSaveFolder.Location = new System.Drawing.Point(630, 569);
this.BtnOpenSaveFolder.Name = "BtnOpenSaveFolder";
this.BtnOpenSaveFolder.Size = new System.Drawing.Size(156, 30);
this.BtnOpenSaveFolder.TabIndex = 2;
this.BtnOpenSaveFolder.Tag = "button_monitor_multipacks_save_open";
this.BtnOpenSaveFolder.Text = "打开保存目录";
this.BtnOpenSaveFolder.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
this.BtnOpenSaveFolder.UseVisualStyleBackColor = true;
this.BtnOpenSaveFolder.Click += new System.EventHandler(this.BtnOpenSaveFolder_Click);

            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(1309, 608);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
this.Name = "CalraNoForm";
this.Text = "Form1";
this.Load += new System.EventHandler(this.CalraNoForm_Load);


            // 添加 Panel 控件
            this.PnlGridContainer = new System.Windows.Forms.Panel();
this.PnlGridContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
| System.Windows.Forms.AnchorStyles.Left)
| System.Windows.Forms.AnchorStyles.Right));
this.PnlGridContainer.Location = new System.Drawing.Point(12, 12);
this.PnlGridContainer.Name = "PnlGridContainer";
this.PnlGridContainer.Size = new System.Drawing.Size(1286, 550);
this.PnlGridContainer.BackColor = System.Drawing.ColorTranslator.FromHtml("#CCCCCC");
this.PnlGridContainer.Controls.Add(this.DgvParallelMonitoring);

            this.Controls.Add(this.BtnOpenSaveFolder);
this.Controls.Add(this.BtnClear);
this.Controls.Add(this.PnlGridContainer);
            ((System.ComponentModel.ISupportInitialize)(this.DgvParallelMonitoring)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
