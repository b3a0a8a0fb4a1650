#!/usr/bin/env bash
# Installs what is missing (run as root on a fresh machine), builds everything, starts the SQL Server stand-in
# and Xvfb, runs the tests under Mono, and stops what it started.
set -eu
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null || missing="$missing mono-complete"
command -v Xvfb >/dev/null || missing="$missing xvfb"
dpkg -s gss-ntlmssp >/dev/null 2>&1 || missing="$missing gss-ntlmssp"
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

dotnet build EFDataProvider.slnx -nologo -v q

data=$(mktemp -d)
stubs/SqlServer/start.sh "$data" > "$data/stand-in.log" 2>&1 &
standin=$!
display=:$((90 + RANDOM % 100))
Xvfb "$display" -nolisten tcp >/dev/null 2>&1 &
xvfb=$!
trap 'kill $standin $xvfb; rm -rf "$data"' EXIT
for i in $(seq 300); do
  grep -q listening "$data/stand-in.log" && [ -e "/tmp/.X11-unix/X${display#:}" ] && break
  kill -0 $standin 2>/dev/null || { cat "$data/stand-in.log"; exit 1; }
  sleep 0.2
done

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cd tests/bin/Debug/net48
DISPLAY=$display NTLM_USER_FILE=/etc/ssl/dbserver.example/ntlm-users \
  mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" EFDataProvider.Tests.dll
