/*
 * Creates WorkTask objects and queues them on the factory's executor, or on an executor passed in
 * the call, which then becomes the factory's executor for later calls.
 */
using System;

namespace CommonTools.THREAD
{
    public class WorkTaskFactory
    {
        public WorkTaskFactory(ThreadPoolExecutor excutor) { this.ThreadPoolExecutor = excutor; }

        /// <summary>
        /// The executor gets the public constructor's defaults: 5 core threads, 10 in total,
        /// background threads, a queue of 200 and no keep-alive.
        /// </summary>
        public WorkTaskFactory():this(new ThreadPoolExecutor()) { }

        public ThreadPoolExecutor ThreadPoolExecutor { get; private set; }


        /// <param name="executor">若未设置ThreadPoolExecutor则使用new ThreadPoolExecutor</param>
        public WorkTask StartNew(Action action, ThreadPoolExecutor executor = null)
        {
            var workTask = new WorkTask(action);
            ThreadPoolExecutor = executor ?? this.ThreadPoolExecutor;
            // Null only if the factory was built with null, in which case the task is returned
            // without being queued.
            ThreadPoolExecutor?.QueueTask(workTask);
            return workTask;
        }

        public WorkTask StartNew(Action action,Action<WorkTask> complete, ThreadPoolExecutor executor = null)
        {
            var workTask = new WorkTask(action);
            // Subscribed before queueing, so the handler cannot miss a fast completion.
            workTask.TaskCompleted += complete;
            ThreadPoolExecutor = executor ?? this.ThreadPoolExecutor;
            ThreadPoolExecutor?.QueueTask(workTask);
            return workTask;
        }

        public WorkTask<TResult> StartNew<TResult>(Func<object, TResult> func, object state, ThreadPoolExecutor executor = null)
        {
            var workTask = new WorkTask<TResult>(func, state);
            ThreadPoolExecutor = executor ?? this.ThreadPoolExecutor;
            ThreadPoolExecutor?.QueueTask(workTask);
            return workTask;
        }

    }
}
