#!/usr/bin/env python3
"""Stand-in for the web service that hands out tasks and takes their results (not the real one).

HTTPS on localhost, port as the first argument (8443 by default). On first start it makes a
self-signed certificate for localhost in koala-data/ beside this file; Mono trusts it after
`cert-sync --user stubs/koala-data/server.crt`.

POST /result/<taskId>  prints the posted body on one line and answers {"close":true}; when the
                       result carries a CSR (result.csr), signs it with its own test CA (made
                       in koala-data/ on first start)
GET /certificate/<taskId>  {"certificate":"<base64 DER>"} issued for that task's CSR; 404 else
"""
import base64
import http.server
import json
import os
import ssl
import subprocess
import sys
import tempfile
import threading

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "koala-data")
SERVER_KEY = os.path.join(DATA, "server.key")
SERVER_CRT = os.path.join(DATA, "server.crt")
CA_KEY = os.path.join(DATA, "ca.key")
CA_CRT = os.path.join(DATA, "ca.crt")

certificates = {}
certificates_lock = threading.Lock()


def openssl(*args):
    subprocess.run(["openssl", *args], check=True, capture_output=True)


def make_files():
    os.makedirs(DATA, exist_ok=True)
    if not os.path.exists(SERVER_CRT):
        openssl("req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                "-keyout", SERVER_KEY, "-out", SERVER_CRT,
                # a subject of its own: cert-sync mixes up certificates with the same subject
                "-subj", "/O=koala-server %s/CN=localhost" % os.urandom(4).hex(),
                "-addext", "subjectAltName=DNS:localhost")
    if not os.path.exists(CA_CRT):
        openssl("req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                "-keyout", CA_KEY, "-out", CA_CRT, "-subj", "/CN=koala test CA")


def issue(csr_der):
    """Signs a DER CSR with the test CA; gives the certificate's DER."""
    with tempfile.TemporaryDirectory() as tmp:
        csr, crt = os.path.join(tmp, "csr.der"), os.path.join(tmp, "crt.der")
        with open(csr, "wb") as f:
            f.write(csr_der)
        openssl("x509", "-req", "-inform", "DER", "-in", csr, "-CA", CA_CRT, "-CAkey", CA_KEY,
                "-set_serial", str(int.from_bytes(os.urandom(8), "big")), "-days", "365",
                "-outform", "DER", "-out", crt)
        with open(crt, "rb") as f:
            return f.read()


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        parts = self.path.strip("/").split("/")
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        if len(parts) != 2 or parts[0] != "result":
            self.answer(404, {"error": "not found"})
            return
        print(" ".join(body.splitlines()), flush=True)
        try:
            csr = json.loads(body)["result"]["csr"]
        except (ValueError, KeyError, TypeError):
            csr = None
        if csr:
            try:
                certificate = base64.b64encode(issue(base64.b64decode(csr))).decode()
                with certificates_lock:
                    certificates[parts[1]] = certificate
            except (ValueError, subprocess.CalledProcessError) as e:
                print("csr of task %s not signed: %s" % (parts[1], e), flush=True)
        self.answer(200, {"close": True})

    def do_GET(self):
        parts = self.path.strip("/").split("/")
        with certificates_lock:
            certificate = certificates.get(parts[1]) if len(parts) == 2 and parts[0] == "certificate" else None
        if certificate is None:
            self.answer(404, {"error": "not found"})
            return
        self.answer(200, {"certificate": certificate})

    def log_message(self, format, *args):
        sys.stderr.write("%s\n" % (format % args))


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8443
    make_files()
    server = http.server.ThreadingHTTPServer(("localhost", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(SERVER_CRT, SERVER_KEY)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    print("listening on https://localhost:%d" % port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
