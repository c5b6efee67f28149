/*
 * Runs a firmware-upgrade panel and a password-gated file-tool panel on one borderless form. For
 * an upgrade, a file path is set by dialog or drag-drop, the download click opens the serial port
 * through the plugin controller and starts the transfer and a one-second cost timer, and progress,
 * results and version read-back come back through the public Update and Show methods, each of
 * which queues its UI work with runOnUiThread. At load a password box covers the upgrade panel,
 * and one of two constants reveals the tool panel as well. The tool panel checks the boot,
 * application, attached and output paths against the ticked options, passes them to a
 * BinFileOperator and opens Explorer on the file it returns. Every user-facing text is looked up
 * in _Translation, which ChangeLanguage loads and then applies to each control whose Tag matches a
 * key.
 */
using BMS_PC_Display.Core;
using BMS_PC_Display.Widgets;
using CommonTools;
using CommonTools.Utils;
using EvraRen.Controller;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;

namespace EvraRen {
    public partial class EvraRenForm : Form, IProductTypeForm 
    {
        private const string TAG = "EvraRenForm";
        /// <summary>
        /// Both constants are compared with the password box on every keystroke; this one only
        /// removes the cover, and ROOT_PASSWORD also shows the tool panel.
        /// </summary>
        private const string UPGRADE_PASSWORD = "upgrade";
        private const string ROOT_PASSWORD = "5678";
        /// <summary>
        /// Folder and file are joined to the current working directory in ChangeLanguage.
        /// </summary>
        private const string LANG_FOLDER= "resources";
        private const string LANG_FILE = "lang-downloadfirmware.csv";

        /// <summary>
        /// Assigned only through setController, which must receive a PluginController before the
        /// download or read-version buttons are clicked.
        /// </summary>
        private PluginController _pluginController;
        /// <summary>
        /// Created on the first Run click and then reused; every path property is overwritten on
        /// each run, so nothing from an earlier run is kept.
        /// </summary>
        private BinFileOperator _BinFileOperator;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// updates the label through runOnUiThread.
        /// </summary>
        private System.Timers.Timer _testCostTimer = new System.Timers.Timer();
        private DateTime _updateCostTimeStart;
        /// <summary>
        /// Key-to-text map that stays null until ChangeLanguage loads it; most handlers index it
        /// directly, so keys such as "ok" and "notice" must be present.
        /// </summary>
        public Dictionary<string, string> _Translation;

        public EvraRenForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An argument of any other type is ignored and the previous controller stays in place.
        /// </summary>
        public void setController(IPlugin controller)
        {
            if (controller is PluginController)
            {
                this._pluginController = (PluginController)controller;
            }
            
        }

        public void setDifferentProductDisplay(string productType)
        {
        }

        // 窗体被加载时
        private void EvraRen_Load(object sender, EventArgs e)
        {
            this.BtnDownload.Enabled = true;
            this.BtnFileSelector.Enabled = true;
            this.BtnReadSwVersion.Enabled = true;
            // 计时
            this._testCostTimer.Interval = 1000;
            // The handler is attached once here, so it runs only between the Start in
            // BtnDownload_Click and the Stop in UpdateDownloadResult.
            this._testCostTimer.Elapsed += TestCostTimer_Elapsed;

            // Puts the password box at the upgrade panel's position so it covers that panel until
            // a password is typed, while the tool panel stays hidden.
            Point loc = mGb_Update.Location;
            mGb_Password.Location = new Point(loc.X, loc.Y);
            mGb_Password.Visible = true;
            Gb_Tool.Visible = false;

            // 烧录File文本框
            this.TbDownloadFilePath.AllowDrop = true;
            // The download box has its own drag handlers; a drop goes through
            // UpdateDownloadFilePath, which also re-enables the download button.
            this.TbDownloadFilePath.DragEnter += this.TbDownloadFilePath_DragEnter;
            this.TbDownloadFilePath.DragDrop += this.TbDownloadFilePath_DragDrop;
            this.TbDownloadFilePath.TextChanged += TbSelectionStart_TextChanged;
            this.TbDownloadFilePath.ScrollToCaret();

            // 输入Boot文件路径
            Tb_Boot_File_Path.AllowDrop = true;
            // The boot, application and output boxes share one DragEnter and one DragDrop handler
            // that replace the text with the dropped path; the attached-file box instead appends.
            Tb_Boot_File_Path.DragEnter += TbFile_DragEnter;
            Tb_Boot_File_Path.DragDrop += TbEncryptSource_DragDrop;
            Tb_Boot_File_Path.TextChanged += TbSelectionStart_TextChanged;
            Tb_Boot_File_Path.ScrollToCaret();

            // 输入应用程序路径
            Tb_Application_File_Path.AllowDrop = true;
            Tb_Application_File_Path.DragEnter += TbFile_DragEnter;
            Tb_Application_File_Path.DragDrop += TbEncryptSource_DragDrop;
            Tb_Application_File_Path.TextChanged += TbSelectionStart_TextChanged;
            Tb_Application_File_Path.ScrollToCaret();

            // 附属文件
            Tb_Other_File.AllowDrop = true;
            Tb_Other_File.DragEnter += TbFile_DragEnter;
            Tb_Other_File.DragDrop += TbEncryptSource_WithOtherFile_DragDrop;
            Tb_Other_File.TextChanged += TbSelectionStart_TextChanged;
            Tb_Other_File.ScrollToCaret();

            // 输出文件路径
            Tb_Output_File_Path.AllowDrop = true;
            Tb_Output_File_Path.DragEnter += TbFile_DragEnter;
            Tb_Output_File_Path.DragDrop += TbEncryptSource_DragDrop;
            Tb_Output_File_Path.TextChanged += TbSelectionStart_TextChanged;
            Tb_Output_File_Path.ScrollToCaret();
        }

        /// <summary>
        /// Places the caret after the last character after every change, so a long path shown in a
        /// read-only box ends up showing its end.
        /// </summary>
        private void TbSelectionStart_TextChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;

            tb.SelectionStart = tb.Text.Length;
        }

        // 多文件
        private void TbEncryptSource_WithOtherFile_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first of several dropped files is used. The cast relies on FileDrop data,
            // which TbFile_DragEnter is the only place to allow.
            string firstFilePath = ((System.Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString(); //获取值
            ConcatOtherFile((System.Windows.Forms.TextBox)sender, firstFilePath);
        }

        //参数源路径
        private void TbEncryptSource_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped path replaces whatever the box held before.
            string firstFilePath = ((System.Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString(); //获取值
            ((System.Windows.Forms.TextBox)sender).Text = firstFilePath;
        }

        /// <summary>
        /// Only file lists get a drop effect; other data gets None, so DragDrop does not fire for
        /// it.
        /// </summary>
        private void TbFile_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        // 烧录
        void TbDownloadFilePath_DragDrop(object sender, DragEventArgs e)
        {
            string firstFilePath = ((System.Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString(); //获取值
            UpdateDownloadFilePath(firstFilePath);
        }
        void TbDownloadFilePath_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        // 时间测试
        void TestCostTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Seconds elapsed since the download started, truncated by the int cast, so 4.9 s
            // shows "4".
            double diff = (DateTime.Now - _updateCostTimeStart).TotalSeconds; 
            runOnUiThread(() =>
            {
                this.LabelCostTime.Text = ((int)diff).ToString();
            });
        }
        // 读取版本号
        void BtnReadSwVersion_Click(object sender, EventArgs e)
        {
            // Both boxes are cleared before the request so old values are not shown; the
            // controller's answer arrives through UpdateTbSwVersion.
            this.TbSwVersion.Text = "";
            this.TbHwVersion.Text = "";
            this._pluginController.ReadSwVersion();
        }
        /// <summary>
        /// Public entry point for version read-back; it can be called from any thread because the
        /// assignment is queued onto the UI thread.
        /// </summary>
        public void UpdateTbSwVersion(string swVersion, string fwVersion)
        {
            runOnUiThread(() =>
            {
                this.TbSwVersion.Text = swVersion;
                this.TbHwVersion.Text = fwVersion;
            });
        }
        /// <summary>
        /// Fills the labels with the versions reported after an upgrade and confirms success with a
        /// dialog.
        /// </summary>
        public void UpdateUpgradeSwVersion(string swVersion, string fwVersion)
        {
            runOnUiThread(() =>
            {
                this.LabSwVersion.Text = swVersion;
                this.LabFwVersion.Text = fwVersion;
                CustomMessageBox.Show(this._Translation["download_success"], this._Translation["notice"], this._Translation["ok"], MessageBoxIcon.Asterisk);
            });
        }
        /// <summary>
        /// BeginInvoke queues the action on the form's UI thread and returns without waiting;
        /// queued actions run in the order they were posted, and the window handle must already
        /// exist.
        /// </summary>
        public void runOnUiThread(Action action)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                action.Invoke();
            }));
        }

        void BtnFileSelector_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = this._Translation["download_title"];
            ofd.InitialDirectory = @"C:\";
            ofd.Filter = this._Translation["download_filter"];
            ofd.ShowHelp = true;
            // A cancelled dialog or a path that no longer exists leaves the current path
            // unchanged.
            if (ofd.ShowDialog() != DialogResult.OK) { return; }
            if (!File.Exists(ofd.FileName)) { return; }
            this.UpdateDownloadFilePath(ofd.FileName);
        }
        /// <summary>
        /// Also goes through runOnUiThread when called from a UI handler, so the text changes after
        /// the current event finishes.
        /// </summary>
        void UpdateDownloadFilePath(string data)
        {
            runOnUiThread(() =>
            {
                this.TbDownloadFilePath.Text = data;
                this.BtnDownload.Enabled = true;
            });
        }

        /// <summary>
        /// True disables the three upgrade buttons for the duration of a download;
        /// UpdateDownloadResult passes false to restore them.
        /// </summary>
        private void ChangeBtnEnabledState(bool isDownload)
        {
            BtnDownload.Enabled = !isDownload;
            BtnFileSelector.Enabled = !isDownload;
            BtnReadSwVersion.Enabled = !isDownload;
        }

        private async void BtnDownload_Click(object sender, EventArgs e)
        {
            
            Log.Debug(TAG, "开始烧录拉......");
            // The port is opened before any label is reset, so on failure the earlier results stay
            // shown and the buttons stay enabled.
            if (this._pluginController.ConnectSerialPort() == false)
            {
                Log.Error(TAG, "打开固件下载串口失败");
                CustomMessageBox.Show(this._Translation["open_port_fail"], this._Translation["notice"], this._Translation["ok"], MessageBoxIcon.Error);
                return;
            }

            ChangeBtnEnabledState(true);

            LabelDownloadResult.Text = "--";
            LabSwVersion.Text = "--";
            LabFwVersion.Text = "--";
            LabelDownloadResult.ForeColor = System.Drawing.Color.Black;
           
            // Awaiting keeps the UI responsive. True means the transfer has started: progress
            // resets and the cost timer runs until UpdateDownloadResult reports the outcome.
            if (await this._pluginController.StartDownloadFirmware( this.TbDownloadFilePath.Text) == true)
            {
                this.PbDownload.Value = 0;
                _updateCostTimeStart = DateTime.Now;
                _testCostTimer.Start();
            }
            else
            {
                // On false the user sees the verify message, the display is reset and the
                // controller receives a failed result through DownloadResult.
                CustomMessageBox.Show(this._Translation["file_verify_fail"], this._Translation["notice"], this._Translation["ok"], MessageBoxIcon.Error);
                this.PbDownload.Value = 0;
                this.LabelCostTime.Text = "--";
                _updateCostTimeStart = DateTime.Now;
                this._pluginController.DownloadResult(false);
            }
        }

        public void ShowUpgradeError(string message)
        {
            runOnUiThread(() =>
            {
                // The message is used as a translation key when the map has that key; otherwise it
                // is shown as written.
                CustomMessageBox.Show(this._Translation!=null && this._Translation.ContainsKey(message)?this._Translation[message]:message, this._Translation["notice"], this._Translation["ok"], MessageBoxIcon.Exclamation);
            });
        }

        public void UpdateDownloadResult(bool success)
        {
            // The timer is stopped on the calling thread, so no new ticks are raised once the
            // outcome is known.
            _testCostTimer.Stop();
            runOnUiThread(() =>
            {
                this.LabelDownloadResult.Text = (success == true) ? "OK":"FAIL";
                this.LabelDownloadResult.ForeColor = (success == true) ? Color.Green : Color.Red;
                if (success==true) 
                {
                    // After a success, both version labels show the waiting text until
                    // UpdateUpgradeSwVersion replaces it.
                    this.LabSwVersion.Text = this._Translation["notice_waiting"];
                    this.LabFwVersion.Text = this._Translation["notice_waiting"];
                }
                ChangeBtnEnabledState(false);
            });
        }
        public void UpdateDownloadProgress(int value, int max)
        {
            runOnUiThread(() =>
            {
                // Maximum is set before Value because ProgressBar rejects a Value above the
                // current Maximum; for example, value 150 of 200 would throw while Maximum is
                // still 100.
                this.PbDownload.Maximum = max;
                this.PbDownload.Value = value;
            });
        }
        
        public void UpdateFileSelectorEnabled(bool enabled)
        {
            runOnUiThread(() =>
            {
                this.BtnFileSelector.Enabled = enabled;
            });
        }

        public void ShowMessageBox(string msg, string caption)
        {
            runOnUiThread(()=> {
                CustomMessageBox.Show(msg, caption, this._Translation["ok"], MessageBoxIcon.Exclamation);
            });
        }

        public void ChangeLanguage(string lang)
        {
            Log.Debug(TAG, "ChangeLanguage: "+ lang);
            // The map is replaced even when the load returns null or empty, and in that case the
            // labels keep their current texts.
            this._Translation = CsvUtil.ReadLanguageFile(Path.Combine(Directory.GetCurrentDirectory(), LANG_FOLDER, LANG_FILE), lang);
            if (this._Translation == null || this._Translation.Count == 0)
            {
                Log.Warn(TAG, "当前中英文件不存在, 不进行翻译");
                return;
            }
            runOnUiThread(() =>
            {
                TraverseControls(this._Translation,this, lang);
            });
        }

        /// <summary>
        /// Walks the control tree depth-first. Only controls with a Tag that is a key in the map,
        /// such as "groupbox_bms_upgrade", get new text; the rest are left as they are.
        /// </summary>
        private void TraverseControls(Dictionary<string,string> translation,Control control,string lang)
        {
            foreach (Control ctl in control.Controls)
            {
                object tag = ctl.Tag;
                if (tag!=null)
                {
                    string tagString = tag.ToString();
                    if (translation.ContainsKey(tagString))
                    {
                        Console.WriteLine("设置说明的中英文");
                        ctl.Text = translation[tagString];
                    }
                }
                // Recursion reaches controls nested inside group boxes, for example the version
                // boxes inside groupBox2 inside mGb_Update.
                if (ctl.Controls.Count > 0)
                {
                    TraverseControls(translation,ctl, lang);
                }
            }
        }
        #region 添加自由烧录工具

        private void mTb_Password_TextChanged(object sender, EventArgs e)
        {
            // Once the cover is hidden, later keystrokes no longer change which panels are shown.
            if (!mGb_Password.Visible)
            {
                return;
            }
            // string.Equals is an exact, case-sensitive match, so the unlock happens on the
            // keystroke that completes the constant.
            if (UPGRADE_PASSWORD.Equals(mTb_Password.Text))
            {
                mGb_Password.Visible = false;
                return;
            }
            if (ROOT_PASSWORD.Equals(mTb_Password.Text))
            {
                mGb_Password.Visible = false;
                Gb_Tool.Visible = true;
            }
        }

        //选择应用文件
        private void mBtnEncryptSource_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = this._Translation["choose_file"];
            ofd.InitialDirectory = @"C:\";
            ofd.Filter = this._Translation["download_filter"];
            ofd.ShowHelp = true;
            if (ofd.ShowDialog() != DialogResult.OK) { return; }
            if (!File.Exists(ofd.FileName)) { return; }
            this.Tb_Application_File_Path.Text = ofd.FileName;
        }

        private void mBtn_Choose_Target_Folder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.Description = this._Translation["choose_folder"];
            // Browsing starts from the computer root, and a cancelled dialog keeps the previous
            // output folder.
            folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK) { return; }
            this.Tb_Output_File_Path.Text = folderBrowserDialog1.SelectedPath;
        }

        private void BtnChooseBootFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = this._Translation["choose_file"];
            ofd.InitialDirectory = @"C:\";
            ofd.Filter = this._Translation["download_filter"];
            ofd.ShowHelp = true;
            if (ofd.ShowDialog() != DialogResult.OK) { return; }
            if (!File.Exists(ofd.FileName)) { return; }
            this.Tb_Boot_File_Path.Text = ofd.FileName;
        }

        

        private void BtnRun_Click(object sender, EventArgs e)
        {

            bool isCombineBootAndApplication = CbCombineBootAndApplication.Checked;
            bool isCalcEncrypt = CbEncrypt.Checked;
            bool isCalcMD5 = CbCalcMd5.Checked;
            bool isPack = CbPack.Checked;

            // At least one option must be ticked before any path is checked.
            if (!isCombineBootAndApplication && !isCalcEncrypt && !isCalcMD5 && !isPack)
            {
                CustomMessageBox.Show(this._Translation["choose_operate"], this._Translation["notice"], this._Translation["ok"], MessageBoxIcon.Asterisk);
                return;
            }
            string bootFilePath = this.Tb_Boot_File_Path.Text;
            string applicationFilePath = this.Tb_Application_File_Path.Text;
            string otherFilePath = this.Tb_Other_File.Text;
            string targetOutputPath = this.Tb_Output_File_Path.Text;
            // With no output folder chosen, the application file's folder is used; if the
            // application path is empty too, the target stays empty.
            if (string.IsNullOrEmpty(targetOutputPath) && !string.IsNullOrEmpty(applicationFilePath)) //没有输出路径
            {
                targetOutputPath = Path.GetDirectoryName(applicationFilePath);
            }

            if (isCombineBootAndApplication) //boot与应用程序文件进行合并
            {
                // Merging needs both the boot and the application paths.
                if (string.IsNullOrEmpty(bootFilePath) || string.IsNullOrEmpty(applicationFilePath))
                {
                    MessageBox.Show("合并boot和应用程序路径为空");
                    return;
                }
            }

            if (isCalcEncrypt && string.IsNullOrEmpty(applicationFilePath)) //应用程序文件进行加密
            {
                MessageBox.Show("版本加密路径为空");
                return;
            }

            if (isCalcMD5 && string.IsNullOrEmpty(applicationFilePath)) //计算应用程序文件MD5值
            {
                MessageBox.Show("计算文件MD5值路径为空");
                return;
            }

            // Runs whatever the pack option is, so one missing attached file blocks every
            // operation.
            if (!IsValidOtherFilePath(otherFilePath))
            {
                MessageBox.Show("附属文件路径错误");
                return;
            }

            if (isPack && string.IsNullOrEmpty(applicationFilePath))
            {
                MessageBox.Show("打包路径为空");
                return;
            }

            if (_BinFileOperator == null)
            {
                _BinFileOperator = new BinFileOperator();
            }

            _BinFileOperator.SourceBootFilePath = bootFilePath;
            _BinFileOperator.SourceApplicationFilePath = applicationFilePath;
            _BinFileOperator.TargetFileFolder = targetOutputPath;
            // Splitting an empty string returns one empty element, so OtherFilePaths is never
            // null.
            _BinFileOperator.OtherFilePaths = otherFilePath.Split('|');

            // A null or empty return is treated as failure; otherwise it is the path of the
            // produced file.
            string fileOutputPath = _BinFileOperator.Start(isCombineBootAndApplication, isCalcEncrypt, isCalcMD5, isPack);

            if (string.IsNullOrEmpty(fileOutputPath))
            {
                MessageBox.Show("文件操作失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Opens Explorer with the produced file selected; the quotes keep paths with spaces
            // intact.
            System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + fileOutputPath + "\"");
        }

        /// <summary>
        /// The clear buttons empty their box, which also triggers the TextChanged caret handler.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Tb_Boot_File_Path.Text = "";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Tb_Application_File_Path.Text = "";
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Tb_Output_File_Path.Text = "";
        }

        private void button4_Click(object sender, EventArgs e)
        {
            Tb_Other_File.Text = "";
        }

        private void Btn_Choose_Other_File_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = this._Translation["choose_file"];
            ofd.InitialDirectory = @"C:\";
            ofd.Filter = this._Translation["download_filter"];
            ofd.ShowHelp = true;
            if (ofd.ShowDialog() != DialogResult.OK) { return; }
            if (!File.Exists(ofd.FileName)) { return; }

            ConcatOtherFile(this.Tb_Other_File, ofd.FileName);
        }

        /// <summary>
        /// Joins paths with '|', so "a.bin" followed by "b.bin" gives "a.bin|b.bin"; text that is
        /// only whitespace is replaced rather than appended to.
        /// </summary>
        private void ConcatOtherFile(TextBox tb, string addString)
        {
            if (string.IsNullOrEmpty(tb.Text.Trim()))
            {
                tb.Text = addString;
                return;
            }

            tb.Text = tb.Text + "|" + addString;
        }

        /// <summary>
        /// Empty input counts as valid. Otherwise every '|'-separated segment must be an existing
        /// file, so "a.bin|" fails because its trailing empty segment does not exist.
        /// </summary>
        private bool IsValidOtherFilePath(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return true;
            }

            string[] pathStr = data.Split(new char[] { '|' });

            foreach (string path in pathStr)
            {
                if (!File.Exists(path))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// These empty handlers are wired in InitializeComponent; deleting one also requires
        /// removing its event hookup there.
        /// </summary>
        private void TbSwVersion_TextChanged(object sender, EventArgs e)
        {

        }

        private void label7_Click(object sender, EventArgs e)
        {

        }

        private void LabSwVersion_Click(object sender, EventArgs e)
        {

        }

        private void LabFwVersion_Click(object sender, EventArgs e)
        {

        }
    }
}
