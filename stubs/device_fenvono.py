# History records (FenvoNo, 历史记录) side of the BMS device stand-in -- a test aid, not project code.
# Loaded by bms_device.py. The board keeps running records (storeType 1) and warning records
# (storeType 0); record i (0 = oldest) is 16 bytes, laid out as FenvoNo/configuration/history/config.ini:
#   time u32 (Unix s) | vol u16 (0.01 V) | cur s16 (0.01 A) | soc u8 | maxCellVol u16 | minCellVol u16 |
#   temp s8 | state u8 (0 idle, 1 charge, 2 discharge) | reserve u8
# Counts: section "historyRecord" of the data file (--data): "num" (running, default 12), "warnNum"
# (warning, default 7), "cfgFile" (layout name, default "config", sent NUL-padded to 15 bytes).
# JSON (ProductType 0), protocol "historyRecord" (replaces the count-only answer of device_calrano.py):
#   "record":65533,"storeType":s        -> {"protocol":"historyRecord","record":"65533","storeType":s,"num":n,"cfgFile":...}
#   "record":65535                      -> both lists emptied, {"protocol":"historyRecord","record":"65535"}
#   "record":r,"perNum":k,"storeType":s -> raw bytes: records r+k-1 .. r (newest first), then "WF\r\n"
# Binary frames (ProductType 1, written without a read first):
#   block HistoryRecord [record u16][storeType u8][num u16][cfgFile 15]: 65533 -> the same block with
#     num and cfgFile filled in; 65535 -> both lists emptied, block echoed; any other record -> no block
#   block HistoryData [storeType u8][record u16][perNum u8] -> the records as above, without "WF"
import struct

RUN, WARN = 1, 0


def record(store_type, i):
    t = 1700000000 + i * 60 + (0 if store_type == RUN else 30)
    cur = 200 + i if store_type == RUN else -150
    return struct.pack("<IHhBHHbBB", t, 5000 + i, cur, 50 + i % 50, 3350 + i % 7, 3300 - i % 5, 25 - i % 3, i % 3, 0)


def counts(port):
    if not hasattr(port, "history"):
        cfg = port.data.get("historyRecord", {})
        port.history = {RUN: int(cfg.get("num", 12)), WARN: int(cfg.get("warnNum", 7))}
    return port.history


def records(port, store_type, start, per_num):
    n = counts(port).get(store_type, 0)
    return b"".join(record(store_type, i) for i in reversed(range(start, min(start + per_num, n))))


def cfg_file(port):
    return port.data.get("historyRecord", {}).get("cfgFile", "config")


def history_json(port, cmd):
    rec, st = int(cmd.get("record", -1)), int(cmd.get("storeType", RUN))
    if rec == 65535:
        port.history = {RUN: 0, WARN: 0}
        return {"protocol": "historyRecord", "record": "65535"}
    if rec == 65533:
        return {"protocol": "historyRecord", "record": "65533", "storeType": st, "num": counts(port).get(st, 0),
                "cfgFile": cfg_file(port).ljust(15, "\0")}
    return records(port, st, rec, int(cmd.get("perNum", 1))) + b"WF\r\n"


def history_record_block(port, addr, func, data):
    rec, st = struct.unpack("<HB", data[:3])
    if rec == 65535:
        port.history = {RUN: 0, WARN: 0}
        return data
    if rec == 65533:
        return struct.pack("<HBH", rec, st, counts(port).get(st, 0)) + cfg_file(port).encode()[:15].ljust(15, b"\0")
    return None


def history_data_block(port, addr, func, data):
    st, rec, per_num = struct.unpack("<BHB", data[:4])
    if rec in (65533, 65535):
        return None
    return records(port, st, rec, per_num)


def register(api):
    api.JSON_HANDLERS["historyRecord"] = history_json
    api.BLOCK_HANDLERS[api.ADDR["HistoryRecord"]] = history_record_block
    api.BLOCK_HANDLERS[api.ADDR["HistoryData"]] = history_data_block
