#!/usr/bin/env bash
# Builds and starts the whole program (scripts/start.sh), runs the tests against it, stops it.
set -uo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/scripts/start.sh" || { bash "$root/scripts/stop.sh"; exit 1; }
SQL_LOG="$root/.run/sql.log" OUTSIDE_LOG="$root/.run/outside.log" SMTP_LOG="$root/.run/smtp.log" dotnet test "$root/tests/Backend.Tests.csproj" -nologo
status=$?
bash "$root/scripts/stop.sh"
exit $status
