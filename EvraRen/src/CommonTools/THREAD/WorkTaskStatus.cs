namespace CommonTools.THREAD
{
    /// <summary>
    /// 表示工作任务的状态枚举。用于跟踪任务的创建、运行和完成状态。
    /// </summary>
    public enum WorkTaskStatus
    {
        /// <summary>
        /// 任务已被创建，但尚未开始执行
        /// </summary>
        Created = 0,
        /// <summary>
        /// 任务当前正在执行中
        /// </summary>
        Running = 1,
        /// <summary>
        /// 任务已经执行完成（无论成功或失败）
        /// </summary>
        RanToCompleted = 2
    }
}
