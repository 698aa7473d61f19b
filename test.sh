#!/usr/bin/env bash
# Builds every project and runs the xunit tests under Mono; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
for p in 0*/*.csproj stubs/*/*.csproj tests/DesktopTests/DesktopTests.csproj; do
  dotnet build "$p" -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
done
# The runner runs beside the program in one domain, so the tests see its base folder as it does.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* build/desktop/bin/
out=$(MONO_IOMAP=all xvfb-run -a mono build/desktop/bin/xunit.console.exe build/desktop/bin/DesktopTests.dll -noshadow -appdomains denied 2>&1); rc=$?
echo "$out"
line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
echo "$((total-failed)) passed, ${failed:-1} failed"
exit $rc
