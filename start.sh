#!/usr/bin/env bash
# Starts the shop's back office on this machine: PostgreSQL (with db/schema.sql on first start),
# the SQL Server stand-in, fastcgi-mono-server4 and nginx. `./start.sh stop` stops them again.
# Build first with `dotnet build`. Runtime files live in .run/.
set -eu
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/.run
. ./settings.sh
SQLPORT=$(grep -o 'Data Source=127.0.0.1,[0-9]*' web/web.config | cut -d, -f2)
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)

stop() {
    for name in nginx fastcgi sqlserver; do
        if [ -f "$RUN/$name.pid" ]; then
            kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
            rm -f "$RUN/$name.pid"
        fi
    done
    if [ -f "$RUN/pg/postmaster.pid" ]; then
        su postgres -c "$PGBIN/pg_ctl -D $RUN/pg -m fast stop" >/dev/null || true
    fi
}

wait_port() {
    for _ in $(seq 1 100); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing answers on port $1" >&2
    return 1
}

if [ "${1:-}" = stop ]; then
    stop
    exit 0
fi
stop
mkdir -p "$RUN"

# PostgreSQL, on 127.0.0.1 only, in a folder of its own.
if [ ! -f "$RUN/pg/PG_VERSION" ]; then
    rm -rf "$RUN/pg"
    install -d -o postgres -g postgres "$RUN/pg"
    su postgres -c "$PGBIN/initdb -D $RUN/pg -A trust -U postgres -E UTF8" >/dev/null
fi
su postgres -c "$PGBIN/pg_ctl -D $RUN/pg -l $RUN/pg/server.log -o '-p $PGPORT -k $RUN/pg -c listen_addresses=127.0.0.1' -w start" >/dev/null
STANDIN=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
if [ ! -f "$RUN/schema.loaded" ]; then
    su postgres -c "$PGBIN/dropdb -h 127.0.0.1 -p $PGPORT --if-exists yx"
    su postgres -c "$PGBIN/createdb -h 127.0.0.1 -p $PGPORT yx"
    dotnet "$STANDIN" --load db/schema.sql --pg "$PG"
    touch "$RUN/schema.loaded"
fi

# The SQL Server stand-in.
nohup dotnet "$STANDIN" --listen "127.0.0.1:$SQLPORT" --pg "$PG" >"$RUN/sqlserver.log" 2>&1 &
echo $! >"$RUN/sqlserver.pid"
wait_port "$SQLPORT"

# The pages, on Mono behind nginx. Mono's OleDb classes (DAOTempalte) throw from their finalizers;
# the server runs under a config of its own with the legacy policy, so that such an exception
# does not end the process.
cp --remove-destination /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$RUN/fastcgi-mono-server4.exe"
cat >"$RUN/fastcgi-mono-server4.exe.config" <<CONF
<?xml version="1.0" encoding="utf-8"?>
<configuration>
    <dllmap dll="fpm_helper" target="libfpm_helper.so"/>
    <runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime>
</configuration>
CONF
MONO_IOMAP=all nohup mono "$RUN/fastcgi-mono-server4.exe" --applications=/:"$ROOT/web" --socket=tcp:127.0.0.1:$FCGIPORT >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
mkdir -p "$RUN/nginx"
cat >"$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
daemon off;
pid $RUN/nginx/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_max_body_size 20m;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    fastcgi_read_timeout 600s;
    server {
        listen 127.0.0.1:$SITEPORT;
        root $ROOT/web;
        location / {
            fastcgi_pass 127.0.0.1:$FCGIPORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nohup nginx -c "$RUN/nginx.conf" >"$RUN/nginx/out.log" 2>&1 &
echo $! >"$RUN/nginx.pid"
wait_port "$FCGIPORT"
wait_port "$SITEPORT"
echo "Admin: http://127.0.0.1:$SITEPORT/admin/index.aspx"
