#!/usr/bin/env python3
"""Stand-in for the maker's web service (reports, uploads and the licence server), on this machine
only. It logs each request and refuses every one of them with 403 Forbidden; it never grants a
licence or accepts an upload. Point the program at it with the setting OBVANIA_WEBSERVICE_URL
(app setting or environment variable), e.g. http://127.0.0.1:8181/

usage: webservice.py [port]   (default 8181; listens on 127.0.0.1)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Refuse(BaseHTTPRequestHandler):
    def refuse(self):
        length = int(self.headers.get('Content-Length') or 0)
        body = self.rfile.read(length) if length else b''
        print('%s %s (%d bytes) -> 403' % (self.command, self.path, len(body)), flush=True)
        self.send_response(403)
        self.send_header('Content-Length', '0')
        self.end_headers()

    do_GET = do_POST = do_PUT = refuse

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8181
    print('web service stand-in refusing on 127.0.0.1:%d' % port, flush=True)
    HTTPServer(('127.0.0.1', port), Refuse).serve_forever()
