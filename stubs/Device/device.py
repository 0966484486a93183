#!/usr/bin/env python3
"""Stand-in for the analyzer / signal generator on a serial link (not the device, no firmware).

It opens the far end of the pty pair made by start.sh, reads the frames the program writes
(DeviceController.SendRaw: prefix, one length character = payload length + 2, payload), logs each
one, and after each command sends a sweep configuration header line and then a sweep frame every
half second, its levels computed from a file of signals ("frequency_MHz level_dBm" per line).
Hidden texts of the layout are what ResourceStrings.GetString gives without the string table (the
key's digits), so frames that hinge on the real text's length do not parse in the program.

usage: device.py PTY SIGNALS_FILE [START_MHZ STOP_MHZ [POINTS]]
"""
import os, sys, termios, time, tty, select

PREFIX = b'23415167'        # GetString(23415167): frame prefix of SendRaw
EOL = b'23332663'           # GetString(23332663): line / frame end
HEADER = b'#23425717'       # '#' + GetString(23425717): sweep configuration line
SEP = b'23381728'           # GetString(23381728): field separator of that line
FLOOR = -110.0              # dBm where no signal is


def load(path):
    out = []
    for line in open(path):
        f = line.split('#')[0].split()
        if len(f) >= 2:
            out.append((float(f[0]), float(f[1])))
    return out


def levels(signals, start, step, points):
    lv = [FLOOR] * points
    for freq, level in signals:
        i = int(round((freq - start) / step))
        if 0 <= i < points:
            lv[i] = max(lv[i], level)
    return lv


def main():
    fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY)
    tty.setraw(fd)
    signals = load(sys.argv[2])
    freqs = [f for f, _ in signals] or [100.0]
    start = float(sys.argv[3]) if len(sys.argv) > 4 else min(freqs) - 5
    stop = float(sys.argv[4]) if len(sys.argv) > 4 else max(freqs) + 5
    points = int(sys.argv[5]) if len(sys.argv) > 5 else 112
    step = (stop - start) / (points - 1)
    # start kHz, step Hz, top dBm, bottom dBm, last point index: the fields ParsedSentence reads
    header = HEADER + SEP.join(b'%d' % v for v in (round(start * 1000), round(step * 1e6), 0, -120, points - 1)) + EOL
    frame = b'$S' + bytes([points]) + bytes(min(255, max(0, round(-2 * l))) for l in levels(signals, start, step, points)) + EOL
    print('device stand-in on %s: %d signals, %.3f-%.3f MHz, %d points' % (sys.argv[1], len(signals), start, stop, points), flush=True)
    buf, streaming, last = b'', False, 0.0
    while True:
        if select.select([fd], [], [], 0.1)[0]:
            try:
                buf += os.read(fd, 4096)
            except OSError:   # the program closed its end
                buf = b''
                streaming = False
                time.sleep(0.2)
                continue
            while True:
                i = buf.find(PREFIX)
                if i < 0 or len(buf) < i + len(PREFIX) + 1:
                    break
                if i > 0:
                    print('stray %s' % buf[:i].hex(), flush=True)
                n = buf[i + len(PREFIX)] - 2
                end = i + len(PREFIX) + 1 + n
                if len(buf) < end:
                    break
                print('frame %s payload %r' % (buf[i:end].hex(), buf[i + len(PREFIX) + 1:end].decode('latin-1')), flush=True)
                buf = buf[end:]
                os.write(fd, header)
                streaming = True
        if streaming and time.time() - last >= 0.5:
            os.write(fd, frame)
            last = time.time()


if __name__ == '__main__':
    main()
