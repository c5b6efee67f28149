/*
 * Declares a private delegate type for parameterless methods that return a dictionary of string
 * keys to string values.
 */
using BMS_PC_Display.Core;
using CommonTools;
using EvdaRex.DataDealer;
using EvdaRex.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvdaRex
{
    public partial class BrivadorParamSettingForm : Form, IProductTypeForm
    {
        private delegate Dictionary<string, string> GetControlsValueDelegate();
    }
}
