#!/usr/bin/env bash
# Starts the SQL Server stand-in in the foreground, its databases in DATA_FOLDER; it accepts the SQL login
# welsalor with the password Label-Printer-1. First, as root and only when missing: dbserver.example points at
# this machine, a certificate for it is made and trusted by the system and Mono, and NTLM is set up for Integrated Security
# (clients run with NTLM_USER_FILE=/etc/ssl/dbserver.example/ntlm-users).
set -eu
[ $# -eq 1 ] || { echo "usage: $0 DATA_FOLDER" >&2; exit 2; }
here=$(cd "$(dirname "$0")" && pwd)
ssl=/etc/ssl/dbserver.example

grep -q ' dbserver.example$' /etc/hosts || echo "127.0.0.1 dbserver.example" >> /etc/hosts
if ! dpkg -s gss-ntlmssp >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq gss-ntlmssp >/dev/null
fi
if [ ! -f $ssl/cert.pem ]; then
  mkdir -p $ssl
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=dbserver.example \
    -addext subjectAltName=DNS:dbserver.example -keyout $ssl/key.pem -out $ssl/cert.pem 2>/dev/null
  cp $ssl/cert.pem /usr/local/share/ca-certificates/dbserver.example.crt
  update-ca-certificates >/dev/null # its Mono hook runs cert-sync on the whole bundle
fi
[ -f $ssl/ntlm-users ] || echo "WORKGROUP:$(id -un):standin" > $ssl/ntlm-users

[ -f "$here/bin/Debug/net10.0/SqlServerStandIn.dll" ] || dotnet build "$here" -nologo -v q
exec dotnet "$here/bin/Debug/net10.0/SqlServerStandIn.dll" "$1" $ssl/cert.pem $ssl/key.pem welsalor Label-Printer-1
