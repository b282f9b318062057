#!/usr/bin/env bash
# Builds everything (Release) and runs all tests under Xvfb; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all LANG=${LANG:-C.UTF-8}
export ODBCSYSINI="$PWD/stubs/odbc"   # DB2 ODBC stand-in: stubs/odbc/odbcinst.ini
dotnet build stubs/Servers -c Release -v q -nologo || exit 1
xvfb-run -a dotnet test tests -c Release --logger "console;verbosity=normal" 2>&1 | tee /tmp/rfid-test.log
rc=${PIPESTATUS[0]}
passed=$(grep -a -oP '^\s+Passed: \K[0-9]+' /tmp/rfid-test.log | tail -1)
failed=$(grep -a -oP '^\s+Failed: \K[0-9]+' /tmp/rfid-test.log | tail -1)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc
