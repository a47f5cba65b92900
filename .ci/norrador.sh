#!/usr/bin/env bash
# Builds the NORRADOR-OM meter tool (net48, run under Mono), its stand-ins and its tests, and runs
# the tests under Xvfb with xunit's console runner against the meter stand-in.
set -euo pipefail
cd "$(dirname "$0")/.."

need=()
for pkg in mono-complete xvfb xauth; do
  dpkg-query -W -f='${Status}' "$pkg" 2>/dev/null | grep -q "install ok installed" || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

dotnet build stubs/Resco.UIElements/Resco.UIElements.csproj -nologo -v q
dotnet build stubs/DataVisualization/DataVisualization.csproj -nologo -v q
dotnet build stubs/NorradorMeter/NorradorMeter.csproj -nologo -v q
dotnet build OneApp/Norrador.csproj -nologo -v q
dotnet build tests/Norrador.Tests/Norrador.Tests.csproj -nologo -v q

runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The tool keeps its files under the user's documents folder ($HOME under Mono): use a fresh one.
test_home="$(mktemp -d)"
# Xvfb picks a free display itself (-displayfd): a guessed number can be another machine's on a shared network.
Xvfb -displayfd 3 -nolisten tcp 3>"$test_home/display" 2>"$test_home/xvfb.log" &
xvfb=$!
trap 'kill "$xvfb" 2>/dev/null; rm -rf "$test_home"' EXIT
for _ in $(seq 1 100); do grep -q . "$test_home/display" && break; sleep 0.1; done
HOME="$test_home" DISPLAY=":$(cat "$test_home/display")" mono "$runner" tests/Norrador.Tests/bin/Debug/net48/Norrador.Tests.dll -xml "$test_home/results.xml"
passed=$(grep -o '<assembly [^>]*' "$test_home/results.xml" | sed -n 's/.* passed="\([0-9]*\)".*/\1/p')
failed=$(grep -o '<assembly [^>]*' "$test_home/results.xml" | sed -n 's/.* failed="\([0-9]*\)".*/\1/p')
echo "Norrador: ${passed} passed, ${failed} failed"
