#!/usr/bin/env python3
# Stand-in for the real BMS board -- a test aid, not project code.
#
# Serves pseudo-terminals linked under the names given with --port (e.g. /dev/ttyUSB0) and answers
# what BMS_PC_Display sends on them:
#   - JSON commands (SerialPortJsonCommunicate, ProductType 0): one object with a "protocol" key per
#     command, "RW" "1" = write; answered with one flat JSON object per line ending "\r\n".
#   - binary application frames (SerialPortBytesCommunicate, ProductType 1; ApplicationProtocol.cs):
#     read  [addr][0x64][n][n block addresses][crc lo][crc hi]
#     write [addr][0x65]{[block][len lo][len hi][data]}*[crc lo][crc hi]   (CRC16/Modbus)
#     answered from a plain register memory per pack address: [addr][func]{blocks}[crc].
# Initial data: bms_device.json beside this file (--data to use another one).
# Extensions: every stubs/device_*.py is imported at start; its register(api) gets this module and
# may fill JSON_HANDLERS, BLOCK_HANDLERS, FRAME_HANDLERS, ROLES and SERVICES (see below).
"""usage: bms_device.py [--data FILE] --port /dev/ttyUSB0 [--role NAME] [--port ... [--role NAME]] [--can SOCKET]"""
import argparse, copy, glob, importlib.util, json, os, select, signal, struct, sys, time, tty

HERE = os.path.dirname(os.path.abspath(__file__))
READ, WRITE = 0x64, 0x65  # ApplicationProtocol.FUNC_CODE_READ / FUNC_CODE_WRITE

# Block addresses = BytesAddressEnum (CommunicateHandler/Can/Application/ApplicationConverter.cs).
ADDR = {n: i + 1 for i, n in enumerate((
    "ProtocolVersion BaterySN RTC_TIME Voltage_Current Status BUS Temperature Version BMSID BMSProducter "
    "BMSStatisticalTimes GPSInfo HistoryRecord HistoryData CellVoltage DeviceAddress TotalVoltage "
    "ChargeCurrent DisChargeCurrent ShortCircuitCurrent ChargeTemperature DisChargeTemperature "
    "EnvTemperature MOSTemperature Balance Heat SoCAlarm DeltaVoltage BatteryCap RestTime Function Server "
    "OtherSet ChargeDisChargeCurrent HearBeat CalibrationVoltage CalibrationCurrent CalibrationTemperature "
    "CalibrationAdcoeffi AddressLimitCurrent InverterConverter485 SOCSET OTA_TIME SetResp").split())}
ADDR["collectionResistance"] = 0x54

# ---- extension points (filled by stubs/device_*.py through register(api)) ----
# "protocol" or (role, "protocol") -> f(port, cmd) -> dict | [dict] | bytes (b"" = no reply) | None (= store)
JSON_HANDLERS = {}
# block address -> f(port, pack address, READ|WRITE, data or None) -> bytes for the reply block | None (omit)
BLOCK_HANDLERS = {}
# f(port, buf) -> None (not its frame) | (bytes used, reply bytes or None); used 0 = wait for more bytes.
# Tried in order, before the built-in JSON and application frames.
FRAME_HANDLERS = []
# role -> f(port, data) -> reply bytes | None; gets every byte a port started with --role NAME receives.
# A role without an entry here is served as a BMS (JSON_HANDLERS may still key on (role, protocol)).
ROLES = {}
# f(args, ports) -> None; started once the ports are up (device_can.py serves --can there)
SERVICES = []


def crc16(data):
    """Modbus CRC16 (poly 0xA001, init 0xFFFF), low byte first (VerifyUtil.GetCRC16(..., false))."""
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return bytes((crc & 0xFF, crc >> 8))


def app_frame(addr, func, blocks):
    """[addr][func]{[block][len lo][len hi][data]}*[crc]; blocks = [(block address, bytes)]."""
    body = bytes((addr, func)) + b"".join(bytes((b,)) + struct.pack("<H", len(d)) + d for b, d in blocks)
    return body + crc16(body)


def parse_blocks(payload):
    """Blocks of a write payload, as ApplicationProtocol.ParseOriginalByteData splits them."""
    out, i = [], 0
    while i + 3 <= len(payload):
        n = payload[i + 1] | payload[i + 2] << 8
        out.append((payload[i], bytes(payload[i + 3:i + 3 + n])))
        i += 3 + n
    return out


FMT = {"u8": "<B", "s8": "<b", "u16": "<H", "s16": "<h", "u32": "<I", "s32": "<i", "f32": "<f"}


def encode(items):
    """Data-file block [[type, value or [values]], ...] -> bytes, little-endian.
    Types: u8 s8 u16 s16 u32 s32 f32, hex32 ("0000001F"), strN (text zero-padded to N bytes)."""
    out = bytearray()
    for typ, val in items:
        for v in val if isinstance(val, list) else [val]:
            if typ in FMT:
                out += struct.pack(FMT[typ], v)
            elif typ == "hex32":
                out += struct.pack("<I", int(v, 16))
            elif typ.startswith("str"):
                out += v.encode()[:int(typ[3:])].ljust(int(typ[3:]), b"\0")
            else:
                raise ValueError("unknown item type " + typ)
    return bytes(out)


def is_write(cmd):
    return str(cmd.get("RW")) == "1"  # CanApplicationHandler: "1".Equals(dic["RW"]); else read


def json_line(d):
    return (json.dumps({k: str(v) for k, v in d.items()}, separators=(",", ":")) + "\r\n").encode()


def show(b):
    b = bytes(b)
    if all(32 <= c < 127 or c in b"\r\n\t" for c in b):
        return b.decode().strip()
    return b.hex(" ")


def log(port, msg):
    print(time.strftime("%H:%M:%S"), port.link, msg, flush=True)


class Port:
    """One pty. For extensions: link, role, data (the whole data file, e.g. a role's own section),
    store (JSON fields per protocol), packs (address -> {block: bytes}), rtc, json_store(cmd), send(bytes)."""
    def __init__(self, link, role, data):
        self.link, self.role, self.data = link, role, data
        self.store = copy.deepcopy(data.get("json", {}))  # protocol -> {field: value}
        common = data.get("blocks", {})
        self.packs = {}  # pack address -> {block address: bytes}
        for a, own in data.get("packs", {}).items():
            mem = {ADDR.get(k) or int(k, 0): encode(v) for k, v in list(common.items()) + list(own.items())}
            mem.setdefault(ADDR["DeviceAddress"], bytes((int(a),)))
            self.packs[int(a)] = mem
        self.rtc = {}  # board clocks: key -> offset in seconds to the host clock
        self.buf, self.last = bytearray(), 0.0
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)
        self.tty = os.ttyname(self.slave)
        if os.path.islink(link):
            os.unlink(link)
        os.symlink(self.tty, link)  # refuses to replace a real file or device

    def close(self):
        if os.path.islink(self.link) and os.readlink(self.link) == self.tty:
            os.unlink(self.link)
        os.close(self.master)
        os.close(self.slave)

    def send(self, reply):
        if reply:
            log(self, "-> " + show(reply))
            os.write(self.master, reply)

    def feed(self, data):
        log(self, "<- " + show(data))
        if self.role in ROLES:
            return self.send(ROLES[self.role](self, data))
        self.buf += data
        self.last = time.time()
        while self.buf:
            try:
                used, reply = self.take()
            except Exception as e:  # a faulty handler must not stop the device
                log(self, "error %r, dropped %s" % (e, show(self.buf)))
                used, reply = len(self.buf), None
            if not used:
                break
            del self.buf[:used]
            self.send(reply)

    def take(self):
        b = self.buf
        for h in FRAME_HANDLERS:
            r = h(self, b)
            if r is not None:
                return r
        if len(b) >= 2 and b[1] in (READ, WRITE):
            return self.take_frame()
        if b[0] == 0x7B:  # '{'
            return self.take_json()
        if b[0] in b" \r\n\t\0":
            return 1, None
        log(self, "unknown byte %02X dropped" % b[0])
        return 1, None

    # ---- JSON commands ----
    def take_json(self):
        depth, instr, esc = 0, False, False
        for i, c in enumerate(self.buf):  # braces balance -> one command (it may hold newlines)
            if instr:
                esc, instr = (False, True) if esc else (c == 0x5C, c != 0x22)
            elif c == 0x22:
                instr = True
            elif c in (0x7B, 0x7D):
                depth += 1 if c == 0x7B else -1
                if depth == 0:
                    break
        else:
            return 0, None
        try:
            cmd = json.loads(self.buf[:i + 1].decode("utf-8", "replace"))
            p = cmd["protocol"]
        except (ValueError, KeyError, TypeError):
            cmd, p = {}, None
        h = JSON_HANDLERS.get((self.role, p)) or JSON_HANDLERS.get(p)
        r = h(self, cmd) if h else None
        if r is None:
            r = self.json_store(cmd)
        if isinstance(r, dict):
            r = [r]
        if isinstance(r, list):
            r = b"".join(json_line(d) for d in r)
        return i + 1, r

    def json_store(self, cmd):
        """Reads answer the protocol's stored fields; writes store the fields and echo them."""
        p = cmd.get("protocol")
        if p not in self.store:  # error reply, Chrysanthemum2 fails the command with "SET_RESP_1"
            return {"protocol": "SET_RESP", "CODE": "1"}
        if is_write(cmd):
            fields = {k: str(v) for k, v in cmd.items() if k not in ("protocol", "RW")}
            self.store[p].update(fields)
            return dict(protocol=p, **fields)
        return dict(protocol=p, **self.store[p])

    # ---- binary application frames ----
    def take_frame(self):
        b = self.buf
        if b[1] == READ:
            if len(b) < 3 or len(b) < b[2] + 5:
                return 0, None
            end = b[2] + 5
        else:  # a write has no length: walk the blocks until the CRC fits
            end, p = 0, 2
            while not end:
                if p > 2 and len(b) >= p + 2 and crc16(b[:p]) == b[p:p + 2]:
                    end = p + 2
                elif len(b) < p + 3:
                    return 0, None
                else:
                    p += 3 + (b[p + 1] | b[p + 2] << 8)
        frame = bytes(b[:end])
        if crc16(frame[:-2]) != frame[-2:]:
            log(self, "bad CRC, ignored")
            return end, None
        return end, self.answer(frame)

    def answer(self, frame):
        addr, func = frame[0], frame[1]
        mem = self.packs.get(addr)
        if mem is None:  # no pack at this bus address: stay silent like an absent device
            return None
        blocks = []
        if func == READ:
            for blk in frame[3:-2]:
                h = BLOCK_HANDLERS.get(blk)
                d = h(self, addr, READ, None) if h else mem.get(blk)
                if d is not None:  # unknown blocks are left out
                    blocks.append((blk, bytes(d)))
            if not blocks:  # nothing known: SetResp block, decoded by the host as SET_RESP CODE 1
                blocks = [(ADDR["SetResp"], struct.pack("<H", 1))]
        else:
            for blk, d in parse_blocks(frame[2:-2]):
                h = BLOCK_HANDLERS.get(blk)
                if h:
                    d = h(self, addr, WRITE, d)
                else:
                    mem[blk] = d
                if d is not None:
                    blocks.append((blk, d))  # echo of the written block
                if blk == ADDR["DeviceAddress"] and d and d[0] not in self.packs:
                    self.packs[d[0]] = self.packs.pop(addr)  # the pack answers at its new address
        return app_frame(addr, func, blocks)


# ---- built-in handlers: the board clock runs (host clock + an offset that a time write sets) ----
def rtc_block(port, addr, func, data):
    if func == WRITE and data and len(data) >= 4:
        port.rtc[addr] = struct.unpack("<I", data[:4])[0] - int(time.time())
    return struct.pack("<I", int(time.time()) + port.rtc.get(addr, 0) & 0xFFFFFFFF)


def sys_cfg_json(port, cmd):
    if is_write(cmd) and "time" in cmd:
        port.rtc["json"] = int(float(cmd["time"])) - int(time.time())
    reply = port.json_store(cmd)
    if not is_write(cmd) and reply["protocol"] == "P_SYS_CFG":
        reply["time"] = str(int(time.time()) + port.rtc.get("json", 0))
    return reply


BLOCK_HANDLERS[ADDR["RTC_TIME"]] = rtc_block
JSON_HANDLERS["P_SYS_CFG"] = sys_cfg_json


def load_extensions():
    api = sys.modules[__name__]
    for path in sorted(glob.glob(os.path.join(HERE, "device_*.py"))):
        spec = importlib.util.spec_from_file_location(os.path.basename(path)[:-3], path)
        mod = importlib.util.module_from_spec(spec)
        spec.loader.exec_module(mod)
        mod.register(api)
        print("extension", os.path.basename(path), flush=True)


class PortArg(argparse.Action):
    def __call__(self, parser, ns, value, option=None):
        if option == "--port":
            ns.ports.append([value, "bms"])
        elif not ns.ports:
            parser.error("--role must follow a --port")
        else:
            ns.ports[-1][1] = value


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the BMS board on pseudo-terminals (not project code).")
    ap.add_argument("--data", default=os.path.join(HERE, "bms_device.json"), metavar="FILE", help="initial data (JSON)")
    ap.add_argument("--port", action=PortArg, dest="ports", default=[], metavar="PATH", help="link name for one pty, e.g. /dev/ttyUSB0")
    ap.add_argument("--role", action=PortArg, dest="ports", metavar="NAME", help="role of the preceding --port (default bms)")
    ap.add_argument("--can", metavar="SOCKET", help="also answer the CAN adapter stand-ins on this unix socket, from the first --port's memory (device_can.py)")
    args = ap.parse_args()
    if not args.ports:
        ap.error("give at least one --port")
    with open(args.data, encoding="utf-8") as f:
        data = json.load(f)
    load_extensions()

    def stop(signum, frame):
        raise SystemExit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    ports = []
    try:
        for link, role in args.ports:  # a role without a ROLES entry uses the built-in parsing
            ports.append(Port(link, role, data))
            print("port", link, "->", ports[-1].tty, "role", role, flush=True)
        for start in SERVICES:
            start(args, ports)
        print("ready", flush=True)
        by_fd = {p.master: p for p in ports}
        while True:
            for fd in select.select(list(by_fd), [], [], 0.2)[0]:
                try:
                    chunk = os.read(fd, 4096)
                except OSError:
                    continue
                by_fd[fd].feed(chunk)
            for p in ports:  # an incomplete command left for a second is dropped (resync)
                if p.buf and time.time() - p.last > 1.0:
                    log(p, "incomplete, dropped: " + show(p.buf))
                    p.buf.clear()
    finally:
        for p in ports:
            p.close()


if __name__ == "__main__":
    main()
