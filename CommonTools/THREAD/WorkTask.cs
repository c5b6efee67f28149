/*
 * A unit of work that runs an action or function once, records any exception, and signals
 * completion through an event and an AutoResetEvent. Tasks are queued on a ThreadPoolExecutor,
 * either through Start or through the shared Factory, and the worker threads call Runsynchronous.
 * Callers block on the tasks' wait handles with WaitAll or WaitAny. The generic subclass also
 * stores the function's return value in Result, and WorkTaskException wraps whatever the work
 * threw.
 */
using System;
using System.Threading;

namespace CommonTools.THREAD
{
    public class WorkTask
    {
        /// <summary>
        /// Shared factory built with a default ThreadPoolExecutor (5 core threads, 10 in total).
        /// The parameterless Start queues on its executor.
        /// </summary>
        public static WorkTaskFactory Factory { get; private set; } = new WorkTaskFactory();
        private static int _id = 0;

        /// <summary>
        /// Each instance takes the next value of a process-wide counter, so ids start at 1 and stay
        /// unique across threads.
        /// </summary>
        public int Id { get; } = Interlocked.Increment(ref _id);
        public event Action<WorkTask> TaskCompleted;

        public object State { get; protected set; }

        public WorkTaskException Exception { get; protected set; }

        public bool IsCompleted { get;  protected set; }

        public bool IsFaulted { get; protected set; }

        /// <summary>
        /// Auto-reset: one successful wait consumes the signal, and a second wait on the same
        /// completed task blocks.
        /// </summary>
        public AutoResetEvent WaitHandle { get; protected set; } = new AutoResetEvent(false);

        public WorkTaskStatus Status { get; protected set; }

        /// <summary>
        /// Lets WorkTask&lt;TResult&gt; construct without an action; the subclass's own delegates
        /// supply the work.
        /// </summary>
        protected WorkTask() { }

        /// <summary> 构造函数WorkTask实例
        /// <param name="action">执行环境代码。不允许为空。</param>
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="action"/>为空</exception>
        public WorkTask(Action action)
        {
            this.action = action ?? throw new ArgumentNullException(nameof(action));
        }

        /// <summary>
        /// 构造函数WorkTask实例
        /// </summary>
        /// <param name="action">执行环境代码。不允许为空。</param>
        /// <param name="state">执行Action的数据状态。只允许传入一个参数，多个参数时请自定义类传入</param>
        /// <exception cref="ArgumentNullException"><paramref name="action"/> is <see langword="null"/>.</exception>
        public WorkTask(Action<object> action, object state)
        {
            actionWithParamter = action ?? throw new ArgumentNullException(nameof(action));
            State = state;
        }
        protected void OnTaskCompleted(WorkTask sender)
        {
            TaskCompleted?.Invoke(sender);
        }

        /// <summary>
        ///如果<paramref name="task"/>已经执行成功或者正在被执行中，将直接返回。
        /// </summary>
        public virtual void Runsynchronous()
        {

            // Runs only while Status still holds its default value. This method then sets it to
            // Running and finally to RanToCompleted, so later calls return at once.
            if (Status != default(WorkTaskStatus))
                return;
            Status = WorkTaskStatus.Running;
            try
            {
                // Each public constructor sets only one of the two delegates, so only that one
                // runs.
                action?.Invoke();
                actionWithParamter?.Invoke(State);
            }
            catch (Exception e)
            {
                // The exception is stored rather than rethrown, so the executor's worker thread
                // keeps running. The return still passes through finally.
                Exception = new WorkTaskException(e.Message, e);
                IsFaulted = true;
                return;
            }
            finally
            {
                // Runs on success and on fault alike. Completion handlers run on this thread
                // before waiters are released, and IsCompleted and Status are set last. A faulted
                // task also ends with IsCompleted true and Status RanToCompleted, so IsFaulted is
                // what tells them apart.
                OnTaskCompleted(this);
                WaitHandle.Set();
                IsCompleted = true;
                Status = WorkTaskStatus.RanToCompleted;
            }
        }

        /// <summary> 将此任务调度到当前计划程序执行。 </summary>
        public void Start()
        {
            // Queues on the shared factory's executor. QueueTask throws NotSupportedException when
            // both the queue and the non-core threads are full.
            Factory.ThreadPoolExecutor?.QueueTask(this);
        }
        /// <summary> 将此任务调度到当前计划程序执行。 </summary>
        public void Start(ThreadPoolExecutor executor)
        {
            executor.QueueTask(this);
        }
        /// <summary>
        /// 等待<paramref name="tasks"/>中所有元素相关的任务完成运行
        /// </summary>
        /// <param name="tasks">要等待运行完成的任务数组。</param>
        public static bool WaitAll(WorkTask[] tasks)
        {
            var isAllSuccess = true;
            foreach (var task in tasks)
            {
                // WaitOne without a timeout returns only true, so this waits for every task in
                // array order and returns true. It does not look at IsFaulted.
                isAllSuccess = isAllSuccess && task.WaitHandle.WaitOne();
            }

            return isAllSuccess;
        }

        /// <summary>
        /// 等待<paramref name="tasks"/>中任意一个关联的任务运行完成
        /// </summary>
        /// <param name="tasks">要等待运行完成的任务数组。</param>
        public static int WaitAny(WorkTask[] tasks)
        {
            // Returns the array index of the first task whose handle is signalled.
            // WaitHandle.WaitAny accepts at most 64 handles.
            var ran = System.Threading.WaitHandle.WaitAny(
                Array.ConvertAll<WorkTask, System.Threading.WaitHandle>(tasks, t => t.WaitHandle));

            return ran;
        }

        private readonly Action action;
        private readonly Action<object> actionWithParamter;
    }

    /// <summary>
    /// Adds a function whose return value becomes Result. It overrides Runsynchronous with the same
    /// run-once rule and completion order.
    /// </summary>
    public class WorkTask<TResult> : WorkTask
    {
        protected TResult _result;

        public TResult Result { get; private set; }

        /// <summary>
        /// 构造函数WorkTask实例
        /// </summary>
        /// <param name="func">执行环境代码。不允许为空。</param>
        public WorkTask(Func<TResult> func)
        {
            this.func = func ?? throw new ArgumentNullException(nameof(func));
        }

        /// <summary>
        /// 构造函数WorkTask实例
        /// </summary>
        /// <param name="func">执行环境代码。不允许为空。</param>
        /// <param name="state">执行方法的的数据状态。只允许传入一个参数，多个参数时请自定义类传入</param>
        public WorkTask(Func<object, TResult> func, object state)
        {
            funcWithParameter = func ?? throw new ArgumentNullException(nameof(func));
            this.State = state;
        }

        /// <summary>
        /// 执行当前任务
        /// <para>
        ///（包括计划程序的任务队列中的任务和通过 <see cref="Runsynchronous"/> 内联执行的任务）在此方法中被执行。 如果<paramref name="task"/>已经执行成功或者正在被执行中，将直接返回。
        /// </para>
        /// </summary>
        public override void Runsynchronous()
        {
            if (Status != default(WorkTaskStatus))
                return;
            Status = WorkTaskStatus.Running;
            try
            {
                // Set on the worker thread. Result is meaningful only after the wait handle
                // signals and IsFaulted is false; on a fault it keeps default(TResult).
                if (func != null) { Result = func.Invoke(); }
                if (funcWithParameter != null) { Result = funcWithParameter.Invoke(State); }
            }
            catch (Exception e)
            {
                Exception = new WorkTaskException(e.Message, e);
                IsFaulted = true;
                return;
            }
            finally
            {
                // Same order as the base class, except that Status is set before IsCompleted here.
                OnTaskCompleted(this);
                WaitHandle.Set();
                Status = WorkTaskStatus.RanToCompleted;
                IsCompleted = true;
            }

        }
        private readonly Func<TResult> func;
        private readonly Func<object, TResult> funcWithParameter;
    }

    /// <summary>
    /// 表示计划程序执行<see cref="WorkTask"/>任务发生的异常。
    /// </summary>
    public class WorkTaskException : Exception
    {
        public WorkTaskException() : base() { }
        public WorkTaskException(string message) : base(message) { }
        public WorkTaskException(string message, Exception innerException) : base(message, innerException) { }
    }
}
