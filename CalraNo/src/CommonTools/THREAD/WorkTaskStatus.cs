namespace CommonTools.THREAD
{
    ///<summary>
    /// 离散指令任务的状态
    ///</summary>
    public enum WorkTaskStatus
    {
        /// <summary>
        /// 任务已经创建
        /// </summary>
        Created,
        /// <summary>
        /// 任务正在执行
        /// </summary>
        Running,
        /// <summary>
        /// 任务已经完成
        /// </summary>
        RanToCompleted,
    }
}
