namespace CommonTools.SerialPortSender {
    /// <summary>
    /// 处理结果
    /// </summary>
    public enum PorcessResult {
        Success,
        Fail
    }
}
