/*
 * Runs queued Event2 requests one at a time on a background thread, waiting for a reply or timeout
 * before taking the next. Execute adds events to a blocking queue. The worker posts the event's
 * pre-UI callback to the captured UI context, arms a timeout through TimeoutTaskRunner, invokes
 * Preload and blocks on an auto-reset event. DealData passes each incoming reply to the current
 * event's Process and signals on success, while the timeout callback counts a retry and signals as
 * well. SetStopInvoke pauses processing and wakes a waiting worker.
 */
using CommonTools.TS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
namespace CommonTools.SerialPortSender
{
    public class SerialPortSender2
    {
        private static readonly string TAG = "SerialPortSender2";

        private BlockingCollection<Event2> mEventCollection = new BlockingCollection<Event2>();
        private EventWaitHandle _Waithandle = new AutoResetEvent(false);
        private TimeoutTaskRunner<Event2> mTimeoutTaskRunner = new TimeoutTaskRunner<Event2>();
        /// <summary>
        /// Replaced in the constructor, which rejects a null context.
        /// </summary>
        private SynchronizationContext mUIContext = SynchronizationContext.Current;

        private Event2 mCurrentEvnet;
        private bool mIsHandle;
        private bool StopInvoke;
        private object StopInvokeLock = new object();
        /// <summary>
        /// With these values an unanswered request has Preload invoked up to three times: RetryTime
        /// goes 0→1→2→3, and the loop stops when it reaches RetryTimeMax.
        /// </summary>
        int TimeOutSecond = 2;
        int RetryTimeMax = 3;

        public SerialPortSender2(SynchronizationContext context)
        {
            this.mUIContext = context ?? throw new ArgumentNullException(nameof(context));
            // A background thread, so it does not keep the process alive; it loops for the life of
            // the object.
            new Thread(this.runEventCollection) { IsBackground = true }.Start();
        }

        private void runEventCollection()
        {
            while (true)
            {
                Event2 e = mEventCollection.Take();
                // While stopped, queued events are still taken off the queue and then discarded
                // rather than held back.
                if (StopInvoke) continue;
                handleUserEvent(e);
            }
        }

        private void handleUserEvent(Event2 e)
        {

            // Reset before the event becomes current, so a success flag left by the previous event
            // cannot end this wait.
            mIsHandle = false;
            mCurrentEvnet = e;
            mUIContext.Post(PreUpdateUI, e.PreRefreshUI);
            
            do
            {
                if (StopInvoke) return;
                mTimeoutTaskRunner.AddTimeoutTask(e, TimeOutSecond, timeoutCallback);
                e.Preload?.Invoke();
                // Woken by DealData after a successful reply, by timeoutCallback, or by
                // SetStopInvoke. Only DealData sets mIsHandle; the other two make the loop retry
                // or return through the StopInvoke check.
                _Waithandle.WaitOne();
                if (mIsHandle)
                {
                    mTimeoutTaskRunner.RemoveTimeoutTask(e);
                    break;
                }
            } while (e.RetryTime < RetryTimeMax);
            // Also reached after a success. Timeout runs only when every retry was used up,
            // because a success breaks out with RetryTime still below the maximum.
            if (e.RetryTime >= RetryTimeMax)
            {
                e.Timeout?.Invoke();
            }
            mCurrentEvnet = null;

        }

        private void timeoutCallback(Event2 e, Object context)
        {
            // Incremented before signalling, so the worker's loop condition already sees the new
            // count when it wakes.
            e.RetryTime++;
            _Waithandle.Set();
        }
        private void PreUpdateUI(object state)
        {
            if (state == null) return;
            ((Action)state).Invoke();
        }
        public void Execute(Event2 e)
        {
            mEventCollection.Add(e);
        }

        /// <summary>
        /// Replies that arrive when no event is current are dropped. A result other than Success
        /// keeps the wait going.
        /// </summary>
        public void DealData(String portName, Dictionary<String, String> data)
        {
            var current = mCurrentEvnet;
            if (current == null) return;
             // Process runs on the thread that calls DealData, not on the worker or the UI thread.
             if (current.Process(portName, data) == PorcessResult.Success)
            {
                mIsHandle = true;
                _Waithandle.Set();
            }
        }

        /// <summary>
        /// Creates a new event bound to this sender. Nothing is queued until Execute is called on
        /// it.
        /// </summary>
        public Event2 Preload(Action preload)
        {
            var e = Event2.builder(this);
            e.Preload = preload;
            return e;
        }


        public void SetStopInvoke(bool flag)
        {
            lock (StopInvokeLock)
            {
                this.StopInvoke = flag;
            }
            // 避免一直等待结果
            _Waithandle.Set();

        }
    }
}
