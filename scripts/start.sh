#!/usr/bin/env bash
# Builds and starts the whole program on this machine: the SQL Server stand-in, the
# outside-services stand-in, a mail server, the web application under fastcgi-mono-server4 and
# nginx in front of it, all on loopback. Ports are settings: HTTP_PORT (8080), FCGI_PORT (9000),
# SQL_PORT (14330), OUTSIDE_PORT (18080), SMTP_PORT (2525).
# The running copy lives in .run/ (its Web.config gets the ports); scripts/stop.sh stops it.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
HTTP_PORT=${HTTP_PORT:-8080}; FCGI_PORT=${FCGI_PORT:-9000}; SQL_PORT=${SQL_PORT:-14330}
OUTSIDE_PORT=${OUTSIDE_PORT:-18080}; SMTP_PORT=${SMTP_PORT:-2525}
ports() { sed -e "s/127\.0\.0\.1,14330/127.0.0.1,$SQL_PORT/g" -e "s/127\.0\.0\.1:18080/127.0.0.1:$OUTSIDE_PORT/g" \
  -e "s/127\.0\.0\.1:8080\//127.0.0.1:$HTTP_PORT\//g" -e "s/key=\"emailPort\" value=\"2525\"/key=\"emailPort\" value=\"$SMTP_PORT\"/" "$@"; }

bash "$root/scripts/stop.sh" >/dev/null 2>&1 || true
rm -rf "$run"; mkdir -p "$run/site" "$run/nginx/logs" "$run/rows"

build() { dotnet build "$@" -nologo -v q > "$run/build.log" 2>&1 || { cat "$run/build.log" >&2; exit 1; }; }
build "$root/stubs/SqlServer/SqlServer.csproj" -o "$run/sqlserver"
build "$root/stubs/Outside/Outside.csproj" -o "$run/outside"
build "$root/src/belmedor.api.csproj"

# the site as ASP.NET runs it: src/ with bin/, and Web.config with this run's ports
cp -r "$root/src/." "$run/site/"
ports "$root/src/Web.config" > "$run/site/Web.config"
for f in "$root"/stubs/SqlServer/rows/*.json; do ports "$f" > "$run/rows/$(basename "$f")"; done

nohup dotnet "$run/sqlserver/SqlServer.dll" --port "$SQL_PORT" --log "$run/sql.log" \
  --rows "$run/rows" > "$run/sqlserver.out" 2>&1 &
echo $! > "$run/sqlserver.pid"

nohup dotnet "$run/outside/Outside.dll" --port "$OUTSIDE_PORT" --log "$run/outside.log" > "$run/outside.out" 2>&1 &
echo $! > "$run/outside.pid"

# mail goes to a real SMTP server from Debian's packages (python3-aiosmtpd), printing each mail
nohup /usr/bin/python3 -u -m aiosmtpd -n -c aiosmtpd.handlers.Debugging -l 127.0.0.1:"$SMTP_PORT" > "$run/smtp.log" 2>&1 &
echo $! > "$run/smtp.pid"

nohup fastcgi-mono-server4 /applications=/:"$run/site" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  < /dev/null > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"

cat > "$run/nginx/nginx.conf" <<CONF
daemon on;
pid $run/nginx/nginx.pid;
error_log $run/nginx/logs/error.log;
events { worker_connections 256; }
http {
  access_log $run/nginx/logs/access.log;
  client_body_temp_path $run/nginx/body;
  fastcgi_temp_path $run/nginx/fastcgi;
  proxy_temp_path $run/nginx/proxy;
  uwsgi_temp_path $run/nginx/uwsgi;
  scgi_temp_path $run/nginx/scgi;
  server {
    listen 127.0.0.1:$HTTP_PORT;
    root $run/site;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$run/nginx/nginx.conf" -p "$run/nginx"

# the first request compiles Global.asax and starts the application
for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$HTTP_PORT/api/RoundZero?numbers=1" || true)
  [ "$code" = 200 ] && break
  sleep 1
done
[ "$code" = 200 ] || { echo "the program did not start (last answer $code); see $run/fastcgi.log" >&2; exit 1; }
echo "Back end listening on http://127.0.0.1:$HTTP_PORT/ (SQL Server stand-in on 127.0.0.1:$SQL_PORT, its log $run/sql.log;"
echo "outside services on 127.0.0.1:$OUTSIDE_PORT, log $run/outside.log; mail on 127.0.0.1:$SMTP_PORT, log $run/smtp.log)"
