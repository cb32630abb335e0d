#!/usr/bin/env bash
# Starts the server with its database; the console then reads the players' actions.
set -euo pipefail
cd "$(dirname "$0")"
bash database/setup.sh
dotnet run --project Plus.csproj -- config.ini
