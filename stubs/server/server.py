#!/usr/bin/env python3
"""Server stand-in for the vendor's web services (shared/DESIGN.md), Python standard library only.

It listens on 127.0.0.1:$NAVI_SERVER_PORT (default 8765) and is used as the programs' HTTP proxy, so every
`*.example` address the code names reaches it; it answers by host and path. Each module in handlers/ defines
`handle(req)` and answers a request it knows (or returns None); what none answers is served as a plain file from
files/<host>/<path> (with Range, for resumed downloads; FILE_HOSTS names hosts that serve another host's files).
Data comes from data.json; what the programs send is kept in memory and appended to $NAVI_SERVER_LOG (received.log).
"""
import importlib, json, mimetypes, os, pkgutil, sys, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
FILES = os.path.join(HERE, "files")
LOG = os.environ.get("NAVI_SERVER_LOG", os.path.join(HERE, "received.log"))
with open(os.path.join(HERE, "data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
LOCK = threading.Lock()
# The home page's ad list is first fetched from www.ads.example, later from the list's own <Url>, ads.example.
FILE_HOSTS = {"www.ads.example": "ads.example"}

sys.path.insert(0, HERE)
HANDLERS = [importlib.import_module("handlers." + m.name)
            for m in sorted(pkgutil.iter_modules([os.path.join(HERE, "handlers")]), key=lambda m: m.name)]


class Request:
    """What a handler sees: method, host, path, fields (query and form, merged), body, headers, the data."""

    def __init__(self, handler, body):
        url = urlsplit(handler.path)
        self.method = handler.command
        self.host = (url.hostname or handler.headers.get("Host", "").split(":")[0]).lower()
        self.path = url.path or "/"
        self.headers = handler.headers
        self.body = body
        self.fields = {}
        for k, v in parse_qsl(url.query, keep_blank_values=True, encoding="utf-8"):
            self.fields.setdefault(k, v)
        ctype = handler.headers.get("Content-Type", "")
        if body and "application/x-www-form-urlencoded" in ctype:
            for k, v in parse_qsl(body.decode("utf-8", "replace"), keep_blank_values=True):
                self.fields.setdefault(k, v)
        self.data = DATA
        self.lock = LOCK

    def field(self, name, default=""):
        """A field by name, any case."""
        for k, v in self.fields.items():
            if k.lower() == name.lower():
                return v
        return default

    def user(self, uid=None):
        """The account whose key is the key field, or None; when uid is given it must be that account's id."""
        user = next((u for u in self.data["users"] if u["key"] == self.field("key")), None)
        return user if user is not None and (uid is None or uid == str(user["id"])) else None

    def received(self, kind, **values):
        """Keeps what a program sent: appended as one JSON line to received.log."""
        line = json.dumps(dict(kind=kind, time=time.strftime("%Y-%m-%d %H:%M:%S"), host=self.host, **values),
                          ensure_ascii=False)
        with LOCK, open(LOG, "a", encoding="utf-8") as f:
            f.write(line + "\n")


def json_answer(obj, status=200):
    return status, "application/json; charset=utf-8", json.dumps(obj, ensure_ascii=False).encode("utf-8")


def text_answer(text, ctype="text/html; charset=utf-8", status=200):
    return status, ctype, text.encode("utf-8")


def html_page(title, body):
    return "<html><head><meta charset=\"utf-8\"><title>%s</title></head><body>%s</body></html>" % (title, body)


def cld_command(url, cmd, value="", **items):
    """A page link carrying a client command: <url>?CLD://cmd=<cmd>@@value=<value>@@k1=v1@k2=v2..."""
    return url + "?CLD://cmd=%s@@value=%s@@%s" % (cmd, value, "@".join("%s=%s" % kv for kv in items.items()))


def file_path(host, path):
    """files/<host>/<path>, or None when there is no such file."""
    full = os.path.normpath(os.path.join(FILES, host, path.lstrip("/")))
    if not full.startswith(FILES + os.sep) or not os.path.isfile(full):
        return None
    return full


class Proxy(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.0"

    def log_message(self, fmt, *args):
        sys.stderr.write("%s %s\n" % (self.command, self.path))

    def answer(self):
        length = int(self.headers.get("Content-Length") or 0)
        req = Request(self, self.rfile.read(length) if length else b"")
        for h in HANDLERS:
            result = h.handle(req)
            if result is not None:
                status, ctype, payload = result
                return self.send(status, ctype, payload)
        full = file_path(FILE_HOSTS.get(req.host, req.host), req.path)
        if full is None:
            return self.send(404, "text/plain", b"not found")
        self.send_file(full)

    def send(self, status, ctype, payload, extra=None):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(payload)))
        for k, v in (extra or {}).items():
            self.send_header(k, v)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(payload)

    def send_file(self, full):
        size = os.path.getsize(full)
        start, status, extra = 0, 200, {"Accept-Ranges": "bytes"}
        rng = self.headers.get("Range", "")
        if rng.startswith("bytes="):
            first = rng[6:].split("-")[0]
            start = int(first) if first.isdigit() else 0
            if start >= size:
                return self.send(416, "text/plain", b"", {"Content-Range": "bytes */%d" % size})
            status = 206
            extra["Content-Range"] = "bytes %d-%d/%d" % (start, size - 1, size)
        with open(full, "rb") as f:
            f.seek(start)
            payload = f.read()
        self.send(status, mimetypes.guess_type(full)[0] or "application/octet-stream", payload, extra)

    do_GET = do_POST = do_HEAD = answer


if __name__ == "__main__":
    port = int(os.environ.get("NAVI_SERVER_PORT", "8765"))
    ThreadingHTTPServer(("127.0.0.1", port), Proxy).serve_forever()
