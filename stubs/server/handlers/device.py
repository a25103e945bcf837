"""Server stand-in (stubs/): the vendor's device services that Navi.Base.NetWork.DeviceInfo, DevicePath and CLDNet call.

All on api.navi-portal.example/api.php, form fields named like the C# parameters, JSON answers named like the
members they fill; an unknown device, product or key gets {Result: 0}. Data: data.json "devices" (found by ASN or
id) and "products" (found by product name or by the product code, characters 1-4 of a version).
- ac=getupinfo (uid, ver, asn, subjectFileVer): {Result, id, SN, version, upstatus, newversion, subupstatus, SubVerUrl}
  (the device keeps the card's theme version subjectFileVer as SubjectFileVer; subupstatus from it, see theme)
- ac=getnaviway (uid, productCode, drivePath): {Result, paths: [DevicePath]} under the install folder on drivePath
- ac=adddevice&key (uid, list = JSON list of devices): adds/names them for the user (a new device without an SN gets
  one, "SN" and its number after 500); {Result, list: [{id, name, flag}]}
- ac=checkstate&key (deviceId): {Result, upstatus}
- ac=newverinfo&key (version, pixel, subjectFileVer): {Result, Verno, Vername, Verlink}
- ac=savecontact&key (uid, version, mobile, other): kept in received.log (kind "contact"); {Result: 1}
- ac=nettime: the server time as text, "yyyy-MM-dd HH:mm:ss"
"""
import json
import re
import time
import __main__ as server


def product_of(req, name="", code=""):
    return next((p for p in req.data.get("products", []) if p["product"] == name or p["code"] == code), None)


def state(req, d):
    """upstatus and newversion: kept on the device, else "2" when its product has a newer version."""
    p = product_of(req, name=d.get("product", ""))
    newer = p["Verno"] if p and p["Verno"] != d.get("version", "") else ""
    return d.get("upstatus") or ("2" if newer else "1"), newer


def theme(req, d):
    """subupstatus and SubVerUrl: subupstatus kept on the device, else "2" when its product has a theme (SubVer, file
    at SubVerUrl) newer than the device's theme version (SubjectFileVer, the card's last report), else "3"."""
    p = product_of(req, name=d.get("product", ""))
    card = str(d.get("SubjectFileVer", ""))
    newer = p and p.get("SubVerUrl") and p.get("SubVer", 0) > (int(card) if card.isdigit() else 0)
    return {"subupstatus": d.get("subupstatus") or ("2" if newer else "3"), "SubVerUrl": p["SubVerUrl"] if p else ""}


def paths(p, drive_path):
    sep = "/" if "/" in drive_path and "\\" not in drive_path else "\\"
    base = drive_path.rstrip("\\/")
    prog = base if re.split(r"[\\/]", base)[-1].lower() == p["NaviDir"].lower() else base + sep + p["NaviDir"]
    paras = prog + sep + p["ParasDir"] + sep
    return {"Programpath": prog + sep, "ProgramFilePath": prog + sep + p["ProgramFile"], "DataPath": prog + sep,
            "ParasPath": paras, "AddressBookPath": paras, "AddressBookFilePath": paras + "AddrParams.cld",
            "HistoryRoutePath": paras, "HistoryRouteFilePath": paras + "HisTrackParams.cld",
            "CustomCameraFilePath": paras + "CustomCamera.cld", "RPParamsFilePath": paras + "RPParams.cld",
            "Otherfloder": p["Otherfloder"], "Otherfiles": p["Otherfiles"]}


def handle(req):
    if req.host != "api.navi-portal.example" or req.path != "/api.php":
        return None
    ac = req.field("ac")
    if ac == "nettime":
        return server.text_answer(time.strftime("%Y-%m-%d %H:%M:%S"), "text/plain; charset=utf-8")
    if ac == "getupinfo":
        d = next((d for d in req.data["devices"] if req.field("asn") and d.get("ASN") == req.field("asn")), None)
        if d is None:
            return server.json_answer({"Result": 0})
        if req.field("subjectFileVer").isdigit():
            with req.lock:
                d["SubjectFileVer"] = int(req.field("subjectFileVer"))
        upstatus, newer = state(req, d)
        return server.json_answer({"Result": 1, "id": d["id"], "SN": d.get("SN", ""), "version": d.get("version", ""),
                                   "upstatus": upstatus, "newversion": newer, **theme(req, d)})
    if ac == "getnaviway":
        p = product_of(req, code=req.field("productCode"))
        if p is None:
            return server.json_answer({"Result": 0, "paths": []})
        return server.json_answer({"Result": 1, "paths": [paths(p, req.field("drivePath"))]})
    if ac not in ("adddevice", "checkstate", "newverinfo", "savecontact"):
        return None
    user = req.user(req.field("uid") or None)
    if user is None:
        return server.json_answer({"Result": 0})
    if ac == "adddevice":
        answer = []
        with req.lock:
            for item in json.loads(req.field("list") or "[]"):
                d = next((d for d in req.data["devices"] if (item.get("ASN") and d.get("ASN") == item["ASN"])
                          or (item.get("SN") and d.get("SN") == item["SN"])), None)
                if d is None:
                    p = product_of(req, code=item.get("version", "")[1:5])
                    new_id = max([x["id"] for x in req.data["devices"]] + [500]) + 1
                    d = {"id": new_id, "SN": item.get("SN") or "SN%04d" % (new_id - 500),
                         "ASN": item.get("ASN", ""), "product": p["product"] if p else "",
                         "version": item.get("version", ""), "userid": user["id"], "binduid": "", "bindusername": ""}
                    req.data["devices"].append(d)
                ok = d.get("userid") in (None, "", 0, user["id"])
                if ok:
                    d["userid"], d["name"] = user["id"], item.get("name", "")
                answer.append({"id": d["id"], "name": d.get("name", ""), "flag": "1" if ok else "0"})
        req.received("adddevice", uid=user["id"], devices=answer)
        return server.json_answer({"Result": 1, "list": answer})
    if ac == "checkstate":
        d = next((d for d in req.data["devices"] if str(d["id"]) == req.field("deviceId")), None)
        return server.json_answer({"Result": 1, "upstatus": state(req, d)[0]} if d else {"Result": 0})
    if ac == "newverinfo":
        p = product_of(req, code=req.field("version")[1:5])
        if p is None:
            return server.json_answer({"Result": 0})
        return server.json_answer({"Result": 1, "Verno": p["Verno"], "Vername": p["Vername"], "Verlink": p["Verlink"]})
    req.received("contact", **{k: req.field(k) for k in ("uid", "version", "mobile", "other")})
    return server.json_answer({"Result": 1})
