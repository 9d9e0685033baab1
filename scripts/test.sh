#!/usr/bin/env bash
# Builds the site and runs all tests on a test database of this machine (CAP_TEST_DB, default cap_test).
set -euo pipefail
cd "$(dirname "$0")/.."
source scripts/setup.sh
db="${CAP_TEST_DB:-cap_test}"
make_database "$db"
export CAP_CONNECTION_STRING="Host=127.0.0.1;Port=5432;Database=$db;Username=cap;Password=cap"
dotnet build tests/CAP.Tests.csproj -nologo -v q
dotnet test tests/CAP.Tests.csproj --no-build -nologo "$@"
