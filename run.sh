#!/usr/bin/env bash
# SGCPD commands: setup | build | start | stop | test (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
RUN=$ROOT/.run
URL=http://127.0.0.1:8080

setup() {
    local need=()
    for p in mono-complete mono-fastcgi-server4 nginx-light; do
        dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
    done
    [ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql)
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
    fi
}

build() {
    dotnet build src/SGCPD.csproj -nologo -v q
    dotnet build stubs/SqlServer -nologo -v q
    if [ -d tests/SGCPD.Tests ]; then dotnet build tests/SGCPD.Tests -nologo -v q; fi
}

databases() {
    if ! pg_lsclusters -h | grep -q "^15 *main .* online"; then
        pg_ctlcluster 15 main start
        touch "$RUN/postgresql"
    fi
    su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
select 'create role sia login password ''sia''' where not exists (select from pg_roles where rolname = 'sia') \gexec
drop database if exists sia;
drop database if exists std;
create database sia owner sia;
create database std owner sia;
SQL
    PGPASSWORD=sia psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U sia -d sia -f db/sia.sql
    PGPASSWORD=sia psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U sia -d std -f stubs/STD/std.sql
}

start() {
    setup
    build
    stop
    mkdir -p "$RUN" /tmp/sgcpd/adjuntos /tmp/sgcpd/correo
    databases
    setsid dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll >"$RUN/sqlserver.log" 2>&1 &
    echo $! >"$RUN/sqlserver.pid"
    setsid fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:9000 >"$RUN/fastcgi.log" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
    setsid nginx -p "$ROOT/" -c "$ROOT/nginx.conf" >"$RUN/nginx.log" 2>&1 &
    echo $! >"$RUN/nginx.pid.start"
    for _ in $(seq 120); do
        if curl -sf -o /dev/null "$URL/Login.aspx"; then
            echo "SGCPD is running: sign in at $URL/Login.aspx"
            return 0
        fi
        sleep 1
    done
    echo "SGCPD did not answer; see $RUN/fastcgi.log" >&2
    return 1
}

stop() {
    for f in "$RUN/nginx.pid.start" "$RUN/fastcgi.pid" "$RUN/sqlserver.pid"; do
        if [ -f "$f" ]; then
            kill -- -"$(cat "$f")" 2>/dev/null || true
            rm -f "$f"
        fi
    done
    if [ -f "$RUN/postgresql" ]; then
        pg_ctlcluster 15 main stop || true
        rm -f "$RUN/postgresql"
    fi
}

case "${1:-}" in
    setup) setup ;;
    build) setup; build ;;
    start) start ;;
    stop) stop ;;
    test)
        start
        status=0
        dotnet test tests/SGCPD.Tests --no-build -nologo || status=$?
        stop
        exit $status ;;
    *) echo "usage: $0 setup|build|start|stop|test" >&2; exit 2 ;;
esac
