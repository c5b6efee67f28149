namespace CommonTools.SerialPortSender
{
    /// <summary>
    /// 定义串行端口发送数据或从串行端口接收的数据的处理结果。
    /// </summary>
    public enum PorcessResult
    {
        /// <summary>
        /// 操作成功完成。
        /// </summary>
        Success =0,
        
        /// <summary>
        /// 操作失败。
        /// </summary>
        Fail = 1,
    }
}
