/*
 * Keeps a table of CAN application-layer blocks, keyed by one-byte block address, and converts in
 * both directions between raw block bytes and protocol/field string maps.
 * CreateCanApplicationHandler builds one ApplicationConverter per block and registers it through
 * AddConverter. AddConverter fills three shared indexes: address to converter, protocol to field
 * to first item, and "protocol-field" to every converter. Read requests resolve fields to
 * converters and send their addresses. Write requests mark items dirty through DirtyWrite, let the
 * converters build their blocks, and read first unless an address is exempt. ReplaceConverter,
 * driven by ApplyHardwareProfile, swaps the temperature layout after construction and keeps all
 * three indexes in step.
 */
using BMS_PC_Display.Core;
using BMS_PC_Display.CommunicateHandler.Can.Application;
using BMS_PC_Display.CommunicateHandler.Can.Bean;
using BMS_PC_Display.Utils;
using CommonTools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BMS_PC_Display.CommunicateHandler.Can.Handler
{
    /// <summary>
    /// Registry of CAN application-layer converters. Each converter is keyed by its block address
    /// and lists its items in wire order. The registry is also indexed by "protocol-field" keys, so
    /// a JSON-style field map can be turned into read or write commands and decoded blocks can be
    /// turned back into field maps.
    /// </summary>
    public class CanApplicationHandler
    {
        /// <summary>
        /// Tag passed to every Log call in this class, so its messages can be filtered together.
        /// </summary>
        private const string TAG = "CanApplicationHandler";
        /// <summary>
        /// Block address to converter. Dictionary.Add throws on a second converter for the same
        /// address, so a layout is swapped through ReplaceConverter, not AddConverter.
        /// </summary>
        private Dictionary<int, ApplicationConverter> _CanConvertMap = new Dictionary<int, ApplicationConverter>();
        /// <summary>
        /// Protocol name to field name to the item that carries it. The first item registered for a
        /// pair wins, and later duplicates are only logged. Read requests resolve fields through
        /// this map.
        /// </summary>
        private Dictionary<string, Dictionary<string, ApplicationConvertItem>> _JsonProtocolConverMap = new Dictionary<string, Dictionary<string, ApplicationConvertItem>>();
        /// <summary>
        /// "protocol-field" to every converter that holds that field. A key can list several
        /// converters, and a write then touches all of them.
        /// </summary>
        private Dictionary<string, List<ApplicationConverter>> _JsonConverterMap = new Dictionary<string, List<ApplicationConverter>>();
        /// <summary>
        /// Addresses that are written without the read that normally comes before a write.
        /// </summary>
        private List<int> _WriteWithoutRead = new List<int>();
        /// <summary>
        /// Builds the full registry. Items in each converter must follow the device's byte order,
        /// because every item consumes ByteSize bytes in sequence. Some decoders also read earlier
        /// items by index, so reordering items can break them.
        /// </summary>
        public static CanApplicationHandler CreateCanApplicationHandler()
        {
            Log.Debug(TAG, "创建byte数组的应用层数据解析处理类");
            // Starts with empty indexes. Each AddConverter call below adds one block address and
            // all of that block's protocol/field pairs.
            CanApplicationHandler handler = new CanApplicationHandler();
            // Every converter is built from a label, a result type and its block address. A
            // Dictionary result type makes ParseCanByte decode the block into field maps instead
            // of returning raw bytes.
            ApplicationConverter protocolVersionConverter = ApplicationConverter.Build("协议版本号", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.ProtocolVersion);
            // One byte whose unsigned value is reported as protocolVersion. The result also
            // carries communication_type "can" in the same map.
            protocolVersionConverter.AddItem("协议版本号", ConvertDataType.Dictionary, 1, "P_SYS_INFO", "protocolVersion", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The decoder writes its own "protocol" entry and an extra communication_type
                // entry, so the map can hold keys that are not among the item's registered field
                // names.
                Dictionary<string, string> map = new Dictionary<string, string>
                {
                    { "protocol", "P_SYS_INFO" },
                    { "communication_type",  "can"}
                };

                {
                    // A byte is widened to int, so the reported version is always 0..255. A raw
                    // 0x0A is reported as "10".
                    int protocolVersion = data[0];
                    map.Add("protocolVersion", protocolVersion.ToString());
                }
                return map;
            }, null);
            // Registers the single key "P_SYS_INFO-protocolVersion" for this address.
            handler.AddConverter(protocolVersionConverter);
            // Holds one string item and no custom decoder, so its text is produced by the
            // converter's String handling.
            ApplicationConverter baterySNConverter = ApplicationConverter.Build("电池编码", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BaterySN);
            // 28-byte string field.
            baterySNConverter.AddItem("电池编码", ConvertDataType.String, 28, "P_SYS_CFG", "identifier");
            // After this call a write of P_SYS_CFG identifier resolves to this converter.
            handler.AddConverter(baterySNConverter);
            ApplicationConverter rtcTimeConverter = ApplicationConverter.Build("RTC时间", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.RTC_TIME);
            // 4-byte time value.
            rtcTimeConverter.AddItem("RTC时间", ConvertDataType.Time, 4, "P_SYS_CFG", "time");
            // A Time item of 4 bytes. Its decoding depends on the converter's Time handling, not
            // on code here.
            handler.AddConverter(rtcTimeConverter);
            // The cell-voltage item has no fixed length, so it is registered with this size
            // delegate in place of a byte count. The delegate works from the results of items
            // already decoded in the same block.
            ApplicationConvertItem.CallCalcByteSize calBatteryVoltageSizeCalc = delegate (ConvertItemResult[] itemResultList)
            {
                // Index 5 is the sixth item of the voltage/current converter, the series count
                // c_num. The size of the cell voltage block is derived from it: 16 series gives 32
                // bytes. Adding or moving any earlier item in that converter shifts this index.
                ConvertItemResult result = itemResultList[5];
                // JsonFieldValue holds strings, so the count is parsed back. int.Parse throws
                // FormatException if the decoded count is not an integer. A count of 0 gives a
                // zero-length cell area.
                int seriesNumber = int.Parse(result.JsonFieldValue[0]);
                // Two bytes per cell. With 15 series the item takes 30 bytes and yields C1..C15.
                return seriesNumber * 2;
            };
            ApplicationConvertItem.HandleByteValue handleBatteryVoltageByteValue = delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                Log.Debug(TAG, "串电压数据: " + ByteUtil.Bytes2HexString(data));
                // An odd byte count cannot hold whole 16-bit cells, so the block is rejected with
                // null and no partial map is built.
                if (data == null || (data.Length % 2) != 0)
                {
                    Log.Error(TAG, "串电压数据不对, 不能被2整除或为空");
                    return null;
                }
                // The map has one entry per cell and no "protocol" entry.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Little-endian signed 16-bit per cell, numbered from 1. Bytes E8 0C give C1 =
                // 3304.
                for (int i = 0; i < (data.Length / 2); ++i)
                {
                    // ToInt16 is signed, so raw values above 32767 come out negative. Bytes FF FF
                    // give "-1".
                    int voltage = BitConverter.ToInt16(data, i * 2);
                    // Cells are numbered from 1, so the i = 0 cell is reported as C1. The encoder
                    // below depends on the same numbering.
                    dic.Add("C" + (i + 1), voltage.ToString());
                }
                return dic;

            };
            // Items are consumed in the order added. The fixed part before the cells is
            // 1+2+2+2+1+1 = 9 bytes, and the cell area follows it.
            ApplicationConverter voltageCurrentConverter = ApplicationConverter.Build("电压电流", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Voltage_Current);
            // Order matters: SOH, SOC, total voltage, total current, status and series count come
            // before the cell voltages that depend on item index 5.
            voltageCurrentConverter.AddItem("SOH", ConvertDataType.Int, 1, "P_SYS_INFO", "SOH")
                .AddItem("SOC", ConvertDataType.Dictionary, 2, "cellInfo", "SOC", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
                {
                    // Only "protocol" is preset. The SOC value is added below under the literal
                    // key "SOC", not taken from me.JsonFieldNames.
                    Dictionary<string, string> dic = new Dictionary<string, string>()
                    {
                        {
                            "protocol", "cellInfo"
                        }
                    };

                    {
                        // Little-endian, scaled by 0.1. Bytes E8 03 give 1000, reported as "100".
                        int soc = data[0] | (data[1] << 8);
                        // double.ToString uses the current culture. A raw 1001 becomes 100.1,
                        // printed with that culture's decimal separator.
                        dic.Add("SOC", ((double)soc * 0.1).ToString());
                    }
                    return dic;
                }).AddItem("总电压", ConvertDataType.Dictionary, 2, "cellInfo", "vol", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
                {
                    // The protocol entry comes from the item's first registered protocol,
                    // "cellInfo" here, so renaming the registration renames the output key too.
                    Dictionary<string, string> dic = new Dictionary<string, string>()
                    {
                        {
                            "protocol", me.JsonProtocolNames[0]
                        }
                    };

                    {
                        // Unsigned 16-bit, multiplied by 10 for the reported value. A raw 5200 is
                        // reported as "52000".
                        int total_voltage = BitConverter.ToUInt16(data, 0);
                        // The largest raw value, 65535, gives 655350, which fits easily in an int.
                        dic.Add(me.JsonFieldNames[0], (total_voltage * 10).ToString());
                    }

                    return dic;
                }).AddItem("总电流", ConvertDataType.Dictionary, 2, "cellInfo", "cur", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>()
                    {
                        {
                            "protocol", me.JsonProtocolNames[0]
                        }
                    };

                    {
                        // Signed so that negative current survives. Raw FF FF is -1, reported as
                        // "-10".
                        int total_current = BitConverter.ToInt16(data, 0);
                        // The reported range is -327680..327670 in steps of 10.
                        dic.Add(me.JsonFieldNames[0], (total_current * 10).ToString());
                    }
                    return dic;
                })
                .AddItem("电池状态", ConvertDataType.UInt, 1, "cellInfo", "batSt")
                .AddItem("电池串数", ConvertDataType.Int, 1, "cellInfo", "c_num")
                .AddItem("电压值", calBatteryVoltageSizeCalc, "cellInfo", "C*", handleBatteryVoltageByteValue, delegate(ApplicationConvertItem me, object dirtyValue) {
                    // Anything other than a string map cannot be encoded, so the write returns
                    // null for this item.
                    if(dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                    {
                        // Rejecting here keeps the cast below from throwing InvalidCastException.
                        Log.Error(TAG, "电压脏数据 不是Dictionary数据, 处理失败");
                        return null;
                    }

                    // The caller's map is read, not changed.
                    Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                    // Two bytes per entry. Keys must run C1..Cn with no gaps, or the lookup below
                    // throws KeyNotFoundException.
                    byte[] arr = new byte[2 * dic.Count];
                    // The loop runs once per map entry, so a map with 3 entries is encoded as 6
                    // bytes from C1, C2 and C3.
                    for (int i = 0; i < dic.Count; ++i)
                    {
                        string key = "C" + (i+1);
                        // int.Parse throws FormatException on a non-numeric value. Values outside
                        // 16 bits keep only their low 16 bits through the byte casts.
                        int value = int.Parse(dic[key]);
                        // Low byte first, matching the little-endian decode above. 3304 becomes
                        // CC? no: 3304 = 0x0CE8, written as E8 0C.
                        arr[2 * i] = (byte)(value);
                        // The shift by 8 takes the high byte. 3304 yields 0x0C here.
                        arr[2 * i + 1] = (byte)(value >> 8);
                    }
                    // The array length follows the map, not the device's series count.
                    return arr;
                }, true);
            // Registers every cellInfo field of this block, including "cellInfo-C*" for the cell
            // item.
            handler.AddConverter(voltageCurrentConverter);
            // Five 4-byte items, 20 bytes in all. Only the fourth item has a custom decoder.
            ApplicationConverter statusConverter = ApplicationConverter.Build("状态标志", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Status);
            // Fault, warning and other flags are passed through as hex strings of 4 bytes each.
            statusConverter.AddItem("保护/故障", ConvertDataType.HexString, 4, "cellInfo", "fault")
                .AddItem("告警", ConvertDataType.HexString, 4, "cellInfo", "warn")
                .AddItem("其他标志", ConvertDataType.HexString, 4, "cellInfo", "afeFault")
                .AddItem("运行状态标志", ConvertDataType.Dictionary, 4, 
                    new string[] { "cellInfo", "cellInfo" }, 
                    new string[] { "CM", "DM" }, delegate(ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data) {
                        // The protocol is hard-coded to "cellInfo", matching both registered
                        // protocol names.
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("protocol", "cellInfo");
                        // Only the first of the 4 bytes is decoded here. Bits 0..5 map to CM, DM,
                        // heating, fullCharger, tripUnit and LM, and bits 6 and 7 are not
                        // reported. A byte of 0x05 gives CM=1, heating=1 and every other listed
                        // flag 0.
                        byte statusFlag = data[0];
                        // The loop visits all 8 bits, but the switch only has cases 0..5, so bits
                        // 6 and 7 add nothing to the map.
                        for(int i = 0; i < 8; ++i)
                        {
                            // Shifts bit i to position 0 and masks it, giving 0 or 1. For 0x22, i
                            // = 1 gives 1 and i = 2 gives 0.
                            int v = (statusFlag >> i) & 0x01;
                            switch(i)
                            {
                                // 电池充放电状态
                                case 0:
                                    dic.Add("CM", v.ToString());
                                    break;
                                case 1:
                                    dic.Add("DM", v.ToString());
                                    break;
                                case 2:
                                    dic.Add("heating", v.ToString());
                                    break;
                                case 3:
                                    dic.Add("fullCharger", v.ToString());
                                    break;
                                case 4:
                                    dic.Add("tripUnit", v.ToString());
                                    break;
                                case 5:
                                    dic.Add("LM", v.ToString());
                                    break;
                            }
                        }
                        // heating, fullCharger, tripUnit and LM are returned but are not among the
                        // item's registered field names, so writes and reads by field cannot reach
                        // them.
                        return dic;
                    }, null, true)
                .AddItem("均衡状态", ConvertDataType.HexString, 4, "P_SYS_INFO", "bal");
            // After this call, cellInfo-CM and cellInfo-DM both resolve to this block.
            handler.AddConverter(statusConverter);
            // 2+2+4 = 8 bytes: bus voltage, bus current and a reserved area.
            ApplicationConverter busConverter = ApplicationConverter.Build("母线侧运行数据", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BUS);
            // Bus voltage is unsigned 16-bit, reported unscaled.
            busConverter.AddItem("母线电压", ConvertDataType.Dictionary, 2, "cellInfo", "busVol", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The protocol key comes from the item registration, "cellInfo" here.
                Dictionary<string, string> dic = new Dictionary<string, string>()
                    {
                        {
                            "protocol", me.JsonProtocolNames[0]
                        }
                    };

                {
                    // ToUInt16 keeps the full 0..65535 range. Raw FF FF is reported as "65535".
                    int v = BitConverter.ToUInt16(data, 0);
                    dic.Add(me.JsonFieldNames[0], v.ToString());
                }

                // Unlike total voltage, this value is not multiplied by 10.
                return dic;
            }).AddItem("母线电流", ConvertDataType.Dictionary, 2, "cellInfo", "busCur", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>()
                    {
                        {
                            "protocol", me.JsonProtocolNames[0]
                        }
                    };

                {
                    // Bus current is signed 16-bit, so negative values stay negative.
                    int v = BitConverter.ToInt16(data, 0);
                    // Raw FF FF is reported as "-1" here, and 0x8000 as "-32768".
                    dic.Add(me.JsonFieldNames[0], v.ToString());
                }
                return dic;
            }).AddItem("预留", ConvertDataType.Dictionary, 4, "cellInfo", "_busReserve", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data) {
                // The item still consumes its 4 bytes, so later layouts stay aligned, but it adds
                // no fields.
                return new Dictionary<string, string>();
            });
            // All three items sit under cellInfo, so an empty cellInfo read includes this block.
            handler.AddConverter(busConverter);
            // The default temperature layout is R5. ApplyHardwareProfile can swap it later.
            handler.AddConverter(BuildTemperatureConverterR5());
            // 2+2+20+20+48 = 92 bytes in this block.
            ApplicationConverter versionConverter = ApplicationConverter.Build("版本信息", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Version);
            versionConverter.AddItem("硬件版本", ConvertDataType.Dictionary, 2, "P_SYS_INFO", "_hardVer", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The map holds only the field value and no "protocol" entry.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Each decimal digit of the 16-bit value becomes one dotted part. A raw 123 is
                // reported as "1.2.3".
                string value = BitConverter.ToInt16(data, 0).ToString();
                string text = string.Join(".", value.ToCharArray());
                dic.Add(me.JsonFieldNames[0], text);
                return dic;
            }).AddItem("软件版本", ConvertDataType.Dictionary, 2, "P_SYS_INFO", "softVer", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // Same digit-per-part scheme as the hardware version. A raw 210 is reported as
                // "2.1.0".
                Dictionary<string, string> dic = new Dictionary<string, string>();
                string value = BitConverter.ToInt16(data, 0).ToString();
                string text = string.Join(".", value.ToCharArray());
                dic.Add(me.JsonFieldNames[0], text);
                return dic;
            }).AddItem("硬件型号", ConvertDataType.String, 20, "P_SYS_INFO", "hardVer").AddItem("固件版本", ConvertDataType.String, 20, "P_SYS_INFO", "firmware").AddItem("模块版本号", ConvertDataType.String, 48, "P_SYS_INFO", "gpsVer");
            // softVer is registered here under P_SYS_INFO. The module block below also uses
            // softVer, but under P_GPS_INFO, so the keys do not clash.
            handler.AddConverter(versionConverter);
            // The label matches the version block's, but the address differs, so it is a separate
            // converter.
            ApplicationConverter identifierConverter = ApplicationConverter.Build("版本信息", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BMSID);
            // One 20-byte serial fills deviceSN under two protocols, so either protocol can
            // request or write it.
            identifierConverter.AddItem("BMS SN", ConvertDataType.String, 20, new string[] { "P_GPS_INFO", "P_SYS_CFG" }, new string[] { "deviceSN", "deviceSN" }, null,null, true);
            // Both "P_GPS_INFO-deviceSN" and "P_SYS_CFG-deviceSN" point at this converter.
            handler.AddConverter(identifierConverter);
            ApplicationConverter bmsProducterConverter = ApplicationConverter.Build("BMS制造商", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BMSProducter);
            // An 8-byte string under the key BMS_M_BN.
            bmsProducterConverter.AddItem("品牌", ConvertDataType.String, 8, "P_SYS_CFG", "BMS_M_BN");
            handler.AddConverter(bmsProducterConverter);
            ApplicationConverter countConverter = ApplicationConverter.Build("次数统计", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BMSStatisticalTimes);
            // Fifteen 2-byte counters in fixed order, 30 bytes in total.
            countConverter.AddItem("总电压过压保护次数", ConvertDataType.Int, 2, "P_FAULT", "POV_E")
                .AddItem("总电压欠压保护次数", ConvertDataType.Int, 2, "P_FAULT", "PUV_E")
                .AddItem("单体过压保护次数", ConvertDataType.Int, 2, "P_FAULT", "COV_E")
                .AddItem("单体欠压保护次数", ConvertDataType.Int, 2, "P_FAULT", "CUV_E")
                .AddItem("压差过大保护次数", ConvertDataType.Int, 2, "P_FAULT", "_OV_E")
                .AddItem("充电过流保护次数", ConvertDataType.Int, 2, "P_FAULT", "COCD_E")
                .AddItem("放电过流保护次数", ConvertDataType.Int, 2, "P_FAULT", "DOCD_E")
                .AddItem("短路保护次数", ConvertDataType.Int, 2, "P_FAULT", "SCD_E")
                .AddItem("充电高温保护次数", ConvertDataType.Int, 2, "P_FAULT", "CHT_E")
                .AddItem("充电低温保护次数", ConvertDataType.Int, 2, "P_FAULT", "CLT_E")
                .AddItem("放电高温保护次数", ConvertDataType.Int, 2, "P_FAULT", "DHT_E")
                .AddItem("放电低温保护次数", ConvertDataType.Int, 2, "P_FAULT", "DLT_E")
                .AddItem("MOS超温保护次数", ConvertDataType.Int, 2, "P_FAULT", "MHT_E")
                .AddItem("AFE异常1次数", ConvertDataType.Int, 2, "P_FAULT", "_AFE_1_E")
                .AddItem("离线次数", ConvertDataType.Int, 2, "P_FAULT", "_OFFLINE_E");
            // All fifteen counters are under P_FAULT, so an empty P_FAULT read asks for this
            // address once.
            handler.AddConverter(countConverter);
            // Module block layout: six 2-byte items, four 4-byte items and five 1-byte items,
            // 12+16+5 = 33 bytes.
            ApplicationConverter moduleInfoConverter = ApplicationConverter.Build("模块信息", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.GPSInfo);
            moduleInfoConverter.AddItem("模块供应商", ConvertDataType.UInt, 2, "P_GPS_INFO", "supplier")
                .AddItem("模块型号", ConvertDataType.UInt, 2, "P_GPS_INFO", "modle")
                .AddItem("IMSI", ConvertDataType.String, 2, "P_GPS_INFO", "imsi")
                .AddItem("IMEI", ConvertDataType.String, 2, "P_GPS_INFO", "IMEI")
                .AddItem("ICCID", ConvertDataType.String, 2, "P_GPS_INFO", "ICCID")
                .AddItem("模块软件版本号", ConvertDataType.String, 2, "P_GPS_INFO", "softVer")
                .AddItem("经度longitude 浮点型", ConvertDataType.Float, 4, "P_GPS_INFO", "longitude")
                .AddItem("纬度latitude  浮点型", ConvertDataType.Float, 4, "P_GPS_INFO", "latitude")
                .AddItem("里程", ConvertDataType.UInt, 4, "P_GPS_INFO", "mileage")
                .AddItem("时间 10位  ", ConvertDataType.Time, 4, "P_GPS_INFO", "GPS_time")
                .AddItem("卫星数", ConvertDataType.UInt, 1, "P_GPS_INFO", "GPS_number")
                .AddItem("Gsm信号值", ConvertDataType.UInt, 1, "P_GPS_INFO", "zone")
                .AddItem("Gps天线", ConvertDataType.UInt, 1, "P_GPS_INFO", "gpsSignSt")
                .AddItem("Gps定位", ConvertDataType.UInt, 1, "P_GPS_INFO", "gpsSt")
                .AddItem("网络状态", ConvertDataType.UInt, 1, "P_GPS_INFO", "netSt");
            // Every field here is under P_GPS_INFO, and P_GPS_INFO-deviceSN already resolves to
            // the identifier block.
            handler.AddConverter(moduleInfoConverter);
            // Encoder for the history request command. Only the values "65535" and "65533" produce
            // bytes. Any other value returns null, so nothing is written for this item.
            ApplicationConvertItem.HandleDirtyDictionary writeHistoryRecordData = delegate (ApplicationConvertItem me, object dirtyValue)
            {
                // A wrong value type is rejected before the cast below.
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "历史记录请求命令 不是Dictionary数据, 处理失败");
                    return null;
                }

                // Throws KeyNotFoundException if the map lacks this item's field.
                string record = ((Dictionary<string, string>)dirtyValue)[me.JsonFieldNames[0]];
                // The match is an exact string match, so "0xFFFF" and " 65535" are both rejected.
                if (!"65535".Equals(record) && !"65533".Equals(record)) return null;

                // Both accepted values fit in 16 bits, so the two bytes below hold them exactly.
                int record_value = int.Parse(record);
                // ByteSize is 2 for this item, so the array has room for exactly the two bytes set
                // below.
                byte[] arr = new byte[me.ByteSize];
                // Low byte first. 65535 is written as FF FF.
                arr[0] = (byte)(record_value);
                // 65533 is 0xFFFD, written as FD FF.
                arr[1] = (byte)(record_value >> 8);
                return arr;
            };
            // 2+1+2+15 = 20 bytes across the request, type, count and cfgFile items.
            ApplicationConverter historyRecordConverter = ApplicationConverter.Build("历史记录信息", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.HistoryRecord);
            historyRecordConverter.AddItem("请求命令", ConvertDataType.Dictionary, 2, "historyRecord", "record", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // ToInt16 is signed, so the bytes FF FF written for 65535 decode back as "-1", and
                // FD FF as "-3".
                int value = BitConverter.ToInt16(data, 0);
                dic.Add("protocol", "historyRecord");
                dic.Add("record", value.ToString());

                return dic;
            }, writeHistoryRecordData).AddItem("记录类型", ConvertDataType.UInt, 1, "historyRecord", "storeType")
                .AddItem("记录条数", ConvertDataType.UInt, 2, "historyRecord", "num")
                .AddItem("cfgFile", ConvertDataType.String, 15, "historyRecord", "cfgFile", null, delegate(ApplicationConvertItem me, object dirtyValue) {
                    // Always sent as ByteSize zero bytes, whatever value the caller gave.
                    return new byte[me.ByteSize];
                });
            // History request, history data, function and the other-settings commands are written
            // without reading the block first.
            handler.AddWriteWithoutReadAddress(historyRecordConverter.ByteAddress);
            // Registering after the exemption has no effect on the result, because the exemption
            // list and the converter map are separate.
            handler.AddConverter(historyRecordConverter);
            // ByteArray result type: ParseCanByte hands these blocks back raw, undecoded.
            ApplicationConverter historyDataConverter = ApplicationConverter.Build("历史记录数据", ApplicationConverter.ResultType.ByteArray, (int)BytesAddressEnum.HistoryData);
            // 1+2+1 = 4 bytes. storeType and record are also registered by the history record
            // block, so "historyRecord-storeType" and "historyRecord-record" each list two
            // converters.
            historyDataConverter.AddItem("请求历史记录类型", ConvertDataType.UInt, 1, "historyRecord", "storeType")
                .AddItem("记录偏移",ConvertDataType.UInt,2, "historyRecord", "record")
                .AddItem("数据条数", ConvertDataType.UInt, 1, "historyRecord", "perNum");
            // Exempt from read-before-write, so a write that touches only history blocks becomes
            // write-only.
            handler.AddWriteWithoutReadAddress(historyDataConverter.ByteAddress);
            handler.AddConverter(historyDataConverter);

            // 10 two-byte items, 20 bytes. Warning levels go to P_W_VOL and protection levels to
            // P_VOL, so this one block answers reads of either protocol.
            ApplicationConverter cellVoltageConverter = ApplicationConverter.Build("单体电压", ApplicationConverter.ResultType.Dictionary, (int) BytesAddressEnum.CellVoltage);
            cellVoltageConverter.AddItem("单体过压告警阈值", ConvertDataType.UInt, 2, "P_W_VOL", "COV_W")
                .AddItem("过压告警恢复阈值", ConvertDataType.UInt, 2, "P_W_VOL", "COVR_W")
                .AddItem("单体过压保护阈值", ConvertDataType.UInt, 2, "P_VOL", "COV")
                .AddItem("过压保护恢复阈值", ConvertDataType.UInt, 2, "P_VOL", "COVR")
                .AddItem("过压保护延时", ConvertDataType.UInt, 2, "P_VOL", "COVD")
                .AddItem("单体欠压告警阈值", ConvertDataType.UInt, 2, "P_W_VOL", "CUV_W")
                .AddItem("欠压告警恢复阈值", ConvertDataType.UInt, 2, "P_W_VOL", "CUVR_W")
                .AddItem("单体欠压保护阈值", ConvertDataType.UInt, 2, "P_VOL", "CUV")
                .AddItem("欠压保护恢复阈值", ConvertDataType.UInt, 2, "P_VOL", "CUVR")
                .AddItem("欠压保护延时", ConvertDataType.UInt, 2, "P_VOL", "CUVD");
            // Indexes COV_W, COV, CUV and the other seven fields of this block under their two
            // protocols.
            handler.AddConverter(cellVoltageConverter);
            // Same item order and sizes as the cell voltage block, 20 bytes, with POV/PUV field
            // names.
            ApplicationConverter totalVoltageConverter = ApplicationConverter.Build("总压", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.TotalVoltage);
            totalVoltageConverter.AddItem("单体过压告警阈值", ConvertDataType.UInt, 2, "P_W_VOL", "POV_W")
                .AddItem("过压告警恢复阈值", ConvertDataType.UInt, 2, "P_W_VOL", "POVR_W")
                .AddItem("单体过压保护阈值", ConvertDataType.UInt, 2, "P_VOL", "POV")
                .AddItem("过压保护恢复阈值", ConvertDataType.UInt, 2, "P_VOL", "POVR")
                .AddItem("过压保护延时", ConvertDataType.UInt, 2, "P_VOL", "POVD")
                .AddItem("单体欠压告警阈值", ConvertDataType.UInt, 2, "P_W_VOL", "PUV_W")
                .AddItem("欠压告警恢复阈值", ConvertDataType.UInt, 2, "P_W_VOL", "PUVR_W")
                .AddItem("单体欠压保护阈值", ConvertDataType.UInt, 2, "P_VOL", "PUV")
                .AddItem("欠压保护恢复阈值", ConvertDataType.UInt, 2, "P_VOL", "PUVR")
                .AddItem("欠压保护延时", ConvertDataType.UInt, 2, "P_VOL", "PUVD");
            handler.AddConverter(totalVoltageConverter);
            // Thresholds and delays are Int and only the lock item is UInt, 7 items × 2 = 14
            // bytes.
            ApplicationConverter chargeCurrentConverter = ApplicationConverter.Build("充电过流", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.ChargeCurrent);
            chargeCurrentConverter.AddItem("充电过流告警阈值", ConvertDataType.Int, 2, "P_W_VOL", "COCD_W")
                .AddItem("过流告警恢复阈值", ConvertDataType.Int, 2, "P_W_VOL", "COCD_W_R")
                .AddItem("充电过流保护阈值", ConvertDataType.Int, 2, "P_VOL", "COCD")
                .AddItem("充电过流保护延时", ConvertDataType.Int, 2, "P_VOL", "COCD_D")
                .AddItem("充电过流保护锁定", ConvertDataType.UInt, 2, "P_VOL", "COCD_R_T")
                .AddItem("充电过流2", ConvertDataType.Int, 2, "P_VOL", "COCD2")
                .AddItem("充电过流2保护延时", ConvertDataType.Int, 2, "P_VOL", "COCD2_D");
            handler.AddConverter(chargeCurrentConverter);
            // Same 14-byte layout as the charge block. The second-stage fields are BOCD and BOCDD.
            ApplicationConverter disChargeCurrentConverter = ApplicationConverter.Build("放电过流", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.DisChargeCurrent);
            disChargeCurrentConverter.AddItem("放电过流告警阈值", ConvertDataType.Int, 2, "P_W_VOL", "DOCD_W")
                .AddItem("过流告警恢复阈值", ConvertDataType.Int, 2, "P_W_VOL", "DOCD_W_R")
                .AddItem("放电过流保护阈值", ConvertDataType.Int, 2, "P_VOL", "DOCD")
                .AddItem("放电过流保护延时", ConvertDataType.Int, 2, "P_VOL", "DOCD_D")
                .AddItem("放电过流保护锁定", ConvertDataType.UInt, 2, "P_VOL", "DOCD_R_T")
                .AddItem("放电过流2", ConvertDataType.Int, 2, "P_VOL", "BOCD")
                .AddItem("放电过流2保护延时", ConvertDataType.Int, 2, "P_VOL", "BOCDD");
            handler.AddConverter(disChargeCurrentConverter);
            // Four 2-byte unsigned items, 8 bytes, all under P_VOL.
            ApplicationConverter shortCircuitCurrentConverter = ApplicationConverter.Build("短路设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.ShortCircuitCurrent);
            shortCircuitCurrentConverter.AddItem("短路保护", ConvertDataType.UInt, 2, "P_VOL", "BSCD")
                .AddItem("保护延时", ConvertDataType.UInt, 2, "P_VOL", "BSCDD")
                .AddItem("保护锁定", ConvertDataType.UInt, 2, "P_VOL", "SCD_R_T")
                .AddItem("短路恢复延时", ConvertDataType.UInt, 2, "P_VOL", "SCD_R_D");
            handler.AddConverter(shortCircuitCurrentConverter);
            // Ten 1-byte items, 10 bytes, split between P_W_T and P_T.
            ApplicationConverter chargeTemperatureConverter = ApplicationConverter.Build("充电温度设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.ChargeTemperature);
            chargeTemperatureConverter.AddItem("充电高温告警阈值", ConvertDataType.Int, 1, "P_W_T", "CHT_W")
                .AddItem("高温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "CHTR_W")
                .AddItem("充电高温保护阈值", ConvertDataType.Int, 1, "P_T", "CHT")
                .AddItem("高温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "CHTR")
                .AddItem("高温保护延时", ConvertDataType.Int, 1, "P_T", "CHT_D")
                .AddItem("充电低温告警阈值", ConvertDataType.Int, 1, "P_W_T", "CLT_W")
                .AddItem("低温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "CLTR_W")
                .AddItem("充电低温保护阈值", ConvertDataType.Int, 1, "P_T", "CLT")
                .AddItem("低温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "CLTR")
                .AddItem("低温保护延时", ConvertDataType.Int, 1, "P_T", "CLT_D");
            handler.AddConverter(chargeTemperatureConverter);
            // Same ten-byte layout as the charge block, with D-prefixed field names.
            ApplicationConverter disChargeTemperatureConverter = ApplicationConverter.Build("放电温度设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.DisChargeTemperature);
            disChargeTemperatureConverter.AddItem("放电高温告警阈值", ConvertDataType.Int, 1, "P_W_T", "DHT_W")
                .AddItem("高温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "DHTR_W")
                .AddItem("放电高温保护阈值", ConvertDataType.Int, 1, "P_T", "DHT")
                .AddItem("高温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "DHTR")
                .AddItem("高温保护延时", ConvertDataType.Int, 1, "P_T", "DHT_D")
                .AddItem("放电低温告警阈值", ConvertDataType.Int, 1, "P_W_T", "DLT_W")
                .AddItem("低温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "DLTR_W")
                .AddItem("放电低温保护阈值", ConvertDataType.Int, 1, "P_T", "DLT")
                .AddItem("低温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "DLTR")
                .AddItem("低温保护延时", ConvertDataType.Int, 1, "P_T", "DLT_D");
            handler.AddConverter(disChargeTemperatureConverter);
            // Thresholds are Int and the two delay items are UInt, ten bytes in all.
            ApplicationConverter envTemperatureConverter = ApplicationConverter.Build("环境温度设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.EnvTemperature);
            envTemperatureConverter.AddItem("环境高温告警阈值", ConvertDataType.Int, 1, "P_W_T", "AHT_W")
                .AddItem("高温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "AHTR_W")
                .AddItem("环境高温保护阈值", ConvertDataType.Int, 1, "P_T", "AHT")
                .AddItem("高温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "AHTR")
                .AddItem("高温保护延时", ConvertDataType.UInt, 1, "P_T", "AHT_D")
                .AddItem("环境低温告警阈值", ConvertDataType.Int, 1, "P_W_T", "ALT_W")
                .AddItem("低温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "ALTR_W")
                .AddItem("环境电低温保护阈值", ConvertDataType.Int, 1, "P_T", "ALT")
                .AddItem("低温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "ALTR")
                .AddItem("低温保护延时", ConvertDataType.UInt, 1, "P_T", "ALT_D");
            handler.AddConverter(envTemperatureConverter);
            // Five 1-byte items, 5 bytes, high-temperature settings only.
            ApplicationConverter mosTemperatureConverter = ApplicationConverter.Build("mos温度设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.MOSTemperature);
            mosTemperatureConverter.AddItem("MOS高温告警阈值", ConvertDataType.Int, 1, "P_W_T", "MHT_W")
                .AddItem("高温告警恢复阈值", ConvertDataType.Int, 1, "P_W_T", "MHTR_W")
                .AddItem("MOS高温保护阈值", ConvertDataType.Int, 1, "P_T", "MHT")
                .AddItem("高温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "MHTR")
                .AddItem("高温保护延时", ConvertDataType.UInt, 1, "P_T", "MHT_D");
            handler.AddConverter(mosTemperatureConverter);
            // Three 1-byte temperature items and four 2-byte voltage items, 3+8 = 11 bytes, under
            // P_T and P_VOL.
            ApplicationConverter balanceConverter = ApplicationConverter.Build("均衡设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Balance);
            balanceConverter.AddItem("均衡高温禁止阈值", ConvertDataType.Int, 1, "P_T", "BHT")
                .AddItem("高温保护恢复阈值", ConvertDataType.Int, 1, "P_T", "BHT_R")
                .AddItem("高温保护延时", ConvertDataType.UInt, 1, "P_T", "BHT_D")
                .AddItem("开启电压", ConvertDataType.UInt, 2, "P_VOL", "BS")
                .AddItem("关闭电压", ConvertDataType.UInt, 2, "P_VOL", "BP")
                .AddItem("开启压差", ConvertDataType.UInt, 2, "P_VOL", "BSV")
                .AddItem("关闭压差", ConvertDataType.UInt, 2, "P_VOL", "BPV");
            handler.AddConverter(balanceConverter);
            // 1+1+2 = 4 bytes: two temperatures and one voltage.
            ApplicationConverter heatConverter = ApplicationConverter.Build("加热设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Heat);
            heatConverter.AddItem("开启温度", ConvertDataType.Int, 1, "P_T", "HST")
                .AddItem("关闭温度", ConvertDataType.Int, 1, "P_T", "HPT")
                .AddItem("开启电压", ConvertDataType.UInt, 2, "P_VOL", "HSV");
            handler.AddConverter(heatConverter);
            // Four 2-byte items. The protection fields start with an underscore, like other
            // internal names in this table.
            ApplicationConverter socAlarmConverter = ApplicationConverter.Build("SOC告警设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.SoCAlarm);
            socAlarmConverter.AddItem("低容量告警阈值",ConvertDataType.UInt, 2, "P_W_VOL", "SOCL_W")
                .AddItem("告警恢复阈值",ConvertDataType.UInt, 2, "P_W_VOL", "SOCL_W_R")
                .AddItem("低容量保护阈值",ConvertDataType.UInt, 2, "P_VOL", "_SOCL_P")
                .AddItem("保护恢复阈值",ConvertDataType.UInt, 2, "P_VOL", "_SOCL_P_R");
            handler.AddConverter(socAlarmConverter);
            // Seven 2-byte items, 14 bytes, including the cell-failure high and low voltages.
            ApplicationConverter deltaVoltageConverter = ApplicationConverter.Build("压差设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.DeltaVoltage);
            deltaVoltageConverter.AddItem("压差告警阈值", ConvertDataType.UInt, 2, "P_W_VOL", "DCV_W")
                .AddItem("告警恢复阈值", ConvertDataType.UInt, 2, "P_W_VOL", "DCVR_W")
                .AddItem("压差保护阈值", ConvertDataType.UInt, 2, "P_VOL", "DCV")
                .AddItem("保护恢复阈值", ConvertDataType.UInt, 2, "P_VOL", "DCVR")
                .AddItem("压差延时", ConvertDataType.UInt, 2, "P_VOL", "DCV_D")
                .AddItem("单体失效高压", ConvertDataType.UInt, 2, "P_VOL", "CHV")
                .AddItem("单体失效低压", ConvertDataType.UInt, 2, "P_VOL", "CLV");
            handler.AddConverter(deltaVoltageConverter);
            // Six 2-byte items, 12 bytes. fullCap is also indexed as cellInfo-fCap, and circle
            // under both P_SYS_INFO and P_SYS_CFG.
            ApplicationConverter batteryCapConverter = ApplicationConverter.Build("容量设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.BatteryCap);
            batteryCapConverter.AddItem("设计容量", ConvertDataType.UInt, 2, "P_SYS_CFG", "designCap")
                .AddItem("满充容量", ConvertDataType.UInt, 2, new string[] { "P_SYS_CFG", "cellInfo" }, new string[] { "fullCap", "fCap" }, null, null, true)
                .AddItem("剩余容量", ConvertDataType.UInt, 2, "P_SYS_CFG", "leftCap")
                .AddItem("总充电容量", ConvertDataType.UInt, 2, "P_SYS_INFO", "chgTotal")
                .AddItem("总放电容量", ConvertDataType.UInt, 2, "P_SYS_INFO", "disTotal")
                .AddItem("循环次数", ConvertDataType.UInt, 2, new string[] { "P_SYS_INFO", "P_SYS_CFG" }, new string[] { "circle", "circle" }, null, null, true);
            handler.AddConverter(batteryCapConverter);
        
            // 2+2+2+2+2 = 10 bytes. Only the first two items have custom encoders.
            ApplicationConverter restTimeConverter = ApplicationConverter.Build("休眠时间设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.RestTime);
            restTimeConverter.AddItem("静置休眠", ConvertDataType.Dictionary, 2, "P_SYS_CFG", "HVST", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The map holds only the field value, keyed by the item's registered name.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Signed 16-bit little-endian. The encoder below writes the same two bytes back.
                int v = BitConverter.ToInt16(data, 0);
                dic.Add(me.JsonFieldNames[0], v.ToString());
                return dic;
            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "静置休眠 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // Throws FormatException on a non-numeric value and KeyNotFoundException if the
                // field is missing.
                int v = int.Parse(dic[me.JsonFieldNames[0]]);
                byte[] arr = new byte[me.ByteSize];
                // The low byte comes first. -1 is written as FF FF, and ToInt16 above reads it
                // back as -1, so the value round-trips.
                arr[0] = (byte)(v);
                arr[1] = (byte)(v >> 8);
                return arr;
            })
            .AddItem("低压休眠", ConvertDataType.Dictionary, 2, "P_SYS_CFG", "LVST", delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // Same signed 16-bit decoding as the static sleep item.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                int v = BitConverter.ToInt16(data, 0);
                dic.Add(me.JsonFieldNames[0], v.ToString());
                return dic;
            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "低压休眠 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // Same exceptions as the static sleep encoder: a missing field or a non-numeric
                // value throws.
                int v = int.Parse(dic[me.JsonFieldNames[0]]);
                byte[] arr = new byte[me.ByteSize];
                arr[0] = (byte)(v);
                // The high byte goes second, matching the little-endian decode.
                arr[1] = (byte)(v >> 8);
                return arr;
            })
            .AddItem("单体休眠电压", ConvertDataType.UInt, 2, "P_SYS_CFG", "SSV")
            .AddItem("截止电压", ConvertDataType.UInt, 2, "P_SYS_CFG", "CUT_OFF_V")
            .AddItem("截止电流", ConvertDataType.UInt, 2, "P_SYS_CFG", "CUT_OFF_C");
            // Indexes HVST, LVST, SSV, CUT_OFF_V and CUT_OFF_C under P_SYS_CFG.
            handler.AddConverter(restTimeConverter);
        
            // Three 4-byte unsigned items, 12 bytes.
            ApplicationConverter functionConverter = ApplicationConverter.Build("功能配置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Function);
            functionConverter.AddItem("功能配置", ConvertDataType.UInt, 4, "P_SYS_CFG", "cfgFun")
                .AddItem("保护配置", ConvertDataType.UInt, 4, "P_SYS_CFG", "fltFun")
                .AddItem("告警配置", ConvertDataType.UInt, 4, "P_SYS_CFG", "warnFun");
            // Exempt from the read that normally comes before a write.
            handler.AddWriteWithoutReadAddress(functionConverter.ByteAddress);
            handler.AddConverter(functionConverter);
            // A single 128-byte string under P_SYS_CFG-server.
            ApplicationConverter serverConverter = ApplicationConverter.Build("域名及端口号设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Server);
            serverConverter.AddItem("域名及端口号设置", ConvertDataType.String, 128, "P_SYS_CFG", "server");
            handler.AddConverter(serverConverter);
            // Four 1-byte items. Each of the first three items carries its own custom decoder and
            // encoder.
            ApplicationConverter otherSetConverter = ApplicationConverter.Build("其他设置", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.OtherSet);
            // A single byte of action bits. reset, mode, clrFault and clrCali are the fields that
            // can trigger a write for it.
            otherSetConverter.AddItem("其他设备表-7-1", ConvertDataType.Dictionary, 1, new string[] { "P_SET", "P_SYS_CFG", "P_SET", "calibrate" }, new string[] { "reset", "mode", "clrFault", "clrCali" }, delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // index counts the bit being tested and b is its mask, starting at bit 0.
                int index = 0;
                byte b = 0x01;
                // Finds the lowest set bit. With no bit set the index ends at 8 and an empty map
                // is returned.
                for (; index < 8; ++index)
                {
                    // Stops at the lowest set bit. 0x0C stops at index 2 and ignores bit 3.
                    if ((data[0] & b) != 0)
                    {
                        break;
                    }
                    b <<= 1;
                }

                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Indexes 7 and 8 have no case, so bit 7 alone, or no bit set, yields an empty
                // map.
                switch (index)
                {
                    case 0:
                        {
                            // Reports reset as "0", the same value the encoder requires before it
                            // sets bit 0.
                            dic.Add("protocol", "P_SET");
                            dic.Add("reset", "0");
                            break;
                        }
                    case 1:
                        {
                            dic.Add("protocol", "P_SYS_CFG");
                            // Bit 1 is reported as mode "136", not as a 0/1 flag.
                            dic.Add("mode", "136");
                            break;
                        }
                    case 2:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("clrFault", "1");
                            break;
                        }
                    case 3:
                        {
                            // Bits 3, 4 and 5 decode to _voltage, _current and _current_offset.
                            // These are not registered field names, and the encoder never sets
                            // those bits.
                            dic.Add("protocol", "calibrate");
                            dic.Add("_voltage", "1");
                            break;
                        }
                    case 4:
                        {
                            dic.Add("protocol", "calibrate");
                            dic.Add("_current", "1");
                            break;
                        }
                    case 5:
                        {
                            dic.Add("protocol", "calibrate");
                            dic.Add("_current_offset", "1");
                            break;
                        }
                    case 6:
                        {
                            dic.Add("protocol", "calibrate");
                            dic.Add("clrCali", "1");
                            break;
                        }
                }

                return dic;
            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                // Logs the incoming value before any checks.
                Log.Debug(TAG, "其他设备表-1, 数据值: " + dirtyValue);
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "其他设备表-1 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // A fresh byte starts at 0, so at most the one bit chosen below is set.
                byte[] arr = new byte[1];
                int index = -1;
                // Only one action is encoded per write, in priority order reset, clrFault, mode,
                // clrCali. reset only counts when its value is "0". mode is chosen by presence
                // alone, whatever its value.
                if (dic.ContainsKey("reset") && "0".Equals(dic["reset"]))
                {
                    // Bit 0 gives 0x01. A reset with any value other than "0" falls through to the
                    // next tests.
                    index = 0;
                }
                else if (dic.ContainsKey("clrFault"))
                {
                    index = 2;
                }
                else if (dic.ContainsKey("mode"))
                {
                    // Bit 1 gives 0x02. This branch is reached only when reset does not qualify
                    // and clrFault is absent.
                    index = 1;
                }
                else if (dic.ContainsKey("clrCali"))
                {
                    // Bit 6 gives 0x40, the same bit the decoder reports as clrCali.
                    index = 6;
                }

                // With no recognised key the byte stays 0, so the write carries no action bit.
                if(index != -1)
                {
                    // One bit per action. clrFault is bit 2, giving 0x04.
                    arr[0] = (byte)(1 << index);
                }
                // The array is always one byte here, but it is 0x00 when no key matched.
                return arr;

            }, false);
            // The second action byte: charge switch, discharge switch and gprs power. Each has two
            // bits, one per value.
            otherSetConverter.AddItem("其他设备表-7-2", ConvertDataType.Dictionary, 1, new string[] { "P_SET", "P_SET", "P_SET" }, new string[] { "chg_bq", "dis_bq", "gprs_power" }, delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The same lowest-set-bit scan as the first action byte.
                int index = 0;
                byte b = 0x01;
                for (; index < 8; ++index)
                {
                    if ((data[0] & b) != 0)
                    {
                        break;
                    }
                    b <<= 1;
                }

                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Bit pairs: 0 and 1 carry chg_bq "0" and "1", and 2 and 3 carry dis_bq "0" and
                // "1". Bits 6 and 7 give an empty map.
                switch (index)
                {
                    case 0:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("chg_bq", "0");
                            break;
                        }
                    case 1:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("chg_bq", "1");
                            break;
                        }
                    case 2:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("dis_bq", "0");
                            break;
                        }
                    case 3:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("dis_bq", "1");
                            break;
                        }
                    case 4:
                        {
                            dic.Add("protocol", "P_SET");
                            // The gprs_power pair runs the other way round: bit 4 means "1" and
                            // bit 5 means "0".
                            dic.Add("gprs_power", "1");
                            break;
                        }
                    case 5:
                        {
                            dic.Add("protocol", "P_SET");
                            dic.Add("gprs_power", "0");
                            break;
                        }
                }
                return dic;
            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                Log.Debug(TAG, "其他设备表-2 脏数据 json转成bytes数组");
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "其他设备表-2 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // A fresh zero byte, so only the one selected bit can be set.
                byte[] arr = new byte[1];
                int index = -1;
                // The first matching test wins, so one write encodes one action. dis_bq "1" is bit
                // 3, giving 0x08. A value other than "0" or "1" sets no bit.
                if (dic.ContainsKey("chg_bq") && "0".Equals(dic["chg_bq"]))
                {
                    // chg_bq "0" gives 0x01 and "1" gives 0x02.
                    index = 0;
                }
                else if (dic.ContainsKey("chg_bq") && "1".Equals(dic["chg_bq"]))
                {
                    index = 1;
                }
                else if (dic.ContainsKey("dis_bq") && "0".Equals(dic["dis_bq"]))
                {
                    // dis_bq "0" gives 0x04.
                    index = 2;
                }
                else if (dic.ContainsKey("dis_bq") && "1".Equals(dic["dis_bq"]))
                {
                    index = 3;
                }
                else if (dic.ContainsKey("gprs_power") && "1".Equals(dic["gprs_power"]))
                {
                    // gprs_power "1" gives 0x10 and "0" gives 0x20, matching the decoder's
                    // reversed pair.
                    index = 4;
                }
                else if (dic.ContainsKey("gprs_power") && "0".Equals(dic["gprs_power"]))
                {
                    index = 5;
                }

                if (index != -1)
                {
                    // The shift of 1 by an index of 0..5 always fits in one byte.
                    arr[0] = (byte)(1 << index);
                }
                return arr;

            }, false);

            // Only bit 0, restore defaults, is mapped. Any other set bit decodes to an empty map.
            otherSetConverter.AddItem("其他设备表-7-3", ConvertDataType.Dictionary, 1, new string[] { "P_SET" }, new string[] { "defaultPara" }, delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // Only index 0 matters below. A byte such as 0x03 still stops at 0.
                int index = 0;
                byte b = 0x01;
                for (; index < 8; ++index)
                {
                    if ((data[0] & b) != 0)
                    {
                        break;
                    }
                    b <<= 1;
                }

                Dictionary<string, string> dic = new Dictionary<string, string>();
                // 0x01 or 0x03 reports defaultPara, while 0x02 or 0x00 gives an empty map.
                if (index == 0)
                {
                    dic.Add("protocol", "P_SET");
                    dic.Add("defaultPara", "1");
                }
                return dic;

            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "其他设备表7-3 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // Starts at 0 so that a missing key sends a clear byte.
                byte[] arr = new byte[1];
                int index = -1;
                // Only the exact string "1" selects bit 0, giving 0x01.
                if (dic.ContainsKey("defaultPara") && "1".Equals(dic["defaultPara"]))
                {
                    index = 0;
                }

                if (index != -1)
                {
                    arr[0] = (byte)(1 << index);
                }
                // Any other value leaves the byte at 0x00.
                return arr;

            }, false);

            // Reserves the fourth byte of this block.
            otherSetConverter.AddItem("其他设备表-7-4", ConvertDataType.Int, 1, "_empty2", "_empty2");
            // The whole block is 1+1+1+1 = 4 bytes, and it is written without a read first.
            handler.AddWriteWithoutReadAddress(otherSetConverter.ByteAddress);
            handler.AddConverter(otherSetConverter);
            // Built here but registered only after the heartbeat block.
            ApplicationConverter deviceAddressConverter = ApplicationConverter.Build("设备地址", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.DeviceAddress);
            deviceAddressConverter.AddItem("设备地址", ConvertDataType.Int, 1, "P_SYS_CFG_NEW", "storageAddress");
            ApplicationConverter chargeDisChargeCurrentConverter = ApplicationConverter.Build("建议充放电流", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.ChargeDisChargeCurrent);
            // One 2-byte unsigned item, chgLimitCur, under P_CHG_DIS_CUR.
            chargeDisChargeCurrentConverter.AddItem("充电电流", ConvertDataType.UInt, 2, "P_CHG_DIS_CUR", "chgLimitCur");
            handler.AddConverter(chargeDisChargeCurrentConverter);
            ApplicationConverter hearBeatConverter = ApplicationConverter.Build("心跳", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.HearBeat);
            // One 2-byte unsigned item under P_HEARTBEAT.
            hearBeatConverter.AddItem("心跳数据", ConvertDataType.UInt, 2, "P_HEARTBEAT", "heartbeat");
            handler.AddConverter(hearBeatConverter);
            // Registration order does not matter here, because lookups are by address and field
            // key.
            handler.AddConverter(deviceAddressConverter);
            ApplicationConverter voltageCalibrationConverter = 
                ApplicationConverter.Build("电压校准", ApplicationConverter.ResultType.Dictionary, (int) BytesAddressEnum.CalibrationVoltage);
            // Unlike the live cell size delegate, this one reads no earlier results and returns a
            // constant.
            ApplicationConvertItem.CallCalcByteSize
                calBatteryVoltageSizeCalc2 = delegate (ConvertItemResult[] converter) {
                    return -1;
                };
            // Up to 30 calibration cells, C1..C30, all under the calibrate protocol.
            voltageCalibrationConverter.AddItem("电压校准", calBatteryVoltageSizeCalc2, new string[] { "calibrate","calibrate","calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate" }, new string[] { "C1","C2","C3","C4","C5","C6","C7","C8","C9","C10","C11","C12","C13","C14","C15","C16","C17","C18","C19","C20","C21","C22","C23","C24","C25","C26","C27","C28","C29","C30" }, delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The same rejection as the live cell decoder: a null or odd-length block returns
                // null.
                if (data == null || (data.Length % 2) != 0)
                {
                    Log.Error(TAG, "电压校准的数据长度不对, 不能被2整除");
                    return null;
                }
                Dictionary<string, string> dic = new Dictionary<string, string>();
                for (int i = 0, len = data.Length / 2; i < len; ++i)
                {
                    // Signed 16-bit little-endian per cell, same layout as the live cell voltages.
                    int voltage = BitConverter.ToInt16(new byte[] { data[i * 2], data[i * 2 + 1] }, 0);
                    // A 60-byte block yields C1..C30, the full set of registered field names.
                    dic.Add("C" + (i + 1), voltage.ToString());
                }
                return dic;

            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "电压校准 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                // The cast is safe after the type check above.
                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // Encodes only the entries given. Keys must be contiguous from C1, or the lookup
                // throws.
                byte[] arr = new byte[2 * dic.Count];
                for (int i = 0; i < dic.Count; ++i)
                {
                    string key = "C" + (i + 1);
                    // int.Parse throws FormatException on a non-numeric value. Values wider than
                    // 16 bits keep only their low 16 bits.
                    int value = int.Parse(dic[key]);
                    arr[2 * i] = (byte)(value);
                    arr[2 * i + 1] = (byte)(value >> 8);
                }
                return arr;


            }, true);
            // Registers calibrate-C1 through calibrate-C30 for this address.
            handler.AddConverter(voltageCalibrationConverter);
            ApplicationConverter currentCalibrationConverter = ApplicationConverter.Build("电流校准", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.CalibrationCurrent);
            // Two 4-byte signed items, 8 bytes: coefficient and offset.
            currentCalibrationConverter.AddItem("电流系数校准", ConvertDataType.Int, 4, "calibrate", "cur")
                .AddItem("电流偏移量校准", ConvertDataType.Int, 4, "calibrate", "offsetCur");
            handler.AddConverter(currentCalibrationConverter);
            ApplicationConverter tempCalibrationConverter = ApplicationConverter.Build("温度校准", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.CalibrationTemperature);
            tempCalibrationConverter.AddItem("电芯温度偏移量校准", ConvertDataType.Dictionary, 8, new string[] { "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate", "calibrate" }, new string[] { "T1", "T2", "T3", "T4", "T5", "T6", "T7", "T8" }, delegate (ApplicationConvertItem me, ConvertItemResult[] converter, byte[] data)
            {
                // The map is built before the length check, but it is only returned if the check
                // passes.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Exactly 8 bytes, one signed offset per sensor reading is not applied here. Each
                // byte is reported signed, -128..127.
                if (data == null || data.Length != me.ByteSize)
                {
                    // The log names either the received length or the null case, then the item
                    // yields null.
                    Log.Error(TAG, "解析电芯校准温度失败, 长度不对 , " + (data != null ? "data.Length: " + data.Length : "data == null"));
                    return null;
                }

                {
                    int len = data.Length;
                    for (int i = 0; i < len; ++i)
                    {
                        // The sbyte cast restores the sign, so 0xFD is reported as "-3" and 0x7F
                        // as "127".
                        int v = (sbyte)data[i];
                        dic.Add("T" + (i + 1), v.ToString());
                    }
                }
                return dic;
            }, delegate (ApplicationConvertItem me, object dirtyValue)
            {
                Log.Debug(TAG, "温度转换成can需要发送的数据1");
                if (dirtyValue == null || !(dirtyValue is Dictionary<string, string>))
                {
                    Log.Error(TAG, "温度校准 脏数据 不是Dictionary数据, 处理失败");
                    return null;
                }

                Dictionary<string, string> dic = (Dictionary<string, string>)dirtyValue;
                // The length follows the map, not ByteSize, so fewer than 8 entries give a shorter
                // block. Keys must run T1..Tn without gaps.
                byte[] arr = new byte[dic.Count];
                for (int i = 0; i < arr.Length; ++i)
                {
                    string key = "T" + (i + 1);
                    // A missing Tn key throws KeyNotFoundException.
                    string value = dic[key];
                    Log.Debug(TAG, i + " -- " + value);
                    // Keeps only the low byte of the parsed value, so -3 is sent as 0xFD.
                    byte v = (byte)((int.Parse(value) & 0xFF));
                    // Values wider than 8 bits keep only the low byte: 300 becomes 0x2C.
                    arr[i] = v;
                }
                Log.Debug(TAG, "温度转换成can需要发送的数据2");

                return arr;

            }, true)
            .AddItem("环境温度偏移量校准", ConvertDataType.Int, 1, "calibrate", "airT")
            .AddItem("MOS温度偏移量校准", ConvertDataType.Int, 1, "calibrate", "mosT");
            // 8+1+1 = 10 bytes. Sensor offsets come first, then ambient and MOS.
            handler.AddConverter(tempCalibrationConverter);
            // Two 2-byte signed coefficients under P_SYS_CFG, 4 bytes.
            ApplicationConverter tempCali2Converter = ApplicationConverter.Build("温度校准", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.CalibrationAdcoeffi);
            tempCali2Converter.AddItem("16串电压系数adCcoeffi0", ConvertDataType.Int, 2, "P_SYS_CFG", "adCcoeffi0")
                .AddItem("17串电压系数adCcoeffi1", ConvertDataType.Int, 2, "P_SYS_CFG", "adCcoeffi1");
            handler.AddConverter(tempCali2Converter);
            ApplicationConverter collectionResistanceConverter = ApplicationConverter.Build("采样电阻状态", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.collectionResistance);
            // One 4-byte item under its own protocol name P_SYS_CFG_0x54.
            collectionResistanceConverter.AddItem("各串是否为电阻采样", ConvertDataType.Int, 4, "P_SYS_CFG_0x54", "resistanceState");
            handler.AddConverter(collectionResistanceConverter);
            ApplicationConverter limitCurrentConverter = ApplicationConverter.Build("限流值", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.AddressLimitCurrent);
            // One 4-byte signed item, passiveLimit.
            limitCurrentConverter.AddItem("限流值", ConvertDataType.Int, 4, "P_SYS_CFG", "passiveLimit");
            handler.AddConverter(limitCurrentConverter);
            ApplicationConverter inverterConv485 = ApplicationConverter.Build("逆变器协议选择", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.InverterConverter485);
            // The field names are literally "485" and "can", under P_SYS_CFG.
            inverterConv485.AddItem("485逆变器协议选择", ConvertDataType.Int, 2, "P_SYS_CFG", "485")
                .AddItem("CAN逆变器协议选择", ConvertDataType.Int, 2, "P_SYS_CFG", "can");
            handler.AddConverter(inverterConv485);
            ApplicationConverter SOCSetConverter = ApplicationConverter.Build("SOC设置", ApplicationConverter.ResultType.Dictionary, (int) BytesAddressEnum.SOCSET);
            // Four 2-byte unsigned SOC thresholds, 8 bytes.
            SOCSetConverter.AddItem("禁止放电SOC", ConvertDataType.UInt, 2, "P_SOC", "P_SOC_CUT_OFF")
                .AddItem("放电恢复SOC", ConvertDataType.UInt, 2 , "P_SOC", "P_SOC_DIS_REC")
                .AddItem("强充SOC", ConvertDataType.UInt, 2, "P_SOC", "P_SOC_C_B")
                .AddItem("充电恢复SOC", ConvertDataType.UInt, 2, "P_SOC", "P_SOC_C_REC");
            handler.AddConverter(SOCSetConverter);
            ApplicationConverter UpdateTimeConverter = ApplicationConverter.Build("升级时间", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.OTA_TIME);
            // One 4-byte Time item, otaTime.
            UpdateTimeConverter.AddItem("OTA时间", ConvertDataType.Time, 4, "P_SYS_INFO", "otaTime");
            handler.AddConverter(UpdateTimeConverter);
            ApplicationConverter setRespConverter = ApplicationConverter.Build("设置响应", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.SetResp);
            // One 2-byte unsigned code under SET_RESP-CODE.
            setRespConverter.AddItem("错误码", ConvertDataType.UInt, 2, "SET_RESP", "CODE");
            handler.AddConverter(setRespConverter);
            // The returned registry uses the R5 temperature layout until ApplyHardwareProfile
            // chooses another.
            return handler;
        }

        /// <summary>
        /// Idempotent, so a repeated address is kept once.
        /// </summary>
        public void AddWriteWithoutReadAddress(int address) {
            // A linear search on a small list, so adding the same address twice leaves one entry.
            if(_WriteWithoutRead.Contains(address))
            {
                return;
            }
            // Addresses are stored as int, and ConstructReadBytesForWrite checks converter
            // addresses against them.
            _WriteWithoutRead.Add(address);
        }
        /// <summary>
        /// Indexes a converter by address and by every protocol/field pair of its items.
        /// JsonFieldNames must be at least as long as JsonProtocolNames, because they are read at
        /// the same index.
        /// </summary>
        public void AddConverter(ApplicationConverter converter)
        {
            // Throws ArgumentException if another converter already owns this address.
            _CanConvertMap.Add(converter.ByteAddress, converter);
            // The first pass fills the write index, which lists all converters per key.
            foreach (ApplicationConvertItem item in converter.ConvertItemList)
            {
                for (int i = 0; i < item.JsonProtocolNames.Length; ++i)
                {
                    // Composite key, for example "cellInfo-SOC". The converter is appended even
                    // when the key already exists, so shared fields map to several converters.
                    string key = item.JsonProtocolNames[i] + "-" + item.JsonFieldNames[i];
                    // A key seen before is logged as an error but still gets this converter
                    // appended below. That is how historyRecord-storeType comes to list two
                    // blocks.
                    if (!_JsonConverterMap.ContainsKey(key))
                    {
                        _JsonConverterMap.Add(key, new List<ApplicationConverter>());
                    }
                    else
                    {
                        Log.Error(TAG, "添加查找ApplicationConverter , 该key已经添加过: " + key);
                    }
                    // The same converter is added once per pair, so an item registering a key
                    // twice adds it twice.
                    _JsonConverterMap[key].Add(converter);
                }
            }

            // The second pass fills the read index, where only one item per field is kept.
            foreach (ApplicationConvertItem item in converter.ConvertItemList)
            {
                for (int i = 0; i < item.JsonProtocolNames.Length; ++i)
                {
                    Dictionary<string, ApplicationConvertItem> map;
                    // Protocols are created on first use, so the outer map grows to one entry per
                    // distinct protocol name.
                    if (!_JsonProtocolConverMap.ContainsKey(item.JsonProtocolNames[i]))
                    {
                        map = new Dictionary<string, ApplicationConvertItem>();
                        _JsonProtocolConverMap.Add(item.JsonProtocolNames[i], map);
                    }
                    else
                    {
                        map = _JsonProtocolConverMap[item.JsonProtocolNames[i]];
                    }

                    // The first item claiming a protocol/field pair keeps it. Later ones are only
                    // logged, so reads resolve to the earliest registered block.
                    if (!map.ContainsKey(item.JsonFieldNames[i]))
                    {
                        // For historyRecord-storeType the history record block registers first, so
                        // a read of that field goes to that block and not to history data.
                        map.Add(item.JsonFieldNames[i], item);
                    }
                    else
                    {
                        Log.Error(TAG, "已经添加过此数据, protocol: " + item.JsonProtocolNames[i] + " ,fieldName: " + item.JsonFieldNames[i]);
                    }

                }
            }
        }

        /// <summary>
        /// Swaps the converter at the same address. Every index entry of the old converter is
        /// cleared before the new one is added. Otherwise AddConverter would throw on the address
        /// and the field indexes would keep pointing at stale items.
        /// </summary>
        public void ReplaceConverter(ApplicationConverter newConverter)
        {
            // A null replacement is ignored and the registry is left unchanged.
            if (newConverter == null)
            {
                return;
            }

            // The new converter must use the address of the one it replaces. Otherwise this only
            // adds a block.
            int address = newConverter.ByteAddress;
            if (_CanConvertMap.ContainsKey(address))
            {
                // The old converter is kept so its items can be matched by reference below.
                ApplicationConverter old = _CanConvertMap[address];
                _CanConvertMap.Remove(address);
                // Keys are collected first and removed after the loop, because a Dictionary cannot
                // be changed while it is being enumerated.
                List<string> removeKeys = new List<string>();
                // Removes only the old converter from each key's list. Converters sharing the key
                // stay listed.
                foreach (KeyValuePair<string, List<ApplicationConverter>> pair in _JsonConverterMap)
                {
                    // Lists are changed in place, which is allowed during enumeration because the
                    // dictionary itself is not modified.
                    if (pair.Value.Contains(old))
                    {
                        pair.Value.Remove(old);
                        if (pair.Value.Count == 0)
                        {
                            removeKeys.Add(pair.Key);
                        }
                    }
                }
                foreach (string key in removeKeys)
                {
                    _JsonConverterMap.Remove(key);
                }
                // Walks the old converter's own items, so only pairs it registered are considered
                // for removal.
                foreach (ApplicationConvertItem item in old.ConvertItemList)
                {
                    for (int i = 0; i < item.JsonProtocolNames.Length; ++i)
                    {
                        string protocolName = item.JsonProtocolNames[i];
                        string fieldName = item.JsonFieldNames[i];
                        if (_JsonProtocolConverMap.ContainsKey(protocolName))
                        {
                            Dictionary<string, ApplicationConvertItem> map = _JsonProtocolConverMap[protocolName];
                            // Removes the entry only if it still points at an item of the old
                            // converter. Entries owned by other converters under first-wins stay
                            // in place.
                            if (map.ContainsKey(fieldName) && map[fieldName] == item)
                            {
                                map.Remove(fieldName);
                            }
                            // Drops protocols left with no fields, so later reads do not find an
                            // empty field map.
                            if (map.Count == 0)
                            {
                                // Removing from _JsonProtocolConverMap here is allowed, because
                                // the loop enumerates the old item list, not this map.
                                _JsonProtocolConverMap.Remove(protocolName);
                            }
                        }
                    }
                }
            }
            // If no converter had the address, this is a plain add. Under first-wins, the new
            // items only claim read fields that no other converter already holds.
            AddConverter(newConverter);
        }

        /// <summary>
        /// Only the two listed profiles change the temperature layout. Any other profile leaves the
        /// current one in place.
        /// </summary>
        public void ApplyHardwareProfile(HardwareProfile profile)
        {
            // The profile is logged before the switch, including profiles that change nothing.
            Log.Debug(TAG, "ApplyHardwareProfile: " + profile.ToString());
            switch (profile)
            {
                // Switches to the R3 layout with its 16-byte cell area.
                case HardwareProfile.Solderio45100_15S_V10_42:
                    ReplaceConverter(BuildTemperatureConverterR3());
                    break;
                // Applying R5 again builds a fresh R5 converter and replaces the current one,
                // which works whichever layout was in place.
                case HardwareProfile.R5:
                    ReplaceConverter(BuildTemperatureConverterR5());
                    break;
            }
        }

        /// <summary>
        /// R3 layout: a count byte, a 16-byte cell temperature area, then MOS and ambient
        /// temperatures.
        /// </summary>
        private static ApplicationConverter BuildTemperatureConverterR3()
        {
            // 1+16+2+2 = 21 bytes, the same total as R5, with the fields arranged differently.
            ApplicationConverter tempConverter = ApplicationConverter.Build("温度", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Temperature);
            // This must stay the first item, because the cell decoder reads its result at index 0.
            tempConverter.AddItem("电芯温度数量", ConvertDataType.Int, 1, "cellInfo", "_t_num")
                .AddItem("电芯温度", ConvertDataType.Dictionary, 16, "cellInfo", "_T*", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // items[0] is the already-decoded _t_num count. Each temperature takes 2
                    // bytes, so the 16-byte area holds at most 8. A count above that reads past
                    // the block.
                    int num = int.Parse(items[0].JsonFieldValue[0]);
                    Log.Debug(TAG, "电芯温度数量: " + num);
                    Dictionary<string, string> dic = new Dictionary<string, string>();

                    // The loop runs to the decoded count, not the area size. A count of 0 gives an
                    // empty map.
                    for (int i = 0; i < num; ++i)
                    {
                        // Signed tenths of a degree. A raw 253 is 25.3, and a raw -50 is -5.
                        double value = BitConverter.ToInt16(data, 2 * i) * 0.1;  // 单位摄氏度
                        // Keys start at T1. double.ToString uses the current culture's decimal
                        // separator.
                        dic.Add("T" + (i + 1), value.ToString());
                    }
                    return dic;

                })
                .AddItem("mos温度", ConvertDataType.Dictionary, 2, "cellInfo", "mosT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // Signed tenths of a degree, the same as the cell temperatures.
                    double value = BitConverter.ToInt16(data, 0) * 0.1;  // 单位摄氏度
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                })
                .AddItem("环境温度", ConvertDataType.Dictionary, 2, "cellInfo", "airT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // Ambient temperature uses the same tenths scale as MOS.
                    double value = BitConverter.ToInt16(data, 0) * 0.1;  // 单位摄氏度
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                });
            return tempConverter;
        }

        /// <summary>
        /// R5 layout: count, an 8-byte cell area holding up to 4 readings, MOS, charge/discharge
        /// MOS, ambient and heater film temperatures, then 4 reserved bytes.
        /// </summary>
        private static ApplicationConverter BuildTemperatureConverterR5()
        {
            // 1+8+2+2+2+2+4 = 21 bytes.
            ApplicationConverter tempConverter = ApplicationConverter.Build("温度", ApplicationConverter.ResultType.Dictionary, (int)BytesAddressEnum.Temperature);
            tempConverter.AddItem("电芯温度数量", ConvertDataType.Int, 1, "cellInfo", "_t_num")
                .AddItem("电芯温度", ConvertDataType.Dictionary, 8, "cellInfo", "_T*", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // items[0] is the _t_num result, so the count item must stay first. The 8-byte
                    // area holds at most 4 readings.
                    int num = int.Parse(items[0].JsonFieldValue[0]);
                    Log.Debug(TAG, "电芯温度数量: " + num);
                    Dictionary<string, string> dic = new Dictionary<string, string>();

                    for (int i = 0; i < num; ++i)
                    {
                        // Reads at 2*i, so reading T4 uses bytes 6 and 7, the last pair in the
                        // area.
                        double value = BitConverter.ToInt16(data, 2 * i) * 0.1;  // 单位摄氏度
                        dic.Add("T" + (i + 1), value.ToString());
                    }
                    return dic;

                })
                .AddItem("MOS温度", ConvertDataType.Dictionary, 2, "cellInfo", "mosT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    double value = BitConverter.ToInt16(data, 0) * 0.1;  // 单位摄氏度
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                })
                .AddItem("充放MOS温度", ConvertDataType.Dictionary, 2, "cellInfo", "pmosT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // Adds pmosT, a field that the R3 layout lacks.
                    double value = BitConverter.ToInt16(data, 0) * 0.1;  // 单位摄氏度
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                })
                .AddItem("环境温度", ConvertDataType.Dictionary, 2, "cellInfo", "airT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    double value = BitConverter.ToInt16(data, 0) * 0.1;  // 单位摄氏度
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                })
                .AddItem("加热膜温度", ConvertDataType.Dictionary, 2, "cellInfo", "heatT", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data)
                {
                    // heatT is also R5-only. Switching to R3 removes cellInfo-heatT from the
                    // indexes.
                    double value = BitConverter.ToInt16(data, 0) * 0.1;
                    return new Dictionary<string, string> { { me.JsonFieldNames[0], value.ToString() } };
                })
                .AddItem("预留", ConvertDataType.Dictionary, 4, "cellInfo", "_reserve", delegate (ApplicationConvertItem me, ConvertItemResult[] items, byte[] data) {
                    // The reserved 4 bytes keep the block at 21 bytes but add no fields.
                    return new Dictionary<string, string>();
                });
            return tempConverter;
        }

        /// <summary>
        /// Returns null for an unknown address. Dictionary blocks are decoded, and ByteArray blocks
        /// come back as the raw bytes.
        /// </summary>
        public object ParseCanByte(int address, byte[] data)
        {
            // An unknown address gives null, not an exception.
            if (!_CanConvertMap.ContainsKey(address)) {
                return null;
            }

            ApplicationConverter converter = _CanConvertMap[address];
            // Chooses by the result type the converter was built with.
            if(ApplicationConverter.ResultType.Dictionary == converter.Type)
            {
                return ParseCanByte2JsonString(address, data);
            }else if(ApplicationConverter.ResultType.ByteArray == converter.Type)
            {
                // Returns the caller's array itself, with no copy and no decoding.
                return data;
            }
            // Reached only for a result type other than Dictionary or ByteArray.
            return null;

        }

        /// <summary>
        /// Decodes one block through its converter's ParseByte2Json, returning null for an unknown
        /// address.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ParseCanByte2JsonString(int address, byte[] data)
        {
            if (!_CanConvertMap.ContainsKey(address))
            {
                return null;
            }

            // Each call decodes only the single block at this address.
            return _CanConvertMap[address].ParseByte2Json(data);
        }

        /// <summary>
        /// Marks each named field as dirty on every converter that holds it and returns those
        /// converters without duplicates. It removes "protocol" from the caller's map. An empty
        /// field list returns null, and unknown keys are skipped with a log entry.
        /// </summary>
        private List<ApplicationConverter> ConstructWriteByteData2(Dictionary<string, string> jsonDic) {

            // The caller has already checked that "protocol" exists. Without it, this indexer
            // throws KeyNotFoundException.
            string protocolName = jsonDic["protocol"];
            // Removing the key keeps "protocol" from being looked up as a field below.
            jsonDic.Remove("protocol");
            if (jsonDic.Count == 0)
            {
                Log.Error(TAG, "写数据中来源的json字段除了protocol外, 没有其他任何字段");
                return null;
            }
            
            List<ApplicationConverter> converters = new List<ApplicationConverter>();
            foreach (KeyValuePair<string, string> item in jsonDic)
            {
                // Protocol P_SYS_CFG with field designCap gives the key "P_SYS_CFG-designCap".
                string key = protocolName + "-" + item.Key;
                if (!_JsonConverterMap.ContainsKey(key))
                {
                    Log.Error(TAG, "构造写二进制数据时候出错, 没有该key: " + key);
                    continue;
                }
                // A shared key dirties the field on each listed block. historyRecord-storeType
                // marks both history blocks.
                foreach (ApplicationConverter converter in _JsonConverterMap[key])
                {
                    if (!converters.Contains(converter))
                    {
                        Log.Debug(TAG, "添加写的ApplicationConverter对象, key: " + key);
                        // The converter joins the list before its item is checked, so it stays
                        // listed even if the lookup below fails.
                        converters.Add(converter);
                    }
                    ApplicationConvertItem convertItem = converter.GetItemByJson(protocolName, item.Key);
                    if (convertItem == null)
                    {
                        Log.Error(TAG, "构造写二进制数据出错,找到该ConvertItem, protocol: " + protocolName + " ,fieldName: " + item.Key);
                        // Skips only this converter. Other converters for the same key are still
                        // processed.
                        continue;
                    }
                    // Stores the new value on the item, and the converter later builds the whole
                    // block from it.
                    convertItem.DirtyWrite(item.Key, item.Value);
                }
            }
            
            // If no key matched, the list is empty rather than null.
            return converters;
        }

        /// <summary>
        /// Byte-building variant of the write path: the converter blocks are concatenated in the
        /// order first touched. Converters that yield null add nothing.
        /// </summary>
        private byte[] ConstructWriteByteData(Dictionary<string, string> jsonDic) {

            // Same precondition as the list-building variant: "protocol" must be present.
            string protocolName = jsonDic["protocol"];
            jsonDic.Remove("protocol");
            if(jsonDic.Count == 0)
            {
                Log.Error(TAG, "写数据中来源的json字段除了protocol外, 没有其他任何字段");
                return null;
            }

            /** 多个key可能对应同一个converter */

            List<ApplicationConverter> converters = new List<ApplicationConverter>();
            // Collects and dirties converters exactly like ConstructWriteByteData2.
            foreach (KeyValuePair<string, string> item in jsonDic) {
                string key = protocolName + "-" + item.Key;
                if(!_JsonConverterMap.ContainsKey(key) )
                {
                    Log.Error(TAG, "构造写二进制数据时候出错, 没有该key: " + key);
                    continue;
                }
                foreach (ApplicationConverter converter in _JsonConverterMap[key])
                {
                    if (!converters.Contains(converter))
                    {
                        Log.Debug(TAG, "添加写的ApplicationConverter对象, key: " + key);
                        converters.Add(converter);
                    }
                    ApplicationConvertItem convertItem = converter.GetItemByJson(protocolName, item.Key);
                    if(convertItem == null)
                    {
                        Log.Error(TAG, "构造写二进制数据出错,找到该ConvertItem, protocol: " + protocolName + " ,fieldName: " + item.Key);
                        continue;
                    }
                    convertItem.DirtyWrite(item.Key, item.Value);
                }
            }

            // Blocks are joined in the order their converters were first touched by the field map.
            List<byte> builder = new List<byte>();
            foreach (ApplicationConverter converter in converters)
            {
                // A null block, for example from an encoder that rejected its value, is skipped,
                // so the remaining blocks shift forward.
                byte[] bytes = converter.ConstructCanWriteByte();
                if (bytes != null)
                {
                    builder.AddRange(bytes);
                }
            }
            
            // Returns an empty array, not null, when no block produced bytes.
            return builder.ToArray();
        }

        /// <summary>
        /// An empty field list requests every block of the protocol. Each address is listed once.
        /// An unknown protocol throws KeyNotFoundException.
        /// </summary>
        private List<ApplicationConverter> ConstructReadByteData2(Dictionary<string, string> requestDic)
        {
            // Converters are returned in the order their addresses are first met.
            List<ApplicationConverter> converterList = new List<ApplicationConverter>();
            string protocolName = requestDic["protocol"];
            requestDic.Remove("protocol");
            // This lookup is where an unknown protocol throws.
            Dictionary<string, ApplicationConvertItem> map = _JsonProtocolConverMap[protocolName];
            List<int> addressList = new List<int>();
            // An empty P_T request yields the charge, discharge, ambient and MOS temperature
            // blocks plus balance and heat, each listed once.
            if (requestDic.Count == 0)
            {
                foreach (KeyValuePair<string, ApplicationConvertItem> item in map)
                {
                    if (!addressList.Contains(item.Value.ByteAddress))
                    {
                        addressList.Add(item.Value.ByteAddress);
                        converterList.Add(_CanConvertMap[item.Value.ByteAddress]);
                    }
                }
            }
            else
            {
                // Only fields present in the read index are honoured. Others are logged and
                // skipped.
                foreach (KeyValuePair<string, string> item in requestDic)
                {
                    if (!map.ContainsKey(item.Key))
                    {
                        Log.Warn(TAG, "构造读数据错误, 没有该key: " + item.Key);
                        continue;
                    }

                    // Resolves through first-wins, so a field held by two blocks is read from the
                    // earlier-registered one only.
                    ApplicationConvertItem convertItem = map[item.Key];
                    if (!addressList.Contains(convertItem.ByteAddress))
                    {
                        addressList.Add(convertItem.ByteAddress);
                        converterList.Add(_CanConvertMap[convertItem.ByteAddress]);
                    }
                }
            }
            // May be empty if no requested field was known.
            return converterList;
        }

        /// <summary>
        /// Concatenates the dirty-built block of each converter in list order, skipping nulls.
        /// </summary>
        public static byte[] ConstructWriteBytes(List<ApplicationConverter> list)
        {
            List<byte> builder = new List<byte>();
            foreach (ApplicationConverter converter in list)
            {
                // Builds the block from the values stored earlier by DirtyWrite.
                byte[] array = converter.ConstructCanWriteByte();
                if(array != null)
                {
                    builder.AddRange(array);
                }
            }
            
            // An empty list, or one where every block is null, gives an empty array.
            return builder.ToArray();
        }

        /// <summary>
        /// Reads the blocks to be written, except addresses marked write-without-read. Returns null
        /// when every block is excluded, which the caller turns into a write-only command.
        /// </summary>
        private byte[] ConstructReadBytesForWrite(List<ApplicationConverter> list)
        {
            Log.Debug(TAG, "构造写数据前的读取命令..............");
            List<byte> builder = new List<byte>();
            // Keeps list order and drops exempt addresses. A write touching only the function
            // block reads nothing.
            for (int i = 0; i < list.Count; ++i)
            {
                if (_WriteWithoutRead.Contains(list[i].ByteAddress))
                {
                    Log.Debug(TAG, "写的数据中包含不需要读取的地址, 不做处理: " + list[i].ByteAddress);
                    continue;
                }
                // Converter addresses are single bytes, so they go straight into the command.
                builder.Add(list[i].ByteAddress);
            }
            // Null, not an empty array, tells ParseJsonString2CanByte2 to choose a write-only
            // command.
            if(builder.Count == 0)
            {
                return null;
            }
            return builder.ToArray();
        }

        /// <summary>
        /// One address byte per converter, in list order.
        /// </summary>
        public static byte[] ConstructReadBytes(List<ApplicationConverter> list)
        {
            // One byte per converter. An empty list gives an empty array.
            byte[] bytes = new byte[list.Count];
            for (int i = 0; i < list.Count; ++i)
            {
                // Duplicates are not removed here, because ConstructReadByteData2 already lists
                // each address once.
                bytes[i] = list[i].ByteAddress;
            }
            return bytes;
        }

        /// <summary>
        /// The byte-level counterpart of ConstructReadByteData2, with the same precondition and the
        /// same throw on an unknown protocol.
        /// </summary>
        private byte[] ConstructReadByteData(Dictionary<string, string> requestDic)
        {
            List<byte> builder = new List<byte>();
            string protocolName = requestDic["protocol"];
            requestDic.Remove("protocol");
            Dictionary<string, ApplicationConvertItem> map = _JsonProtocolConverMap[protocolName];
            // With only "protocol" left, every block holding a field of that protocol is
            // requested.
            if (requestDic.Count == 0) {
                foreach (KeyValuePair<string, ApplicationConvertItem> item in map) {
                    // Without field filters, every block carrying a field of this protocol is
                    // requested. Distinct below removes repeated addresses.
                    builder.Add((byte)item.Value.ByteAddress);
                }
            } else {
                foreach (KeyValuePair<string, string> item in requestDic) {
                    if (!map.ContainsKey(item.Key))
                    {
                        Log.Warn(TAG, "构造读数据错误, 没有该key: " + item.Key);
                        continue;
                    }

                    ApplicationConvertItem convertItem = map[item.Key];
                    // The item's address is cast to a byte, the one-byte form used in the command.
                    builder.Add((byte)convertItem.ByteAddress);
                }
            }

            // Distinct keeps the first occurrence of each address and preserves order. An
            // unknown-field-only request gives an empty array.
            return builder.Distinct().ToArray();
        }

        /// <summary>
        /// Builds a request object. RW "1" means write, and anything else or no RW means read. RW
        /// is removed in both branches, so it is never treated as a field. A null map or one
        /// without "protocol" yields an empty request.
        /// </summary>
        public CanRequest ParseJsonString2CanByte2(Dictionary<string, string> dic) {
            // The request starts empty, and the checks below may return it unchanged.
            CanRequest canRequest = new CanRequest();
            if (dic == null) {
                return canRequest;
            }
            if (!dic.ContainsKey("protocol")) {
                return canRequest;

            }

            // Only the exact string "1" selects a write. "true" or "01" is handled as a read.
            if(dic.ContainsKey("RW") && "1".Equals(dic["RW"]))
            {
                dic.Remove("RW");
                // Dirties items and collects the converters to write. The read list below depends
                // on the same converters.
                List<ApplicationConverter> converters = ConstructWriteByteData2(dic);
                // Reads before writing for every non-exempt block among them.
                canRequest.ReadBytes = ConstructReadBytesForWrite(converters);

                // Null and empty both mean nothing has to be read first.
                if (canRequest.ReadBytes == null || canRequest.ReadBytes.Length == 0)
                {
                    canRequest.CommandType = CommandType.ApplicationWriteOnly;
                } else
                {
                    canRequest.CommandType = CommandType.ApplicationWriteRead;
                }
                // The converters are kept on the request so their blocks can be built from the
                // dirty values, for example through ConstructWriteBytes.
                canRequest.WriteConverterList = converters;
                
            } else
            {
                // Removing a key that is absent does nothing, so reads without RW take the same
                // path.
                dic.Remove("RW");
                canRequest.CommandType = CommandType.ApplicationReadOnly;
                // Throws for an unknown protocol, as ConstructReadByteData2 does.
                List<ApplicationConverter> converters = ConstructReadByteData2(dic);
                // The address list is the whole payload of a read-only request.
                canRequest.ReadBytes = ConstructReadBytes(converters);
            }
            return canRequest;
        }
        /// <summary>
        /// Byte-level variant. Writes use kind 0x65 and reads 0x64, framed with the global
        /// energy-storage device address. It returns null for a null map or one without "protocol".
        /// </summary>
        public byte[] ParseJsonString2CanByte(Dictionary<string, string> dic) {
            // A null map returns null, where ParseJsonString2CanByte2 returns an empty request.
            if(dic == null)
            {
                return null;
            }
            if (!dic.ContainsKey("protocol"))
            {
                return null;
            }

            // The function code and payload are chosen together below, and both go into the frame.
            byte kind;
            byte[] data;
            if (dic.ContainsKey("RW") && "1".Equals(dic["RW"]))
            {
                kind = ApplicationProtocol.FUNC_CODE_WRITE;
                dic.Remove("RW");
                // Builds the concatenated write blocks. This is null when only protocol was given,
                // and that null is passed on to the frame builder.
                data = ConstructWriteByteData(dic);
            }
            else
            {
                kind = ApplicationProtocol.FUNC_CODE_READ;
                dic.Remove("RW");
                // The read payload is the distinct list of address bytes.
                data = ConstructReadByteData(dic);
            }
            // Frames the payload for the device address held in Global, using the function code
            // chosen above.
            return ApplicationProtocol.Build(Global.EnergyStorageDeviceAddress, kind, data);
        }
    }
}
