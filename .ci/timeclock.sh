#!/usr/bin/env bash
# Builds the time-clock app (Xamarin.Forms), its stand-ins, the host example and the tests, then
# runs the tests. Called by .ci/run.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build 002_OneApp/TimeClock.csproj
dotnet build stubs/TimeClockServer/TimeClockServer.csproj
dotnet build example/TimeClock.Host/TimeClock.Host.csproj
dotnet build tests/TimeClock.Tests/TimeClock.Tests.csproj
dotnet test tests/TimeClock.Tests/TimeClock.Tests.csproj --no-build
