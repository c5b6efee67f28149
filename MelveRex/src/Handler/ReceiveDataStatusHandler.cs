/*
 * Tracks whether every expected command has been answered. Each command holds a counter that
 * starts at 1; ReceiveData raises it to at most 2, and OvertimeData lowers it to at least 0.
 * AllDataReceived fires when all counters reach 2 and DataReceivedOvertime when any falls to 0.
 * status stops either event from repeating until the other one has fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelveRex.Handler
{
    /// <summary>
    /// 用于判断数据是否都接收到了,如收集到了可设置某个key再来更新该值，
    /// </summary>
    class ReceiveDataStatusHandler
    {
        public event EventHandler AllDataReceived;
        public event EventHandler DataReceivedOvertime;
        Dictionary<string, int> sendDataCommandDic = new Dictionary<string, int>(); 
        const int MAX_VALUE = 2;
        /// <summary>
        /// 状态：数据全部获取为1，超时为2，默认为0;
        /// </summary>
        int status = 0;

        /// <summary>
        /// 添加要发送的命令--保证数据标识
        /// </summary>
        /// <param name="cmd">数据标识</param>
        public void AddDataCmd(string cmd)
        {
            if (!sendDataCommandDic.ContainsKey(cmd))
            {
                sendDataCommandDic[cmd] = 1;
            }
        }

        public void ReceiveData(string cmd)
        {
            if (!sendDataCommandDic.ContainsKey(cmd))
            {
                sendDataCommandDic[cmd] = 1;
            }

            // After AddDataCmd("a") and AddDataCmd("b"), receiving "a" gives a=2, b=1 and no
            // event; receiving "b" then fires AllDataReceived.
            int value = sendDataCommandDic[cmd] + 1;

            if (value <= MAX_VALUE)
            {
                sendDataCommandDic[cmd] = value;
            }


            if (sendDataCommandDic.All(pair => pair.Value >= MAX_VALUE) && status != 1)
            {
                status = 1;
                AllDataReceived?.Invoke(this, EventArgs.Empty);
            }

        }

        public void OvertimeData(string cmd)
        {
            if (!sendDataCommandDic.ContainsKey(cmd))
            {
                sendDataCommandDic[cmd] = 1;
            }

            // A command already at 2 needs two timeouts to reach 0 and fire the event.
            int value = sendDataCommandDic[cmd] - 1;

            if (value >= 0)
            {
                sendDataCommandDic[cmd] = value;
            }

            if (sendDataCommandDic.Any(pair => pair.Value <= 0) && status != 2)
            {
                status = 2;
                DataReceivedOvertime?.Invoke(this, EventArgs.Empty);
            }

        }
    }
}
