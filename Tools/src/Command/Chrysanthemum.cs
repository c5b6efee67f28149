/*
 * Drives one background loop that sends commands one at a time through the MExecute callback and
 * waits for each reply before moving on. Once-commands queued by AddOnceCommand always go ahead of
 * the recycler commands held in a CircleQueue, and recycler commands are handed out only while the
 * cycle flag is on. Replies are handled on the caller's thread. HandleBytesData, HandleStringData
 * or HandleDictionaryData test the reply against CurSendCommand, clear it on success and signal
 * the loop through mTempCmdAutoResetEvent. A command with no reply handler completes right after
 * sending. A command that keeps timing out is resent, then reported as failed after MAX_RETRY_TIME
 * attempts. After a full pass over the recycler commands the loop pauses for the cycle interval,
 * and a new once-command cuts that pause short.
 */
using CommonTools;
using System;
using System.Collections.Generic;
using System.Threading;
using Tools.Command.Cmd;

namespace Tools.Command
{
    /*
     * 菊花 发送命令工具类
     */
    public class Chrysanthemum
    {
        /**
         * 菊花 回调 接口
         */
        public delegate void Execute(ISendCommand sendCommand);

        private const string TAG = "Chrysanthemum";


        /**
         * 重要:当返回给菊花信号后,菊花要等待多少时间后,认为这条命令处理完成了
         */
        private int CommandTimeoutMilliSecond = 1500;

        /**
         * 轮询命令组之间的间隔
         */
        private int CycleCommandIntervalTime = 5000;


        /**
         * 临时命令缓存大小, 最大20条
         */
        private static readonly int MAX_TEMP_COMMAND_CACHE_SIZE = 20;

        /// <summary>
        /// A pending command that times out this many times in a row is reported through
        /// FailureCallback. The check runs after the increment, so with 3 the third timeout
        /// triggers failure.
        /// </summary>
        public const int MAX_RETRY_TIME = 3;

        public const bool SHOW_LOG = true;

        /// <summary>
        /// Set by Start and cleared by Stop. Loop2 runs only while it is true, and
        /// AddRecylerCommand rejects new recycler commands while it is set.
        /// </summary>
        private bool IsAllsStart = false;
        // 循环命令 是否开始
        private bool IsCycleStart = false;
        private Thread RunThread;

        /// <summary>
        /// Signalled by the reply handlers once the current command is answered, so Loop2's reply
        /// wait ends before CommandTimeoutMilliSecond runs out.
        /// </summary>
        private AutoResetEvent mTempCmdAutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Signalled by AddOnceCommand, so an idle wait or the pause between recycler passes ends
        /// as soon as a once-command arrives.
        /// </summary>
        private AutoResetEvent mRecyclerCmdGroupAutoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Recycler commands are never removed from this queue. DeQueue only advances a cursor and
        /// wraps around, so the same commands are sent again on every pass.
        /// </summary>
        private CircleQueue<RecyclerCommand> RecycleCommandQueue = new CircleQueue<RecyclerCommand>();
        /// <summary>
        /// Accessed from caller threads and the loop thread under a lock on the queue itself.
        /// </summary>
        private Queue<OnceCommand> TempSendCommandCollection = new Queue<OnceCommand>();

        /**
         * 上一条发送的命令
         */
        private ISendCommand LastSendCommand;

        /**
         * 当前正在发送的命令
         */
        private ISendCommand CurSendCommand;

        /// <summary>
        /// Invoked on the loop thread with each command just before its reply wait starts, and
        /// invoked again each time a pending command is resent.
        /// </summary>
        public Execute MExecute { get; set; }

        /**
* 设置命令超时时间
* @param milliSecond
*/
        public void SetCommandTimeout(int milliSecond)
        {
            Log.Debug(TAG, "设置命令超时时间: " + milliSecond);
            this.CommandTimeoutMilliSecond = milliSecond;
        }

        /**
         * 设置命令间隔时间
         * @param milliSecond: 毫秒
         */
        public void SetIntervalTime(int milliSecond)
        {
            this.CycleCommandIntervalTime = milliSecond;
        }

        /**
         * 清除临时命令
         */
        public void ClearTempCommand()
        {
            lock (TempSendCommandCollection)
            {
                this.TempSendCommandCollection.Clear();
            }
        }

        /**
         * 往循环命令中增加一个循环命令
         * @param cmd
         */
        public void AddRecylerCommand(RecyclerCommand cmd)
        {
            // Recycler commands can only be added while stopped, because the loop reads the
            // queue's cursor to detect the end of a pass.
            if (IsAllsStart)
            {
                throw new ArgumentException("loop is running, please stop first");
            }

            this.RecycleCommandQueue.EnQueue(cmd);
        }

        /**
         * 往临时命令组中增加一个临时命令.如果已经超过最大缓存,就不在加
         */
        public void AddOnceCommand(OnceCommand cmd)
        {
            lock (TempSendCommandCollection)
            {
                // Once 20 once-commands are waiting, further ones are dropped with only a log
                // line, and the caller is not told.
                if (TempSendCommandCollection.Count >= MAX_TEMP_COMMAND_CACHE_SIZE)
                {
                    Log.Debug(TAG, "临时命令数量超过" + MAX_TEMP_COMMAND_CACHE_SIZE + "条, 不再添加临时命令");
                    return;
                }
                Log.Debug(TAG, "添加一条临时命令: " + cmd.SendCmd);
                this.TempSendCommandCollection.Enqueue(cmd);
            }
            // Signalled outside the lock, so a loop that is idling or pausing between passes picks
            // up the new command without waiting out the full interval.
            this.mRecyclerCmdGroupAutoResetEvent.Set();
        }

        /**
         * 开启线程, 并开始循环执行命令组中的命令
         */
        public void Start()
        {
            if (IsAllsStart)
            {
                return;
            }

            // Once-commands queued before Start are discarded, so only commands added after
            // starting are sent.
            lock (TempSendCommandCollection)
            {
                this.TempSendCommandCollection.Clear();
            }
            RunThread = new Thread(new ThreadStart(Loop2))
            {
                IsBackground = true
            };
            // Both flags are set before the thread starts, so Loop2's while condition holds on its
            // first check. Start also switches cycling on.
            IsAllsStart = true;
            IsCycleStart = true;
            RunThread.Start();
        }


        /**
         * 只开启循环命令开始工作
         */
        public void StartCycle()
        {
            IsCycleStart = true;
        }

        /**
         * 停止线程
         */
        public void Stop()
        {
            if (!IsAllsStart)
            {
                return;
            }
            // Abort raises ThreadAbortException inside Loop2. Join then waits until the thread has
            // ended, and only then are the queue and flags cleared.
            RunThread.Abort();
            RunThread.Join();
            lock (TempSendCommandCollection)
            {
                TempSendCommandCollection.Clear();
            }
            IsAllsStart = false;
            IsCycleStart = false;
            // Both events are left set for the next run. Loop2 clears mTempCmdAutoResetEvent at
            // the top of every iteration, but clears mRecyclerCmdGroupAutoResetEvent only when the
            // cursor is at 0.
            this.mTempCmdAutoResetEvent.Set();
            this.mRecyclerCmdGroupAutoResetEvent.Set();
            Log.Debug(TAG, "stop");
        }

        /**
         * 只停止发送 循环命令
         */
        public void StopCycle()
        {
            // Stops only the handing out of recycler commands. The thread keeps running, so
            // once-commands are still sent.
            IsCycleStart = false;
        }

        /**
         * 是否开启
         */
        public bool IsStart()
        {
            return IsAllsStart;
        }

        /**
         * 循环执行 - 开启一个线程
         */
        private void Loop2()
        {
            // Each iteration sends at most one command. It fetches a command if none is pending,
            // sends it, waits for a reply or the timeout, counts a retry, and may then pause at
            // the end of a recycler pass.
            while (IsAllsStart)
            {
                try
                {
                    // Cleared before sending, so a signal left over from an earlier reply cannot
                    // end this command's wait at once.
                    this.mTempCmdAutoResetEvent.Reset();
                    // Cleared only while the cursor is at 0. A signal from AddOnceCommand that
                    // arrives mid-pass stays set and shortens the pause at the end of that pass.
                    if (RecycleCommandQueue.GetIndex() == 0)
                    {
                        mRecyclerCmdGroupAutoResetEvent.Reset();
                    }
                    // A pending command is kept across iterations until it is answered or fails. A
                    // timed-out command is therefore resent on the next iteration instead of a new
                    // one being fetched.
                    if (CurSendCommand == null)
                    {
                        CurSendCommand = GainSendCommand();
                    }
                    // Nothing to send when there are no once-commands and cycling is off or the
                    // recycler queue is empty. The loop idles for the interval unless
                    // AddOnceCommand wakes it.
                    if (CurSendCommand == null)
                    {
                        mRecyclerCmdGroupAutoResetEvent.WaitOne(CycleCommandIntervalTime);
                        continue;
                    }

                    // Called on every iteration while the command stays pending. With
                    // MAX_RETRY_TIME at 3, a command that never gets a reply is sent three times
                    // before it fails.
                    MExecute?.Invoke(CurSendCommand);
                    // 如果是无回调无接收 - 直接发完
                    if (CurSendCommand.HandleReply == null && CurSendCommand.HandleStringReply == null && CurSendCommand.HandleBytesReply == null)
                    {
                        // Commands with no reply handler complete synchronously on the loop thread
                        // with null reply data and never reach the retry count.
                        CurSendCommand.CompleteCallback?.Invoke(CurSendCommand.SendCmd, null);
                        LastSendCommand = CurSendCommand;
                        // 如果是循环发送的命令, 重置重发次数
                        if (CurSendCommand.CmdType.Equals(CmdType.Recycler))
                        {
                            // Recycler commands are reused on each pass, so their retry count is
                            // reset for the next pass. Once-commands are discarded and keep
                            // theirs.
                            CurSendCommand.RetryTime = 0;
                        }
                        CurSendCommand = null;
                    }
                    else
                    {
                        // The wait ends early when a reply handler signals. Otherwise it runs the
                        // full timeout and the command is counted as timed out below.
                        Log.Debug(TAG, "等待临时命令超时: " + CommandTimeoutMilliSecond);
                        // 有无回调 则需要超时
                        mTempCmdAutoResetEvent.WaitOne(CommandTimeoutMilliSecond);
                    }
                    // 超时了,还没有发送命令 重试次数 +1
                    if (CurSendCommand != null)
                    {
                        // Still set here only if no handler accepted a reply during the wait,
                        // because a successful handler clears CurSendCommand before it signals.
                        CurSendCommand.RetryTime++;
                        Log.Debug(TAG, "命令超时未收到数据,超时次数增加, cmd: " + CurSendCommand.SendCmd + " ,retryTime: " + CurSendCommand.RetryTime);
                        // 如果重发的次数大于最大重发次数, 回调执行失败
                        if (CurSendCommand.RetryTime >= MAX_RETRY_TIME)
                        {
                            // 执行失败回调
                            CurSendCommand.FailureCallback?.Invoke(CurSendCommand.SendCmd);
                            // 如果是循环发送的命令, 重置重发次数
                            if (CurSendCommand.CmdType.Equals(CmdType.Recycler))
                            {
                                Log.Debug(TAG, "循环发送的命令,重置重发次数");
                                CurSendCommand.RetryTime = 0;
                            }
                            // Failed commands become LastSendCommand just as completed ones do,
                            // and IsFinishARecycler inspects that value.
                            LastSendCommand = CurSendCommand;
                            CurSendCommand = null;
                        }
                    }

                    // 检查一个周期是否执行完成了,执行完成后等待
                    if (IsFinishARecycler())
                    {
                        Log.Debug(TAG, "一个周期命令完成, 等待: " + CycleCommandIntervalTime + " 毫秒");
                        // Pause between passes, which AddOnceCommand can end early. When a timeout
                        // left the command pending with RetryTime above 0, no pause happens, so
                        // the resend is not delayed.
                        mRecyclerCmdGroupAutoResetEvent.WaitOne(CycleCommandIntervalTime);
                    }

                }
                catch (Exception e)
                {
                    // Exceptions from callbacks are logged and the loop carries on with any
                    // pending command. A ThreadAbortException from Stop is raised again by the
                    // runtime after this block, which ends the thread.
                    Log.Error(TAG, "异常内容: " + e);
                }
            }
        }

        /**
         * 检查一个周期里面的全部命令是否执行完成了
         * @return TRUE 完成了
         */
        private bool IsFinishARecycler()
        {
            // True only when the cursor has wrapped to 0, the current command is not mid-retry,
            // and the last finished command was not a once-command. Example: with recycler
            // commands A and B, fetching B wraps the cursor to 0. When B completes, Last is B and
            // Current is null, so the loop pauses. A once-command finishing at cursor 0 causes no
            // extra pause.
            if (RecycleCommandQueue.GetIndex() == 0)
            {
                if (CurSendCommand == null || (CurSendCommand != null && CurSendCommand.RetryTime == 0))
                {
                    if (LastSendCommand == null || (LastSendCommand != null && !LastSendCommand.CmdType.Equals(CmdType.Once)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /*
         * 处理接收的字节组数据, 如果处理成功了,就设置临时命令为空
         * @param data
         */
        public bool HandleBytesData(byte[] data)
        {
            // Returns false when no command is awaiting a reply, so the caller knows the data was
            // not consumed.
            if (CurSendCommand == null)
            {
                return false;
            }
            // A command without a byte handler makes this return true, but the command stays
            // pending and is not completed by this call.
            if (CurSendCommand.HandleBytesReply == null)
            {
                return true;
            }

            // The handler decides whether this data is the reply. False leaves the command
            // pending, so later data can still match it before the timeout.
            if (!CurSendCommand.HandleBytesReply(data))
            {
                return false;
            }
            if (CurSendCommand.CompleteBytesCallback != null)
            {
                AsyncCallback an = delegate (IAsyncResult ar)
                {
                    Console.WriteLine("执行完成，线程ID:{0}", Thread.CurrentThread.ManagedThreadId);
                };
                // BeginInvoke runs the completion callback on a thread-pool thread, so this method
                // returns without waiting for it. The AsyncCallback only prints a line.
                CurSendCommand.CompleteBytesCallback.BeginInvoke(CurSendCommand.SendCmd, data, an, null);
            }

            if (CurSendCommand.CmdType.Equals(CmdType.Recycler))
            {
                CurSendCommand.RetryTime = 0;
            }
            LastSendCommand = CurSendCommand;
            CurSendCommand = null;

            // Wakes Loop2 from its reply wait, so the next command is sent without waiting out
            // CommandTimeoutMilliSecond.
            mTempCmdAutoResetEvent.Set();

            return true;
        }

        /*
  * 处理接收的字符串数据, 如果处理成功了,就设置临时命令为空
  * @param data
  */
        public bool HandleStringData(string data)
        {
            // Follows the same steps as HandleBytesData, but uses the string handler and the
            // string completion callback.
            if (CurSendCommand == null)
            {
                return false;
            }
            if (CurSendCommand.HandleStringReply == null)
            {
                return true;
            }

            if (!CurSendCommand.HandleStringReply(data))
            {
                return false;
            }

            if (CurSendCommand.CompleteStringCallback != null)
            {
                AsyncCallback an = delegate (IAsyncResult ar)
                {
                    Console.WriteLine("执行完成，线程ID:{0}", Thread.CurrentThread.ManagedThreadId);
                };
                CurSendCommand.CompleteStringCallback.BeginInvoke(CurSendCommand.SendCmd, data, an, null);
            }

            if (CurSendCommand.CmdType.Equals(CmdType.Recycler))
            {
                CurSendCommand.RetryTime = 0;
            }
            LastSendCommand = CurSendCommand;
            CurSendCommand = null;

            mTempCmdAutoResetEvent.Set();

            return true;
        }

        /// <summary>
        /// Follows the same steps as HandleBytesData for dictionary replies. It uses HandleReply
        /// and CompleteCallback, the same callback Loop2 invokes with null data for commands that
        /// have no handlers.
        /// </summary>
        public bool HandleDictionaryData(Dictionary<string, string> data)
        {
            if (CurSendCommand == null)
            {
                return false;
            }
            if (CurSendCommand.HandleReply == null)
            {
                return true;
            }

            if (!CurSendCommand.HandleReply(data))
            {
                return false;
            }

            if (CurSendCommand.CompleteCallback != null)
            {
                AsyncCallback an = delegate (IAsyncResult ar)
                {
                    Console.WriteLine("执行完成，线程ID:{0}", Thread.CurrentThread.ManagedThreadId);
                };
                CurSendCommand.CompleteCallback.BeginInvoke(CurSendCommand.SendCmd, data, an, null);
            }

            // 如果是循环发送的命令, 重置重发次数
            if (CurSendCommand.CmdType.Equals(CmdType.Recycler))
            {
                CurSendCommand.RetryTime = 0;
            }

            LastSendCommand = CurSendCommand;
            CurSendCommand = null;

            mTempCmdAutoResetEvent.Set();

            return true;
        }

        /**
         * 获取需要发送的命令, 先去判断 临时的命令有没有 有的话 先发 没有再发循环的
         */
        private ISendCommand GainSendCommand()
        {
            // Runs before every fetch, including idle polls, so newly fetched commands go out at
            // least 50 ms apart. Resends of a pending command skip this pause.
            Thread.Sleep(50);
            // 有临时命令就先发临时命令
            lock (TempSendCommandCollection)
            {
                if (TempSendCommandCollection.Count != 0)
                {
                    Log.Debug(TAG, "获取临时发送的命令");
                    // Once-commands come out in FIFO order and always ahead of recycler commands.
                    return TempSendCommandCollection.Dequeue();
                }
            }

            // With cycling off this returns null. With an empty recycler queue DeQueue returns
            // default. In both cases Loop2 treats the result as nothing to send.
            return IsCycleStart ? RecycleCommandQueue.DeQueue() : null;
        }
    }
}
