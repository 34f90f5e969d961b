#!/usr/bin/env python3
"""Stand-in for the CinetPay transfer service (a payment service is not rebuilt here).

A small HTTP server on 127.0.0.1 answering the four calls that the back end makes:
- POST /v1/auth/login: a token, only for the apikey and password of settings.json;
- POST /v1/transfer/contact?token=: the posted contacts, each with a status;
- GET  /v1/transfer/check/balance?token=: the balance of settings.json, of which nothing is in use;
- POST /v1/transfer/money/send/contact?token=: refused, each transfer with the status REFUSED, since the
  stand-in moves no money.
Lists come back nested in one more list, as the back end expects ("[[...]]").
"""
import json
import os
import secrets
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

SETTINGS = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "settings.json")))
TOKENS = set()


class Handler(BaseHTTPRequestHandler):
    def reply(self, body):
        data = json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(data)

    def form(self):
        length = int(self.headers.get("Content-Length") or 0)
        return {k: v[0] for k, v in parse_qs(self.rfile.read(length).decode()).items()}

    def authorised(self, query):
        if query.get("token", [""])[0] in TOKENS:
            return True
        self.reply({"code": 706, "message": "INVALID_TOKEN"})
        return False

    def do_POST(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        form = self.form()
        if url.path == "/v1/auth/login":
            if form.get("apikey") == SETTINGS["apikey"] and form.get("password") == SETTINGS["password"]:
                token = secrets.token_hex(16)
                TOKENS.add(token)
                self.reply({"code": 0, "message": "OPERATION_SUCCES", "data": {"token": token}})
            else:
                self.reply({"code": 701, "message": "INVALID_CREDENTIALS"})
        elif url.path == "/v1/transfer/contact":
            if self.authorised(query):
                contacts = json.loads(form.get("data", "[]"))
                for contact in contacts:
                    contact["status"] = "success" if contact.get("prefix") and contact.get("phone") else "ERROR_INVALID_PHONE"
                self.reply({"code": 0, "message": "OPERATION_SUCCES", "data": [contacts]})
        elif url.path == "/v1/transfer/money/send/contact":
            if self.authorised(query):
                transfers = json.loads(form.get("data", "[]"))
                for transfer in transfers:
                    transfer["status"] = "REFUSED"
                self.reply({"code": 723, "message": "TRANSFER_REFUSED", "data": [transfers]})
        else:
            self.send_error(404)

    def do_GET(self):
        url = urlparse(self.path)
        if url.path == "/v1/transfer/check/balance":
            if self.authorised(parse_qs(url.query)):
                balance = str(SETTINGS["balance"])
                self.reply({"code": 0, "message": "OPERATION_SUCCES", "data": {"amount": balance, "inUsing": "0", "available": balance}})
        else:
            self.send_error(404)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", SETTINGS["port"]), Handler).serve_forever()
