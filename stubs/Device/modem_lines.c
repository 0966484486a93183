/* Stand-in for a serial adapter's modem lines on a pseudo-terminal.
 * A pty has no DTR/RTS/CTS lines, so TIOCMGET and its siblings fail with ENOTTY and Mono's
 * SerialPort.Open gives up; so does a baud rate that only a serial driver's custom divisor gives
 * (TIOCGSERIAL/TIOCSSERIAL). Preloaded into the program (LD_PRELOAD), this answers those ioctls
 * on a pty with a kept state and passes every other call on unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

static int lines = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
static struct serial_struct serial = { .baud_base = 24000000 };

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *)) dlsym(RTLD_NEXT, "ioctl");
	int result = real_ioctl(fd, request, arg);
	if (result == -1 && errno == ENOTTY && arg != 0) {
		switch (request) {
		case TIOCMGET: *(int *) arg = lines; return 0;
		case TIOCMSET: lines = *(int *) arg; return 0;
		case TIOCMBIS: lines |= *(int *) arg; return 0;
		case TIOCMBIC: lines &= ~*(int *) arg; return 0;
		case TIOCGSERIAL: memcpy(arg, &serial, sizeof serial); return 0;
		case TIOCSSERIAL: memcpy(&serial, arg, sizeof serial); return 0;
		}
	}
	return result;
}
