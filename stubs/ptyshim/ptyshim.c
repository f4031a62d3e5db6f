/* LD_PRELOAD stand-in for a serial port's modem-control lines. Mono's SerialPort asks the port
 * for its modem lines (ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC); a pty (socat) has none and
 * answers ENOTTY ("Inappropriate ioctl for device"). For those four requests only, when the real
 * ioctl fails with ENOTTY or EINVAL, this answers as a port with DSR, CTS and CD up and takes the
 * set requests as done. Every other call goes straight to libc. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;
    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, req, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL)
        && (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD | TIOCM_DTR | TIOCM_RTS;
        errno = 0;
        return 0;
    }
    return r;
}
