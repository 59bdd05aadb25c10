#!/bin/sh
# Starts the amplifier stand-in (stubs/AmpStandIn, which stands in for the amplifier) on a serial
# device that the program's port search lists: socat makes a pseudo-terminal, links it to the
# device name and joins it to the stand-in's stdin and stdout. The stand-in logs every frame on
# stderr and keeps its state (current preset, every value written) in the state file, which it
# reads again at its next start. Stop it with Ctrl+C; the device link goes with it.
# Usage: stubs/start-amp.sh [device, default /dev/ttyUSB0] [state file, default /tmp/amp-state.txt]
set -e
here=$(cd "$(dirname "$0")" && pwd)
device=${1:-/dev/ttyUSB0}
state=${2:-${TMPDIR:-/tmp}/amp-state.txt}
exe=$here/AmpStandIn/bin/Debug/AmpStandIn.exe
[ -f "$exe" ] || dotnet build "$here/AmpStandIn/AmpStandIn.csproj" >&2
exec socat pty,raw,echo=0,link="$device" EXEC:"mono $exe $state"
