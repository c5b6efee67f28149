/*
 * Wraps one delegate as a task that Runsynchronous runs at most once, normally on a
 * ThreadPoolExecutor worker after Start queues it. A run moves Status from Created to Running to
 * RanToCompleted and stores any exception from the delegate in Exception and IsFaulted instead of
 * throwing. It then raises TaskCompleted and signals WaitHandle, which WaitAll and WaitAny block
 * on. WorkTask<TResult> does the same for a Func and keeps the return value in Result.
 */
using System;
using System.Threading;

namespace CommonTools.THREAD
{
    public class WorkTask
    {
        private readonly Action action; //无参执行方法
        private readonly Action<object> actionWithParamter; //带参执行无返回值方法

        /// <summary>
        /// Used by WorkTask&lt;TResult&gt;, which leaves both action fields null and supplies its
        /// own delegate.
        /// </summary>
        protected WorkTask()
        {
        }

        public WorkTask(Action action)
        {
            this.action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public WorkTask(Action<object> action, object state)
        {
            actionWithParamter = action ?? throw new ArgumentNullException(nameof(action));
            this.State = state;
        }
        public event Action<WorkTask> TaskCompleted;

        public object State { get; protected set; }

        public WorkTaskException Exception { get; protected set; }

        public bool IsCompleted { get; protected set; }

        public bool IsFaulted { get; protected set; }

        public WorkTaskStatus Status { get; protected set; }

        public int Id
        {
            // Taken once from a shared static counter when the task is created.
            get { return id; }
        }

        /// <summary>
        /// Auto-reset: one successful wait consumes the signal, so a second wait on the same
        /// finished task blocks.
        /// </summary>
        public AutoResetEvent WaitHandle { get; protected set; } = new AutoResetEvent(false);

        /// <summary>
        /// Shared by every Start() call; any StartNew call on it that passes an executor replaces
        /// the executor that Start() uses.
        /// </summary>
        public static WorkTaskFactory Factory { get; private set; } = new WorkTaskFactory();

        protected void OnTaskCompleted(WorkTask sender)
        {
            TaskCompleted?.Invoke(sender);
        }

        public virtual void Runsynchronous()
        {
            // A second call, or a call while the first is still running, returns at once without
            // running the delegate.
            if (Status != WorkTaskStatus.Created) return;
            Status = WorkTaskStatus.Running;
            try
            {
                // Each public constructor sets only one of the two delegates, so at most one runs.
                action?.Invoke();
                actionWithParamter?.Invoke(State);
            }
            catch (Exception ex)
            {
                Exception = new WorkTaskException(ex.Message, ex);
                IsFaulted = true;
            }
            finally
            {
                // Handlers run before the handle is set, while IsCompleted is still false and
                // Status is still Running.
                OnTaskCompleted(this);
                WaitHandle.Set();
                IsCompleted = true;
                Status = WorkTaskStatus.RanToCompleted;
            }
        }

        public void Start()
        {
            // Does nothing if the factory holds no executor.
            Factory.ThreadPoolExecutor?.QueueTask(this);
        }

        public void Start(ThreadPoolExecutor executor)
        {
            executor.QueueTask(this);
        }

        public static bool WaitAll(WorkTask[] tasks)
        {
            var allTrue = true;
            foreach (var task in tasks)
            {
                // WaitOne without a timeout returns only true, so this waits on every task in
                // array order and returns true.
                allTrue = allTrue && task.WaitHandle.WaitOne();
            }
            return allTrue;
        }

        public static int WaitAny(WorkTask[] tasks)
        {
            // Returns the array index of a task whose handle was signaled; the 64-handle limit of
            // WaitHandle.WaitAny applies.
            return System.Threading.WaitHandle.WaitAny(Array.ConvertAll(tasks, t => (System.Threading.WaitHandle)t.WaitHandle));
        }

        private static int _id = 0;

        /// <summary>
        /// Instance initializer: ids start at 1, and each new task, including
        /// WorkTask&lt;TResult&gt;, takes the next value, even across threads.
        /// </summary>
        private readonly int id = System.Threading.Interlocked.Increment(ref _id);
    }

    /// <summary>
    ///     有返回值的工作任务
    /// </summary>
    /// <typeparam name="TResult">返回值类型</typeparam>
    public class WorkTask<TResult> : WorkTask
    {
        private readonly Func<TResult> func; //无参执行带返回值方法
        private readonly Func<object, TResult> funcWithParameter; //带参执行带返回值方法
        protected TResult _result;

        public WorkTask(Func<TResult> func)
        {
            this.func = func ?? throw new ArgumentNullException(nameof(func));
        }

        public WorkTask(Func<object, TResult> func, object state)
        {
            funcWithParameter = func ?? throw new ArgumentNullException(nameof(func));
            this.State = state;
        }

        /// <summary>
        ///     通过使用同一个线程尽快执行任务
        /// </summary>
        public override void Runsynchronous()
        {
            if (Status != WorkTaskStatus.Created) return;
            Status = WorkTaskStatus.Running;
            try
            {
                // If the function throws, Result keeps its default value.
                if (func != null) Result = func();
                if (funcWithParameter != null) Result = funcWithParameter(State);
            }
            catch (Exception ex)
            {
                Exception = new WorkTaskException(ex.Message, ex);
                IsFaulted = true;
            }
            finally
            {
                OnTaskCompleted(this);
                WaitHandle.Set();
                this.Status = WorkTaskStatus.RanToCompleted;
                IsCompleted = true;
            }
        }

        public TResult Result { get; private set; }
    }
}
