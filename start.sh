#!/usr/bin/env bash
# The start: builds, starts the content server stand-in on 127.0.0.1:$PORT (default 5080), then the
# app on the phone stand-in, reading commands from this terminal; the server stops with the app.
# SERVER=off starts the app alone, its requests then failing as with no network.
# Usage: bash start.sh [data folder, default ./appdata] [device brand, default generic]
set -e
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build -nologo -v q launcher >&2
if [ "${SERVER:-on}" != off ]; then
  dotnet build -nologo -v q stubs/ContentServer >&2
  dotnet stubs/ContentServer/bin/Debug/net10.0/ContentServer.dll "$port" &
  server=$!
  trap 'kill $server' EXIT
  for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
fi
http_proxy=http://127.0.0.1:$port dotnet launcher/bin/Debug/net10.0/Launcher.dll "$@"
