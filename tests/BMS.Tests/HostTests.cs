/*
 * Starts the real host from its output folder with the built plugins and checks what users meet
 * outside the plugins: tab order and plugin config, the plugin manager, serial port settings saved
 * across restarts, toolbar messages, the updater, broadcasts, tab locking while polling, and
 * hot-plug events. Modal dialogs are handled by OnNextDialog, which sets a timer before the
 * blocking call; that timer runs on the dialog's own message loop, acts on the dialog and then
 * closes it. Private toolbar handlers are invoked by reflection, because the toolbar may be
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BMS_PC_Display;
using BMS_PC_Display.Bean;
using BMS_PC_Display.Core;
using BMS_PC_Display.interfaces;
using BMS_PC_Display.View;
using Xunit;

namespace BMS.Tests
{
    /// <summary>The host program as it starts from its folder (out/), with the plugins built into out/plugins.</summary>
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Under the start folder, next to the host, where the plugins are built.
        /// </summary>
        private static readonly string PluginDir = Path.Combine(Application.StartupPath, "plugins");
        private static readonly string PluginConfig = Path.Combine(PluginDir, "plugin-config.xml");
        /// <summary>
        /// Kept so Dispose can close whichever host the test started; null-safe because the
        /// broadcast receiver helpers need no form.
        /// </summary>
        private MainForm mForm;

        public void Dispose()
        {
            mForm?.Close();
            // Deleted after every test, so the next start writes a fresh config from the plugins
            // it finds.
            File.Delete(PluginConfig);
        }

        private MainForm Start()
        {
            // Prepare runs first, as at program start, before the form is created.
            ProgramStart.Prepare();
            mForm = new MainForm();
            mForm.Show();
            Application.DoEvents();
            return mForm;
        }

        /// <summary>
        /// Reads a public or private instance field by name; a wrong name makes GetField return
        /// null, and the call then throws.
        /// </summary>
        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);

        /// <summary>Acts on the next dialog the code opens modally (the dialog's own message loop runs the timer).</summary>
        internal static void OnNextDialog(Action<Form> act) => OnNextDialog(null, act);

        internal static void OnNextDialog(string typeName, Action<Form> act)
        {
            // The timer is started before the modal call blocks. The dialog's message loop then
            // fires it every 100 ms until a matching form appears.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Without a type name, the newest modal form is taken; otherwise the newest
                // visible form of that class name. The ?: binds looser than &&, so Visible is
                // checked only for a named type.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => typeName == null ? f.Modal : f.GetType().Name == typeName && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                // Close runs even if act throws, so the modal call returns and the test does not
                // hang.
                try { act(dialog); } finally { dialog.Close(); }
            };
            timer.Start();
        }

        /// <summary>Runs a toolbar button's click handler (the host hides its toolbar when plugins drive the port).</summary>
        internal static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// The message text of a CustomMessageBox, read from its private label.
        /// </summary>
        internal static string MessageOf(Form box) => Field<Label>(box, "lblMessage").Text;

        [Fact]
        public void StartShowsEachPluginAsATabAndWritesThePluginConfig()
        {
            // With no config present, the host writes a new one listing each loaded plugin.
            File.Delete(PluginConfig);
            // The first line of this file becomes the window title, as the assertion below checks.
            File.WriteAllText(Path.Combine(PluginDir, "app_info.txt"), "电池测试\n");
            try
            {
                var form = Start();
                Assert.Equal("电池测试", form.Text);
                var plugins = PluginLoader.getLoadedPluginList();
                var tabs = Field<TabControl>(form, "mTabControl").TabPages;
                Assert.Equal(plugins.Count, tabs.Count);
                // Tab i shows plugin Count-1-i. With three plugins, tab 0 holds plugin 2 and tab 2
                // holds plugin 0.
                for (int i = 0; i < tabs.Count; i++)
                {
                    // the highest index is leftmost
                    Assert.Equal(plugins[plugins.Count - 1 - i].PluginInfo.TAG, tabs[i].Tag);
                }
                string config = File.ReadAllText(PluginConfig);
                Assert.All(plugins, p => Assert.Contains(p.ModuleName, config));

                // an error on the UI thread is logged to the data folder
                Application.OnThreadException(new InvalidOperationException("界面异常测试"));
                Assert.Contains("界面异常测试", File.ReadAllText(Path.Combine(ProgramStart.AppDataDir, "logs", "bms.log")));
            }
            finally
            {
                File.Delete(Path.Combine(PluginDir, "app_info.txt"));
            }
        }

        [Fact]
        public void PluginManagerUntickedPluginIsNotLoadedAfterReload()
        {
            var form = Start();
            Assert.NotEmpty(PluginLoader.getLoadedPluginList());
            string dropped = null;
            OnNextDialog("PluginSettingDisplayForm", dialog =>
            {
                // Find searches all descendants, and [0] takes the first match.
                var grid = (DataGridView)dialog.Controls.Find("mDgv_Plugins", true)[0];
                using (var bitmap = new System.Drawing.Bitmap(grid.Width, grid.Height))
                {
                    // the list draws, names in dark text
                    grid.DrawToBitmap(bitmap, grid.ClientRectangle);
                    var name = grid.GetCellDisplayRectangle(1, 0, false);
                    // At least one pixel in the name cell of row 0 must be darker than brightness
                    // 0.3, which shows that the name text is drawn.
                    Assert.Contains(Enumerable.Range(name.Left, name.Width), x => Enumerable.Range(name.Top, name.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.3));
                }
                // Unticks the first plugin and records its name before OK saves the choice and
                // reloads the plugins.
                grid.Rows[0].Cells[0].Value = false;
                dropped = (string)grid.Rows[0].Cells[1].Value;
                ((Button)dialog.Controls.Find("mBtn_Plugin_OK", true)[0]).PerformClick();
            });
            // Opens the manager modally; OnNextDialog acts inside it, so by the next line the
            // reload is done.
            Click(form, "mTsbPluginsControl_Click");
            Assert.DoesNotContain(PluginLoader.getLoadedPluginList(), p => p.ModuleName == dropped);
            // The config keeps the unticked plugin, marked visible="False".
            Assert.Matches("visible=\"False\"[^>]*>" + dropped + "<", File.ReadAllText(PluginConfig));
            var tabs = Field<TabControl>(form, "mTabControl");
            Assert.Equal(PluginLoader.getLoadedPluginList().Count, tabs.TabPages.Count);
            // the first tab shows its page, and every tab can be switched to and shows its own
            TabPage[] Shown() => tabs.TabPages.Cast<TabPage>().Where(page => page.Visible).ToArray();
            Assert.Equal(new[] { tabs.TabPages[0] }, Shown());
            // Walks the tabs from last to first, so each switch is away from a different page.
            for (int i = tabs.TabCount - 1; i >= 0; i--)
            {
                tabs.SelectedIndex = i;
                Application.DoEvents();
                Assert.Equal(new[] { tabs.TabPages[i] }, Shown());
            }
        }

        private MainForm StartWith(params string[] modules)
        {
            ProgramStart.Prepare();
            // The config is deleted before the form is created, and the plugin list is pruned
            // before Show, so only the named modules load.
            File.Delete(PluginConfig);
            mForm = new MainForm();
            PluginLoader.getWholePluginList().RemoveAll(p => !modules.Contains(p.ModuleName));
            mForm.Show();
            Application.DoEvents();
            return mForm;
        }

        [Fact]
        public void SingleSerialPortSettingIsSavedAndReadAtTheNextStart()
        {
            StartWith("参数设置");
            var dialog = SingleSerialPortSelectForm.InstanceObject();
            dialog.Show();
            // The fields are set as a user would, then button1 saves them.
            Field<ComboBox>(dialog, "comboBox1").Text = "/dev/ttyUSB99";
            Field<ComboBox>(dialog, "mCb_BaudRate").Text = "9600";
            Field<Button>(dialog, "button1").PerformClick();
            mForm.Close();
            // Clearing the cache makes the next start read the port setting from what was saved,
            // not from memory.
            SerialPortConfig.clearCacheSerialPort();

            StartWith("参数设置");
            Assert.Equal(9600, SerialPortConfig.getCacheSerialPorts()["/dev/ttyUSB99"].BaudRate);
        }

        [Fact]
        public void MultiSerialPortSettingIsSavedAndReadAtTheNextStartOfAMultiPortPlugin()
        {
            StartWith("校准");
            SerialPortConfig.clearCacheSerialPort();
            // Puts a port into the cache that does not exist on this machine.
            SerialPortConfig.builder("/dev/ttyUSB98", 9600);
            var dialog = MultiSerialPortSelectForm.InstanceObject();
            dialog.Show();
            Application.DoEvents();
            var grid = Field<DataGridView>(dialog, "mDgv_SerialPort_Setting");
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "/dev/ttyUSB98");
            Assert.True((bool)row.Cells[0].Value);   // a cached port that is not plugged in now stays ticked
            // Column 2 holds the baud rate; the new value must be saved for the cached port.
            row.Cells[2].Value = "56000";
            Field<Button>(dialog, "mBtn_Certain").PerformClick();
            mForm.Close();
            SerialPortConfig.clearCacheSerialPort();

            StartWith("校准");
            Assert.Equal(56000, SerialPortConfig.getCacheSerialPorts()["/dev/ttyUSB98"].BaudRate);
        }

        [Fact]
        public void LanguageButtonSaysNotAvailableAndUpdateNeedsTheUpdater()
        {
            var form = Start();
            string message = null;
            OnNextDialog("CustomMessageBox", box => message = MessageOf(box));
            // The language button opens only a message box.
            Click(form, "mTsbLanguage_Click");
            Assert.Equal("该功能暂不可用", message);

            string updater = Path.Combine(Application.StartupPath, "MLocalAutoUpdate.exe");
            // The updater is moved aside so the update button finds no file; finally moves it
            // back, even if an assertion fails.
            File.Move(updater, updater + ".away");
            try
            {
                OnNextDialog("CustomMessageBox", box => message = MessageOf(box));
                Click(form, "mTsbUpdate_Click");
                Assert.Equal("升级程序不存在", message);
            }
            finally
            {
                File.Move(updater + ".away", updater);
            }

            string log = Path.Combine(Application.StartupPath, "MLocalAutoUpdate.log");
            File.Delete(log);
            // Launches the updater program from the start folder, which appends its arguments to
            // MLocalAutoUpdate.log beside itself.
            Field<FrmMainController>(form, "mController").runLocalUpdateExe("/tmp/firmware.bin");
            // Polls up to 100 times at 100 ms, about 10 s, because the updater runs as a separate
            // process.
            for (int i = 0; i < 100 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
            Assert.Contains("/tmp/firmware.bin", File.ReadAllText(log));
        }

        private class Receiver : BroadcastReceiver
        {
            /// <summary>
            /// Each delivery adds action=state, or "=none" when the intent carries no state extra.
            /// </summary>
            public List<string> Got = new List<string>();
            public void OnReceiver(Intent intent) => Got.Add(intent.getAction() + "=" + intent.getExtra("state", "none"));
        }

        [Fact]
        public void BroadcastReachesOnlyReceiversOfItsAction()
        {
            var form = Start();
            var update = new Receiver();
            var other = new Receiver();
            var filter = new IntentFilter();
            filter.addAction("com.brivador.update");
            form.registerReceiver(update, filter);
            // Registered twice with the same filter, yet the assertion below expects a single
            // entry, so a repeated registration still gets one delivery.
            form.registerReceiver(update, filter);
            var otherFilter = new IntentFilter();
            otherFilter.addAction("other");
            form.registerReceiver(other, otherFilter);

            // The bool extra is recorded through its ToString, giving "True".
            form.sendBroadcast(new Intent("com.brivador.update").putExtra("state", true));
            Assert.Equal(new[] { "com.brivador.update=True" }, update.Got);
            Assert.Empty(other.Got);

            form.unRegisterReceiver(update);
            form.sendBroadcast(new Intent("com.brivador.update"));
            // After unregistering, the second broadcast adds nothing.
            Assert.Single(update.Got);
        }

        [Fact]
        public void WhilePollingOnlyMonitoringTabsCanBeSelected()
        {
            var form = Start();
            var tabControl = Field<TabControl>(form, "mTabControl");
            // The first tab whose page is neither a RealTimeMonitoring nor a CalraNo type; the
            // test needs one such tab.
            TabPage other = tabControl.TabPages.Cast<TabPage>().FirstOrDefault(t =>
                !(t.Controls[0].GetType().FullName.Contains("RealTimeMonitoring") || t.Controls[0].GetType().FullName.Contains("CalraNo")));
            TabPage parallel = tabControl.TabPages.Cast<TabPage>().FirstOrDefault(t => t.Controls[0].GetType().FullName.Contains("CalraNo"));
            Assert.NotNull(other);
            // Global is static, so the flag is reset in finally for the tests that follow.
            Global.isPolling = true;
            try
            {
                // The test starts on tab 1 if the target is at index 0, and on tab 0 otherwise.
                tabControl.SelectedIndex = tabControl.TabPages.IndexOf(parallel ?? other) == 0 ? 1 : 0;
                int before = tabControl.SelectedIndex;
                string message = null;
                OnNextDialog("CustomMessageBox", box => message = MessageOf(box));
                tabControl.SelectedTab = other;
                Application.DoEvents();
                // A refused switch shows a message and keeps the previous tab selected; if the
                // target is already selected, nothing is checked.
                if (tabControl.TabPages.IndexOf(other) != before)
                {
                    Assert.NotNull(message);
                    Assert.Equal(before, tabControl.SelectedIndex);
                }
                if (parallel != null)
                {
                    // A CalraNo tab can still be selected while polling.
                    tabControl.SelectedTab = parallel;
                    Application.DoEvents();
                    Assert.Same(parallel, tabControl.SelectedTab);
                }
            }
            finally
            {
                Global.isPolling = false;
            }
        }

        /// <summary>
        /// The bare minimum form a plugin must return, so the probe can join the loaded list.
        /// </summary>
        private class HotPlugForm : Form, IProductTypeForm
        {
            public void setController(IPlugin controller) { }
            public void setDifferentProductDisplay(string productType) { }
        }

        private class HotPlugProbe : APlugin
        {
            public readonly List<bool> Events = new List<bool>();
            public override string ModuleName => "hot-plug probe";
            public override IProductTypeForm getForm() => new HotPlugForm();
            public override void parseData(string portName, string data) { }
            public override void parseData(string portName, Dictionary<string, string> data) { }
            /// <summary>
            /// Records each device event the host sends: true when a port appears, false when it
            /// goes away.
            /// </summary>
            public override void NotifyDeviceEvent(bool flag) => Events.Add(flag);
        }

        [Fact]
        public void PluginsHearWhenASerialPortAppearsAndDisappears()
        {
            Start();
            var probe = new HotPlugProbe();
            // Added straight to the loaded list after start, so the host notifies it like any
            // loaded plugin; finally removes it again.
            PluginLoader.getLoadedPluginList().Add(probe);
            const string port = "/dev/ttyUSB97";
            try
            {
                // Clears a link left over from an earlier run before creating a new one.
                File.Delete(port);
                // A link to /dev/null at a ttyUSB path makes a serial port appear to the host.
                SymbolicLink(port);
                // 2.5 s of message pumping gives the host's port check time to notice the change.
                PumpFor(2500);
                Assert.Contains(true, probe.Events);
                probe.Events.Clear();
                File.Delete(port);
                PumpFor(2500);
                Assert.Contains(false, probe.Events);
            }
            finally
            {
                PluginLoader.getLoadedPluginList().Remove(probe);
                File.Delete(port);
            }
        }

        /// <summary>
        /// Runs ln and waits for it to exit, so the link exists before pumping starts.
        /// </summary>
        private static void SymbolicLink(string path) =>
            System.Diagnostics.Process.Start("ln", "-s /dev/null " + path).WaitForExit();

        /// <summary>
        /// The condition is never true, so the loop is pumped for the whole time and the result is
        /// ignored.
        /// </summary>
        private static void PumpFor(int milliseconds) => MessageLoop.PumpUntil(() => false, milliseconds);
    }
}
