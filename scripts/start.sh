#!/usr/bin/env bash
# Starts the site with its database and sample data: fastcgi-mono-server4 behind nginx on 127.0.0.1:${CAP_PORT:-8080}.
set -euo pipefail
cd "$(dirname "$0")/.."
source scripts/setup.sh
port="${CAP_PORT:-8080}"
db="${CAP_DB:-cap}"
run="/tmp/cap-$port"
mkdir -p "$run"
[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
pkill -f "fastcgi-mono-server4.*$run/fcgi.sock" 2>/dev/null || true
make_database "$db" sample
dotnet build src/CAP.csproj -nologo -v q
mkdir -p web/TempPhotos web/EP
export CAP_CONNECTION_STRING="Host=127.0.0.1;Port=5432;Database=$db;Username=cap;Password=cap"
sed -e "s|@PORT@|$port|g" -e "s|@RUN@|$run|g" -e "s|@ROOT@|$PWD/web|g" scripts/nginx.conf > "$run/nginx.conf"
rm -f "$run/fcgi.sock"
nohup fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=unix:"$run/fcgi.sock" > "$run/mono.log" 2>&1 &
for i in $(seq 1 30); do [ -S "$run/fcgi.sock" ] && break; sleep 1; done
chmod 777 "$run/fcgi.sock" 2>/dev/null || true
nginx -c "$run/nginx.conf"
echo "Site: http://127.0.0.1:$port/  -  sign in at http://127.0.0.1:$port/Default.aspx"
