# CAN side of the BMS device stand-in (stubs/bms_device.py --can SOCKET) -- a test aid, not project code.
#
# Serves the adapter stand-ins libcontrolcan_zlg.so / libcontrolcan_cx.so (stubs/controlcan_zlg.c) on a unix
# socket: every opened adapter is one connection, frames are 16-byte records [ID u32 LE][len][3 x 0][data 8].
# It speaks what CommunicateHandler/Can/Handler/CanProtocolHandler.cs sends:
#   - application frames over ids 0x3D0..0x3D5 (start [host, dev, len BE16, CRC BE32] -> 0x3D1, 8-byte slices
#     on 0x3D2 -> 0x3D3 each, finish 0x3D4 -> 0x3D5), answered from the register memory of the first --port
#     (the same memory the serial binary frames use) and sent back the same way (device 0x3D0/0x3D2/0x3D4,
#     host acks 0x3D1/0x3D3/0x3D5);
#   - the firmware-update frames of EvraRen (LocalUpdate.cs): OTA start 0x3F0, file info 0x3F2, data slices
#     0x3F4 ([index BE16][6 bytes], one per command or bursts of up to 20), file end 0x3F8, OTA end 0x3FA,
#     each acknowledged on id + 1 with status 0 (slices: [last index BE16][0]).
import os, select, socket, struct, threading, time

START, START_ACK, DATA, DATA_ACK, FINISH, FINISH_ACK = range(0x3D0, 0x3D6)
OTA_START, OTA_FILE_INFO, OTA_CHUNK, OTA_FILE_END, OTA_END = 0x3F0, 0x3F2, 0x3F4, 0x3F8, 0x3FA
HOST = 0xFA  # Global.LOCAL_ENERGY_STORAGE_DEVICE_ADDRESS
QUIET = 0.03  # a burst of update slices is over when nothing follows for this long

api = None


class Link:
    """One opened adapter: the device end of CanProtocolHandler's transport."""

    def __init__(self, sock, port):
        self.sock, self.port, self.link = sock, port, "can"
        self.inbuf, self.rx, self.want = b"", bytearray(), 0
        self.tx, self.pos, self.dev = b"", 0, 0
        self.image, self.size, self.slices, self.chunk_ack = bytearray(), 0, 0, None

    def send(self, fid, data):
        self.sock.sendall(struct.pack("<IB3x8s", fid, len(data), bytes(data)))

    def feed(self, chunk):
        self.inbuf += chunk
        while len(self.inbuf) >= 16:
            fid, n, data = struct.unpack("<IB3x8s", self.inbuf[:16])
            self.inbuf = self.inbuf[16:]
            self.frame(fid, data[:n])

    def frame(self, fid, d):
        if fid == START:  # host starts an application frame
            self.want, self.rx, self.dev = d[2] << 8 | d[3], bytearray(), d[1]
            self.send(START_ACK, (self.dev, HOST, 0))
        elif fid == DATA:
            self.rx += d[:self.want - len(self.rx)]
            self.send(DATA_ACK, (self.dev, HOST, 0))
        elif fid == FINISH:
            self.send(FINISH_ACK, (self.dev, HOST, 0))
            self.answer(bytes(self.rx))
        elif fid in (START_ACK, DATA_ACK):  # host took our start or a slice: next slice, or finish
            if self.pos < len(self.tx):
                self.send(DATA, self.tx[self.pos:self.pos + 8])
                self.pos += 8
            else:
                self.send(FINISH, (self.dev, HOST))
        elif fid == FINISH_ACK:
            api.log(self, "host got the reply, CRC %s" % ("error" if len(d) > 2 and d[2] else "ok"))
        elif fid in (OTA_START, OTA_FILE_INFO, OTA_FILE_END, OTA_END):
            self.update(fid, d)
            self.send(fid + 1, (0,))
        elif fid == OTA_CHUNK:
            index = d[0] << 8 | d[1]
            self.image[(index - 1) * 6:index * 6] = d[2:8]
            self.slices += 1
            self.chunk_ack = (time.time(), index)
            if self.slices >= 20 or len(self.image) >= self.size:
                self.flush()
        else:
            api.log(self, "frame %03X %s ignored" % (fid, d.hex(" ")))

    def answer(self, frame):
        """Application frame as the host built it -> reply from the pack memory, sent as the host expects."""
        api.log(self, "<- " + frame.hex(" "))
        if len(frame) < 4 or api.crc16(frame[:-2]) != frame[-2:]:
            return api.log(self, "bad CRC, ignored")
        reply = self.port.answer(frame)
        if not reply:
            return
        api.log(self, "-> " + reply.hex(" "))
        crc = int.from_bytes(api.crc16(reply), "little")
        self.dev, self.tx, self.pos = frame[0], reply, 0
        self.send(START, bytes((self.dev, HOST)) + struct.pack(">HI", len(reply), crc))

    def update(self, fid, d):
        if fid == OTA_START:
            self.image, self.size, self.slices = bytearray(), 0, 0
            api.log(self, "OTA start")
        elif fid == OTA_FILE_INFO and d[0] == 1:
            self.size = int.from_bytes(d[1:5], "big")
        elif fid == OTA_FILE_END:
            del self.image[self.size:]
            api.log(self, "OTA file end: %d bytes, CRC %s" % (len(self.image), api.crc16(self.image).hex()))
        elif fid == OTA_END:
            api.log(self, "OTA end")

    def flush(self):
        if self.chunk_ack:
            index, self.chunk_ack, self.slices = self.chunk_ack[1], None, 0
            self.send(OTA_CHUNK + 1, (index >> 8, index & 0xFF, 0))


def serve(path, port):
    if os.path.exists(path):
        os.unlink(path)
    server = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
    server.bind(path)
    server.listen(8)
    links = {}

    def loop():
        while True:
            for s in select.select([server] + list(links), [], [], QUIET / 3)[0]:
                if s is server:
                    c = server.accept()[0]
                    links[c] = Link(c, port)
                    continue
                chunk = s.recv(4096)
                if chunk:
                    try:
                        links[s].feed(chunk)
                    except Exception as e:  # a faulty frame must not stop the device
                        api.log(links[s], "error %r" % e)
                else:
                    links.pop(s).sock.close()
            for link in links.values():
                if link.chunk_ack and time.time() - link.chunk_ack[0] > QUIET:
                    link.flush()

    threading.Thread(target=loop, daemon=True).start()


def start(args, ports):
    if args.can:
        serve(args.can, ports[0])
        print("can", args.can, "->", ports[0].link, flush=True)


def register(a):
    global api
    api = a
    a.SERVICES.append(start)
