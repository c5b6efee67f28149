/*
 * Two-valued outcome of an operation: Success (0) or Fail (1).
 */
namespace CommonTools.SerialPortSender
{
    public enum PorcessResult
    {
        Success,
        Fail
    }
}
