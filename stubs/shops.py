#!/usr/bin/env python3
# Stand-in for the JD and Suning web servers, which can't be reached here. It is run as the
# program's HTTP proxy (http_proxy=http://127.0.0.1:PORT), so every request arrives with its whole
# address, and each reply is computed from that address and the catalogue (stubs/catalogue.json).
# Usage: shops.py PORT [CATALOGUE]
import json, os, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

CAT = json.load(open(sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(__file__), 'catalogue.json'), encoding='utf-8'))


def dumps(obj):
    return json.dumps(obj, ensure_ascii=False, separators=(',', ':'))


def sale_status(part, city, district):
    # What the price reply gives for a Suning item in a city, or None for an item not catalogued.
    item = CAT['sn'].get(part)
    if item is None:
        return None
    return {'ownerPlace': 'W' + district, 'sendAvalidTime': int(city) % 7 + 1,
            'invStatus': '1' if city in item['stock'] else '2'}


def answer(url):
    u = urlsplit(url)
    q = {k: v[0] for k, v in parse_qs(u.query).items()}
    if u.hostname == 'item.jd.com':
        m = re.fullmatch(r'/(\w+)\.html', u.path)
        item = m and CAT['jd'].get(m.group(1))
        key = "skuidkey:'%s'," % item['sku'] if item else ''
        return '<html><script>var pageConfig={product:{%sname:"item"}};</script></html>' % key
    if u.hostname == 'st.3.cn' and u.path == '/gds.html':
        items = [i for i in CAT['jd'].values() if i['sku'] == q.get('skuid')]
        if not items:
            return dumps({'stock': {}})
        return dumps({'stock': {'StockStateName': items[0]['stock'].get(q.get('provinceid'), '无货'), 'skuid': q['skuid']}})
    if u.hostname == 'www.suning.com':
        m = re.fullmatch(r'/webapp/wcs/stores/ItemPrice/000000000([^_/]*)__([^_]*)_([^_]*)_1\.html', u.path)
        if m:
            return 'showSaleStatus(%s)' % dumps(sale_status(*m.groups()) or {})
        m = re.fullmatch(r'/emall/ship_0_0_000000000([^_/]*)_0_([^_]*)_([^_]*)_0_0_([^_]*)__0_0_([^_]*)_([^_]*)_showDeliveryInfo_\.html', u.path)
        if m:
            part, city, district, owner, time, inv = m.groups()
            sale = sale_status(part, city, district)
            reply = {}
            if sale and [sale['ownerPlace'], str(sale['sendAvalidTime']), sale['invStatus']] == [owner, time, inv]:
                reply['inventoryText'] = CAT['sn'][part]['stock'].get(city, '无货')
            return 'showDeliveryInfo(%s)' % dumps(reply)
    if u.hostname == 'ju.suning.com':
        m = re.fullmatch(r'/([^_/]+)_([^_/]+)\.html', u.path)
        if m:
            item = CAT['ju'].get(m.group(1))
            return dumps({'status': 1 if item and m.group(2) in item['stock'] else 0, 'item': m.group(1)})
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = answer(self.path)
        self.send_response(404 if body is None else 200)
        data = (body or 'not found').encode('utf-8')
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
