#!/bin/bash
# Starts the PostgreSQL 15 cluster that stands in for SQL Server and makes the database.
# Usage: db/start.sh [database] [fresh]
#   database  name of the database, default "production"
#   fresh     drop the database and make it again
# The cluster lives in db/.data (git-ignored), owned by the system user postgres, and listens on
# 127.0.0.1 only, port $PGPORT (default 5433), user postgres with no password. A database made by
# this run gets stubs/SqlServer/sqlserver.sql, db/schema.sql and db/seed.sql (those that exist);
# a database that already exists is left as it is. Can be run again.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
data="$here/.data"
# The server runs as postgres, which may not reach a checkout inside a private home folder.
runuser -u postgres -- test -x "$here" || data=/tmp/production-pgdata
port=${PGPORT:-5433}
db=${1:-production}
bin=/usr/lib/postgresql/15/bin
psql() { command psql -X -q -h 127.0.0.1 -p "$port" -U postgres -v ON_ERROR_STOP=1 "$@"; }

if [ ! -f "$data/PG_VERSION" ]; then
	mkdir -p "$data"
	chown postgres:postgres "$data"
	chmod 700 "$data"
	runuser -u postgres -- "$bin/initdb" -D "$data" -U postgres -E UTF8 --locale=C.UTF-8 --locale-provider=icu --icu-locale=und --auth=trust >/dev/null
	echo "host all all 127.0.0.1/32 trust" >"$data/pg_hba.conf"
	printf "listen_addresses = '127.0.0.1'\nunix_socket_directories = ''\n" >>"$data/postgresql.conf"
fi

if ! runuser -u postgres -- "$bin/pg_ctl" status -D "$data" >/dev/null; then
	runuser -u postgres -- "$bin/pg_ctl" start -w -D "$data" -l "$data/server.log" -o "-p $port" >/dev/null
fi

if [ "$2" = fresh ]; then
	psql -d postgres -c "drop database if exists \"$db\" with (force)"
fi
if [ -z "$(psql -d postgres -tAc "select 1 from pg_database where datname='$db'")" ]; then
	psql -d postgres -c "create database \"$db\""
	for f in "$root/stubs/SqlServer/sqlserver.sql" "$root/db/schema.sql" "$root/db/seed.sql"; do
		if [ -f "$f" ] && ! psql -d "$db" -f "$f" >/dev/null; then
			echo "start.sh: $f failed; database $db dropped" >&2
			psql -d postgres -c "drop database \"$db\""
			exit 1
		fi
	done
fi
echo "Host=127.0.0.1;Port=$port;Database=$db;Username=postgres"
