#!/bin/sh
# Serves src/ on http://127.0.0.1:8080/: fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx.
cd "$(dirname "$0")"
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 &
exec nginx -e stderr -p "$PWD" -c "$PWD/nginx.conf"
