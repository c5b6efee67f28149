/*
 * Serializes request and response exchanges over a serial link. Callers build an Event2 holding a
 * send action and callbacks, and Execute queues it for one background thread that handles events
 * strictly one at a time. For each event, that thread posts the pre-refresh callback to the UI
 * context, runs the send, arms a timeout and blocks on an AutoResetEvent. Incoming data reaches
 * DealData, which passes it to the current event's Process callback and releases the wait on
 * SUCCESS. A timeout instead counts a retry and releases the wait, so the send repeats until
 * RetryTimeMax is reached and the Timeout callback runs.
 */
using CommonTools.TS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CommonTools.SerialPortSender
{
    public class Event2
    {
        /// <summary>
        /// Private so that instances come only from builder, which ties each event to the sender
        /// that will queue it.
        /// </summary>
        private Event2(SerialPortSender2 sender)
        {
            this.SerialPortSender = sender;
        }

        public static Event2 builder(SerialPortSender2 sender)
        {
            return new Event2(sender);
        }

        public Event2 OnProcess(System.Func<string, Dictionary<string, string>, PorcessResult> p)
        {
            this.Process = p;
            return this;
        }

        public Event2 OnPreRefreshUI(Action action)
        {
            this.PreRefreshUI = action;
            return this;
        }

        public Event2 OnAfterRefreshUI(Action action)
        {
            this.AfterProcessRefreshUI = action;
            return this;
        }

        /// <summary>
        /// Does nothing when no sender is attached; otherwise it only queues this event, which runs
        /// later on the sender's worker thread.
        /// </summary>
        public void Execute()
        {
            if (this.SerialPortSender != null)
                this.SerialPortSender.Execute(this);
        }

        public Event2 OnTimeout(Action timeout)
        {
            this.Timeout = timeout;
            return this;
        }

        /// <summary>
        /// Runs on the worker thread at every attempt, so it is called again for each retry.
        /// </summary>
        public System.Action Preload; //执行数据发送

        public System.Action PreRefreshUI; //数据处理前更新界面

        /// <summary>
        /// Called by DealData without a null check, so any event that can be current when data
        /// arrives needs OnProcess set; only SUCCESS ends the wait.
        /// </summary>
        public System.Func<string,Dictionary<string,string>, PorcessResult> Process; //数据处理

        public System.Action AfterProcessRefreshUI;//数据处理后更新界面

        public System.Action Timeout;//超时处理

        /// <summary>
        /// Counts expired attempts; it is only ever incremented, so an event executed again keeps
        /// its earlier count.
        /// </summary>
        public int RetryTime = 0;
        private SerialPortSender2 SerialPortSender;
    }

    public class SerialPortSender2
    {
        /// <summary>
        /// Set by the worker thread for the length of one event and read by DealData on whatever
        /// thread delivers incoming data.
        /// </summary>
        private Event2 mCurrentEvnet;

        /// <summary>
        /// 是否处理
        /// </summary>
        private bool mIsHandle = false;

        /// <summary>
        /// Checked by the worker before each event and before each attempt; SetStopInvoke writes it
        /// under StopInvokeLock.
        /// </summary>
        private bool StopInvoke = false;

        /// <summary>
        /// 超时时间
        /// </summary>
        private int TimeOutSecond = 2;

        /// <summary>
        /// If each attempt ends in one timeout callback, RetryTime becomes 1, 2 and then 3, so the
        /// send runs three times before Timeout is called.
        /// </summary>
        private int RetryTimeMax = 3;
        private BlockingCollection<Event2> mEventCollection = new BlockingCollection<Event2>();
        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne: from DealData on success, from
        /// timeoutCallback on expiry, or from SetStopInvoke.
        /// </summary>
        private EventWaitHandle _Waithandle = new AutoResetEvent(false);
        private TimeoutTaskRunner<Event2> mTimeoutTaskRunner = new TimeoutTaskRunner<Event2>();
        private readonly object StopInvokeLock = new object();

        /// <summary>
        /// Replaced by the constructor argument, which must not be null, so this initial value
        /// never survives construction.
        /// </summary>
        private SynchronizationContext mUIContext = System.Threading.SynchronizationContext.Current;
        private static readonly string TAG = "SerialPortSender2";
        public SerialPortSender2(SynchronizationContext context)
        {
            this.mUIContext = context ?? throw new System.ArgumentNullException("context");
            // One dedicated thread per sender consumes the queue in an endless loop; as a
            // background thread it does not keep the process alive.
            new Thread(new ThreadStart(this.runEventCollection)) { IsBackground = true }.Start();
        }

        private void runEventCollection()
        {
            while (true)
            {
                //阻塞方法不影响界面的关闭功能
                var e = this.mEventCollection.Take();
                // Events taken while stopped are discarded, not requeued.
                if (this.StopInvoke) continue;
                this.handleUserEvent(e);
            }
        }

        //处理用户请求数据
        private void handleUserEvent(Event2 e)
        {
            // Reset before the first send so that a SUCCESS left from the previous event cannot
            // end this one.
            this.mIsHandle = false;
            this.mCurrentEvnet = e;

            //数据处理前更新界面
            mUIContext.Post(PreUpdateUI, e.PreRefreshUI);

            // Each pass is one attempt: arm the timeout, send, then wait for a successful
            // response, a timeout or a stop signal.
            do
            {
                // Returns without running Timeout when stopped.
                if (StopInvoke) return;

                // timeoutCallback runs if TimeOutSecond (2 seconds) passes for this event before
                // the task is removed.
                this.mTimeoutTaskRunner.AddTimeoutTask(e, this.TimeOutSecond, this.timeoutCallback);

                //执行数据发送
                e.Preload?.Invoke();

                this._Waithandle.WaitOne();
                // False after a timeout or a stop signal; the loop condition then decides whether
                // to send again.
                if (this.mIsHandle)//数据及时处理
                {
                    //终止超时任务
                    this.mTimeoutTaskRunner.RemoveTimeoutTask(e);
                    break;
                }
            } while (e.RetryTime < this.RetryTimeMax);

            // Runs the user's timeout handler once the attempts are used up.
            if (e.RetryTime >= this.RetryTimeMax)//用户超时处理
            {
                e.Timeout?.Invoke();
            }

            // Cleared so that DealData ignores data arriving between events.
            this.mCurrentEvnet = null;
        }

        //超时任务重复执行
        private void timeoutCallback(Event2 e, object context)
        {
            // The retry is counted before Set so that the loop condition sees the new value when
            // the worker wakes.
            e.RetryTime++;
            this._Waithandle.Set();
        }

        /// <summary>
        /// 界面更新前回调
        /// </summary>
        /// <param name="state"></param>
        private void PreUpdateUI(object state)
        {
            // PreRefreshUI may be unset, in which case the posted state is null.
            if (state == null) return;
            (state as Action)();
        }


        /// <summary>
        /// Only adds to the blocking queue; the worker thread runs events later, in queue order.
        /// </summary>
        public void Execute(Event2 e)
        {
            this.mEventCollection.Add(e);
        }

        public void DealData(string portName, Dictionary<string,string> data)
        {
            // Read once into a local so that the worker clearing the field during this call does
            // not change the reference in use.
            var current = this.mCurrentEvnet;
            if (current == null) return;
            // Data that Process does not accept as SUCCESS leaves the wait running, so the timeout
            // can still trigger a retry.
            if (PorcessResult.SUCCESS == current.Process(portName,data))
            {
                this.mIsHandle = true;
                this._Waithandle.Set();//通知已处理
            }
        }

        /// <summary>
        /// Start of the fluent chain, for example
        /// sender.Preload(send).OnProcess(...).OnTimeout(...).Execute().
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
                // Waking the worker lets it return at its next StopInvoke check instead of waiting
                // for a timeout.
                this._Waithandle.Set();//通知退出
            }

    }
}
