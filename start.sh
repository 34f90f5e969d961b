#!/bin/sh
# Builds the back end, prepares the database and serves src/ on http://127.0.0.1:8080/
# (fastcgi-mono-server4 behind nginx), with the local SMTP sink beside it.
# "./start.sh stop" stops what it started.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN="$ROOT/.run"
mkdir -p "$RUN"

stop() {
  for p in nginx fastcgi smtp cinetpay; do
    if [ -f "$RUN/$p.pid" ]; then kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true; rm -f "$RUN/$p.pid"; fi
  done
}
stop
[ "$1" = "stop" ] && exit 0

dotnet build "$ROOT/src/DrariRex.WCF.csproj" -nologo -v q

# database: PostgreSQL in place of SQL Server
pg_ctlcluster 15 main start 2>/dev/null || true
runuser -u postgres -- psql -q -tc "SELECT 1 FROM pg_roles WHERE rolname='drarirex'" | grep -q 1 ||
  runuser -u postgres -- psql -q -c "CREATE ROLE drarirex LOGIN PASSWORD 'drarirex'"
runuser -u postgres -- psql -q -tc "SELECT 1 FROM pg_database WHERE datname='drarirex'" | grep -q 1 ||
  runuser -u postgres -- psql -q -c "CREATE DATABASE drarirex OWNER drarirex"
PGPASSWORD=drarirex PGOPTIONS="-c client_min_messages=warning" psql -q -h 127.0.0.1 -U drarirex -d drarirex -v ON_ERROR_STOP=1 -f "$ROOT/db/schema.sql" >/dev/null

# mail sink: prints every message it gets into .run/smtp.log
/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >"$RUN/smtp.log" 2>&1 &
echo $! >"$RUN/smtp.pid"

# payment service: the CinetPay stand-in of stubs/cinetpay/
/usr/bin/python3 -u "$ROOT/stubs/cinetpay/server.py" >"$RUN/cinetpay.log" 2>&1 &
echo $! >"$RUN/cinetpay.pid"

export MONO_IOMAP=all
# the server's culture: the code was written for a French host (dates dd/MM/yyyy, decimal comma)
LANG=fr_FR.UTF-8 fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"

mkdir -p "$RUN/nginx"
sed -e "s#@ROOT@#$ROOT#g" -e "s#@USER@#$(id -un)#g" "$ROOT/nginx.conf" >"$RUN/nginx.conf"
nginx -p "$RUN/nginx" -c "$RUN/nginx.conf" -e "$RUN/nginx/error.log"

for i in $(seq 1 120); do
  if [ "$(curl -s -o /dev/null -w "%{http_code}" -X OPTIONS http://127.0.0.1:8080/)" = 200 ]; then echo "serving on http://127.0.0.1:8080/"; exit 0; fi
  sleep 1
done
echo "the server did not answer; see $RUN/fastcgi.log" >&2
exit 1
