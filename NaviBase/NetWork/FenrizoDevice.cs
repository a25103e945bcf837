/*
 * Binds or unbinds a device to an account with one GET request that carries the action, key and
 * device id in the query string, and reduces the JSON answer to a boolean.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;
using Navi.Base.Method;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 导航设备与帐号的绑定
    /// </summary>
    public class FenrizoDevice
    {
        /// <summary>
        /// 绑定 (bind 为 true) 或解绑设备：urlHead?mod=cldpnd&amp;ctrl=navigator&amp;ac=bind|unbind&amp;key=..&amp;deviceId=..，
        /// 服务器应答 Result 为 1 时返回 true
        /// </summary>
        public static bool Bind_navigator(string urlHead, string key, string deviceId, bool bind)
        {
            try
            {
                // Both values are URL-encoded so characters such as & or = in them cannot split
                // the query string.
                string url = urlHead + "?mod=cldpnd&ctrl=navigator&ac=" + (bind ? "bind" : "unbind")
                    + "&key=" + HttpUtility.UrlEncode(key) + "&deviceId=" + HttpUtility.UrlEncode(deviceId);
                return new JavaScriptSerializer().Deserialize<ResultInfo>(CLDMethod.getHtmlInfo(url)).Result == 1;
            }
            catch (Exception)
            {
                // Network or parse errors give false, the same as a refused request, so callers
                // cannot tell them apart.
                return false;
            }
        }
    }
}
