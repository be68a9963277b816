#!/usr/bin/env python3
"""Stand-in for the web site that the program reads (its pages, APIs, files and the radio's
https login). It is not the site: it answers, as an HTTP proxy on 127.0.0.1, for every host the
program asks for, making each answer from the data file named on the command line, read again
on each request. Anything not in the data is a 404.

Usage: site.py DATA CERT KEY  (prints the port it listens on)
"""
import html, json, secrets, socketserver, ssl, sys, time
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs

DATA, CERT, KEY = sys.argv[1:4]
TOKENS = {}


def pager(url, start, total, stride):
    links = []
    for page in range((total + stride - 1) // stride):
        if page * stride == start:
            links.append('<span class="thispage">%d</span>' % (page + 1))
        else:
            links.append('<a href="%s?start=%d">%d</a>' % (url, page * stride, page + 1))
    return '<div class="paginator">\n%s\n</div>' % '\n'.join(links)


def page(title, body):
    return '<html><head><title>%s</title></head><body>\n%s\n</body></html>' % (title, body)


def people(d, name):
    p = d['people'][name]
    return ('<?xml version="1.0" encoding="UTF-8"?>\n<entry xmlns="http://www.w3.org/2005/Atom">'
            '<id>http://api.douban.com/people/%s</id><title>%s</title><author><name>%s</name></author>'
            '<content>%s</content></entry>' % (name, p['title'], p['title'], html.escape(p['content']))), 'application/atom+xml'


def artist(d, name):
    a = d['artists'][name]
    songs = [{'name': s, 'url': 'http://site.douban.com/%s/widget/songs/%d/' % (name, n),
              'rawUrl': 'http://mr3.douban.com/site/%s/%d.mp3' % (name, n), 'id': '%s%d' % (name, n)}
             for n, s in enumerate(a['songs'])]
    js = json.dumps(songs, ensure_ascii=False, separators=(',', ':')).replace('/', '\\/')
    return page('%s的小站' % a['title'], '<script>var songs = %s;</script>' % js), 'text/html'


def album(d, aid, start):
    a = d['albums'][aid]
    url = 'http://www.douban.com/photos/album/%s/' % aid
    items = ['<a href="http://www.douban.com/photos/photo/%s%02d/" class="photolst_photo" title="%s">\n'
             '<img src="http://img3.douban.com/view/photo/thumb/public/p%s%02d.jpg" /></a>' % (aid, n, t, aid, n)
             for n, t in enumerate(a['photos'])][start:start + 18]
    return page('%s的相册-%s' % (a['owner'], a['title']), '\n'.join(items) + '\n' + pager(url, start, len(a['photos']), 18)), 'text/html'


def diary(d, name, start):
    p = d['diaries'][name]
    url = 'http://www.douban.com/people/%s/notes' % name
    items = ['<a class="ll" title="%s" href="http://www.douban.com/note/%s/%d/">%s</a>' % (t, name, n, t)
             for n, t in enumerate(p['notes'])][start:start + 10]
    return page('%s的日记' % p['title'], '\n'.join(items) + '\n' + pager(url, start, len(p['notes']), 10)), 'text/html'


def topic(d, tid, start):
    t = d['topics'][tid]
    replies = []
    for r in t['replies']:
        replies += [r] if isinstance(r, list) else [['guest%d' % k, '顶'] for k in range(r)]
    people = 'http://www.douban.com/group/people/%s/'
    items = ['<li class="comment-item"><div class="reply-doc"><h4><a href="%s">%s</a></h4>\n<p>%s</p></div></li>'
             % (people % u, u, text) for u, text in replies][start:start + 100]
    head = ('<h1>%s</h1>\n<div class="topic-doc"><h3><span class="from">来自: <a href="%s">%s</a></span></h3>\n'
            '<div class="topic-content"><p>%s</p></div></div>' % (t['title'], people % t['author'], t['name'], t['text']))
    url = 'http://www.douban.com/group/topic/%s/' % tid
    return page(t['title'], head + '\n<ul>\n' + '\n'.join(items) + '\n</ul>\n' + pager(url, start, len(replies), 100)), 'text/html'


def login(d, q):
    user = d['radio'].get(q.get('email', [''])[0])
    if user is None or user['password'] != q.get('password', [''])[0]:
        return json.dumps({'r': 1, 'err': 'wrong_password'}), 'application/json'
    token = secrets.token_hex(5)
    TOKENS[token] = user['user_id']
    return json.dumps({'user_id': user['user_id'], 'err': 'ok', 'token': token, 'expire': '1400000000',
                       'r': 0, 'user_name': user['user_name'], 'email': q['email'][0]}, ensure_ascii=False), 'application/json'


def liked(d, q):
    uid = q.get('user_id', [''])[0]
    if TOKENS.get(q.get('token', [''])[0]) != uid:
        return json.dumps({'r': 1, 'err': 'invalid_token'}), 'application/json'
    user = [u for u in d['radio'].values() if u['user_id'] == uid][0]
    songs = [{'title': t, 'url': 'http://mr1.douban.com/radio/%s/%d.mp3' % (uid, n), 'sid': '%s%d' % (uid, n)}
             for n, t in enumerate(user['liked'])]
    return json.dumps({'r': 0, 'songs': songs}, ensure_ascii=False), 'application/json'


def exists(d, host, parts):
    """Files: songs, photos, radio songs and diary entries, each only if the data names it."""
    def n(s):
        return int(s.split('.')[0][-2:] if host.startswith('img') else s.split('.')[0])
    if host == 'mr3.douban.com' and parts[:1] == ['site']:
        return n(parts[2]) < len(d['artists'][parts[1]]['songs'])
    if host == 'img3.douban.com' and parts[:3] in (['view', 'photo', 'photo'], ['view', 'photo', 'thumb']):
        return n(parts[4]) < len(d['albums'][parts[4][1:-6]]['photos'])
    if host == 'mr1.douban.com' and parts[:1] == ['radio']:
        return n(parts[2]) < len([u for u in d['radio'].values() if u['user_id'] == parts[1]][0]['liked'])
    if host == 'www.douban.com' and parts[:1] == ['note']:
        return n(parts[2]) < len(d['diaries'][parts[1]]['notes'])
    return False


def answer(host, path, q):
    with open(DATA, encoding='utf-8') as f:
        d = json.load(f)
    parts = [p for p in path.split('/') if p]
    start = int(q.get('start', ['0'])[0])
    if host == 'api.douban.com' and parts[:1] == ['people']:
        return people(d, parts[1])
    if host == 'site.douban.com' and len(parts) == 1:
        return artist(d, parts[0])
    if host == 'www.douban.com':
        if parts[:2] == ['photos', 'album']:
            return album(d, parts[2], start)
        if parts[:1] == ['people'] and parts[2:] == ['notes']:
            return diary(d, parts[1], start)
        if parts[:2] == ['group', 'topic']:
            return topic(d, parts[2], start)
        if parts == ['j', 'app', 'login']:
            return login(d, q)
        if parts == ['j', 'app', 'radio', 'liked_songs']:
            return liked(d, q)
    if exists(d, host, parts):
        # A file's bytes are made from its address: a few KB each. An artist marked "slow" has
        # its songs sent in two chunks, a second apart, with no length.
        body = (host + path + '\n').encode() * (3000 // len(host + path))
        if host == 'mr3.douban.com' and d['artists'][parts[1]].get('slow'):
            return [body[:1000], body[1000:]], 'application/octet-stream'
        return body, 'application/octet-stream'
    raise KeyError(path)


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'
    tunnel = None

    def do_CONNECT(self):
        # https through the proxy: answer the tunnel, then speak TLS on the site's certificate.
        self.send_response(200)
        self.end_headers()
        ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        ctx.load_cert_chain(CERT, KEY)
        self.connection = ctx.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile('rb')
        self.wfile = self.connection.makefile('wb', buffering=0)
        self.tunnel = self.path.split(':')[0]

    def do_GET(self):
        url = urlsplit(self.path)
        host = self.tunnel or url.hostname
        q = parse_qs(url.query)
        if not self.tunnel:
            q.pop('token', None)  # a token sent in the clear is not honoured
        try:
            body, kind = answer(host, url.path, q)
            code = 200
        except (KeyError, IndexError, ValueError):
            body, kind, code = 'not found', 'text/plain', 404
        if isinstance(body, str):
            body = body.encode('utf-8')
            kind += '; charset=utf-8'
        self.send_response(code)
        self.send_header('Content-Type', kind)
        if isinstance(body, list):
            self.send_header('Transfer-Encoding', 'chunked')
            self.end_headers()
            first, rest = body
            self.wfile.write(b'%x\r\n%s\r\n' % (len(first), first))
            time.sleep(1)
            self.wfile.write(b'%x\r\n%s\r\n0\r\n\r\n' % (len(rest), rest))
            return
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


class Server(socketserver.ThreadingMixIn, HTTPServer):
    daemon_threads = True

    def handle_error(self, request, client_address):
        # A download stopped midway drops its connection: that is no error.
        if not isinstance(sys.exc_info()[1], ConnectionResetError):
            super().handle_error(request, client_address)


if __name__ == '__main__':
    server = Server(('127.0.0.1', 0), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
