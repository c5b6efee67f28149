/*
 * Rejects any key that is neither a digit nor a control key such as Backspace, by marking the
 * KeyPress event handled.
 */
using System.Windows.Forms;

namespace EvdaRex.Handler
{
    /// <summary>
    /// SOC 输入框: 只接受数字和控制键, 不接受小数点
    /// </summary>
    public class SocTextBoxKeyPressHandler
    {
        public void HandleKeyPressWithoutDot(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar));
        }
    }
}
