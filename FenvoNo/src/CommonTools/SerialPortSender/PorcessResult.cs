/*
 * Defines a two-value outcome code, with Success as zero and Fail as one.
 */
namespace CommonTools.SerialPortSender
{
    public enum PorcessResult
    {
        Success = 0,
        Fail = 1
    }
}
