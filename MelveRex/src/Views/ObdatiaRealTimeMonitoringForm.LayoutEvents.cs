/*
 * Keeps the pack selector radio buttons, the address text box and the plugin controller in step
 * with the chosen energy storage device, and passes the BMS command buttons (sleep, MOS switching,
 * reboot, fault clearing) straight to the controller. A selection can come from a pack button
 * click, from an outside highlight call or from the device search dialog. Each path ends in
 * ChangeStorageDevice, which records the address, tells the host form which device is current and
 * starts mFixRateCellTimer. _LastEnergyStorageDeviceAddress is the shared state that makes a
 * repeated selection do nothing, and a completed search resets it to 0. Calls that may come from
 * other threads go through Invoke or runOnUiThread before they touch controls.
 */
using CommonTools.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelveRex.Controllers;
using CommonTools;
using BMS_PC_Display.Core;
using System.IO.Ports;
using System.Timers;


namespace MelveRex.Views
{
    public partial class ObdatiaRealTimeMonitoringForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Checks the button at a zero-based index and shows the address stored at that position in
        /// Global.EnergyStorageAddressList. Unlike HighlightPackByAddress, it does not call
        /// ChangeStorageDevice, so the host form's current device and the timer stay as they are.
        /// </summary>
        public void HighlightPackByIndex(int index)
        {
            if (InvokeRequired)
            {
                // Runs the method again on the UI thread and returns, so the code below only runs
                // on the thread that owns the controls.
                Invoke(new Action<int>(HighlightPackByIndex), index);
                return;
            }

            if (_PackBtnList == null || _PackBtnList.Count == 0)
            {
                return;
            }

            // 范围修正
            if (index < 0 || index >= _PackBtnList.Count)
                return;

            // 选中对应按钮
            _PackBtnList[index].Checked = true;
            int addr = Global.EnergyStorageAddressList[index];
            TbAddress.Text = addr.ToString();
        }

        /// <summary>
        /// Addresses are one-based, so address 3 checks button index 2. An address out of range,
        /// such as 0 or one above the button count, clears every check and shows the raw address,
        /// but does not switch the device.
        /// </summary>
        public void HighlightPackByAddress(byte address)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<byte>(HighlightPackByAddress), address);
                return;
            }

            if (_PackBtnList == null || _PackBtnList.Count == 0)
            {
                return;
            }

            // 查找按钮的索引
            int index = address - 1; // 地址从1开始，索引从0开始
            if (index < 0 || index >= _PackBtnList.Count)
            {
                // 如果地址超出范围，不高亮任何按钮
                foreach (var button in _PackBtnList)
                {
                    button.Checked = false;
                }
                TbAddress.Text = address.ToString();
                return;
            }

            // 选中对应按钮
            for (int i = 0; i < _PackBtnList.Count; i++)
            {
                // Sets every button explicitly so that exactly one is left checked.
                _PackBtnList[i].Checked = (i == index);
            }

            TbAddress.Text = address.ToString();

            // Does nothing if the address is already the active one, so highlighting the current
            // pack does not restart the timer.
            ChangeStorageDevice(address);
        }

        private void BtnSleep_Click(object sender, EventArgs e)
        {
            // Each command button sends one request to the controller; the form keeps no state for
            // these.
            mPluginController.RequestSleep(true);
        }

        private void BtnConnectChargeMos_Click(object sender, EventArgs e)
        {
            mPluginController.ChangeChargeMosState(true);
        }

        private void BtnDisconnectChargeMos_Click(object sender, EventArgs e)
        {
            mPluginController.ChangeChargeMosState(false);
        }

        private void BtnConnectDischargeMos_Click(object sender, EventArgs e)
        {
            mPluginController.ChangeDischargeMosState(true);
        }

        private void BtnDisconnectDischargeMos_Click(object sender, EventArgs e)
        {
            mPluginController.ChangeDischargeMosState(false);
        }

        private void BtnReboot_Click(object sender, EventArgs e)
        {
            mPluginController.RebootBms();
        }

        public string GetSerialPortName()
        {
            // The serial settings are returned as the combo text, unparsed. GetIntervalIndex gives
            // -1 when nothing is selected.
            return CbSerialPort.Text;
        }
        public string GetBaudRate()
        {
            return CbBaudRate.Text;
        }
        public int GetIntervalIndex()
        {
            return CbIntervalTime.SelectedIndex;
        }
        public void ChangeViewLanguage(Dictionary<string, string> translation)
        {
            // Kept so that ShowDeviceSearchForm can pass the same translations to the search
            // dialog.
            _translation = translation; // 缓存字典
            runOnUiThread(() =>
            {
                CsvUtil.TraverseControls(translation, this, true);
                LogOutputLabelBounds();
                // These two captions are set again after the bulk translation so that they match
                // the current connection and monitoring state.
                ChangeSpConnectDisplay(_isConnect);
                ChangeMonitorButtonDisplay(_isMonitoring);
            });
        }



        private void BtnClearFault_Click(object sender, EventArgs e)
        {
            mPluginController.ClearFault();
        }

        private void ShowTextBox(TextBoxBase textBox, string newValue)
        {
            // A null or empty value leaves the previous text in place instead of blanking the box.
            if (string.IsNullOrEmpty(newValue))
            {
                return;
            }
            textBox.Text = newValue;
        }

        private void BtnPackAuto_Click(object sender, EventArgs e)
        {
            ShowDeviceSearchForm();
        }

        private void BtnPack_Click(object sender, EventArgs e)
        {
            // A pack button's caption is its address; a caption that is not a number is ignored.
            string buttonText = ((RadioButton)sender).Text;
            if (Int32.TryParse(buttonText, out int address))
            {
                ChangeStorageDevice(address);
            }
            
        }

        /// <summary>
        /// The checks run in order. An address equal to the last one is a no-op. Zero or a negative
        /// value, such as the -1 sent when no device is found, stops the timer. An address above 72
        /// is ignored. For address 5, button index 4 is checked, the host receives (byte)5 and the
        /// timer starts.
        /// </summary>
        private void ChangeStorageDevice(int address)
        {
            if (address == _LastEnergyStorageDeviceAddress)
                return;

            if (address <= 0)
            {
                mPluginController.mFixRateCellTimer.Stop();
                return;
            }

            if (address > 72 || address < 1)
            {
                return;
            }
            _PackBtnList[address - 1].Checked = true; // 选中对应按钮
            _LastEnergyStorageDeviceAddress = address;
            TbAddress.Text = address.ToString();
            CbChangeAddress.Text = "";

            mPluginController.mHostForm.SetCurrentEnergyStorageDeviceAddress((byte)address);
            mPluginController.mFixRateCellTimer.Start();
        }

        public void ShowDeviceSearchForm()
        {
            
            // Stops polling before the search dialog opens.
            mPluginController.mFixRateCellTimer.Stop();
            runOnUiThread(() =>
            {
                // The callback rebuilds the host's address list from
                // Global.EnergyStorageAddressList. It resets the last address to 0 so that the
                // selection that follows is applied even if it equals the previous device.
                DeviceSearchForm deviceSearchForm = new DeviceSearchForm(mPluginController.mHostForm, (int selectedAddress) =>
                {
                    // 新增后台刷新
                    mPluginController.mHostForm.ClearEnergyStorageDeviceAddresses();
                    _LastEnergyStorageDeviceAddress = 0;
                    foreach (var item in Global.EnergyStorageAddressList)
                    {
                        int address = (int)item;
                        mPluginController.mHostForm.AddEnergyStorageDeviceAddress(address);
                    }
                    ClearEnergyStorageDeviceAddressesView();
                    UpdateEnergyStorageDeviceAddresses(Global.EnergyStorageAddressList, selectedAddress);
                }, _translation);
                // ShowDialog blocks until the dialog is closed.
                deviceSearchForm.ShowDialog();
            });
        }
        private void ClearEnergyStorageDeviceAddressesView()
        {
        }
        /// <summary>
        /// The walk expects addresses to be ascending and one-based, because the pointer moves on
        /// only when there is a match. With {2,5} and six buttons, only buttons 1 and 4 are
        /// enabled.
        /// </summary>
        public void UpdateEnergyStorageDeviceAddresses(List<byte> addresses, int selectedAddress)
        {
            // 遍历数组，若原数组中有对应元素，则将该元素设置为可用，否则设置为不可用
            runOnUiThread(() =>
            {
                int index = 0;
                for (int i = 0; i < this._PackBtnList.Count; i++)
                {
                    bool containsAddress = (index < addresses.Count) && (addresses[index] == (i + 1));
                    this._PackBtnList[i].BackColor = Color.Transparent;
                    this._PackBtnList[i].ForeColor = Color.Black;
                    this._PackBtnList[i].Enabled = containsAddress;
                    if (containsAddress)
                    {
                        index++;
                    }
                }
                // The device is picked in this order: an explicit selectedAddress other than -1 or
                // 0, then the first address found. If the list is empty, -1 stops the timer and
                // the serial port is stopped.
                if (selectedAddress != -1 && selectedAddress != 0)
                {
                    ChangeStorageDevice(selectedAddress);
                    return;
                }
                if (addresses.Count != 0)
                {
                    ChangeStorageDevice(addresses[0]);
                }
                else
                {
                    ChangeStorageDevice(-1);
                    mPluginController.mHostForm.stopSerialPort();
                }
            });
        }
        
        
        internal void EnabledSearchButton(bool v)
        {
            // Can be called from any thread; the change is made on the UI thread.
            runOnUiThread(() =>
            {
                BtnPackAuto.Enabled = v;
            });
        }

        private void BtnChangeAddress_Click(object sender, EventArgs e)
        {
            string address = CbChangeAddress.Text;
            // The combo text goes to the controller as-is, without parsing.
            mPluginController.UpdateEnergyStorageAddress(address);
        }
        internal void UpdateTripUnit(bool v)
        {
            runOnUiThread(() =>
            {
                LabTripUnit.Enabled = v;
            });
        }
        private void TbTotalCurrent_TextChanged(object sender, EventArgs e)
        {

        }

        private void TbRemainingCap_TextChanged(object sender, EventArgs e)
        {

        }

        private void TbFullCap_TextChanged(object sender, EventArgs e)
        {

        }

        private void TbFaultNotice_TextChanged(object sender, EventArgs e)
        {

        }

        private void TbSingleVol3_TextChanged(object sender, EventArgs e)
        {

        }

        private void TbSingleVol2_TextChanged(object sender, EventArgs e)
        {

        }

        private void LabBalance_Click(object sender, EventArgs e)
        {

        }

        private void LabPrechargeMos_Click(object sender, EventArgs e)
        {

        }

        private void TbProtectNotice_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on managed disposal, and base.Dispose runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
