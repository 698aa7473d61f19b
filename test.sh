#!/usr/bin/env bash
# Builds every project and runs the xunit tests under Mono; ends with "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
for p in */*.csproj stubs/*/*.csproj tests/*/*.csproj; do
  dotnet build "$p" -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
done
# Each runner runs beside its program in one domain, so the tests see its base folder as it does.
passed=0; failed=0; rc=0
for dir in desktop/bin:DesktopTests web:WebTests; do
  bin=build/${dir%%:*}
  cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* $bin/
  out=$(MONO_IOMAP=all xvfb-run -a mono $bin/xunit.console.exe $bin/${dir##*:}.dll -noshadow -appdomains denied 2>&1) || rc=1
  echo "$out"
  line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
  [ -n "$line" ] || { failed=$((failed+1)); rc=1; continue; }
  t=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); f=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  passed=$((passed+t-f)); failed=$((failed+f))
done
echo "$passed passed, $failed failed"
exit $rc
