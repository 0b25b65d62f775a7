#!/bin/bash
# Installs what is missing, starts the private PostgreSQL (db/pg.sh), loads db/schema.sql,
# builds everything and runs all tests under Mono and Xvfb.
set -e -o pipefail
cd "$(dirname "$0")"
need=""
for p in mono-devel libgdiplus xvfb xauth postgresql gcc; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
bash db/pg.sh retail_test
dotnet build Common.slnx -nologo -v q
OUT=tests/Common.Tests/bin/Debug/net48
gcc -shared -fPIC -o $OUT/libkernel32.so stubs/kernel32/kernel32.c
export MONO_IOMAP=all
export GRPP_PRINT_DIR=$(mktemp -d)
RUNNER=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
xvfb-run -a mono "$RUNNER" $OUT/Common.Tests.dll -noshadow | tee /tmp/xunit.out
# The plain closing line: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/xunit.out |
  tail -1 | { read t e f s; echo "$((t - e - f - s)) passed, $((f + e)) failed"; }
