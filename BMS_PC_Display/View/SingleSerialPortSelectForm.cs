/*
 * Dialog for choosing one serial port and baud rate. InstanceObject hands out a single shared
 * form, and closing clears it so the next call builds a new one. On load the form prefills from
 * the cached port when exactly one is cached, and offers the unused ports and three fixed rates.
 * OK clears the cache, builds the chosen port through SerialPortConfig, saves it to an XML file
 * under the data root and closes.
 */
using BMS_PC_Display.Bean;
using BMS_PC_Display.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BMS_PC_Display.View
{
    public partial class SingleSerialPortSelectForm : Form
    {
        private const string TAG = "SingleSerialPortSelectForm ";

        private static SingleSerialPortSelectForm sInstance;

        public const string SINGLE_PORT_SERIAL_PORT_SETTING_XML_FILE_NAME = "SingleSerialPortSetting.xml";

        private readonly string[] BAUD_RATE = {"9600", "56000", "115200" };
        public SingleSerialPortSelectForm()
        {
            InitializeComponent();
        }

        public static SingleSerialPortSelectForm InstanceObject()
        {
            if(sInstance == null)
            {
                sInstance = new SingleSerialPortSelectForm();
            }
            return sInstance;
        }

        private void SerialPortSelectForm_Load(object sender, EventArgs e)
        {
            // Subscribed in the Load handler, which runs once per form instance, so a single
            // closing handler is attached.
            FormClosing += new FormClosingEventHandler(formClosing);
            initView();
        }

        private void initView()
        {
            Dictionary<string, System.IO.Ports.SerialPort> cacheSerialPorts = SerialPortConfig.getCacheSerialPorts();
            if (cacheSerialPorts != null)
            {
                // With zero or several cached ports, both boxes start empty and only the lists are
                // filled.
                if (cacheSerialPorts.Count == 1)
                {
                    var item = cacheSerialPorts.First();
                    comboBox1.Text = item.Key;
                    mCb_BaudRate.Text = "" + item.Value.BaudRate;
                }

                foreach (String serialPortName in SerialPortFindHelper.getUnUsedSerialPortOnly())
                {
                    comboBox1.Items.Add(serialPortName);
                }
                foreach (String rates in BAUD_RATE)
                {
                    mCb_BaudRate.Items.Add(rates);
                }
            }
            else
            {
                int cacheCount = 0;
                comboBox1.Text = "缓存串口数异常,缓存窗口数为： " + cacheCount;
                mCb_BaudRate.Text = "缓存串口数异常,缓存窗口数为： " + cacheCount;
                // A null cache disables OK, and both lists stay empty.
                button1.Enabled = false;
            }
        }
        private void formClosing(object sender, FormClosingEventArgs e)
        {
            sInstance = null;
        }

        private void mBtnCertainClick(object sender, EventArgs e)
        {
            // The cache is cleared even when a box is empty; in that case no port is built or
            // saved.
            SerialPortConfig.clearCacheSerialPort();
            int baudRate = 115200;
            if (!string.IsNullOrEmpty(comboBox1.Text) && !string.IsNullOrEmpty(mCb_BaudRate.Text))
            {
                // If parsing fails, TryParse sets baudRate to 0, so the 115200 default is
                // restored for non-numeric text.
                if (!int.TryParse(mCb_BaudRate.Text, out baudRate))
                {
                    baudRate = 115200;
                }
                SerialPortConfig.builder(comboBox1.Text, baudRate);
                saveSpInXml(comboBox1.Text, baudRate);
            }

            Close();
        }

        /// <summary>
        /// Builds a one-element list with the port marked as chosen and hands it to XmlUtil, using
        /// the file name under the application's data root.
        /// </summary>
        private void saveSpInXml(string spName, int baudRate)
        {
            SerialPortModel spModel = new SerialPortModel();
            spModel.Choose = true;
            spModel.SerialPort = spName;
            spModel.BaurdRate = baudRate;

            List<SerialPortModel> spList = new List<SerialPortModel>();
            spList.Add(spModel);

            XmlUtil.saveSerialPortXml(CommonTools.COMMON.AppDataDirectory.DataRoot + "\\" + SingleSerialPortSelectForm.SINGLE_PORT_SERIAL_PORT_SETTING_XML_FILE_NAME, spList);
        }
    }
}
