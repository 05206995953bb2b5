#!/usr/bin/env bash
# Builds the program, the map service stand-in and the tests, and runs the tests under Mono on a
# 240x320 virtual screen with the shell stand-in (matchbox-window-manager).
set -e
cd "$(dirname "$0")"
dotnet build stubs/MapService -v q -nologo
MONO_IOMAP=all LANG=en_US.UTF-8 timeout 1200 xvfb-run -a -s "-screen 0 240x320x24" \
  bash -c 'matchbox-window-manager & dotnet test tests/CityAdvisor.Tests'
