#!/usr/bin/env python3
"""Stand-in for WeChat's API (api.weixin.qq.com), which can't be reached here.

Own code written from the project's callers (011 UtilForWeiXinGZH/UtilForWeiXinMini, 013
wxinterface, 009 WelredexLoginService): it answers the endpoints they call from its own state.
It registers apps (appid:secret), issues access tokens (7200 s), keeps followers, login codes,
phone codes, QR codes and tags, records the template and customer-service messages it is sent,
and answers WeChat's error JSON for a bad appid/secret, token, openid or code.

    python3 stubs/WeiXinApi/weixin_api.py [--port 8290] [--app APPID:SECRET ...] [--token wxgzh]

The code reaches it through the appSetting WeiXinApiUrl (http://127.0.0.1:PORT). Its own
control paths, for runs and tests:
    GET /stub/status                      state and every call it got (also printed to stdout)
    GET /stub/subscribe?appid=&openid=&nickname=&remark=&ticket=&tag=&callback=
                                          a user follows the account; with callback it pushes
                                          the subscribe event XML to that server URL
    GET /stub/verify?callback=&token=     WeChat's server-URL check: signed GET with echostr
    GET /stub/jscode?appid=&user=         a mini-program wx.login() code for that user
    GET /stub/phonecode?appid=&phone=     a mini-program getPhoneNumber code
    GET /stub/gettoken?appId=             the TokenUrl service: {"Message","Token"}
    GET /stub/reset                       forget tokens, followers, codes, messages and calls
"""
import argparse
import hashlib
import json
import re
import secrets
import threading
import time
import urllib.parse
import urllib.request
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

# the app ids and secrets the code holds (011 GongZhongHaoStatic)
DEFAULT_APPS = [
    "YOUR_GZH_APPID_ZHIHUIQIAOLIANG:YOUR_GZH_APPSECRET_ZHIHUIQIAOLIANG",
    "YOUR_MINI_APPID_DEVICE:YOUR_MINI_APPSECRET_DEVICE",
    "YOUR_MINI_APPID_GALRERO:YOUR_MINI_APPSECRET_GALRERO",
]

ERR = {
    40001: "invalid credential, access_token is invalid or not latest",
    40002: "invalid grant_type",
    40003: "invalid openid",
    40013: "invalid appid",
    40029: "invalid code",
    40037: "invalid template_id",
    40125: "invalid appsecret",
    47001: "data format error",
}


class State:
    def __init__(self, apps, token):
        self.lock = threading.Lock()
        self.apps = dict(a.split(":", 1) for a in apps)
        self.server_token = token
        self.reset()

    def reset(self):
        self.tokens = {}        # token -> (appid, expires)
        self.latest = {}        # appid -> newest token
        self.followers = {}     # appid -> {openid: user}, in subscribe order
        self.mini_users = {}    # (appid, user) -> openid
        self.codes = {}         # js_code -> (appid, openid), one use
        self.phone_codes = {}   # code -> (appid, phone), one use
        self.qrcodes = {}       # ticket -> {appid, scene_id, expire_seconds}
        self.tags = {}          # appid -> {name: id}
        self.sent = []          # template and custom messages
        self.calls = []

    def issue_token(self, appid):
        token = secrets.token_hex(24)
        self.tokens[token] = (appid, time.time() + 7200)
        self.latest[appid] = token
        return token

    def app_of(self, token):
        appid, expires = self.tokens.get(token or "", (None, 0))
        return appid if expires > time.time() else None


def error(code):
    return {"errcode": code, "errmsg": ERR[code]}


def loose_json(text):
    # the code sends JSON with single quotes turned into double ones and a trailing comma
    try:
        return json.loads(re.sub(r",\s*}", "}", text or "{}"))
    except ValueError:
        return None


def openid_for(appid, user):
    return "o" + hashlib.sha1((appid + "/" + user).encode()).hexdigest()[:27]


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    state = None

    def do_GET(self):
        self.handle_call()

    def do_POST(self):
        self.handle_call()

    def log_message(self, fmt, *args):
        pass

    def handle_call(self):
        url = urllib.parse.urlsplit(self.path)
        q = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length).decode("utf-8") if length else ""
        route = ROUTES.get(url.path)
        st = self.state
        if route is None:
            answer, status = {"errcode": -1, "errmsg": "no such path " + url.path}, 404
        else:
            status = 200
            if url.path.startswith("/stub/"):
                answer = route(st, q, body)
            else:
                with st.lock:
                    answer = route(st, q, body)
        if not url.path.startswith("/stub/status"):
            call = {"time": time.strftime("%H:%M:%S"), "method": self.command, "path": url.path,
                    "query": q, "body": body, "errcode": answer.get("errcode", 0)}
            with st.lock:
                st.calls.append(call)
            print("%(time)s %(method)s %(path)s errcode=%(errcode)s" % call, flush=True)
        # compact and in insertion order: 009 cuts the token out of the text by position
        data = json.dumps(answer, ensure_ascii=False, separators=(",", ":")).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


# ---- WeChat's endpoints -------------------------------------------------------------------

def token(st, q, body):
    if q.get("grant_type") != "client_credential":
        return error(40002)
    if q.get("appid") not in st.apps:
        return error(40013)
    if st.apps[q["appid"]] != q.get("secret"):
        return error(40125)
    return {"access_token": st.issue_token(q["appid"]), "expires_in": 7200}


def user_get(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    ids = list(st.followers.get(appid, {}))
    start = ids.index(q["next_openid"]) + 1 if q.get("next_openid") in ids else 0
    page = ids[start:start + 10000]
    answer = {"total": len(ids), "count": len(page)}
    if page:
        answer["data"] = {"openid": page}
    answer["next_openid"] = page[-1] if page else ""
    return answer


def user_info(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    user = st.followers.get(appid, {}).get(q.get("openid"))
    if user is None:
        return error(40003)
    answer = {k: v for k, v in user.items() if k != "tags"}
    answer["tagid_list"] = [st.tags[appid][t] for t in user["tags"]]
    return answer


def template_send(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    msg = loose_json(body)
    if msg is None:
        return error(47001)
    if msg.get("touser") not in st.followers.get(appid, {}):
        return error(40003)
    if not msg.get("template_id"):
        return error(40037)
    st.sent.append({"kind": "template", "appid": appid, "touser": msg["touser"], "msg": msg})
    return {"errcode": 0, "errmsg": "ok", "msgid": len(st.sent)}


def custom_send(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    msg = loose_json(body)
    if msg is None or not msg.get("msgtype"):
        return error(47001)
    if msg.get("touser") not in st.followers.get(appid, {}):
        return error(40003)
    st.sent.append({"kind": "custom", "appid": appid, "touser": msg["touser"], "msg": msg})
    return {"errcode": 0, "errmsg": "ok"}


def qrcode_create(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    req = loose_json(body)
    if req is None or "action_info" not in req:
        return error(47001)
    scene = req["action_info"].get("scene", {})
    ticket = "gQ" + secrets.token_urlsafe(30)
    expire = int(req.get("expire_seconds") or 60)
    st.qrcodes[ticket] = {"appid": appid, "scene_id": str(scene.get("scene_id", scene.get("scene_str", ""))),
                          "expire_seconds": expire}
    return {"ticket": ticket, "expire_seconds": expire, "url": "http://weixin.qq.com/q/" + ticket[2:24]}


def tags_get(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    users = st.followers.get(appid, {}).values()
    return {"tags": [{"id": i, "name": n, "count": sum(n in u["tags"] for u in users)}
                     for n, i in st.tags.get(appid, {}).items()]}


def tag_users(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    req = loose_json(body) or {}
    names = [n for n, i in st.tags.get(appid, {}).items() if str(i) == str(req.get("tagid"))]
    ids = [o for o, u in st.followers.get(appid, {}).items() if names and names[0] in u["tags"]]
    answer = {"count": len(ids)}
    if ids:
        answer["data"] = {"openid": ids}
    answer["next_openid"] = ids[-1] if ids else ""
    return answer


def jscode2session(st, q, body):
    if q.get("appid") not in st.apps:
        return error(40013)
    if st.apps[q["appid"]] != q.get("secret"):
        return error(40125)
    owner = st.codes.pop(q.get("js_code"), None)
    if owner is None or owner[0] != q["appid"]:
        return error(40029)
    # openid comes last, as WeChat sends it (UtilForWeiXinMini.GetOpenId takes the last value)
    return {"session_key": secrets.token_urlsafe(18), "openid": owner[1]}


def phone_number(st, q, body):
    appid = st.app_of(q.get("access_token"))
    if appid is None:
        return error(40001)
    code = (loose_json(body) or {}).get("code")
    owner = st.phone_codes.pop(code, None)
    if owner is None or owner[0] != appid:
        return error(40029)
    phone = owner[1]
    return {"errcode": 0, "errmsg": "ok", "phone_info": {
        "phoneNumber": phone, "purePhoneNumber": phone, "countryCode": "86",
        "watermark": {"timestamp": int(time.time()), "appid": appid}}}


# ---- the stand-in's own control paths -----------------------------------------------------

def status(st, q, body):
    with st.lock:
        return {"apps": sorted(st.apps), "tokens": len(st.tokens),
                "followers": {a: list(f.values()) for a, f in st.followers.items()},
                "qrcodes": st.qrcodes, "sent": st.sent, "calls": st.calls}


def subscribe(st, q, body):
    appid = q.get("appid") or next(iter(st.apps))
    with st.lock:
        if appid not in st.apps:
            return error(40013)
        openid = q.get("openid") or openid_for(appid, secrets.token_hex(8))
        qr = st.qrcodes.get(q.get("ticket", ""), {})
        tag = q.get("tag")
        if tag:
            tags = st.tags.setdefault(appid, {})
            tags.setdefault(tag, 100 + len(tags))
        st.followers.setdefault(appid, {})[openid] = {
            "subscribe": 1, "openid": openid, "nickname": q.get("nickname", ""), "sex": 0,
            "language": "zh_CN", "city": "", "province": "", "country": "", "headimgurl": "",
            "subscribe_time": int(time.time()), "remark": q.get("remark", ""), "groupid": 0,
            "subscribe_scene": "ADD_SCENE_QR_CODE" if qr else "ADD_SCENE_SEARCH",
            "qr_scene": int(qr["scene_id"]) if qr.get("scene_id", "").isdigit() else 0,
            "qr_scene_str": "", "tags": [tag] if tag else []}
    answer = {"errcode": 0, "openid": openid}
    if q.get("callback"):
        # WeChat pushes the event to the account's server URL
        xml = ("<xml><ToUserName><![CDATA[gh_%s]]></ToUserName><FromUserName><![CDATA[%s]]></FromUserName>"
               "<CreateTime>%d</CreateTime><MsgType><![CDATA[event]]></MsgType><Event><![CDATA[subscribe]]></Event>"
               "<EventKey><![CDATA[%s]]></EventKey></xml>"
               % (hashlib.sha1(appid.encode()).hexdigest()[:12], openid, int(time.time()),
                  "qrscene_" + qr["scene_id"] if qr else ""))
        answer["callback"] = post(q["callback"], xml)
    return answer


def verify(st, q, body):
    server_token = q.get("token", st.server_token)
    timestamp, nonce, echostr = str(int(time.time())), secrets.token_hex(5), secrets.token_hex(8)
    signature = hashlib.sha1("".join(sorted([server_token, timestamp, nonce])).encode()).hexdigest()
    sep = "&" if "?" in q["callback"] else "?"
    url = q["callback"] + sep + urllib.parse.urlencode(
        {"signature": signature, "timestamp": timestamp, "nonce": nonce, "echostr": echostr})
    reply = post(url, None)
    return {"errcode": 0, "echostr": echostr, "reply": reply, "verified": reply == echostr}


def jscode(st, q, body):
    appid = q.get("appid", "")
    with st.lock:
        if appid not in st.apps:
            return error(40013)
        openid = st.mini_users.setdefault((appid, q.get("user", "user")), openid_for(appid, q.get("user", "user")))
        code = secrets.token_hex(16)
        st.codes[code] = (appid, openid)
    return {"errcode": 0, "code": code, "openid": openid}


def phonecode(st, q, body):
    appid = q.get("appid", "")
    with st.lock:
        if appid not in st.apps:
            return error(40013)
        code = secrets.token_hex(16)
        st.phone_codes[code] = (appid, q.get("phone", ""))
    return {"errcode": 0, "code": code}


def gettoken(st, q, body):
    appid = q.get("appId", "")
    with st.lock:
        if appid not in st.apps:
            return {"Message": "invalid appid", "Token": ""}
        current = st.latest.get(appid)
        if st.app_of(current) is None:
            current = st.issue_token(appid)
    return {"Message": "ok", "Token": current}


def reset(st, q, body):
    with st.lock:
        st.reset()
    return {"errcode": 0}


def post(url, data):
    try:
        req = urllib.request.Request(url, data=data.encode("utf-8") if data is not None else None,
                                     headers={"Content-Type": "text/xml"})
        with urllib.request.urlopen(req, timeout=60) as r:
            return r.read().decode("utf-8")
    except Exception as e:  # the answer shows what the server said
        return "error: %s" % e


ROUTES = {
    "/cgi-bin/token": token,
    "/cgi-bin/user/get": user_get,
    "/cgi-bin/user/info": user_info,
    "/cgi-bin/message/template/send": template_send,
    "/cgi-bin/message/custom/send": custom_send,
    "/cgi-bin/qrcode/create": qrcode_create,
    "/cgi-bin/tags/get": tags_get,
    "/cgi-bin/user/tag/get": tag_users,
    "/sns/jscode2session": jscode2session,
    "/wxa/business/getuserphonenumber": phone_number,
    "/stub/status": status,
    "/stub/subscribe": subscribe,
    "/stub/verify": verify,
    "/stub/jscode": jscode,
    "/stub/phonecode": phonecode,
    "/stub/gettoken": gettoken,
    "/stub/reset": reset,
}


def main():
    parser = argparse.ArgumentParser(description="WeChat API stand-in")
    parser.add_argument("--port", type=int, default=8290)
    parser.add_argument("--app", action="append", help="APPID:SECRET (repeatable)")
    parser.add_argument("--token", default="wxgzh", help="the account's server token (wxgzhToken)")
    args = parser.parse_args()
    Handler.state = State(args.app or DEFAULT_APPS, args.token)
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("WeChat API stand-in on http://127.0.0.1:%d/" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
