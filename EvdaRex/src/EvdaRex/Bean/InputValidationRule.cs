using System.Windows.Forms;

namespace EvdaRex.Bean
{
    /// <summary>
    /// 输入验证规则
    /// </summary>
    public class InputValidationRule
    {
        /// <summary>
        /// 输入框
        /// </summary>
        public TextBox TextBox { get; set; }

        /// <summary>
        /// 标签键 (用于获取标签文本)
        /// </summary>
        public string LabelKey { get; set; }

        /// <summary>
        /// 是否允许负数
        /// </summary>
        public bool AllowNegative { get; set; } = true;

        /// <summary>
        /// 最小值
        /// </summary>
        public int MinValue { get; set; } = int.MinValue;

        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue { get; set; } = int.MaxValue;

        /// <summary>
        /// 是否允许空值
        /// </summary>
        public bool AllowEmpty { get; set; } = false;

        /// <summary>
        /// 要比较的另一个输入框控件
        /// </summary>
        public TextBox CompareToTextBox { get; set; }

        /// <summary>
        /// 是否必须大于比较输入框的值
        /// </summary>
        public bool MustBeGreaterThan { get; set; } = false;
        /// <summary>
        /// Comparison runs only when another text box is set; MustBeGreaterThan alone has no
        /// effect.
        /// </summary>
        public bool EnableCompare { get { return CompareToTextBox != null; } }
    }

}
