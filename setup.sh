#!/bin/bash
# Readies this Debian machine and builds: installs Mono if missing, starts PostgreSQL, creates the
# role, the TestDB database and its schema, then builds everything.
# With "test": also starts the web part on 127.0.0.1:8091 and runs the tests against it.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel
fi
pg_ctlcluster 15 main start >/dev/null 2>&1 || pg_ctlcluster 15 main status >/dev/null
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'pivot'")" = 1 ] || as_postgres "CREATE ROLE pivot LOGIN PASSWORD 'pivot'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'TestDB'")" = 1 ] || as_postgres 'CREATE DATABASE "TestDB" OWNER pivot'
PGPASSWORD=pivot psql -q -h localhost -U pivot -d TestDB -v ON_ERROR_STOP=1 -f PivotAndRia.Web/TestDB.sql
dotnet build tests -v q -nologo
if [ "$1" = test ]; then
    mono PivotAndRia.Web/bin/StubServer.exe http://127.0.0.1:8091/ &
    trap "kill $!" EXIT
    for i in $(seq 30); do curl -s -o /dev/null http://127.0.0.1:8091/ && break; sleep 1; done
    dotnet test tests --no-build
fi
