/*
 * Sends prioritised commands one at a time on a background thread. Each command is taken from a
 * SimpleBlockingPriorityQueue and passed to the Execute callback. After sending, the loop waits up
 * to the command's MaxTimeout for HandleData, which runs on another thread, to accept a reply.
 * Both sides touch _CurCommand under _CmdLock, and the reply side signals _CmdAutoResetEvent to
 * end the wait. An unanswered command goes back into the queue until it has been tried
 * MaxRetryTime times, and is then reported through FailureCallback. Start and Stop are serialised
 * by _LifecycleLock, and both empty the queue.
 */
using CommonTools;
using System;
using System.Threading;
using Tools.Command.Cmd2;

namespace Tools.Command
{
    /// <summary>
    /// 不能指定时间间隔的后续发送命令
    /// </summary>
    public class Chrysanthemum2
    {
        private const string TAG = "Chrysanthemum2";
        /// <summary>
        /// 简单的阻塞优先级队列
        /// </summary>
        private SimpleBlockingPriorityQueue _SimpleBlockingPriorityQueue;
        /// <summary>
        /// 当前的命令, 由线程管理,下个命令发送处理的时候会刷新
        /// </summary>
        private PriorityCommand _CurCommand;

        /// <summary>
        /// 自动置位对象
        /// </summary>
        private AutoResetEvent _CmdAutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// 当前命令的完成/重试锁
        /// </summary>
        private readonly object _CmdLock = new object();

        /// <summary>
        /// Worker线程生命周期锁, 用于保证Start/Stop/IsStart的原子性
        /// </summary>
        private readonly object _LifecycleLock = new object();

        /// <summary>
        /// 工作线程状态, 由 _LifecycleLock 保护
        /// </summary>
        private volatile bool _IsStart;
        /// <summary>
        /// 执行线程
        /// </summary>
        private Thread _runThread;
        /// <summary>
        /// 每次取命令前的等待时间
        /// </summary>
        private int _DefaultWaitTime;

        /// <summary>
        /// 执行命令的回调
        /// </summary>
        public Execute Execute { get; set; }

        /// <summary>
        /// 不能指定时间间隔的后续发送命令
        /// </summary>
        /// <param name="defaultWaitTime">默认等待时间, 发送后等待时间</param>
        public Chrysanthemum2(int defaultWaitTime = 50)
        {
            _SimpleBlockingPriorityQueue = new SimpleBlockingPriorityQueue();
            // Pause in milliseconds before every Take, and 0 skips the sleep. With the default of
            // 50, consecutive sends are spaced at least that far apart.
            _DefaultWaitTime = defaultWaitTime;
        }

        /// <summary>
        /// 开启线程执行队列中的命令
        /// </summary>
        public void Start()
        {
            lock (_LifecycleLock)
            {
                // Calling Start while the worker is alive does nothing. If the flag is set but the
                // thread has died, a new thread replaces it.
                if (_IsStart && _runThread != null && _runThread.IsAlive)
                {
                    return;
                }

                // 清理旧状态, 防止上次异常退出残留脏数据
                _SimpleBlockingPriorityQueue.Clear();

                _runThread = new Thread(CommandLooper)
                {
                    IsBackground = true,
                };

                // Set before the thread starts, so CommandLooper's loop condition holds on entry.
                // It is rolled back if starting the thread throws.
                _IsStart = true;
                try
                {
                    _runThread.Start();
                }
                catch
                {
                    _IsStart = false;
                    _runThread = null;
                    throw;
                }
            }

            Console.WriteLine("开始执行线程");
        }

        /// <summary>
        /// 关闭执行命令的线程
        /// </summary>
        public void Stop()
        {
            lock (_LifecycleLock)
            {
                var thread = _runThread;
                // Returns early only when the flag is off and no thread is still running. A live
                // thread is stopped even if the flag is already false.
                if (!_IsStart && (thread == null || !thread.IsAlive))
                {
                    return;
                }

                // Cleared before aborting, so CommandLooper's while check fails if the thread gets
                // past its current iteration.
                _IsStart = false;
                try
                {
                    if (thread != null && thread.IsAlive)
                    {
                        try
                        {
                            // 先尝试 Abort, 随后 Join 确保线程彻底结束
                            thread.Abort();
                        }
                        catch (ThreadStateException)
                        {
                            // 线程已停止或未启动, 忽略
                        }
                        // Join waits for the worker to end. Because it runs under _LifecycleLock,
                        // Start and IsStart block until the thread has exited.
                        thread.Join();
                    }
                }
                finally
                {
                    _runThread = null;
                    // Waiting commands are dropped on every Stop, even when stopping the thread
                    // throws.
                    _SimpleBlockingPriorityQueue.Clear();
                }
            }

            Console.WriteLine("停止执行线程");
        }

        /// <summary>
        /// 加入要执行的命令
        /// </summary>
        /// <param name="tag">命令标签</param>
        /// <param name="command">发送的命令</param>
        /// <param name="priority">命令优先级</param>
        /// <param name="handleReply">命令回调: 返回 true 表示命令执行完成; 当为 null 时, 认为命令已执行完成</param>
        /// <param name="completeCallback">命令执行完成回调</param>
        /// <param name="failureCallback">命令执行失败回调</param>
        public void EnqueueCommand(string tag, object command, int priority, HandleReply handleReply, CompleteCallback completeCallback, FailureCallback failureCallback)
        {
            // The command waits in the queue until the loop takes it. Ordering by priority is left
            // to SimpleBlockingPriorityQueue.
            _SimpleBlockingPriorityQueue.Put(tag, command, priority, handleReply, completeCallback, failureCallback);
        }

        /// <summary>
        /// 清空命令队列
        /// </summary>
        public void Clear()
        {
            // Drops only waiting commands. A command already taken and awaiting its reply is not
            // affected.
            _SimpleBlockingPriorityQueue.Clear();
        }

        /// <summary>
        /// 加入要执行的命令
        /// </summary>
        /// <param name="priorityCommand"></param>
        public void EnqueueCommand(PriorityCommand priorityCommand)
        {
            _SimpleBlockingPriorityQueue.Put(priorityCommand);
        }

        /// <summary>
        /// 持续执行队列中的命令
        /// </summary>
        /// <param name="obj"></param>
        private void CommandLooper(object obj)
        {
            // Each iteration takes one command and sends it. It then either completes the command
            // at once, or waits for HandleData or the timeout before choosing between retry and
            // failure.
            while (_IsStart)
            {
                try
                {
                    Log.Debug(TAG, "当前优先级队列中等待处理的命令数: " + _SimpleBlockingPriorityQueue.Count);
                    if (_DefaultWaitTime != 0)
                    {
                        Thread.Sleep(_DefaultWaitTime);
                    }

                    // Cleared before taking a command, so a signal left from an earlier reply
                    // cannot end the next wait immediately.
                    _CmdAutoResetEvent.Reset();
                    _CurCommand = _SimpleBlockingPriorityQueue.Take();
                    // A null from Take is only logged, and the loop goes on to the next iteration.
                    if (_CurCommand == null)
                    {
                        Console.WriteLine("****从队列中拿到空的命令, 错误!!!!");
                        continue;
                    }
                    // The local copy keeps MaxTimeout readable even after HandleData clears
                    // _CurCommand from another thread during the wait.
                    var cmd = _CurCommand;
                    Log.Debug(TAG, "获取到执行命令, sendCommand: " + _CurCommand.SendCommand + " ,priority: " + _CurCommand.Priority);

                    // Runs on the worker thread. _CurCommand is already set, so HandleData can
                    // accept a reply while Execute is still running.
                    Execute?.Invoke(_CurCommand);

                    // Commands without a reply handler complete right after sending with null
                    // reply data and are never retried.
                    if (_CurCommand != null && _CurCommand.HandleReply == null)
                    {
                        Log.Debug(TAG, "当前命令的HandleReply == null, 直接执行完毕");

                        // 如果应答为空, 则直接执行完毕
                        _CurCommand.CompleteCallback?.Invoke(_CurCommand.SendCommand, null);
                        _CurCommand = null;
                        continue;
                    }

                    Log.Debug(TAG, "等待 " + cmd.MaxTimeout + " 时间间隔");
                    // Returns early when HandleData signals; otherwise it waits the command's own
                    // MaxTimeout.
                    _CmdAutoResetEvent.WaitOne(cmd.MaxTimeout);

                    // The retry decision uses the same lock as HandleData. A reply that arrives
                    // around the timeout either completes the command before this check or finds
                    // _CurCommand already cleared.
                    lock (_CmdLock)
                    {
                        if (_CurCommand != null)
                        {
                            // Example, starting from a RetryTime of 0 with MaxRetryTime 3: the
                            // first two timeouts put the command back in the queue, and the third
                            // reports failure, so it is sent three times.
                            _CurCommand.RetryTime++;
                            Log.Debug(TAG, "命令没有处理完, 重试次数增加, 命令: " + _CurCommand.SendCommand + " ,次数: " + _CurCommand.RetryTime);

                            if (_CurCommand.RetryTime >= _CurCommand.MaxRetryTime)
                            {
                                Log.Debug(TAG, "命令执行失败");
                                // 如果重试次数大于最大重试次数, 回调执行失败
                                _CurCommand.FailureCallback?.Invoke(_CurCommand.SendCommand);
                            }
                            else
                            {
                                // The command goes back into the queue and is sent again only when
                                // taken, not resent straight away.
                                Log.Debug(TAG, "命令没有处理完成, 重新放入优先级队列中");
                                //如果重试次数没有大于最大次数, 则重新放置到队列中, 等待再次处理
                                _SimpleBlockingPriorityQueue.Put(_CurCommand);
                            }
                            _CurCommand = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors from callbacks are printed and the loop continues. An abort from Stop
                    // is raised again by the runtime after this block.
                    Console.WriteLine("处理命令时发生错误, " + e.Message);
                }
            }
        }


        /// <summary>
        /// 处理从应用程序传来的数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool HandleData(object data)
        {
            // Runs on the caller's thread. The lock keeps the check and clearing of _CurCommand
            // from interleaving with the worker's timeout handling.
            lock (_CmdLock)
            {
                if (_CurCommand == null)
                {
                    return false;
                }

                // Commands without HandleReply are completed by the loop right after sending, so
                // data is not matched to them here.
                if (_CurCommand.HandleReply == null)
                {
                    return false;
                }

                if (_CurCommand.SendCommand == null)
                {
                    return false;
                }

                // 先从data里面获取值
                if (data is System.Collections.Generic.Dictionary<string, string> dict2 &&
                    dict2.TryGetValue("protocol", out var earlyProtocol2) &&
                    earlyProtocol2 == "SET_RESP")
                {
                    // A dictionary reply whose protocol entry is SET_RESP ends the current command
                    // as a failure before HandleReply sees it. The failure text is SET_RESP_ plus
                    // the CODE entry, for example SET_RESP_UNKNOWN when CODE is missing.
                    var code2 = dict2.ContainsKey("CODE") ? dict2["CODE"] : null;
                    _CurCommand.FailureCallback?.Invoke("SET_RESP_" + (code2 ?? "UNKNOWN"));

                    // The command is dropped without a retry, and returning true tells the caller
                    // the data was consumed.
                    _CurCommand = null;
                    _CmdAutoResetEvent.Set();
                    return true;
                }

                // False from the handler means the data is not this command's reply. The command
                // stays pending until a matching reply arrives or the timeout runs out.
                if (!_CurCommand.HandleReply(data))
                {
                    return false;
                }

                if (_CurCommand != null && _CurCommand.CompleteCallback != null)
                {
                    AsyncCallback an = delegate (IAsyncResult ar)
                    {
                        Console.WriteLine("执行完成，线程ID:{0}", Thread.CurrentThread.ManagedThreadId);
                    };
                    // The completion callback starts on the thread pool, so it runs outside
                    // _CmdLock and HandleData does not wait for it.
                    _CurCommand.CompleteCallback.BeginInvoke(_CurCommand.SendCommand, data, an, null);
                }
                Log.Debug(TAG, "本条命令执行完成, sendCommand: " + _CurCommand.SendCommand + " ,priority: " + _CurCommand.Priority);
                _CurCommand = null;
                // Wakes the worker from its MaxTimeout wait, so it moves on to the next command
                // after the default wait.
                _CmdAutoResetEvent.Set();
                return true;
            }
        }

        /// <summary>
        /// 当前发送器是否处于工作状态. 注意: 必须同时满足 _IsStart 标志为真 且 工作线程仍然存活
        /// </summary>
        public bool IsStart()
        {
            lock (_LifecycleLock)
            {
                // The flag alone is not enough, because a thread that ended on its own leaves it
                // set. The thread must also still be alive.
                return _IsStart && _runThread != null && _runThread.IsAlive;
            }
        }

        /// <summary>
        /// 当前队列中等待执行的命令数
        /// </summary>
        public int GetCount()
        {
            // Counts only waiting commands. The command awaiting its reply has already been taken
            // out.
            return _SimpleBlockingPriorityQueue.Count;
        }
    }
}
