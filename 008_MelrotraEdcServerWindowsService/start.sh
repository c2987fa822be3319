#!/usr/bin/env bash
# Starts the EDC server's windows service (008) in console mode, self-hosted at the WindowsService.ServiceUrl of App.config
# (http://127.0.0.1:8733/EdcServerWindowsService/). The first start copies the example solution (example/solutions) into the
# solutions folder (SolutionDirectoryPath: %localappdata%\Melrotra\Solutions, ~/.local/share/Melrotra/Solutions under Mono)
# and makes its databases, and the installed translations (language.owd beside the program), from the example's .sql files.
# Usage: ./start.sh; Ctrl-C or SIGTERM stops it.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
bin="$here/bin/Debug/net48"
solutions="${XDG_DATA_HOME:-$HOME/.local/share}/Melrotra/Solutions"
export MONO_IOMAP=all

[ -f "$bin/Melrotra.EdcServer.WindowsService.exe" ] || dotnet build "$here/Melrotra.EdcServer.WindowsService.csproj"

# An Access stand-in database (SQLite, read through Mono.Data.Sqlite) from a .sql file.
owd() { python3 -c 'import sqlite3, sys; sqlite3.connect(sys.argv[1]).executescript(open(sys.argv[2]).read())' "$1" "$2"; }
if [ ! -d "$solutions/contosocom/contosocom" ]; then
    mkdir -p "$solutions" && cp -r "$here/example/solutions/contosocom" "$solutions/"
    for sql in "$solutions"/contosocom/contosocom/Data/*.sql; do owd "${sql%.sql}.owd" "$sql"; done
fi
[ -f "$bin/language.owd" ] || owd "$bin/language.owd" "$here/example/language.sql"

# The console mode runs until it reads a line "q", so its input stays open (until this script ends).
cd "$bin"
tail -f --pid=$$ /dev/null | mono Melrotra.EdcServer.WindowsService.exe /console &
pid=$!
trap 'kill "$pid" 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
wait "$pid"
