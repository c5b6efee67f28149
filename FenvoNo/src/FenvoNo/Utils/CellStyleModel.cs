/*
 * Holds settings for an NPOI cell style: an optional font, which of the bottom, left, right and
 * top borders to draw, the border style and color index, alignment and font size. It is a plain
 * property bag with no logic, so the flags mean only what the code reading them makes of them.
 */
using NPOI.SS.UserModel;
using System.Drawing;

namespace FenvoNo.Utils
{
    public class CellStyleModel
    {
        public bool IsSetFont { get; set; } = false;

        /// <summary>
        /// No default is given, so Font stays null until set.
        /// </summary>
        public IFont Font { get; set; }

        /// <summary>
        /// 设置有无边框，默认有。
        /// </summary>
        public bool BorderStyleB { get; set; } = true;
        public bool BorderStyleL { get; set; } = true;
        public bool BorderStyleR { get; set; } = true;
        public bool BorderStyleT { get; set; } = true;
        /// <summary>
        /// 设置边框样式
        /// </summary>
        public BorderStyle BorderStyle { get; set; } = BorderStyle.Thin;
        /// <summary>
        /// 设置边框颜色
        /// </summary>
        public short ColorIndex { get; set; } = 42;
        /// <summary>
        /// 是否设置对齐。
        /// </summary>
        public bool IsAlignment { get; set; } = true;
        /// <summary>
        /// 设置水平对齐
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Center;
        /// <summary>
        /// 设置垂直对齐
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Center;
        /// <summary>
        /// 设置字体大小
        /// </summary>
        public short FontSize { get; set; } = 30;
    }
}
