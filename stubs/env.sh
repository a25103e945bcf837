# Environment shared by stubs/start and .ci/run (shared/DESIGN.md "Running here"): sourced, not run.
STUBS="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
ROOT="$(dirname "$STUBS")"
export MONO_IOMAP=all
export Temp="${Temp:-${TMPDIR:-/tmp}}" TEMP="${TEMP:-${TMPDIR:-/tmp}}"
export NAVI_SERVER_PORT="${NAVI_SERVER_PORT:-8765}"
export http_proxy="http://127.0.0.1:$NAVI_SERVER_PORT"
export HTTP_PROXY="$http_proxy"
export no_proxy="" NO_PROXY=""
export LD_LIBRARY_PATH="$STUBS/wininet${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export PATH="$STUBS/bin:$PATH"
export NAVI_BROWSER_LOG="${NAVI_BROWSER_LOG:-$STUBS/browser.log}"
export NAVI_SERVER_LOG="${NAVI_SERVER_LOG:-$STUBS/server/received.log}"

# Builds stubs/<name>/lib<name>.so from stubs/<name>/<name>.c when it is missing; further arguments go to gcc.
navi_build_lib() {
  [ -f "$STUBS/$1/lib$1.so" ] || gcc -shared -fPIC -O2 -o "$STUBS/$1/lib$1.so" "$STUBS/$1/$1.c" "${@:2}"
}

# Builds the wininet stand-in when it is missing.
navi_build_wininet() { navi_build_lib wininet; }

# Builds the glue that lets Mono's Process.Start(url) reach the browser stand-in (stubs/urlopen/urlopen.c).
navi_build_urlopen() { navi_build_lib urlopen -ldl; }

# Whether something answers on the server stand-in's port.
navi_server_up() {
  python3 -c "import socket,sys; socket.create_connection(('127.0.0.1', int(sys.argv[1])), timeout=1).close()" \
    "$NAVI_SERVER_PORT" 2>/dev/null
}

# Starts the server stand-in unless one already answers on the port.
navi_start_server() {
  if ! navi_server_up; then
    python3 "$STUBS/server/server.py" >"$STUBS/server/server.out" 2>&1 &
    echo $! >"$STUBS/server/server.pid"
    for _ in $(seq 50); do
      navi_server_up && return 0
      sleep 0.1
    done
  fi
}

navi_stop_server() {
  [ -f "$STUBS/server/server.pid" ] && kill "$(cat "$STUBS/server/server.pid")" 2>/dev/null
  rm -f "$STUBS/server/server.pid"
}

# Runs a Mono program, under Xvfb when no display is set, with the urlopen glue preloaded.
navi_display() {
  navi_build_urlopen
  local preload="$STUBS/urlopen/liburlopen.so${LD_PRELOAD:+:$LD_PRELOAD}"
  if [ -z "${DISPLAY:-}" ]; then LD_PRELOAD="$preload" xvfb-run -a "$@"; else LD_PRELOAD="$preload" "$@"; fi
}
