/* LD_PRELOAD stand-in for a serial port's modem-control lines and line settings, so that Mono's
 * SerialPort opens one end of a pty pair (socat) as it would a serial port.
 * - A pty has no modem lines: ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fail with ENOTTY
 *   ("Inappropriate ioctl for device"). For those four requests only, when the real call fails
 *   with ENOTTY or EINVAL, this answers as a port with DSR, CTS and CD up and takes sets as done.
 * - A pty keeps CS8 without parity whatever is set, so tcsetattr fails ("Invalid argument") on
 *   7E1 (IEC 62056-21). For pty slaves, tcsetattr sets CS8 and tcgetattr reports the character
 *   size, parity and stop bits that were asked for.
 * Every other call goes straight to libc. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>

#define LINE (CSIZE | PARENB | PARODD | CSTOPB)
static tcflag_t line[1024];
static char have[1024];

static int is_pty(int fd)
{
    struct stat st;
    return fd >= 0 && fd < 1024 && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    int r;
    if (!real)
        real = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    struct termios k;
    if (!is_pty(fd))
        return real(fd, act, t);
    k = *t;
    k.c_cflag = (k.c_cflag & ~LINE) | CS8;
    r = real(fd, act, &k);
    if (r == 0) {
        line[fd] = t->c_cflag & LINE;
        have[fd] = 1;
    }
    return r;
}

int tcgetattr(int fd, struct termios *t)
{
    static int (*real)(int, struct termios *);
    int r;
    if (!real)
        real = (int (*)(int, struct termios *))dlsym(RTLD_NEXT, "tcgetattr");
    r = real(fd, t);
    if (r == 0 && fd >= 0 && fd < 1024 && have[fd] && is_pty(fd))
        t->c_cflag = (t->c_cflag & ~LINE) | line[fd];
    return r;
}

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
