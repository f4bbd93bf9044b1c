#!/usr/bin/env bash
# Runs every test project of Program.sln on an Xvfb display. Start it through ../shared/isolated.sh
# (the suite's UDP code broadcasts), after a build: ../shared/isolated.sh bash tests/run.sh
set -e
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
Xvfb :99 -screen 0 1600x1000x24 -nolisten tcp >/dev/null 2>&1 &
XVFB=$!
# MariaDB for 001's tests, on a private data directory: root through the socket, the tests over
# TCP 127.0.0.1:3306 as user quarilix, databases quarilix and drabetec (001's own, as test projects
# run side by side), each with the table from 001_DrabeTec/quarilix_data.sql.
DBDIR=$(mktemp -d)
mariadb-install-db --user=root --datadir=$DBDIR/data --auth-root-authentication-method=socket --skip-test-db >$DBDIR/log 2>&1
mariadbd --user=root --datadir=$DBDIR/data --socket=$DBDIR/sock --pid-file=$DBDIR/pid --bind-address=127.0.0.1 --port=3306 --skip-name-resolve >>$DBDIR/log 2>&1 &
MARIADB=$!
trap 'kill $XVFB $MARIADB 2>/dev/null || true; wait $MARIADB 2>/dev/null || true; rm -rf $DBDIR' EXIT
for i in $(seq 60); do mariadb-admin --socket=$DBDIR/sock -u root ping >/dev/null 2>&1 && break; sleep 0.5; done
mariadb --socket=$DBDIR/sock -u root -e "CREATE DATABASE quarilix; CREATE DATABASE drabetec; CREATE USER 'quarilix'@'127.0.0.1' IDENTIFIED BY 'quarilix'; GRANT ALL ON quarilix.* TO 'quarilix'@'127.0.0.1'; GRANT ALL ON drabetec.* TO 'quarilix'@'127.0.0.1';"
mariadb --socket=$DBDIR/sock -u root quarilix < 001_DrabeTec/quarilix_data.sql
mariadb --socket=$DBDIR/sock -u root drabetec < 001_DrabeTec/quarilix_data.sql
export DISPLAY=:99
for i in $(seq 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.2; done
# One test project at a time: they share ports, the NDI stand-in folder and the X display. A project
# whose run fails or hangs is run once more (a test host can go down in native code: libvlc under Xvfb,
# heap corruption seen once in 009's); a second failure counts.
status=0
for project in $(dotnet sln Program.sln list | grep 'Tests\.csproj$'); do
    timeout 480 dotnet test "$project" --no-build --no-restore "$@" || timeout 480 dotnet test "$project" --no-build --no-restore "$@" || status=1
done
exit $status
