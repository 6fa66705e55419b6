#!/usr/bin/env bash
# Builds everything and runs the xunit tests under Mono (WinForms dialogs need a display: Xvfb).
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build aldenorDGM.slnx -c Release -nologo -v q || exit 1
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
OUT=$(mktemp)
xvfb-run -a mono "$RUNNER" tests/aldenorDGMVD.Tests/bin/Release/net48/aldenorDGMVD.Tests.dll -noshadow -parallel none 2>&1 | tee "$OUT"
RC=${PIPESTATUS[0]}
# xunit prints "Total: T, Errors: E, Failed: F, Skipped: S"; print the plain closing line.
grep -o "Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*" "$OUT" | tail -1 |
  awk -F'[:,] *' '{ t=$2; e=$4; f=$6; s=$8; printf "%d passed, %d failed, %d skipped\n", t-e-f-s, f+e, s }'
rm -f "$OUT"
exit $RC
