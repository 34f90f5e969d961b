#!/bin/sh
# Builds the back end and runs its tests; the tests that call the server get it from start.sh.
ROOT=$(cd "$(dirname "$0")" && pwd)
"$ROOT/start.sh" || exit 1
dotnet test "$ROOT/tests/DrariRex.WCF.Tests" -nologo
rc=$?
"$ROOT/start.sh" stop
exit $rc
