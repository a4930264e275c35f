#!/usr/bin/env bash
# Starts the site: fastcgi-mono-server4 behind nginx on 127.0.0.1:$PORT (8080 by default),
# the page at /rccweb/report_redirectorCopy.aspx, the report server stand-in at /Reportserver$RCCSQLEXPR.
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
export RCC_DATA_DIR="$PWD/src/App_Data"
mkdir -p src/bin "$RCC_DATA_DIR" .run
mcs -nologo -nowarn:436 -target:library -out:src/bin/OleDbStub.dll -r:System.Data -r:Mono.Data.Sqlite stubs/OleDb.cs
[ -f "$RCC_DATA_DIR/RCCReports.db" ] || sqlite3 "$RCC_DATA_DIR/RCCReports.db" < db/RCCReports.sql
cat > .run/nginx.conf <<CONF
daemon off;
pid $PWD/.run/nginx.pid;
error_log $PWD/.run/nginx.log;
events {}
http {
  access_log off;
  client_body_temp_path $PWD/.run;
  fastcgi_temp_path $PWD/.run;
  server {
    listen 127.0.0.1:$PORT;
    rewrite ^/Reportserver /reportserver/Default.ashx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/rccweb:"$PWD/src",/reportserver:"$PWD/stubs/reportserver" /socket=tcp:127.0.0.1:$FASTCGI_PORT /printlog=False &
trap 'kill $! 2>/dev/null' EXIT
nginx -c "$PWD/.run/nginx.conf"
