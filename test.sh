#!/usr/bin/env bash
# Builds the site and runs the tests (the tests start the site with start.sh).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/LetterInwardReport.csproj
dotnet test tests
