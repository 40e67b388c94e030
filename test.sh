#!/usr/bin/env bash
# Runs the tests against the running site: starts it with start.sh when nothing answers on the
# site's port, and stops it again afterwards.
set -eu
cd "$(dirname "$0")"
. ./settings.sh
started=0
if ! (exec 3<>"/dev/tcp/127.0.0.1/$SITEPORT") 2>/dev/null; then
    ./start.sh
    started=1
fi
export YX_SITE="http://127.0.0.1:$SITEPORT" YX_PG="$PG" YX_WEB="$(pwd)/web"
status=0
dotnet test tests/YX.Tests.csproj "$@" || status=$?
if [ $started = 1 ]; then ./start.sh stop; fi
exit $status
