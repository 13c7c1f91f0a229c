#!/bin/sh
# Starts the IM client with Mono: the runtime is linked into the output as "ImClient", so the process carries
# the name the single-instance check in Program.Main looks for. Arguments are passed on (a norsarelIm:// link, change).
dir="$(cd "$(dirname "$0")" && pwd)/bin${BUILD_SLOT:+.$BUILD_SLOT}/Debug/net48"
mono="$(readlink -f "$(command -v mono)")"
[ -x "$dir/ImClient" ] || ln -f "$mono" "$dir/ImClient" 2>/dev/null || cp "$mono" "$dir/ImClient"
cd "$dir" && MONO_IOMAP=all exec ./ImClient ImClient.exe "$@"
