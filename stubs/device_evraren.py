# Extension of the BMS device stand-in (stubs/bms_device.py) -- a test aid, not project code.
#
# The RS-485 firmware update that EvraRen (固件烧录) sends as raw frames on the serial port:
#   [AB] ([host][dev] on storage products) [len lo][len hi][proto][data][crc lo][crc hi]
#   len = proto + data + CRC; CRC-16/X-25 over len..data, low byte first.
#   host: DA request  [FF][packs lo][packs hi]          device: DA (or AA = "switch baud") [01]
#         DB chunk    [idx lo][idx hi][n lo][n hi][n bytes], idx from 0, n <= 512, n = 0 ends
#                                                       device: DB [idx lo][idx hi][01 = taken, 00 = refused]
#                                                       device after the end: D8 [result][00][00]
#   result FF = success, 01 = refused for low battery (cellInfo SOC below 20 %), 02 = image check failed.
# The device checks every CRC, the chunk order and length, the pack count, the baud rate (after an AA
# reply, or always on storage products, chunks must come at 19200 / the custom rate of 56000, which
# reads as B38400 on the pty; others are ignored), and the image tail 10 03 AA AA [CRC32 BE] 55 55 55 55.
# Options in the data file (--data), section "evraren": "request_reply": "AA" (ask for the baud switch),
# "image_file": path where the received image is written.
import struct, termios, zlib

SPEEDS = {getattr(termios, "B%d" % n): n for n in (9600, 19200, 38400, 57600, 115200)}
UPDATE_BAUD = {False: 19200, True: 38400}  # exchange 19200; storage 56000 = B38400 + custom divisor


def x25(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0x8408 if crc & 1 else crc >> 1
    crc ^= 0xFFFF
    return bytes((crc & 0xFF, crc >> 8))


def frame(port, storage, proto, data):
    body = struct.pack("<H", 1 + len(data) + 2) + bytes((proto,)) + data
    addr = bytes((port.evr["dev"], port.evr["host"])) if storage else b""
    return b"\xab" + addr + body + x25(body)


def baud(port):
    return SPEEDS.get(termios.tcgetattr(port.slave)[5], 0)


def take(port, buf):
    """FRAME_HANDLERS entry: one update frame at the start of buf, in either layout."""
    if buf[0] != 0xAB:
        return None
    waiting, bad = False, None
    for storage, off in ((False, 1), (True, 3)):
        if len(buf) < off + 3:
            waiting = True
            continue
        n = buf[off] | buf[off + 1] << 8
        if buf[off + 2] not in (0xDA, 0xDB) or not 3 <= n <= 3 + 4 + 512 + 2:
            continue
        if len(buf) < off + 2 + n:
            waiting = True
            continue
        f = bytes(buf[:off + 2 + n])
        if x25(f[off:-2]) != f[-2:]:
            bad = bad or len(f)
            continue
        return len(f), handle(port, storage, f[1:3], f[off + 2], f[off + 3:-2])
    if waiting:
        return 0, None
    if bad:
        api.log(port, "update frame: bad CRC, ignored")
        return bad, None
    return None


def handle(port, storage, addrs, proto, data):
    ev = port.evr = getattr(port, "evr", None) or {}
    opts = port.data.get("evraren", {})
    if storage:
        if addrs[1] not in port.packs:  # addressed to another device on the bus
            return None
        ev["host"], ev["dev"] = addrs
    if proto == 0xDA:
        if len(data) != 3 or data[0] != 0xFF:
            return None
        ev.update(packs=data[1] | data[2] << 8, next=0, image=bytearray(), storage=storage)
        soc = float(port.store.get("cellInfo", {}).get("SOC", 100))
        if soc < 20:
            api.log(port, "update refused: battery low (SOC %s)" % soc)
            return frame(port, storage, 0xD8, b"\x01\x00\x00")
        ask = opts.get("request_reply") == "AA"
        ev["baud"] = UPDATE_BAUD[storage] if storage or ask else None
        api.log(port, "update request: %d packs, baud now %d, update baud %s" % (ev["packs"], baud(port), ev["baud"]))
        return frame(port, storage, 0xAA if ask else 0xDA, b"\x01")
    if "next" not in ev or len(data) < 4:
        return None
    if ev["baud"] and baud(port) != ev["baud"]:
        api.log(port, "chunk at %d baud, device listens at %d: not understood" % (baud(port), ev["baud"]))
        return None
    idx, n = data[0] | data[1] << 8, data[2] | data[3] << 8
    if n != len(data) - 4 or n > 512 or idx not in (ev["next"], ev["next"] - 1):
        api.log(port, "chunk %d (%d bytes) refused, expected %d" % (idx, n, ev["next"]))
        return frame(port, storage, 0xDB, data[:2] + b"\x00")
    if idx == ev["next"] - 1:  # the host repeats a chunk whose answer it missed
        return frame(port, storage, 0xDB, data[:2] + b"\x01")
    if n:
        ev["image"] += data[4:]
        ev["next"] += 1
        return frame(port, storage, 0xDB, data[:2] + b"\x01")
    img = bytes(ev.pop("image"))
    del ev["next"]
    tail_ok = (len(img) >= 12 and img[-12:-8] == b"\x10\x03\xaa\xaa" and img[-4:] == b"\x55" * 4
               and struct.unpack(">I", img[-8:-4])[0] == zlib.crc32(img[:-12]) & 0xFFFFFFFF)
    ok = tail_ok and idx == ev["packs"]
    api.log(port, "image %d bytes in %d packs (declared %d), tail and CRC32 %s -> %s"
            % (len(img), idx, ev["packs"], "ok" if tail_ok else "wrong", "success" if ok else "failed"))
    if opts.get("image_file"):
        with open(opts["image_file"], "wb") as f:
            f.write(img)
    return frame(port, storage, 0xD8, b"\xff\x00\x00" if ok else b"\x02\x00\x00")


def register(a):
    global api
    api = a
    a.FRAME_HANDLERS.append(take)
