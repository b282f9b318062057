#!/usr/bin/env bash
# Starts the program: builds, starts the SQL Server stand-in on 127.0.0.1/::1 port 1433 (database
# BARCODE_COLLECT in ./data, made from db/schema.sql on first use), runs FrmSerialScannerManager.Main
# (the IO sub-device manager) under Mono, and stops the stand-in when the program exits.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/RFIDReader -c Release -nologo -v q   # builds the program and the reader driver stand-in beside it
dotnet build stubs/Servers -c Release -nologo -v q
mkdir -p data
coproc SQL { exec dotnet stubs/Servers/bin/Release/net10.0/Servers.dll sqlserver --port 1433 --data data --schema db/schema.sql; }
SQL_IN=${SQL[1]}
read -r -t 30 line <&"${SQL[0]}" && echo "SQL Server stand-in: $line"
MONO_IOMAP=all LANG=${LANG:-C.UTF-8} mono src/bin/Release/net48/RFIDApplication.Common.Helper.exe || true
exec {SQL_IN}>&-
wait "$SQL_PID" || true
