# Stand-in for the e-Deklaracje gateways (production and test), for the example and the tests:
# a plain HTTP server on 127.0.0.1 answering the SOAP 1.1 document/literal calls that the proxies send.
# Production is served at /produkcja and the test gateway at /test, each with its own store.
# Usage: python3 stubs/bramka.py PORT
import base64, datetime, hashlib, sys, uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

NS = 'https://bramka.e-deklaracje.mf.gov.pl/xsd'
SOAP = 'http://schemas.xmlsoap.org/soap/envelope/'
magazyny = {'/produkcja': {}, '/test': {}}


def upo(ref, dokument, przyjety):
    try:
        korzen = ET.fromstring(dokument).tag.split('}')[-1]
    except ET.ParseError:
        return 401, 'Dokument nie jest poprawnym XML', None
    skrot = base64.b64encode(hashlib.sha256(dokument).digest()).decode()
    return 200, 'Wygenerowano UPO', (
        '<UPO><NumerReferencyjny>%s</NumerReferencyjny><Dokument>%s</Dokument>'
        '<SkrotDokumentu algorytm="SHA-256">%s</SkrotDokumentu><DataWplyniecia>%s</DataWplyniecia></UPO>'
        % (ref, korzen, skrot, przyjety))


class Bramka(BaseHTTPRequestHandler):
    def do_POST(self):
        magazyn = magazyny.get(self.path)
        if magazyn is None:
            return self.send_error(404)
        tresc = ET.fromstring(self.rfile.read(int(self.headers['Content-Length'])))
        wywolanie = tresc.find('{%s}Body' % SOAP)[0]
        operacja = wywolanie.tag.replace('{%s}' % NS, '')
        if operacja in ('sendDocument', 'sendUnsignDocument'):
            ref = uuid.uuid4().hex
            magazyn[ref] = (base64.b64decode(wywolanie.findtext('{%s}document' % NS)),
                            datetime.datetime.now().isoformat(timespec='seconds'))
            pola = [('refId', ref), ('status', 100), ('statusOpis', 'Dokument przyjęty')]
        elif operacja == 'requestUPO':
            ref = wywolanie.findtext('{%s}refId' % NS)
            status, opis, odp = upo(ref, *magazyn[ref]) if ref in magazyn else (300, 'Brak dokumentu', None)
            pola = ([('upo', odp)] if odp else []) + [('status', status), ('statusOpis', opis)]
        else:
            return self.send_error(400, 'Nieznana operacja ' + operacja)
        odpowiedz = ('<s:Envelope xmlns:s="%s"><s:Body><%sResponse xmlns="%s">%s</%sResponse></s:Body></s:Envelope>'
                     % (SOAP, operacja, NS, ''.join('<%s>%s</%s>' % (k, escape(str(v)), k) for k, v in pola), operacja)).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(odpowiedz)))
        self.end_headers()
        self.wfile.write(odpowiedz)


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Bramka).serve_forever()
