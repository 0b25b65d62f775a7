#!/bin/bash
# Installs what is missing, starts the private PostgreSQL (db/pg.sh), loads db/schema.sql and
# db/sample.sql into retail_example, builds example/ and the kernel32 replacement and runs it under Mono: on the desktop's
# display, or under Xvfb when there is none.
set -e -o pipefail
cd "$(dirname "$0")"
need=""
for p in mono-devel libgdiplus xvfb xauth postgresql gcc fonts-wqy-microhei; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
bash db/pg.sh retail_example db/sample.sql
dotnet build example/Example.csproj -nologo -v q
gcc -shared -fPIC -o example/bin/Debug/net48/libkernel32.so stubs/kernel32/kernel32.c
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then
  xvfb-run -a mono example/bin/Debug/net48/Example.exe
else
  mono example/bin/Debug/net48/Example.exe
fi
