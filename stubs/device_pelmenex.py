# Calibration (PelmeNex) side of the BMS device stand-in -- a test aid, not project code.
# Loaded by bms_device.py. Adds:
#   - protocol "calibrate" on every board: a read answers the board's correction values (C1..Cn, cur,
#     offsetCur, T1..T6, airT, mosT), a write sets the fields given, "clrCali":1 sets all to 0.
#   - role "standard": the factory rig's reference board; its cellInfo reads the true cell voltages
#     3300+i mV (i = 0..n-1), 10000 mA, T1..T6 25, airT 25, mosT 30.
#   - role "test": the board being calibrated (factory and normal mode): reads every cell 12 mV low,
#     the current 2 % low (9800 mA for 10 A), the temperatures 3 degrees low; cellInfo adds its
#     corrections (cur in per mille, offsetCur in mA). On a 16/17-cell board the cells 16/17 are read
#     through the AD path: true*0.98*adCcoeffiK/1000 (P_SYS_CFG adCcoeffi0/1, 1000 at start).
#     SIGUSR1 to the stand-in = the test board is powered on: it prints the boot banner.
#   - role "meter": the current instrument; a line with '?' is answered "10.0000\n" (amps).
# n = env PELMENEX_CELLS (default 16).
import os, signal

BANNER = b"BMS BOOT v1.0\r\n"
CELLS = int(os.environ.get("PELMENEX_CELLS", "16"))
TEMPS = ["T%d" % (i + 1) for i in range(6)] + ["airT", "mosT"]
TEST_PORTS = []


def corrections(port):
    if not hasattr(port, "cal"):
        port.cal = dict({"C%d" % (i + 1): 0 for i in range(CELLS)}, cur=0, offsetCur=0, **{t: 0 for t in TEMPS})
    return port.cal


def calibrate(port, cmd):
    cal = corrections(port)
    if str(cmd.get("RW")) == "1":
        if str(cmd.get("clrCali")) == "1":
            cal.update({k: 0 for k in cal})
        cal.update({k: int(v) for k, v in cmd.items() if k in cal})
    return dict(protocol="calibrate", **cal)


def cell_info(port, cmd):
    test = port.role == "test"
    cal = corrections(port) if test else {}
    ad = port.store["P_SYS_CFG"]
    d = {"protocol": "cellInfo"}
    for i in range(CELLS):
        true_mv = 3300 + i
        if test and CELLS in (16, 17) and i >= 15:
            d["C%d" % (i + 1)] = int(true_mv * 0.98 * int(ad["adCcoeffi%d" % (i - 15)]) / 1000)
        else:
            d["C%d" % (i + 1)] = true_mv - (12 if test else 0) + cal.get("C%d" % (i + 1), 0)
    d["cur"] = int(9800 * (1 + cal["cur"] / 1000.0)) + cal["offsetCur"] if test else 10000
    for t in TEMPS:
        d[t] = (30 if t == "mosT" else 25) - (3 - cal[t] if test else 0)
    return d


def meter(port, data):
    port.buf += data
    out = b""
    while b"\n" in port.buf:
        line, _, rest = bytes(port.buf).partition(b"\n")
        port.buf[:] = rest
        if b"?" in line:
            out += b"10.0000\n"
    return out


def register(api):
    api.JSON_HANDLERS["calibrate"] = calibrate
    for role in ("standard", "test"):
        api.JSON_HANDLERS[(role, "cellInfo")] = cell_info
    api.ROLES["meter"] = meter

    def power_on(signum, frame):  # the test board is switched on: it prints its boot banner
        for p in TEST_PORTS:
            p.send(BANNER)

    def start(args, ports):
        TEST_PORTS.extend(p for p in ports if p.role == "test")
        signal.signal(signal.SIGUSR1, power_on)
    api.SERVICES.append(start)
