#!/usr/bin/env bash
# Starts the game: the local NTP server, then the host with its commands on standard input.
here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
bash "$here/ntp.sh" || echo "no NTP server: the game starts without network time" >&2
export TIME_SERVER="${TIME_SERVER:-127.0.0.1}"
export PLAYERPREFS_FILE="${PLAYERPREFS_FILE:-$here/../game.playerprefs}"
exec dotnet run --project "$here/Host.csproj" -v q
