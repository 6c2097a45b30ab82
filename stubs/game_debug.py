#!/usr/bin/env python3
"""Stand-in for the running game's debug endpoint, a game's server that this machine lacks.

It serves http://127.0.0.1:7080/debug/remote as a page with the JSON file it is given placed
between <!-- REMOTE DATA --> and <!-- REMOTE DATA END -->, as RemoteConnection reads it; with
?buildprojects=yes the second file instead.

Start: python3 stubs/game_debug.py ATTRACTIONS.json BUILDPROJECTS.json [--port 7080]
"""
import argparse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse


class Debug(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/debug/remote":
            self.send_response(404)
            self.end_headers()
            return
        projects = parse_qs(url.query).get("buildprojects") == ["yes"]
        with open(self.server.files[1 if projects else 0], "rb") as f:
            data = f.read()
        body = b"<html><body>\n<!-- REMOTE DATA -->" + data + b"<!-- REMOTE DATA END -->\n</body></html>"
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the game's debug endpoint")
    parser.add_argument("attractions")
    parser.add_argument("buildprojects")
    parser.add_argument("--port", type=int, default=7080)
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Debug)
    server.files = (args.attractions, args.buildprojects)
    print("game debug stand-in on http://127.0.0.1:%d/debug/remote" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
