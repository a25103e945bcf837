"""Server stand-in (stubs/): the vendor's user services that Navi.Base.NetWork.UserInfo calls.

- api.navi-portal.example/api.php?ac=login (form: account, password): password is what the client's
  CLDMethod.GetPassword sends, taken to be the lowercase hex MD5 of the plain password; checked against
  data.json users. Answer {Result: 1, id, username, key, imageurl} or {Result: 0}.
- www.navi-portal.example/pcinfo.php?mod=uninstall (form: username, version, os, cpid, reason): kept in
  received.log (kind "uninstall"); answer {Result: 1}.
"""
import hashlib
import __main__ as server


def handle(req):
    if req.host == "api.navi-portal.example" and req.path == "/api.php" and req.field("ac") == "login":
        account, password = req.field("account"), req.field("password").lower()
        for u in req.data["users"]:
            if u["username"] == account and hashlib.md5(u["password"].encode("utf-8")).hexdigest() == password:
                return server.json_answer({"Result": 1, "id": u["id"], "username": u["username"],
                                           "key": u["key"], "imageurl": u["imageurl"]})
        return server.json_answer({"Result": 0})
    if req.host == "www.navi-portal.example" and req.path == "/pcinfo.php" and req.field("mod") == "uninstall":
        req.received("uninstall", **{k: req.field(k) for k in ("username", "version", "os", "cpid", "reason")})
        return server.json_answer({"Result": 1})
    return None
