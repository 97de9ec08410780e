#!/usr/bin/env bash
# The start: the score server stand-in on this machine, then the game; the server stops with it.
cd "$(dirname "$0")"
dotnet build stubs/ScoreServer -nologo -v q >/dev/null || exit 1
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll 5005 &
trap 'kill $!' EXIT
BREQUEST_LINK=http://127.0.0.1:5005/d2s/d2sinapp/public/ dotnet run --project Game.csproj
