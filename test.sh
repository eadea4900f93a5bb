#!/usr/bin/env bash
# Builds the projects and runs the tests (under Mono for net48) with the stub server on port 5080;
# exits with their status.
set -u
cd "$(dirname "$0")"
dotnet build stubs/StubServer -v q || exit 1
dotnet stubs/StubServer/bin/Debug/net10.0/StubServer.dll 5080 tester:secret:Notepad &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 50); do
    (exec 3<>/dev/tcp/localhost/5080) 2>/dev/null && break
    sleep 0.2
done
dotnet test tests/VDAAssistant.Tests.csproj
