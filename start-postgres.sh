#!/usr/bin/env bash
# Starts PostgreSQL on localhost:5432, unless one answers there, and makes the database fullcalendar.
set -eu
bin=/usr/lib/postgresql/15/bin
data=/var/tmp/fullcalendar-pg
if ! "$bin/pg_isready" -q -h localhost -p 5432; then
  if [ ! -f "$data/PG_VERSION" ]; then
    install -d -o postgres "$data"
    runuser -u postgres -- "$bin/initdb" -A trust -U postgres -D "$data" >/dev/null
  fi
  runuser -u postgres -- "$bin/pg_ctl" -D "$data" -l "$data/log" -o "-h localhost -p 5432 -k /tmp" -w start
fi
psql -h localhost -U postgres -tAc "select 1 from pg_database where datname = 'fullcalendar'" | grep -q 1 ||
  createdb -h localhost -U postgres fullcalendar
