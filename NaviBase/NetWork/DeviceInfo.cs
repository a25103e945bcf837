/*
 * Client for the device endpoints. Each public method packs its arguments into form fields, posts
 * them through a shared pair of Request overloads, and copies selected fields of the JSON answer
 * into this instance only when Result is 1. The string Request posts with the static codeName
 * encoding and reads Result from the reply. The DeviceInfo overload parses the same reply text a
 * second time into a separate DeviceInfo, so reply keys must match the field names here. Failures
 * are not thrown to callers: they surface as Result -1 and, where it applies, a null answer or an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using Navi.Base.Method;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 导航设备。接口参数以表单字段提交 (字段名同参数名)，应答为 JSON，字段名同所填的成员
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// 与服务器通讯的编码
        /// </summary>
        public static string codeName = "utf-8";

        public int id;
        public string name = "";
        public string version = "";
        public string SN = "";
        public string ASN = "";
        public string Pixel = "";
        public string VerNum = "";
        public bool IsRetail;
        public string Port = "";
        public string BaudRate = "";
        public string EncryptID = "";
        public string VolumeType = "";
        public string binduid = "";
        public string bindusername = "";
        /// <summary>
        /// 升级状态："1" 最新，"2" 可升级，"3"/"5" 卡异常，"4" 升级中
        /// </summary>
        public string upstatus = "";
        public string newversion = "";
        public string newversionname = "";
        /// <summary>
        /// 专题升级状态："1" 有专题 (不可用)，"2" 可更新，"3" 无，"4" 更新中
        /// </summary>
        public string subupstatus = "";
        public string SubVerUrl = "";
        public string Verno = "";
        public string Vername = "";
        public string Verlink = "";
        /// <summary>
        /// 添加设备的结果，"1" 成功
        /// </summary>
        public string flag = "";
        public bool Link;
        public bool isGALNOTEC;
        public bool isKLD;
        public string AddTime = "";
        public string HisTime = "";
        public string UpdateTime = "";
        public string KLDPND_DevOSVer = "";
        public string KLDPND_ReleaseTime = "";
        public string KLDPND_CheckVersion = "";
        public string KLDPND_VerName = "";
        public DevicePath Path = new DevicePath();

        /// <summary>
        /// 按板子序列号取激活码与服务器版本；成功时填入 id, SN, version 及升级状态
        /// </summary>
        public ResultInfo GetSNandGetUpdate(string url, string uid, string ver, string asn, string subjectFileVer)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("uid", uid);
            values.Add("ver", ver);
            values.Add("asn", asn);
            values.Add("subjectFileVer", subjectFileVer);
            DeviceInfo answer;
            // res and answer come from the same reply; on success only the seven fields below are
            // copied, and the rest of this instance keeps its values.
            ResultInfo res = Request(url, values, out answer);
            if (res.Result == 1)
            {
                id = answer.id;
                SN = answer.SN;
                version = answer.version;
                upstatus = answer.upstatus;
                newversion = answer.newversion;
                subupstatus = answer.subupstatus;
                SubVerUrl = answer.SubVerUrl;
            }
            return res;
        }

        /// <summary>
        /// 把设备加到用户名下；list 带去要加的设备，带回服务器的结果 (flag "1" 为成功)
        /// </summary>
        public ResultInfo AddDevice(string url, string uid, ref List<DeviceInfo> list)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("uid", uid);
            // The whole list is sent as one JSON field; Serialize writes every public instance
            // field of each device, including the nested Path object.
            values.Add("list", new JavaScriptSerializer().Serialize(list));
            string text;
            // The raw reply text is kept so the list can be parsed separately from Result.
            ResultInfo res = Request(url, values, out text);
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                Dictionary<string, object> answer = js.Deserialize<Dictionary<string, object>>(text);
                // A reply without a list key yields an empty list rather than null, so the
                // caller's list is always replaced and never left as the input.
                list = answer.ContainsKey("list") ? js.ConvertToType<List<DeviceInfo>>(answer["list"]) : new List<DeviceInfo>();
            }
            catch (Exception)
            {
                // Any parse failure also replaces the list with an empty one, while res still
                // carries its own Result.
                list = new List<DeviceInfo>();
            }
            return res;
        }

        /// <summary>
        /// 重新检查设备状态，成功时填入 upstatus
        /// </summary>
        public ResultInfo RetryCheckSN(string url, string deviceId)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("deviceId", deviceId);
            DeviceInfo answer;
            ResultInfo res = Request(url, values, out answer);
            // Only upstatus is refreshed; newversion and subupstatus keep their earlier values.
            if (res.Result == 1)
                upstatus = answer.upstatus;
            return res;
        }

        /// <summary>
        /// 取新版本信息 (Verno, Vername, Verlink)，通讯失败时 info 为 null
        /// </summary>
        public ResultInfo GetUpdateVerInfo(string url, string version, string pixel, string subjectFileVer, out DeviceInfo info)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("version", version);
            values.Add("pixel", pixel);
            values.Add("subjectFileVer", subjectFileVer);
            // The parsed reply is handed back as info instead of being copied into this instance.
            return Request(url, values, out info);
        }

        /// <summary>
        /// 提交联系方式 (暂无可升级版本时)
        /// </summary>
        public ResultInfo SaveVerAndContact(string url, string uid, string version, string mobile, string other)
        {
            NameValueCollection values = new NameValueCollection();
            values.Add("uid", uid);
            values.Add("version", version);
            values.Add("mobile", mobile);
            values.Add("other", other);
            DeviceInfo answer;
            // Only Result is used here; the parsed answer is dropped.
            return Request(url, values, out answer);
        }

        /// <summary>
        /// Wraps the string overload and deserializes its text into a new DeviceInfo; a parse
        /// exception leaves answer null, and res is returned unchanged.
        /// </summary>
        private static ResultInfo Request(string url, NameValueCollection values, out DeviceInfo answer)
        {
            string text;
            ResultInfo res = Request(url, values, out text);
            try
            {
                answer = new JavaScriptSerializer().Deserialize<DeviceInfo>(text);
            }
            catch (Exception)
            {
                answer = null;
            }
            return res;
        }

        private static ResultInfo Request(string url, NameValueCollection values, out string text)
        {
            // An out parameter must be set on every path, including the catch, so text is assigned
            // before the post.
            text = "";
            try
            {
                text = CLDMethod.postHtmlInfo(url, values, codeName);
                // A null deserialize result is replaced by a new ResultInfo whose Result defaults
                // to -1, so callers can read Result without a null check.
                return new JavaScriptSerializer().Deserialize<ResultInfo>(text) ?? new ResultInfo();
            }
            catch (Exception)
            {
                return new ResultInfo();
            }
        }
    }
}
