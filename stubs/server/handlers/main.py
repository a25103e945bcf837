"""Server stand-in (stubs/): what pcNaviOne.Common and frmMain call besides login and the device services.

- api.navi-portal.example/api.php?ac=getscore (uid, key): {Result, KMoney, HomeMsgNum, PersonMsgNum}
  (K-money and the unread counts: data.json users[].KMoney, "notices"[uid], users[].messages)
- ac=getuserinfo (uid, key): {Result, id, username, imageurl}
- ac=getdevices (uid, key): {Result, devices: [DeviceInfo]} the account's devices (data.json devices[].userid; their
  theme state from the theme version the card last reported in getupinfo, else data.json's devices[].SubjectFileVer)
- ac=getvername (ver): {Result, Vername} the name of a data version code (products' Verno, "datavernames")
  A wrong uid/key or an unknown code gets {Result: 0}.
- stat.navi-portal.example/stat.php (CpId, DeviceId, Uid, OpType, OpButton): kept in received.log (kind "stat")
- www.navi-portal.example/pcinfo.php?mod=hot: the main window's bottom strip (HTML)
"""
import __main__ as server
from handlers import device

STAT_FIELDS = ("CpId", "DeviceId", "Uid", "OpType", "OpButton")


def handle(req):
    if req.host == "stat.navi-portal.example" and req.path == "/stat.php":
        req.received("stat", **{k: req.field(k) for k in STAT_FIELDS})
        return server.text_answer("1", "text/plain; charset=utf-8")
    if req.host == "www.navi-portal.example" and req.path == "/pcinfo.php" and req.field("mod") == "hot":
        return server.text_answer("<html><head><meta charset=\"utf-8\"></head><body>"
                                  "<a href=\"http://www.navi-portal.example/forum.php\">热门：导航升级常见问题</a>"
                                  "</body></html>")
    if req.host != "api.navi-portal.example" or req.path != "/api.php":
        return None
    ac = req.field("ac")
    if ac == "getvername":
        code = req.field("ver")
        names = {p["Verno"].split("-")[-1]: p["Vername"] for p in req.data.get("products", [])}
        names.update(req.data.get("datavernames", {}))
        if code in names:
            return server.json_answer({"Result": 1, "Vername": names[code]})
        return server.json_answer({"Result": 0})
    if ac not in ("getscore", "getuserinfo", "getdevices"):
        return None
    user = req.user(req.field("uid"))
    if user is None:
        return server.json_answer({"Result": 0})
    if ac == "getscore":
        return server.json_answer({"Result": 1, "KMoney": user.get("KMoney", 0),
                                   "HomeMsgNum": req.data.get("notices", {}).get(str(user["id"]), 0),
                                   "PersonMsgNum": user.get("messages", 0)})
    if ac == "getuserinfo":
        return server.json_answer({"Result": 1, "id": user["id"], "username": user["username"],
                                   "imageurl": user.get("imageurl", "")})
    devices = []
    for d in req.data["devices"]:
        if d.get("userid") != user["id"]:
            continue
        upstatus, newer = device.state(req, d)
        devices.append({"id": d["id"], "name": d.get("name") or d.get("product", ""), "SN": d.get("SN", ""),
                        "ASN": d.get("ASN", ""), "version": d.get("version", ""), "upstatus": upstatus,
                        "newversion": newer, "binduid": d.get("binduid", ""),
                        "bindusername": d.get("bindusername", ""), **device.theme(req, d)})
    return server.json_answer({"Result": 1, "devices": devices})
