#!/usr/bin/env bash
# Runs every test project of Program.sln on an Xvfb display. Start it through ../shared/isolated.sh
# (the suite's UDP code broadcasts), after a build: ../shared/isolated.sh bash tests/run.sh
set -e
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
Xvfb :99 -screen 0 1600x1000x24 -nolisten tcp >/dev/null 2>&1 &
XVFB=$!
trap 'kill $XVFB 2>/dev/null || true' EXIT
export DISPLAY=:99
sleep 1
dotnet test Program.sln --no-build --no-restore "$@"
