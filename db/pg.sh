#!/bin/bash
# Starts the private PostgreSQL 15 on 127.0.0.1:54329 (or reuses it when it answers) and
# loads db/schema.sql, then each further file named, into a new database (default retail).
# Usage: bash db/pg.sh [database] [file.sql ...]
set -e
cd "$(dirname "$0")/.."
PGBIN=/usr/lib/postgresql/15/bin
PGDATA=${PGDATA_DIR:-/tmp/common-pgdata}
PORT=54329
if [ ! -f "$PGDATA/PG_VERSION" ]; then
  mkdir -p "$PGDATA"
  chown postgres "$PGDATA"
  su postgres -c "$PGBIN/initdb -D $PGDATA -U postgres -A trust -E UTF8 --locale=C.UTF-8" >/dev/null
fi
if ! pg_isready -h 127.0.0.1 -p $PORT -q; then
  # A server that did not stop leaves lock files whose PID may name another process now.
  rm -f "$PGDATA/postmaster.pid" /tmp/.s.PGSQL.$PORT /tmp/.s.PGSQL.$PORT.lock
  su postgres -c "$PGBIN/pg_ctl -D $PGDATA -l $PGDATA/log -o '-h 127.0.0.1 -p $PORT -k /tmp' -w start" >/dev/null
fi
DB=${1:-retail}
shift || true
PSQL="psql -h 127.0.0.1 -p $PORT -U postgres -q -v ON_ERROR_STOP=1"
$PSQL -d postgres -c "drop database if exists $DB" -c "create database $DB" >/dev/null
for f in db/schema.sql "$@"; do
  [ -f "$f" ] && $PSQL -d "$DB" -f "$f" >/dev/null
done
true
