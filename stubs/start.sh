#!/usr/bin/env bash
# Starts the app here: stubs/Api (the app's web API) in the background on 127.0.0.1:5080, then
# stubs/Host (the phone) on this terminal. Arguments go to the host (e.g. --photo FILE).
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/Api/CymeVel.Api.csproj -v q -nologo > /dev/null
dotnet build stubs/Host/CymeVel.Host.csproj -v q -nologo > /dev/null
dotnet stubs/Api/bin/Debug/net10.0/CymeVel.Api.dll --urls http://127.0.0.1:5080 > "${TMPDIR:-/tmp}/cymevel-api.log" 2>&1 &
api=$!
trap 'kill $api 2>/dev/null' EXIT
for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 0.2; done
dotnet run --no-build --project stubs/Host -- "$@"
