/*
 * Backs the calibration screen of the main form. InitView collects the numbered designer controls
 * into per-channel arrays: 30 voltage strings, 8 temperature points (six sensors, then air and
 * MOS) and one current input. Button clicks pass a zero-based channel index to the plugin
 * controller, which runs the calibration. The controller reports back through the public Update
 * and Clear methods, and each of them posts its control change through runOnUiThread.
 * SaveStandardValues reads the same arrays through the Get methods and writes the entered
 * standards, the serial-port settings and the factory-mode values to an INI file.
 */
using BMS_PC_Display;
using BMS_PC_Display.Core;
using CommonTools.COMMON;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelmeNex.Controllers;
using System.IO;
using PelmeNex.Views;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {

        /// <summary>
        /// Fills each control array slot by slot, so position i in every voltage array is string i
        /// and position i in every temperature array is the same sensor. The loops below iterate
        /// over each array's Length and index every element, so all slots must be assigned before
        /// the handlers are attached.
        /// </summary>
        private void InitView()
        {
            //标准电压
            _standardVolTextBoxes[0] = TbStandardVol0;
            _standardVolTextBoxes[1] = TbStandardVol1;
            _standardVolTextBoxes[2] = TbStandardVol2;
            _standardVolTextBoxes[3] = TbStandardVol3;
            _standardVolTextBoxes[4] = TbStandardVol4;
            _standardVolTextBoxes[5] = TbStandardVol5;
            _standardVolTextBoxes[6] = TbStandardVol6;
            _standardVolTextBoxes[7] = TbStandardVol7;
            _standardVolTextBoxes[8] = TbStandardVol8;
            _standardVolTextBoxes[9] = TbStandardVol9;
            _standardVolTextBoxes[10] = TbStandardVol10;
            _standardVolTextBoxes[11] = TbStandardVol11;
            _standardVolTextBoxes[12] = TbStandardVol12;
            _standardVolTextBoxes[13] = TbStandardVol13;
            _standardVolTextBoxes[14] = TbStandardVol14;
            _standardVolTextBoxes[15] = TbStandardVol15;
            _standardVolTextBoxes[16] = TbStandardVol16;
            _standardVolTextBoxes[17] = TbStandardVol17;
            _standardVolTextBoxes[18] = TbStandardVol18;
            _standardVolTextBoxes[19] = TbStandardVol19;
            _standardVolTextBoxes[20] = TbStandardVol20;
            _standardVolTextBoxes[21] = TbStandardVol21;
            _standardVolTextBoxes[22] = TbStandardVol22;
            _standardVolTextBoxes[23] = TbStandardVol23;
            _standardVolTextBoxes[24] = TbStandardVol24;
            _standardVolTextBoxes[25] = TbStandardVol25;
            _standardVolTextBoxes[26] = TbStandardVol26;
            _standardVolTextBoxes[27] = TbStandardVol27;
            _standardVolTextBoxes[28] = TbStandardVol28;
            _standardVolTextBoxes[29] = TbStandardVol29;

            // Attaches the same key filter to all 30 standard-voltage boxes. The total box gets
            // its own handlers instead, because its text is copied into these boxes.
            for (int i = 0; i < _standardVolTextBoxes.Length; i++)
            {
                _standardVolTextBoxes[i].KeyPress += _voltageTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            }

            // The KeyPress handler records the pre-edit text, and TextChanged relies on it to undo
            // an entry that is too long. Both handlers are needed together.
            TbTotalStandardVoltage.KeyPress += TbTotalStandardVoltage_KeyPressed;
            TbTotalStandardVoltage.TextChanged += TbTotalStandardVoltage_TextChanged;

            //测试电压
            _testVolTextBoxes[0] = TbTestVol0;
            _testVolTextBoxes[1] = TbTestVol1;
            _testVolTextBoxes[2] = TbTestVol2;
            _testVolTextBoxes[3] = TbTestVol3;
            _testVolTextBoxes[4] = TbTestVol4;
            _testVolTextBoxes[5] = TbTestVol5;
            _testVolTextBoxes[6] = TbTestVol6;
            _testVolTextBoxes[7] = TbTestVol7;
            _testVolTextBoxes[8] = TbTestVol8;
            _testVolTextBoxes[9] = TbTestVol9;
            _testVolTextBoxes[10] = TbTestVol10;
            _testVolTextBoxes[11] = TbTestVol11;
            _testVolTextBoxes[12] = TbTestVol12;
            _testVolTextBoxes[13] = TbTestVol13;
            _testVolTextBoxes[14] = TbTestVol14;
            _testVolTextBoxes[15] = TbTestVol15;
            _testVolTextBoxes[16] = TbTestVol16;
            _testVolTextBoxes[17] = TbTestVol17;
            _testVolTextBoxes[18] = TbTestVol18;
            _testVolTextBoxes[19] = TbTestVol19;
            _testVolTextBoxes[20] = TbTestVol20;
            _testVolTextBoxes[21] = TbTestVol21;
            _testVolTextBoxes[22] = TbTestVol22;
            _testVolTextBoxes[23] = TbTestVol23;
            _testVolTextBoxes[24] = TbTestVol24;
            _testVolTextBoxes[25] = TbTestVol25;
            _testVolTextBoxes[26] = TbTestVol26;
            _testVolTextBoxes[27] = TbTestVol27;
            _testVolTextBoxes[28] = TbTestVol28;
            _testVolTextBoxes[29] = TbTestVol29;

            //校正差异
            _volDiffTextBoxes[0] = TbVolDiff0;
            _volDiffTextBoxes[1] = TbVolDiff1;
            _volDiffTextBoxes[2] = TbVolDiff2;
            _volDiffTextBoxes[3] = TbVolDiff3;
            _volDiffTextBoxes[4] = TbVolDiff4;
            _volDiffTextBoxes[5] = TbVolDiff5;
            _volDiffTextBoxes[6] = TbVolDiff6;
            _volDiffTextBoxes[7] = TbVolDiff7;
            _volDiffTextBoxes[8] = TbVolDiff8;
            _volDiffTextBoxes[9] = TbVolDiff9;
            _volDiffTextBoxes[10] = TbVolDiff10;
            _volDiffTextBoxes[11] = TbVolDiff11;
            _volDiffTextBoxes[12] = TbVolDiff12;
            _volDiffTextBoxes[13] = TbVolDiff13;
            _volDiffTextBoxes[14] = TbVolDiff14;
            _volDiffTextBoxes[15] = TbVolDiff15;
            _volDiffTextBoxes[16] = TbVolDiff16;
            _volDiffTextBoxes[17] = TbVolDiff17;
            _volDiffTextBoxes[18] = TbVolDiff18;
            _volDiffTextBoxes[19] = TbVolDiff19;
            _volDiffTextBoxes[20] = TbVolDiff20;
            _volDiffTextBoxes[21] = TbVolDiff21;
            _volDiffTextBoxes[22] = TbVolDiff22;
            _volDiffTextBoxes[23] = TbVolDiff23;
            _volDiffTextBoxes[24] = TbVolDiff24;
            _volDiffTextBoxes[25] = TbVolDiff25;
            _volDiffTextBoxes[26] = TbVolDiff26;
            _volDiffTextBoxes[27] = TbVolDiff27;
            _volDiffTextBoxes[28] = TbVolDiff28;
            _volDiffTextBoxes[29] = TbVolDiff29;

            //电压校准按钮
            _singleCalibrateButton[0] = BtnVolCalibrate1;
            _singleCalibrateButton[1] = BtnVolCalibrate2;
            _singleCalibrateButton[2] = BtnVolCalibrate3;
            _singleCalibrateButton[3] = BtnVolCalibrate4;
            _singleCalibrateButton[4] = BtnVolCalibrate5;
            _singleCalibrateButton[5] = BtnVolCalibrate6;
            _singleCalibrateButton[6] = BtnVolCalibrate7;
            _singleCalibrateButton[7] = BtnVolCalibrate8;
            _singleCalibrateButton[8] = BtnVolCalibrate9;
            _singleCalibrateButton[9] = BtnVolCalibrate10;
            _singleCalibrateButton[10] = BtnVolCalibrate11;
            _singleCalibrateButton[11] = BtnVolCalibrate12;
            _singleCalibrateButton[12] = BtnVolCalibrate13;
            _singleCalibrateButton[13] = BtnVolCalibrate14;
            _singleCalibrateButton[14] = BtnVolCalibrate15;
            _singleCalibrateButton[15] = BtnVolCalibrate16;
            _singleCalibrateButton[16] = BtnVolCalibrate17;
            _singleCalibrateButton[17] = BtnVolCalibrate18;
            _singleCalibrateButton[18] = BtnVolCalibrate19;
            _singleCalibrateButton[19] = BtnVolCalibrate20;
            _singleCalibrateButton[20] = BtnVolCalibrate21;
            _singleCalibrateButton[21] = BtnVolCalibrate22;
            _singleCalibrateButton[22] = BtnVolCalibrate23;
            _singleCalibrateButton[23] = BtnVolCalibrate24;
            _singleCalibrateButton[24] = BtnVolCalibrate25;
            _singleCalibrateButton[25] = BtnVolCalibrate26;
            _singleCalibrateButton[26] = BtnVolCalibrate27;
            _singleCalibrateButton[27] = BtnVolCalibrate28;
            _singleCalibrateButton[28] = BtnVolCalibrate29;
            _singleCalibrateButton[29] = BtnVolCalibrate30;

            //温度标定按钮
            _singleTempCalibrateButton[0] = BtnTempCalibrate1;
            _singleTempCalibrateButton[1] = BtnTempCalibrate2;
            _singleTempCalibrateButton[2] = BtnTempCalibrate3;
            _singleTempCalibrateButton[3] = BtnTempCalibrate4;
            _singleTempCalibrateButton[4] = BtnTempCalibrate5;
            _singleTempCalibrateButton[5] = BtnTempCalibrate6;
            _singleTempCalibrateButton[6] = BtnTempAirCalibrate;
            _singleTempCalibrateButton[7] = BtnTempMosCalibrate;

            //电流标定按钮
            _singleCurrentCalibrateButton[0] = BtnCurrentCalibrate;

            //测试温度
            _testTempTextBoxes[0] = TbTestTemp0;
            _testTempTextBoxes[1] = TbTestTemp1;
            _testTempTextBoxes[2] = TbTestTemp2;
            _testTempTextBoxes[3] = TbTestTemp3;
            _testTempTextBoxes[4] = TbTestTemp4;
            _testTempTextBoxes[5] = TbTestTemp5;
            _testTempTextBoxes[6] = TbTestTempAir;
            _testTempTextBoxes[7] = TbTestTempMos;

            // 标准温度输入框
            _standardTempTextBoxes[0] = TbStandardTemp0;
            _standardTempTextBoxes[1] = TbStandardTemp1;
            _standardTempTextBoxes[2] = TbStandardTemp2;
            _standardTempTextBoxes[3] = TbStandardTemp3;
            _standardTempTextBoxes[4] = TbStandardTemp4;
            _standardTempTextBoxes[5] = TbStandardTemp5;
            _standardTempTextBoxes[6] = TbStandardTempAir;
            _standardTempTextBoxes[7] = TbStandardTempMos;
            for (int i = 0; i < _standardTempTextBoxes.Length; i++)
            {
                _standardTempTextBoxes[i].KeyPress += _temperatureTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            }

            // 温度差异
            _tempDiffTextBoxes[0] = TbTempDiff0;
            _tempDiffTextBoxes[1] = TbTempDiff1;
            _tempDiffTextBoxes[2] = TbTempDiff2;
            _tempDiffTextBoxes[3] = TbTempDiff3;
            _tempDiffTextBoxes[4] = TbTempDiff4;
            _tempDiffTextBoxes[5] = TbTempDiff5;
            _tempDiffTextBoxes[6] = TbTempDiffAir;
            _tempDiffTextBoxes[7] = TbTempDiffMos;

            // Rebuilds the baud-rate list from BAUDRATES as strings, so the combo's Text is a
            // plain number that SaveStandardValues can write as it is. Clearing first keeps the
            // list from doubling if InitView runs again.
            _cbCurrentMachineBaudrate.Items.Clear();
            foreach (var baudrate in BAUDRATES)
            {
                _cbCurrentMachineBaudrate.Items.Add(baudrate.ToString());
            }

            // ==================电流标定==============
            TbStandardCur.KeyPress += _currentTextBoxKeyPressHandler.HandleKeyPressWithoutDot;
            TbSetOffset.KeyPress += _currentTextBoxKeyPressHandler.HandleKeyPressWithoutDot;


            // The special-string check boxes follow the same 0 to 29 order as the voltage boxes.
            // GetSpecialString returns their states in that order.
            _SpecialStringCheckBoxes[0] = CB_Special_0;
            _SpecialStringCheckBoxes[1] = CB_Special_1;
            _SpecialStringCheckBoxes[2] = CB_Special_2;
            _SpecialStringCheckBoxes[3] = CB_Special_3;
            _SpecialStringCheckBoxes[4] = CB_Special_4;
            _SpecialStringCheckBoxes[5] = CB_Special_5;
            _SpecialStringCheckBoxes[6] = CB_Special_6;
            _SpecialStringCheckBoxes[7] = CB_Special_7;
            _SpecialStringCheckBoxes[8] = CB_Special_8;
            _SpecialStringCheckBoxes[9] = CB_Special_9;
            _SpecialStringCheckBoxes[10] = CB_Special_10;
            _SpecialStringCheckBoxes[11] = CB_Special_11;
            _SpecialStringCheckBoxes[12] = CB_Special_12;
            _SpecialStringCheckBoxes[13] = CB_Special_13;
            _SpecialStringCheckBoxes[14] = CB_Special_14;
            _SpecialStringCheckBoxes[15] = CB_Special_15;
            _SpecialStringCheckBoxes[16] = CB_Special_16;
            _SpecialStringCheckBoxes[17] = CB_Special_17;
            _SpecialStringCheckBoxes[18] = CB_Special_18;
            _SpecialStringCheckBoxes[19] = CB_Special_19;
            _SpecialStringCheckBoxes[20] = CB_Special_20;
            _SpecialStringCheckBoxes[21] = CB_Special_21;
            _SpecialStringCheckBoxes[22] = CB_Special_22;
            _SpecialStringCheckBoxes[23] = CB_Special_23;
            _SpecialStringCheckBoxes[24] = CB_Special_24;
            _SpecialStringCheckBoxes[25] = CB_Special_25;
            _SpecialStringCheckBoxes[26] = CB_Special_26;
            _SpecialStringCheckBoxes[27] = CB_Special_27;
            _SpecialStringCheckBoxes[28] = CB_Special_28;
            _SpecialStringCheckBoxes[29] = CB_Special_29;
        }

        /// <summary>
        /// Takes a snapshot of the check states. Later clicks do not change the returned array.
        /// </summary>
        public bool[] GetSpecialString()
        {
            var isSpecial = new bool[_SpecialStringCheckBoxes.Length];
            for (int i = 0; i < _SpecialStringCheckBoxes.Length; i++)
            {
                isSpecial[i] = _SpecialStringCheckBoxes[i].Checked;
            }
            return isSpecial;
        }

        /// <summary>
        /// An index past the end returns null instead of throwing. GetStandardTemperature returns
        /// "" in the same case, so callers must handle the two differently.
        /// </summary>
        public string GetStandardVoltage(int i)
        {
            if (i >= _standardVolTextBoxes.Length)
            {
                return null;
            }
            return _standardVolTextBoxes[i].Text;
        }

        /// <summary>
        /// Starts calibrating all voltages at once. Progress and results come back later through
        /// the Update and Clear methods below, not through a return value.
        /// </summary>
        private void BtnStartCalibration_Click(object sender, EventArgs e)
        {
            _pluginController.StartCalibrateAllVoltages();
        }

        public void setDifferentProductDisplay(string productType)
        {
        }

        /// <summary>
        /// Any controller that is not a PluginController is ignored, and _pluginController keeps
        /// its previous value. Every Start call in this file goes through that field.
        /// </summary>
        public void setController(IPlugin controller)
        {
            if (controller is PluginController)
            {
                _pluginController = (PluginController)controller;
            }
        }

        // ===============================界面更新方法
        public void runOnUiThread(Action action)
        {
            // BeginInvoke queues the action on the form's UI thread and returns at once, even when
            // called from the UI thread. Updates therefore run later, in the order they were
            // posted, and the form's handle must already exist.
            this.BeginInvoke(new MethodInvoker(() => 
            {
                action();
            }));
        }

        public void AppendNotice(string notice)
        {
            runOnUiThread(() =>
            {
                // Each notice gets a four-space indent and a CRLF line end, so every call adds one
                // line to the notice box.
                TbNotice.AppendText("    " + notice + "\r\n");
            });

        }

        public void ClearNotice()
        {
            runOnUiThread(() =>
            {
                TbNotice.Clear();
            });
        }

        public void UpdateTemperatureDiff(int index, int diff)
        {
            runOnUiThread(() =>
            {
                // An index outside 0..7 is silently dropped, with no notice. Index 6 is the air
                // box and index 7 is the MOS box.
                if (index < _tempDiffTextBoxes.Length && index >= 0)
                {
                    _tempDiffTextBoxes[index].Text = diff.ToString();
                }
            });
        }
        public void UpdateTestTemperatureViews(Dictionary<string, string> dic)
        {
            runOnUiThread(() =>
            {
                // The indexer throws KeyNotFoundException if "mosT" or "airT" is missing. This
                // happens inside the queued action, so the exception surfaces on the UI thread,
                // not in the caller.
                TbTestTempMos.Text = dic["mosT"];
                TbTestTempAir.Text = dic["airT"];
                int n = 0;
                string key = "T" + (n + 1);
                // Reads T1, T2, ... into slots 0, 1, ... and stops at the first missing key. For
                // example, T1..T4 present fills slots 0 to 3. Slots 6 and 7 are the same air and
                // MOS boxes set just above, so a T7 or T8 key would overwrite them.
                while (dic.ContainsKey(key))
                {
                    _testTempTextBoxes[n].Text = dic[key];
                    n++;
                    key = "T" + (n + 1);
                }
            });
        }
        public void UpdateTestTemperature(int mosT, int airT, int[] tts, int tCount)
        {
            runOnUiThread(() =>
            {
                TbTestTempMos.Text = mosT.ToString();
                TbTestTempAir.Text = airT.ToString();
                // Fills slots 0 to tCount-1 from tts, so tts needs at least tCount elements. The
                // MOS and air values go to their own boxes, which are slots 7 and 6 of the same
                // array.
                for (int i = 0; i < tCount; i++)
                {
                    _testTempTextBoxes[i].Text = tts[i].ToString();
                }
            });
        }


        /// <summary>
        /// 清空校正差值
        /// </summary>
        /// <param name="index">若索引为-1则全部清空，反之清空对应索引的差值</param>
        public void ClearDiffVoltages(int index = -1)
        {
            runOnUiThread(() =>
            {
                // -1 clears all 30 difference boxes. Any other value is used directly as an index,
                // unlike ClearDiffVoltage, so it must lie in 0..29.
                if (index == -1)
                {
                    for (int i = 0; i < _volDiffTextBoxes.Length; i++)
                    {
                        _volDiffTextBoxes[i].Text = "";
                    }
                }
                else
                {
                    _volDiffTextBoxes[index].Text = "";
                }
            });
        }

        private void ClearDiffVoltage(int index)
        {
            runOnUiThread(() =>
            {
                // The range check makes an out-of-range index a silent no-op instead of an
                // exception.
                if (index < _volDiffTextBoxes.Length && index >= 0)
                {
                    _volDiffTextBoxes[index].Text = "";
                }
            });
        }

        /// <summary>
        /// 清空测试电压
        /// </summary>
        /// <param name="index">若索引为-1则全部清空</param>
        public void ClearTestVoltages(int index = -1)
        {
            runOnUiThread(() =>
            {
                // Same contract as ClearDiffVoltages: -1 clears every test-voltage box, and any
                // other value must be a valid index.
                if (index == -1)
                {
                    for (int i = 0; i < _testVolTextBoxes.Length; i++)
                    {
                        _testVolTextBoxes[i].Text = "";
                    }
                }
                else
                {
                    _testVolTextBoxes[index].Text = "";
                }
            });
        }

        private void ClearTestVoltage(int index)
        {
            runOnUiThread(() =>
            {
                if (index < _testVolTextBoxes.Length && index >= 0)
                {
                    _testVolTextBoxes[index].Text = "";
                }
            });
        }
        /// <summary>
        /// Turns the keyed readings C1, C2, ... into an int array that starts at string 0. It then
        /// reuses the array overload with startIndex 0, so both paths update the boxes the same
        /// way.
        /// </summary>
        public void UpdateTestVoltageViews(Dictionary<string, string> dic)
        {
            List<int> volList = new List<int>();
            // Stops at the first missing key, and at most VOLTAGE_STRINGS_COUNT keys are read. For
            // example, if only C1..C16 exist, the loop ends at i = 16 with up to 16 values.
            for (int i = 0; i < VOLTAGE_STRINGS_COUNT; i++)
            {
                string key = "C" + (i + 1);
                if (!dic.ContainsKey(key))
                {
                    break;
                }

                int vol = 0;
                // A value that does not parse as an int is left out of the list, and nothing is
                // reported. The count passed on below is the number of values that parsed.
                if (int.TryParse(dic[key], out vol))
                {
                    volList.Add(vol);
                }
            }
            UpdateTestVoltageViews(volList.ToArray(), 0, volList.Count);
        }

        //开始从index电压界面的位置开始，更新count个界面
        public void UpdateTestVoltageViews(int[] voltages, int startIndex, int count)
        {
            runOnUiThread(() =>
            {
                // The voltages array is read at the same absolute index as the box, not at an
                // offset from startIndex. It must therefore hold at least startIndex + count
                // elements, and startIndex + count must not exceed 30.
                for (int i = startIndex; i < startIndex + count; i++)
                {
                    _testVolTextBoxes[i].Text = voltages[i].ToString();
                }
            });
        }

        public void UpdateVoltageDiffByIndex(int index, int voltage)
        {
            runOnUiThread(() =>
            {
                // This branch runs only when index is already past the end, so the message goes
                // to the notice box instead of a diff box. A negative index is
                // not checked at all.
                if (index >= _volDiffTextBoxes.Length)
                {
                    AppendNotice("索引超范围");
                    return;
                }
                // The value is shown as an integer string, with no unit or formatting.
                _volDiffTextBoxes[index].Text = voltage.ToString();
            });
        }

        public void UpdateVoltageDiff(int startIndex, int[] voltages)
        {
            runOnUiThread(() =>
            {
                // Unlike UpdateTestVoltageViews, this method reads voltages from index 0. For
                // example, startIndex 5 with three values writes boxes 5, 6 and 7 from
                // voltages[0], [1] and [2]. startIndex + voltages.Length must not exceed 30.
                for (int i = startIndex; i < voltages.Length + startIndex; i++)
                {
                    _volDiffTextBoxes[i].Text = voltages[i - startIndex].ToString();
                }
            });
        }


        /// <summary>
        /// 更新测试电流界面
        /// </summary>
        /// <param name="data"></param>
        public void UpdateWholeTestCurrent(string data)
        {
            runOnUiThread(() =>
            {
                // The text is shown exactly as received. No parsing or formatting happens here.
                TbTestCurrent.Text = data;
            });
        }

        /// <summary>
        /// 更新标准电流界面
        /// </summary>
        /// <param name="data"></param>
        public void UpdateWholeStandardCurrent(string data)
        {
            runOnUiThread(() =>
            {
                // This overwrites whatever the user typed in the standard-current box.
                TbStandardCur.Text = data;
            });
        }

        /// <summary>
        /// 获取输入框中的标准电流值
        /// </summary>
        /// <returns></returns>
        public string GetStandardCurrent()
        {
            // Returns the box text only if int.Parse accepts it. Otherwise it returns "". For
            // example, "1500" comes back unchanged, while "", "1.5" and "abc" all come back as "".
            string value = TbStandardCur.Text;
            try
            {
                int current = int.Parse(value);
            }
            catch (Exception e)
            {
                return "";
            }
            return value;
        }
        public void UpdateCurrentDiff(string data)
        {
            runOnUiThread(() =>
            {
                TbCurrentDiff.Text = data;
            });
        }
        private void BtnCurrentCalibrate_Click(object sender, EventArgs e)
        {
            // GetStandardCurrent returns "" for blank text and for text that is not an integer, so
            // this check stops both cases before calibration starts.
            if (string.IsNullOrEmpty(GetStandardCurrent()))
            {
                MessageBox.Show("标定电流为空");
                return;
            }
            try
            {
                int current = int.Parse(GetStandardCurrent());
            }
            catch (Exception)
            {
                MessageBox.Show("标定电流非数字");
                return;
            }
            // The notice box is cleared before the start message is queued. Because runOnUiThread
            // keeps posting order, the clear always runs before the new line appears.
            ClearNotice();
            AppendNotice("开始标定电流....");
            _pluginController.StartCalibrateCurrent();
        }

        /// <summary>
        /// All 30 voltage buttons call this with their zero-based slot. The controller then reads
        /// the matching standard value and writes the matching test and difference boxes.
        /// </summary>
        private void CalibrateSingleVoltage(int index)
        {
            _pluginController.StartCalibrateSingleVoltage(index);
        }
        private void BtnVolCalibrate1_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(0);
        }

        private void BtnVolCalibrate2_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(1);
        }

        private void BtnVolCalibrate3_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(2);
        }

        private void BtnVolCalibrate4_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(3);
        }

        private void BtnVolCalibrate5_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(4);
        }

        private void BtnVolCalibrate6_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(5);
        }

        private void BtnVolCalibrate7_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(6);
        }

        private void BtnVolCalibrate8_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(7);
        }

        private void BtnVolCalibrate9_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(8);
        }

        private void BtnVolCalibrate10_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(9);
        }

        private void BtnVolCalibrate11_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(10);
        }

        private void BtnVolCalibrate12_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(11);
        }

        private void BtnVolCalibrate13_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(12);
        }

        private void BtnVolCalibrate14_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(13);
        }

        private void BtnVolCalibrate15_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(14);
        }

        private void BtnVolCalibrate16_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(15);
        }

        private void BtnVolCalibrate17_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(16);
        }

        private void BtnVolCalibrate18_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(17);
        }

        private void BtnVolCalibrate19_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(18);
        }

        private void BtnVolCalibrate20_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(19);
        }

        private void BtnVolCalibrate21_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(20);
        }

        private void BtnVolCalibrate22_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(21);
        }

        private void BtnVolCalibrate23_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(22);
        }

        private void BtnVolCalibrate24_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(23);
        }

        private void BtnVolCalibrate25_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(24);
        }

        private void BtnVolCalibrate26_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(25);
        }

        private void BtnVolCalibrate27_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(26);
        }

        private void BtnVolCalibrate28_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(27);
        }

        private void BtnVolCalibrate29_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(28);
        }

        private void BtnVolCalibrate30_Click(object sender, EventArgs e)
        {
            CalibrateSingleVoltage(29);
        }

        /// <summary>
        /// Starts the combined voltage-and-current run. Its outcome comes back through
        /// UpdateVoltageAndCurrentResult.
        /// </summary>
        private void BtnCalibraiteVoltageAndCurrent_Click(object sender, EventArgs e)
        {
            _pluginController.StartCalibrateVoltagesAndCurrents();
        }

        /// <summary>
        /// The label is only set to red "NG" on failure. On success its text and color are left as
        /// they were. A notice is appended to the current text, so a failure with notice "x" reads
        /// "NG :x".
        /// </summary>
        public void UpdateVoltageAndCurrentResult(bool success, bool showSuccessMessageBox = false, string notice = null)
        {
            runOnUiThread(() =>
            {
                if (!success)
                {
                    LabVoltageAndCurrentResult.ForeColor = Color.Red;
                    LabVoltageAndCurrentResult.Text = "NG";
                }

                if(!string.IsNullOrEmpty(notice))
                {
                    LabVoltageAndCurrentResult.Text += " :" + notice;
                }

                // The non-short-circuit & gives the same result as && here, because both operands
                // are plain bools. The dialog opens only when both are true.
                if (success & showSuccessMessageBox)
                {
                    TestResultDialog.CustomShow();
                }
            });
        }
        /// <summary>
        /// Queued like every other update, so a close posted after a show runs after it.
        /// </summary>
        public void CancelSuccessMessageBox()
        {
            runOnUiThread(() =>
            {
                TestResultDialog.CustomClose();
            });
        }
        public void ClearDiffTemperature(int index)
        {
            runOnUiThread(() =>
            {
                // Index 6 is the air box and index 7 is the MOS box. Anything outside 0..7 is
                // ignored.
                if (index < _tempDiffTextBoxes.Length && index >= 0)
                {
                    _tempDiffTextBoxes[index].Text = "";
                }
            });
        }

        public void ClearTestTemperature(int index)
        {
            runOnUiThread(() =>
            {
                // Uses the same range check and slot layout as ClearDiffTemperature, but for the
                // measured temperature boxes.
                if (index < _testTempTextBoxes.Length && index >= 0)
                {
                    _testTempTextBoxes[index].Text = "";
                }
            });
        }

        public void ClearCurrentOffset()
        {
            runOnUiThread(() =>
            {
                TbCurrentCurrentOffset.Text = "";
            });
        }
        /// <summary>
        /// The six sensor buttons pass 0 to 5, and the air and MOS buttons pass 6 and 7. These are
        /// the same indexes GetStandardTemperature reads.
        /// </summary>
        private void CalibrateSingleTemperature(int index)
        {
            _pluginController.StartCalibrateSingleTemperature(index);
        }
        private void BtnTempCalibrate1_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(0);
        }

        private void BtnTempCalibrate2_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(1);
        }

        private void BtnTempCalibrate3_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(2);
        }

        private void BtnTempCalibrate4_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(3);
        }

        private void BtnTempCalibrate5_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(4);
        }

        private void BtnTempCalibrate6_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(5);
        }

        private void BtnTempAirCalibrate_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(6);
        }

        private void BtnTempMosCalibrate_Click(object sender, EventArgs e)
        {
            CalibrateSingleTemperature(7);
        }

        public string GetStandardTemperature(int i)
        {
            // A past-the-end index returns "" instead of null, unlike GetStandardVoltage.
            if (i >= _standardTempTextBoxes.Length)
            {
                return "";
            }
            return _standardTempTextBoxes[i].Text;
        }

        /// <summary>
        /// Returns all 30 entries, including blank ones, in slot order. This is what
        /// SaveStandardValues writes under keys suffixed 0 to 29.
        /// </summary>
        public string[] GetAllStandardVoltages()
        {
            var volts = new string[_standardVolTextBoxes.Length];
            for (int i = 0; i < _standardVolTextBoxes.Length; i++)
            {
                volts[i] = _standardVolTextBoxes[i].Text;
            }
            return volts;
        }
        /// <summary>
        /// Returns the 8 temperature entries in slot order, so entries 6 and 7 are the air and MOS
        /// values.
        /// </summary>
        public string[] GetAllStandardTemperature()
        {
            var temperature = new string[_standardTempTextBoxes.Length];
            for (int i = 0; i < _standardTempTextBoxes.Length; i++)
            {
                temperature[i] = _standardTempTextBoxes[i].Text;
            }
            return temperature;
        }

        /// <summary>
        /// Unlike GetStandardCurrent, this returns the raw text without checking it, so blank or
        /// non-numeric text is saved as it is.
        /// </summary>
        public string GetAllStandardCurrent()
        {
            return TbStandardCur.Text;
        }


        private void TbTotalStandardVoltage_KeyPressed(object sender, KeyPressEventArgs e)
        {
            // && binds tighter than ||, so a key is blocked if it is below '0' (code 48) and is
            // not backspace (code 8), or if it is above '9' (code 57). Only digits and backspace
            // get through.
            if (e.KeyChar != 8 && e.KeyChar < 48 || e.KeyChar > 57)
            {
                e.Handled = true;
                return;
            }
            // KeyPress fires before the key changes the text, so this keeps the value from before
            // the edit for TextChanged to restore.
            _totalTextBoxPreValue = ((TextBox)sender).Text;
        }

        private void TbTotalStandardVoltage_TextChanged(object sender, EventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            // More than four characters reverts to the saved text. Setting Text raises TextChanged
            // again with that restored value, which then fans out as usual. Pasted text does not
            // go through KeyPress, so the saved value can be older than the last typed key.
            if (textbox.Text.Length > 4)
            {
                textbox.Text = _totalTextBoxPreValue;
                return;
            }



            // The controller's string count decides how many boxes receive the total text, and it
            // must not exceed 30. For example, a count of 16 copies the text into boxes 0 to 15
            // and blanks boxes 16 to 29.
            int count = _pluginController.GetStringCount();
            for (int i = 0; i < count; i++)
            {
                _standardVolTextBoxes[i].Text = textbox.Text;
            }
            for (int i = count; i < _standardVolTextBoxes.Length; i++)
            {
                _standardVolTextBoxes[i].Text = "";
            }
        }

        /// <summary>
        /// The list of serial port names is rebuilt each time the drop-down opens, so ports
        /// attached after the form loaded show up. Clearing first avoids duplicates.
        /// </summary>
        private void CbSp_DropDown(object sender, EventArgs e)
        {
            var cb = (ComboBox)sender;
            cb.Items.Clear();

            foreach (var sp in System.IO.Ports.SerialPort.GetPortNames())
            {
                cb.Items.Add(sp);
            }
        }

        #region 文件操作
        public void SaveStandardValues()
        {
            // The folder is created first so the INI file has a place to be written.
            if (!Directory.Exists(CONFIG_FOLDER))
            {
                Directory.CreateDirectory(CONFIG_FOLDER);
            }

            // The IniFile object is created on the first save and reused on later saves.
            if (_iniFile == null)
            {
                _iniFile = new IniFile(CONFIG_FILE_PATH);
            }
            // These read control properties directly rather than through runOnUiThread, so the
            // snapshot reflects the screen at the moment of the call.
            var volts = GetAllStandardVoltages();
            var specialStrings = GetSpecialString();
            var temperatures = GetAllStandardTemperature();
            var currents = GetAllStandardCurrent();
            for (int i = 0; i < volts.Length; i++)
            {
                _iniFile.IniWriteValue(INI_SECTION_VOLTAGES_KEY, VOLTAGE_KEY_PREFIX + i, volts[i]);
            }
            for (int i = 0; i < specialStrings.Length; i++)
            {
                // bool.ToString() writes "True" or "False" for each of the 30 special-string
                // flags.
                _iniFile.IniWriteValue(INI_SECTION_SPECIAL_STRING_KEY, SPECIAL_STRING_KEY_PREFIX + i, specialStrings[i].ToString());
            }

            for (int i = 0; i < temperatures.Length; i++)
            {
                _iniFile.IniWriteValue(INI_SECTION_TEMPERATURES_KEY, TEMPERATURE_KEY_PREFIX + i, temperatures[i]);
            }

            // The single standard current is stored under the fixed key "current0" as raw text.
            _iniFile.IniWriteValue(INI_SECTION_CURRENTS_KEY, "current0", currents);

            _iniFile.IniWriteValue(INI_SECTION_CONFIG, MODE, Global.IsFactoryMode.ToString());
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, FACTORY_MODE_BOOT_IDENTIFIER, Global.FactoryModeBootIdentifier);
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, FACTORY_MODE_MAX_VOLTAGE_DIFF, Global.FactoryModeMaxVoltageDiff.ToString());
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, FACTORY_MODE_MAX_CURRENT_DIFF, Global.FactoryModeMaxCurrentDiff.ToString());
            // Each line of the command box is joined with "@" into one INI value. For example, the
            // lines "A" and "B" are stored as "A@B".
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, FACTORY_MODE_CURRENT_CMD, string.Join("@", TbCurrentStandardCmd.Lines));

            // The combo boxes' Text is saved rather than their selected item, so a port or baud
            // rate typed into the box is stored as well.
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, STANDARD_VOL_SERIAL_PORT_NAME, _cbStandardSp.Text);
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, STANDARD_VOL_BAUDRATE_NAME, _cbStandardBaudrate.Text);

            _iniFile.IniWriteValue(INI_SECTION_CONFIG, TEST_VOL_SERIAL_PORT_NAME, _cbTestSp.Text);
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, TEST_VOL_BAUDRATE_NAME, _cbTestBaudrate.Text);

            _iniFile.IniWriteValue(INI_SECTION_CONFIG, STANDARD_CUR_SERIAL_PORT_NAME, _cbCurrentMachineSerialPort.Text);
            _iniFile.IniWriteValue(INI_SECTION_CONFIG, STANDARD_CUR_BAUDRATE_NAME, _cbCurrentMachineBaudrate.Text);
        }
        #endregion
    }
}
