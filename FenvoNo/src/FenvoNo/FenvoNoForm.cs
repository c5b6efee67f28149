/*
 * Shows device history records in two paged grids, one for runtime data and one for warnings,
 * tracks how far each read has got, and exports both to an Excel file. A PluginController, passed
 * in through setController, drives the form: UpdateColumnNames builds the same columns in both
 * grids, and then each AddRuntimeHistoryRow or AddWarnHistoryRow call appends a Record to a locked
 * in-memory list, recomputes the page count, fills the visible page and moves a progress bar
 * toward the total held in DeviceInfo. The public update methods may be called from any thread,
 * because they pass their control work to the UI thread through runOnUiThread. The paging buttons
 * rebuild a grid from the cached list. Saving copies both lists under their locks and writes the
 * workbook on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using BMS_PC_Display.Widgets;
using FenvoNo.Controller;
using FenvoNo.Bean;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using FenvoNo.Utils;

namespace FenvoNo
{
    public partial class FenvoNoForm : Form, IProductTypeForm
    {
        private const string TAG = "FenvoNoForm";
        /// <summary>
        /// Rows per grid page. It is also the row count up to which live reads keep appending to a
        /// grid, and the divisor in CalcPageNumber.
        /// </summary>
        private const int PAGE_SIZE = 100;
        /// <summary>
        /// Stays null until setController receives a PluginController; every button handler and
        /// every translation lookup below uses it.
        /// </summary>
        private PluginController mPluginController;

        /// <summary>
        /// 运行历史缓存
        /// </summary>
        private List<Record> RuntimeHistoryList = new List<Record>();
        /// <summary>
        /// Guards RuntimeHistoryList between the thread that adds rows and the UI-thread code that
        /// pages, clears and snapshots it.
        /// </summary>
        private object RuntimeHistoryListLock = new object();

        /// <summary>
        /// 运行历史 当前的页码
        /// </summary>
        private int RuntimeCurPage = 1;
        /// <summary>
        /// 运行历史 最大页码
        /// </summary>
        private int RuntimePageNumber = 0;

        /// <summary>
        /// 告警历史缓存
        /// </summary>
        private List<Record> WarnHistoryList = new List<Record>();
        /// <summary>
        /// Guards WarnHistoryList in the same way that RuntimeHistoryListLock guards the runtime
        /// list.
        /// </summary>
        private object WarnHistoryListLock = new object();

        /// <summary>
        /// 告警历史 当前的页码
        /// </summary>
        private int WarnCurPage = 1;
        /// <summary>
        /// 告警历史 最大页码
        /// </summary>
        private int WarnPageNumber = 0;

        /// <summary>
        /// Win32 SendMessage, used here only to send the progress-bar state message to the window
        /// handles of the two ProgressBarEx controls.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern uint SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        /// <summary>
        /// Only builds the controls; the controller is supplied later through setController.
        /// </summary>
        public FenvoNoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Has no body, so the product type does not change anything in this form.
        /// </summary>
        public void setDifferentProductDisplay(string productType)
        {

        }

        /// <summary>
        /// Turns on the text display of both progress bars and sends each the state message,
        /// enables Read and Save and leaves Continue disabled until a read runs. The loops only
        /// reach columns that exist at load time; columns added later by UpdateColumnNames have the
        /// default AutoSizeMode and so follow the grid-wide AllCells setting.
        /// </summary>
        private void FenvoNoForm_Load(object sender, EventArgs e)
        {
            this.PbExRuntimeHistory.ShowText = true;
            this.PbExWarnHistory.ShowText = true;

            SendMessage(this.PbExRuntimeHistory.Handle, 0x410, 3, 0); //设置进度条状态   
            SendMessage(this.PbExWarnHistory.Handle, 0x410, 3, 0); //设置进度条状态   

            BtnRead.Enabled = true;
            BtnContinue.Enabled = false;
            BtnSave.Enabled = true;

            DgvRuntimeHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DgvWarnHistory.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            foreach (DataGridViewColumn column in DgvRuntimeHistory.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

            foreach (DataGridViewColumn column in DgvWarnHistory.Columns)
            {
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// Only a PluginController is kept; any other IPlugin leaves mPluginController as it was.
        /// </summary>
        public void setController(IPlugin controller)
        {
            if (controller is FenvoNo.Controller.PluginController)
                this.mPluginController = (FenvoNo.Controller.PluginController)controller;
        }

        /// <summary>
        /// Only passes the request on to the controller; this handler does not write TbRTC.
        /// </summary>
        private void BtnReadRTC_Click(object sender, EventArgs e)
        {
            mPluginController.RequestRTC();
        }

        /// <summary>
        /// Delegates to the controller; nothing on the form changes here.
        /// </summary>
        private void BtnSetSystemRTC_Click(object sender, EventArgs e)
        {
            mPluginController.SetRTCTimeFromPC();
        }

        /// <summary>
        /// BeginInvoke queues the box, so this returns before the user closes it and can be called
        /// from a worker thread.
        /// </summary>
        public void ShowNoticeMessageBox(string msg, string caption)
        {
            runOnUiThread(() =>
            {
                CustomMessageBox.Show(msg, caption, mPluginController._Translation["ok"], MessageBoxIcon.Exclamation);
            });
        }

        /// <summary>
        /// 保存历史记录到本地
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            // With nothing cached there is nothing to export. The counts are read here without
            // taking the locks.
            if (RuntimeHistoryList.Count <= 0 && WarnHistoryList.Count <= 0)
            {
                CommonTools.Log.Debug(TAG, "运行历史和告警历史均为空,不保存数据");
                return;
            }

            // 检查新数据协议中剩余的必要字段
            if (string.IsNullOrEmpty(DeviceInfo.GetInstance().Identifier))
            {
                CommonTools.Log.Debug(TAG, "电池编码为空, 不保存数据");
                return;
            }

            // The suggested file name is the device identifier plus .xls, which is why an empty
            // identifier stops the save above.
            SaveFileDialog sfd = Dialog.CreateSaveFileDialog(DeviceInfo.GetInstance().Identifier + ".xls", "导出Excel文件到", "Excel files(*.xls)|*.xls");

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                String filePath = sfd.FileName;
                // The six device-info headers are looked up in the translation table and passed to
                // ExcelHelper together with the DeviceInfo instance.
                List<String> deviceInfoHeaderNameList = new List<String>();
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_battery_code"]);
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_hw_version"]);
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_sw_version"]);
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_sn1"]);
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_sn2"]);
                deviceInfoHeaderNameList.Add(mPluginController._Translation["csv_record_read_time"]);

                // The sheet headers are the current grid column names, with the index column from
                // UpdateColumnNames first.
                List<string> runtimeSheetHeaderNameList = new List<string>();
                for (int i = 0; i < DgvRuntimeHistory.Columns.Count; i++)
                {
                    runtimeSheetHeaderNameList.Add(DgvRuntimeHistory.Columns[i].Name);
                }

                List<string> warnSheetHeaderNameList = new List<string>();
                for (int i = 0; i < DgvWarnHistory.Columns.Count; i++)
                {
                    warnSheetHeaderNameList.Add(DgvWarnHistory.Columns[i].Name);
                }

                // Copies taken under each lock give the background export fixed lists, while rows
                // can still be added or cleared on other threads.
                List<Record> runtimeSnapshot;
                lock (RuntimeHistoryListLock) { runtimeSnapshot = new List<Record>(RuntimeHistoryList); }
                List<Record> warnSnapshot;
                lock (WarnHistoryListLock) { warnSnapshot = new List<Record>(WarnHistoryList); }

                // The export runs on a new thread so the form keeps responding. Any exception is
                // caught and the failure box is shown through runOnUiThread.
                new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            CommonTools.Log.Debug(TAG, "开始保存历史记录");
                            ExcelHelper.ExportToExcel(deviceInfoHeaderNameList, runtimeSheetHeaderNameList, warnSheetHeaderNameList, DeviceInfo.GetInstance(),
                                runtimeSnapshot, warnSnapshot, filePath, mPluginController._Translation["bms_info"], mPluginController._Translation["running_data"], mPluginController._Translation["warnning_data"]);

                            CustomMessageBox.Show(
                                mPluginController._Translation["messagebox_save_history_success"],
                                mPluginController._Translation["messagebox_notice"],
                                mPluginController._Translation["ok"],
                                MessageBoxIcon.Exclamation);
                        }
                        catch (Exception excep)
                        {
                            runOnUiThread(() =>
                            {
                                CustomMessageBox.Show(
                                mPluginController._Translation["messagebox_save_history_fail"],
                                mPluginController._Translation["messagebox_notice"],
                                mPluginController._Translation["ok"],
                                MessageBoxIcon.Error);
                            });
                        }
                    })).Start();
            }
        }

        /// <summary>
        /// time is a decimal string of seconds since 1970-01-01. If TryParse fails, timeStamp stays
        /// 0 and the box shows that start date. For example, "3600" is shown one hour after the
        /// start, after the local-time conversion below.
        /// </summary>
        public void UpdateRTCTime(String time)
        {
            long timeStamp = 0;
            long.TryParse(time, out timeStamp);

            runOnUiThread(() =>
            {
                DateTime timeStampStartTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                DateTime dt = timeStampStartTime.AddSeconds(timeStamp);
                TbRTC.Text = dt.ToString("yyyy/MM/dd HH:mm:ss");
            });
        }

        /// <summary>
        /// BeginInvoke queues the action on the form's UI thread and returns at once, so the caller
        /// does not wait for it to finish.
        /// </summary>
        public void runOnUiThread(Action action)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                action();
            }));
        }

        /// <summary>
        /// value is the number of records read so far and max is the expected total. When they are
        /// equal the bar gets the state message with 1; otherwise, while the bar still reads 0, it
        /// gets the same value sent at load. If max is 0 or less, only the text is cleared and
        /// Maximum and Value keep their old values. Maximum is raised before Value is set, so a
        /// value up to the new max is accepted. For example, value 250 and max 1000 show
        /// "250/1000".
        /// </summary>
        public void UpdateRuntimeHistoryProgressBar(int value, int max)
        {
            CommonTools.Log.Debug(TAG, "UpdateRuntimeHistoryProgressBar, value: " + value + " ,max: " + max);
            runOnUiThread(() =>
            {
                if (value == max)
                {
                    SendMessage(this.PbExRuntimeHistory.Handle, 0x410, 1, 0); //设置进度条状态   
                }
                else
                {
                    if (this.PbExRuntimeHistory.Value == 0)
                        SendMessage(this.PbExRuntimeHistory.Handle, 0x410, 3, 0); //设置进度条状态   
                }

                if (max <= 0)
                {
                    this.PbExRuntimeHistory.Text = "";
                    return;
                }

                if (this.PbExRuntimeHistory.Maximum != max)
                {
                    this.PbExRuntimeHistory.Maximum = max;
                }
                this.PbExRuntimeHistory.Text = value + "/" + max;
                PbExRuntimeHistory.Value = value;
                this.PbExRuntimeHistory.Refresh();
            });
        }

        /// <summary>
        /// Works the same way as UpdateRuntimeHistoryProgressBar, for the warning bar, whose max
        /// comes from WarnHistoryNum.
        /// </summary>
        public void UpdateWarnHistoryProgressBar(int value, int max)
        {
            CommonTools.Log.Debug(TAG, "UpdateWarnHistoryProgressBar, value: " + value + " ,max: " + max);

            runOnUiThread(() =>
            {
                if (value == max)
                {
                    SendMessage(this.PbExWarnHistory.Handle, 0x410, 1, 0); //设置进度条状态   
                }
                else
                {
                    if (this.PbExWarnHistory.Value == 0)
                        SendMessage(this.PbExWarnHistory.Handle, 0x410, 3, 0); //设置进度条状态   
                }

                if (max <= 0)
                {
                    this.PbExWarnHistory.Text = "";
                    return;
                }

                if (this.PbExWarnHistory.Maximum != max)
                {
                    this.PbExWarnHistory.Maximum = max;
                }
                this.PbExWarnHistory.Text = value + "/" + max;
                this.PbExWarnHistory.Value = value;
                this.PbExWarnHistory.Refresh();
            });
        }

        /// <summary>
        /// Queued on the UI thread, so it can be called from the controller's thread.
        /// </summary>
        public void UpdateBtnReadState(Boolean enabled)
        {
            runOnUiThread(() =>
            {
                BtnRead.Enabled = enabled;
            });
        }

        /// <summary>
        /// true shows the "pause" label and false shows "continue"; the enabled state is left as it
        /// is.
        /// </summary>
        public void ChangeBtnContinuce(Boolean isContinuce)
        {
            runOnUiThread(() =>
            {
                BtnContinue.Text = isContinuce ? mPluginController._Translation["pause"] : mPluginController._Translation["continue"];
            });
        }

        /// <summary>
        /// Sets the enabled state and the label together: enabled shows "pause" and disabled shows
        /// "continue".
        /// </summary>
        public void UpdateBtnContinueState(Boolean enabled)
        {
            runOnUiThread(() =>
            {
                this.BtnContinue.Enabled = enabled;
                BtnContinue.Text = enabled ? mPluginController._Translation["pause"] : mPluginController._Translation["continue"];
            });
        }

        public void UpdateBtnSaveState(Boolean enabled)
        {
            runOnUiThread(() =>
            {
                this.BtnSave.Enabled = enabled;
            });
        }

        /// <summary>
        /// 清空页面上的 历史记录显示 和 进度条显示 以及本地的记录缓存 
        /// </summary>
        public void ClearHistoryViewInUIThread()
        {
            // Runs ClearHistoryView on the UI thread, since that method touches controls directly.
            runOnUiThread(() =>
            {
                ClearHistoryView();
            });
        }

        /// <summary>
        /// 清空页面上的 历史记录显示 和 进度条显示 以及本地的记录缓存 
        /// </summary>
        private void ClearHistoryView()
        {
            // Empties both caches under their own locks, then resets each history to page 1 of 0
            // and blanks the page boxes and progress bars.
            ClearRuntimeHistoryList();
            ClearWarnHistoryList();
            RuntimeCurPage = 1;
            RuntimePageNumber = 0;
            WarnCurPage = 1;
            WarnPageNumber = 0;
            DgvRuntimeHistory.Rows.Clear();
            DgvWarnHistory.Rows.Clear();
            TbRuntimeCurPage.Text = "";
            TbRuntimeTotalPage.Text = "";
            TbRuntimePageJump.Text = "";
            TbWarnCurPage.Text = "";
            TbWarnTotalPage.Text = "";
            TbWarnPageJump.Text = "";
            PbExRuntimeHistory.Text = "";
            PbExRuntimeHistory.Value = 0;
            this.PbExRuntimeHistory.Refresh();
            PbExWarnHistory.Text = "";
            PbExWarnHistory.Value = 0;
            this.PbExWarnHistory.Refresh();
        }

        private void BtnRead_Click(object sender, EventArgs e)
        {
            CommonTools.Log.Debug(TAG, "发送读取历史记录的命令");
            // The view is cleared before the request, so records from the new read are numbered
            // from 1 and shown from page 1.
            ClearHistoryView();
            mPluginController.ReadHistory();
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // ChangeContinue returns the new state. While reading continues, Read and Save are
            // disabled. The label is set directly because this handler already runs on the UI
            // thread, while the other two updates are queued.
            Boolean isContinuce = mPluginController.ChangeContinue();
            UpdateBtnReadState(!isContinuce);
            BtnContinue.Text = isContinuce ? mPluginController._Translation["pause"] : mPluginController._Translation["continue"];
            UpdateBtnSaveState(!isContinuce);
        }

        public void UpdateColumnNames(List<String> columnNames)
        {
            // Inserts the index header at the front of the caller's own list, so that list gains
            // one entry.
            columnNames.Insert(0, mPluginController._Translation["table_index"]);
            runOnUiThread(() =>
            {
                // Both grids are rebuilt with identical columns: the first is 50 wide, the second
                // 150 wide. Columns are not sortable, so rows stay in record order.
                DgvRuntimeHistory.Columns.Clear();
                DgvWarnHistory.Columns.Clear();
                for (int i = 0; i < columnNames.Count; i++)
                {
                    DataGridViewTextBoxColumn runColumn = new DataGridViewTextBoxColumn();
                    runColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    DataGridViewTextBoxColumn warnColumn = new DataGridViewTextBoxColumn();
                    warnColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                    if (i == 0)
                    {
                        runColumn.Width = 50;
                        warnColumn.Width = 50;
                    }
                    if (i == 1)
                    {
                        runColumn.Width = 150;
                        warnColumn.Width = 150;
                    }
                    runColumn.Name = columnNames[i];
                    warnColumn.Name = columnNames[i];
                    DgvRuntimeHistory.Columns.Add(runColumn);
                    DgvWarnHistory.Columns.Add(warnColumn);
                }
            });
        }

        /// <summary>
        /// 告警历史记录一行的数据添加
        /// </summary>
        /// <param name="collection"></param>
        public void AddWarnHistoryRow(ICollection<string> collection, int minVolIndex, int maxVolIndex)
        {
            Record recorder;

            lock (WarnHistoryListLock)
            {
                // The 1-based index is taken from the count inside the lock, so concurrent adds
                // cannot get the same number.
                string index = (WarnHistoryList.Count + 1) + "";
                recorder = new Record(index, collection, minVolIndex, maxVolIndex);
                WarnHistoryList.Add(recorder);
                WarnPageNumber = CalcPageNumber(WarnHistoryList.Count);

                // The queued grid update appends the record only while the grid shows fewer than
                // PAGE_SIZE rows. Records beyond that are kept in the list and can be reached by
                // paging.
                runOnUiThread(() =>
                {
                    TbWarnTotalPage.Text = WarnPageNumber + "";
                    TbWarnCurPage.Text = WarnCurPage + "";
                    if (DgvWarnHistory.Rows.Count < PAGE_SIZE)
                    {
                        UpdateDataGridViewRow(DgvWarnHistory, recorder);
                    }
                });

                // The progress value is the cached count; the maximum is the device's reported
                // warning-record total.
                UpdateWarnHistoryProgressBar(WarnHistoryList.Count, DeviceInfo.GetInstance().WarnHistoryNum);
            }
        }

        /// <summary>
        /// 运行数据Info返回的数据解析后，将解析出来，变成一行数据，在页面显示刷新
        /// </summary>
        /// <param name="collection"></param>
        public void AddRuntimeHistoryRow(ICollection<String> collection, int minVolIndex, int maxVolIndex)
        {
            Record recorder;

            lock (RuntimeHistoryListLock)
            {
                // Numbering, paging and the progress update follow the same steps as
                // AddWarnHistoryRow, using the runtime list, its lock and RunHistoryNum.
                string index = (RuntimeHistoryList.Count + 1) + "";

                recorder = new Record(index, collection, minVolIndex, maxVolIndex);
                RuntimeHistoryList.Add(recorder);
                RuntimePageNumber = CalcPageNumber(RuntimeHistoryList.Count);

                runOnUiThread(() =>
                {
                    TbRuntimeTotalPage.Text = RuntimePageNumber + "";
                    TbRuntimeCurPage.Text = RuntimeCurPage + "";
                    if(DgvRuntimeHistory.Rows.Count < PAGE_SIZE)
                    {
                        UpdateDataGridViewRow(DgvRuntimeHistory, recorder);
                    }
                });

                UpdateRuntimeHistoryProgressBar(RuntimeHistoryList.Count, DeviceInfo.GetInstance().RunHistoryNum);
            }
        }

        /// <summary>
        /// Ceiling division. For example, 250 records give 2 + 1 = 3 pages, 200 records give 2, and
        /// 0 records give 0.
        /// </summary>
        private int CalcPageNumber(int count)
        {
            return (count / PAGE_SIZE) + (((count % PAGE_SIZE) != 0) ? 1 : 0);
        }

        /// <summary>
        /// 运行数据上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRuntimePrePage_Click(object sender, EventArgs e)
        {
            // Page 1 is the lower limit; at or below it the click does nothing.
            if (RuntimeCurPage <= 1) return;
            RuntimeCurPage--;
            TbRuntimeCurPage.Text = RuntimeCurPage + "";
            ChangeRuntimeDataGridViewPage(RuntimeCurPage);
        }

        /// <summary>
        /// 运行数据下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnRuntimeNextPage_Click(object sender, EventArgs e)
        {
            // Stops at the last page. With no records, page 1 is already at or past the page count
            // of 0, so nothing happens.
            if (RuntimeCurPage >= RuntimePageNumber) return;
            RuntimeCurPage++;
            TbRuntimeCurPage.Text = RuntimeCurPage + "";
            ChangeRuntimeDataGridViewPage(RuntimeCurPage);
        }

        /// <summary>
        /// 告警数据上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWarnPrePage_Click(object sender, EventArgs e)
        {
            // Lower limit for the warning pages, the same as for the runtime pages.
            if (WarnCurPage <= 1) return;
            WarnCurPage--;
            TbWarnCurPage.Text = WarnCurPage + "";
            ChangeWarnDataGridViewPage(WarnCurPage);
        }

        /// <summary>
        /// 告警数据下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWarnNextPage_Click(object sender, EventArgs e)
        {
            // Upper limit for the warning pages, the same as for the runtime pages.
            if (WarnCurPage >= WarnPageNumber) return;
            WarnCurPage++;
            TbWarnCurPage.Text = WarnCurPage + "";
            ChangeWarnDataGridViewPage(WarnCurPage);
        }

        /// <summary>
        /// Adds an empty row and copies ColumnData by position into each grid column, so the record
        /// needs at least as many entries as the grid has columns.
        /// </summary>
        private void UpdateDataGridViewRow(DataGridView dgv, Record recorder)
        {
            int index = dgv.Rows.Add();
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                dgv.Rows[index].Cells[i].Value = recorder.ColumnData[i];
            }
        }

        /// <summary>
        /// Called from UI handlers but still queued. For example, page 3 with 250 records gives
        /// startIndex 200 and maxIndex min(300, 250) = 250, so records 201 to 250 are shown.
        /// </summary>
        private void ChangeRuntimeDataGridViewPage(int pageIndex)
        {
            runOnUiThread(() =>
            {
                DgvRuntimeHistory.Rows.Clear();
                int startIndex = (pageIndex - 1) * PAGE_SIZE;
                int maxIndex = startIndex + PAGE_SIZE > RuntimeHistoryList.Count ? RuntimeHistoryList.Count : startIndex + PAGE_SIZE;
                lock (RuntimeHistoryListLock)
                {
                    for (int i = startIndex; i < maxIndex; i++)
                    {
                        UpdateDataGridViewRow(DgvRuntimeHistory, RuntimeHistoryList[i]);
                    }
                }
            });
        }

        /// <summary>
        /// Same range calculation as ChangeRuntimeDataGridViewPage, applied to the warning list and
        /// grid.
        /// </summary>
        private void ChangeWarnDataGridViewPage(int pageIndex)
        {
            runOnUiThread(() =>
            {
                DgvWarnHistory.Rows.Clear();
                int startIndex = (pageIndex - 1) * PAGE_SIZE;
                int maxIndex = startIndex + PAGE_SIZE > WarnHistoryList.Count ? WarnHistoryList.Count : startIndex + PAGE_SIZE;
                lock (WarnHistoryListLock)
                {
                    for (int i = startIndex; i < maxIndex; i++)
                    {
                        UpdateDataGridViewRow(DgvWarnHistory, WarnHistoryList[i]);
                    }
                }
            });
        }

        /// <summary>
        /// int.Parse throws on empty or non-numeric text, and the exception is ignored. A page
        /// below 1 or above RuntimePageNumber is ignored too, so the grid only changes for a valid
        /// page.
        /// </summary>
        private void BtnRuntimePageJump_Click(object sender, EventArgs e)
        {
            String pageStr = TbRuntimePageJump.Text;
            try
            {
                int jumpPage = int.Parse(pageStr);
                if (jumpPage < 1 || jumpPage > RuntimePageNumber) return;

                RuntimeCurPage = jumpPage;
                TbRuntimeCurPage.Text = RuntimeCurPage + "";
                ChangeRuntimeDataGridViewPage(RuntimeCurPage);
            }
            catch (Exception excep)
            {
            }
        }

        /// <summary>
        /// Same parsing and range rules as BtnRuntimePageJump_Click, checked against
        /// WarnPageNumber.
        /// </summary>
        private void BtnWarnPageJump_Click(object sender, EventArgs e)
        {
            String pageStr = TbWarnPageJump.Text;
            try
            {
                int jumpPage = int.Parse(pageStr);
                if (jumpPage < 1 || jumpPage > WarnPageNumber) return;

                WarnCurPage = jumpPage;
                TbWarnCurPage.Text = WarnCurPage + "";
                ChangeWarnDataGridViewPage(WarnCurPage);
            }
            catch (Exception excep)
            {
            }
        }

        /// <summary>
        /// 清空正常数据历史记录
        /// </summary>
        public void ClearRuntimeHistoryList()
        {
            // Takes the same lock as AddRuntimeHistoryRow, so a clear cannot interleave with an
            // add.
            lock (RuntimeHistoryListLock)
            {
                RuntimeHistoryList.Clear();
            }
        }

        /// <summary>
        /// 清空告警数据历史记录
        /// </summary>
        public void ClearWarnHistoryList()
        {
            // Takes the same lock as AddWarnHistoryRow.
            lock (WarnHistoryListLock)
            {
                WarnHistoryList.Clear();
            }
        }

        internal void ChangeViewLanguage(Dictionary<String, String> translation)
        {
            // Applies the translation table to this form's controls on the UI thread.
            runOnUiThread(() =>
            {
                CommonTools.Utils.CsvUtil.TraverseControls(translation, this, true);
            });
        }

        private void TbPassword_TextChanged(object sender, EventArgs e)
        {
            // When the typed text matches the fixed code, the box is emptied and the clear button
            // is shown; it stays visible afterwards. Emptying the box raises this event again, but
            // empty text does not match.
            if ("5678".Equals(TbPassword.Text))
            {
                TbPassword.Text = "";
                BtnClearHistory.Visible = true;
            }
        }

        private void BtnClearHistory_Click(object sender, EventArgs e)
        {
            // Only OK passes the request to the controller; this handler does not touch the grids
            // or the caches itself.
            if (CustomMessageBox.Show(
                mPluginController._Translation["messagebox_is_clear_history"],
                mPluginController._Translation["messagebox_notice"],
                mPluginController._Translation["ok"],
                mPluginController._Translation["cancel"],
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                mPluginController.ClearHistory();
            }
        }

        /// <summary>
        /// Wired to the runtime grid's CellContentClick, but has no body, so clicks on cells do
        /// nothing.
        /// </summary>
        private void DgvRuntimeHistory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }
    }
}
