#!/usr/bin/env bash
# Starts or stops the web API: nginx on 127.0.0.1 in front of fastcgi-mono-server4 (this folder is
# the web root; build first with `dotnet build Backend.sln`, which puts the dlls in bin/).
#   WebApi_Ashx/host.sh start   -- http://127.0.0.1:$WEBAPI_PORT/<Handler>.ashx
#   WebApi_Ashx/host.sh stop    -- stops both by their pids
# WEBAPI_PORT (default 8080) chooses the port. Config, pids and logs go to run/ (ignored by git).
set -eu
root=$(cd "$(dirname "$0")" && pwd)
run="$root/run"
port="${WEBAPI_PORT:-8080}"
sock="$run/fastcgi.sock"

stop_pid() {
    [ -f "$1" ] || return 0
    pid=$(cat "$1")
    kill "$pid" 2>/dev/null || true
    for i in $(seq 1 40); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
    rm -f "$1"
}

case "${1:-}" in
start)
    if [ -f "$run/nginx.pid" ] && kill -0 "$(cat "$run/nginx.pid")" 2>/dev/null; then
        echo "web API already running on http://127.0.0.1:$port/"; exit 0
    fi
    mkdir -p "$run" "$root/App_Data" "$root/file"
    # MainDB (SQLite) is made from the shipped schema and seed rows (and the WeChat tables) when it is missing.
    [ -f "$root/App_Data/MainDB.db" ] || cat "$root/../db/MainDB.sql" "$root/../db/WeiXin.sql" | sqlite3 "$root/App_Data/MainDB.db"
    rm -f "$sock"
    # The code builds paths with '\', so Mono needs MONO_IOMAP; relative paths in Web.config start here.
    cd "$root"
    MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$root" --socket=unix --filename="$sock" \
        --logfile="$run/fastcgi.log" --loglevels=Standard >"$run/fastcgi.out" 2>&1 &
    echo $! >"$run/fastcgi.pid"
    user_line=""
    [ "$(id -u)" = 0 ] && user_line="user root;"
    cat >"$run/nginx.conf" <<CONF
$user_line
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log $run/nginx-access.log;
    client_body_temp_path $run/client_body;
    fastcgi_temp_path $run/fastcgi_temp;
    proxy_temp_path $run/proxy_temp;
    uwsgi_temp_path $run/uwsgi_temp;
    scgi_temp_path $run/scgi_temp;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$port;
        root $root;
        location ~ \.ashx\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$sock;
        }
        location /file/ { }
        location / { return 404; }
    }
}
CONF
    for i in $(seq 1 40); do [ -S "$sock" ] && break; sleep 0.25; done
    nginx -p "$run" -e "$run/nginx-error.log" -c "$run/nginx.conf"
    for i in $(seq 1 40); do [ -f "$run/nginx.pid" ] && break; sleep 0.25; done
    echo "web API started on http://127.0.0.1:$port/ (nginx pid $(cat "$run/nginx.pid"), fastcgi pid $(cat "$run/fastcgi.pid"))"
    ;;
stop)
    stop_pid "$run/nginx.pid"
    stop_pid "$run/fastcgi.pid"
    rm -f "$sock"
    echo "web API stopped"
    ;;
*)
    echo "usage: $0 start|stop"; exit 2 ;;
esac
