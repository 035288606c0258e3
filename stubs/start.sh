#!/usr/bin/env bash
# The start command: builds the program, starts the box stand-in (box.py) on 127.0.0.1, puts the
# player stand-in (player.py) where the program looks for its player, puts the browser stand-in
# (akp01316) on PATH, and runs the program under Mono, with Xvfb when no display is set.
# BOX_PORT, BOX_USER/BOX_PASSWORD and BOX_STREAM_USER/BOX_STREAM_PASSWORD set the stand-in's port and logins.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
port=${BOX_PORT:-18080}
dotnet build "$root/src/DreamboxPlayer.csproj" -nologo -v q
bin="$root/src/bin/Debug/net48"
# The program looks for the player and its settings at its folder's path + a hidden name.
cp "$here/player.py" "${bin}akp00752"
settings="${bin}akp00724akp00728"
if [ ! -f "$settings" ]; then
  cat > "$settings" <<XML
<?xml version="1.0" encoding="utf-8"?>
<Configuration>
  <Address>127.0.0.1:$port</Address>
  <TranslateUrl>http://127.0.0.1:$port/translate?text={0}&amp;to={1}</TranslateUrl>
</Configuration>
XML
fi
login=()
[ -n "$BOX_USER" ] && login+=(--user "$BOX_USER" --password "$BOX_PASSWORD")
[ -n "$BOX_STREAM_USER" ] && login+=(--stream-user "$BOX_STREAM_USER" --stream-password "$BOX_STREAM_PASSWORD")
python3 "$here/box.py" "$port" "${login[@]}" >> "$root/box.log" 2>&1 &
box=$!
trap 'kill $box' EXIT
export PATH="$here:$PATH"
if [ -z "$DISPLAY" ]; then
  xvfb-run -a -s "-screen 0 1280x800x24" mono "$bin/DreamboxPlayer.exe" "$@"
else
  mono "$bin/DreamboxPlayer.exe" "$@"
fi
