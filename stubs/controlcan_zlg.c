/* Stand-in for the CAN adapter library controlcan_zlg.dll (and, through controlcan_cx.c, controlcan_cx.dll)
 * -- a test aid, not project code.
 *
 * Exports the VCI_* calls that CommunicateHandler/Can/CanType (ZlgCan, CxTechCan) makes, with the
 * ControlCAN.h layouts. Adapters: type VCI_USBCAN1 (3), index 0 and 1. Opening one connects to the unix
 * socket $BMS_CAN_SOCKET (default /tmp/bms_can.sock), served by `python3 stubs/bms_device.py --port ...
 * --can SOCKET` (stubs/device_can.py); with no server there is no adapter, and an open adapter cannot be
 * opened twice. Frames go both ways as 16-byte records: [ID u32 little-endian][DataLen][3 zero bytes][Data 8].
 * Returns 1 for success, 0 for failure, as the vendor library does. */
#include <poll.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

typedef struct { unsigned int ID, TimeStamp; unsigned char TimeFlag, SendType, RemoteFlag, ExternFlag, DataLen, Data[8], Reserved[3]; } VCI_CAN_OBJ;
typedef struct { unsigned int AccCode, AccMask, Reserved; unsigned char Filter, Timing0, Timing1, Mode; } VCI_INIT_CONFIG;

#define USBCAN1 3
#define NDEV 2
#define REC 16

static struct { int fd; unsigned char buf[REC * 64]; int len; } dev[NDEV] = { { -1 }, { -1 } };
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

static int valid(unsigned int type, unsigned int ind) { return type == USBCAN1 && ind < NDEV && dev[ind].fd >= 0; }

/* reads what the socket holds (waiting up to wait ms for the first record); returns whole records buffered */
static int fill(unsigned int ind, int wait)
{
    if (dev[ind].len < REC && wait > 0) {
        struct pollfd p = { dev[ind].fd, POLLIN, 0 };
        poll(&p, 1, wait);
    }
    while ((int)sizeof dev[ind].buf - dev[ind].len >= REC) {
        ssize_t n = recv(dev[ind].fd, dev[ind].buf + dev[ind].len, sizeof dev[ind].buf - dev[ind].len, MSG_DONTWAIT);
        if (n <= 0) break;
        dev[ind].len += n;
    }
    return dev[ind].len / REC;
}

unsigned int VCI_OpenDevice(unsigned int type, unsigned int ind, unsigned int reserved)
{
    const char *path = getenv("BMS_CAN_SOCKET");
    struct sockaddr_un a = { AF_UNIX };
    unsigned int ok = 0;
    (void)reserved;
    strncpy(a.sun_path, path && *path ? path : "/tmp/bms_can.sock", sizeof a.sun_path - 1);
    pthread_mutex_lock(&mu);
    if (type == USBCAN1 && ind < NDEV && dev[ind].fd < 0) {
        int fd = socket(AF_UNIX, SOCK_STREAM, 0);
        if (fd >= 0 && connect(fd, (struct sockaddr *)&a, sizeof a) == 0) {
            dev[ind].fd = fd;
            dev[ind].len = 0;
            ok = 1;
        } else if (fd >= 0) {
            close(fd);
        }
    }
    pthread_mutex_unlock(&mu);
    return ok;
}

unsigned int VCI_CloseDevice(unsigned int type, unsigned int ind)
{
    unsigned int ok = 0;
    pthread_mutex_lock(&mu);
    if (valid(type, ind)) {
        close(dev[ind].fd);
        dev[ind].fd = -1;
        ok = 1;
    }
    pthread_mutex_unlock(&mu);
    return ok;
}

unsigned int VCI_InitCAN(unsigned int type, unsigned int ind, unsigned int can, VCI_INIT_CONFIG *config)
{
    (void)can; (void)config;
    return valid(type, ind);
}

unsigned int VCI_StartCAN(unsigned int type, unsigned int ind, unsigned int can)
{
    (void)can;
    return valid(type, ind);
}

unsigned int VCI_ClearBuffer(unsigned int type, unsigned int ind, unsigned int can)
{
    unsigned int ok = 0;
    (void)can;
    pthread_mutex_lock(&mu);
    if (valid(type, ind)) {
        while (fill(ind, 0) > 0 && dev[ind].len == (int)sizeof dev[ind].buf)
            dev[ind].len = 0;
        dev[ind].len = 0;
        ok = 1;
    }
    pthread_mutex_unlock(&mu);
    return ok;
}

unsigned int VCI_GetReceiveNum(unsigned int type, unsigned int ind, unsigned int can)
{
    unsigned int n = 0;
    (void)can;
    pthread_mutex_lock(&mu);
    if (valid(type, ind))
        n = fill(ind, 0);
    pthread_mutex_unlock(&mu);
    return n;
}

unsigned int VCI_Receive(unsigned int type, unsigned int ind, unsigned int can, VCI_CAN_OBJ *out, unsigned int len, int wait)
{
    unsigned int n = 0;
    (void)can;
    pthread_mutex_lock(&mu);
    if (valid(type, ind)) {
        int have = fill(ind, wait);
        for (; n < len && (int)n < have; n++) {
            const unsigned char *r = dev[ind].buf + n * REC;
            memset(&out[n], 0, sizeof out[n]);
            out[n].ID = r[0] | r[1] << 8 | r[2] << 16 | (unsigned int)r[3] << 24;
            out[n].DataLen = r[4] > 8 ? 8 : r[4];
            memcpy(out[n].Data, r + 8, 8);
        }
        dev[ind].len -= n * REC;
        memmove(dev[ind].buf, dev[ind].buf + n * REC, dev[ind].len);
    }
    pthread_mutex_unlock(&mu);
    return n;
}

unsigned int VCI_Transmit(unsigned int type, unsigned int ind, unsigned int can, VCI_CAN_OBJ *frames, unsigned int len)
{
    unsigned int n = 0;
    int fd;
    (void)can;
    pthread_mutex_lock(&mu);
    fd = valid(type, ind) ? dev[ind].fd : -1;
    pthread_mutex_unlock(&mu);
    for (; fd >= 0 && n < len; n++) {
        unsigned char r[REC] = { 0 };
        unsigned int id = frames[n].ID;
        r[0] = id; r[1] = id >> 8; r[2] = id >> 16; r[3] = id >> 24;
        r[4] = frames[n].DataLen > 8 ? 8 : frames[n].DataLen;
        memcpy(r + 8, frames[n].Data, r[4]);
        if (send(fd, r, REC, MSG_NOSIGNAL) != REC)
            break;
    }
    return n;
}
