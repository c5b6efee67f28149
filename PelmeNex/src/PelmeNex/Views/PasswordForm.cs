/*
 * This modal dialog asks for a password that the caller passes to the constructor. OK returns
 * DialogResult.OK only when the typed text matches exactly. Cancel or Escape returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace PelmeNex.Views
{
    /// <summary>
    /// 密码输入框: 输入与构造时给出的密码相同才返回 OK
    /// </summary>
    public class PasswordForm : Form
    {
        private readonly string _password;
        private TextBox TbPassword;

        public PasswordForm(string password)
        {
            _password = password;
            Text = "请输入密码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 80);
            TbPassword = new TextBox { Left = 20, Top = 12, Width = 220, PasswordChar = '*' };
            var btnOk = new Button { Text = "确定", Left = 40, Top = 44 };
            var btnCancel = new Button { Text = "取消", Left = 140, Top = 44, DialogResult = DialogResult.Cancel };
            btnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { TbPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The comparison is ordinal and case-sensitive. On a mismatch the box is cleared and
            // the dialog stays open for another try.
            if (TbPassword.Text != _password)
            {
                MessageBox.Show("密码错误");
                TbPassword.Clear();
                return;
            }
            // Setting DialogResult closes the form and reports success to the caller of
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
