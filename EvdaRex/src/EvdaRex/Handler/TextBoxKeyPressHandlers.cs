/*
 * Classes with no members; creating one adds nothing to any text box, so input filtering comes
 * only from the handlers named above.
 */
namespace EvdaRex.Handler
{
    // 各单位的输入监听器: 窗体只创建它们, 输入框统一由 NumericTextBoxInputHandler 处理
    public class CurrentTextBoxKeyPressHandler { }
    public class FrequencyTextBoxKeyPressHandler { }
    public class PercentTextBoxKeyPressHandler { }
    public class TemperatureTextBoxKeyPressHandler { }
    public class TimeTextBoxKeyPressHandler { }
    public class VoltageTextBoxKeyPressHandler { }
}
