#!/usr/bin/env bash
# Builds the plug-in, the stand-ins, the tests and the example, then runs the tests under Mono.
# The last line is the runner's totals as "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/ZenviNia.Tests/ZenviNia.Tests.csproj -v:q -nologo -clp:NoSummary || exit 1
[ ! -f example/ZenviNia.Example.csproj ] || dotnet build example/ZenviNia.Example.csproj -v:q -nologo -clp:NoSummary || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
xvfb-run -a mono "$runner" tests/ZenviNia.Tests/bin/Debug/net48/ZenviNia.Tests.dll -noshadow -nologo 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
totals=$(grep -E 'Total: [0-9]+' "$out" | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$totals")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$totals")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$totals")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$totals")
rm -f "$out"
[ -n "$totals" ] || { echo "0 passed, 1 failed"; exit 1; }
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
