#!/usr/bin/env python3
# Stand-in for the update server: a loopback HTTP server that answers every GET with a version
# text, so the GUI's update check (setting UpdateAddress in bin/Vortex10.exe.config) can be tried
# on this machine. Usage: python3 stubs/UpdateServer/update_server.py [version] [port]
# (defaults 10.1.0 and 8765); then set UpdateAddress to http://127.0.0.1:<port>/vortex10version.php
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

VERSION = sys.argv[1] if len(sys.argv) > 1 else "10.1.0"
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8765


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = VERSION.encode("ascii")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
