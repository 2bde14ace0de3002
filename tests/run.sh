#!/usr/bin/env bash
# Builds the program and the stand-in license manager, then runs the program without and with the stand-in.
cd "$(dirname "$0")/.."
dotnet build src >/dev/null || exit 1
dotnet build stubs/LicenseManager >/dev/null || exit 1
passed=0 failed=0
check() { # name, expected text, output
  if [[ "$3" == *"$2"* ]]; then passed=$((passed + 1)); echo "ok: $1"
  else failed=$((failed + 1)); echo "FAILED: $1, got: $3"; fi
}
program() { timeout 30 dotnet src/bin/Debug/net10.0/ConsoleApplication1.dll; }

check "install hint with nothing on port 1947" "请先安装<netInstaller.exe>,在运行本软件" "$(program)"

dotnet stubs/LicenseManager/bin/Debug/net10.0/LicenseManager.dll & stand_in=$!
trap 'kill $stand_in 2>/dev/null' EXIT
for i in $(seq 50); do
  curl -s -o /dev/null http://localhost:1947/_int_/tab_dev.html && break
  sleep 0.2
done
check "success with the license manager running" "success. 设置成功." "$(program)"

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
