/*
 * Checks text boxes against a list of rules and reports the first failure through translate and
 * message-box callbacks. Init must run before Validate, which otherwise throws. The callbacks are
 * static, so one Init serves the whole process and a later Init replaces them. Validate walks the
 * rules in list order. For each rule it applies the empty, integer, sign, range and optional
 * comparison checks in turn. On the first failure it shows a translated message, focuses the
 * offending box and returns false.
 */
using System;
using System.Collections.Generic;
using EvdaRex.Bean;

namespace EvdaRex.Utils
{
    public static class InputValidator
    {
        /// <summary>
        /// Maps a message key or a rule's LabelKey to display text.
        /// </summary>
        private static Func<string, string> _translator;  // 语言转换函数
        private static Action<string> _showMsg;           // 弹窗显示函数

        /// <summary>
        /// 初始化语言和弹窗处理函数
        /// </summary>
        public static void Init(Func<string, string> translator, Action<string> showMessageBox)
        {
            _translator = translator;
            _showMsg = showMessageBox;
        }

        /// <summary>
        /// 校验所有输入规则
        /// </summary>
        public static bool Validate(List<InputValidationRule> rules)
        {
            if (_translator == null || _showMsg == null)
            {
                throw new Exception("InputValidator 未初始化，请调用 Init()");
            }

            foreach (var rule in rules)
            {
                // Leading and trailing spaces are ignored, so "  " counts as empty and " 12 " as
                // 12.
                string input = rule.TextBox.Text.Trim();

                // 1. 空值校验
                if (!rule.AllowEmpty && string.IsNullOrEmpty(input))
                {
                    _showMsg(_translator(rule.LabelKey) + " " + _translator("must_not_be_empty"));
                    rule.TextBox.Focus();
                    return false;
                }

                // An allowed empty box skips every later check, including the comparison.
                if (rule.AllowEmpty && string.IsNullOrEmpty(input))
                {
                    continue;
                }

                // 2. 整数校验
                if (!int.TryParse(input, out int value))
                {
                    // This catches input that TryParse rejects, such as "1.5", "12abc" or values
                    // beyond the int range.
                    _showMsg(_translator(rule.LabelKey) + " " + _translator("invalid_integer"));
                    rule.TextBox.Focus();
                    return false;
                }

                // 3. 负数控制
                if (!rule.AllowNegative && value < 0)
                {
                    // This runs before the range check. With AllowNegative false, a negative value
                    // gets this message even if MinValue would allow it.
                    _showMsg(_translator(rule.LabelKey) + " " + _translator("must_not_be_negative"));
                    rule.TextBox.Focus();
                    return false;
                }

                // 4. 范围校验
                if (value < rule.MinValue || value > rule.MaxValue)
                {
                    // Both bounds are inclusive. With MinValue 0 and MaxValue 100, both 0 and 100
                    // pass and 101 fails.
                    _showMsg($"{_translator(rule.LabelKey)} {_translator("out_of_range")} [{rule.MinValue} ~ {rule.MaxValue}]");
                    rule.TextBox.Focus();
                    return false;
                }

                // 5. 比较校验（可选）
                if (rule.EnableCompare)
                {
                    // The other box is trimmed and parsed each time. If it is not a valid integer,
                    // focus moves to that box instead of the checked one.
                    var compareStr = rule.CompareToTextBox.Text.Trim();
                    if (!int.TryParse(compareStr, out int compareVal))
                    {
                        _showMsg(_translator(rule.LabelKey) + " " + _translator("compare_invalid"));
                        rule.CompareToTextBox.Focus();
                        return false;
                    }

                    // Both directions are strict, so equal values always fail. With compareVal 10,
                    // an input of 10 fails whether MustBeGreaterThan is true or false. The message
                    // names the other box by its control Name.
                    if (rule.MustBeGreaterThan && value <= compareVal)
                    {
                        _showMsg($"{_translator(rule.LabelKey)} {_translator("must_be_greater_than")} {rule.CompareToTextBox.Name} ({compareVal})");
                        rule.TextBox.Focus();
                        return false;
                    }
                    if (!rule.MustBeGreaterThan && value >= compareVal)
                    {
                        _showMsg($"{_translator(rule.LabelKey)} {_translator("must_be_less_than")} {rule.CompareToTextBox.Name} ({compareVal})");
                        rule.TextBox.Focus();
                        return false;
                    }
                }
            }

            // An empty rule list also returns true.
            return true;
        }
    }
}
