/*
 * Logs a user in and reports uninstall reasons by posting form fields as UTF-8 and reading a JSON
 * reply. Login parses the reply twice: once as ResultInfo, and, only when Result is 1, as
 * UserInfo. It then copies four fields into this instance and records the instance in the static
 * lastLogin shared by the whole process.
 */
using System;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using Navi.Base.Method;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 登录用户。接口参数以表单字段提交 (字段名同参数名)，应答为 JSON，字段名同所填的成员
    /// </summary>
    public class UserInfo
    {
        public int id;
        public string username = "";
        public string key = "";
        public string imageurl = "";
        public string password = "";

        /// <summary>
        /// 最近一次登录成功的用户
        /// </summary>
        public static UserInfo lastLogin;

        /// <summary>
        /// 登录 (password 为 CLDMethod.GetPassword 处理后的密码)；成功时填入 id, username, key, imageurl
        /// </summary>
        public ResultInfo Login(string url, string account, string password)
        {
            ResultInfo res = new ResultInfo();
            try
            {
                NameValueCollection values = new NameValueCollection();
                values.Add("account", account);
                values.Add("password", password);
                string answer = CLDMethod.postHtmlInfo(url, values, "utf-8");
                JavaScriptSerializer js = new JavaScriptSerializer();
                // A reply that deserializes to null makes the next line throw, which the catch
                // turns into Result -1.
                res = js.Deserialize<ResultInfo>(answer);
                if (res.Result == 1)
                {
                    // The password field is not copied from the reply.
                    UserInfo user = js.Deserialize<UserInfo>(answer);
                    id = user.id;
                    username = user.username;
                    key = user.key;
                    imageurl = user.imageurl;
                    // lastLogin holds this instance itself, so later changes to it show there; a
                    // failed login leaves the previous value in place.
                    lastLogin = this;
                }
            }
            catch (Exception)
            {
                // Network or parse errors give Result -1, which callers can tell apart from a
                // refusal (0).
                res = new ResultInfo();
            }
            return res;
        }

        /// <summary>
        /// 提交卸载原因，服务器接收返回 true
        /// </summary>
        public bool UnInstallReason(string url, string username, string version, string os, string cpid, string reason)
        {
            try
            {
                NameValueCollection values = new NameValueCollection();
                values.Add("username", username);
                values.Add("version", version);
                values.Add("os", os);
                values.Add("cpid", cpid);
                values.Add("reason", reason);
                // Only a bool comes back: errors and refusals both give false.
                return new JavaScriptSerializer().Deserialize<ResultInfo>(CLDMethod.postHtmlInfo(url, values, "utf-8")).Result == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
