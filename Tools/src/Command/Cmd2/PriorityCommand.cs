/*
 * Concrete queued command that carries an untyped payload with a priority, a tag, a port name, and
 * per-command retry and timeout limits. The constructor starts RetryTime at 0 and leaves Timestamp
 * at default(DateTime) and PortName at null until they are assigned. The static helpers cast an
 * object reply to a dictionary, a byte array or a string, and return null when the runtime type
 * does not match.
 */
using System;
using System.Collections.Generic;

namespace Tools.Command.Cmd2
{
    public class PriorityCommand : ISendCommand2
    {
        /// <summary>
        /// Defaults that apply when the constructor's maxRetryTime and maxTimeout arguments are
        /// omitted.
        /// </summary>
        private const int MAX_RETRY_TIME = 3;
        private const int MAX_TIMEOUT_MILLISECOND = 2000;

        public PriorityCommand(object sendCommand, int priority, string tag, HandleReply handleReply, CompleteCallback completeCallback, FailureCallback failureCallback,
            int maxRetryTime = MAX_RETRY_TIME, int maxTimeout = MAX_TIMEOUT_MILLISECOND) 
        {
            this.SendCommand = sendCommand;
            this.Priority = priority;
            this.Tag = tag;
            this.RetryTime = 0;
            this.HandleReply = handleReply;
            this.CompleteCallback = completeCallback;
            this.FailureCallback = failureCallback;
            this.MaxRetryTime = maxRetryTime;
            this.MaxTimeout = maxTimeout;
        }

        public object SendCommand { get; }
        public int Priority { get; set; }
        public string Tag { get; }
        public DateTime Timestamp { get; set; }
        public int RetryTime { get; set; }
        public HandleReply HandleReply { get; }
        /// <summary>
        /// Both callbacks have setters here, even though ISendCommand2 exposes only getters for
        /// them.
        /// </summary>
        public CompleteCallback CompleteCallback { get; set; }
        public FailureCallback FailureCallback { get; set; }
        public string PortName { get; set; }

        public int MaxRetryTime { get; }
        public int MaxTimeout { get; }

        /// <summary>
        /// Returns true only when dic and value are non-null, the key exists, and the stored value
        /// is equal by case-sensitive string equality; for example, {"state":"ok"} with value "ok"
        /// gives true, and with value "OK" gives false.
        /// </summary>
        public static bool IsContain(Dictionary<string, string> dic, string key, string value)
        {
            return dic != null && value != null && dic.ContainsKey(key) && value.Equals(dic[key]);
        }
        /// <summary>
        /// Matches only when the runtime type is exactly Dictionary&lt;K,V&gt; or derives from it;
        /// for example, a Dictionary&lt;string,object&gt; requested as &lt;string,string&gt; yields
        /// null.
        /// </summary>
        public static Dictionary<K,V> HandleDictionaryReply<K,V>(object obj)
        {
            if (obj is Dictionary<K,V>)
            {
                return (Dictionary<K, V>)obj;
            }
            return null;
        }

        public static byte[] HandleBytesReply(object obj)
        {
            if (obj is byte[])
            {
                return (byte[])obj;
            }
            return null;
        }

        /// <summary>
        /// A null obj fails the is check, so the method returns null.
        /// </summary>
        public static string HandleStringReply(object obj)
        {
            if (obj is string)
            {
                return (string)obj;
            }
            return null;
        }
    }
}

namespace Tools.Command
{
    /// <summary>
    /// 请求不做具体封装，发送的数据格式由业务自己控制
    /// </summary>
    public delegate void Execute(Tools.Command.Cmd2.PriorityCommand command);
}
