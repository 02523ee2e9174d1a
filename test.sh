#!/usr/bin/env bash
# Starts the program with standard input closed and checks its report.
out=$(dotnet run --project "$(dirname "$0")/src/Tests" </dev/null); rc=$?
echo "$out"
if [ $rc = 0 ] && grep -qx 'Debugger: not attached' <<<"$out" &&
  grep -Eqx '\.NET version: [0-9]+(\.[0-9]+)+' <<<"$out" &&
  grep -Eqx 'Platform: (64|32) bit' <<<"$out" &&
  grep -Eqx 'Same ThreadId: ([0-9]{2}\.[0-9]{2}|100\.00)%' <<<"$out"
then echo "1 passed, 0 failed"
else echo "0 passed, 1 failed"; exit 1
fi
