#!/usr/bin/env python3
"""Stand-in for the cloud speech service (NLS), which cannot be reached from here.

Serves on 127.0.0.1 only what the program calls, for one account:
  GET  /?Action=CreateToken&...  signed token request -> {"Token": {"Id", "ExpireTime"}} or {"ErrMsg"}
  GET  /stream/v1/tts?...         text to speech from the query -> audio/mpeg
  POST /stream/v1/tts             text to speech from a JSON body -> audio/mpeg
Speech is made by espeak-ng and encoded to MP3 by lame.

usage: nls_stub.py PORT ACCESS_KEY_ID ACCESS_KEY_SECRET APPKEY [TOKEN_FILE]
TOKEN_FILE keeps the issued tokens across restarts, as the real service keeps them.
"""
import base64
import hashlib
import hmac
import json
import os
import secrets
import subprocess
import sys
import time
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, quote, urlsplit

PORT, KEY_ID, KEY_SECRET, APPKEY = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
TOKEN_LIFE = 24 * 3600
STORE = sys.argv[5] if len(sys.argv) > 5 else None
tokens = {}  # token -> expiry in Unix seconds
if STORE and os.path.exists(STORE):
    with open(STORE) as f:
        tokens = json.load(f)
nonces = set()


def encode(text):
    return quote(text, safe="-_.~")


def create_token(params):
    if params.get("AccessKeyId") != KEY_ID:
        return 404, {"ErrMsg": "Specified access key is not found."}
    if params.get("Action") != "CreateToken":
        return 400, {"ErrMsg": "Specified action is not valid."}
    signed = "&".join(encode(k) + "=" + encode(v) for k, v in sorted(params.items()) if k != "Signature")
    digest = hmac.new((KEY_SECRET + "&").encode(), ("GET&%2F&" + encode(signed)).encode(), hashlib.sha1).digest()
    if not hmac.compare_digest(base64.b64encode(digest).decode(), params.get("Signature", "")):
        return 400, {"ErrMsg": "Specified signature does not match our calculation."}
    try:
        stamp = datetime.strptime(params.get("Timestamp", ""), "%Y-%m-%dT%H:%M:%SZ").replace(tzinfo=timezone.utc)
    except ValueError:
        return 400, {"ErrMsg": "Specified timestamp is not valid."}
    if abs(time.time() - stamp.timestamp()) > 15 * 60:
        return 400, {"ErrMsg": "Specified timestamp is more than 15 minutes off."}
    nonce = params.get("SignatureNonce", "")
    if not nonce or nonce in nonces:
        return 400, {"ErrMsg": "Specified signature nonce was used already."}
    nonces.add(nonce)
    token = secrets.token_hex(16)
    tokens[token] = int(time.time()) + TOKEN_LIFE
    if STORE:
        with open(STORE, "w") as f:
            json.dump(tokens, f)
    return 200, {"Token": {"Id": token, "ExpireTime": tokens[token]}}


def synthesize(params):
    """Returns (status, error message) or (200, MP3 bytes)."""
    if params.get("appkey") != APPKEY:
        return 400, "appkey is not valid"
    if tokens.get(params.get("token"), 0) <= time.time():
        return 403, "token is not valid or has expired"
    text = str(params.get("text") or "")
    if not text:
        return 400, "text is empty"
    if params.get("format") != "mp3":
        return 400, "format is not supported: " + str(params.get("format"))
    try:
        rate = int(params.get("sample_rate") or 16000)
        command = ["espeak-ng", "--stdout", "--stdin"]
        if params.get("volume") not in (None, ""):
            command += ["-a", str(int(params["volume"]) * 2)]
        if params.get("speech_rate") not in (None, ""):
            command += ["-s", str(max(80, 175 + int(params["speech_rate"]) * 175 // 1000))]
        if params.get("pitch_rate") not in (None, ""):
            command += ["-p", str(min(99, max(0, 50 + int(params["pitch_rate"]) // 10)))]
    except ValueError as error:
        return 400, "parameter is not a number: " + str(error)
    wav = subprocess.run(command, input=text.encode(), capture_output=True, check=True).stdout
    mp3 = subprocess.run(["lame", "--quiet", "--resample", str(rate / 1000), "-", "-"],
                         input=wav, capture_output=True)
    if mp3.returncode != 0:
        return 400, "sample_rate is not supported: " + str(rate)
    return 200, mp3.stdout


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="application/json"):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def speech(self, params):
        status, result = synthesize(params)
        if status == 200:
            self.answer(200, result, "audio/mpeg")
        else:
            self.answer(status, {"status": status, "message": result})

    def do_GET(self):
        url = urlsplit(self.path)
        params = dict(parse_qsl(url.query, keep_blank_values=True))
        if url.path == "/":
            self.answer(*create_token(params))
        elif url.path == "/stream/v1/tts":
            self.speech(params)
        else:
            self.answer(404, {"ErrMsg": "not found"})

    def do_POST(self):
        if urlsplit(self.path).path != "/stream/v1/tts":
            return self.answer(404, {"message": "not found"})
        try:
            params = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            return self.answer(400, {"message": "body is not JSON"})
        self.speech(params)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
