/*
 * Pulls firmware-upgrade reply frames out of a byte stream that arrives in arbitrary chunks, and
 * checks their CRC. Bytes are buffered by Append. TryReadFrame then skips to a start byte, reads a
 * two-byte little-endian length and accepts it only if it matches the fixed length known for the
 * protocol byte. A mismatch drops one byte and rescans, so the parser resyncs after noise. The
 * isStorageEnergy flag moves the length field from offset 1 to offset 3, and GetProtocol and
 * IsCrcValid must get the same flag as TryReadFrame.
 */
using System;
using System.Collections.Generic;
using EvraRen.Utils;

namespace EvraRen.Controller
{
    sealed class SerialUpdateFrameParser
    {
        internal const byte StartByte = 0xab;
        internal const byte UpdateRequestProtocol = 0xda;
        internal const byte UpdateRequestChangeBaudrateProtocol = 0xaa;
        internal const byte FileSendProtocol = 0xdb;
        internal const byte UpdateResultProtocol = 0xd8;

        private readonly List<byte> _cache = new List<byte>();

        internal int CachedByteCount { get { return _cache.Count; } }

        internal void Append(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }

            _cache.AddRange(data);
        }

        internal void Reset()
        {
            _cache.Clear();
        }

        /// <summary>
        /// Returns at most one frame per call, so callers loop until it returns false. Incomplete
        /// data stays buffered for the next Append.
        /// </summary>
        internal bool TryReadFrame(bool isStorageEnergy, out byte[] frame)
        {
            frame = null;
            while (_cache.Count > 0)
            {
                int startIndex = _cache.IndexOf(StartByte);
                if (startIndex < 0)
                {
                    // With no start byte anywhere, the whole buffer is noise and is discarded.
                    _cache.Clear();
                    return false;
                }
                if (startIndex > 0)
                {
                    _cache.RemoveRange(0, startIndex);
                }

                int lengthIndex = isStorageEnergy ? 3 : 1;
                int protocolIndex = lengthIndex + 2;
                // At least the protocol byte must be present before the length can be validated.
                if (_cache.Count <= protocolIndex)
                {
                    return false;
                }

                int declaredDataLength = _cache[lengthIndex] | (_cache[lengthIndex + 1] << 8);
                int expectedDataLength = GetExpectedLength(_cache[protocolIndex]);
                // Example: a 0xab inside payload data followed by bytes that do not form a known
                // protocol with the right length is dropped, and the search continues at the next
                // byte.
                if (expectedDataLength < 0 || declaredDataLength != expectedDataLength)
                {
                    _cache.RemoveAt(0);
                    continue;
                }

                // The declared length counts from the protocol byte to the end, CRC included.
                // Example without storage energy: protocol 0xda has length 4, so the frame is 3+4
                // = 7 bytes.
                int frameLength = protocolIndex + declaredDataLength;
                if (_cache.Count < frameLength)
                {
                    return false;
                }

                frame = new byte[frameLength];
                _cache.CopyTo(0, frame, 0, frameLength);
                _cache.RemoveRange(0, frameLength);
                return true;
            }

            return false;
        }

        internal static byte GetProtocol(byte[] frame, bool isStorageEnergy)
        {
            // Uses the same offsets as TryReadFrame, and returns 0 for null or short input.
            int protocolIndex = isStorageEnergy ? 5 : 3;
            if (frame == null || frame.Length <= protocolIndex)
            {
                return 0;
            }
            return frame[protocolIndex];
        }

        /// <summary>CRC 从长度字段开始校验，长度不含起始字节和2字节CRC。</summary>
        internal static bool IsCrcValid(byte[] frame, bool isStorageEnergy)
        {
            int payloadOffset = isStorageEnergy ? 3 : 1;
            if (frame == null || frame.Length < payloadOffset + 3)
            {
                return false;
            }

            // For a 7-byte frame without storage energy, bytes 1 to 4 are checked and the CRC is
            // read from bytes 5 and 6, low byte first as compared here.
            int crcInputLength = frame.Length - payloadOffset - 2;
            byte[] crcInput = new byte[crcInputLength];
            Buffer.BlockCopy(frame, payloadOffset, crcInput, 0, crcInputLength);
            byte[] expectedCrc = ByteUtil.CRC_16_X25(crcInput);
            return expectedCrc[0] == frame[frame.Length - 2] && expectedCrc[1] == frame[frame.Length - 1];
        }

        /// <summary>
        /// Only these four protocols are recognised. Any other protocol byte returns -1, so
        /// TryReadFrame discards it as a false start.
        /// </summary>
        private static int GetExpectedLength(byte protocol)
        {
            switch (protocol)
            {
                case UpdateRequestChangeBaudrateProtocol:
                case UpdateRequestProtocol:
                    return 4;
                case UpdateResultProtocol:
                case FileSendProtocol:
                    return 6;
                default:
                    return -1;
            }
        }
    }
}
