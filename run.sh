#!/usr/bin/env bash
# Builds and serves the site until Ctrl-C; with "test", on a fresh database, runs the tests and stops.
set -e
cd "$(dirname "$0")"
dotnet build src/Employee.csproj -nologo -v q
mkdir -p obj/nginx
[ "$1" = test ] && rm -f src/App_Data/shop.db
python3 stubs/sqlserver.py src/App_Data/shop.db src/App_Data/schema.sql & pids=$!
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 & pids="$pids $!"
nginx -p "$PWD/" -c conf/nginx.conf & pids="$pids $!"
trap 'kill $pids' EXIT
for i in $(seq 60); do curl -sf -o /dev/null 127.0.0.1:8080/LogoutPage.aspx && break; sleep 1; done
if [ "$1" = test ]; then
    dotnet test tests -nologo
else
    echo "Serving http://127.0.0.1:8080/EmployeeHome.aspx"; wait
fi
