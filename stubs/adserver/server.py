# Stand-in for the game's ad feed server and picture hosts, not the real service: it answers each
# GET by the request's path alone, from a folder (site/ beside this file unless another is given),
# so it also serves as the target of the http_proxy setting.
# Use: python3 server.py PORT [FOLDER]
import http.server
import os
import sys
import urllib.parse

root = os.path.abspath(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "site"))


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.normpath(urllib.parse.urlsplit(self.path).path).lstrip("/")
        file = os.path.join(root, path)
        if path.startswith("..") or not os.path.isfile(file):
            self.send_error(404)
            return
        with open(file, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("serving", root, "on port", sys.argv[1], flush=True)
server.serve_forever()
