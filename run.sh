#!/usr/bin/env bash
# One script for the project: ./run.sh test | build | start | plc [port]
#   test   installs what is missing, builds everything and runs all the tests
#   build  installs what is missing and builds the solution
#   start  starts the scheduler program and the PLC stand-in (stubs/PlcSim), which reads this terminal
#   plc    runs the PLC stand-in alone in this terminal (type `set NAME VALUE` / `get NAME`)
set -euo pipefail
cd "$(dirname "$0")"
CONF=Release
export MONO_IOMAP=all

setup() {
  local pkgs="mono-devel libmono-system-windows-forms4.0-cil libmono-sqlite4.0-cil libmono-system-configuration4.0-cil libmono-system-data4.0-cil xvfb xauth fonts-nanum"
  local missing=""
  for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
  if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing </dev/null
  fi
}

build() {
  setup
  dotnet build Desmear.sln -c $CONF -nologo -v q
}

# Runs a Mono program under a virtual display when there is no real one.
gui() {
  if [ -n "${DISPLAY:-}" ]; then mono "$@"; else xvfb-run -a -s "-screen 0 1600x1000x24" mono "$@"; fi
}

case "${1:-test}" in
  build) build ;;
  test)
    build
    runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    out=$(mktemp)
    gui "$runner" tests/bin/$CONF/net48/Desmear.Tests.dll -noshadow -parallel none | tee "$out"
    # The summary again as a plain "N passed, N failed" line.
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
      while read -r total errors failed skipped; do echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; done
    rm -f "$out"
    ;;
  plc)
    build
    mono stubs/PlcSim/bin/$CONF/net48/PlcSim.exe "${2:-5020}" Desmear.Schedule/bin/$CONF/net48/Config/Map_Desmear.xlsx
    ;;
  start)
    build
    out=Desmear.Schedule/bin/$CONF/net48
    # The program gets a process group of its own (set -m), so the trap ends it and nothing else.
    set -m
    (cd $out && gui Desmear.Schedule.exe) &
    set +m
    app=$!
    trap 'kill -- -$app 2>/dev/null || true' EXIT
    # The PLC stand-in runs in this terminal: type `set NAME VALUE` / `get NAME` here; Ctrl-C ends both.
    mono stubs/PlcSim/bin/$CONF/net48/PlcSim.exe "${2:-5020}" $out/Config/Map_Desmear.xlsx
    ;;
  *) echo "usage: $0 test|build|start|plc [port]" >&2; exit 2 ;;
esac
