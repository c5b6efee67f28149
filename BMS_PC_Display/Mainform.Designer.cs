namespace BMS_PC_Display
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip mTopToolStrip;
        private System.Windows.Forms.ToolStripButton mTsbSPSetting;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.TabControl mTabControl;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton mTsbPluginsControl;
        private System.Windows.Forms.ToolStripButton mTsbLanguage;
        private System.Windows.Forms.ToolStripButton mTsbUpdate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.mTopToolStrip = new System.Windows.Forms.ToolStrip();
            this.mTsbSPSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.mTsbPluginsControl = new System.Windows.Forms.ToolStripButton();
            this.mTsbLanguage = new System.Windows.Forms.ToolStripButton();
            this.mTsbUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.mTabControl = new System.Windows.Forms.TabControl();
            this.panel1.SuspendLayout();
            this.mTopToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.mTopToolStrip);
            this.panel1.Name = "panel1";
            // 
            // mTopToolStrip
            // 
            resources.ApplyResources(this.mTopToolStrip, "mTopToolStrip");
            this.mTopToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mTsbSPSetting,
            this.toolStripButton1,
            this.toolStripButton3,
            this.mTsbPluginsControl,
            this.mTsbLanguage,
            this.mTsbUpdate,
            this.toolStripButton2});
            this.mTopToolStrip.Name = "mTopToolStrip";
            // 
            // mTsbSPSetting
            // 
            resources.ApplyResources(this.mTsbSPSetting, "mTsbSPSetting");
            this.mTsbSPSetting.Name = "mTsbSPSetting";
            this.mTsbSPSetting.Click += new System.EventHandler(this.mTsbSPSetting_Click);
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton3
            // 
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // mTsbPluginsControl
            // 
            resources.ApplyResources(this.mTsbPluginsControl, "mTsbPluginsControl");
            this.mTsbPluginsControl.Name = "mTsbPluginsControl";
            this.mTsbPluginsControl.Click += new System.EventHandler(this.mTsbPluginsControl_Click);
            // 
            // mTsbLanguage
            // 
            this.mTsbLanguage.Name = "mTsbLanguage";
            resources.ApplyResources(this.mTsbLanguage, "mTsbLanguage");
            this.mTsbLanguage.Click += new System.EventHandler(this.mTsbLanguage_Click);
            // 
            // mTsbUpdate
            // 
            this.mTsbUpdate.Name = "mTsbUpdate";
            resources.ApplyResources(this.mTsbUpdate, "mTsbUpdate");
            this.mTsbUpdate.Click += new System.EventHandler(this.mTsbUpdate_Click);
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // mTabControl
            // 
            resources.ApplyResources(this.mTabControl, "mTabControl");
            this.mTabControl.Name = "mTabControl";
            this.mTabControl.SelectedIndex = 0;
            this.mTabControl.SelectedIndexChanged += new System.EventHandler(this.mTabControl_SelectedIndexChanged);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mTabControl);
            this.Controls.Add(this.panel1);
            this.Name = "MainForm";
            this.Tag = "host_form_name";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.mTopToolStrip.ResumeLayout(false);
            this.mTopToolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
