/* Stand-in for the serial cable, used only with the logger stand-in: Mono's SerialPort.Open sets
 * the modem lines, which a pty refuses. Loaded with LD_PRELOAD, this answers those four ioctls
 * from its own copy of the lines where the real call fails, and passes every other call on.
 * Build: gcc -shared -fPIC -o stubs/ttyshim.so stubs/ttyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, void *);
    static int lines;
    va_list ap;
    va_start(ap, req);
    int *arg = va_arg(ap, int *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == 0) return r;
    switch (req) {
    case TIOCMGET: *arg = lines; return 0;
    case TIOCMSET: lines = *arg; return 0;
    case TIOCMBIS: lines |= *arg; return 0;
    case TIOCMBIC: lines &= ~*arg; return 0;
    }
    return r;
}
