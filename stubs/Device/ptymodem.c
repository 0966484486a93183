/* Part of the device stand-in: a pty has no modem lines and no UART settings, so the ioctls that
 * Mono's SerialPort.Open makes for them (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, and
 * TIOCGSERIAL/TIOCSSERIAL for a rate outside the termios list, such as 500000) fail there with
 * ENOTTY and the port does not open. Preloaded into the program (LD_PRELOAD), this answers them
 * on a pty as a serial port with all lines low would; every other ioctl goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int result = real(fd, request, arg);
	if (result == -1 && errno == ENOTTY &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC ||
	     request == TIOCGSERIAL || request == TIOCSSERIAL)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		else if (request == TIOCGSERIAL)
			memset(arg, 0, sizeof(struct serial_struct));
		return 0;
	}
	return result;
}
