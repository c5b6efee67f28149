/*
 * Part of the BMS device stand-in's test setup (stubs/bms_device.py) -- not project code.
 *
 * LD_PRELOAD shim that lets Mono's SerialPort open a pseudo-terminal: ioctls that a pty rejects
 * with ENOTTY succeed instead --
 *   TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC (DTR/RTS modem lines, set by SerialPort.Open);
 *   TIOCGSERIAL/TIOCSSERIAL (custom divisor that Mono uses for non-POSIX rates such as the
 *   56000 baud of the storage firmware update): a zeroed serial_struct with a baud_base.
 * Real serial ports are not affected (only calls that fail with ENOTTY are answered).
 *   gcc -shared -fPIC -o libptyshim.so ptyshim.c -ldl
 *   LD_PRELOAD=/path/libptyshim.so mono BMS_PC_Display.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <linux/serial.h>
int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list ap; void *arg;
    va_start(ap, request); arg = va_arg(ap, void *); va_end(ap);
    if (!real_ioctl) real_ioctl = dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg) *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    if (r == -1 && errno == ENOTTY && (request == TIOCGSERIAL || request == TIOCSSERIAL)) {
        if (request == TIOCGSERIAL && arg) {
            memset(arg, 0, sizeof(struct serial_struct));
            ((struct serial_struct *)arg)->baud_base = 115200 * 8;
        }
        return 0;
    }
    return r;
}
