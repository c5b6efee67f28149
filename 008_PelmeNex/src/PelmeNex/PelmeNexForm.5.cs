using System.Windows.Forms;
using CommonTools;
using BMS_PC_Display.Core;
using BMS_PC_Display.Controllers;
using BMS_PC_Display.Views.DisplayFormDialog;
using System.Timers;
using BMS_PC_Display.Controllers.Communication;
using PelmeNex.Controllers;
using PelmeNex.Utils;
using BMS_PC_Display.Core.CalibrateResendPackage;
using PelmeNex.Bean;
using PelmeNex.Views;

namespace PelmeNex
{
    public partial class PelmeNexForm : Form, IProductTypeForm
    {
        /// <summary>
        /// These paths are resolved once, when the type is first used, so later changes to the data
        /// root are not picked up.
        /// </summary>
        private static readonly int[] BAUDRATES = new int[] { 9600, 115200 };
        private static string CONFIG_FOLDER = COMMON.AppDataDirectory.GetDataDirectory(new string[] { "configuration", "calibrate" });
        private static string CONFIG_FILE_PATH = COMMON.AppDataDirectory.GetWritableConfigPath(@"configuration\calibrate\configuration.ini");
    }
}
