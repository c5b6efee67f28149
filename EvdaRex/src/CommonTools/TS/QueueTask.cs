using System;

namespace CommonTools.TS
{
    /// <summary>
    /// 队列发送任务
    /// </summary>
    public class QueueTask<T>
    {
        /// <summary>
        /// Key the task is queued under.
        /// </summary>
        public T ObjectKey { get; set; }

        /// <summary>
        /// Takes a key and a string, matching the types of ObjectKey and Context.
        /// </summary>
        public Action<T, string> Callback { get; set; }

        /// <summary>
        /// Free text carried with the task for the callback.
        /// </summary>
        public string Context { get; set; }
    }

    /// <summary>
    /// 单过期时间任务
    /// </summary>
    public class TimeoutTask<T>
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public long TaskId { get; set; }

        /// <summary>
        /// 任务队列入口健
        /// </summary>
        public T ObjectKey { get; set; }

        /// <summary>
        /// 任务超时时间一个t周期插入队列
        /// </summary>
        public int TimeoutSeconds { get; set; }

        /// <summary>
        /// 下一个执行的tick秒数
        /// </summary>
        public long ExecuteSecondTicks { get; set; }

        /// <summary>
        /// 调用回函
        /// </summary>
        public TimeoutCallback<T> Callback { get; set; }

        /// <summary>
        /// 上下文
        /// </summary>
        public object Context { get; set; }
    }
}
