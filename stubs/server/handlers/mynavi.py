"""Stand-in for the vendor's "my device" page of the MyNavi plug-in (shared/DESIGN.md), host www.navi-portal.example:
`/?mod=cldpnd&ctrl=navigator&deviceId=..&UID=..&key=..` answers an HTML page whose links are the `?CLD://` command
URLs frmFenrizo parses (cmd=<OperType>@@value=<DataType>@@k1=v1@k2=v2...); `ac=bind` with key and deviceId binds an
unbound device to the key's account, `ac=unbind` unbinds a bound one for any logged-in key (the client confirms the
bound account's password before it unbinds as another account), in the data; answer {"Result": 1|0}. The restore packages
named by data.json "restores" are plain files under files/www.navi-portal.example/restore/."""
import html

import __main__ as server

BASE = "http://www.navi-portal.example/"


def handle(req):
    if req.host != "www.navi-portal.example" or req.path != "/" or req.field("mod") != "cldpnd" \
            or req.field("ctrl") != "navigator":
        return None
    user = req.user() if req.field("key") else None
    device = next((d for d in req.data["devices"] if str(d["id"]) == req.field("deviceId")), None)
    ac = req.field("ac")
    if ac in ("bind", "unbind"):
        return server.json_answer({"Result": 1 if bind(req, user, device, ac == "bind") else 0})
    return server.text_answer(page(req, user, device))


def bind(req, user, device, on):
    if user is None or device is None:
        return False
    with req.lock:
        if on and device.get("binduid") in ("", None):
            device["binduid"], device["bindusername"] = str(user["id"]), user["username"]
        elif not on and device.get("binduid") not in ("", None):
            device["binduid"], device["bindusername"] = "", ""
        else:
            return False
    req.received("bind" if on else "unbind", deviceId=device["id"], userid=user["id"])
    return True


def command(oper, value="", **items):
    return server.cld_command(BASE, oper, value, **items)


def link(text, url):
    return "<a href=\"%s\">%s</a> " % (html.escape(url), text)


def page(req, user, device):
    if device is None:
        return server.html_page("我的导航", "<p>未连接导航设备。</p>")
    body = "<p>设备 %s (%s) 版本 %s</p>" % (html.escape(device.get("product", "")), html.escape(device.get("SN", "")),
                                        html.escape(req.field("verno") or device.get("version", "")))
    if device.get("binduid"):
        body += "<p>已绑定帐号 %s</p>" % html.escape(device.get("bindusername", ""))
        body += link("解绑", command("unbindandbind", deviceid=device["id"]))
    else:
        body += link("绑定", command("bind", deviceid=device["id"]))
    if user is None or device.get("binduid") not in ("", None, str(user["id"])):
        body += link("登录", command("login", device.get("bindusername", "")))
    body += link("升级", command("update"))
    r = req.data.get("restores", {}).get(str(device["id"]))
    if r:
        body += link("一键恢复", command("restore", "down", databturl=r["databturl"], mapbturl=r["mapbturl"],
                                      appbturl=r["appbturl"], filesize=r["filesize"], deviceid=device["id"], ano=r["ano"]))
    return server.html_page("我的导航", body)
