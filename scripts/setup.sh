#!/usr/bin/env bash
# Installs what the site and the tests need (Debian packages), starts PostgreSQL and makes the database role.
# Usage: source scripts/setup.sh; then make_database NAME [sample]
set -euo pipefail
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql libjs-jquery libjs-jquery-ui; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname='cap'\"" | grep -q 1 \
    || su postgres -c "psql -qc \"CREATE ROLE cap LOGIN SUPERUSER PASSWORD 'cap'\""
export MONO_IOMAP=all
export PGPASSWORD=cap

# make_database NAME [sample]: a new database NAME from db/schema.sql (and db/sample.sql when asked).
make_database() {
    su postgres -c "dropdb --force --if-exists $1" && su postgres -c "createdb -O cap $1"
    psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U cap -d "$1" -f db/schema.sql
    if [ "${2:-}" = sample ]; then psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U cap -d "$1" -f db/sample.sql; fi
}
