namespace CommonTools.SerialPortSender
{
    /// <summary>
    /// Outcome of a serial send: success or failure only.
    /// </summary>
    public enum PorcessResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 失败
        /// </summary>
        Fail
    }
}
