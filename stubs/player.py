#!/usr/bin/env python3
"""Stand-in for the VLC player that the program starts at StreamVLCPath.

With --sout=file/...:<path> it writes the stream into the file and ends. Otherwise it opens the
stream and answers the commands that the program sends on standard input, one reply line each.
Commands that it doesn't know are logged (to $PLAYER_LOG, else standard error) and answered too.
"""
import base64, os, re, sys, urllib.parse, urllib.request


def log(line):
    if os.environ.get('PLAYER_LOG'):
        with open(os.environ['PLAYER_LOG'], 'a') as out:
            out.write(line + '\n')
    else:
        print(line, file=sys.stderr, flush=True)


def fetch(url):
    """The stream's body; a login in the URL is sent as Basic authorization."""
    parts = urllib.parse.urlsplit(url)
    request = urllib.request.Request(urllib.parse.urlunsplit(parts._replace(netloc=parts.hostname + (':%d' % parts.port if parts.port else ''))))
    if parts.username:
        login = '%s:%s' % (urllib.parse.unquote(parts.username), urllib.parse.unquote(parts.password or ''))
        request.add_header('Authorization', 'Basic ' + base64.b64encode(login.encode()).decode())
    return urllib.request.urlopen(request, timeout=10).read().decode('utf-8')


args = sys.argv[1:]
url = next((a for a in args if '://' in a and not a.startswith('vlc://')), '')
sout = next((a for a in args if a.startswith('--sout=')), None)
log('player: ' + ' '.join(args))
try:
    body = fetch(url)
except Exception as error:
    log('player: cannot open %s: %s' % (url, error))
    body = ''
if sout:
    with open(re.sub(r'^--sout=[^:]*:', '', sout), 'w') as out:
        out.write(body)
    sys.exit(0)

fields = dict(line.split(': ', 1) for line in body.splitlines() if ': ' in line)
tracks = ['Disable'] + ['Track %d - %s' % (i + 1, lang) for i, lang in enumerate(filter(None, fields.get('audio', '').split(',')))]
current, deinterlace = 1 if len(tracks) > 1 else 0, 'off'
for line in sys.stdin:
    command, _, argument = line.strip().partition(' ')
    if command == 'akp01184':
        reply = fields.get('channel', '')
    elif command == 'akp01188':
        reply = 1 if body else 0
    elif command == 'akp01192':
        reply = len(tracks) if body else 0
    elif command == 'akp01196':
        index = int(argument)
        reply = tracks[index] if 0 <= index < len(tracks) else ''
    elif command == 'akp01244':
        if argument and 0 <= int(argument) < len(tracks):
            current = int(argument)
            log('player: audio track %d' % current)
        reply = current
    elif command in ('akp01252', 'akp01256', 'akp01260'):
        deinterlace = {'akp01252': 'blend', 'akp01256': 'x', 'akp01260': 'disable'}[command]
        log('player: deinterlace ' + deinterlace)
        reply = deinterlace
    else:
        log('player: command ' + line.strip())
        reply = 'unknown command: ' + command
    print(reply, flush=True)
