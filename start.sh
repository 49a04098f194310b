#!/usr/bin/env bash
# Builds everything, starts the monitor server stand-in on 127.0.0.1:$PORT (default 9080),
# then the Excel stand-in with the add-in loaded. In Preferences, use http://localhost:$PORT.
set -e
cd "$(dirname "$0")"
dotnet build MonitorExcelAddin.sln -nologo -v q
PORT=${PORT:-9080}
export MONO_IOMAP=all
mono stubs/MonitorServer/bin/Debug/net48/MonitorServer.exe "$PORT" &
SERVER=$!
trap 'kill $SERVER' EXIT
mono stubs/Excel/Host/bin/Debug/net48/ExcelHost.exe src/bin/Debug/net48/MonitorExcelAddin.dll
