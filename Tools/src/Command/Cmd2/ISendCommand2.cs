/*
 * Object-typed variant of the command model, in which the payload, reply data and callback
 * arguments are untyped. It adds a priority and a timestamp for queuing, and leaves the retry
 * count, priority and timestamp writable while the handler and callbacks are read-only.
 */
using System;

namespace Tools.Command.Cmd2
{
    /// <summary>
    /// 处理回应
    /// </summary>
    public delegate bool HandleReply(object data);
    /// <summary>
    /// 完成命令回调
    /// </summary>
    public delegate void CompleteCallback(object cmd, object data);
    public delegate void FailureCallback(object cmd);
    /// <summary>
    /// 发送命令接口
    /// </summary>
    public interface ISendCommand2
    {
        object SendCommand { get; }
        int RetryTime { get; set; }
        int Priority { get; set; }
        DateTime Timestamp { get; set; }
        HandleReply HandleReply { get; }
        CompleteCallback CompleteCallback { get; }
        FailureCallback FailureCallback { get; }
    }
}
