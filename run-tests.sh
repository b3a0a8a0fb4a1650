#!/usr/bin/env bash
# Installs what is missing (run as root on a fresh machine), builds everything and runs the tests under Mono.
set -eu
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null || missing="$missing mono-complete"
command -v Xvfb >/dev/null || missing="$missing xvfb"
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

dotnet build EFDataProvider.slnx -nologo -v q

display=:$((90 + RANDOM % 100))
Xvfb "$display" -nolisten tcp >/dev/null 2>&1 &
xvfb=$!
trap 'kill $xvfb' EXIT

cd tests/bin/Debug/net48
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
DISPLAY=$display mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" EFDataProvider.Tests.dll
