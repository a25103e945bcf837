/*
 * Holds the state and server calls that the main program's forms share: addresses, the logged-in
 * user, the connected device and the device list, plus events that forms subscribe to and wrapper
 * methods raise through Raise. Server queries go through GetApi, which returns null on any Result
 * other than 1, so callers keep their old data. An upgrade runs in stages across threads.
 * DownAndBaking stores the order and starts a poller that waits for the device's downloads and
 * then asks for a backup. DownBakEnded saves the install record and starts Setup, which clears the
 * card, unpacks the archives and reports back. setupPara, downth, setupth and unrar carry state
 * between these stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Fenrizo.Navione.NaviFile;
using Navi.Base.Control;
using Navi.Base.Down;
using Navi.Base.Down.BlueLeez;
using Navi.Base.Method;
using Navi.Base.Navione;
using Navi.Base.NetWork;

namespace pcNaviOne
{
    #region 委托
    /// <summary>
    /// Signatures of the events Common raises; each wrapper method below passes its arguments to
    /// Raise in the same order as these parameters.
    /// </summary>
    public delegate void EventGetDeviceIfno();
    public delegate void EventUserLogin();
    public delegate void EventChangeMessageCountState();
    public delegate void EventChangeState(int state, string text);
    public delegate void EventAddDevice();
    public delegate void EventSelfUpdate(int deviceId, bool isShow, bool isNew);
    public delegate void EventMyNaviEquipment();
    public delegate void EventShowUpgrade();
    public delegate void EventIndex();
    public delegate void EventFrmMainMaxMin();
    public delegate void EventChangeTimer(bool enabled);
    public delegate void EventInNavione(DeviceInfo item);
    public delegate void EventOutNavione(DeviceInfo item);
    public delegate void EventUpdateEnded();
    public delegate void EventUpdating();
    public delegate void EventChangeForm(string formName);
    public delegate void EventImportEnded();
    public delegate void EventDownDataCheck();
    public delegate void EventCopyDataing(int stype, string srcPath, string reName);
    /// <summary>
    /// page names one part of the update page, as passed by the Show and UpgradeStop wrappers; show
    /// true displays it and false hides it.
    /// </summary>
    public delegate void EventShowUpdatePage(string page, bool show);
    #endregion

    /// <summary>
    /// 用户积分与未读消息
    /// </summary>
    public class UserScoreInfo
    {
        /// <summary>
        /// Filled by name from the getscore JSON answer through GetApi, so the field names are what
        /// link it to the server's keys.
        /// </summary>
        public int KMoney;
        public int HomeMsgNum;
        public int PersonMsgNum;
    }

    /// <summary>
    /// 主程序公共数据、服务器地址与事件
    /// </summary>
    public static class Common
    {
        #region 地址
        /// <summary>
        /// Every GetApi query is appended directly to this string, so it has to end where a query
        /// string can begin.
        /// </summary>
        public static string ApiUrl = "http://api.navi-portal.example/api.php?";
        public static string urlhead = "http://www.navi-portal.example/";
        public static string kldUrlHead = "http://www.navi-portal.example/";
        public static string galnotecUrlHead = "http://www.galnotec.example/";
        public static string hoturl = "http://www.navi-portal.example/pcinfo.php?mod=hot";
        public static string updateUrl = "http://api.navi-portal.example/update.php?";
        public static string MyMachineUrl = "http://www.navi-portal.example/pcinfo.php?mod=mymachine&";
        /// <summary>
        /// stat(StatInfo) appends its own "?CpId=..." query, so this address carries no query
        /// string.
        /// </summary>
        private static string statUrl = "http://stat.navi-portal.example/stat.php";
        #endregion

        #region 数据
        public static bool isDebug = false;
        public static string cpid = "";
        /// <summary>
        /// Stays null until login; userid then gives 0 and the API calls send an empty key.
        /// </summary>
        public static UserInfo loginuser = null;
        /// <summary>
        /// Set by InNavione and cleared by OutNavione; RefreshDevice puts this same object into
        /// Devices, so edits made through either reference are seen in both.
        /// </summary>
        public static DeviceInfo LinkDevice = null;
        /// <summary>
        /// RefreshDevice replaces this list with a new one instead of editing it, so code that
        /// holds the old reference keeps the old list.
        /// </summary>
        public static List<DeviceInfo> Devices = new List<DeviceInfo>();
        public static autoVersion AutoVersion = null;
        public static UserScoreInfo UserScoreInfo = null;
        public static string AreaCode = "";
        public static string SubDownUrl = "";
        /// <summary>
        /// 卡上记录分辨率的文件 (相对导航目录)
        /// </summary>
        public static string SysCfgFile = "\\" + autoVersion.sysCfgFile;
        public static string NaviSysInfoFile = "\\NaviSysInfo.dat";
        /// <summary>
        /// Filled by stat(...) and drained by GetQueue, both under a lock on this queue object,
        /// because Queue&lt;T&gt; does not guard itself against concurrent use.
        /// </summary>
        public static Queue<StatInfo> StatInfoQueue = new Queue<StatInfo>();
        /// <summary>
        /// 导航文件安装记录 (导航目录下)
        /// </summary>
        public static string pcNaviParamsFile = "导航文件安装记录.txt";
        /// <summary>
        /// 卡上导航软件的版本文件 (导航目录下)
        /// </summary>
        public static string NaviSubFile = autoVersion.verFile;

        /// <summary>
        /// 0 when nobody is logged in; Setup's install report sends this value as UID.
        /// </summary>
        public static int userid
        {
            get { return loginuser == null ? 0 : loginuser.id; }
        }

        public static int DeviceCount
        {
            get { return Devices == null ? 0 : Devices.Count; }
        }

        /// <summary>
        /// system.ini beside the executable; every cpid, download folder, download type and
        /// ContinueUpgrade value below is read from and written to this one file.
        /// </summary>
        private static string iniPath
        {
            get { return Application.StartupPath + "\\system.ini"; }
        }
        #endregion

        #region 事件
        /// <summary>
        /// No code here raises these directly; each one is raised through a wrapper that calls
        /// Raise, so handlers on forms run on their own form's thread.
        /// </summary>
        public static event EventGetDeviceIfno onGetDeviceInfo;
        public static event EventUserLogin onUserLogin;
        public static event EventChangeForm onChangeForm;
        public static event EventChangeMessageCountState OnChangeMessage;
        public static event EventChangeState OnChangeState;
        public static event EventAddDevice OnAddDevice;
        public static event EventSelfUpdate OnSelfUpdate;
        public static event EventMyNaviEquipment OnMyNaviEquipment;
        public static event EventShowUpgrade OnShowUpgrade;
        public static event EventIndex OnIndex;
        public static event EventFrmMainMaxMin OnFrmMainMaxMin;
        public static event EventChangeTimer OnChangeTimer;
        public static event EventInNavione OnInNavione;
        public static event EventOutNavione OnOutNavione;
        public static event EventUpdateEnded OnUpdateEnded;
        public static event EventUpdating OnUpdating;
        public static event EventImportEnded OnImportEnded;
        public static event EventDownDataCheck OnDownDataCheck;
        public static event EventCopyDataing OnCopyDataing;
        /// <summary>
        /// 升级页面 (frmUpdate) 显示或隐藏它的一部分：frmChooseDownType, frmImportData, DownTypeSize, Downing,
        /// frmSetuping, frmNoWinRar，或提示 DownError, SetupError
        /// </summary>
        public static event EventShowUpdatePage OnShowUpdatePage;

        /// <summary>
        /// 逐个调用订阅者；订阅者为窗体且不在其线程时，转到窗体线程执行
        /// </summary>
        private static void Raise(Delegate handler, params object[] args)
        {
            // Hands the call to the shared helper and passes this method's name as a label.
            Navi.Base.Method.Common.Raise(handler, "Common->Raise", args);
        }
        #endregion

        #region 系统配置
        public static string getCpid()
        {
            return IniFile.IniReadValue(iniPath, "System", "cpid");
        }

        public static string getSetupStatFlag()
        {
            return IniFile.IniReadValue(iniPath, "System", "setupstatflag");
        }

        /// <summary>
        /// 下载目录：[Config] filedown，未设置时用程序目录下的 FileDown
        /// </summary>
        public static void InitFileDownPath()
        {
            try
            {
                // An empty value means the setting has never been written; the default is then
                // stored, so FileDownPath later reads this same folder and not a bare "\".
                string fileDown = IniFile.IniReadValue(iniPath, "Config", "filedown");
                if (fileDown == "")
                {
                    fileDown = Application.StartupPath + "\\FileDown\\";
                    IniFile.IniWriteValue(iniPath, "Config", "filedown", fileDown);
                }
                // Runs for the configured path as well as the default, so a configured folder that
                // was deleted is created again.
                CLDMethod.CreateDir(fileDown);
            }
            catch (Exception ex)
            {
                // Failures are only logged, and FileDownPath then returns whatever the ini holds.
                SaveLog("Common->InitFileDownPath", "", "初始化下载目录失败", ex);
            }
        }

        public static void SaveLog(string where, string who, string message, Exception ex)
        {
            Navi.Base.Method.Common.SaveLog(where, who, message, ex);
        }

        /// <summary>
        /// Aborts a running worker before it is replaced. The workers catch ThreadAbortException
        /// themselves, and any failure here is swallowed so the caller can go on to start the new
        /// thread.
        /// </summary>
        public static void ReleaseThread(Thread th)
        {
            try
            {
                if (th != null && th.IsAlive)
                    th.Abort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// "key=value" 拆分后的值
        /// </summary>
        public static string getArrayValue(string[] arr)
        {
            // Example: "cpid=12" split on '=' gives {"cpid","12"} and returns "12"; a piece with
            // no '=' gives one element and returns "".
            if (arr != null && arr.Length > 1)
                return arr[1];
            return "";
        }

        /// <summary>
        /// 请求 ApiUrl + query：应答的 Result 为 1 时按 T 解析返回，否则返回 null；应答无法解析 (如空) 时抛出
        /// </summary>
        private static T GetApi<T>(string query) where T : class
        {
            // The answer is parsed twice, first as ResultInfo only to read Result and then as T,
            // so T's field names have to match the keys in the same JSON text.
            string answer = CLDMethod.getHtmlInfo(ApiUrl + query);
            JavaScriptSerializer js = new JavaScriptSerializer();
            // A Result other than 1 returns null; every caller in this class then keeps its
            // previous value.
            if (js.Deserialize<ResultInfo>(answer).Result != 1) return null;
            return js.Deserialize<T>(answer);
        }
        #endregion

        #region 统计
        public static void stat(string uid, string deviceId, string opType, string opButton)
        {
            // Only queues the record; nothing is sent here. A record goes out when a caller takes
            // it from GetQueue and passes it to stat(StatInfo).
            StatInfo info = new StatInfo();
            info.CpId = cpid;
            info.Uid = uid;
            info.DeviceId = deviceId;
            info.OpType = opType;
            info.OpButton = opButton;
            // The same lock GetQueue takes, so enqueue and dequeue never run at the same time.
            lock (StatInfoQueue)
            {
                StatInfoQueue.Enqueue(info);
            }
        }

        public static StatInfo GetQueue()
        {
            lock (StatInfoQueue)
            {
                // Returns null instead of throwing on an empty queue, so a sender can poll in a
                // loop.
                if (StatInfoQueue.Count == 0) return null;
                return StatInfoQueue.Dequeue();
            }
        }

        /// <summary>
        /// 发送一条统计
        /// </summary>
        public static void stat(StatInfo info)
        {
            // Each field is URL-encoded separately; the server's answer is read and thrown away.
            CLDMethod.getHtmlInfo(statUrl + "?CpId=" + HttpUtility.UrlEncode(info.CpId)
                + "&DeviceId=" + HttpUtility.UrlEncode(info.DeviceId)
                + "&Uid=" + HttpUtility.UrlEncode(info.Uid)
                + "&OpType=" + HttpUtility.UrlEncode(info.OpType)
                + "&OpButton=" + HttpUtility.UrlEncode(info.OpButton));
        }
        #endregion

        #region 用户
        public static void UserLogin()
        {
            // Carries no data, so subscribers read any state they need from Common's fields.
            Raise(onUserLogin);
        }

        public static void ChangeForm(string formName)
        {
            Raise(onChangeForm, formName);
        }

        /// <summary>
        /// K币与未读消息数
        /// </summary>
        public static void GetUserScoreInfo(string uid)
        {
            try
            {
                // The key is empty when nobody is logged in. A Result other than 1 leaves the
                // previous UserScoreInfo in place, and a failed request is logged, not thrown.
                UserScoreInfo score = GetApi<UserScoreInfo>("ac=getscore&uid=" + uid + "&key=" + (loginuser == null ? "" : loginuser.key));
                if (score != null)
                    UserScoreInfo = score;
            }
            catch (Exception ex)
            {
                SaveLog("Common->GetUserScoreInfo", "", "取K币失败", ex);
            }
        }

        /// <summary>
        /// 刷新登录用户的名称与头像
        /// </summary>
        public static void GetUserInfo()
        {
            try
            {
                // With no login there is nothing to refresh. Only username and imageurl are
                // copied, so the id and key in loginuser stay as they were.
                if (loginuser == null) return;
                UserInfo user = GetApi<UserInfo>("ac=getuserinfo&uid=" + loginuser.id + "&key=" + loginuser.key);
                if (user != null)
                {
                    loginuser.username = user.username;
                    loginuser.imageurl = user.imageurl;
                }
            }
            catch (Exception ex)
            {
                SaveLog("Common->GetUserInfo", "", "取用户信息失败", ex);
            }
        }
        #endregion

        #region 设备
        /// <summary>
        /// 从服务器重取登录用户 (尚未记下时为刚登录的用户) 的设备；已连接的设备保留原对象，取服务器的编号、名称、SN、升级状态、绑定与专题升级状态
        /// </summary>
        public static List<DeviceInfo> RefreshDevice()
        {
            try
            {
                // With no user, or with a Result other than 1, the current Devices list is
                // returned unchanged.
                UserInfo user = loginuser ?? UserInfo.lastLogin;
                if (user == null) return Devices;
                DeviceList answer = GetApi<DeviceList>("ac=getdevices&uid=" + user.id + "&key=" + user.key);
                if (answer == null) return Devices;
                List<DeviceInfo> list = answer.devices;
                // A missing devices array becomes an empty list, which then replaces Devices.
                if (list == null) list = new List<DeviceInfo>();
                for (int i = 0; i < list.Count; i++)
                {
                    // Each server entry that matches the connected device is replaced by the
                    // LinkDevice object itself after the server values are copied into it. Name,
                    // SN and upstatus are copied only when the server sends them non-empty; id,
                    // the bind fields and the subject-update fields are always overwritten.
                    if (IsLinkDevice(list[i]))
                    {
                        LinkDevice.id = list[i].id;
                        if (!string.IsNullOrEmpty(list[i].name)) LinkDevice.name = list[i].name;
                        if (!string.IsNullOrEmpty(list[i].SN)) LinkDevice.SN = list[i].SN;
                        if (!string.IsNullOrEmpty(list[i].upstatus)) LinkDevice.upstatus = list[i].upstatus;
                        LinkDevice.binduid = list[i].binduid;
                        LinkDevice.bindusername = list[i].bindusername;
                        LinkDevice.subupstatus = list[i].subupstatus;
                        LinkDevice.SubVerUrl = list[i].SubVerUrl;
                        list[i] = LinkDevice;
                    }
                }
                // Assigned only after the loop, so an exception partway through keeps the old
                // list, though LinkDevice may already hold some of the copied values.
                Devices = list;
            }
            catch (Exception ex)
            {
                SaveLog("Common->RefreshDevice", "", "刷新设备列表失败", ex);
            }
            return Devices;
        }

        /// <summary>
        /// Shape of the getdevices answer as GetApi parses it: a JSON object whose devices key
        /// holds the array.
        /// </summary>
        private class DeviceList
        {
            public List<DeviceInfo> devices;
        }

        /// <summary>
        /// item 是否为连接的设备：编号相同，或序列号、板子序列号 (非空) 相同
        /// </summary>
        private static bool IsLinkDevice(DeviceInfo item)
        {
            // Example: a LinkDevice with id 0 and SN "A1" matches an item with SN "A1" whatever
            // that item's id is. An empty SN or ASN on the item never matches, so two blank
            // serials are not taken for the same device.
            return LinkDevice != null && ((LinkDevice.id > 0 && item.id == LinkDevice.id) ||
                (!string.IsNullOrEmpty(item.SN) && item.SN == LinkDevice.SN) ||
                (!string.IsNullOrEmpty(item.ASN) && item.ASN == LinkDevice.ASN));
        }

        /// <summary>
        /// 连接的设备是否为登录用户的设备：在设备列表中查找，找到时取其编号与名称
        /// </summary>
        public static bool MatchDevice()
        {
            // Returns false both when nothing is connected and when no list has been loaded.
            if (LinkDevice == null || Devices == null) return false;
            foreach (DeviceInfo item in Devices)
            {
                if (IsLinkDevice(item))
                {
                    // When the list already holds LinkDevice itself, as after RefreshDevice,
                    // nothing is copied; otherwise only id and name are taken from the list entry.
                    if (item != LinkDevice)
                    {
                        LinkDevice.id = item.id;
                        LinkDevice.name = item.name;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 重取连接设备的序列号、升级状态与专题升级状态
        /// </summary>
        public static void GetSNandUpdate()
        {
            // A fresh DeviceInfo receives the answer, so LinkDevice is changed only when Result is
            // 1.
            if (LinkDevice == null) return;
            DeviceInfo info = new DeviceInfo();
            // Sends uid "1" when nobody is logged in and an empty subject version when AutoVersion
            // has not been loaded.
            ResultInfo ri = info.GetSNandGetUpdate(ApiUrl + "ac=getupinfo", loginuser == null ? "1" : loginuser.id.ToString(),
                LinkDevice.version, LinkDevice.ASN, AutoVersion == null ? "" : AutoVersion.SubjectFileVer.ToString());
            if (ri != null && ri.Result == 1)
            {
                // SN and upstatus keep their old values if the answer leaves them empty; the two
                // subject-update fields are always replaced.
                if (!string.IsNullOrEmpty(info.SN)) LinkDevice.SN = info.SN;
                if (!string.IsNullOrEmpty(info.upstatus)) LinkDevice.upstatus = info.upstatus;
                LinkDevice.subupstatus = info.subupstatus;
                LinkDevice.SubVerUrl = info.SubVerUrl;
            }
        }

        /// <summary>
        /// 数据版本代码对应的名称
        /// </summary>
        public static string GetDataVerName(string dataVerCode)
        {
            // A null or empty code returns "" without a request; a Result other than 1 and a
            // failed request also end with "".
            if (dataVerCode == null || dataVerCode == "") return "";
            try
            {
                DeviceInfo ver = GetApi<DeviceInfo>("ac=getvername&ver=" + HttpUtility.UrlEncode(dataVerCode));
                if (ver != null)
                    return ver.Vername;
            }
            catch (Exception ex)
            {
                SaveLog("Common->GetDataVerName", "", "取数据版本名称失败", ex);
            }
            return "";
        }

        /// <summary>
        /// 正在升级的另一台设备 (upstatus 4)，没有时为 null
        /// </summary>
        public static DeviceInfo isOtherUpdate(DeviceInfo item)
        {
            if (Devices == null) return null;
            foreach (DeviceInfo d in Devices)
            {
                // Devices are compared by id, so item need not be the same object as its list
                // entry; the first other device whose upstatus is the string "4" is returned.
                if (d.id != item.id && d.upstatus == "4")
                    return d;
            }
            return null;
        }

        /// <summary>
        /// 设备已连接
        /// </summary>
        public static void InNavione(DeviceInfo item)
        {
            // LinkDevice is set before the event is raised, so handlers already see the new
            // device; OutNavione clears it before its handlers run in the same way.
            LinkDevice = item;
            Raise(OnInNavione, item);
        }

        /// <summary>
        /// 设备已移除
        /// </summary>
        public static void OutNavione(DeviceInfo item)
        {
            LinkDevice = null;
            Raise(OnOutNavione, item);
        }

        public static void GetDeviceIfno()
        {
            Raise(onGetDeviceInfo);
        }

        public static void ChangeState(int state, string text)
        {
            Raise(OnChangeState, state, text);
        }
        #endregion

        #region 模块
        public static void ShowIndex()
        {
            Raise(OnIndex);
        }

        public static void ShowUpgrade()
        {
            Raise(OnShowUpgrade);
        }

        public static void MyNaviEquipment()
        {
            Raise(OnMyNaviEquipment);
        }

        /// <summary>
        /// 打开设备升级：isShow 显示进行中的升级，isNew 重新开始
        /// </summary>
        public static void SelfUpdate(int deviceId, bool isShow, bool isNew)
        {
            Raise(OnSelfUpdate, deviceId, isShow, isNew);
        }
        #endregion

        #region 升级
        /// <summary>
        /// Upgrade state shared across threads: setupPara holds the order being installed, downth
        /// the download poller, setupth the install thread, and unrar the running extractor, so
        /// that StopSetuping can reach them.
        /// </summary>
        private static SetupPara setupPara = null;
        private static Thread downth = null;
        private static Thread setupth = null;
        private static compress unrar = null;

        /// <summary>
        /// 下载根目录 (system.ini [Config] filedown，经 getDirPath 补上末尾的 "\"；未设置时为 "\")
        /// </summary>
        internal static string FileDownPath
        {
            // Read from the ini on every access, so a change to the setting takes effect without a
            // restart.
            get { return CLDMethod.getDirPath(IniFile.IniReadValue(iniPath, "Config", "filedown")); }
        }

        /// <summary>
        /// 下载目录 ([Config] filedown 下的 DownLoad)
        /// </summary>
        private static string DownloadPath
        {
            // Example: a FileDownPath of D:\FileDown\ gives D:\FileDown\DownLoad\; Setup looks for
            // the archives here by their local file names.
            get { return FileDownPath + "DownLoad\\"; }
        }

        /// <summary>
        /// 备份目录 ([Config] filedown 下的 UpdateBak)
        /// </summary>
        internal static string BakPath
        {
            // Per-device backups go under BakPath plus the device id; the NaviParas folder there
            // holds the install record and version file that DownBakEnded copies.
            get { return FileDownPath + "UpdateBak\\"; }
        }

        public static void ShowChooseDown(bool show)
        {
            // The name string is the only link to the page handler, so the names used by these
            // wrappers and by UpgradeStop have to match what that handler tests.
            Raise(OnShowUpdatePage, "frmChooseDownType", show);
        }

        public static void ShowImportData(bool show)
        {
            Raise(OnShowUpdatePage, "frmImportData", show);
        }

        /// <summary>
        /// false 缩小下载方式页面，让出导入进度条的位置；true 还原
        /// </summary>
        public static void ChangeDownTypeSize(bool show)
        {
            Raise(OnShowUpdatePage, "DownTypeSize", show);
        }

        public static void ShowDowning(bool show)
        {
            Raise(OnShowUpdatePage, "Downing", show);
        }

        public static void ShowSetuping(bool show)
        {
            Raise(OnShowUpdatePage, "frmSetuping", show);
        }

        /// <summary>
        /// 导入 (1 程序, 2 数据, 3 地图) 到下载目录，或 4 备份设备
        /// </summary>
        public static void CopyDataing(int stype, string srcPath, string reName)
        {
            Raise(OnCopyDataing, stype, srcPath, reName);
        }

        public static void ImportEnded()
        {
            Raise(OnImportEnded);
        }

        public static void DownDataCheck()
        {
            Raise(OnDownDataCheck);
        }

        /// <summary>
        /// 升级订单 (服务器 CMD=order 的 JSON 应答)：DeviceId, OrderId, VerCode, Pixel, FileSize (字节) 与各文件的下载地址
        /// </summary>
        public static void getDownParas(string urlContent, ref string deviceId, ref string orderId, ref string verCode, ref string pixel, ref double fileSize,
            ref string appBtUrl, ref string appXlUrl, ref string dataBtUrl, ref string dataXlUrl, ref string mapBtUrl, ref string mapXlUrl)
        {
            // Parsed as a loose dictionary, so a missing or null key gives "" and does not throw;
            // text that is not a JSON object still throws.
            Dictionary<string, object> order = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(urlContent);
            Func<string, string> get = key => order.ContainsKey(key) && order[key] != null ? order[key].ToString() : "";
            deviceId = get("DeviceId");
            orderId = get("OrderId");
            verCode = get("VerCode");
            pixel = get("Pixel");
            // The invariant culture makes a dot decimal parse on any system locale; if parsing
            // fails, TryParse sets fileSize to 0.
            double.TryParse(get("FileSize"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fileSize);
            appBtUrl = get("appBtUrl");
            appXlUrl = get("appXlUrl");
            dataBtUrl = get("dataBtUrl");
            dataXlUrl = get("dataXlUrl");
            mapBtUrl = get("mapBtUrl");
            mapXlUrl = get("mapXlUrl");
        }

        /// <summary>
        /// 版本代码 (如 C0100-C6101-0912345) 的前 11 位为程序版本，第 13 位起为数据版本，分别作程序与数据压缩包的文件名
        /// </summary>
        public static void getFileNameByVer(string verCode, ref string appVerCode, ref string dataVerCode)
        {
            // For "C0100-C6101-0912345" (19 characters), app is the first 11 characters,
            // "C0100-C6101", and data starts at index 12, giving "0912345" and skipping the dash
            // at index 11. A code of 12 characters or fewer gives the whole code as data, and one
            // of 11 or fewer gives the whole code as app.
            appVerCode = verCode.Length > 11 ? verCode.Substring(0, 11) : verCode;
            dataVerCode = verCode.Length > 12 ? verCode.Substring(12) : verCode;
        }

        /// <summary>
        /// 停止并删除该设备的下载任务
        /// </summary>
        public static void ClearDownItem(string deviceId)
        {
            // FindAll returns a new list, so removing tasks from DownManage inside the loop does
            // not disturb the loop.
            foreach (DownloadItem item in DownManage.Downloads.FindAll(d => d.DeviceId == deviceId))
                DownManage.Remove(item.Url);
        }

        public static bool isDownloading(string deviceId, string verCode)
        {
            return DownManage.Downloads.Exists(d => d.DeviceId == deviceId && d.VerCode == verCode && d.IsDownloading);
        }

        /// <summary>
        /// 加入下载任务 (HTTP，从 .dcld 续传)
        /// </summary>
        public static void AddDownload(string url, string localPath, string btPath, string deviceId, string verCode, string info)
        {
            DownManage.Add(url, localPath, btPath, deviceId, verCode, info);
        }

        /// <summary>
        /// true 开始或继续所有下载任务，false 暂停
        /// </summary>
        public static void DownLoadStartPause(bool start)
        {
            // ToArray takes a snapshot, so the loop does not run over the live list while tasks
            // change state.
            foreach (DownloadItem item in DownManage.Downloads.ToArray())
            {
                if (start)
                    item.Start();
                else
                    item.Pause();
            }
        }

        /// <summary>
        /// 交给迅雷下载 (打开下载地址)
        /// </summary>
        public static void AddTask(string url, string saveDir, string fileName, string comment)
        {
            try
            {
                // The URL is handed to the shell, which opens it with whatever program is
                // registered for it; a failure is logged, not thrown.
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                SaveLog("Common->AddTask", "", url, ex);
            }
        }

        /// <summary>
        /// 记下设备所选的下载方式 ([DownType] 设备编号 = BT/迅雷)
        /// </summary>
        public static void UpdateDownType(string deviceId, string downType)
        {
            // The device id is the key in the DownType section, so each device keeps its own
            // choice.
            IniFile.IniWriteValue(iniPath, "DownType", deviceId, downType);
        }

        /// <summary>
        /// 开始升级：记下继续升级的信息，等该设备的下载完成后备份设备 (frmImportData)，备份完成后由 DownBakEnded 安装
        /// </summary>
        public static void DownAndBaking(DeviceInfo item, SetupPara para)
        {
            // setupPara is stored before the thread starts because DownAndBak reads it first. The
            // ContinueUpgrade section records device, size, version and folder name, and
            // UpgradeStop or a finished Setup clears its Continue flag.
            setupPara = para;
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "Continue", "true");
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "DeviceId", item.id.ToString());
            // FileSize is in bytes, and three divisions by 1024 give gigabytes: 3221225472 bytes
            // gives 3, written as "3.00G".
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "UpgradeSize", (para.FileSize / 1024 / 1024 / 1024).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "G");
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "UpdateVersion", para.VerCode);
            // Example: a Programpath of E:\Navi\ trims to E:\Navi and stores "Navi"; without the
            // trim, GetFileName would return an empty string.
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "NaviDir", Path.GetFileName(item.Path.Programpath.TrimEnd('\\', '/')));
            // Any earlier poller is aborted first, so only one thread waits on the downloads.
            ReleaseThread(downth);
            downth = new Thread(DownAndBak);
            downth.IsBackground = true;
            downth.Start();
        }

        private static void DownAndBak()
        {
            try
            {
                // Copied to a local at the start, so a later call that replaces setupPara does not
                // change which device this thread waits for.
                SetupPara para = setupPara;
                while (true)
                {
                    // Polls every 500 ms; a single failed task for the device stops the whole
                    // upgrade and removes all of that device's tasks.
                    List<DownloadItem> items = DownManage.Downloads.FindAll(d => d.DeviceId == para.DeviceId);
                    DownloadItem failed = items.Find(d => d.Error != null);
                    if (failed != null)
                    {
                        SaveLog("Common->DownAndBaking", "", "下载失败：" + failed.Url, failed.Error);
                        ClearDownItem(para.DeviceId);
                        UpgradeStop("DownError");
                        return;
                    }
                    // With no tasks for the device, TrueForAll is true on the empty list, so the
                    // loop ends at once and the backup starts.
                    if (items.TrueForAll(d => d.Completed))
                        break;
                    Thread.Sleep(500);
                }
                // The page switches from download progress to the import page and then asks for a
                // device backup (type 4); this thread does nothing after that.
                frmUpdate.state = 30;
                ShowDowning(false);
                ChangeDownTypeSize(false);
                ShowImportData(true);
                CopyDataing(4, "", "");
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                SaveLog("Common->DownAndBaking", "", ex.Message, ex);
            }
        }

        /// <summary>
        /// 升级中止：清除继续升级的信息，回到下载方式页面 (frmUpdate 隐藏 frmSetuping 时即显示下载方式页面) 并提示
        /// </summary>
        private static void UpgradeStop(string page)
        {
            // Clears the Continue flag that DownAndBaking set. page is DownError, frmNoWinRar or
            // SetupError, as passed by the callers in this class.
            IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "Continue", "");
            ShowDowning(false);
            ShowSetuping(false);
            Raise(OnShowUpdatePage, page, true);
            frmUpdate.state = 0;
        }

        /// <summary>
        /// 设备已备份：备份安装记录与版本文件 (还原时拷回)，开始安装
        /// </summary>
        public static void DownBakEnded()
        {
            // Uses the currently connected device, not the one given to DownAndBaking, and returns
            // without installing if the device is gone or no order was stored.
            DeviceInfo item = LinkDevice;
            if (item == null || setupPara == null) return;
            // Example: device 7 is backed up to FileDownPath + UpdateBak\7\NaviParas\, and Setup
            // later copies the version file back from there.
            string paras = BakPath + item.id + "\\NaviParas\\";
            CLDMethod.CreateDir(paras);
            // Copied before Setup runs ClearNaviFiles, which deletes these from the program
            // folder; a file that does not exist is skipped.
            foreach (string f in new string[] { pcNaviParamsFile, NaviSubFile })
            {
                if (File.Exists(CLDMethod.getDirPath(item.Path.Programpath) + f))
                    CLDMethod.CopyFileTo(CLDMethod.getDirPath(item.Path.Programpath) + f, paras + f);
            }
            // The pages change before Setuping is called, so the progress page shows 0 before the
            // install thread starts writing pcnt.
            ShowImportData(false);
            ChangeDownTypeSize(true);
            ShowChooseDown(false);
            frmSetuping.pcnt = 0;
            ShowSetuping(true);
            Raise(OnUpdating);
            Setuping(item, setupPara);
        }

        /// <summary>
        /// 在卡上导航的配置 (NaviConfig.ini [Config]) 中记下时间，如 updatetime 升级时间
        /// </summary>
        public static void WriteNaviFile(string key)
        {
            if (LinkDevice == null) return;
            IniFile.IniWriteValue(CLDMethod.getDirPath(LinkDevice.Path.Programpath) + autoVersion.configFile, "Config", key, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// 安装：清除旧的导航文件，把程序、数据、地图压缩包解压到卡上，写安装记录，报告服务器
        /// </summary>
        public static void Setuping(DeviceInfo item, SetupPara para)
        {
            setupPara = para;
            frmUpdate.state = 50;
            ReleaseThread(setupth);
            // The anonymous method captures item and para, so the thread installs exactly what was
            // passed here even if setupPara changes later.
            setupth = new Thread(delegate () { Setup(item, para); });
            setupth.IsBackground = true;
            setupth.Start();
        }

        /// <summary>
        /// 停止安装 (取消升级)，返回这次升级的参数
        /// </summary>
        public static SetupPara StopSetuping()
        {
            // Aborts the install thread, stops any extraction in progress, and returns the stored
            // order so the caller can still read it after cancelling.
            ReleaseThread(setupth);
            if (unrar != null) unrar.Stop();
            return setupPara;
        }

        private static void Setup(DeviceInfo item, SetupPara para)
        {
            try
            {
                string prog = CLDMethod.getDirPath(item.Path.Programpath);
                // An empty DataPath sends data and maps into the program folder.
                string data = item.Path.DataPath == "" ? prog : CLDMethod.getDirPath(item.Path.DataPath);
                string down = DownloadPath;
                // Each row holds the record key, the archive's name in the download folder, and
                // the target folder; maps share the data folder.
                string[,] archives = { { "APP", para.LocalAppFileName, prog }, { "DATA", para.LocalDataFileName, data }, { "MAP", para.LocalMapFileName, data } };
                for (int i = 0; i < 3; i++)
                {
                    // A name starting with "." (an extension with no base name), or an archive
                    // that was not downloaded, is blanked, skipped and recorded as empty. Any
                    // archive that is not a zip needs 7z.dll beside the program, and without it
                    // the upgrade stops before anything is deleted.
                    if (archives[i, 1].StartsWith(".") || !File.Exists(down + archives[i, 1]))
                        archives[i, 1] = "";
                    else if (!archives[i, 1].ToLower().EndsWith(".zip") && !File.Exists(Path.Combine(Application.StartupPath, "7z.dll")))
                    {
                        UpgradeStop("frmNoWinRar");
                        return;
                    }
                }
                // Deletion starts only after every archive has passed the check above.
                ClearNaviFiles(prog, item.Path.DataPath, item.Path.Otherfloder, item.Path.Otherfiles, item.Path.HistoryRoutePath);
                frmSetuping.pcnt = 10;
                for (int i = 0; i < 3; i++)
                {
                    if (archives[i, 1] != "")
                    {
                        CLDMethod.CreateDir(archives[i, 2]);
                        UnPack(down + archives[i, 1], archives[i, 2]);
                    }
                    // Progress is 10 after clearing, then 35, 60 and 85 after APP, DATA and MAP (a
                    // skipped archive still advances it), and 100 at the end.
                    frmSetuping.pcnt = 10 + (i + 1) * 25;
                }
                // 安装记录；版本文件用备份的 (带设备的板子序列号)
                string record = prog + pcNaviParamsFile;
                // The record is written with INI calls into a .txt file under the section Setup;
                // each archive key holds the file name that was unpacked, or "" if it was skipped.
                IniFile.IniWriteValue(record, "Setup", "VerCode", para.VerCode);
                IniFile.IniWriteValue(record, "Setup", "OrderId", para.OrderId);
                IniFile.IniWriteValue(record, "Setup", "Time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                for (int i = 0; i < 3; i++)
                    IniFile.IniWriteValue(record, "Setup", archives[i, 0], archives[i, 1]);
                // The version file is restored from the copy DownBakEnded made, since
                // ClearNaviFiles removed it.
                string bakVer = BakPath + item.id + "\\NaviParas\\" + NaviSubFile;
                if (File.Exists(bakVer))
                    CLDMethod.CopyFileTo(bakVer, prog + NaviSubFile);
                // The device object and the loaded version config both take the new version code,
                // and AutoVersion is saved into the program folder.
                item.version = para.VerCode;
                if (AutoVersion != null)
                {
                    AutoVersion.Ver = para.VerCode;
                    AutoVersion.UpdateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    AutoVersion.SaveConfig(AutoVersion, prog);
                }
                // Reports the finished install, sending the same id as DeviceId and LinkDeviceId;
                // the time stamp with seven fraction digits makes each request differ, and the
                // answer is ignored.
                CLDMethod.getHtmlInfo(updateUrl + "UID=" + userid + "&SoftVer=1.0.1.14&DeviceId=" + item.id + "&LinkDeviceId=" + item.id + "&OrderId=" + para.OrderId
                    + "&CMD=down&SDSize=" + para.FileSize + "&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "&key=" + (loginuser == null ? "" : loginuser.key));
                frmSetuping.pcnt = 100;
                // Continue is cleared here only after success; the failure path clears it through
                // UpgradeStop.
                IniFile.IniWriteValue(iniPath, "ContinueUpgrade", "Continue", "");
                frmUpdate.state = 0;
                ShowSetuping(false);
                Raise(OnUpdateEnded);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // An abort from StopSetuping is swallowed by the clause above without UpgradeStop,
                // so a cancel shows no error page; any other exception shows SetupError.
                SaveLog("Common->Setuping", "", "安装出错", ex);
                UpgradeStop("SetupError");
            }
        }

        /// <summary>
        /// 解压：zip 用 SharpZipLib，rar/7z 用 7z.dll (compress)，出错抛出
        /// </summary>
        private static void UnPack(string file, string dir)
        {
            // Chooses by extension: only .zip uses the managed unzip, and every other archive goes
            // to the 7z-based extractor.
            if (file.ToLower().EndsWith(".zip"))
            {
                Navi.Control.Autoupdate.Compression.unZipDirectory(file, dir);
                return;
            }
            // Extraction reports through events; waiting on done until either the finished or the
            // error event fires makes this a blocking call on the install thread.
            string error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Held in the shared field while it runs so StopSetuping can stop it, and set back to
            // null afterwards.
            unrar = new compress();
            unrar.ExtractionFinished += delegate (object sender, EventArgs e) { done.Set(); };
            unrar.ExtractError += delegate (object sender, SevenZip.ExtractErrorEventArgs e) { error = e.errMsg; done.Set(); };
            unrar.Extract(file, dir);
            done.WaitOne();
            unrar = null;
            // The extractor's message is thrown as an IOException, which Setup catches and shows
            // as SetupError.
            if (error != null)
                throw new IOException(file + ": " + error);
        }

        /// <summary>
        /// 清除卡上的导航文件：程序目录与数据目录下的文件与文件夹 (历史轨迹所在的文件夹除外)，以及其他文件夹与文件 (以 | , ; 分隔)
        /// </summary>
        public static void ClearNaviFiles(string programDir, string dataPath, string otherFolders, string otherFiles, string historyRoutePath)
        {
            // norm makes paths comparable: backslashes become slashes, "//" becomes "/", the
            // trailing slash is trimmed and then one is added, and everything is lower-cased; for
            // example E:\Navi\Route becomes e:/navi/route/.
            Func<string, string> norm = p => p.Replace('\\', '/').Replace("//", "/").TrimEnd('/').ToLower() + "/";
            foreach (string dir in new string[] { programDir, dataPath })
            {
                // Empty or missing folders are skipped, so a blank DataPath clears only the
                // program folder.
                if (dir == "" || !Directory.Exists(dir)) continue;
                foreach (string sub in Directory.GetDirectories(dir))
                {
                    // A subfolder is kept when the history route lies inside it: sub E:\Navi\Data
                    // is kept for history E:\Navi\Data\Route, since "e:/navi/data/route/" starts
                    // with "e:/navi/data/". The added trailing slash stops a folder Data2 from
                    // matching Data.
                    if (historyRoutePath == "" || !norm(historyRoutePath).StartsWith(norm(sub)))
                        CLDMethod.DeleteFolder(sub);
                }
                // Files that sit directly in each folder are always deleted; only subfolders can
                // be spared.
                foreach (string f in Directory.GetFiles(dir))
                    CLDMethod.DeleteFile(f);
            }
            // Example: "Voice|Skin;Temp" gives three folders, and empty pieces from doubled
            // separators are dropped; these folders and files are deleted without the
            // history-route check.
            char[] sep = { '|', ',', ';' };
            foreach (string f in otherFolders.Split(sep, StringSplitOptions.RemoveEmptyEntries))
                CLDMethod.DeleteFolder(f);
            foreach (string f in otherFiles.Split(sep, StringSplitOptions.RemoveEmptyEntries))
                CLDMethod.DeleteFile(f);
        }
        #endregion
    }
}
