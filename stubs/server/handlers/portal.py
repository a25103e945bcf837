"""Stand-in for the vendor's portal pages that pcNaviOne's home and my-devices pages load (shared/DESIGN.md):
the "my devices" page (pcinfo.php?mod=mymachine) listing the account's devices with the `?CLD://` command links
frmMyNaviEquipment parses, and the site's register page. The home page's ad list (first fetched from www.ads.example,
later from the list's own <Url>, ads.example) is served by the core from files/ads.example/ (server.FILE_HOSTS)."""
import html

import __main__ as server


def handle(req):
    if req.host != "www.navi-portal.example":
        return None
    if req.path == "/pcinfo.php" and req.field("mod") == "mymachine":
        return server.text_answer(my_machine(req))
    if req.path == "/member.php" and req.field("mod") == "register":
        return server.text_answer(server.html_page("注册",
                                                   "<p>注册示例导航家园网帐号（示例页面）。</p>"))
    return None


def command(name, value, device_id):
    """A page command in the form frmMyNaviEquipment parses: ?CLD://cmd=..@@value=..@@DeviceId=.."""
    return server.cld_command("http://www.navi-portal.example/pcinfo.php", name, value, DeviceId=device_id)


def my_machine(req):
    user = req.user(req.field("UID"))
    if user is None:
        return server.html_page("我的设备", "<p>请先登录。</p>")
    linked = req.field("LinkDeviceId")
    rows = []
    for d in req.data["devices"]:
        if d.get("userid") != user["id"]:
            continue
        state = "已连接" if str(d["id"]) == linked else "未连接"
        rows.append("<tr><td>%s</td><td>%s</td><td>%s</td><td>%s</td>"
                    "<td><a href=\"%s\">开始升级</a> <a href=\"%s\">更新专题</a></td></tr>"
                    % (html.escape(d.get("name") or d.get("product", "")), html.escape(d.get("SN", "")),
                       html.escape(d.get("version", "")), state,
                       html.escape(command("update", "start", d["id"])),
                       html.escape(command("update", "updatesub", d["id"]))))
    body = "<h3>%s 的设备</h3><table>%s</table>" % (html.escape(user["username"]), "".join(rows) or "<tr><td>暂无设备</td></tr>")
    return server.html_page("我的设备", body)
