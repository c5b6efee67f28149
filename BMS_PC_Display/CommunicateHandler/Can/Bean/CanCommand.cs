/*
 * Holds a uid, a payload, a reply-matching delegate and a needReply flag that defaults to true,
 * all read-only after construction. CanProtocolHandler uses the delegate type to decide which
 * incoming frames answer a custom command. Data returns the very array passed in, with no copy.
 */
namespace BMS_PC_Display.CommunicateHandler.Can.Bean
{
    public class CanCommand
    {
        public delegate bool HandleReceiveDelegate(uint uid, byte[] data); // 接收数据的处理函数, true: 代表是自己对应的回令, false: 代表不是自己对应的回令

        private uint _SourceUid; // 指令uid
        private byte[] _Data; // 发送的数据正文
        private HandleReceiveDelegate _HandleReceiveDelegate;
        private bool _needReply;


        public CanCommand(uint uid, byte[] data, HandleReceiveDelegate handleReceivedelegate, bool needReply = true)
        {
            _SourceUid = uid;
            _Data = data;
            _HandleReceiveDelegate = handleReceivedelegate;
            _needReply = needReply;
        }

        #region get/set

        public uint Uid => _SourceUid;
        public byte[] Data => _Data;

        public HandleReceiveDelegate HandleReceive => _HandleReceiveDelegate;

        public bool NeedReply
        {
            get => _needReply;
        }

        #endregion
    }
}
