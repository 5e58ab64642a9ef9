#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:8080/ : MariaDB (own data folder, port 3307, schema loaded
# into an empty database), the build, fastcgi-mono-server4 (port 9000) and nginx. Everything runs
# in the background with its state under run/; `bash start.sh stop` stops it.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/run
mkdir -p "$RUN" /tmp/letterinward-mail

stop() {
  for p in nginx fastcgi mariadb; do
    if [ -f "$RUN/$p.pid" ]; then kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true; rm -f "$RUN/$p.pid"; fi
  done
  sleep 1
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop

wait_for() { for _ in $(seq 1 120); do if eval "$1"; then return 0; fi; sleep 0.5; done; echo "timed out: $1" >&2; return 1; }

# MariaDB
if [ ! -d "$RUN/mysql/mysql" ]; then
  mariadb-install-db --user=root --datadir="$RUN/mysql" --auth-root-authentication-method=normal >"$RUN/mariadb-install.log" 2>&1
fi
mariadbd --user=root --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port=3307 --bind-address=127.0.0.1 \
  --lower-case-table-names=1 --pid-file="$RUN/mariadb.pid" --log-error="$RUN/mariadb.log" </dev/null >"$RUN/mariadb.out" 2>&1 &
wait_for "mariadb --socket='$RUN/mysql.sock' -uroot -e 'select 1' >/dev/null 2>&1"
SQL="mariadb --socket=$RUN/mysql.sock -uroot"
$SQL -e "CREATE DATABASE IF NOT EXISTS erp;
  CREATE USER IF NOT EXISTS 'erp'@'%' IDENTIFIED BY 'erp'; CREATE USER IF NOT EXISTS 'erp'@'localhost' IDENTIFIED BY 'erp';
  GRANT ALL ON erp.* TO 'erp'@'%'; GRANT ALL ON erp.* TO 'erp'@'localhost';"
if [ "$($SQL -N -e "select count(*) from information_schema.tables where table_schema='erp'")" = 0 ]; then
  $SQL erp < src/App_Data/schema.sql
fi

# Build
dotnet build src/LetterInwardReport.csproj -nologo -v q >"$RUN/build.log" 2>&1 || { cat "$RUN/build.log"; exit 1; }

# fastcgi-mono-server4 and nginx
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 </dev/null >"$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi; proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:8080;
    root $ROOT/src;
    location = / { return 302 /Default.aspx; }
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$RUN/nginx.conf" </dev/null >"$RUN/nginx.out" 2>&1 &
wait_for "curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx && curl -sf -o /dev/null http://127.0.0.1:8080/LetterInwardReport.aspx"
echo "Site at http://127.0.0.1:8080/"
