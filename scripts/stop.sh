#!/usr/bin/env bash
# Stops what scripts/start.sh started.
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.run
[ -f "$run/nginx/nginx.pid" ] && nginx -c "$run/nginx/nginx.conf" -p "$run/nginx" -s stop 2>/dev/null
for p in fastcgi sqlserver outside smtp; do
  [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null
done
pkill -f "applications=/:$run/site" 2>/dev/null
true
