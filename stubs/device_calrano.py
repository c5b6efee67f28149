# Extension of the BMS device stand-in (stubs/bms_device.py) -- a test aid, not project code.
#
# The history-record count request that CalraNo (并机监控) sends on tab entry (JSON, ProductType 0):
#   {"protocol":"historyRecord","RW":"1","format":0,"storeType":1,"record":65533}
# is answered with the record count and the record layout name, NUL-padded as the board sends it:
#   {"protocol":"historyRecord","record":"65533","num":"<n>","cfgFile":"config\0..."}
# Section "historyRecord" of the data file (--data) may give "num" and "cfgFile".
# Registered only if no other extension (FenvoNo's history records) answers historyRecord already.


def register(api):
    def history_record(port, cmd):
        if str(cmd.get("record")) != "65533":
            return None  # other history requests: the store (error reply if it has none)
        cfg = port.data.get("historyRecord", {})
        return {"protocol": "historyRecord", "record": "65533", "num": str(cfg.get("num", 0)),
                "cfgFile": cfg.get("cfgFile", "config").ljust(15, "\0")}
    api.JSON_HANDLERS.setdefault("historyRecord", history_record)
