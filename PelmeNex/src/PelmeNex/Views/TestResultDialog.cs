/*
 * Shows one shared modal success dialog that closes itself after five seconds. CustomShow creates
 * the instance on demand and waits in ShowDialog. Becoming visible starts a one-shot timer. The
 * timer, CustomClose and the OK button all end in button1_Click, which sets DialogResult to OK and
 * hides the form. Hiding stops the timer. Closing the form disposes it and clears the shared
 * instance, so the next call builds a new one.
 */
using CommonTools;
using System;
using System.Timers;
using System.Windows.Forms;

namespace PelmeNex.Views
{
    /// <summary>
    /// 一键测试完成弹窗
    /// </summary>
    public partial class TestResultDialog : Form
    {
        /// <summary>
        /// TAG
        /// </summary>
        private const string TAG = "PelmeNex-TestResultDialog";
        /// <summary>
        /// Null until the first CustomShow and again after FormClosed; it is how CustomClose
        /// reaches the open dialog.
        /// </summary>
        private static TestResultDialog _testResultDialog;
        private const int AUTO_CLOSE_MILLISECONDS = 5000;
        private System.Timers.Timer _closedTimer;
        public static DialogResult CustomShow()
        {
            if (_testResultDialog == null)
            {
                _testResultDialog = new TestResultDialog();
            }
            return _testResultDialog.ShowDialog();
        }

        public static void CustomClose()
        {
            if (_testResultDialog != null)
            {
                _testResultDialog.button1.PerformClick();
            }
        }

        public TestResultDialog()
        {
            InitializeComponent();
            this.FormClosed += _testResultDialog_FormClosed;
            this.VisibleChanged += TestResultDialog_VisibleChanged;
            this.StartPosition = FormStartPosition.CenterScreen;
            _closedTimer = new System.Timers.Timer();
            _closedTimer.Interval = AUTO_CLOSE_MILLISECONDS;
            // One-shot: each Start gives a single 5000 ms countdown rather than repeated clicks.
            _closedTimer.AutoReset = false;
            _closedTimer.Elapsed += _closedTimer_Elapsed;
        }

        private void TestResultDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Log.Debug(TAG, "开始计时");
                _closedTimer.Start();
                return;
            }
            if (_closedTimer.Enabled)
            {
                Log.Debug(TAG, "停止计时");
                _closedTimer.Stop();
            }
        }

        /// <summary>
        /// With no synchronizing object set, Elapsed runs on a thread-pool thread, so the click is
        /// posted to the UI thread with BeginInvoke before the button is touched.
        /// </summary>
        private void _closedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() =>
                {
                    this.button1.PerformClick();
                    return;
                }));
                return;
            }
            this.button1.PerformClick();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog ends the modal loop, so
            // CustomShow returns OK.
            this.DialogResult = DialogResult.OK;
            this.Hide();
            Log.Debug(TAG, "隐藏窗口");
        }

        private void _testResultDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((TestResultDialog)sender).Dispose();
            _testResultDialog = null;
        }
    }
}
