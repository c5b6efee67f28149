/*
 * Holds the form's fixed settings: the two baud rates 9600 and 115200, plus the calibration
 * configuration folder and the writable path of its configuration.ini, both obtained from the
 * application data directory helper.
 */
using System.Windows.Forms;
using CommonTools;
using BMS_PC_Display.Core;
using System.Timers;
using PelmeNex.Controllers;
using PelmeNex.Utils;
using PelmeNex.Bean;
using PelmeNex.Views;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {
        private static readonly int[] BAUDRATES = new int[] { 9600, 115200 };
        private static string CONFIG_FOLDER = CommonTools.COMMON.AppDataDirectory.GetDataDirectory(new string[] { "configuration", "calibrate" });
        private static string CONFIG_FILE_PATH = CommonTools.COMMON.AppDataDirectory.GetWritableConfigPath(@"configuration\calibrate\configuration.ini");
    }
}
