#!/usr/bin/env python3
"""Stand-in for the two servers the program talks to and that cannot be had here: the ERP web
server at touch.ini's url, and the vendor's service (auth.php: notice board and account-set
lookup; the lookup always refuses). Usage: server.py [port] [notice]
It serves a proxied request by its path too, so http_proxy can point the vendor's host at it."""
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 7001
NOTICE = sys.argv[2] if len(sys.argv) > 2 else ""
PRINT_DATA = ("/bill/InStock/printBill/", "/bill/InStock/printBill2/", "/data/storeroom/printCheck",
              "/data/item/printItem/", "/pay/bank/print/")


class Handler(BaseHTTPRequestHandler):
    def serve(self):
        print(self.command, self.path, flush=True)
        address = urllib.parse.urlsplit(self.path)
        path, query = address.path, urllib.parse.parse_qsl(address.query)
        status, headers = 200, {"Content-Type": "text/html; charset=utf-8"}
        if path == "/auth.php" and ("login", "note") in query:
            body = NOTICE
        elif path == "/auth.php":
            body = "refused"
        elif path == "/home/login":
            status, headers["Location"], body = 302, "/home/index", ""
        elif path.startswith("/data/File/getReport/"):
            body = "template " + path[len("/data/File/getReport/"):]
        elif path.startswith(PRINT_DATA):
            rest = path[len(next(p for p in PRINT_DATA if path.startswith(p))):]
            body = "data " + " ".join(([rest] if rest else []) + [value for _, value in query])
        elif path.startswith("/files/"):
            name = path[len("/files/"):]
            headers["Content-Disposition"] = 'attachment; filename="%s"' % name
            body = "contents of " + name + "\n"
        else:
            body = "<html><body>page %s</body></html>" % path
        data = body.encode("utf-8")
        self.send_response(status)
        for name, value in headers.items():
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    do_GET = do_POST = serve

    def log_message(self, format, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
