#!/usr/bin/env bash
# Builds the game, starts the ranking server stand-in on this machine and runs the game's runner,
# which reads commands from standard input. The game's server addresses reach the stand-in through
# http_proxy, set for the game alone.
set -euo pipefail
cd "$(dirname "$0")"
port=${RANKING_PORT:-8765}
env -u http_proxy -u HTTP_PROXY dotnet build Game.slnx -v q -nologo >&2
dotnet stubs/RankingServer/bin/Debug/net10.0/RankingServer.dll "$port" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null; do sleep 0.2; done
http_proxy=http://127.0.0.1:$port dotnet example/bin/Debug/net10.0/Example.dll
