#!/usr/bin/env bash
# Builds everything (Release) and runs all tests under Xvfb; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
export ODBCSYSINI="$PWD/stubs/odbc"   # DB2 ODBC stand-in: stubs/odbc/odbcinst.ini
dotnet build stubs/Servers -c Release -v q -nologo || exit 1
xvfb-run -a dotnet test tests -c Release 2>&1 | tee /tmp/rfid-test.log
rc=${PIPESTATUS[0]}
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' /tmp/rfid-test.log | tail -1
exit $rc
