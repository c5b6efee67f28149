/*
 * Frames and unframes the application-layer messages carried over CAN. Valid checks an incoming
 * frame's function code and trailing CRC16, then splits its body into register blocks through
 * ParseOriginalByteData. Build does the reverse: it wraps a payload with the device address, the
 * function code and a CRC16 for sending. In both directions a frame is an address byte, a
 * function-code byte, the body, then two CRC bytes that VerifyUtil.GetCRC16 computes over
 * everything before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BMS_PC_Display.Utils;
using CommonTools;

namespace BMS_PC_Display.CommunicateHandler.Can
{
    // 解析和组装应用层数据的类
    // 数据的读取, 和数据的写入，目前报文的格式只体现了这两种数据的传输格式

    public class ApplicationProtocol
    {
        private const string TAG = "ApplicationProtocol";
        /// <summary>
        /// Function codes carried in the second byte of a frame; Valid and Build handle only these
        /// two values and return null for any other.
        /// </summary>
        public const int FUNC_CODE_READ = 100;
        public const int FUNC_CODE_WRITE = 101;

        public const int WRITE_SUCCESS = 0;
        public const int WRITE_FAIL = 255;

        private byte _DeviceAddress = 0;
        private byte _FuncCode = 0;
        private ByteBlock[] _Blocks;

        private byte WriteResult;

        public ByteBlock[] Blocks { get { return _Blocks; } }

        /// <summary>
        /// Device address taken from the first byte of the validated frame.
        /// </summary>
        public int SourceAddress
        {
            get
            {
                return _DeviceAddress;
            }
        }

        // 见FuncCode定义
        public byte FuncCode
        {
            get
            {
                return _FuncCode;
            }
        }
        // 检验用户数据报文的合法性，并拆分为ByteBlock数组
        public static ApplicationProtocol Valid(Byte[] data)
        {

            // Address, function code and the two CRC bytes already take four bytes, so a frame
            // with no body is rejected here.
            if (data == null || data.Length <= 4)
            {
                Log.Debug(TAG, "data is null");
                return null;
            }
            switch (data[1])
            {
                case FUNC_CODE_WRITE:
                case FUNC_CODE_READ:
                    // The CRC covers every byte except the last two and is compared with them in
                    // the order GetCRC16 returns them; for a 9-byte frame, bytes 0–6 are checked
                    // against bytes 7 and 8.
                    byte[] calcCrc16 = VerifyUtil.GetCRC16(data, 0, data.Length - 2, false);
                    Log.Debug(TAG, "校验接收到的应用层协议数据的crc16值, calcCrc16: " + ByteUtil.Bytes2HexString(calcCrc16) + " ,字节数组内容: " + ByteUtil.Bytes2HexString(data));
                    if (calcCrc16[0] != data[data.Length - 2] ||
                        calcCrc16[1] != data[data.Length - 1])
                    {
                        Log.Debug(TAG, "calcReaCrc is null");
                        return null;
                    }
                    ApplicationProtocol ret = new ApplicationProtocol();
                    ret._DeviceAddress = data[0];
                    ret._FuncCode = data[1];
                    // The body excludes the two header bytes and the two CRC bytes; a 9-byte frame
                    // yields a 5-byte body starting at index 2.
                    byte[] srcData = new byte[data.Length - 4];
                    Array.Copy(data, 2, srcData, 0, srcData.Length);
                    List<ByteBlock> listByteBlock = ParseOriginalByteData(srcData);
                    ret._Blocks = listByteBlock.ToArray();
                    Log.Debug(TAG, "应用层 读 数据解析成功");
                    return ret;
                default:
                    Log.Debug(TAG, "protocol type is null");
                    return null;
            }
        }
        /// <summary>
        /// Walks the body as repeated records: one address byte, a two-byte little-endian length,
        /// then that many data bytes. If a length field is cut short or a length runs past the end,
        /// it stops and returns the blocks completed so far. A trailing partial record is dropped
        /// without error, and so is a lone address byte at the end.
        /// </summary>
        private static List<ByteBlock> ParseOriginalByteData(byte[] data)
        {
            List<ByteBlock> blocks = new List<ByteBlock>();
            ByteBlock current = null;
            for (int i = 0; i < data.Length; i++)
            {
                if (current == null)
                {
                    current = new ByteBlock();
                    current.Address = data[i];

                }
                else if (current.Length == 0)
                {
                    if (i + 1 >= data.Length)
                    {
                        Log.Error(TAG, " 长度字段不完整, i: " + i + " ,data.Length: " + data.Length);
                        break;
                    }
                    // Low byte first: 0x05 0x00 gives 5, and 0x00 0x01 gives 256.
                    int length = data[i] | (data[i + 1] << 8);

                    // 出现错误规避， 防止读取 报文的长度越界
                    if ((length + i + 2) > data.Length)
                    {
                        Log.Error(TAG, " 要求的长度超过数组长度, length: " + length + " ,i: " + i + " ,data.Length: " + data.Length);
                        break;
                    }
                    current.Length = length;
                    current.Data = new byte[current.Length];
                    // Steps i past the length bytes to the first data byte; after the copy, i
                    // moves to the last data byte so the loop's i++ lands on the next address
                    // byte. With a zero length, i steps back one and the i++ lands just past the
                    // length field.
                    i += 2;
                    Array.Copy(data, i, current.Data, 0, current.Length);
                    i += current.Length - 1;
                    blocks.Add(current);
                    current = null;
                }
            }
            return blocks;
        }

        // 组装读写数据的通讯协议
        public static byte[] Build(int deviceAddress, byte funcCode, byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }

            switch (funcCode)
            {
                case FUNC_CODE_READ:
                    // A 2-byte read payload gives a 7-byte frame: address, 100, 2, the two payload
                    // bytes, then the two CRC bytes.
                    byte[] rdata = new byte[1 + 1 + 1 + data.Length + 2];
                    rdata[0] = (Byte)deviceAddress;
                    rdata[1] = (Byte)funcCode;
                    rdata[2] = (byte)data.Length; ;
                    Array.Copy(data, 0, rdata, 3, data.Length);
                    byte[] rcalcCrc16 = VerifyUtil.GetCRC16(rdata, 0, rdata.Length - 2, false);
                    rdata[rdata.Length - 2] = rcalcCrc16[0];
                    rdata[rdata.Length - 1] = rcalcCrc16[1];
                    return rdata;
                case FUNC_CODE_WRITE:
                    // A 2-byte write payload gives a 6-byte frame: address, 101, the payload, then
                    // the two CRC bytes.
                    byte[] wdata = new byte[1 + 1 + data.Length + 2];
                    wdata[0] = (byte)deviceAddress;
                    wdata[1] = (byte)funcCode;
                    Array.Copy(data, 0, wdata, 2, data.Length);
                    byte[] wcalcCrc16 = VerifyUtil.GetCRC16(wdata, 0, wdata.Length - 2, false);
                    wdata[wdata.Length - 2] = wcalcCrc16[0];
                    wdata[wdata.Length - 1] = wcalcCrc16[1];
                    return wdata;
            }
            return null;
        }

        // 应用数据分组
        public class ByteBlock
        {
            public int Address = 0;	// 寄存器地址
            public int Length = 0;		// 数据长度, 需要注意当命令格式为100的时候，data 长度为1
            public byte[] Data = null;	// 数据块
        }
    }
}
