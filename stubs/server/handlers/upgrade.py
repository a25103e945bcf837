"""Server stand-in (stubs/): the vendor's upgrade service that pcNaviOne's upgrade module calls.

api.navi-portal.example/update.php, query fields as the code sends them (UID, DeviceId, CMD, key, ...):
- CMD=order: the device's upgrade order as JSON, the fields Common.getDownParas reads (DeviceId, OrderId, VerCode,
  Pixel, FileSize = bytes of the archives, appBtUrl/dataBtUrl/mapBtUrl and the Thunder-only *XlUrl, empty here);
  {Result: 0} for a wrong key or a device without an order. Data: data.json "orders" (OrderId, DeviceId, VerCode,
  Pixel) and "packages" (VerCode and the app/data/map archives, paths under files/www.navi-portal.example/).
- CMD=down (downloaded and installed; SDSize = bytes) and CMD=cancel (with CancelReason, qq, contact): kept in
  received.log; Result 1 for a known device order.
The archives are plain files (served with Range by the core); a download of one is kept as kind "download" with
its Range header, so a run can show a resumed download.
"""
import os

import __main__ as server

BASE = "http://www.navi-portal.example/"
HOST = "www.navi-portal.example"


def order_answer(req, order):
    pkg = next((p for p in req.data.get("packages", []) if p["VerCode"] == order["VerCode"]), None)
    if pkg is None:
        return {"Result": 0}
    answer = {"Result": 1, "DeviceId": str(order["DeviceId"]), "OrderId": order["OrderId"], "VerCode": order["VerCode"],
              "Pixel": order.get("Pixel", ""), "FileSize": 0}
    for kind in ("app", "data", "map"):
        path = pkg.get(kind, "")
        answer[kind + "BtUrl"] = BASE + path if path else ""
        answer[kind + "XlUrl"] = ""
        full = server.file_path(HOST, path) if path else None
        answer["FileSize"] += os.path.getsize(full) if full else 0
    return answer


def handle(req):
    if req.host == HOST and req.path.startswith("/upgrade/"):
        req.received("download", path=req.path, range=req.headers.get("Range", ""))
        return None
    if req.host != "api.navi-portal.example" or req.path != "/update.php":
        return None
    user = req.user(req.field("UID"))
    if user is None:
        return server.json_answer({"Result": 0})
    cmd, device_id = req.field("CMD"), req.field("DeviceId")
    order = next((o for o in req.data.get("orders", []) if str(o["DeviceId"]) == device_id
                  and (cmd == "order" or req.field("OrderId") in ("", o["OrderId"]))), None)
    if cmd == "order":
        return server.json_answer(order_answer(req, order) if order else {"Result": 0})
    if cmd == "down":
        req.received("down", **{k: req.field(k) for k in ("UID", "DeviceId", "OrderId", "SDSize")})
        return server.json_answer({"Result": 1 if order else 0})
    if cmd == "cancel":
        req.received("cancel", **{k: req.field(k).strip() for k in ("UID", "DeviceId", "CancelReason", "qq", "contact")})
        return server.json_answer({"Result": 1 if order else 0})
    return None
