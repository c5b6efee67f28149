/*
 * Part of the real-time monitoring form that holds fixed layout coordinates for temperature labels
 * and their text boxes, including the MOS temperature and temperature-difference pairs. Each label
 * point has a matching text box point to its right and slightly higher, for example label (9, 91)
 * with box (145, 86).
 */
using BMS_PC_Display.Core;
using System.Drawing;
using System.Windows.Forms;

namespace MelveRex.Views
{
    /// <summary>
    /// 实时监控界面
    /// </summary>
    public partial class ObdatiaRealTimeMonitoringForm : Form, IProductTypeForm
    {
        /// <summary>
        /// Log tag for this form's messages.
        /// </summary>
        private static readonly string TAG = "FenvetoRealTimeMonitoringForm";

        #region 各数据标签
        private static readonly Point R3_LAB_TEMP2 = new Point(9, 91);
        private static readonly Point R3_TB_TEMP2 = new Point(145, 86);
        private static readonly Point R3_LAB_TEMP3 = new Point(302, 40);
        private static readonly Point R3_TB_TEMP3 = new Point(438, 35);
        private static readonly Point R3_LAB_TEMP4 = new Point(301, 91);
        private static readonly Point R3_TB_TEMP4 = new Point(438, 86);
        private static readonly Point R3_LAB_TEMP5 = new Point(596, 40);
        private static readonly Point R3_TB_TEMP5 = new Point(732, 35);
        private static readonly Point R3_LAB_TEMP6 = new Point(596, 91);
        private static readonly Point R3_TB_TEMP6 = new Point(732, 86);
        /// <summary>
        /// The Temp7 and MOS pairs use Y 46 and 40 instead of 40 and 35, and their boxes sit 136
        /// pixels right of their labels.
        /// </summary>
        private static readonly Point R3_LAB_TEMP7 = new Point(876, 46);
        private static readonly Point R3_TB_TEMP7 = new Point(1012, 40);
        private static readonly Point R3_LAB_TEMP_MOS = new Point(1133, 46);
        private static readonly Point R3_TB_TEMP_MOS = new Point(1269, 40);
        private static readonly Point R3_LABEL52 = new Point(876, 91);
        private static readonly Point R3_TB_TEMP_DIFF = new Point(1012, 86);

        #endregion 各数据标签

    }
}
