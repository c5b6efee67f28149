/*
 * These are KeyPress filters for integer text boxes: setting e.Handled to true drops the typed
 * character. Voltage boxes take only digits and control keys, such as Backspace. Current and
 * temperature boxes share SignedInteger's rule, which also allows one leading minus sign.
 */
using System.Windows.Forms;

namespace PelmeNex.KeyPressHandler {
    /// <summary>
    /// 电压输入框: 只允许数字和控制键
    /// </summary>
    internal class VoltageTextBoxKeyPressHandler {
        public void HandleKeyPressWithoutDot(object sender, KeyPressEventArgs e) {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }
    }

    /// <summary>
    /// 电流输入框: 数字、控制键和开头的负号
    /// </summary>
    internal class CurrentTextBoxKeyPressHandler {
        public void HandleKeyPressWithoutDot(object sender, KeyPressEventArgs e) {
            e.Handled = !SignedInteger.Accept((TextBox)sender, e.KeyChar);
        }
    }

    /// <summary>
    /// 温度输入框: 数字、控制键和开头的负号
    /// </summary>
    internal class TemperatureTextBoxKeyPressHandler {
        public void HandleKeyPressWithoutDot(object sender, KeyPressEventArgs e) {
            e.Handled = !SignedInteger.Accept((TextBox)sender, e.KeyChar);
        }
    }

    internal static class SignedInteger {
        public static bool Accept(TextBox textBox, char c) {
            // A minus is accepted only when the caret is at position 0 and Text has no minus yet.
            // Example: in "12" with the caret at 0, '-' gives "-12"; a second '-' is then refused.
            return char.IsDigit(c) || char.IsControl(c)
                || (c == '-' && textBox.SelectionStart == 0 && !textBox.Text.Contains("-"));
        }
    }
}
