#!/bin/bash
# Builds the stand-ins, both parts (into the web root's bin/) and the tests.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
cd "$ROOT"
dotnet build -nologo -v q stubs/OutsideServers/OutsideServers.csproj
dotnet build -nologo -v q galriVex/galriVex.csproj
dotnet build -nologo -v q tests/galriVex.Tests/galriVex.Tests.csproj
