#!/usr/bin/env bash
# Builds City Advisor and runs it on the device stand-in: a 240x320 screen (Xvfb) with
# matchbox-window-manager as the shell, which shows every form full-screen. With DISPLAY
# already set, it runs on that display instead.
set -e
cd "$(dirname "$0")"
dotnet build src/CityAdvisor.csproj -v q -nologo
if [ -z "${DISPLAY:-}" ]; then
  n=20
  while [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
  Xvfb :$n -screen 0 240x320x24 -nolisten tcp &
  trap "kill $! 2>/dev/null" EXIT
  export DISPLAY=:$n
  sleep 1
  matchbox-window-manager &
fi
echo "City Advisor runs on display $DISPLAY"
MONO_IOMAP=all LANG=en_US.UTF-8 mono src/bin/Debug/net48/CityAdvisor.exe
