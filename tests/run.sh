#!/usr/bin/env bash
# Loads the test data into src/App_Data/CallData.db, starts the site, runs the tests, stops the site.
set -eu
cd "$(dirname "$0")/.."
export PORT=${PORT:-8080} RCC_DATA_DIR="$PWD/src/App_Data"
mkdir -p "$RCC_DATA_DIR"
rm -f "$RCC_DATA_DIR/CallData.db"
cat db/CallData.sql tests/CallData.sql | sqlite3 "$RCC_DATA_DIR/CallData.db"
setsid bash start.sh > .site.log 2>&1 &
site=$!
trap 'kill -- -$site' EXIT
for i in $(seq 60); do
  curl -s -o /dev/null "http://127.0.0.1:$PORT/rccweb/report_redirectorCopy.aspx?rptType=" && break
  sleep 2
done
dotnet test tests
