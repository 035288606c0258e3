#!/usr/bin/env python3
"""Stand-in for the satellite receiver's web interface (and for the web translator).

Serves on 127.0.0.1 at the port given on the command line, with an optional web login
(--user/--password) and stream login (--stream-user/--stream-password), a few TV and radio bouquets
and channels of its own, each channel's stream (a short body naming the channel and its audio
tracks), power states, zap, record and the now-running programme. Each request is logged on stdout.
"""
import argparse, base64, html, sys, time, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

TV_ROOT = '1:7:1:0:0:0:0:0:0:0:FROM BOUQUET "bouquets.tv" ORDER BY bouquet'
RADIO_ROOT = '1:7:2:0:0:0:0:0:0:0:FROM BOUQUET "bouquets.radio" ORDER BY bouquet'


def bouquet(kind, name):
    return '1:7:%d:0:0:0:0:0:0:0:FROM BOUQUET "userbouquet.%s.%s" ORDER BY bouquet' % (
        1 if kind == 'tv' else 2, name.lower(), kind)


def channel(kind, sid):
    return '1:0:%d:%X:44D:1:C00000:0:0:0:' % (1 if kind == 'tv' else 2, sid)


MARKER = '1:64:0:0:0:0:0:0:0:0::News'
SERVICES = {
    TV_ROOT: [('Favourites', bouquet('tv', 'Favourites')), ('News', bouquet('tv', 'News'))],
    RADIO_ROOT: [('Radio', bouquet('radio', 'Radio'))],
    bouquet('tv', 'Favourites'): [('Das Erste HD', channel('tv', 0x283D)), ('arte HD', channel('tv', 0x2B7A))],
    bouquet('tv', 'News'): [('News', MARKER), ('tagesschau24 HD', channel('tv', 0x2887))],
    bouquet('radio', 'Radio'): [('Bayern 3', channel('radio', 0x6DDB)), ('WDR 2', channel('radio', 0x6D6C))],
}
NAMES = {ref: name for items in SERVICES.values() for name, ref in items}
TRACKS = {'arte HD': ['fra', 'deu'], 'tagesschau24 HD': ['deu']}
LANGUAGES = {'eng': 'English', 'deu': 'German', 'ger': 'German', 'fra': 'French', 'ita': 'Italian', 'spa': 'Spanish'}


class Box(BaseHTTPRequestHandler):
    state = {'standby': False, 'service': '', 'recordings': []}

    def log_message(self, format, *args):
        pass

    def reply(self, body, kind='text/xml', status=200, headers=()):
        data = body.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', kind + '; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        for header in headers:
            self.send_header(*header)
        self.end_headers()
        self.wfile.write(data)

    def authorized(self, user, password):
        if user is None:
            return True
        expected = 'Basic ' + base64.b64encode(('%s:%s' % (user, password)).encode()).decode()
        if self.headers.get('Authorization') == expected:
            return True
        self.reply('<e2simplexmlresult><e2state>False</e2state></e2simplexmlresult>', status=401,
                   headers=[('WWW-Authenticate', 'Basic realm="box"')])
        return False

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        query = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
        print('GET', urllib.parse.unquote(self.path), flush=True)
        if url.path == '/translate':
            text = query.get('text', '')
            return self.reply('<string>%s</string>' % html.escape(LANGUAGES.get(text.lower(), text)))
        if url.path.startswith('/stream/'):
            if not self.authorized(ARGS.stream_user, ARGS.stream_password):
                return
            ref = urllib.parse.unquote(url.path[len('/stream/'):])
            name = NAMES.get(ref, ref)
            return self.reply('channel: %s\naudio: %s\n' % (name, ','.join(TRACKS.get(name, ['eng']))), 'video/mp2t')
        if not self.authorized(ARGS.user, ARGS.password):
            return
        handler = getattr(self, 'web_' + url.path.rsplit('/', 1)[-1].replace('.', '_'), None)
        if handler is None:
            return self.reply('<e2simplexmlresult><e2state>False</e2state></e2simplexmlresult>', status=404)
        handler(query)

    def result(self, state, text):
        self.reply('<e2simplexmlresult><e2state>%s</e2state><e2statetext>%s</e2statetext></e2simplexmlresult>'
                   % (state, html.escape(text)))

    def web_getservices(self, query):
        items = SERVICES.get(query.get('sRef') or TV_ROOT, [])
        self.reply('<e2servicelist>%s</e2servicelist>' % ''.join(
            '<e2service><e2servicereference>%s</e2servicereference><e2servicename>%s</e2servicename></e2service>'
            % (html.escape(ref), html.escape(name)) for name, ref in items))

    def web_stream_m3u(self, query):
        ref = query.get('ref', '')
        self.reply('#EXTM3U\n#EXTVLCOPT:http-reconnect=true\n#EXTINF:-1,%s\nhttp://127.0.0.1:%d/stream/%s\n'
                   % (query.get('name', ''), ARGS.port, urllib.parse.quote(ref, safe='')), 'audio/x-mpegurl')

    def web_powerstate(self, query):
        state = query.get('newstate', '')
        if state in ('5', '0'):
            self.state['standby'] = not self.state['standby'] if state == '0' else True
        elif state == '4':
            self.state['standby'] = False
        self.reply('<e2powerstate><e2instandby>%s</e2instandby></e2powerstate>' % self.state['standby'])

    def web_zap(self, query):
        ref = query.get('sRef', '')
        self.state['service'] = ref
        self.result(True, "Active service is now '%s'" % ref)

    def web_recordnow(self, query):
        if not self.state['service']:
            return self.result(False, 'No active service')
        self.state['recordings'].append(self.state['service'])
        self.result(True, 'Instant record started on %s' % NAMES.get(self.state['service'], self.state['service']))

    def web_epgservicenow(self, query):
        ref = query.get('sRef', '')
        if ref not in NAMES:
            return self.reply('<e2eventlist></e2eventlist>')
        name, start = NAMES[ref], int(time.time()) // 3600 * 3600
        self.reply('<e2eventlist><e2event><e2eventservicereference>%s</e2eventservicereference>'
                   '<e2eventstart>%d</e2eventstart><e2eventduration>3600</e2eventduration>'
                   '<e2eventtitle>Now on %s</e2eventtitle><e2eventdescription>The programme of %s at this hour'
                   '</e2eventdescription></e2event></e2eventlist>'
                   % (html.escape(ref), start, html.escape(name), html.escape(name)))


if __name__ == '__main__':
    parser = argparse.ArgumentParser()
    parser.add_argument('port', type=int)
    parser.add_argument('--user')
    parser.add_argument('--password', default='')
    parser.add_argument('--stream-user')
    parser.add_argument('--stream-password', default='')
    ARGS = parser.parse_args()
    ThreadingHTTPServer(('127.0.0.1', ARGS.port), Box).serve_forever()
