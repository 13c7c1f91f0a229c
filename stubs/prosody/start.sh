#!/bin/bash
# Starts the XMPP server (Debian's prosody with prosody.cfg.lua) in the background, waits until 127.0.0.1:5222
# answers, then registers every user of stubs/WebServer/seed.json as <userId>@localhost with its xmppPassword.
# Re-runnable: a copy it started before (or the package's system service) is stopped first. As root the server
# runs as the prosody user, which owns the state folder (PROSODY_RUN, default <repo>/.run/prosody), or as root
# when that user cannot read the repo.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
cfg="$here/prosody.cfg.lua"
export PROSODY_RUN="${PROSODY_RUN:-$(cd "$here/../.." && pwd)/.run/prosody}"
seed="${SEED:-$here/../WebServer/seed.json}"
port_up() { python3 -c "import socket; socket.create_connection(('127.0.0.1', 5222), 1)" 2>/dev/null; }
wait_port() { for _ in $(seq 1 40); do [ "$(port_up && echo up || echo down)" = "$1" ] && return 0; sleep 0.25; done; return 1; }
pid="$PROSODY_RUN/prosody.pid"
if [ -f "$pid" ] && kill -0 "$(cat "$pid")" 2>/dev/null; then kill "$(cat "$pid")"; wait_port down || true; fi
if port_up; then service prosody stop >/dev/null 2>&1 || true; wait_port down || { echo "127.0.0.1:5222 is taken" >&2; exit 1; }; fi
mkdir -p "$PROSODY_RUN/data"
as=()
if [ "$(id -u)" = 0 ]; then
  if runuser -u prosody -- test -r "$cfg"; then chown -R prosody:prosody "$PROSODY_RUN"; as=(runuser -u prosody --)
  else export PROSODY_AS_ROOT=1; fi
fi
nohup "${as[@]}" env PROSODY_RUN="$PROSODY_RUN" prosody --config "$cfg" >"$PROSODY_RUN/console.log" 2>&1 &
wait_port up || { echo "prosody did not start; see $PROSODY_RUN/console.log and prosody.log" >&2; exit 1; }
python3 -c 'import json,sys
for u in json.load(open(sys.argv[1], encoding="utf-8"))["users"]: print(u["userId"], u["xmppPassword"])' "$seed" |
while read -r user pass; do prosodyctl --config "$cfg" register "$user" localhost "$pass"; done
echo "prosody on 127.0.0.1:5222 (domain localhost, data $PROSODY_RUN)"
