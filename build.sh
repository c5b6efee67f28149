#!/usr/bin/env bash
# build.sh        builds the solution into out/
# build.sh test   builds, then runs the tests from out/ (under Mono, in a virtual display)
# build.sh start  builds if needed, then starts the program from out/
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# the native stand-ins in out/ are found from plugins/ too
export LD_LIBRARY_PATH="$PWD/out${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
case "${1:-build}" in
  build) dotnet build BMS_PC_Display.slnx ;;
  test)  dotnet build BMS_PC_Display.slnx && cd out && xvfb-run -a env LD_PRELOAD="$PWD/libptyshim.so" mono xunit.console.exe BMS.Tests.dll -parallel none ;;
  start)
    [ -f out/BMS_PC_Display.exe ] || dotnet build BMS_PC_Display.slnx
    cd out
    if [ -n "${DISPLAY:-}" ]; then exec mono BMS_PC_Display.exe; else exec xvfb-run -a mono BMS_PC_Display.exe; fi ;;
  *) echo "usage: build.sh [build|test|start]" >&2; exit 2 ;;
esac
