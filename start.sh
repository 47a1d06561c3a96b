#!/usr/bin/env bash
# Starts the site: the SQL Server stand-in, Mono's FastCGI server and nginx on http://127.0.0.1:8080.
# SITE_ROOT, HTTP_PORT, FASTCGI_PORT and SQL_PORT override the defaults; Ctrl-C stops everything.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
SITE_ROOT=$(cd "${SITE_ROOT:-$here/web}" && pwd)
HTTP_PORT=${HTTP_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SQL_PORT=${SQL_PORT:-14330}

if [ ! -f "$here/web/bin/Company.Web.dll" ] || [ ! -f "$here/stubs/SqlServer/bin/SqlServer.dll" ]; then
  dotnet build "$here/Company.sln"
fi
if [ "$SITE_ROOT" != "$here/web" ] && [ ! -f "$SITE_ROOT/bin/Company.Web.dll" ]; then
  cp -r "$here/web/bin" "$SITE_ROOT/"
fi
mkdir -p "$SITE_ROOT"/{UploadImg,BreviaryImg,FlashImg,System/tempimg}

tmp=$(mktemp -d)
pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; rm -rf "$tmp"; }
trap cleanup EXIT INT TERM

dotnet "$here/stubs/SqlServer/bin/SqlServer.dll" "$SQL_PORT" "$SITE_ROOT/App_Data/Company.db" "$SITE_ROOT/App_Data/Company.sql" &
pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$SITE_ROOT" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" &
pids+=($!)

mkdir -p "$tmp"/{body,proxy,fastcgi,uwsgi,scgi}
cat > "$tmp/nginx.conf" <<CONF
user root;
daemon off;
worker_processes 1;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $tmp/body;
  proxy_temp_path $tmp/proxy;
  fastcgi_temp_path $tmp/fastcgi;
  uwsgi_temp_path $tmp/uwsgi;
  scgi_temp_path $tmp/scgi;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $SITE_ROOT;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
    }
  }
}
CONF
echo "Admin back end: http://127.0.0.1:$HTTP_PORT/System/login.aspx"
nginx -c "$tmp/nginx.conf" &
pids+=($!)
wait -n
