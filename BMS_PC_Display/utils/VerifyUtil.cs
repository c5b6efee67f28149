/*
 * Computes a Modbus-style CRC16 over length bytes from start and returns the two bytes in the
 * order requested.
 */
namespace BMS_PC_Display.Utils
{
    public class VerifyUtil
    {
        /// <summary>
        /// Modbus CRC16 (多项式 0xA001, 初值 0xFFFF); isHighFirst 为 false 时低字节在前。
        /// </summary>
        public static byte[] GetCRC16(byte[] data, int start, int length, bool isHighFirst = false)
        {
            int crc = 0xFFFF;
            // With length 0 the loop is skipped and the result is 0xFFFF, giving {0xFF, 0xFF}.
            for (int i = start; i < start + length; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x0001) == 1 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            // For example, crc 0x1234 gives {0x34, 0x12} by default and {0x12, 0x34} when
            // isHighFirst is true.
            return isHighFirst ? new byte[] { (byte)(crc >> 8), (byte)crc } : new byte[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
