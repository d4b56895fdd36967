# Stand-in for the vendor's remote-control site (http://www.ecu-vendor.example), which cannot be had here.
# The program reaches it through the standard http_proxy variable: http_proxy=http://127.0.0.1:PORT.
# It stands for a licence-type server, so it always refuses: its page never holds net_kontrol's token.
# Usage: python3 stubs/ecu_vendor_site.py PORT
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class VendorSite(BaseHTTPRequestHandler):
    def do_GET(self):
        page = b"ECU vendor: no remote command for this program.\n"
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(page)))
        self.end_headers()
        self.wfile.write(page)


HTTPServer(("127.0.0.1", int(sys.argv[1])), VendorSite).serve_forever()
