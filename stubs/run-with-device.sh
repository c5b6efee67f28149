#!/usr/bin/env bash
# Runs the program against the BMS device stand-in -- a test aid, not project code.
#
#   bash stubs/run-with-device.sh [stand-in options]     (default: --port /dev/ttyUSB0)
#   e.g. bash stubs/run-with-device.sh --port /dev/ttyUSB0 --port /dev/ttyUSB1
#
# Starts stubs/bms_device.py with the options given (its log goes to $DEVICE_LOG, default
# /tmp/bms_device.log), waits until it is ready, then starts BMS_PC_Display.exe from out/ under Mono
# with MONO_IOMAP=all and LD_PRELOAD=out/libptyshim.so (so that Mono can open the pseudo-terminals),
# under xvfb-run when there is no display. The stand-in is stopped when the program exits.
set -euo pipefail
cd "$(dirname "$0")/.."
[ -f out/BMS_PC_Display.exe ] && [ -f out/libptyshim.so ] || dotnet build BMS_PC_Display.slnx
[ $# -gt 0 ] || set -- --port /dev/ttyUSB0
log="${DEVICE_LOG:-/tmp/bms_device.log}"
python3 -u stubs/bms_device.py "$@" > "$log" 2>&1 &
device=$!
trap 'kill -TERM $device 2>/dev/null; wait $device 2>/dev/null || true' EXIT
for _ in $(seq 100); do
  grep -qx ready "$log" && break
  kill -0 $device 2>/dev/null || { cat "$log" >&2; exit 1; }
  sleep 0.1
done
echo "device stand-in ready ($*), log: $log"
cd out
export MONO_IOMAP=all LD_PRELOAD="$PWD/libptyshim.so" LD_LIBRARY_PATH="$PWD${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
if [ -n "${DISPLAY:-}" ]; then mono BMS_PC_Display.exe; else xvfb-run -a mono BMS_PC_Display.exe; fi
