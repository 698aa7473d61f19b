#!/usr/bin/env bash
# Builds every project and runs the xunit tests under Mono; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
for p in 0*/*.csproj tests/SecureTests/SecureTests.csproj; do
  dotnet build "$p" -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
done
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(MONO_IOMAP=all mono "$runner" tests/SecureTests/bin/Debug/net48/SecureTests.dll -noshadow 2>&1); rc=$?
echo "$out"
line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
echo "$((total-failed)) passed, ${failed:-1} failed"
exit $rc
