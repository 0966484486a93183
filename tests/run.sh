#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/ObvaNiaClient.Tests -v q -nologo
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The device stand-in is a pty: ptymodem answers the modem-line ioctls Mono makes when it opens it.
export LD_PRELOAD="$(bash stubs/Device/ptymodem.sh || true)"
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/ObvaNiaClient.Tests/bin/Debug/net48/ObvaNiaClient.Tests.dll "$@"
