#!/usr/bin/env bash
# Builds the tests, starts the shops' stand-in (stubs/shops.py) and runs the tests under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build tests/God.Tests.csproj -nologo -v q
port=${PORT:-8765}
python3 stubs/shops.py "$port" & pid=$!
trap 'kill $pid' EXIT
sleep 1
http_proxy=http://127.0.0.1:$port xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/God.Tests.dll
