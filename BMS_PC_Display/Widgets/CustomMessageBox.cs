/*
 * Borderless WinForms dialog that shows a title, a message, an optional image loaded from disk and
 * one or two buttons, and returns the pressed button as a DialogResult. The static Show methods
 * build an instance. Its constructor runs InitializeComponent to create the controls, then fills
 * in the texts, places the buttons with SetupButtons and sizes the icon and message with
 * SetIconImage, all measured against the 450x190 client area. Window dragging is handled by three
 * title-bar mouse handlers that share _dragging and _startPoint. OnPaint draws the outer border
 * and the separator itself, since the form has no system frame.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMS_PC_Display.Widgets
{
    public class CustomMessageBox : Form
    {
        /// <summary>
        /// Set before InitializeComponent runs. SetIconImage and SetupButtons read them afterwards,
        /// and btnClose_Click reads _buttonsType to choose the close result.
        /// </summary>
        private MessageBoxIcon _iconType;
        private MessageBoxButtons _buttonsType;

        private System.ComponentModel.IContainer components;
        private Panel pnlTitle;
        private Label lblTitle;
        private Button btnClose;
        private PictureBox picIcon;
        private Label lblMessage;
        private Button btnOK;
        private Panel pnlBottom;
        private Button btnCancel;

        // This code defines a color for primary elements
        private readonly Color _primaryColor = Color.FromArgb(0, 120, 215);
        private readonly Color _primaryHoverColor = Color.FromArgb(0, 100, 190);
        private readonly Color _borderColor = Color.FromArgb(220, 220, 220);
        private readonly Color _separatorColor = Color.FromArgb(240, 240, 240);
        private readonly Color _primaryClickColor = Color.FromArgb(0, 80, 160);
        /// <summary>
        /// Drag state shared by the handlers of both the title panel and the title label. It is set
        /// on press and cleared on release, and the press point is in the coordinates of whichever
        /// of the two controls was pressed.
        /// </summary>
        private bool _dragging = false;
        private Point _startPoint = new Point(0, 0);

        /// <summary>
        /// Builds the controls only: texts keep their defaults, SetupButtons and SetIconImage are
        /// not run and no drag handlers are bound, so OK stays at (330, 14) and Cancel stays
        /// hidden.
        /// </summary>
        public CustomMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The texts, button layout and icon layout must come after InitializeComponent, because
        /// the labels and buttons do not exist before it and the layout math reads the ClientSize
        /// it sets.
        /// </summary>
        public CustomMessageBox(string title, string message, string okText, string cancelText, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            this.ShowInTaskbar = true;
            this.TopMost = false;
            this._iconType = icon;
            this._buttonsType = buttons;

            InitializeComponent();

            this.TopLevel = true;
            this.ShowInTaskbar = true;
            // The 1px padding keeps the docked title and button panels inset, so the border
            // painted in OnPaint along the form's edge is not covered by them.
            this.Padding = new Padding(1);

            lblTitle.Text = title;
            lblMessage.Text = message;
            btnOK.Text = okText;
            btnCancel.Text = cancelText;

            // 2. 根据枚举动态设置按钮显示和位置 (这行应该在InitializeComponent之后)
            SetupButtons();

            // 3. 设置图标 (替换 emoji)
            SetIconImage();

            BindDragEvents(pnlTitle);
            BindDragEvents(lblTitle);
        }

        // 根据MessageBoxButtons枚举显示或隐藏按钮
        private void SetupButtons()
        {
            // Any value other than OK or OKCancel matches no case and keeps the visibility and
            // positions set in InitializeComponent.
            switch (_buttonsType)
            {
                case MessageBoxButtons.OK:
                    btnOK.Visible = true;
                    btnCancel.Visible = false;

                    // With the 450px client width and a 100px button this gives X = 450 - 100 - 20
                    // = 330. The location is relative to pnlBottom, which holds the button.
                    btnOK.Location = new Point(this.ClientSize.Width - btnOK.Width - 20, 13);

                    this.AcceptButton = btnOK;
                    this.CancelButton = null;
                    break;

                case MessageBoxButtons.OKCancel:
                    btnOK.Visible = true;
                    btnCancel.Visible = true;

                    // 计算右对齐位置：从右边缘减去按钮宽度再减去右边距
                    int okButtonX = this.ClientSize.Width - btnOK.Width - 20;
                    btnOK.Location = new Point(okButtonX, 13);
                    // 让取消键放在确定键左边，增加10px间距
                    int cancelButtonX = okButtonX - btnCancel.Width - 10;
                    btnCancel.Location = new Point(cancelButtonX, 13);

                    // AcceptButton makes Enter click OK and CancelButton makes Esc click Cancel.
                    // In the OK case CancelButton is cleared, so Esc triggers no button there.
                    this.AcceptButton = btnOK;
                    this.CancelButton = btnCancel;
                    break;
            }
        }

        // 也可以提供一个保持向后兼容的构造函数：
        public CustomMessageBox(string title, string message, string okText, MessageBoxIcon icon)
            : this(title, message, okText, "Cancel", MessageBoxButtons.OK, icon)
        {
        }

        /// <summary>
        /// Both the panel and the label get the handlers because the label covers part of the
        /// panel, and mouse events go only to the control under the cursor.
        /// </summary>
        private void BindDragEvents(Control control)
        {
            control.MouseDown += new MouseEventHandler(pnlTitle_MouseDown);
            control.MouseMove += new MouseEventHandler(pnlTitle_MouseMove);
            control.MouseUp += new MouseEventHandler(pnlTitle_MouseUp);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= 0x00020000; // 启用DropShadow (客户端阴影)
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // 边框
            using (Pen borderPen = new Pen(_borderColor, 1))
            {
                // Width - 1 and Height - 1 keep the 1px rectangle inside the form, on the strip
                // left free by the form's padding.
                e.Graphics.DrawRectangle(borderPen, 0, 0, this.Width - 1, this.Height - 1);
            }
            // 横线 (分割 消息 和 底部按钮区域)
            int lineY = pnlBottom.Top;
            using (Pen linePen = new Pen(_separatorColor, 1))
            {
                // Drawn on the form surface at the top edge of the bottom panel, from just inside
                // the left border to the right edge.
                e.Graphics.DrawLine(linePen, 1, lineY, this.Width - 1, lineY);
            }
        }

        private void btnClose_MouseEnter(object sender, EventArgs e)
        {
            btnClose.ForeColor = Color.Red;
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.ForeColor = Color.DimGray;
        }

        private void btnOK_MouseEnter(object sender, EventArgs e)
        {
            btnOK.BackColor = _primaryHoverColor;
        }

        private void btnOK_MouseLeave(object sender, EventArgs e)
        {
            btnOK.BackColor = _primaryColor;
        }

        // 实现对话框的标题条点击可拖动
        private void pnlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            _dragging = true;
            _startPoint = new Point(e.X, e.Y);
        }

        private void pnlTitle_MouseUp(object sender, MouseEventArgs e)
        {
            _dragging = false;
        }

        private void pnlTitle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging)
            {
                // e.Location is converted as if it were form client coordinates. Because a
                // borderless form's client origin matches its Location, the form shifts by how far
                // the cursor has moved from the press point.
                Point p = PointToScreen(e.Location);
                Location = new Point(p.X - this._startPoint.X, p.Y - this._startPoint.Y);
            }
        }

        private void SetIconImage()
        {
            // --- 关键修正：计算文本垂直居中的Y坐标 ---
            // 确保背景区域的垂直中心与文本/图标的中心对齐
            int topPanelHeight = 85;
            // The 40px title bar and the 60px button strip in a 190px client height leave a middle
            // band whose midpoint is 85, and both icon and text are centred on it.
            int verticalCenterLine = topPanelHeight;

            Image iconImage = null;
            string fileName = null;
            // Images are looked up in Widgets\resources under the executable's folder. None and
            // other icon values leave fileName null, and a missing file is only logged; both lead
            // to the no-icon layout.
            string resourceDir = Path.Combine(Application.StartupPath, "Widgets", "resources");

            try
            {
                // 1. 确定图表对应的文件名
                switch (_iconType)
                {
                    case MessageBoxIcon.Warning:  // Warning = Exclamation
                        fileName = "warning.png"; // 警告
                        break;
                    case MessageBoxIcon.Error:    // Error = Hand
                        fileName = "error.png";   // 错误
                        break;
                    case MessageBoxIcon.Information: // Information = Asterisk
                        fileName = "information.png"; // 信息
                        break;
                    case MessageBoxIcon.Question:    // Question
                        fileName = "question.png";    // 询问
                        break;
                }

                // 2. 尝试加载图标
                if (fileName != null)
                {
                    string fullPath = Path.Combine(resourceDir, fileName);

                    // 调试输出：检查最终路径和文件是否存在
                    Console.WriteLine("Attempting to load icon from: " + fullPath);

                    if (File.Exists(fullPath))
                    {
                        iconImage = Image.FromFile(fullPath);
                    }
                    else
                    {
                        Console.WriteLine("Icon file not found at path: " + fullPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load failure, such as an unreadable image, also falls back to the no-icon
                // layout.
                Console.WriteLine(string.Format("Error loading icon file for MessageBoxIcon.{0}: {1}", _iconType, ex.Message));
                iconImage = null;
            }

            // 3. 根据图片加载结果和尺寸调整布局
            if (iconImage != null)
            {
                picIcon.Image = iconImage;
                picIcon.Visible = true;
                picIcon.Size = new Size(32, 32);  // 图标的尺寸

                // 计算文本区域的起始X坐标
                int textX = picIcon.Right + 10; // 10px间距
                // picIcon still has X 25 and width 32 here, so textX = 57 + 10 = 67 and textWidth
                // = 450 - 67 - 25 = 358.
                Size containerSize = this.ClientSize;
                int textWidth = containerSize.Width - textX - 25; // 右边距 25px

                Size proposedSize = new Size(textWidth, 80);
                Size actualSize = TextRenderer.MeasureText(lblMessage.Text, lblMessage.Font, proposedSize, TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
                // The height is measured with word wrap at the available width and capped at 80.
                // Text taller than that is clipped, because the label does not auto-size.
                int messageHeight = Math.Min(actualSize.Height, 80);

                lblMessage.Location = new Point(textX, 0); // 复位标签的X位置
                lblMessage.Size = new Size(textWidth, messageHeight);

                // 图标 Y = 垂直中心 - 图标高度/2
                int iconY = verticalCenterLine - 16;  // 图标高度32的一半
                picIcon.Location = new Point(25, iconY);

                // 文本 Y = 垂直中心 - 文本调整高度/2
                int textY = verticalCenterLine - (messageHeight / 2);
                // A message measured at 36px gives textY = 85 - 18 = 67, so the text and the icon
                // share the same centre.
                lblMessage.Location = new Point(textX, textY);
            }
            else
            {
                // 无图标布局
                picIcon.Visible = false;

                // 只有文本时，将其 Y 坐标设置为实际垂直中心
                Size containerSize = this.ClientSize;
                // Without an icon the text runs from X 25 to 25px before the right edge, which is
                // 450 - 50 = 400px wide.
                int messageWidth = containerSize.Width - 25 - 25;
                Size proposedMessageSize = new Size(messageWidth, 80);
                Size messageActualSize = TextRenderer.MeasureText(lblMessage.Text, lblMessage.Font, proposedMessageSize, TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
                int messageDrawHeight = Math.Min(messageActualSize.Height, 80);

                // 文本 Y = 垂直中心 - 文本调整高度/2
                int textYCenter = verticalCenterLine - (messageDrawHeight / 2);
                lblMessage.Location = new Point(25, textYCenter);
                lblMessage.Size = new Size(messageWidth, messageDrawHeight);
            }
        }

        /// <summary>
        /// Returns nothing, so the caller cannot tell how the dialog was closed. Only an OK button
        /// is shown.
        /// </summary>
        public static void Show(string message, string title, string okText, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            Show(message, title, okText, "Cancel", MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Note the argument order: message comes before title here, while the constructor takes
        /// title first.
        /// </summary>
        public static DialogResult Show(string message, string title, string okText, string cancelText, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.Information)
        {
            Form currentForm = Form.ActiveForm;

            // 确保只支持 OK 或 OKCancel 模式
            if (buttons != MessageBoxButtons.OK && buttons != MessageBoxButtons.OKCancel)
            {
                // 如果传递了其他模式（如 YesNo），则默认使用 OK
                buttons = MessageBoxButtons.OK;
            }

            // 创建 CustomMessageBox 实例，传入新的 MessageBoxButtons 参数
            using (CustomMessageBox msgBox = new CustomMessageBox(title, message, okText, cancelText, buttons, icon))
            {
                // 使用程序自身的 icon
                msgBox.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

                // 设置为居中显示
                msgBox.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog blocks until a handler closes the form, then returns its
                // DialogResult. The using block disposes the dialog afterwards.
                return msgBox.ShowDialog();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what makes ShowDialog in Show return OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The title bar's close button maps to Cancel only when a Cancel button is shown.
            if (this._buttonsType == MessageBoxButtons.OKCancel)
            {
                // 在 OKCancel 模式下，X 关闭按钮通常等同于 Cancel
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                // 在 OK 模式下，关闭按钮通常返回 None 或 OK，这里保持 None
                this.DialogResult = DialogResult.None;
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // 初始化组件
        private void InitializeComponent()
        {
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();

            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();

            // 
            // CustomMessageBox (主窗口)
            // 
            this.BackColor = Color.White;
            this.ClientSize = new System.Drawing.Size(450, 190);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            // ###### 标题栏 (实现可拖动)
            this.pnlTitle.BackColor = Color.White;
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Height = 40; // 增高标题栏以容纳底边距
            this.pnlTitle.Controls.Add(this.btnClose);
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Padding = new Padding(1, 1, 1, 0);  // 实现左上右1px的padding

            // ###### 关闭按钮 (按需求修改)
            this.btnClose.Text = "✕";
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular);
            this.btnClose.ForeColor = Color.DimGray;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.FlatAppearance.BorderSize = 0;
            // 恢复透明背景
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnClose.Size = new System.Drawing.Size(40, 40);
            this.btnClose.Dock = DockStyle.Right;
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 绑定 hover
            this.btnClose.MouseEnter += new EventHandler(this.btnClose_MouseEnter);
            this.btnClose.MouseLeave += new EventHandler(this.btnClose_MouseLeave);

            // 
            // lblTitle (标题文本)
            // 
            this.lblTitle.Text = "Notice";
            this.lblTitle.Dock = DockStyle.Left;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Padding = new Padding(15, 0, 0, 0); // 向右偏15px
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = Color.FromArgb(30, 30, 30);

            // 2. 警告/信息/询问图标 (使用 PictureBox)
            this.picIcon.Size = new System.Drawing.Size(32, 32);

            // X需要和消息文字的左对齐 (25)
            // 初始Y位置仅为临时位置，将在 SetIconImage 中被垂直居中逻辑覆盖
            this.picIcon.Location = new Point(25, 65);
            this.picIcon.SizeMode = PictureBoxSizeMode.StretchImage;

            // ###### 消息标签
            this.lblMessage.AutoSize = false;
            this.lblMessage.Location = new Point(70, 65);
            this.lblMessage.Size = new Size(350, 80);
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblMessage.ForeColor = Color.FromArgb(80, 80, 80);
            this.lblMessage.Text = "";

            // ###### 底部按钮区域
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Height = 60;
            this.pnlBottom.BackColor = Color.White;

            // 底部 OK
            this.btnOK.Text = "OK";
            this.btnOK.Size = new System.Drawing.Size(100, 32);
            this.btnOK.BackColor = _primaryColor;
            this.btnOK.ForeColor = Color.White;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatAppearance.MouseOverBackColor = _primaryHoverColor;
            btnOK.FlatAppearance.MouseDownBackColor =  _primaryClickColor;
            this.btnOK.Font = new Font("Segoe UI Semibold", 9.5F, FontStyle.Bold);
            this.btnOK.Cursor = Cursors.Hand;
            this.btnOK.Location = new Point(330, 14);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            // 底部 Cancel
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.ForeColor = Color.DimGray;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.FlatAppearance.BorderSize = 1;
            this.btnCancel.FlatAppearance.BorderColor = Color.Silver;
            this.btnCancel.FlatAppearance.MouseOverBackColor= Color.FromArgb(240, 240, 240);
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(220, 220, 220);
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            // 默认不可见
            this.btnCancel.Visible = false;
            this.btnCancel.Location = new Point(220, 14);

            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            pnlBottom.Controls.Add(this.btnOK);
            pnlBottom.Controls.Add(this.btnCancel);

            // 将控件添加到主窗体
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.pnlTitle);

            this.pnlTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
