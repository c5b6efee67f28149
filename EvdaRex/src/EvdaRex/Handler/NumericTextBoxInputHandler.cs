/*
 * Adds key filtering and range clamping to text boxes. Each Attach call adds new KeyPress and
 * Leave handlers, so attaching twice to one box stacks them.
 */
using System.Windows.Forms;

namespace EvdaRex.Handler
{
    /// <summary>
    /// 数值输入框: 只接受数字 (小数框再加一个小数点, 有符号 8 位框再加开头的负号), 离开输入框时把值限制在 [min, max] 内
    /// </summary>
    public class NumericTextBoxInputHandler
    {
        public void AttachIntegerOnlyHandler(TextBox textBox, int min, int max)
        {
            Attach(textBox, min, max, false, false);
        }

        public void AttachDecimalHandler(TextBox textBox, int min, int max)
        {
            Attach(textBox, min, max, true, false);
        }

        public void AttachInt8Handler(TextBox textBox)
        {
            Attach(textBox, sbyte.MinValue, sbyte.MaxValue, false, true);
        }

        private void Attach(TextBox textBox, int min, int max, bool allowDot, bool allowMinus)
        {
            textBox.KeyPress += (sender, e) =>
            {
                char c = e.KeyChar;
                // The dot and minus checks look at the whole text. A minus is accepted only while
                // the caret is at position 0.
                e.Handled = !(char.IsControl(c) || char.IsDigit(c)
                    || (allowDot && c == '.' && !textBox.Text.Contains("."))
                    || (allowMinus && c == '-' && textBox.SelectionStart == 0 && !textBox.Text.Contains("-")));
            };
            textBox.Leave += (sender, e) =>
            {
                // Clamps only when the text parses. With max 100, "150" becomes "100", while a
                // lone "-" is left as typed.
                if (double.TryParse(textBox.Text, out double value) && (value < min || value > max))
                {
                    textBox.Text = (value < min ? min : max).ToString();
                }
            };
        }
    }
}
