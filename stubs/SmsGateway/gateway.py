"""Stand-in for the SMS gateway, for running the site where the real gateway cannot be reached.
It is not the gateway: an HTTP listener on 127.0.0.1 that takes the pages' /api/sendsms.php
requests (they reach it as a proxy, through http_proxy), appends each message to an outbox file
as one JSON line {"mobile": ..., "message": ...}, and answers with a message id. A request whose
mobile is not a number, or with no message, is refused with an error, as a gateway refuses it.
Usage: python3 gateway.py <outbox file> [port, 8081 by default]"""
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit


class Gateway(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        mobile = query.get("mobile", [""])[0].strip()
        message = query.get("message", [""])[0]
        if url.path != "/api/sendsms.php":
            self.answer(404, "Error: unknown API")
        elif not mobile.lstrip("+").isdigit() or not message.strip():
            self.answer(400, "Error: a mobile number and a message are required")
        else:
            with open(sys.argv[1], "a", encoding="utf-8") as outbox:
                outbox.write(json.dumps({"mobile": mobile, "message": message}) + "\n")
            self.answer(200, uuid.uuid4().hex)

    def answer(self, status, text):
        body = text.encode()
        self.send_response(status)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8081), Gateway).serve_forever()
