#!/usr/bin/env bash
# Stand-in for the analyzer / generator: a socat pty pair, one end linked where Mono's
# SerialPort.GetPortNames() lists it, the other end driven by device.py (see there).
# usage: start.sh [PORT_LINK (default /dev/ttyUSB9)] [SIGNALS_FILE (default signals.txt here)] [START_MHZ STOP_MHZ [POINTS]]
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
link="${1:-/dev/ttyUSB9}"
signals="${2:-$here/signals.txt}"
far="/tmp/obvania-device-$$"
socat pty,raw,echo=0,ignoreeof,link="$link" pty,raw,echo=0,ignoreeof,link="$far" &
pids=$!
trap 'kill $pids 2>/dev/null' EXIT
trap 'exit 0' TERM INT
for _ in $(seq 50); do [ -e "$link" ] && [ -e "$far" ] && break; sleep 0.1; done
python3 "$here/device.py" "$far" "$signals" "${@:3}" &
pids="$pids $!"
wait
