#!/bin/bash
# Starts the web-service stand-in (WebServer.exe under mono) in the background and waits until it
# answers. Re-runnable: a copy already running on the port is stopped first.
# Env: WEB_PORT (18080), WEB_DATA (<repo>/.run/web), WEB_EXE (built exe; default bin*/Debug/net48/),
# XMPP_SERVER and XMPP_PORT (the XMPP server its pushes go through; localhost, 5222).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
repo="$(cd "$here/../.." && pwd)"
export WEB_PORT="${WEB_PORT:-18080}"
export WEB_DATA="${WEB_DATA:-$repo/.run/web}"
exe="${WEB_EXE:-${1:-}}"
[ -n "$exe" ] || exe="$(ls -t "$here"/bin*/Debug/net48/WebServer.exe 2>/dev/null | head -1)"
[ -f "$exe" ] || { echo "WebServer.exe not found: build stubs/WebServer/WebServer.csproj first" >&2; exit 1; }
mkdir -p "$WEB_DATA"
pidfile="$WEB_DATA/server.pid"
if [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; then
  kill "$(cat "$pidfile")"; sleep 1
fi
nohup mono "$exe" >"$WEB_DATA/server.log" 2>&1 &
echo $! >"$pidfile"
for _ in $(seq 1 60); do
  if python3 -c "import urllib.request,sys; urllib.request.urlopen(sys.argv[1], timeout=2)" "http://127.0.0.1:$WEB_PORT/cloudservice/sysManage/getSystemName" 2>/dev/null; then
    echo "web stand-in on http://127.0.0.1:$WEB_PORT/cloudservice (data $WEB_DATA, pid $(cat "$pidfile"))"; exit 0
  fi
  sleep 0.5
done
echo "web stand-in did not answer; see $WEB_DATA/server.log" >&2; exit 1
