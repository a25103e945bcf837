/*
 * Holds one set of paths on a navigation device and asks the server for them. GetDevicePathInfo
 * posts uid, productCode and drivePath with this instance's codeName, then reads both the paths
 * array and Result from the same JSON reply. Nothing is copied into the calling instance; the
 * caller gets a new list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using Navi.Base.Method;

namespace Navi.Base.NetWork
{
    /// <summary>
    /// 导航设备上的目录与文件 (程序、数据、地址簿、历史轨迹、参数)
    /// </summary>
    public class DevicePath
    {
        /// <summary>
        /// 与服务器通讯的编码
        /// </summary>
        public string codeName = "utf-8";

        public string Programpath = "";
        public string ProgramFilePath = "";
        public string DataPath = "";
        public string ParasPath = "";
        public string AddressBookPath = "";
        public string AddressBookFilePath = "";
        public string HistoryRoutePath = "";
        public string HistoryRouteFilePath = "";
        public string CustomCameraFilePath = "";
        public string RPParamsFilePath = "";
        public string Otherfloder = "";
        public string Otherfiles = "";

        /// <summary>
        /// 按产品号向服务器取设备在 drivePath 上的路径；失败时 paths 为空列表
        /// </summary>
        public ResultInfo GetDevicePathInfo(string url, string uid, string productCode, string drivePath, out List<DevicePath> paths)
        {
            // Set before the try so that callers get an empty list, not null, if the post or the
            // parse throws.
            paths = new List<DevicePath>();
            try
            {
                NameValueCollection values = new NameValueCollection();
                values.Add("uid", uid);
                values.Add("productCode", productCode);
                values.Add("drivePath", drivePath);
                string text = CLDMethod.postHtmlInfo(url, values, codeName);
                JavaScriptSerializer js = new JavaScriptSerializer();
                Dictionary<string, object> answer = js.Deserialize<Dictionary<string, object>>(text);
                // A reply without paths keeps the empty list, and Result is still read.
                if (answer.ContainsKey("paths"))
                    paths = js.ConvertToType<List<DevicePath>>(answer["paths"]);
                // Result is parsed from the same reply text a second time.
                return js.Deserialize<ResultInfo>(text);
            }
            catch (Exception)
            {
                // Any exception gives Result -1, and paths keeps whatever was assigned before the
                // failure.
                return new ResultInfo();
            }
        }
    }
}
