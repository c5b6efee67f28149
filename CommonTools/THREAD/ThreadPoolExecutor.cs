using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonTools.THREAD
{
    /// <summary>
    /// Pool that starts a dedicated Thread per slot. All threads take WorkTask items from one
    /// shared queue guarded by lock(tasks).
    /// </summary>
    public class ThreadPoolExecutor
    {
        private int coreThreadCount;
        private int noneCoreThreadCount;
        private bool isBackground;
        private int maxQueueCount;
        private int keepAliveTimeout;

        private int runCoreThreadCount;
        private int runNoneCoreThreadCount;

        private readonly Queue<WorkTask> tasks = new Queue<WorkTask>();


        private ThreadPoolExecutor()
        {

        }
        /// <summary> create a  ThreadPoolExecutor </summary>
        /// <param name="CoreThreadCount">number of core thread       </param>
        /// <param name="TotalThreadCount">max thread that not core </param>
        /// <param name="IsBackground">whether to run background  </param>
        /// <param name="QueueCount">max count of  task that can be run   </param>
        /// <param name="KeepAliveTimeout"> timeout before none core thread destroy   </param>
        public ThreadPoolExecutor(int CoreThreadCount = 5, int TotalThreadCount = 10, bool IsBackground = true, int QueueCount = 200, int KeepAliveTimeout = 0)
        {
            if (CoreThreadCount < 1) throw new ArgumentOutOfRangeException(nameof(CoreThreadCount), CoreThreadCount, null);
            // TotalThreadCount includes the core threads. Equal values mean no non-core threads.
            if (TotalThreadCount < CoreThreadCount) throw new ArgumentException($"{nameof(TotalThreadCount)}:{TotalThreadCount} must be greater than {nameof(CoreThreadCount)}:{CoreThreadCount}");
            if (QueueCount < 0) throw new ArgumentOutOfRangeException(nameof(QueueCount), QueueCount, null);
            if (KeepAliveTimeout < 0) throw new ArgumentOutOfRangeException(nameof(KeepAliveTimeout), KeepAliveTimeout, null);


            coreThreadCount = CoreThreadCount;
            noneCoreThreadCount = TotalThreadCount - CoreThreadCount;
            keepAliveTimeout = KeepAliveTimeout;
            maxQueueCount = QueueCount;
            isBackground = IsBackground;
        }


        /// <summary>
        /// The task is enqueued before any thread is started. While the queue holds at most
        /// maxQueueCount items, only core threads are added. Beyond that a non-core thread is
        /// started, and if none is free the call throws without queuing the task. With
        /// the defaults (5 core, 5 non-core, queue 200), the 201st waiting task starts a non-core
        /// thread.
        /// </summary>
        public void QueueTask(WorkTask task)
        {
            if (task == null)
                throw new ArgumentNullException(nameof(task));
            lock (tasks)
            {
                if (tasks.Count < maxQueueCount)
                {
                    tasks.Enqueue(task);
                    if (runCoreThreadCount < coreThreadCount)
                    {
                        runCoreThreadCount++;
                        Run(true);
                    }
                }
                else
                {
                    if (noneCoreThreadCount > 0 && runNoneCoreThreadCount < noneCoreThreadCount)
                    {
                        tasks.Enqueue(task);
                        runNoneCoreThreadCount++;
                        Run(false);
                    }
                    else
                    {
                        throw new NotSupportedException("核心任务队列已满且非核心线程最大数为0");
                    }
                }
            }
        }


        private void Run(bool isCore)
        {
            // Item1 is compared with elapsed milliseconds, so keepAliveTimeout is in milliseconds.
            var state = new Tuple<int, bool>(keepAliveTimeout, isCore);
            var thread = new Thread(t => Excute(t))
            {
                Name = Guid.NewGuid().ToString("D"),
                IsBackground = isBackground
            };
            thread.Start(state);

        }

        /// <summary>
        /// Worker loop. A non-core thread exits the first time it finds the queue empty. A core
        /// thread exits once the queue has stayed empty for longer than keepAliveTimeout, and with
        /// the default 0 that is almost immediately. The counters are decremented under the same
        /// lock QueueTask reads them with.
        /// </summary>
        private void Excute(object state)
        {
            if (state == null)
                return;
            var tuple = (Tuple<int, bool>)state;
            bool isFirst = true;
            DateTime start = DateTime.Now;
            while (true)
            {
                WorkTask item = null;
                lock (tasks)
                {
                    if (tasks.Count > 0)
                    {
                        isFirst = true;
                        item = tasks.Dequeue();
                    }
                    else
                    {
                        if (tuple.Item2)
                        {
                            if (isFirst)
                            {
                                start = DateTime.Now;
                                isFirst = false;
                            }
                            if ((DateTime.Now - start).TotalMilliseconds > tuple.Item1)
                            {
                                runCoreThreadCount--;
                                break;
                            }

                        }
                        else
                        {
                            runNoneCoreThreadCount--;
                            break;
                        }
                    }
                }

                // Runs outside the lock so other workers can dequeue meanwhile. Exceptions are
                // captured inside Runsynchronous and do not end this thread.
                if (item != null)
                    item.Runsynchronous();
            }

        }

    }
}
