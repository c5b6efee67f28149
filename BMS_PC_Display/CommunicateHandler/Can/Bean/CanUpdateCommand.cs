/*
 * Like CanCommand, holds a uid, a payload, a reply-matching delegate and a needReply flag, and
 * adds an update communication version that CanProtocolHandler uses to choose the framing. Build
 * checks the payload before constructing, and the public constructor accepts any input without
 * checks.
 */
namespace BMS_PC_Display.CommunicateHandler.Can.Bean
{
    public class CanUpdateCommand
    {
        public delegate bool HandleReceiveDelegate(uint uid, byte[] data); // 接收数据的处理函数, true: 代表是自己对应的回令, false: 代表不是自己对应的回令

        private int _CommunicationVersion = 0; // 升级通讯版本, v1:一包一帧,即一个数据包封装成一个帧, v2: 一个数据包封装成多个帧
        private uint _SourceUid; // 指令uid
        private byte[] _Data; // 发送的数据正文
        private HandleReceiveDelegate _HandleReceiveDelegate;
        private bool _needReply;

        public CanUpdateCommand(int version, uint uid, byte[] data, HandleReceiveDelegate handleReceivedelegate, bool needReply = true)
        {
            _CommunicationVersion = version;
            _SourceUid = uid;
            _Data = data;
            _HandleReceiveDelegate = handleReceivedelegate;
            _needReply = needReply;
        }

        public static CanUpdateCommand Build(int version, uint uid, byte[] data, HandleReceiveDelegate handleReceivedelegate, bool needReply = true,
            int defaultPerPackSize = 6)
        {
            // Build returns null when data is null or its length is not a whole multiple of
            // defaultPerPackSize: with the default 6, 12 bytes pass, 13 bytes give null, and an
            // empty array passes because 0 % 6 is 0. A defaultPerPackSize of 0 throws
            // DivideByZeroException for non-null data.
            if (data == null || (data.Length % defaultPerPackSize != 0))
            {
                return null;
            }
            return new CanUpdateCommand(version, uid, data, handleReceivedelegate, needReply);
        }

        #region get/set

        public int CommunicationVersion => _CommunicationVersion;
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
