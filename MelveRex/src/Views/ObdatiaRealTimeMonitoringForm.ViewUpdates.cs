/*
 * Shows live battery data on the monitoring form: controllers call the public update methods, and
 * most of them hand their control changes to runOnUiThread, which queues the work on the form's UI
 * thread with BeginInvoke. Two counters, _lastShowTempCount and _lastShowVoltageCount, remember
 * how many cells the previous frame showed, so that leftover boxes can be cleared and balance bits
 * can be limited to visible cells. Label colours come either from thresholds in the
 * WarnCriticalValue singleton or from its warn and fault flags. A hardware profile stored by
 * ApplyHardwareProfile switches the visibility of some controls and resizes the cell panel through
 * ApplyCellModuleLayout, and OnShown applies that layout again. The button, combo box and checkbox
 * handlers pass user actions to mPluginController, which reports results back through
 * UpdateSerialPortState and UpdateSendDataState.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BMS_PC_Display.Core;
using CommonTools;
using MelveRex.Bean;
using MelveRex.Controllers;
using MelveRex.Utils;

namespace MelveRex.Views
{
    public partial class ObdatiaRealTimeMonitoringForm : Form, BMS_PC_Display.Core.IProductTypeForm
    {
        #region IProductTypeForm
        /// <summary>
        /// 更新加载数据状态
        /// </summary>
        /// <param name="success">true: 加载成功，false: 加载失败</param>
        public void UpdateLoadDataState(bool success)
        {
            // Only the log line runs on the caller's thread; the lookup of "pb_success" or
            // "pb_fail" and the repaint happen later, inside the posted delegate on the UI thread.
            Log.Debug(TAG, "更新进度内容: " + success.ToString());
            this.runOnUiThread(delegate { PbLoadProgress.Text = success ? _translation["pb_success"] : _translation["pb_fail"]; PbLoadProgress.Refresh(); });
        }
        /// <summary>
        /// 更新加载数据进度
        /// </summary>
        /// <param name="progress">进度值，单位为百分比。</param>
        public void UpdateLoadDataProgress(int progress)
        {
            Log.Debug(TAG, "更新进度值: " + progress.ToString());
            // The value is assigned unchanged, so it must lie within the bar's Minimum to Maximum
            // range; otherwise the ProgressBar setter throws when the delegate runs on the UI
            // thread.
            this.runOnUiThread(delegate { PbLoadProgress.Value = progress; });
        }


        /// <summary>
        /// 显示进度条加载动画（在获取硬件信息时使用）
        /// </summary>
        public void ShowProgressBarLoading()
        {
            this.runOnUiThread(delegate { 
                // Marquee style ignores Value and keeps a block moving until ResetProgressBar or
                // ResetProgressBarAfterHardware switches the style back to Continuous.
                PbLoadProgress.Style = ProgressBarStyle.Marquee;
                
                // 使用翻译文本，如果翻译文本不可用则使用默认文本
                string loadingText = "正在获取硬件信息...";
                // The built-in default text is kept when no translation table is loaded or when
                // the table has no "pb_loading_hardware" key.
                if (_translation != null && _translation.ContainsKey("pb_loading_hardware"))
                {
                    loadingText = _translation["pb_loading_hardware"];
                }
                PbLoadProgress.Text = loadingText;
                // MarqueeAnimationSpeed is the delay in milliseconds between animation steps, so
                // 30 gives a fairly fast sweep.
                PbLoadProgress.MarqueeAnimationSpeed = 30;
            });
        }

        /// <summary>
        /// 重置进度条（清除硬件获取状态）
        /// </summary>
        public void ResetProgressBar()
        {
            this.runOnUiThread(delegate { 
                // The determinate style is restored first so that later UpdateLoadDataProgress
                // values are drawn again; then the bar is emptied and its text cleared.
                PbLoadProgress.Style = ProgressBarStyle.Continuous;
                PbLoadProgress.Value = 0;
                PbLoadProgress.Text = "";
            });
        }
        
        /// <summary>
        /// 重置进度条（延长显示时间，确保用户看到结果）
        /// </summary>
        public void ResetProgressBarAfterHardware()
        {
            // 延长显示时间到3秒，确保用户看到处理结果
            var timer = new System.Windows.Forms.Timer();
            // A Windows Forms timer raises Tick on the thread that created it, through that
            // thread's message loop, so this method is meant to be called from a thread that pumps
            // messages.
            timer.Interval = 3000; // 3秒延迟
            timer.Tick += (s, e) =>
            {
                // Stopping and disposing inside the first Tick makes the timer fire once, so the
                // reset happens one time, 3000 ms after the call.
                timer.Stop();
                timer.Dispose();
                // The reset is posted through runOnUiThread, not run inline, so it queues behind
                // any control updates already waiting in the message queue.
                this.runOnUiThread(delegate { 
                    PbLoadProgress.Style = ProgressBarStyle.Continuous;
                    PbLoadProgress.Value = 0;
                    PbLoadProgress.Text = "";
                });
            };
            // Each call creates its own timer, so two calls made close together cause two separate
            // resets about three seconds after each call.
            timer.Start();
        }

        /// <summary>
        /// 更新BMS时间
        /// </summary>
        /// <param name="time"></param>
        public void UpdateBmsTime(string time)
        {
            this.runOnUiThread(delegate { LabBmsTime.Text = time; });
        }

        /// <summary>
        /// 更新各个温度
        /// </summary>
        /// <param name="infos"></param>
        public void UpdateEachTempInfo(List<SingleTemperatureInfo> infos)
        {
            this.runOnUiThread(delegate {
                // Every temperature slot is enabled on each update, even slots past the reported
                // count, whose text is only cleared below. The labels are indexed with the textbox
                // array's length, so the label array must be at least as long.
                for (int i = 0; i < SingleTemperatureTextBox.Length; i++)
                {
                    if (!SingleTemperatureTextBox[i].Enabled)
                        SingleTemperatureTextBox[i].Enabled = true;

                    if (!SingleTemperatureLabels[i].Enabled)
                        SingleTemperatureLabels[i].Enabled = true;
                }
                // Clears text left over from a larger earlier frame. Example: 8 sensors were shown
                // before and 5 now, so slots 5, 6 and 7 are emptied, capped by the array length.
                if (_lastShowTempCount > infos.Count)
                {
                    for (int i = infos.Count; i < Math.Min(_lastShowTempCount, SingleTemperatureTextBox.Length); i++)
                    {
                        if (!string.IsNullOrEmpty(SingleTemperatureTextBox[i].Text))
                            SingleTemperatureTextBox[i].Text = "";
                    }

                }
                // The new count is stored after the clearing step, so the next call compares
                // against this frame.
                if (_lastShowTempCount != infos.Count)
                {
                    _lastShowTempCount = infos.Count;
                }

                // UpdateSingleTemperature is called directly, not posted again, because this code
                // already runs inside the UI-thread delegate. Each info.Index is 1-based.
                foreach (SingleTemperatureInfo info in infos)
                {
                    UpdateSingleTemperature(info.Index, info.Value);
                }
            });
        }

        /// <summary>
        /// 更新各个电压
        /// </summary>
        /// <param name="infos"></param>
        public void UpdateEachVoltageInfo(List<SingleVoltageInfo> infos)
        {
            this.runOnUiThread(delegate {
                // Example: 20 cells were shown before and 16 now, so slots 16 to 19 are disabled,
                // greyed out and emptied. Unlike temperatures, hidden voltage slots are also
                // disabled.
                if (_lastShowVoltageCount > infos.Count)
                {
                    for (int i = infos.Count; i < Math.Min(_lastShowVoltageCount, SingleVoltageTextBoxs.Length); i++)
                    {
                        SingleVoltageTextBoxs[i].Enabled = false;
                        SingleVoltageLabels[i].Enabled = false;
                        if (!string.IsNullOrEmpty(SingleVoltageTextBoxs[i].Text))
                            SingleVoltageTextBoxs[i].Text = "";
                    }
                }
                // UpdateBalance reads this count to decide how many cell labels it recolours.
                if (_lastShowVoltageCount != infos.Count)
                {
                    _lastShowVoltageCount = infos.Count;
                }

                // UpdateSingleVoltage posts its own delegate, so the per-cell text changes run
                // after this delegate returns, queued in list order.
                foreach (SingleVoltageInfo info in infos)
                {
                    UpdateSingleVoltage(info.Index, info.Value);
                }
            });
        }

        /// <summary>
        /// 更新最大压差
        /// </summary>
        /// <param name="data"></param>
        public void UpdateMaxVoltageDiff(string data)
        {
            // TbMaxVolDiff is also written by UpdateVoltageDiff, so whichever of the two runs last
            // decides what the box shows.
            this.runOnUiThread(delegate { ShowTextBox(TbMaxVolDiff, data ); });
        }

        /// <summary>
        /// 更新输出电压
        /// </summary>
        /// <param name="data"></param>
        public void UpdateOutputVoltage(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbOutputVoltage, data); });
        }

        /// <summary>
        /// 更新输出电流
        /// </summary>
        /// <param name="data"></param>
        public void UpdateOutputCurrent(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbOutputCurrent, data); });
        }

        /// <summary>
        /// 更新输出效率
        /// </summary>
        /// <param name="data"></param>
        public void UpdateOutputEfficiency(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbOutputEfficiency, data); });
        }

        /// <summary>
        /// 更新硬件版本
        /// </summary>
        /// <param name="data"></param>
        public void UpdateHardwareVersion(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbHardwareVersion, data);
                // Besides showing the version, this passes the same string to the host form's
                // setHardware, on the UI thread.
                mPluginController.mHostForm.setHardware(data);
            });
        }

        /// <summary>
        /// 更新软件版本
        /// </summary>
        /// <param name="data"></param>
        public void UpdateSoftwareVersion(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbSoftwareVersion, data); });
        }

        /// <summary>
        /// 更新充电器信息
        /// </summary>
        /// <param name="open"></param>
        public void UpdateCharger(bool open)
        {
            // Status indicators show on or off through Enabled: a disabled label is drawn greyed
            // out.
            this.runOnUiThread(delegate {LabCharger.Enabled = open; });
        }

        /// <summary>
        /// 更新充满电信息
        /// </summary>
        /// <param name="open"></param>
        public void UpdateFullCharge(bool open, bool isOldCharger)
        {
            this.runOnUiThread(delegate {
                // Old and new charger reports are kept apart: 1 means reported off and 2 means
                // reported on. Only the source named by isOldCharger is updated.
                if (isOldCharger)
                {
                    fullOldState = open ? 2 : 1;
                }
                if (!isOldCharger)
                    fullNewState = open ? 2 : 1;

                // The full-charge label stays lit while either source last reported on. Example:
                // old charger reports on (fullOldState 2), then new charger reports off
                // (fullNewState 1), and the label stays enabled.
                LabFullCharge.Enabled = fullOldState == 2 || fullNewState == 2;
            });
        }

        /// <summary>
        /// 更新止火信息
        /// </summary>
        /// <param name="open"></param>
        public void UpdateForbidFire(bool open)
        {
            this.runOnUiThread(delegate {
                // The forbid-fire indicator is only driven for the Obdatia product; other
                // products leave it as it was.
                if (mPluginController.mHostForm.GetProductType() == EProductType.Obdatia)
                    LabForbidFire.Enabled = open;
            });
        }

        /// <summary>
        /// 更新放电有效
        /// </summary>
        /// <param name="dischargeValid"></param>
        public void UpdateValidDisCharge(bool dischargeValid)
        {
            this.runOnUiThread(delegate {LabDisChargeValid.Enabled = dischargeValid; });
        }

        /// <summary>
        /// 更新充电有效
        /// </summary>
        /// <param name="chargeValid"></param>
        public void UpdateValidCharge(bool chargeValid)
        {
            this.runOnUiThread(delegate {LabChargeValid.Enabled = chargeValid; });
        }

        /// <summary>
        /// 更新充电配对状态
        /// </summary>
        /// <param name="open"></param>
        public void UpdateChargeMatch(bool open)
        {
            this.runOnUiThread(delegate {
                // Charge pairing is shown only for Obdatia, as with forbid-fire.
                if (mPluginController.mHostForm.GetProductType() == EProductType.Obdatia)
                    LabChargePair.Enabled = open;
            });
        }

        /// <summary>
        /// 更新放电MOS状态
        /// </summary>
        /// <param name="open"></param>
        public void UpdateDischargeMosState(bool open)
        {
            this.runOnUiThread(delegate { LabStateDisChargeMos.Enabled = open; });
        }

        /// <summary>
        /// 更新加热信息
        /// </summary>
        /// <param name="open"></param>
        public void UpdateHeating(bool open)
        {
            this.runOnUiThread(delegate {LabHit.Enabled = open; });
        }

        /// <summary>
        /// 更新限值信息
        /// </summary>
        /// <param name="open"></param>
        public void UpdateLimitingState(bool open)
        {
            this.runOnUiThread(delegate {LabLimiting.Enabled = open; });
        }

        /// <summary>
        /// 更新在用MOS状态
        /// </summary>
        /// <param name="open"></param>
        public void UpdateChargeMosState(bool open)
        {
            this.runOnUiThread(delegate { LabStateChargeMos.Enabled = open; });
        }

        /// <summary>
        /// 更新警告提示信息
        /// </summary>
        public void UpdateWarnNotice(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbWarnNotice, data); });
        }

        /// <summary>
        /// 更新保护提示信息
        /// </summary>
        public void UpdateProtectNotice(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbProtectNotice, data); });
        }

        /// <summary>
        /// 更新故障提示信息
        /// </summary>
        public void UpdateFaultNotice(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbFaultNotice, data); });
        }

        /// <summary>
        /// 更新压差
        /// </summary>
        public void UpdateVoltageDiff(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbMaxVolDiff, data); });
        }

        /// <summary>
        /// 更新最低电压
        /// </summary>
        public void UpdateLowestVoltage(string index, string data)
        {
            this.runOnUiThread(delegate {
                // A null index is shown as an empty box, while the voltage string is passed on
                // unchanged.
                ShowTextBox(TbLowestVolIndex, index ?? "");
                ShowTextBox(TbLowestVol, data);
            });
        }

        /// <summary>
        /// 更新最高电压
        /// </summary>
        public void UpdateHighestVoltage(string index, string data)
        {
            this.runOnUiThread(delegate {
                ShowTextBox(TbHighestVolIndex, index ?? "");
                ShowTextBox(TbHighestVol, data);
            });
        }

        /// <summary>
        /// 更新温度压差
        /// </summary>
        /// <param name="data"></param>
        public void UpdateTemperatureDiff(string data)
        {
            this.runOnUiThread(delegate {
                // The temperature-difference label and box are turned on at the first update. The
                // check before each assignment skips setting the property again once it is already
                // true.
                if(!label52.Enabled)
                    label52.Enabled= true;
                if (!TbTemperatureDiff.Enabled)
                    TbTemperatureDiff.Enabled = true;

                ShowTextBox(TbTemperatureDiff, data);
            });
        }

        /// <summary>
        /// 获取温度颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Color GetAirTemperatureColor(int value)
        {
            // int.MinValue is treated as "no reading" and gives a white background.
            if (value == int.MinValue)
                return Color.White;
            // If either temperature threshold set is marked invalid, no colouring is done.
            if (!WarnCriticalValue.GetInstance().TProtectValid() || !WarnCriticalValue.GetInstance().TWarnValid())
                return Color.White;
            // Protect is checked before warn on each side, so a value past both limits turns red.
            // With illustrative limits AhtWarn 55 and AhtProtect 60, a value of 58 is orange and
            // 61 is red; the low side mirrors this with AltProtect and AltWarn.
            if (value >= WarnCriticalValue.GetInstance().AhtProtect)
                return COLOR_RED;
            else if (value >= WarnCriticalValue.GetInstance().AhtWarn)
                return COLOR_ORANGE;
            else if (value<= WarnCriticalValue.GetInstance().AltProtect)
                return COLOR_RED;
            else if (value <= WarnCriticalValue.GetInstance().AltWarn)
                return COLOR_ORANGE;
            return Color.White;
        }

        /// <summary>
        /// 按硬件配置调整布局：切换外部电池温度与第三模组电压的可见性，
        /// 重新计算单体面板高度，并仅在 R5 时显示输出状态面板。
        /// </summary>
        public void ApplyHardwareProfile(BMS_PC_Display.Core.HardwareProfile profile)
        {
			// The log comes before the comparison, so requests that are then ignored still leave a
			// trace.
			CommonTools.Log.Debug(TAG, "ApplyHardwareProfile: " + profile.ToString() + " (current=" + _tempProfile.ToString() + ")");
            // Unknown never replaces a known layout, and the same profile again does nothing. The
            // comparison reads _tempProfile on the caller's thread, while the new value is stored
            // later inside the UI delegate.
            if (profile == _tempProfile || profile == BMS_PC_Display.Core.HardwareProfile.Unknown)
                return;

            this.runOnUiThread(new Action(delegate {
                _tempProfile = profile;
                // Every profile other than R5 counts as normal.
                bool isR5 = profile == BMS_PC_Display.Core.HardwareProfile.R5;
                bool isNormal = !isR5;

                // 外部电池温度
                TbTemperature6.Visible = !isNormal;
                LabTemperature6.Visible = !isNormal;
                TbTemperatureMos.Visible = !isNormal;
                LabTemperatureMos.Visible = !isNormal;

                // 第三模组电压（第17节起）
                if (SingleVoltageTextBoxs != null && SingleVoltageLabels != null)
                {
                    // Index 16 is the 17th cell, the first of the third module. Slots 16 and up
                    // are hidden on R5 and shown otherwise. Labels are indexed by the textbox
                    // array's length, so both arrays must match.
                    for (int i = 16; i < SingleVoltageTextBoxs.Length; i++)
                    {
                        if (SingleVoltageTextBoxs[i] != null)
                            SingleVoltageTextBoxs[i].Visible = isNormal;
                        if (SingleVoltageLabels[i] != null)
                            SingleVoltageLabels[i].Visible = isNormal;
                    }
                }

                // The cell panel is resized before the output panel becomes visible, because
                // ApplyCellModuleLayout also sets the output panel's Top on R5.
                ApplyCellModuleLayout(isR5);
                // 输出状态面板仅在 R5 显示
                groupBoxOutput.Visible = isR5;
				CommonTools.Log.Debug(TAG, "ApplyHardwareProfile applied: isR5=" + isR5.ToString()
					+ ", groupBox2.Bounds=" + groupBox2.Bounds.ToString()
					+ ", groupBoxOutput.Bounds=" + groupBoxOutput.Bounds.ToString()
					+ ", groupBoxOutput.Visible=" + groupBoxOutput.Visible.ToString());
            }));
        }

        /// <summary>
        /// 动态布局：以 groupBox3 上沿为界推导单体面板高度；R5 时先为输出状态面板留出空间，
        /// 并将输出状态面板放在单体面板下方。推导高度过小时跳过并记日志。
        /// </summary>
        private void ApplyCellModuleLayout(bool isR5)
        {
            // Example: groupBox3.Top 600, OUTPUT_BOX_GAP 6, groupBoxOutput.Height 80,
            // groupBox2.Top 100. Normal: 594 − 100 gives height 494. R5: 594 − 86 = 508, then 508
            // − 100 gives height 408.
            int targetHeight = groupBox3.Top - OUTPUT_BOX_GAP;
            if (isR5)
                targetHeight -= groupBoxOutput.Height + OUTPUT_BOX_GAP;
            int height = targetHeight - groupBox2.Top;
            // When the result falls below MIN_CELL_MODULE_HEIGHT, nothing is moved or resized;
            // only a warning with the inputs is logged.
            if (height < MIN_CELL_MODULE_HEIGHT)
            {
                CommonTools.Log.Warn(TAG, "ApplyCellModuleLayout: 推导高度异常("
                    + height.ToString() + " < " + MIN_CELL_MODULE_HEIGHT.ToString()
                    + "), 本帧跳过压缩。isR5=" + isR5.ToString()
                    + ", groupBox2.Top=" + groupBox2.Top.ToString()
                    + ", groupBox3.Top=" + groupBox3.Top.ToString()
                    + ", groupBoxOutput.Height=" + groupBoxOutput.Height.ToString());
                return;
            }

            // Continuing the example, the output panel's Top becomes 100 + 408 + 6 = 514, so its
            // bottom at 594 leaves exactly one gap above groupBox3.
            if (isR5)
                groupBoxOutput.Top = groupBox2.Top + height + OUTPUT_BOX_GAP;

            // 依次用 Height、SetBounds、Size 设置高度并校验
            groupBox2.Height = height;
            // The result of the plain Height assignment is read back. If the control reports
            // another height, a second attempt uses SetBounds limited to the Height component.
            if (groupBox2.Height != height)
            {
                CommonTools.Log.Warn(TAG, "ApplyCellModuleLayout: Height 赋值未生效("
                    + groupBox2.Height.ToString() + " != " + height.ToString()
                    + "), 改用 SetBounds 重试");
                groupBox2.SetBounds(groupBox2.Left, groupBox2.Top,
                    groupBox2.Width, height, BoundsSpecified.Height);
            }
            // A third and last attempt sets the whole Size, keeping the current width.
            if (groupBox2.Height != height)
            {
                CommonTools.Log.Warn(TAG, "ApplyCellModuleLayout: SetBounds 仍未生效, 改用 Size 重试");
                groupBox2.Size = new Size(groupBox2.Width, height);
            }
            // Invalidate(true) also marks child controls, and Update makes the form paint the
            // invalidated area right away rather than at the next idle paint.
            groupBox2.Invalidate(true);
            this.Invalidate(true);
            this.Update();

            // The GROUPBOX_CELL_HEIGHT constants appear only in this log line, next to the derived
            // height; they do not affect the layout.
            CommonTools.Log.Debug(TAG, "ApplyCellModuleLayout: isR5=" + isR5.ToString()
                + ", targetHeight=" + height.ToString()
                + ", designHeight=" + (isR5 ? GROUPBOX_CELL_HEIGHT_R5 : GROUPBOX_CELL_HEIGHT_R3).ToString()
                + ", appliedHeight=" + groupBox2.Height.ToString()
                + ", groupBox2=" + groupBox2.Bounds.ToString()
                + ", groupBoxOutput=" + groupBoxOutput.Bounds.ToString()
                + ", groupBox3=" + groupBox3.Bounds.ToString());
            // After all three attempts, any remaining difference is reported as a warning, with
            // the applied and target heights.
            if (groupBox2.Height != height)
                CommonTools.Log.Warn(TAG, "ApplyCellModuleLayout: 高度最终未能压缩, appliedHeight="
                    + groupBox2.Height.ToString() + ", target=" + height.ToString());
        }

        /// <summary>
        /// 窗体显示后按已知硬件配置重新应用布局。
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // With no known profile, the designer layout is left as is.
            if (_tempProfile != BMS_PC_Display.Core.HardwareProfile.Unknown)
            {
                bool isR5 = _tempProfile == BMS_PC_Display.Core.HardwareProfile.R5;
                ApplyCellModuleLayout(isR5);
                groupBoxOutput.Visible = isR5;
                // BeginInvoke runs the layout once more after the current message handling ends.
                // It rereads _tempProfile, so a profile stored in the meantime is the one applied.
                BeginInvoke((MethodInvoker)(() => {
                    if (_tempProfile != BMS_PC_Display.Core.HardwareProfile.Unknown)
                        ApplyCellModuleLayout(_tempProfile == BMS_PC_Display.Core.HardwareProfile.R5);
                    LogOutputLabelBounds();
                }));
            }
        }

        /// <summary>
        /// Writes the bounds of the three output labels and their parent panel to the log at Warn
        /// level, with "&lt;null&gt;" for any control not present.
        /// </summary>
        private void LogOutputLabelBounds()
        {
            CommonTools.Log.Warn(TAG, "output labels: V=" + DescribeLabel(LabOutputVoltage)
                + " I=" + DescribeLabel(LabOutputCurrent)
                + " E=" + DescribeLabel(LabOutputEfficiency)
                + " parent=" + (groupBoxOutput == null ? "<null>" : groupBoxOutput.Bounds.ToString()));
        }

        /// <summary>
        /// Builds a one-line summary of a label: bounds, font size (formatted "0.##", so 9 gives
        /// "9" and 10.5 gives "10.5"), two text-width measurements, the derived text start and
        /// visibility.
        /// </summary>
        private static string DescribeLabel(System.Windows.Forms.Label label)
        {
            if (label == null)
                return "<null>";
            // Null text is measured as an empty string, so the measuring calls always get a value.
            string text = label.Text ?? string.Empty;
            // NoPadding measures only the glyph run. The unlimited proposed size together with
            // SingleLine keeps the text from wrapping, so the width is for one line.
            Size ink = System.Windows.Forms.TextRenderer.MeasureText(
                text, label.Font, new Size(int.MaxValue, int.MaxValue),
                System.Windows.Forms.TextFormatFlags.SingleLine | System.Windows.Forms.TextFormatFlags.NoPadding);
            Size paddedNeed = System.Windows.Forms.TextRenderer.MeasureText(
                text, label.Font, new Size(int.MaxValue, int.MaxValue),
                System.Windows.Forms.TextFormatFlags.SingleLine);
            // Gives where padded text would start if it ended at the right edge. Example:
            // Bounds.Right 200 and padded width 46 give textLeft 154.
            int textLeft = label.Bounds.Right - paddedNeed.Width;
            return label.Bounds.ToString()
                + "/font" + label.Font.Size.ToString("0.##")
                + "/ink" + ink.Width.ToString()
                + "/need" + paddedNeed.Width.ToString()
                + "/textLeft" + textLeft.ToString()
                + "/vis" + label.Visible.ToString();
        }

        /// <summary>
        /// 更新空气温度
        /// </summary>
        public void UpdateAirTemperature(string data)
        {
            this.runOnUiThread(delegate {

                // The air-temperature reading uses the seventh temperature box and label.
                var tb = TbTemperature7;
                var lb = LabTemperature7;
                if (!tb.Enabled)
                    tb.Enabled = true;
                
                if (!lb.Enabled)
                    lb.Enabled = true;

                // Colour comes from the warn and fault flags, not from the numeric reading. Warn
                // is tested first, so when both flags are set the label is orange, not red.
                var isWarn = Param.IsAirTemperatureWarn(WarnCriticalValue.GetInstance().WarnValue);
                var isProtect = Param.IsAirTemperatureProtect(WarnCriticalValue.GetInstance().FaultValue);
                lb.BackColor = isWarn ? COLOR_ORANGE : (isProtect ? COLOR_RED : Color.White);
                ShowTextBox(tb, data);
            });
        }

        /// <summary>
        /// 获取MOS温度颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Color GetMosTemperatureColor(int value)
        {
            // Same "no reading" sentinel and validity checks as the other temperature colour
            // methods.
            if (value == int.MinValue)
                return Color.White;

            if (!WarnCriticalValue.GetInstance().TWarnValid() || !WarnCriticalValue.GetInstance().TProtectValid())
                return Color.White;

            // Only the high side is checked here; no low threshold applies, so a low reading stays
            // white.
            if (value >= WarnCriticalValue.GetInstance().MhtProtect)
                return COLOR_RED;
            else if (value >= WarnCriticalValue.GetInstance().MhtWarn)
                return COLOR_ORANGE;
            return Color.White;
        }

        /// <summary>
        /// 更新MOS温度
        /// </summary>
        public void UpdateMosTemperature(string data)
        {
            this.runOnUiThread(delegate {

                var tb = TbTemperature5;
                var lb = LabTemperature5;

                if (!tb.Enabled)
                    tb.Enabled = true;

                if (!lb.Enabled)
                    lb.Enabled = true;

                var isWarn = Param.IsMosTemperatureWarn(WarnCriticalValue.GetInstance().WarnValue);
                var isProtect = Param.IsMosTemperatureProtect(WarnCriticalValue.GetInstance().FaultValue);
                lb.BackColor = isWarn ? COLOR_ORANGE : (isProtect ? COLOR_RED : Color.White);
                ShowTextBox(tb, data);
                
            });
        }

        /// <summary>
        /// 更新外部电池温度1
        /// </summary>
        /// <param name="data"></param>
        public void UpdatePmosTemperature(string data)
        {
            this.runOnUiThread(delegate {
                if (!TbTemperature6.Enabled)
                    TbTemperature6.Enabled = true;

                if (!LabTemperature6.Enabled)
                    LabTemperature6.Enabled = true;


                // The background is reset to white on every update; no threshold is applied to
                // this reading.
                LabTemperature6.BackColor = Color.White;

                ShowTextBox(TbTemperature6, data);
            });
        }

        /// <summary>
        /// 更新外部电池温度2
        /// </summary>
        /// <param name="data"></param>
        public void UpdateHeatTemperature(string data)
        {
            this.runOnUiThread(delegate {
                if (!TbTemperatureMos.Enabled)
                    TbTemperatureMos.Enabled = true;

                if (!LabTemperatureMos.Enabled)
                    LabTemperatureMos.Enabled = true;

                // As with UpdatePmosTemperature, the label is always reset to white and only the
                // text changes.
                LabTemperatureMos.BackColor = Color.White;

                ShowTextBox(TbTemperatureMos, data);
            });
        }

        /// <summary>
        /// 获取温度颜色
        /// </summary>
        /// <param name="type">1：放电，2：充电</param>
        /// <param name="value"></param>
        /// <returns></returns>
        private Color GetVoltageTemperatureColor(int type, int value)
        {
            if (value == int.MinValue)
                return Color.White;

            if (!WarnCriticalValue.GetInstance().TProtectValid() || !WarnCriticalValue.GetInstance().TWarnValid())
                return Color.White;

            // type selects the threshold set: 1 uses the discharge limits (Dht/Dlt) and 2 the
            // charge limits (Cht/Clt). Any other value gives white. Within each set, protect is
            // checked before warn, as in GetAirTemperatureColor.
            if (type == 1)
            {
                if (value >= WarnCriticalValue.GetInstance().DhtProtect)
                    return COLOR_RED;
                else if (value >= WarnCriticalValue.GetInstance().DhtWarn)
                    return COLOR_ORANGE;
                else if(value <= WarnCriticalValue.GetInstance().DltProtect)
                    return COLOR_RED;
                else if (value <= WarnCriticalValue.GetInstance().DltWarn)
                    return COLOR_ORANGE;
                return Color.White;
            }
            else if (type == 2)
            {
                if (value >= WarnCriticalValue.GetInstance().ChtProtect)
                    return COLOR_RED;
                else if (value >= WarnCriticalValue.GetInstance().ChtWarn)
                    return COLOR_ORANGE;
                else if (value <= WarnCriticalValue.GetInstance().CltProtect)
                    return COLOR_RED;
                else if (value <= WarnCriticalValue.GetInstance().CltWarn)
                    return COLOR_ORANGE;
                return Color.White;
            }
            else
                return Color.White;
        }

        /// <summary>
        /// 更新单个温度
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        private void UpdateSingleTemperature(int index, string data)
        {
            // Converts the 1-based sensor index to an array slot: index 1 becomes slot 0.
            index--;
            // Slots at or past the label array's length are ignored, so extra sensors are dropped
            // without error.
            if (index >= SingleTemperatureLabels.Length)
                return;
            
            if (!SingleTemperatureLabels[index].Enabled)
                SingleTemperatureLabels[index].Enabled = true;

            if (!SingleTemperatureTextBox[index].Enabled)
                SingleTemperatureTextBox[index].Enabled = true;


            ShowTextBox(SingleTemperatureTextBox[index], data);

            // ChargeState is passed as the type for GetVoltageTemperatureColor, so the same
            // reading can be coloured against the charge or discharge limits depending on the
            // battery's current state.
            var val = WarnCriticalValue.GetInstance().ChargeState;
            var color = GetVoltageTemperatureColor(val, data.ParseSafe());
            SingleTemperatureLabels[index].BackColor = color;
        }

        /// <summary>
        /// 获取电压颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Color GetSingleVoltageColor(int value)
        {
            // Voltage readings use WarnCriticalValue.INVALID as their "no reading" value, unlike
            // the int.MinValue used by the temperature and total-voltage colour methods.
            if (value == WarnCriticalValue.INVALID)
                return Color.White;

            if (!WarnCriticalValue.GetInstance().VolProtectValid() || !WarnCriticalValue.GetInstance().VolWarnValid())
                return Color.White;

            // Over-voltage (Cov) is checked before under-voltage (Cuv), and protect before warn on
            // each side, so a value past the protect limit is red even though it also passes the
            // warn limit.
            if (value >= WarnCriticalValue.GetInstance().CovProtect)
                return COLOR_RED;
            else if (value >= WarnCriticalValue.GetInstance().CovWarn)
                return COLOR_ORANGE;
            else if (value <= WarnCriticalValue.GetInstance().CuvProtect)
                return COLOR_RED;
            else if (value <= WarnCriticalValue.GetInstance().CuvWarn)
                return COLOR_ORANGE;
            return Color.White;
        }


        /// <summary>
        /// 更新均衡数据
        /// </summary>
        /// <param name="balance"></param>
        public void UpdateBalance(int balance)
        {
            this.runOnUiThread(delegate {
               
                // For Brivador the raw mask is also written to the console; the assignment repeats
                // the one made for every product below.
                if (mPluginController.mHostForm.GetProductType() == EProductType.Brivador)
                {
                    System.Console.WriteLine($"Balance: {balance}");
                    LabBalance.Enabled = balance != 0;
                }
                    
                // Set for every product type; the Brivador branch above only adds console output
                // before the same assignment.
                LabBalance.Enabled = balance != 0;

                for (int i = 0; i < SingleVoltageLabels.Length; i++)
                {
                    // Only cells shown in the last voltage frame are recoloured; labels past
                    // _lastShowVoltageCount keep their colour.
                    if (i >= _lastShowVoltageCount)
                        break;
                    // Shift binds tighter than &, so this reads bit i of the mask. Example:
                    // balance 5 (binary 101) marks cells 1 and 3 orange and cell 2 white.
                    var isBalance = (balance >> i & 1);
                    SingleVoltageLabels[i].BackColor = isBalance == 1 ? COLOR_ORANGE : Color.White;
                }
            });
        }

        /// <summary>
        /// 更新各个单体压
        /// </summary>
        /// <param name="index">索引值</param>
        /// <param name="data">电压值</param>
        private void UpdateSingleVoltage(int index, string data)
        {
            this.runOnUiThread(
                new Action(delegate {
                    try
                    {
                        // The 1-based cell index becomes an array slot. Any exception from an
                        // index outside the arrays is caught below and logged, so it does not
                        // reach the message loop.
                        var array = index - 1;
                        ShowTextBox(SingleVoltageTextBoxs[array], data);
                        SingleVoltageTextBoxs[array].Enabled = true;
                        SingleVoltageLabels[array].Enabled = true;
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and dropped; the other cells in the frame still
                        // update, because each one runs in its own posted delegate.
                        Log.Error(TAG, "UpdateSingleVoltage 出现异常: " + e.ToString());
                    }
                })
            );
        }

        /// <summary>
        /// 更新剩余电量
        /// </summary>
        /// <param name="data"></param>
        public void UpdateRemainingCap(string data)
        {
            this.runOnUiThread(delegate 
            {
                ShowTextBox(TbRemainingCap, data); 
            });
        }

        /// <summary>
        /// 更新满充电量
        /// </summary>
        /// <param name="data"></param>
        public void UpdateFullCap(string data)
        {
            this.runOnUiThread(delegate {
                ShowTextBox(TbFullCap, data);
            });
        }

        /// <summary>
        /// 修改串口按钮显示
        /// </summary>
        /// <param name="isConnect"></param>
        private void ChangeSpConnectDisplay(bool isConnect)
        {
            // Both this method and ChangeMonitorButtonDisplay set BtnSerialPort.Enabled, so
            // whichever runs last decides the button's state.
            BtnSerialPort.Enabled = !isConnect;
            // Translated captions are used only when both keys exist; otherwise both texts come
            // from the built-in constants, so the two states never mix languages.
            if (_translation != null && _translation.ContainsKey(STR_OPEN_SERIALPORT_KEY) && _translation.ContainsKey(STR_CLOSE_SERIALPORT_KEY))
            {
                BtnSerialPort.Text = isConnect ? _translation[STR_CLOSE_SERIALPORT_KEY] : _translation[STR_OPEN_SERIALPORT_KEY];
            }
            else
            {
                BtnSerialPort.Text = isConnect ? STR_CLOSE_SERIALPORT : STR_OPEN_SERIALPORT;
            }
        }

        /// <summary>
        /// 更新串口连接状态
        /// </summary>
        /// <param name="isConnect"></param>
        public void UpdateSerialPortState(bool isConnect)
        {
            this.runOnUiThread(delegate {
                // _isConnect is written only here, on the UI thread.
                _isConnect = isConnect;
                ChangeSpConnectDisplay(_isConnect);
                // Monitoring can be started only while connected, and the port and baud-rate
                // choices are locked until the port closes.
                BtnMonitor.Enabled = isConnect;
                CbSerialPort.Enabled = !isConnect;
                CbBaudRate.Enabled = !isConnect;
                if (isConnect)
                {
                    // 串口连接成功后自动开始监控并发送请求，使用强制启动标志
                    var result = mPluginController.StartMonitoring(true);
                    // The monitoring result is posted again through UpdateSendDataState. Its
                    // ChangeMonitorButtonDisplay sets BtnSerialPort.Enabled to the opposite of the
                    // result, so if monitoring does not start, the port button becomes usable
                    // again after this method disabled it.
                    UpdateSendDataState(result);
                }
            });
        }

        /// <summary>
        /// 更新DTU标志位
        /// </summary>
        /// <param name="data"></param>
        public void UpdateDtuSw(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbDtuSw, data); });
        }

        /// <summary>
        /// 更新GPS信息 (界面没有GPS显示控件, 只记录日志)
        /// </summary>
        public void UpdateGpsInfo(Dictionary<string, string> data)
        {
            // Runs on the caller's thread and touches no control. string.Join over the dictionary
            // prints each pair in KeyValuePair form, "[key, value]".
            Log.Debug(TAG, "更新GPS信息: " + string.Join(", ", data));
        }

        /// <summary>
        /// 更新循环次数
        /// </summary>
        /// <param name="data"></param>
        public void UpdateRecycleTime(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbRecycleTime, data); });
        }

        /// <summary>
        /// 更新SOH
        /// </summary>
        /// <param name="data"></param>
        public void UpdateSoh(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbSOH, data);  });
        }

        /// <summary>
        /// 更新SOC
        /// </summary>
        /// <param name="data"></param>
        public void UpdateSoc(string data)
        {
            this.runOnUiThread(delegate {
                ShowTextBox(TbSOC, data);
            });
        }


        /// <summary>
        /// 更新总电流
        /// </summary>
        /// <param name="data"></param>
        public void UpdateTotalCurrent(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbTotalCurrent, data); });
        }

        /// <summary>
        /// 获取总电压颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Color GetTotalVoltageColor(int value)
        {
            if (value == int.MinValue)
                return Color.White;

            if (!WarnCriticalValue.GetInstance().VolProtectValid() || !WarnCriticalValue.GetInstance().VolWarnValid())
                return Color.White;

            if (value >= WarnCriticalValue.GetInstance().PovProtect)
                return COLOR_RED;
            else if (value >= WarnCriticalValue.GetInstance().PovWarn)
                return COLOR_ORANGE;
            else if (value <= WarnCriticalValue.GetInstance().PuvProtect)
                return COLOR_RED;
            else if (value <= WarnCriticalValue.GetInstance().PuvWarn)
                return COLOR_ORANGE;

            return Color.White;
        }

        /// <summary>
        /// 更新总电压
        /// </summary>
        /// <param name="data"></param>
        public void UpdateTotalVoltage(string data)
        {
            this.runOnUiThread(delegate {
                // The parsed value is divided by 1000.00, a double, so no integer truncation
                // occurs. Example: data parsing to 52340 is shown as "52.34".
                var num = data.ParseSafe();
                ShowTextBox(TbTotalVoltage, (num / 1000.00).ToString("0.00"));

                // As with the temperature labels, the colour comes from the warn and fault flags,
                // and warn takes precedence when both are set.
                var isWarn = Param.IsTotalVoltageWarn(WarnCriticalValue.GetInstance().WarnValue);
                var isProtect = Param.IsTotalVoltageProtect(WarnCriticalValue.GetInstance().FaultValue);
                LabTotalVoltage.BackColor = isWarn ? COLOR_ORANGE : (isProtect ? COLOR_RED : Color.White);
            });
        }

        /// <summary>
        /// 更新固件版本
        /// </summary>
        /// <param name="data"></param>
        public void UpdateFirmware(string data)
        {
            this.runOnUiThread(delegate {
                ShowTextBox(TbFirmware, data);
            });
        }

        /// <summary>
        /// 更新最后一次更新内容的时间
        /// </summary>
        /// <param name="data"></param>
        public void UpdateLastUpdateTime(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbLastUpdateTime, data); });
        }

        /// <summary>
        /// 更新设备SN
        /// </summary>
        /// <param name="data"></param>
        public void UpdateDeviceSn(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbSn2, data); });
        }

        /// <summary>
        /// 更新电池标识
        /// </summary>
        /// <param name="data"></param>
        public void UpdateIdentifier(string data)
        {
            this.runOnUiThread(delegate { ShowTextBox(TbBatteryCode, data); });
        }

        /// <summary>
        /// Queues the action on the thread that owns the form's handle and returns at once, without
        /// waiting. Calls posted from one thread run in the order they were posted. BeginInvoke
        /// needs the window handle to exist, so these updates only work after the form has been
        /// created.
        /// </summary>
        public void runOnUiThread(Action action)
        {
            // The wrapper lets the anonymous delegates passed by the update methods go through
            // BeginInvoke as a MethodInvoker.
            this.BeginInvoke((MethodInvoker)delegate {
                action.Invoke();
            });
        }
        #endregion
        #region 事件处理
        /// <summary>
        /// 串口按钮点击监听器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSerialPort_Click(object sender, System.EventArgs e)
        {
            // An empty or whitespace port name does nothing. Otherwise the trimmed port and
            // baud-rate texts go to the controller, which reports the result through
            // UpdateSerialPortState.
            string item = CbSerialPort.Text.Trim();
            if (string.IsNullOrEmpty(item))
                return;

            mPluginController.startOrStopSerialPort(item, this.CbBaudRate.Text.Trim());
        }

        /// <summary>
        /// 修改发送数据主动按钮的显示内容
        /// </summary>
        /// <param name="isMonitoring"></param>
        private void ChangeMonitorButtonDisplay(bool isMonitoring)
        {
            // The serial-port button is disabled while monitoring runs and enabled again when it
            // stops.
            BtnSerialPort.Enabled = !isMonitoring;
            
            // 使用翻译文本，如果翻译文本不可用则使用默认文本
            if (_translation != null && _translation.ContainsKey(STR_START_MONITOR_KEY) && _translation.ContainsKey(STR_STOP_MONITOR_KEY))
            {
                BtnMonitor.Text = isMonitoring ? _translation[STR_STOP_MONITOR_KEY] : _translation[STR_START_MONITOR_KEY];
            }
            else
            {
                BtnMonitor.Text = isMonitoring ? STR_STOP_MONITOR : STR_START_MONITOR;
            }
        }

        /// <summary>
        /// 更新数据发送状态
        /// </summary>
        /// <param name="isMonitoring"></param>
        public void UpdateSendDataState(bool isMonitoring)
        {
            // The flag and the button captions are changed together on the UI thread, so
            // _isMonitoring and the shown caption match.
            this.runOnUiThread(delegate { 
                this._isMonitoring = isMonitoring;
                ChangeMonitorButtonDisplay(_isMonitoring);
            });
        }

        /// <summary>
        /// 发送数据按钮点击
        /// </summary>
        private void BtnMonitor_Click(object sender, EventArgs e)
        {
            // Unlike the call made after connecting, this passes no force flag; the controller's
            // returned state decides what the button shows.
            var result = mPluginController.StartMonitoring();
            UpdateSendDataState(result);
        }

        /// <summary>
        /// 发送数据间隔下拉选择框被选中
        /// </summary>
        private void CbIntervalTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = CbIntervalTime.SelectedIndex;
            // The selected position is used as an index into the controller's interval list, so
            // the combo box items must be in the same order as that list.
            mPluginController.UpdateSendDataInterval((int)mPluginController.CommunicateMethod.GetIntervalTime()[selectedIndex]);
        }

        /// <summary>
        /// 操作面板的“轮询”状态改变
        /// </summary>
        private void pollingCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = pollingCheckbox.Checked;
            // While polling is on, the pack group box is disabled, and the controller is told
            // about the new mode on every change of the checkbox.
            GbPack.Enabled = !isChecked;
            mPluginController.SetPollingMode(isChecked);
        }

        #endregion
    }
}
