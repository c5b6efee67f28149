namespace CommonTools.THREAD
{
    //Summary:指定 WorkTaskStatus 的可能状态
    public enum WorkTaskStatus
    {
        //任务已启动，但尚未调度任务以供计划运行。     
        Created,
        //任务正在运行，但尚未完成。
        Running,
        //任务已完成执行。
        RanToCompleted
    }
}
