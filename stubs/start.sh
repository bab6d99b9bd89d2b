#!/usr/bin/env bash
# Starts calrevikShare with its stand-ins: builds, starts the calrevikHD device stand-in (its
# arguments are passed on: name, HTTP port, address to announce to, user) and the update-server
# stand-in in the background, runs the program, and stops the stand-ins when it exits.
set -e
cd "$(dirname "$0")/.."

dotnet build -nologo -v q src/RensaRio.csproj
dotnet build -nologo -v q stubs/calrevikHD/calrevikHD.csproj

mono stubs/calrevikHD/bin/Debug/net48/calrevikHD.exe "$@" &
device=$!
python3 -m http.server --bind 127.0.0.1 8070 --directory stubs/update-server &
server=$!
trap 'kill $device $server' EXIT

mono src/bin/Debug/net48/RensaRio.exe
