/*
 * Paints a caption over a standard WinForms progress bar by drawing after every window message the
 * base control handles. The caption is Text, or the current Value with a percent sign when Text is
 * empty. It is drawn in Font with a brush that is rebuilt whenever FontColor is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenvoNo.Widgets
{
    /// <summary>
    /// 带有文字效果的ProgressBar
    /// </summary>
    [ToolboxItem(true)]
    class ProgressBarEx : ProgressBar
    {
        /// <summary>
        /// 设置文字
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("需要在进度条上显示的文字")]
        public string Text { set; get; }

        /// <summary>
        /// 设置指示文字是否显示
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("是否在进度条上显示文字")]
        public bool ShowText { set; get; }

        /// <summary>
        /// 设置指示文字的字体
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("进度条上的文字的字体")]
        public Font Font { set; get; }

        /// <summary>
        /// 设置文字的颜色
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("进度条上的文字的颜色")]
        protected Color fontColor;

        /// <summary>
        /// Created by the FontColor setter; the constructor sets FontColor, so the brush exists
        /// before any drawing.
        /// </summary>
        protected Brush brush;

        public Color FontColor
        {
            set { fontColor = value; brush = new SolidBrush(value); }
            get { return fontColor; }
        }

        public ProgressBarEx()
        {
            ShowText = false;
            Font = new Font("宋体", 9, FontStyle.Regular);
            FontColor = Color.Black;
        }

        /// <summary>
        /// 绘制文字
        /// </summary>
        protected void DrawText()
        {
            string str = Text;
            // Value is printed as is, so it reads as a percentage only when Maximum is 100; with
            // no Text and a Value of 0, nothing visible is drawn.
            if (string.IsNullOrEmpty(str) && Value != 0)
            {
                str = Value.ToString() + "%";
            }

            SizeF size = TextRenderer.MeasureText(str, Font);
            //初始化stringFormat类并定义相关设置显示在进度条的中间
            using (StringFormat stringFormat = new StringFormat())
            using (Graphics graphics = CreateGraphics())
            {
                stringFormat.Alignment = StringAlignment.Center;
                // X is the horizontal middle with centered alignment, and Y moves down by half the
                // spare height so the measured text sits vertically centered.
                graphics.DrawString(str, Font, brush, Size.Width / 2, (Size.Height - size.Height) / 2, stringFormat);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Drawing after the base handler puts the caption on top of whatever the native
            // control has just painted.
            base.WndProc(ref m);

            if (ShowText)
            {
                DrawText();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
