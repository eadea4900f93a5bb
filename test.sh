#!/usr/bin/env bash
# Builds the projects and runs the tests (under Mono for net48); exits with their status.
set -u
cd "$(dirname "$0")"
dotnet test tests/VDAAssistant.Tests.csproj
