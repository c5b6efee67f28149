namespace CommonTools.THREAD
{
    /// <summary>
    /// 任务执行状态
    /// </summary>
    public enum WorkTaskStatus
    {
        /// <summary>
        /// 已创建
        /// </summary>
        Created = 0,
        /// <summary>
        /// 运行中
        /// </summary>
        Running = 1,
        /// <summary>
        /// 已停止
        /// </summary>
        RanToCompleted = 2
    }
}
