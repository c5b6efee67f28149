/*
 * Keeps a locked list of timed tasks and one background thread that polls it. Adding a task
 * replaces any task with an equal key and pulses the thread. The thread wakes at least every 100
 * ms, removes due tasks under the lock, and runs their callbacks after releasing it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CommonTools.TS
{
    /// <summary>
    /// 超时任务: 每个 ObjectKey 最多一个等待中的超时; 到时后在本类的线程上调用 Callback。
    /// RemoveTimeoutTask 取消还没到时的任务。
    /// </summary>
    public class TimeoutTaskRunner<T>
    {
        private readonly List<TimeoutTask<T>> mTasks = new List<TimeoutTask<T>>();
        private readonly object mLock = new object();
        /// <summary>
        /// Incremented under the lock, so each added task gets a larger id.
        /// </summary>
        private long mTaskId;

        public TimeoutTaskRunner()
        {
            // Each runner starts one thread that loops forever. It is a background thread, so it
            // does not keep the process alive.
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void AddTimeoutTask(T objectKey, int timeoutSeconds, TimeoutCallback<T> callback, Object context = null)
        {
            lock (mLock)
            {
                // The static Equals handles null keys. Replacing the task means only the latest
                // timeout for a key fires.
                mTasks.RemoveAll(t => Equals(t.ObjectKey, objectKey));
                // The deadline uses the wall clock. A 5-second task added at time t fires on the
                // first poll at or after t+5 s, up to about 100 ms late.
                mTasks.Add(new TimeoutTask<T>
                {
                    TaskId = ++mTaskId,
                    ObjectKey = objectKey,
                    TimeoutSeconds = timeoutSeconds,
                    ExecuteSecondTicks = DateTime.Now.AddSeconds(timeoutSeconds).Ticks,
                    Callback = callback,
                    Context = context
                });
                // Wakes the waiting thread early, and it rechecks the list.
                Monitor.Pulse(mLock);
            }
        }

        public void RemoveTimeoutTask(T objectKey)
        {
            lock (mLock)
            {
                // Has no effect on a task that the thread has already taken as due.
                mTasks.RemoveAll(t => Equals(t.ObjectKey, objectKey));
            }
        }

        private void Run()
        {
            while (true)
            {
                List<TimeoutTask<T>> due;
                lock (mLock)
                {
                    long now = DateTime.Now.Ticks;
                    due = mTasks.FindAll(t => t.ExecuteSecondTicks <= now);
                    mTasks.RemoveAll(t => t.ExecuteSecondTicks <= now);
                    if (due.Count == 0)
                    {
                        // Wait releases the lock while sleeping, so add and remove calls can
                        // proceed.
                        Monitor.Wait(mLock, 100);
                        continue;
                    }
                }
                // Callbacks run outside the lock so they can add or remove tasks. An exception
                // from a callback is not caught here.
                foreach (var task in due) task.Callback?.Invoke(task.ObjectKey, task.Context);
            }
        }
    }
}
