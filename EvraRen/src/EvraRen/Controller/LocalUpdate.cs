/*
 * Runs a firmware update to a device over either CAN or a 485 serial link, streaming a file in
 * numbered packets and reporting progress and the final result through callbacks given to the
 * constructor. The CAN path is driven entirely by HandleCanData: each acknowledgement frame
 * triggers the next outgoing frame, from the start request through file info, chunks, file end and
 * OTA end. The serial path starts with Send485UpdateRequest, after which raw bytes are pushed into
 * SerialPortAddCache, parsed into frames, filtered by the current stage and answered by
 * HandleSerialPortFrame. Both paths share the file reader, packet index and total count fields, so
 * only one update can run at a time per instance. Session state and stage are read and written
 * with Interlocked or Volatile because the first serial packet may be sent from a thread-pool
 * task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvraRen.Utils;
using System.Threading;
using System.Threading.Tasks;

namespace EvraRen.Controller
{
    /// <summary>
    /// One instance holds the state of a single update in progress; Cleanup resets it between runs,
    /// and Send485UpdateRequest calls it before each serial run.
    /// </summary>
    class LocalUpdate
    {
        const string TAG = "LocalUpdate";
        /// <summary>
        /// Returns whether the baud rate was switched and the port reopened; StartSerialPortSend
        /// always passes true for the second argument.
        /// </summary>
        public delegate bool _485BaudrateChangeDelegate(int baudrate, bool temp);

        #region Can recive msg
        //升级基准报文
        const uint CAN_OTA_BASIC_ID = 0x300; 

        //OTA 开始
        const uint CAN_OTA_START = CAN_OTA_BASIC_ID + 0xF0;

        //OTA 开始ACK
        const uint CAN_OTA_START_ACK = CAN_OTA_BASIC_ID + 0xF1;

        //文件信息传连 开始
        const uint CAN_OTA_FILE_START = CAN_OTA_BASIC_ID + 0xF2;

        //文件信息传连 ACK
        const uint CAN_OTA_FILE_START_ACK = CAN_OTA_BASIC_ID + 0xF3;

        //文件分片数据传连
        const uint CAN_OTA_CHUNK = CAN_OTA_BASIC_ID + 0xF4;

        //文件分片数据传连ACK
        const uint CAN_OTA_CHUNK_ACK = CAN_OTA_BASIC_ID + 0xF5;

        //文件传输结束指令
        const uint CAN_OTA_FILE_END = CAN_OTA_BASIC_ID + 0xF8;

        //文件传输结束指令ACK
        const uint CAN_OTA_FILE_END_ACK = CAN_OTA_BASIC_ID + 0xF9;

        //OTA结束指令
        const uint CAN_OTA_END = CAN_OTA_BASIC_ID + 0xFA;

        //OTA结束指令ACK
        const uint CAN_OTA_END_ACK = CAN_OTA_BASIC_ID + 0xFB;
        #endregion

        /// <summary>
        /// Bytes read from the file for each serial packet; the last read can be shorter, and a
        /// read at the end returns zero bytes.
        /// </summary>
        const int PER_PACK_BYTE_SIZE = 512; //文件每个数据包大小每次读取字节数: 512字节
        const int CAN_PER_PACK_BYTE_SIZE = 6;  //每个Can报文6字节;
        /// <summary>
        /// 6 bytes fill one CAN frame; 120 bytes fill 20 frames (120 / 6), used for communication
        /// versions other than 10.
        /// </summary>
        const int FILE_PACK_COUNT_1 = 6; //CAN包数量,每个包有6个字节数据
        const int FILE_PACK_COUNT_20 = 120; //CAN包数量,每个包有6个字节数据

        const int _485_EXCHANGE_ENERGY_UPDATE_BAUDRATE = 19200;
        const int _485_STORAGE_ENERGY_UPDATE_BAUDRATE = 56000;
        /// <summary>
        /// Pause in milliseconds before switching the baud rate, applied only on the path that
        /// changes it.
        /// </summary>
        const int SERIAL_COMMAND_SETTLE_DELAY_MILLISECOND = 100;
        /// <summary>
        /// 1 while a serial session is running, 0 otherwise; an int so Interlocked.Exchange can
        /// flip it and report the old value.
        /// </summary>
        int _SerialPortSessionActive;
        /// <summary>
        /// Holds a SerialUpdateStage value as an int so it can be read and written with Volatile
        /// across threads.
        /// </summary>
        int _SerialUpdateStage;
        /// <summary>
        /// Guards the frame parser, which both the receive path and the reset paths touch.
        /// </summary>
        readonly object _SerialPortCacheLock = new object();
        readonly SerialUpdateFrameParser _SerialFrameParser = new SerialUpdateFrameParser();

        public static readonly byte[] UPDATE_REQUEST_CONFIRM = new byte[] { 0xFF };

        #region Can upgrade
        string _BinaryReaderFilePath;
        BinaryReader _binaryReader;
        private int _downloadFileTotalCount;  // 下载文件的大小
        /// <summary>
        /// Index of the packet being sent: starts at 0 for serial and at 1 for CAN, and is also the
        /// progress value reported.
        /// </summary>
        private int _downloadFileSeperationIndex; // 文件的第几段

        Action<byte[]> _485SendDataAction;
        _485BaudrateChangeDelegate _485BaudrateChange;
        Action<int, uint, byte[], bool> _CanSendDataAction;
        private Action<int, int> _downloadProgressAction;
        private Action<bool> _resultAction;
        /// <summary>
        /// Despite the name, CalcFileCrc produces a 16-bit value here, and the serial path sets it
        /// to 0.
        /// </summary>
        private int _Crc32;
        private long _FileSize;
        PluginController _PluginController;
        /// <summary>
        /// Counts FILE_START_ACK replies in the CAN flow: 0 sends the file size, 1 sends the CRC,
        /// and later replies start the chunks.
        /// </summary>
        private int _canOtaStartIndex;
        private int _CommunicationVersion;
        #endregion


        public const byte _485_START_BYTE = 0xAB;

        public const byte UPDATE_REQUEST_PROTOCOL = 0xDA;
        
        public const byte UPDATE_REQUEST_CHANGE_BAUDRATE_PROTOCOL = 0xAA;

        public const byte FILE_SEND_PROTOCOL = 0xDB;

        public const byte UPDATE_RESULT_PROTOCOL = 0xD8;

        /// <summary>
        /// Static, so every instance uses the same buffer; each frame builder clears it before
        /// appending.
        /// </summary>
        private static List<byte> _byteList = new List<byte>();

        /// <summary>
        /// Gates which incoming protocol bytes are accepted; None rejects everything, so frames
        /// arriving outside a session are dropped.
        /// </summary>
        enum SerialUpdateStage
        {
            None = 0,
            UpdateRequest = 1,
            FileTransfer = 2,
            UpdateResult = 3
        }

        public LocalUpdate(
            PluginController controller,
            Action<byte[]> _485SendDataAction,
            _485BaudrateChangeDelegate _485baudrateChange,
            Action<int, uint, byte[], bool> _canSendDataAction,
            Action<int, int> downloadAction,
            Action<bool> resultAction)
        {
            _PluginController = controller;
            this._485SendDataAction = _485SendDataAction;
            this._485BaudrateChange = _485baudrateChange;
            this._CanSendDataAction = _canSendDataAction;
            _downloadProgressAction = downloadAction;
            _resultAction = resultAction;
        }

        /// <summary>
        /// Feeds received serial bytes to the parser and handles frames until one is processed,
        /// returning true at that point; returns false if no session is active or no frame was
        /// handled.
        /// </summary>
        public bool SerialPortAddCache(byte[] data)
        {
            // Quick check before taking the lock so bytes arriving after a session ends are
            // discarded cheaply.
            if (Volatile.Read(ref _SerialPortSessionActive) == 0)
            {
                return false;
            }

            var isStorageEnergy = _PluginController.mHostForm.GetProductType() == 1;
            lock (_SerialPortCacheLock)
            {
                // Checked again under the lock because AbortSerialPortSession may have ended the
                // session between the first check and acquiring the lock.
                if (Volatile.Read(ref _SerialPortSessionActive) == 0)
                {
                    return false;
                }

                _SerialFrameParser.Append(data);
                // The product type decides the frame layout, so it is read once before parsing and
                // passed to every parser call.
                while (_SerialFrameParser.TryReadFrame(isStorageEnergy, out var receiveBytes))
                {
                    if (!SerialUpdateFrameParser.IsCrcValid(receiveBytes, isStorageEnergy))
                    {
                        CommonTools.Log.Error("固件升级", "接收帧 CRC 校验失败，继续查找下一帧: " + ByteUtil.Bytes2HexString(receiveBytes));
                        continue;
                    }

                    // In storage-energy frames byte 1 carries the sender address; frames from any
                    // device other than the one being updated are skipped.
                    if (isStorageEnergy && receiveBytes[1] != _PluginController.mHostForm.GetCurrentEnergyStorageDeviceAddress())
                    {
                        CommonTools.Log.Error(TAG, "储能485升级接收到的数据地址不一致, 源地址为: " + receiveBytes[1]);
                        continue;
                    }

                    var protocol = SerialUpdateFrameParser.GetProtocol(receiveBytes, isStorageEnergy);
                    if (!IsExpectedSerialPortProtocol(protocol))
                    {
                        CommonTools.Log.Error(TAG, "忽略不属于当前升级阶段的协议: " + protocol + " ,stage: " + Volatile.Read(ref _SerialUpdateStage));
                        continue;
                    }

                    // Stops at the first handled frame, so one call never answers more than one
                    // frame.
                    if (HandleSerialPortFrame(receiveBytes, isStorageEnergy))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        private bool IsExpectedSerialPortProtocol(byte protocol)
        {
            switch ((SerialUpdateStage)Volatile.Read(ref _SerialUpdateStage))
            {
                case SerialUpdateStage.UpdateRequest:
                    // A result frame is also accepted while waiting for the request reply, so a
                    // device that answers the request with a result still closes the session.
                    return protocol == UPDATE_REQUEST_PROTOCOL ||
                        protocol == UPDATE_REQUEST_CHANGE_BAUDRATE_PROTOCOL ||
                        protocol == UPDATE_RESULT_PROTOCOL;
                case SerialUpdateStage.FileTransfer:
                    return protocol == FILE_SEND_PROTOCOL;
                case SerialUpdateStage.UpdateResult:
                    return protocol == UPDATE_RESULT_PROTOCOL;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Starts a CAN update: stores file size, CRC and version for later frames, resets the
        /// file-info step counter and sends OTA_START; the rest happens in HandleCanData.
        /// </summary>
        private void HandleCanUpdate(string filePath, int communicateVersion)
        {
            //计算文件校验码
            _Crc32 = CalcFileCrc(filePath);
            // CalcFileCrc returns 0 if the file is missing, but the FileInfo length read that
            // follows would then throw.
            _BinaryReaderFilePath = filePath;
            _CommunicationVersion = communicateVersion;
            _FileSize = new FileInfo(filePath).Length;
            CommonTools.Log.Debug("固件Can升级", "filePath: " + filePath + " ,fileSize: " + _FileSize + " ,crc32: " + _Crc32);
            // Total count of 6-byte CAN frames, rounded up: a 1300-byte file gives 1300 / 6 = 216
            // remainder 4, so 217.
            _downloadFileTotalCount = _FileSize % CAN_PER_PACK_BYTE_SIZE == 0 ? (int)(_FileSize / CAN_PER_PACK_BYTE_SIZE) : (int)(_FileSize / CAN_PER_PACK_BYTE_SIZE) + 1;
            CommonTools.Log.Debug("CAN固件升级", "_downloadFileTotalCount: " + _downloadFileTotalCount);

            _byteList.Clear();
            _canOtaStartIndex = 0;
            byte[] updateRequestData = new byte[8];
            // Bytes 0 to 2 are set to 0, 1 and 2; the remaining bytes stay zero unless the
            // storage-energy address is placed at byte 3.
            for (int i = 0; i <= 2; i++)
            {
                updateRequestData[i] = (byte)i;
            }
            if (_PluginController.mHostForm.GetProductType() == 1)
            {
                updateRequestData[3] = _PluginController.mHostForm.GetCurrentEnergyStorageDeviceAddress();
            }
            this._CanSendDataAction?.Invoke(communicateVersion, CAN_OTA_START, updateRequestData, false);
        }

        #region 485通信

        /// <summary>
        /// Builds and sends the serial update request frame: start byte, the two address bytes on
        /// storage-energy products only, length, protocol, confirm byte, packet count and CRC.
        /// </summary>
        private void Handle485Update(string filePath)
        {
            _BinaryReaderFilePath = filePath;
            long fileSize = new FileInfo(filePath).Length;
            CommonTools.Log.Debug("固件485升级", "filePath: " + filePath + " ,fileSize: " + fileSize + " ,crc32: " + _Crc32);
            //拼接发送给485的数据
            _byteList.Clear();
            //构造发送内容
            _byteList.Add(_485_START_BYTE);
            if (_PluginController.mHostForm.GetProductType() == 1)
            {
                _byteList.Add(_PluginController.mHostForm.GetHostComputerAddress());
                _byteList.Add(_PluginController.mHostForm.GetCurrentEnergyStorageDeviceAddress());
            }
            byte[] lenBytes = ByteUtil.Int2LittleEndian(1 + 5);
            _byteList.AddRange(lenBytes);
            _byteList.Add(UPDATE_REQUEST_PROTOCOL);
            _byteList.AddRange(UPDATE_REQUEST_CONFIRM);
            // Packet count of 512-byte chunks, rounded up: a 1300-byte file gives 2 remainder 276,
            // so 3 packets.
            _downloadFileTotalCount = fileSize % PER_PACK_BYTE_SIZE == 0 ? (int)(fileSize / PER_PACK_BYTE_SIZE) : (int)(fileSize / PER_PACK_BYTE_SIZE) + 1;
            CommonTools.Log.Debug("固件升级", "_downloadFileTotalCount: " + _downloadFileTotalCount);
            byte[] totalFileLenBytes = ByteUtil.Int2LittleEndian(_downloadFileTotalCount);
            _byteList.AddRange(totalFileLenBytes);
            // The CRC covers the length, protocol and payload bytes, but not the start byte or the
            // address bytes.
            _byteList.AddRange(CalcSendCrc(new byte[][] { lenBytes, new byte[] { UPDATE_REQUEST_PROTOCOL }, ByteUtil.Combine(new byte[][] { UPDATE_REQUEST_CONFIRM, totalFileLenBytes }) }));

            _485SendDataAction?.Invoke(_byteList.ToArray());
            _byteList.Clear();
        }

        /// <summary>
        /// Needs no prior call; unlike the serial path it does not call Cleanup first.
        /// </summary>
        public void SendCanUpdateRequest(string filePath, int version)
        {
            HandleCanUpdate(filePath, version);
        }

        /// <summary>
        /// Order matters: Cleanup sets the session inactive, so the active flag and stage must be
        /// set after it, before any reply can be accepted.
        /// </summary>
        public void Send485UpdateRequest(string filePath)
        {
            Cleanup();
            Interlocked.Exchange(ref _SerialPortSessionActive, 1);
            Volatile.Write(ref _SerialUpdateStage, (int)SerialUpdateStage.UpdateRequest);
            _Crc32 = 0;

            Handle485Update(filePath);
        }

        /// <summary>
        /// Reopens the file from the start, disposing any earlier reader, so each run reads from
        /// byte 0.
        /// </summary>
        private void InitBinaryReader()
        {
            if (_binaryReader != null) { _binaryReader.Dispose(); }

            FileStream fileStream = File.Open(_BinaryReaderFilePath, FileMode.Open, FileAccess.Read);
            _binaryReader = new BinaryReader(fileStream);
        }

        /// <summary>
        /// Reads the next perPackByteSize bytes and prefixes every 6-byte group with a 2-byte
        /// big-endian frame index, starting at the current packet index.
        /// </summary>
        private byte[] GetCanFileBinary(int perPackByteSize = FILE_PACK_COUNT_1)
        {
            try
            {
                CommonTools.Log.Debug("固件CAN升级", "读取CAN文件二进制, _downloadFileSeperationIndex: " + _downloadFileSeperationIndex + " ,perPackByteSize: " + perPackByteSize + " ,index: " + (_downloadFileSeperationIndex * CAN_PER_PACK_BYTE_SIZE));
                // ReadBytes returns fewer bytes at the end of the file, so the last chunk may be
                // shorter than requested.
                List<byte> oldBytes = new List<byte>(_binaryReader.ReadBytes(perPackByteSize));

                //构造发送内容
                int newBytesArrayLen = oldBytes.Count / CAN_PER_PACK_BYTE_SIZE;
                if (oldBytes.Count % CAN_PER_PACK_BYTE_SIZE != 0) { newBytesArrayLen += 1; }
                // Each 6-byte group gains 2 index bytes: 120 bytes become 20 groups and 160 bytes;
                // a final 4-byte read becomes one group of 6 bytes.
                byte[] newBytes = new byte[oldBytes.Count + 2 * newBytesArrayLen];
                int newIndex = 0;

                // Local copy so the stored index is only changed when a chunk acknowledgement
                // arrives.
                int packIndex = _downloadFileSeperationIndex;
                for (int i = 0; i < oldBytes.Count; i++)
                {
                    if (i % CAN_PER_PACK_BYTE_SIZE == 0)
                    {
                        //包序号 高字节在前 低字节在后
                        newBytes[newIndex++] = (byte)(packIndex >> 8);
                        newBytes[newIndex++] = (byte)(packIndex);
                        packIndex++;
                    }
                    //文件内容
                    newBytes[newIndex++] = oldBytes[i];
                }
                CommonTools.Log.Debug(TAG, "Can读取升级文件的内容: " + ByteUtil.Bytes2HexString(newBytes));
                return newBytes;

            }
            catch (Exception ex)
            {
                CommonTools.Log.Error("固件CAN升级", "读取文件二进制失败, 错误: " + ex.Message);
                throw ex;
            }
        }


        /// <summary>
        /// Returns the next serial chunk of up to 512 bytes; at end of file it returns an empty
        /// array, which the callers use to move to the result stage.
        /// </summary>
        private byte[] GetFileBinary()
        {
            try
            {
                CommonTools.Log.Debug("固件升级", "读取文件二进制, _downloadFileSeperationIndex: " + _downloadFileSeperationIndex + " ,PER_PACK_BYTE_SIZE: " + PER_PACK_BYTE_SIZE + " ,index: " + _downloadFileSeperationIndex * PER_PACK_BYTE_SIZE);
                return _binaryReader.ReadBytes(PER_PACK_BYTE_SIZE);
            }
            catch (Exception ex)
            {
                CommonTools.Log.Error("固件升级", "读取文件二进制失败, 错误: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Joins the parts in order and returns the CRC-16/X-25 of the concatenation as computed by
        /// ByteUtil.
        /// </summary>
        static byte[] CalcSendCrc(params byte[][] data)
        {
            var dataList = new List<byte>();
            foreach (var item in data)
            {
                dataList.AddRange(item);
            }

            return ByteUtil.CRC_16_X25(dataList.ToArray());
        }

        /// <summary>
        /// Builds one serial file packet: start byte, addresses on storage-energy products, length,
        /// protocol, packet index, content length, content and CRC.
        /// </summary>
        private byte[] ConstructSerialPortDownloadChip(byte[] fileBinaryBytes)
        {
            _byteList.Clear();
            _byteList.Add(_485_START_BYTE);
            if (_PluginController.mHostForm.GetProductType() == 1)
            {
                _byteList.Add(_PluginController.mHostForm.GetHostComputerAddress());
                _byteList.Add(_PluginController.mHostForm.GetCurrentEnergyStorageDeviceAddress());
            }

            byte[] lenBytes = ByteUtil.Int2LittleEndian(1 + 4 + fileBinaryBytes.Length + 2);
            _byteList.AddRange(lenBytes);
            _byteList.Add(FILE_SEND_PROTOCOL);

            // The index sent is the current packet index, so the caller must set or increment it
            // before building the packet.
            byte[] fileSeperationsIndexBytes = ByteUtil.Int2LittleEndian(_downloadFileSeperationIndex);  //包序号
            _byteList.AddRange(fileSeperationsIndexBytes);
            byte[] contentLengthBytes = ByteUtil.Int2LittleEndian(fileBinaryBytes.Length); //文件内容长度
            _byteList.AddRange(contentLengthBytes);
            _byteList.AddRange(fileBinaryBytes);
            // As in the request frame, the start byte and addresses are left out of the CRC.
            _byteList.AddRange(CalcSendCrc(new byte[][] { lenBytes, new byte[] { FILE_SEND_PROTOCOL }, fileSeperationsIndexBytes, contentLengthBytes, fileBinaryBytes }));
            return _byteList.ToArray();
        }


        /// <summary>
        /// Advances the CAN update by one step for each acknowledgement ID and returns whether that
        /// acknowledgement reported success; unknown IDs return false, and any exception is logged
        /// and returns false.
        /// </summary>
        public bool HandleCanData(uint uid, byte[] data)
        {
            CommonTools.Log.Debug(TAG, "接受到的数据为, uid: " + uid + " ,data: " + ByteUtil.Bytes2HexString(data));
            try
            {
                if (uid == CAN_OTA_START_ACK)
                {
                    // Status byte 0 means accepted; a failed reply sends nothing more, so the
                    // update stalls rather than retrying.
                    bool success = data != null && data.Length > 0 && data[0] == 0x00;
                    CommonTools.Log.Debug(TAG, "开始发送文件内容....");
                    if (success)
                    {
                        InitBinaryReader();
                        // CAN frame indexes start at 1, which is also the first value reported as
                        // progress.
                        _downloadFileSeperationIndex = 1;

                        //发送文件版本
                        CommonTools.Log.Debug(TAG, "发送文件版本..........");
                        byte[] sendData = new byte[8];
                        sendData[0] = 0x00;
                        sendData[1] = 0x00;
                        sendData[2] = 0x00;
                        sendData[3] = 0x01;
                        sendData[4] = 0x01;
                        sendData[5] = 0x01;
                        sendData[6] = 0x01;
                        sendData[7] = 0x01;
                        // First of the three FILE_START frames; byte 0 (0x00, 0x01, 0x02) tells
                        // them apart.
                        this._CanSendDataAction?.Invoke(_CommunicationVersion, CAN_OTA_FILE_START, sendData, false);
                    }
                    return success;
                }
                else if (uid == CAN_OTA_FILE_START_ACK)
                {
                    //发送文件大小
                    if (_canOtaStartIndex == 0)
                    {
                        // The first acknowledgement is answered with the file size and the second
                        // with the CRC; later ones skip both branches.
                        _canOtaStartIndex++;
                        CommonTools.Log.Debug(TAG, "发送文件大小.............");
                        byte[] sendData = new byte[8];
                        sendData[0] = 0x01;
                        // Size is written big-endian into bytes 1 to 4: a size of 0x00012345 gives
                        // 00 01 23 45.
                        sendData[1] = (byte)(_FileSize >> 24);
                        sendData[2] = (byte)(_FileSize >> 16);
                        sendData[3] = (byte)(_FileSize >> 8);
                        sendData[4] = (byte)_FileSize;

                        sendData[5] = 0x00;
                        sendData[6] = 0x00;
                        sendData[7] = 0x00;
                        this._CanSendDataAction?.Invoke(_CommunicationVersion, CAN_OTA_FILE_START, sendData, false);
                        return true;
                    }

                    if (_canOtaStartIndex == 1)
                    {
                        _canOtaStartIndex++;
                        CommonTools.Log.Debug(TAG, "发送文件Crc32..............");
                        byte[] sendData = new byte[8];
                        sendData[0] = 0x02;
                        // CalcFileCrc never exceeds 0xFFFF, so bytes 1 and 2 here are always 0.
                        sendData[1] = (byte)(_Crc32 >> 24);
                        sendData[2] = (byte)(_Crc32 >> 16);
                        sendData[3] = (byte)(_Crc32 >> 8);
                        sendData[4] = (byte)_Crc32;
                        sendData[5] = 0x00;
                        sendData[6] = 0x00;
                        sendData[7] = 0x00;
                        this._CanSendDataAction?.Invoke(_CommunicationVersion, CAN_OTA_FILE_START, sendData, false);
                        return true;

                    }

                    // The third acknowledgement carries a status; on success the first chunk is
                    // read and sent.
                    bool success = data != null && data.Length > 0 && data[0] == 0x00;
                    if (success)
                    {
                        // Version 10 sends one CAN frame's worth (6 bytes) per chunk; any other
                        // version sends 120 bytes in 20 frames.
                        byte[] bytes = GetCanFileBinary(_CommunicationVersion == 10 ? FILE_PACK_COUNT_1 : FILE_PACK_COUNT_20);
                        this._CanSendDataAction?.Invoke(_CommunicationVersion, CAN_OTA_CHUNK, bytes, false);
                    }
                    return success;
                }
                else if (uid == CAN_OTA_CHUNK_ACK)
                {
                    // Status is at byte 2, after the two-byte acknowledged index.
                    bool success = data != null && data.Length >= 3 && data[2] == 0x00;
                    // Read before the length check, so a reply shorter than two bytes throws and
                    // the catch returns false.
                    int packIndex = data[0] << 8 | data[1];
                    CommonTools.Log.Debug(TAG, "获取文件回复内容.....packIndex: " + packIndex + " ,_downloadFileSeperationIndex: " + _downloadFileSeperationIndex);
                    if (success)
                    {
                        // Reader position tells whether file bytes remain; when it equals the
                        // length, the file-end frame is sent instead of another chunk.
                        if (_binaryReader.BaseStream.Position < _binaryReader.BaseStream.Length) //是否所有的文件都发送完了
                        {
                            CommonTools.Log.Debug(TAG, "文件没有读取完,继续发送文件, Length: " + _binaryReader.BaseStream.Length + " ,position: " + _binaryReader.BaseStream.Position + " ,packIndex: " + packIndex);
                            //继续发送内容
                            _downloadFileSeperationIndex = packIndex + 1;
                            // The next index continues from the acknowledged index: if frame 20 is
                            // acknowledged, the next chunk starts at 21.
                            byte[] newContentBytes = GetCanFileBinary(_CommunicationVersion == 10 ? FILE_PACK_COUNT_1 : FILE_PACK_COUNT_20);
                            this._CanSendDataAction?.Invoke(_CommunicationVersion, CAN_OTA_CHUNK, newContentBytes, false);
                            _downloadProgressAction?.Invoke(_downloadFileSeperationIndex, _downloadFileTotalCount);
                            return success;
                        }
                        else
                        {
                            // Nothing more is read after this, so a further chunk acknowledgement
                            // would send FILE_END again.
                            CommonTools.Log.Debug(TAG, "文件读取完, 执行下一步操作");
                            //执行后续工作
                            byte[] endFileData = new byte[8];
                            endFileData[0] = 0x00;
                            _CanSendDataAction.Invoke(_CommunicationVersion, CAN_OTA_FILE_END, endFileData, false);
                        }
                    }
                    return success;
                }
                else if (uid == CAN_OTA_FILE_END_ACK)
                {
                    // On success the whole update is closed with an OTA_END frame.
                    bool success = data != null && data.Length > 0 && data[0] == 0x00;
                    CommonTools.Log.Debug(TAG, "接收到升级文件传送完的ACK, success: " + success);
                    if (success)
                    {
                        byte[] endData = new byte[8];
                        endData[0] = 0x00;
                        _CanSendDataAction.Invoke(_CommunicationVersion, CAN_OTA_END, endData, false);
                    }
                    return success;
                }
                else if (uid == CAN_OTA_END_ACK)
                {
                    //升级结束
                    bool success = data != null && data.Length > 0 && data[0] == 0x00;
                    CommonTools.Log.Debug(TAG, "接收到OTA完成的ACK, success: " + success);
                    // Close does not check the serial session flag, so the result callback fires
                    // once per OTA_END acknowledgement.
                    Close(success);
                    return success;
                }
                return false;
            }
            catch (Exception ex)
            {
                CommonTools.Log.Error(TAG, "Can升级异常: " + ex);
                return false;
            }

        }

        /// <summary>
        /// Sends the first serial file packet, optionally after a delay and a baud-rate switch;
        /// runs on a thread-pool task when switching so the receive lock is not held while
        /// sleeping.
        /// </summary>
        void StartSerialPortSend(bool changeBaudrate, int startDelayMilliseconds)
        {
            try
            {
                // The session can be aborted at any time, so the flag is checked at entry, after
                // the delay and after the baud change before any data is sent.
                if (Volatile.Read(ref _SerialPortSessionActive) == 0)
                {
                    return;
                }

                CommonTools.Log.Debug(TAG, "开始串口升级....");
                if (startDelayMilliseconds > 0)
                {
                    CommonTools.Log.Debug(TAG, "等待串口升级首包发送条件就绪, delay: " + startDelayMilliseconds + " ,changeBaudrate: " + changeBaudrate);
                    Thread.Sleep(startDelayMilliseconds);
                    if (Volatile.Read(ref _SerialPortSessionActive) == 0)
                    {
                        return;
                    }
                }

                if (changeBaudrate)
                {
                    // Storage-energy products switch to 56000 baud, all others to 19200.
                    var targetBaudrate = _PluginController.mHostForm.GetProductType() == 1 ?
                        _485_STORAGE_ENERGY_UPDATE_BAUDRATE :
                        _485_EXCHANGE_ENERGY_UPDATE_BAUDRATE;
                    // A missing delegate or a failed switch ends the session with a failed result.
                    if (_485BaudrateChange == null || !_485BaudrateChange.Invoke(targetBaudrate, true))
                    {
                        CommonTools.Log.Error(TAG, "切换升级波特率并重新打开串口失败");
                        CloseSerialPortSession(false);
                        return;
                    }
                }

                if (Volatile.Read(ref _SerialPortSessionActive) == 0)
                {
                    return;
                }

                // Opens the file from the start and sends packet 0.
                InitBinaryReader();
                _downloadFileSeperationIndex = 0;
                byte[] fileBinaryBytes = GetFileBinary();
                byte[] sendBytes = ConstructSerialPortDownloadChip(fileBinaryBytes);
                // An empty file gives an empty first read, so the packet carries no content and
                // the stage jumps directly to UpdateResult.
                Volatile.Write(ref _SerialUpdateStage, fileBinaryBytes.Length == 0 ? (int)SerialUpdateStage.UpdateResult : (int)SerialUpdateStage.FileTransfer);
                this._485SendDataAction?.Invoke(sendBytes);
            }
            catch (Exception ex)
            {
                CommonTools.Log.Error(TAG, "开始串口升级失败: " + ex);
                CloseSerialPortSession(false);
            }
        }

        // 处理非can的485通信
        bool HandleSerialPortFrame(byte[] receiveBytes, bool isStorageEnergy)
        {
            try
            {
                // Acts on one frame that has already passed CRC, address and stage checks: the
                // request reply starts the transfer, each file acknowledgement sends the next
                // packet, and the result frame closes the session.
                byte protocol = SerialUpdateFrameParser.GetProtocol(receiveBytes, isStorageEnergy);
                CommonTools.Log.Debug(TAG, "处理接受到的数据: " + protocol);
                if (protocol == UPDATE_REQUEST_PROTOCOL || protocol == UPDATE_REQUEST_CHANGE_BAUDRATE_PROTOCOL) //请求升级回复
                {
                    CommonTools.Log.Debug("固件升级", "UPDATE_REQUEST_PROTOCOL");

                    //校验请求文件通过
                    CommonTools.Log.Debug("固件升级", "校验升级请求成功....");
                    // Storage-energy devices always switch baud rate; other devices switch only
                    // when they reply with 0xAA.
                    var shouldChangeBaudrate = isStorageEnergy || protocol == UPDATE_REQUEST_CHANGE_BAUDRATE_PROTOCOL;
                    CommonTools.Log.Debug("固件升级", "升级请求应答协议: 0x" + protocol.ToString("X2") +
                        " ,是否切换波特率: " + shouldChangeBaudrate +
                        " ,切速依据: 储能设备固定切换升级波特率，非储能设备仅0x" + UPDATE_REQUEST_CHANGE_BAUDRATE_PROTOCOL.ToString("X2") + "应答要求切速");
                    // Stage moves to FileTransfer before sending, so a later request reply is
                    // ignored and only file acknowledgements are accepted.
                    Volatile.Write(ref _SerialUpdateStage, (int)SerialUpdateStage.FileTransfer);
                    if (shouldChangeBaudrate)
                    {
                        // Returns true before the packet is sent; the task sleeps and sends later,
                        // outside the receive lock.
                        Task.Run(() => StartSerialPortSend(true, SERIAL_COMMAND_SETTLE_DELAY_MILLISECOND));
                        return true;
                    }

                    StartSerialPortSend(false, 0);
                    return true;
                }
                else if (protocol == FILE_SEND_PROTOCOL) //下载文件
                {
                    CommonTools.Log.Debug("固件升级", "FILE_SEND_PROTOCOL");
                    //获取文件是否读取失败
                    int index = isStorageEnergy ? 8 : 6;
                    // A 0x00 status means the device refused the packet; nothing is resent and the
                    // session stays in FileTransfer. The offsets differ by two, matching the two
                    // address bytes storage-energy frames carry after the start byte.
                    if (receiveBytes[index] == 0x00)
                    {
                        CommonTools.Log.Error("固件升级", "接受升级包失败, 对端回复接受失败");
                        return false;
                    }
                    CommonTools.Log.Debug("固件升级", "校验升级文件请求成功....");
                    // Each acknowledgement advances exactly one packet: for a 3-packet file,
                    // indexes 0, 1 and 2 carry data, and index 3 reads empty and is sent with no
                    // content.
                    _downloadFileSeperationIndex++;
                    byte[] fileBinaryBytes = GetFileBinary();
                    byte[] sendBytes = ConstructSerialPortDownloadChip(fileBinaryBytes);
                    // The empty packet after the last chunk switches the stage to UpdateResult, so
                    // from then on only the result frame is accepted.
                    Volatile.Write(ref _SerialUpdateStage, fileBinaryBytes.Length == 0 ? (int)SerialUpdateStage.UpdateResult : (int)SerialUpdateStage.FileTransfer);
                    this._485SendDataAction?.Invoke(sendBytes);
                    _downloadProgressAction?.Invoke(_downloadFileSeperationIndex, _downloadFileTotalCount);
                    return true;
                }
                else if (protocol == UPDATE_RESULT_PROTOCOL)
                {
                    CommonTools.Log.Debug("固件升级", "UPDATE_RESULT_PROTOCOL");
                    // 0xFF means success; any other value is a failure, with 1 additionally shown
                    // as a low-battery error.
                    var success = isStorageEnergy ?
                        receiveBytes[6] == 0xFF :
                        receiveBytes[4] == 0xFF;
                    CommonTools.Log.Error("固件升级", "固件升级结果: " + success);

                    if (!success)
                    {
                        if (isStorageEnergy ? receiveBytes[6] == 1 : receiveBytes[4] == 1)
                        {
                            _PluginController.ShowUpgradeError("upgrade_fail_low_battery");
                        }
                    }
                    // Closing clears the session and reports the result, so later frames are
                    // dropped.
                    CloseSerialPortSession(success);
                    return true;
                }
                else
                {
                    CommonTools.Log.Error(TAG, "协议序号不对: " + protocol);
                    return false;
                }
            }
            catch (Exception ex)
            {
                CommonTools.Log.Error("LocalUpdates", " 固件烧录过程中出现异常, " + ex.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Resets serial session state, the reader, the shared buffer, the parser and counters;
        /// exceptions are swallowed so it can be called from error paths.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                // Marks the session inactive first, so receive calls stop handling frames before
                // the reader is closed.
                AbortSerialPortSession();
                if (_binaryReader != null)
                {
                    _binaryReader.Close();
                    _binaryReader.Dispose();
                    _binaryReader = null;
                }
                _byteList.Clear();
                lock (_SerialPortCacheLock)
                {
                    _SerialFrameParser.Reset();
                }
                // Both counters return to 0 so progress from a previous run is not carried over.
                _downloadFileTotalCount = 0;
                _downloadFileSeperationIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Ends the serial session without reporting a result; Cleanup calls it, so cleaning up
        /// always aborts.
        /// </summary>
        public void AbortSerialPortSession()
        {
            Interlocked.Exchange(ref _SerialPortSessionActive, 0);
            Volatile.Write(ref _SerialUpdateStage, (int)SerialUpdateStage.None);
            lock (_SerialPortCacheLock)
            {
                _SerialFrameParser.Reset();
            }
        }

        /// <summary>
        /// Reports the serial result at most once: only the caller that flips the flag from 1 to 0
        /// runs Cleanup and the callback.
        /// </summary>
        public void CloseSerialPortSession(bool success)
        {
            if (Interlocked.Exchange(ref _SerialPortSessionActive, 0) == 0)
            {
                return;
            }

            Volatile.Write(ref _SerialUpdateStage, (int)SerialUpdateStage.None);
            try
            {
                Cleanup();
                _resultAction?.Invoke(success);
            }
            catch { }
        }


        /// <summary>
        /// Used by the CAN path; unlike CloseSerialPortSession it has no once-only guard.
        /// </summary>
        public void Close(bool success)
        {
            try
            {
                Cleanup();
                _resultAction?.Invoke(success);
            }
            catch { }
        }

        /// <summary>
        /// Computes CRC-16/MODBUS over the file (start 0xFFFF, reflected polynomial 0xA001, bit by
        /// bit), returning 0 if the file does not exist.
        /// </summary>
        int CalcFileCrc(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return 0;
            }

            using (FileStream fsr = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // Only right shifts and XOR with 0xA001 are applied, so the value always stays
                // within 16 bits.
                int crc = 0xFFFF;
                int polynomial = 0xA001;
                int d;
                while ((d = fsr.ReadByte()) != -1)
                {
                    crc = crc ^ d;
                    for (int i = 0; i < 8; i++)
                    {
                        if ((crc & 0x01) == 0x01)
                        {
                            crc = (crc >> 1) ^ polynomial;
                        }
                        else
                        {
                            crc = crc >> 1;
                        }
                    }
                }
                // Returned without a final XOR, as CRC-16/MODBUS defines.
                return crc;
            }
        }

    }
}
