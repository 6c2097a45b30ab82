#!/usr/bin/env python3
"""Stand-in for the scenario portal, a server that can't be had here.

It takes the multipart POST to .../index.php/scenarios/upload/ the way
CMSCommunicator.UploadFilesToRemoteUrl sends it (form fields and file parts with CRLF headers,
ended by the closing boundary) and answers as the portal does:
"INVALID USER", "INVALID BINARY", "INVALID IMAGE" or "OK". Each stored scenario is served at
.../index.php/scenarios/download/N (404 for an unknown N), numbered from 1.

Start: python3 stubs/portal.py --port 8080 --user NAME --password SECRET --store DIR
then point the editor at it: GARRALIA_PORTAL_URL=http://127.0.0.1:8080
"""
import argparse
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def parse_multipart(body, boundary):
    """The parts as {name: (filename or None, bytes)}."""
    parts = {}
    for piece in body.split(b"\r\n--" + boundary)[1:]:
        if piece.startswith(b"\r\n"):
            piece = piece[2:]
        end = piece.find(b"\r\n\r\n")
        if end < 0:
            continue
        header = piece[:end].decode("utf-8", "replace")
        content = piece[end + 4:]
        name = re.search(r'name="([^"]*)"', header)
        filename = re.search(r'filename="([^"]*)"', header)
        if name:
            parts[name.group(1)] = (filename.group(1) if filename else None, content)
    return parts


class Portal(BaseHTTPRequestHandler):
    def answer(self, code, body, kind="text/plain"):
        self.send_response(code)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        if not self.path.rstrip("/").endswith("/index.php/scenarios/upload"):
            return self.answer(404, b"NOT FOUND")
        match = re.search(r"boundary=(\S+)", self.headers.get("Content-Type", ""))
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        parts = parse_multipart(body, match.group(1).encode()) if match else {}
        user = parts.get("username", (None, b""))[1].decode("utf-8", "replace")
        password = parts.get("password", (None, b""))[1].decode("utf-8", "replace")
        if user != self.server.user or password != self.server.password:
            return self.answer(200, b"INVALID USER")
        scenario_name, scenario = parts.get("scenario", (None, b""))
        if not scenario:
            return self.answer(200, b"INVALID BINARY")
        image_name, image = parts.get("image", (None, b""))
        if not image.startswith(b"\x89PNG\r\n\x1a\n"):
            return self.answer(200, b"INVALID IMAGE")
        number = len([f for f in os.listdir(self.server.store) if re.fullmatch(r"\d+\.cyrevio", f)]) + 1
        with open(os.path.join(self.server.store, "%d.cyrevio" % number), "wb") as f:
            f.write(scenario)
        for filename, data in ((scenario_name, scenario), (image_name, image)):
            with open(os.path.join(self.server.store, os.path.basename(filename.replace("\\", "/"))), "wb") as f:
                f.write(data)
        print("stored scenario %d: %s (%d bytes), %s (%d bytes)" % (
            number, os.path.basename(scenario_name), len(scenario), os.path.basename(image_name), len(image)), flush=True)
        return self.answer(200, b"OK")

    def do_GET(self):
        match = re.search(r"/index\.php/scenarios/download/(\d+)$", self.path)
        path = os.path.join(self.server.store, "%s.cyrevio" % match.group(1)) if match else None
        if not path or not os.path.isfile(path):
            return self.answer(404, b"NOT FOUND")
        with open(path, "rb") as f:
            return self.answer(200, f.read(), "application/octet-stream")


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the scenario portal")
    parser.add_argument("--port", type=int, default=8080)
    parser.add_argument("--user", required=True)
    parser.add_argument("--password", required=True)
    parser.add_argument("--store", required=True, help="folder for the uploaded files")
    args = parser.parse_args()
    os.makedirs(args.store, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Portal)
    server.user, server.password, server.store = args.user, args.password, args.store
    print("portal stand-in on http://127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    sys.exit(main())
