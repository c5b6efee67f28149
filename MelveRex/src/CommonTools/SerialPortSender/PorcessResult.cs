/*
 * Two-valued outcome of an operation: success or failure.
 */
namespace CommonTools.SerialPortSender
{
    public enum PorcessResult
    {
        Success,//成功
        Fail, //失败
    }
}
