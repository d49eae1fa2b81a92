#!/usr/bin/env bash
# Builds the site and the SQL Server stand-in, then starts the stand-ins in stubs/,
# fastcgi-mono-server4 and nginx on 127.0.0.1. Run again, it restarts them all.
# The database, the SMS outbox and the logs are kept in .run/.
set -e
cd "$(dirname "$0")"
run=$PWD/.run
mkdir -p "$run"
for pid in "$run"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; done
sleep 1

dotnet build src
dotnet build stubs/SqlServer

nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll src/App_Data/IT.sql "$run/IT.db" 1433 > "$run/sqlserver.log" 2>&1 &
echo $! > "$run/sqlserver.pid"
nohup python3 stubs/SmsGateway/gateway.py "$run/outbox.txt" 8081 > "$run/gateway.log" 2>&1 &
echo $! > "$run/gateway.pid"
MONO_IOMAP=all http_proxy=http://127.0.0.1:8081 nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$PWD/nginx.conf"

for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx && break
    sleep 2
done
curl -sf -o /dev/null http://127.0.0.1:8080/Login.aspx
echo "The site is up: http://127.0.0.1:8080/Login.aspx"
