#!/usr/bin/env bash
# Starts prisatra: services, build, then the program with this script's arguments
# (none for the delivery-assign screen, or: newmenu <section> <categories>).
set -e
cd "$(dirname "$0")"
bash services.sh
dotnet build src/Prisatra.csproj -c Release -o build
if [ -n "$DISPLAY" ]; then
    mono build/prisatra.exe "$@"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono build/prisatra.exe "$@"
fi
