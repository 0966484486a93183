#!/usr/bin/env bash
# Builds ptymodem.c (see there) once and prints the library's path, for LD_PRELOAD of the program:
#   LD_PRELOAD=$(bash stubs/Device/ptymodem.sh) mono ObvaNiaClient.exe
set -euo pipefail
src="$(cd "$(dirname "$0")" && pwd)/ptymodem.c"
lib="/tmp/obvania-ptymodem.so"
[ "$lib" -nt "$src" ] || cc -shared -fPIC -O2 -o "$lib" "$src" -ldl
echo "$lib"
