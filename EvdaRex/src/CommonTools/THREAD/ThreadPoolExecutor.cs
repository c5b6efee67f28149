/*
 * Runs WorkTask items on threads it starts itself, sharing one queue that is guarded by locking
 * the queue. QueueTask decides under that lock whether a task only waits, starts a core thread or
 * starts a non-core thread, and it reserves the thread slot by incrementing the counter before the
 * thread starts. Each worker loops, taking tasks under the lock and running them outside it. A
 * core thread ends after staying idle longer than keepAliveTimeout milliseconds, a non-core thread
 * ends as soon as it finds the queue empty, and each one decrements its own counter on exit. When
 * the queue is full and no non-core slot is free, QueueTask throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonTools.THREAD
{
    public class ThreadPoolExecutor
    {
        private int coreThreadCount = 0; //核心线程数量
        private int noneCoreThreadCount = 0; //非核心线程数
        /// <summary>
        /// Incremented by QueueTask and decremented by the exiting worker, both under the tasks
        /// lock.
        /// </summary>
        private int runCoreThreadCount = 0; //运行的核心线程
        private int runNoneCoreThreadCount = 0; // 运行的非核心线程
        /// <summary>
        /// Limit on tasks waiting in the queue; tasks already taken by a thread do not count.
        /// </summary>
        private int maxQueueCount = 0; //最大队列数
        /// <summary>
        /// With the default of 0, a core thread ends at the first idle check after any time has
        /// passed, so core threads do not linger once the queue drains.
        /// </summary>
        private int keepAliveTimeout = 0; //核心线程空闲存活时间 单位：毫秒
        private bool isBackground = false; //是否为后台线程
        private readonly Queue<WorkTask> tasks = new Queue<WorkTask>(); //线程队列

        /// <summary>
        /// Outside this class, a call with no arguments binds to the public constructor with its
        /// default values, because this constructor is inaccessible there.
        /// </summary>
        private ThreadPoolExecutor() { }

        /// <summary>
        ///     构造线程核心数、最大线程数、队列数、线程类型、核心线程空闲存活时间的线程服务
        /// </summary>
        /// <param name="CoreThreadCount">线程核心量</param>
        /// <param name="TotalThreadCount">改线程服务总的线程数（ TotalThreadCount = coreThreadCount + noneCoreThreadCount）</param>
        /// <param name="IsBackground">是否后台线程</param>
        /// <param name="QueueCount">核心线程队列存储数量,队列满时会触发创建非核心线程</param>
        /// <param name="KeepAliveTimeout">核心线程的自动结束空闲时间（单位毫秒），非核心线程在队列为空时自动结束</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">thrown if <paramref name="CoreThreadCount">CoreThreadCount</paramref> is less than 1</exception>
        /// <exception cref="T:System.ArgumentException">thrown if <paramref name="TotalThreadCount">TotalThreadCount</paramref> is less than CoreThreadCount</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">thrown if <paramref name="QueueCount">QueueCount</paramref> is negative</exception>
        /// <exception cref="T:System.ArgumentOutOfRangeException">thrown if <paramref name="KeepAliveTimeout">KeepAliveTimeout</paramref> is negative</exception>
        public ThreadPoolExecutor(int CoreThreadCount = 5, int TotalThreadCount = 10,
            bool IsBackground = true, int QueueCount = 200, int KeepAliveTimeout = 0)
        {
            if (CoreThreadCount < 1) throw new ArgumentOutOfRangeException(nameof(CoreThreadCount), CoreThreadCount, null);
            // Equal counts are accepted and leave no non-core threads.
            if (TotalThreadCount < CoreThreadCount) throw new ArgumentException($"{nameof(TotalThreadCount)}:{TotalThreadCount} must be greater than {nameof(CoreThreadCount)}:{CoreThreadCount}");
            if (QueueCount < 0) throw new ArgumentOutOfRangeException(nameof(QueueCount), QueueCount, null);
            if (KeepAliveTimeout < 0)
                throw new ArgumentOutOfRangeException(nameof(KeepAliveTimeout), KeepAliveTimeout, null);

            coreThreadCount = CoreThreadCount;
            // Example: the defaults of 5 and 10 give 5 non-core threads.
            noneCoreThreadCount = TotalThreadCount - CoreThreadCount;
            keepAliveTimeout = KeepAliveTimeout;
            maxQueueCount = QueueCount;
            isBackground = IsBackground;
        }

        public void QueueTask(WorkTask task)
        {
            if (task == null) throw new ArgumentNullException(nameof(task));

            lock (tasks)
            {
                // Enqueued only once a branch accepts it, so Count does not yet include this task.
                //核心线程队列未满
                if (tasks.Count < maxQueueCount)
                {
                    // With the defaults, tasks 1 to 5 each start a core thread, and later tasks
                    // wait here while the core threads are busy, until 200 are waiting.
                    tasks.Enqueue(task);
                    // A new core thread starts only while fewer than coreThreadCount are running;
                    // otherwise the task waits for a running core thread to take it.
                    if (runCoreThreadCount < coreThreadCount)
                    {
                        runCoreThreadCount++;
                        //开启核心线程
                        Run(true);
                    }
                }//创建非核心线程
                else if (noneCoreThreadCount > 0 && runNoneCoreThreadCount < noneCoreThreadCount)
                {
                    // With the defaults, the 201st task arriving while 200 wait is enqueued here
                    // and a non-core thread starts; that thread takes from the same queue, so it
                    // runs the oldest task first. With QueueCount 0 every task comes here.
                    tasks.Enqueue(task);
                    runNoneCoreThreadCount++;
                    //开启非核心线程
                    Run(false);
                }
                else
                    throw new System.NotSupportedException("核心任务队列已满且非核心线程最大数为0");
            }
        }

        private void Run(bool isCore)
        {
            // Passed as the thread's start state: the keep-alive milliseconds and whether the
            // thread is core.
            var item = new Tuple<int, bool>(keepAliveTimeout, isCore);
            var thread = new Thread(o => Excute(o))
            {
                Name = Guid.NewGuid().ToString("D"),
                IsBackground = isBackground
            };
            thread.Start(item);
        }

        private void Excute(object state)
        {
            if (state == null) return;
            var item = (Tuple<int, bool>)state;
            // Idle time is measured from the start of the current empty-queue stretch; taking a
            // task re-arms this so that the next stretch starts fresh.
            var firstStartIdel = true;
            DateTime startIdel = DateTime.Now;
            while (true)
            {
                WorkTask workTask = null;
                lock (tasks)
                {
                    if (tasks.Count > 0)
                    {
                        firstStartIdel = true;
                        workTask = tasks.Dequeue();
                    }
                    else if (item.Item2) //核心线程闲置超过keepLiveTimeout毫秒杀线程
                    {
                        if (firstStartIdel)
                        {
                            startIdel = DateTime.Now;
                            firstStartIdel = false;
                        }
                        // Example: with keepAliveTimeout 1000, a core thread ends once the queue
                        // has been seen empty continuously for over a second; until then the loop
                        // keeps polling the queue under the lock.
                        if ((DateTime.Now - startIdel).TotalMilliseconds > item.Item1)
                        {
                            // Decremented under the same lock that QueueTask reads, so a later
                            // QueueTask will start a replacement core thread.
                            runCoreThreadCount--;
                            break;
                        }
                    }
                    else
                    {
                        //非核心线程结束
                        runNoneCoreThreadCount--;
                        break;
                    }
                }
                // Runs outside the lock so that other workers can dequeue meanwhile;
                // Runsynchronous records exceptions from the task's delegate on the task itself.
                if (workTask != null)
                    workTask.Runsynchronous();
            }
        }
    }
}
