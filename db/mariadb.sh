#!/usr/bin/env bash
# Starts or stops the project's own MariaDB on 127.0.0.1 (data folder db/data, ignored by git).
#   db/mariadb.sh start   -- initialise db/data on first use, start, create WelredexDB and DeviceDB
#   db/mariadb.sh stop    -- stop the process by its pid
# MARIADB_PORT (default 3306) chooses the port.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
data="$here/data"
port="${MARIADB_PORT:-3306}"
pidfile="$data/mariadb.pid"
sock="$data/mariadb.sock"

case "${1:-}" in
start)
    if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
        echo "mariadb already running (pid $(cat "$pidfile"))"; exit 0
    fi
    if [ ! -d "$data/mysql" ]; then
        mkdir -p "$data"
        mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$data" \
            --auth-root-authentication-method=normal --skip-test-db >"$data/install.log" 2>&1
    fi
    mariadbd --no-defaults --user="$(id -un)" --datadir="$data" --bind-address=127.0.0.1 --port="$port" \
        --socket="$sock" --pid-file="$pidfile" --lower-case-table-names=1 --sql-mode='' \
        --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
        --log-error="$data/error.log" --skip-name-resolve >/dev/null 2>&1 &
    for i in $(seq 1 60); do
        mariadb-admin --no-defaults --socket="$sock" -uroot ping >/dev/null 2>&1 && break
        sleep 0.5
    done
    mariadb --no-defaults --socket="$sock" -uroot <<SQL
CREATE DATABASE IF NOT EXISTS WelredexDB CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS DeviceDB CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS TestDB CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
GRANT ALL PRIVILEGES ON *.* TO 'backend'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
    echo "mariadb started on 127.0.0.1:$port (pid $(cat "$pidfile"))"
    ;;
stop)
    if [ -f "$pidfile" ]; then
        pid=$(cat "$pidfile"); kill "$pid" 2>/dev/null || true
        for i in $(seq 1 60); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        echo "mariadb stopped"
    fi
    ;;
*)
    echo "usage: $0 start|stop"; exit 2 ;;
esac
