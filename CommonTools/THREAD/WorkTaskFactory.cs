/*
 * Creates WorkTask objects, queues them on a ThreadPoolExecutor and returns them so callers can
 * wait on them or read their results. The parameterless constructor supplies a default executor.
 */
using System;

namespace CommonTools.THREAD
{
    public class WorkTaskFactory
    {
        public ThreadPoolExecutor ThreadPoolExecutor { get; private set; }

        public WorkTaskFactory(ThreadPoolExecutor excutor)
        {
            this.ThreadPoolExecutor = excutor;
        }

        public WorkTaskFactory() : this(new ThreadPoolExecutor()) { }


        public WorkTask StartNew(Action action, ThreadPoolExecutor executor = null)
        {
            var task = new WorkTask(action);

            // An executor passed here replaces the factory's own for this call and every later
            // one. For the shared Factory, that includes WorkTask.Start().
            ThreadPoolExecutor = executor ?? ThreadPoolExecutor;
            ThreadPoolExecutor?.QueueTask(task);

            return task;
        }

        public WorkTask StartNew(Action action, Action<WorkTask> complete, ThreadPoolExecutor executor = null)
        {
            var task = new WorkTask(action);
            // The handler is attached before queuing, so it is in place when the task completes.
            task.TaskCompleted += complete;
            ThreadPoolExecutor = executor ?? ThreadPoolExecutor;
            ThreadPoolExecutor?.QueueTask(task);

            return task;
        }


        public WorkTask<TResult> StartNew<TResult>(Func<object, TResult> func, object state, ThreadPoolExecutor executor = null)
        {
            var task = new WorkTask<TResult>(func, state);

            ThreadPoolExecutor = executor ?? ThreadPoolExecutor;
            ThreadPoolExecutor?.QueueTask(task);

            return task;
        }
    }
}
