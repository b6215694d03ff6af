#!/bin/bash
# Installs what is missing, builds, starts the database, stand-ins and site, and runs the tests.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
bash "$ROOT/scripts/install.sh"
bash "$ROOT/scripts/build.sh"
bash "$ROOT/scripts/start.sh" --reset
cd "$ROOT/tests/galriVex.Tests"
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe bin/Debug/net48/galriVex.Tests.dll -parallel none -noshadow "$@"
