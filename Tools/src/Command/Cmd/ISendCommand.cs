/*
 * Defines a string-based command model: a command text, a retry count, reply handlers in three
 * shapes (key/value dictionary, string, bytes), matching completion callbacks, and a failure
 * callback. ASendCommand stores all of them from one constructor whose optional named arguments
 * default to null. The concrete classes only fix CmdType and choose which handler and callback
 * pair to fill. A consumer must therefore check which handler is non-null before using a command.
 */
using System.Collections.Generic;

namespace Tools.Command.Cmd
{
    /// <summary>
    /// 周期、单次
    /// </summary>
    public enum CmdType
    {
        Recycler,//周期
        Once//单次
    }
    /// <summary>
    /// 处理回应
    /// </summary>
    public delegate bool HandleReply(Dictionary<string, string> data);
    /// <summary>
    /// String and byte-array forms of HandleReply; each returns a bool whose meaning is left to the
    /// code that invokes the handler.
    /// </summary>
    public delegate bool HandleStringReply(string data);
    public delegate bool HandleBytesReply(byte[] data);
    /// <summary>
    /// 完成命令回调
    /// </summary>
    public delegate void CompleteCallback(string cmd, Dictionary<string, string> data);
    public delegate void CompleteStringCallback(string cmd, string data);
    public delegate void CompleteBytesCallback(string cmd, byte[] data);
    /// <summary>
    /// Unlike the completion callbacks, the failure callback receives only the command text and no
    /// reply data.
    /// </summary>
    public delegate void FailureCallback(string cmd);
    /// <summary>
    /// 发送命令接口
    /// </summary>
    public interface ISendCommand
    {
        /// <summary>
        /// 发送命令
        /// </summary>
        string SendCmd { get; set; }
        /// <summary>
        /// 重试次数
        /// </summary>
        int RetryTime { get; set; }
        /// <summary>
        /// 处理回应
        /// </summary>
        HandleStringReply HandleStringReply { get; set; }
        HandleBytesReply HandleBytesReply { get; set; }
        HandleReply HandleReply { get; set; }
        /// <summary>
        /// Read-only here, so each concrete class fixes the type instead of the caller choosing it.
        /// </summary>
        CmdType CmdType { get; }
        /// <summary>
        /// 完成命令回调
        /// </summary>
        CompleteCallback CompleteCallback { get; }
        CompleteStringCallback CompleteStringCallback { get; }
        CompleteBytesCallback CompleteBytesCallback { get; }

        /// <summary>
        /// The completion and failure callbacks are get-only, so after construction only the
        /// handlers and the command text can be replaced.
        /// </summary>
        FailureCallback FailureCallback { get; }
    }
    
    /// <summary>
    /// 发送抽象命令
    /// </summary>
    public abstract class ASendCommand : ISendCommand
    {
        public abstract CmdType CmdType { get; }


        /// <summary>
        /// These properties stay settable after construction, while the callbacks below are
        /// get-only auto-properties that only the constructor can assign.
        /// </summary>
        public string SendCmd { get ; set; }
        public int RetryTime { get; set; }
        public HandleReply HandleReply { get; set; }
        public HandleStringReply HandleStringReply { get; set; }
        public HandleBytesReply HandleBytesReply { get; set; }
        public CompleteCallback CompleteCallback { get; }
        public CompleteBytesCallback CompleteBytesCallback { get; }
        public CompleteStringCallback CompleteStringCallback { get; }
        public FailureCallback FailureCallback { get; }

        /// <summary>
        /// failureCallback is the only required delegate; every other handler and callback defaults
        /// to null, so callers pass named arguments for just the pair they use.
        /// </summary>
        public ASendCommand(string cmd, FailureCallback failureCallback, 
            HandleReply handleReply = null, HandleStringReply handleStringReply = null, HandleBytesReply handleBytesReply = null,
            CompleteCallback completeCallback = null, CompleteStringCallback completeStringCallback = null, CompleteBytesCallback completeBytesCallback = null)
        {
            this.SendCmd = cmd;
            this.HandleReply = handleReply;
            this.HandleStringReply = handleStringReply;
            this.HandleBytesReply = handleBytesReply;
            this.CompleteCallback = completeCallback;
            this.CompleteStringCallback = completeStringCallback;
            this.CompleteBytesCallback = completeBytesCallback;

            // RetryTime is not assigned, so every command starts with the int default of 0.
            this.FailureCallback = failureCallback;
        }
    }

    /// <summary>
    /// 单次命令，发送一次后立即释放
    /// </summary>
    public class OnceCommand : ASendCommand
    {
        /// <summary>
        /// Dictionary-reply form: only HandleReply and CompleteCallback are set, and the string and
        /// byte pairs stay null.
        /// </summary>
        public OnceCommand(string cmd, HandleReply handleReply, CompleteCallback completeCallback, FailureCallback failureCallback)
            : base(cmd, failureCallback, handleReply: handleReply, completeCallback: completeCallback)
        {
        }

        /// <summary>
        /// String-reply form: only HandleStringReply and CompleteStringCallback are set.
        /// </summary>
        public OnceCommand(string cmd, HandleStringReply handleStringReply, CompleteStringCallback completeStringCallback, FailureCallback failureCallback)
             : base(cmd, failureCallback, handleStringReply: handleStringReply, completeStringCallback: completeStringCallback)
        {

        }

        /// <summary>
        /// Byte-reply form: only HandleBytesReply and CompleteBytesCallback are set.
        /// </summary>
        public OnceCommand(string cmd, HandleBytesReply handleBytesReply, CompleteBytesCallback completeBytesCallback, FailureCallback failureCallback)
             : base(cmd, failureCallback, handleBytesReply: handleBytesReply, completeBytesCallback: completeBytesCallback)
        {

        }

        public override CmdType CmdType
        {
            // The global:: qualifier is needed because, inside this class, the bare name CmdType
            // refers to this property rather than to the enum.
            get { return global::Tools.Command.Cmd.CmdType.Once; }
        }
    }
    /// <summary>
    /// 周期命令，防止丢包设定，需要重复发送
    /// </summary>
    public class RecyclerCommand : ASendCommand
    {
        /// <summary>
        /// Only a dictionary-reply constructor exists, so a RecyclerCommand's string and byte
        /// handlers and callbacks are always null.
        /// </summary>
        public RecyclerCommand(string cmd, HandleReply handleReply, CompleteCallback completeCallback, FailureCallback failureCallback) 
            : base(cmd, failureCallback, handleReply: handleReply, completeCallback: completeCallback)
        {
        }

        public override CmdType CmdType
        {
            get { return global::Tools.Command.Cmd.CmdType.Recycler; }
        }
    }
}
