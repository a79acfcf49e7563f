#!/usr/bin/env bash
# bash run.sh test   installs what is missing, builds, and runs the tests beside the speech service stand-in
# bash run.sh start  the same build, then starts the program against the stand-in
set -euo pipefail
cd "$(dirname "$0")"
missing=""
for need in mono:mono-complete xvfb-run:xvfb xauth:xauth espeak-ng:espeak-ng lame:lame; do
    command -v "${need%%:*}" >/dev/null || missing="$missing ${need#*:}"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
dotnet build tests -c Release -nologo -v q

# The stand-in's test account, and the local settings that point the program at it.
port=${NLS_STUB_PORT:-18080}
python3 stubs/nls_stub.py "$port" TESTKEYID TESTKEYSECRET TESTAPPKEY src/bin/stub-tokens.json &
stub=$!
trap 'kill $stub' EXIT
for dir in src/bin/Release/net48 tests/bin/Release/net48; do
    cat > "$dir/local.config" <<SETTINGS
<appSettings>
  <add key="AliYunAccessKeyId" value="TESTKEYID" />
  <add key="AliYunAccessKeySecret" value="TESTKEYSECRET" />
  <add key="AliYunAppKey" value="TESTAPPKEY" />
  <add key="AliYunTokenHost" value="http://127.0.0.1:$port" />
  <add key="AliYunTTSHost" value="http://127.0.0.1:$port/stream/v1/tts" />
</appSettings>
SETTINGS
done
for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done

display=""
[ -n "${DISPLAY:-}" ] || display="xvfb-run -a"
case "${1:-}" in
    test) $display mono "$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/Tests.dll -noshadow ;;
    start) $display mono src/bin/Release/net48/Easy_Audio_to_Text_Converter.exe ;;
    *) echo "usage: bash run.sh test|start" >&2; exit 2 ;;
esac
