namespace BMS_PC_Display.View
{
    partial class PluginSettingDisplayForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginSettingDisplayForm));
            this.mDgv_Plugins = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.mBtn_Plugin_OK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mDgv_Plugins)).BeginInit();
            this.SuspendLayout();
            this.mDgv_Plugins.AllowUserToAddRows = false;
            this.mDgv_Plugins.AllowUserToDeleteRows = false;
            this.mDgv_Plugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDgv_Plugins.Location = new System.Drawing.Point(2, 46);
            this.mDgv_Plugins.Name = "mDgv_Plugins";
            this.mDgv_Plugins.RowTemplate.Height = 23;
            this.mDgv_Plugins.Size = new System.Drawing.Size(794, 343);
            this.mDgv_Plugins.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(287, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "注意：如果需要某个插件功能,请勾选,否则,取消勾选";
            // 
            // mBtn_Plugin_OK
            // 
            this.mBtn_Plugin_OK.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mBtn_Plugin_OK.Location = new System.Drawing.Point(329, 410);
            this.mBtn_Plugin_OK.Name = "mBtn_Plugin_OK";
            this.mBtn_Plugin_OK.Size = new System.Drawing.Size(75, 28);
            this.mBtn_Plugin_OK.TabIndex = 2;
            this.mBtn_Plugin_OK.Text = "确定";
            this.mBtn_Plugin_OK.UseVisualStyleBackColor = true;
            this.mBtn_Plugin_OK.Click += new System.EventHandler(this.mBtn_Plugin_OK_Click);
            // 
            // PluginSettingDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.mBtn_Plugin_OK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mDgv_Plugins);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PluginSettingDisplay";
            this.Text = "插件显示控制";
            this.Load += new System.EventHandler(this.PluginSettingDisplay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.mDgv_Plugins)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView mDgv_Plugins;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button mBtn_Plugin_OK;
    }
}
