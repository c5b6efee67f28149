/*
 * Shows a window that scans device addresses 1 to 72 one at a time and lets the user pick a
 * responding one. The constructor lays out 72 disabled address buttons inside a scrollable panel.
 * Search starts when the window is shown: it reads a start address first, then each address gets
 * up to two read requests with growing timeouts. Each reply or final timeout calls the next
 * address from the command callbacks. A matched address is added to the shared global list and its
 * button appears. The search ends past 72 or after 3 misses in a row once something is found; the
 * window then closes with the lowest address, or with the clicked one, passed to the close
 * callback.
 */
using BMS_PC_Display.CommunicateHandler.Can;
using BMS_PC_Display.CommunicateHandler.Can.Application;
using BMS_PC_Display.Core;
using CommonTools;
using CommonTools.Utils;
using MelveRex.Controllers;
using MelveRex.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools.Command.Cmd2;

namespace MelveRex.Views
{
    /// <summary>
    /// 搜索能量包的窗口
    /// </summary>
    public partial class DeviceSearchForm : Form
    {

        #region 参数
        private const string TAG = nameof(DeviceSearchForm);
        /// <summary>
        /// Loaded as the window icon in the Load handler, and only when the file exists under the
        /// working directory.
        /// </summary>
        private static string ICON_PATH = Environment.CurrentDirectory + @"\plugins\app_icon.ico";
        /// <summary>
        /// Buttons per grid row; the relayout turns a button's position in the visible list into
        /// row and column with this value.
        /// </summary>
        private const int SEARCH_BUTTON_COLUMNS = 8;
        private const int SEARCH_GROUP_PADDING_BOTTOM = 16;
        private const int SEARCH_NOTICE_TOP_MARGIN = 10;
        private const int SEARCH_BUTTON_TOP_MARGIN = 12;
        private const int SEARCH_FORM_BOTTOM_MARGIN = 18;
        private const int SEARCH_FORM_WORKING_AREA_MARGIN = 24;
        private const int SEARCH_BUTTON_TEXT_HORIZONTAL_PADDING = 12;
        /// <summary>
        /// Receives every address found and the address currently being queried.
        /// </summary>
        private IHostForm _HostForm;// 承载窗口
        /// <summary>
        /// Created on the first relayout; wraps groupBox1 so a tall grid scrolls instead of growing
        /// the window past the screen.
        /// </summary>
        private Panel _DeviceButtonScrollPanel;
        /// <summary>
        /// Button size, grid origin, gaps and group width are measured once from the designer
        /// buttons and reused by every relayout.
        /// </summary>
        private Size _DeviceButtonSize;
        private Point _DeviceButtonStart;
        private int _DeviceButtonGapX;
        private int _DeviceButtonGapY;
        private int _DeviceButtonGroupWidth;
        private int _DeviceButtonMinimumViewportHeight;
        /// <summary>
        /// Every request step checks this flag; clearing it stops the chain at the next step and
        /// clears queued priority commands.
        /// </summary>
        private bool _IsSearching;// 是否正在搜索
        /// <summary>
        /// Index is address minus one, so address 1 is slot 0 and address 72 is slot 71; every slot
        /// is filled in the constructor.
        /// </summary>
        private readonly Button[] _BtnIndexes = new Button[72]; // 按钮列表
        /// <summary>
        /// Stays -1 unless a button is clicked or a search finds devices, so the close callback
        /// gets -1 when the user closes without a choice.
        /// </summary>
        private int _SelectedAddress = -1;// 选中的地址
        private FormCloseCallback _FormCloseCallback;
        private Dictionary<string,string> _translation;

        // 窗口关闭回调委托
        public delegate void FormCloseCallback(int selectedIndex);
        #endregion

        #region 构造
        /// <summary>
        /// Controls are translated right after they are created, before the button grid is rebuilt.
        /// The dictionary is kept for the per-address status text, which needs a "search_address"
        /// entry.
        /// </summary>
        public DeviceSearchForm(IHostForm iHostForm, FormCloseCallback callback, Dictionary<string,string> _translation)
        {   //初始化界面
            InitializeComponent();
            //翻译界面
            CommonTools.Utils.CsvUtil.TraverseControls(_translation, this, true);
            // 在窗口显示后开始查找设备
            this.Shown += DeviceSearchForm_Shown;
            // 窗口关闭时的清理工作
            this.FormClosed += DeviceSearchForm_FormClosed;
            this._translation = _translation;
            _HostForm = iHostForm;
            _FormCloseCallback = callback;
            // Runs last so the layout uses the finished designer controls and the translated label
            // and button sizes.
            BuildDeviceButtons();
        }

        private void BuildDeviceButtons()
        {
            // Designer buttons 1, 2, 3 and the first-row tops are the reference for size and
            // spacing.
            var designerButtons = GetDesignerButtons();
            var columns = SEARCH_BUTTON_COLUMNS;
            // The widest label, "72", decides the button width so that two-digit labels fit.
            var maxLabelWidth = TextRenderer.MeasureText("72", designerButtons[0].Font).Width;
            // With the designer width of 35 this stays 35 when the measured label plus 12 padding
            // is at most 35.
            var buttonWidth = Math.Max(designerButtons[0].Width, maxLabelWidth + 12);
            var buttonHeight = designerButtons[0].Height;
            var startX = designerButtons[0].Left;
            var startY = designerButtons[0].Top;
            // Designer buttons 1 and 2 sit at x 26 and 89, so the column step is 63.
            var step = designerButtons[1].Left - designerButtons[0].Left;
            // With 35-wide buttons the horizontal gap is 63 - 35 = 28; a wider button shrinks the
            // gap, down to no less than 0.
            var gapX = Math.Max(0, step - buttonWidth);
            var rowTops = designerButtons.Select(btn => btn.Top).Distinct().OrderBy(top => top).ToArray();
            // Designer row tops are 20, 83, 139 and 192, so the vertical gap is 83 - 20 - 35 = 28.
            var gapY = rowTops[1] - rowTops[0] - buttonHeight;

            // Removes all designer buttons from the group; a button is shown only after its
            // address answers.
            groupBox1.Controls.Clear();
            // Anchors drop bottom and right stretching because the code sets sizes and positions
            // itself.
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            LabNotice.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            BtnSearch.Anchor = AnchorStyles.Top;
            // Example with 35-wide buttons and 28 gaps: 26 * 2 + 8 * 35 + 7 * 28 = 528 pixels.
            var groupWidth = startX * 2 + columns * buttonWidth + (columns - 1) * gapX;
            _DeviceButtonSize = new Size(buttonWidth, buttonHeight);
            _DeviceButtonStart = new Point(startX, startY);
            _DeviceButtonGapX = gapX;
            _DeviceButtonGapY = gapY;
            _DeviceButtonGroupWidth = groupWidth;
            // Height of a single row plus bottom padding, 20 + 35 + 16 = 71 with designer values;
            // the viewport never gets shorter than this.
            _DeviceButtonMinimumViewportHeight = startY + buttonHeight + SEARCH_GROUP_PADDING_BOTTOM;

            for (var i = 0; i < _BtnIndexes.Length; i++)
            {
                // BtnIndex1..32 来自窗体设计器，继续复用其默认样式和属性。
                var button = i < designerButtons.Length ? designerButtons[i] : CreateIndexButton(designerButtons[0], i + 1);
                button.Size = new Size(buttonWidth, buttonHeight);
                // Removing first keeps one click handler per button even though created buttons
                // already have it attached.
                button.Click -= BtnPack_Click;
                button.Click += BtnPack_Click;
                button.Enabled = false;
                _BtnIndexes[i] = button;
            }
            RelayoutDiscoveredDeviceButtons();
        }

        private void RelayoutDiscoveredDeviceButtons()
        {
            // Only buttons currently inside the group count, and they are placed in address order,
            // not in the order they were found.
            var discoveredButtons = _BtnIndexes.Where(button => button != null && button.Parent == groupBox1).ToArray();
            for (var i = 0; i < discoveredButtons.Length; i++)
            {
                // Example: the 10th shown button (i = 9) goes to row 1, column 1.
                var row = i / SEARCH_BUTTON_COLUMNS;
                var column = i % SEARCH_BUTTON_COLUMNS;
                discoveredButtons[i].Location = new Point(
                    _DeviceButtonStart.X + column * (_DeviceButtonSize.Width + _DeviceButtonGapX),
                    _DeviceButtonStart.Y + row * (_DeviceButtonSize.Height + _DeviceButtonGapY));
            }

            // At least one row is kept so the height stays positive when nothing is shown; 10
            // buttons give ceil(10 / 8) = 2 rows.
            var rows = Math.Max(1, (int)Math.Ceiling(discoveredButtons.Length / (double)SEARCH_BUTTON_COLUMNS));
            // With designer values and 2 rows: 20 + 2 * 35 + 28 + 16 = 134.
            var contentHeight = _DeviceButtonStart.Y + rows * _DeviceButtonSize.Height + (rows - 1) * _DeviceButtonGapY + SEARCH_GROUP_PADDING_BOTTOM;
            groupBox1.Size = new Size(_DeviceButtonGroupWidth, contentHeight);
            // Must run before the panel is used below, because the first call creates the panel.
            ConfigureDeviceButtonViewport(_DeviceButtonGroupWidth, contentHeight, _DeviceButtonMinimumViewportHeight);

            var hasButtons = discoveredButtons.Length > 0;
            _DeviceButtonScrollPanel.Visible = hasButtons;
            // With no buttons the panel is hidden, so the status label and re-search button move
            // up to just below the top of the window.
            if (!hasButtons)
            {
                ConfigureSearchStatusArea(
                    _DeviceButtonScrollPanel.Left,
                    _DeviceButtonGroupWidth,
                    SEARCH_NOTICE_TOP_MARGIN);
            }
        }

        private void ConfigureDeviceButtonViewport(int contentWidth, int contentHeight, int minimumViewportHeight)
        {
            // On the first call groupBox1 is placed inside a new auto-scroll panel that takes the
            // group's old position.
            if (_DeviceButtonScrollPanel == null)
            {
                var originalLocation = groupBox1.Location;
                _DeviceButtonScrollPanel = new Panel();
                _DeviceButtonScrollPanel.Name = "DeviceButtonScrollPanel";
                _DeviceButtonScrollPanel.AutoScroll = true;
                _DeviceButtonScrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                _DeviceButtonScrollPanel.Location = originalLocation;
                _DeviceButtonScrollPanel.TabStop = false;
                groupBox1.Location = Point.Empty;
                _DeviceButtonScrollPanel.Controls.Add(groupBox1);
                this.Controls.Add(_DeviceButtonScrollPanel);
            }

            // Space needed below the panel for the status label, the re-search button and their
            // margins.
            var statusAreaPadding = SEARCH_NOTICE_TOP_MARGIN
                + LabNotice.Height
                + SEARCH_BUTTON_TOP_MARGIN
                + BtnSearch.Height
                + SEARCH_FORM_BOTTOM_MARGIN;
            // Title bar and border height, taken from the gap between the outer and client
            // heights.
            var formChromeHeight = this.Height - this.ClientSize.Height;
            // Tallest client area allowed on the screen holding this window, keeping a 24 pixel
            // margin.
            var maximumFormHeight = Screen.GetWorkingArea(this).Height - formChromeHeight - SEARCH_FORM_WORKING_AREA_MARGIN;
            // The panel may grow until the status area reaches that limit, but never below the
            // one-row minimum.
            var maximumViewportHeight = Math.Max(
                minimumViewportHeight,
                maximumFormHeight - _DeviceButtonScrollPanel.Top - statusAreaPadding);
            // Content that fits is shown in full; taller content is cut to the limit and scrolls.
            var viewportHeight = Math.Min(contentHeight, maximumViewportHeight);
            var needsVerticalScroll = contentHeight > viewportHeight;
            // Extra width is added only for a vertical scroll bar so that it does not cover the
            // last column.
            var panelWidth = contentWidth + (needsVerticalScroll ? SystemInformation.VerticalScrollBarWidth : 0);

            _DeviceButtonScrollPanel.Size = new Size(panelWidth, viewportHeight);
            // Setting the scroll size to the full group size makes the panel scroll over all rows.
            _DeviceButtonScrollPanel.AutoScrollMinSize = new Size(contentWidth, contentHeight);
            ConfigureSearchStatusArea(
                _DeviceButtonScrollPanel.Left,
                _DeviceButtonScrollPanel.Width,
                _DeviceButtonScrollPanel.Bottom + SEARCH_NOTICE_TOP_MARGIN);
        }
        
        /// <summary>
        /// Puts the status label at the given position and width, puts the re-search button under
        /// it, and resizes the window to fit both.
        /// </summary>
        private void ConfigureSearchStatusArea(int left, int width, int top)
        {
            LabNotice.Left = left;
            LabNotice.Top = top;
            LabNotice.Width = width;
            BtnSearch.Top = LabNotice.Bottom + SEARCH_BUTTON_TOP_MARGIN;
            // The window size is derived from the label and button, so every relayout also resizes
            // the window.
            ClientSize = new Size(left + width + 2, BtnSearch.Bottom + SEARCH_FORM_BOTTOM_MARGIN);
            // Centred using the new client width set on the line above.
            BtnSearch.Left = (ClientSize.Width - BtnSearch.Width) / 2;
        }

        /// <summary>
        /// Returned in address order; BuildDeviceButtons maps index i to address i + 1 from this
        /// order.
        /// </summary>
        private Button[] GetDesignerButtons()
        {
            return new[]
            {
                BtnIndex1, BtnIndex2, BtnIndex3, BtnIndex4, BtnIndex5, BtnIndex6, BtnIndex7, BtnIndex8,
                BtnIndex9, BtnIndex10, BtnIndex11, BtnIndex12, BtnIndex13, BtnIndex14, BtnIndex15, BtnIndex16,
                BtnIndex17, BtnIndex18, BtnIndex19, BtnIndex20, BtnIndex21, BtnIndex22, BtnIndex23, BtnIndex24,
                BtnIndex25, BtnIndex26, BtnIndex27, BtnIndex28, BtnIndex29, BtnIndex30, BtnIndex31, BtnIndex32
            };
        }

        /// <summary>
        /// The address is used as the button text, and BtnPack_Click parses it back as the selected
        /// address.
        /// </summary>
        private Button CreateIndexButton(Button templateButton, int address)
        {
            var button = new Button
            {
                Font = templateButton.Font,
                ForeColor = templateButton.ForeColor,
                Name = "BtnIndex" + address,
                Size = templateButton.Size,
                TabIndex = address,
                Text = address.ToString(),
                UseVisualStyleBackColor = true,
                Enabled = false
            };
            button.Click += BtnPack_Click;
            return button;
        }
        #endregion

        #region 方 法
        #region 界面操作

        /// <summary>
        /// The selected address is read from the button text, which holds the address as a number.
        /// Closing raises FormClosed, which passes the address to the callback.
        /// </summary>
        private void BtnPack_Click(object sender, EventArgs e)
        {
            _IsSearching = false;
            Button btn = (Button)sender;
            _SelectedAddress = int.Parse(btn.Text);
            this.Close();
        }

        /// <summary>
        /// Runs on every close, by click, by search end or by the user, and hands over the selected
        /// address or -1.
        /// </summary>
        private void DeviceSearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _IsSearching = false; // 停止搜索
            _FormCloseCallback?.Invoke(_SelectedAddress);
        }
        /// <summary>
        /// Searching after Shown lets status updates appear in a visible window.
        /// </summary>
        private void DeviceSearchForm_Shown(object sender, EventArgs e)
        {
            StartSearch();
        }
        private void DeviceSearchForm_Load(object sender, EventArgs e)
        {
            //逐个将按钮设置为禁用状态
            foreach (var button in _BtnIndexes)
            {
                // All 72 slots are non-null here because the constructor filled the array.
                button.Enabled = false;
            }

            // 检查文件是否存在
            if (File.Exists(ICON_PATH))
            {
                this.Icon = new Icon(ICON_PATH);
            }
        }


        /// <summary>
        /// Resets the grid for a new search: every button is disabled and removed, the scroll goes
        /// back to the top, and the relayout then hides the empty panel.
        /// </summary>
        private void ClearAllBtnBackground()
        {
            //清理按钮的初始状态(恢复初始状态)
            runOnUiThread(() =>
            {
                foreach (var button in _BtnIndexes)
                {
                    button.Enabled = false;
                }
                groupBox1.Controls.Clear();
                _DeviceButtonScrollPanel.AutoScrollPosition = Point.Empty;
                RelayoutDiscoveredDeviceButtons();
            });
        }

        /// <summary>
        /// Safe to call from command callbacks; the text change runs on the UI thread.
        /// </summary>
        private void UpdateNotice(string notice)
        {
            runOnUiThread(() => {
                LabNotice.Text = notice;
            });
        }
        /// <summary>
        /// Enabling adds the address button to the group only once; disabling removes it. The grid
        /// is then laid out again. The address must be 1 to 72 so that address - 1 is a valid
        /// index.
        /// </summary>
        private void UpdateDeviceBtnState(int address, bool enabled)
        {
            // 更新按钮状态
            runOnUiThread(() => {
                var button = _BtnIndexes[address - 1];
                button.Enabled = enabled;
                if (enabled)
                {
                    if (button.Parent != groupBox1)
                    {
                        groupBox1.Controls.Add(button);
                    }
                }
                else
                {
                    groupBox1.Controls.Remove(button);
                }
                RelayoutDiscoveredDeviceButtons();
            });
        }
        private void SetSearchBtnEnabledState(bool enabled)
        {
            // 重新搜索按钮
            runOnUiThread(() => {
                if (BtnSearch.Enabled != enabled)
                {
                    BtnSearch.Enabled = enabled;
                }
            });
        }
        #endregion
        
        /// <summary>
        /// Example: bytes 0x01 and 0x0A become "01, 0A"; used only for the debug log.
        /// </summary>
        private static string Bytes2HexString(byte[] data)
        {
            return string.Join(", ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// A reply counts only when it is at least 5 bytes and echoes the queried address, the read
        /// function code and the DeviceAddress register, with bytes 3 and 4 equal to 1 and 0.
        /// Checking the address keeps a late reply from an earlier address from marking the current
        /// one.
        /// </summary>
        private bool IsSearchResultMatch(object result, int currentRemoteAddress)
        {
            if (!(result is byte[] resData) || resData.Length < 5)
            {
                Log.Debug(TAG, "获取地址结果为空或格式错误");
                return false;
            }
            Log.Debug(TAG, $"获取地址结果: {Bytes2HexString(resData)}");
            if (resData[0] != currentRemoteAddress)
            {
                return false;
            }
            if (resData[1] != ApplicationProtocol.FUNC_CODE_READ)
            {
                return false;
            }
            if (resData[2] != (byte)BytesAddressEnum.DeviceAddress)
            {
                return false;
            }
            if (resData[3] != 1 || resData[4] != 0)
            {
                return false;
            }
            Log.Debug(TAG, $"地址匹配成功，地址={currentRemoteAddress}");
            return true;
        }

        /// <summary>
        /// Attempt 1 waits 500 ms and attempt 2 waits 800 ms; any later attempt gets 600 + address
        /// * 50, so address 4 would give 800 ms.
        /// </summary>
        private int GetSearchTimeout(int remoteAddress, int attempt)
        {
            return attempt == 1
                ? FirstAttemptTimeout
                : attempt == 2
                    ? SecondAttemptTimeout
                    : ThirdAttemptBaseTimeout + remoteAddress * ThirdAttemptAddressTimeoutStep;
        }

        /// <summary>
        /// Sorts the found addresses ascending and sends each one to the host. If any were found,
        /// the lowest is selected and the window closes. Otherwise the window stays open with the
        /// re-search button enabled.
        /// </summary>
        private void CompleteSearch()
        {
            UpdateNotice("搜索完成...");
            SetSearchBtnEnabledState(true);
            Global.EnergyStorageAddressList.Sort((x, y) => x.CompareTo(y));
            foreach (var address in Global.EnergyStorageAddressList)
            {
                _HostForm.AddEnergyStorageDeviceAddress(address);
            }

            if (Global.EnergyStorageAddressList.Count > 0)
            {
                // Lowest address after the sort; the close callback receives it.
                _SelectedAddress = Global.EnergyStorageAddressList[0];
                _IsSearching = false;
                CloseDeviceSearchForm();
            }
            else
            {
                _IsSearching = false;
                _consecutiveFailures = 0;
            }
        }

        /// <summary>
        /// Records the address once even if it answers again, shows its button, resets the miss
        /// counter and moves to the next address.
        /// </summary>
        private void HandleAddressSearchSuccess(int currentRemoteAddress, int nextRemoteAddress)
        {
            Log.Debug(TAG, $"获取成功, 地址为: {currentRemoteAddress} ,准备搜索下个地址: {nextRemoteAddress}");
            if (Global.EnergyStorageAddressList == null)
            {
                Global.EnergyStorageAddressList = new List<byte>();
            }
            if (!Global.EnergyStorageAddressList.Contains((byte)currentRemoteAddress))
            {
                Global.EnergyStorageAddressList.Add((byte)currentRemoteAddress);
            }

            UpdateDeviceBtnState(currentRemoteAddress, true);
            _consecutiveFailures = 0;
            RequestOnline((byte)nextRemoteAddress);
        }

        /// <summary>
        /// Misses only end the search after at least one device is found. Example: found at 2, and
        /// 3, 4 and 5 fail, so the search ends after 5. With nothing found it keeps going up to 72.
        /// </summary>
        private void HandleAddressSearchFailure(int currentRemoteAddress, int nextRemoteAddress)
        {
            Log.Debug(TAG, $"搜索地址失败, 地址不存在....{currentRemoteAddress}");
            _consecutiveFailures++;
            if (Global.EnergyStorageAddressList != null && Global.EnergyStorageAddressList.Count > 0
                && _consecutiveFailures >= MaxConsecutiveFailures)
            {
                Log.Debug(TAG, "已找到在线设备，后续连续3个地址未响应，停止搜索");
                CompleteSearch();
            }
            else
            {
                RequestOnline((byte)nextRemoteAddress);
            }
        }

        /// <summary>
        /// Misses in a row that end the search once a device has been found.
        /// </summary>
        private const int MaxConsecutiveFailures = 3;

        /// <summary>
        /// Requests per address before it counts as a miss; GetSearchTimeout gives them 500 and 800
        /// ms.
        /// </summary>
        private const int SearchAttemptCount = 2;
        private const int FirstAttemptTimeout = 500;
        private const int SecondAttemptTimeout = 800;
        private const int ThirdAttemptBaseTimeout = 600;
        private const int ThirdAttemptAddressTimeoutStep = 50;
        private const int SearchCommandRetryCount = 1;
        /// <summary>
        /// Address that is asked for the start address before the scan begins.
        /// </summary>
        private const byte MinSearchAddressQueryAddress = 1;
        private const int MinSearchAddressReadTimeout = 500;
        private int _consecutiveFailures;

        /// <summary>
        /// Fallback start used when the start-address read times out or its reply does not parse.
        /// </summary>
        private void SearchFromDefaultAddress()
        {
            byte defaultStartAddress = 1;
            Log.Debug(TAG, $"未获取到最小搜索地址，从默认地址开始搜索: {defaultStartAddress}");
            RequestOnline(defaultStartAddress);
        }

        /// <summary>
        /// Accepts a reply only when the parser finds a start address between 1 and 72.
        /// </summary>
        private bool IsMinSearchAddressResultMatch(object result)
        {
            return SearchStartAddressParser.TryParseMinSearchAddress(
                result as byte[],
                MinSearchAddressQueryAddress,
                1,
                72,
                out _);
        }

        /// <summary>
        /// The first step of every search: reads the start-address register from address 1. A valid
        /// reply starts the scan there, and anything else starts it at address 1.
        /// </summary>
        private void RequestMinSearchAddress()
        {
            if (!_IsSearching)
            {
                Global.PluginController.mHostForm.ClearPriorityCommand();
                return;
            }

            var command = ApplicationProtocol.Build(
                MinSearchAddressQueryAddress,
                ApplicationProtocol.FUNC_CODE_READ,
                new byte[] { SearchStartAddressParser.MinSearchAddressRegister });
            _HostForm.SetCurrentEnergyStorageDeviceAddress(MinSearchAddressQueryAddress);
            Log.Debug(TAG, $"读取最小搜索地址");
            _HostForm.SendPriorityCommand(new PriorityCommand(
                command,
                ThirdAttemptAddressTimeoutStep,
                TAG,
                result => IsMinSearchAddressResultMatch(result),
                (cmd, result) =>
                {
                    if (SearchStartAddressParser.TryParseMinSearchAddress(
                        result as byte[],
                        MinSearchAddressQueryAddress,
                        1,
                        72,
                        out var remoteAddress))
                    {
                        Log.Debug(TAG, $"读取最小搜索地址成功，从地址开始搜索: {remoteAddress}");
                        RequestOnline(remoteAddress);
                        return;
                    }

                    SearchFromDefaultAddress();
                },
                cmd => SearchFromDefaultAddress(),
                SearchCommandRetryCount,
                MinSearchAddressReadTimeout));
        }

        /// <summary>
        /// 发起地址搜索请求。
        /// 第一次：500ms，第二次：800ms。
        /// 当前地址的两次尝试全部超时后，将搜索下一个地址。
        /// </summary>
        private void TrySearchAddress(byte remoteAddress, int attempt)
        {
            // A click or close since the previous step ends the chain here and drops queued
            // priority commands.
            if (!_IsSearching)
            {
                Global.PluginController.mHostForm.ClearPriorityCommand();
                return;
            }

            var currentRemoteAddress = remoteAddress;
            // Computed as int, so after address 72 it is 73, which RequestOnline takes as the end.
            var nextRemoteAddress = currentRemoteAddress + 1;
            var timeout = GetSearchTimeout(currentRemoteAddress, attempt);

            _HostForm.SetCurrentEnergyStorageDeviceAddress(remoteAddress);

            var command = ApplicationProtocol.Build(remoteAddress, ApplicationProtocol.FUNC_CODE_READ, new byte[] { (byte)BytesAddressEnum.DeviceAddress });

            Log.Debug(TAG, $"执行储能485命令, 地址={currentRemoteAddress}, 尝试次数={attempt}, 超时={timeout}ms");
            // 为什么加入优先命令
            // 查找设备时，前一次请求的设备应答可能晚于下一次请求到达，设备应答可能会匹配成功到下一个，影响下一个地址的在离线状态
            _HostForm.SendPriorityCommand(new PriorityCommand(
                command,
                ThirdAttemptAddressTimeoutStep,
                TAG,
                result => IsSearchResultMatch(result, currentRemoteAddress),
                (cmd, result) =>
                {
                    HandleAddressSearchSuccess(currentRemoteAddress, nextRemoteAddress);
                },
                cmd =>
                {
                    // The first timeout retries the same address with attempt 2 at 800 ms; the
                    // second counts as a miss.
                    if (attempt < SearchAttemptCount)
                    {
                        Log.Debug(TAG, $"搜索地址超时, 准备再次尝试. 地址={currentRemoteAddress}, 下一次尝试={attempt + 1}");
                        TrySearchAddress(remoteAddress, attempt + 1);
                    }
                    else
                    {
                        HandleAddressSearchFailure(currentRemoteAddress, nextRemoteAddress);
                    }
                },
                SearchCommandRetryCount,
                timeout
                ));
        }

        /// <summary>
        /// 发起设备的在线请求
        /// </summary>
        private void RequestOnline(byte remoteAddress)
        {
            if (!_IsSearching)
            {
                Global.PluginController.mHostForm.ClearPriorityCommand();
                return;
            }

            Log.Debug(TAG, $"请求在线的设备地址: {remoteAddress}");
            // Addresses run 1 to 72, the number of button slots; anything past them finishes the
            // search.
            if (remoteAddress > 72) // 结束
            {
                CompleteSearch();
                return;
            }
            // 通知界面查找指定的设备通信地址
            UpdateNotice($"{_translation["search_address"].Replace("/index/", remoteAddress.ToString())}");

            Log.Debug(TAG, $"请求设备地址是否在线: {remoteAddress}");
            // The re-search button stays disabled while requests are running and is enabled again
            // in CompleteSearch.
            SetSearchBtnEnabledState(false);// 暂时禁用按钮
            TrySearchAddress(remoteAddress, 1);// 从第1次尝试开始
        }
        /// <summary>
        /// 开始查询
        /// </summary>
        private void StartSearch()
        {
            _IsSearching = true;
            _consecutiveFailures = 0;
            if (Global.EnergyStorageAddressList == null)
            {
                Global.EnergyStorageAddressList = new List<byte>();
            }
            // Addresses from a previous search are dropped so CompleteSearch reports only this
            // search.
            Global.EnergyStorageAddressList.Clear();
            ClearAllBtnBackground();
            RequestMinSearchAddress();
        }

        /// <summary>
        /// 在主线程中执行
        /// </summary>
        /// <param name="action">The action.</param>
        public void runOnUiThread(Action action)
        {
            // Calls from other threads are queued with BeginInvoke and do not wait, so several
            // updates run later in the order they were queued.
            if (InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { action.Invoke(); }));
            }
            else
            {
                action.Invoke();
            }
        }
        #endregion
        /// <summary>
        /// 重新搜索
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            StartSearch();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Button 5 also has BtnPack_Click attached in the constructor, so clicking it still
        /// selects address 5.
        /// </summary>
        private void BtnIndex5_Click(object sender, EventArgs e)
        {

        }
        private void LabNotice_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseDeviceSearchForm()
        {
            // Invoke waits for the close to run on the UI thread, so FormClosed and its callback
            // run before this call returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { this.Close(); }));
            }
            else {
                this.Close();
            }

        }
    }
}
