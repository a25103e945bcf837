using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Navi.Base.Control;
using Navi.Base.Method;
using Navi.Base.Navione;
using Navi.Base.NetWork;

namespace pcNaviOne
{
    #region 委托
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
    #endregion

    /// <summary>
    /// 用户积分与未读消息
    /// </summary>
    public class UserScoreInfo
    {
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
        public static string ApiUrl = "http://api.navi-portal.example/api.php?";
        public static string urlhead = "http://www.navi-portal.example/";
        public static string kldUrlHead = "http://www.navi-portal.example/";
        public static string galnotecUrlHead = "http://www.galnotec.example/";
        public static string hoturl = "http://www.navi-portal.example/pcinfo.php?mod=hot";
        public static string updateUrl = "http://api.navi-portal.example/update.php?";
        public static string MyMachineUrl = "http://www.navi-portal.example/pcinfo.php?mod=mymachine&";
        private static string statUrl = "http://stat.navi-portal.example/stat.php";
        #endregion

        #region 数据
        public static bool isDebug = false;
        public static string cpid = "";
        public static UserInfo loginuser = null;
        public static DeviceInfo LinkDevice = null;
        public static List<DeviceInfo> Devices = new List<DeviceInfo>();
        public static autoVersion AutoVersion = null;
        public static UserScoreInfo UserScoreInfo = null;
        public static string AreaCode = "";
        public static string SubDownUrl = "";
        /// <summary>
        /// 卡上记录分辨率的文件 (相对导航目录)
        /// </summary>
        public static string SysCfgFile = "\\SysCfg.ini";
        public static string NaviSysInfoFile = "\\NaviSysInfo.ini";
        public static Queue<StatInfo> StatInfoQueue = new Queue<StatInfo>();

        public static int userid
        {
            get { return loginuser == null ? 0 : loginuser.id; }
        }

        public static int DeviceCount
        {
            get { return Devices == null ? 0 : Devices.Count; }
        }

        private static string iniPath
        {
            get { return Application.StartupPath + "\\system.ini"; }
        }
        #endregion

        #region 事件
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

        /// <summary>
        /// 逐个调用订阅者；订阅者为窗体且不在其线程时，转到窗体线程执行
        /// </summary>
        private static void Raise(Delegate handler, params object[] args)
        {
            if (handler == null) return;
            foreach (Delegate h in handler.GetInvocationList())
            {
                ISynchronizeInvoke sync = h.Target as ISynchronizeInvoke;
                try
                {
                    if (sync != null && sync.InvokeRequired)
                        sync.Invoke(h, args);
                    else
                        h.DynamicInvoke(args);
                }
                catch (Exception ex)
                {
                    SaveLog("Common->Raise", h.Method.Name, ex.Message, ex);
                }
            }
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
                string fileDown = IniFile.IniReadValue(iniPath, "Config", "filedown");
                if (fileDown == "")
                {
                    fileDown = Application.StartupPath + "\\FileDown\\";
                    IniFile.IniWriteValue(iniPath, "Config", "filedown", fileDown);
                }
                CLDMethod.CreateDir(fileDown);
            }
            catch (Exception ex)
            {
                SaveLog("Common->InitFileDownPath", "", "初始化下载目录失败", ex);
            }
        }

        public static void SaveLog(string where, string who, string message, Exception ex)
        {
            Navi.Base.Method.Common.SaveLog(where, who, message, ex);
        }

        public static void ReleaseThread(Thread th)
        {
            try
            {
                if (th != null && th.IsAlive)
                {
                    th.Interrupt();
                    th.Abort();
                }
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
            if (arr != null && arr.Length > 1)
                return arr[1];
            return "";
        }
        #endregion

        #region 统计
        public static void stat(string uid, string deviceId, string opType, string opButton)
        {
            StatInfo info = new StatInfo();
            info.CpId = cpid;
            info.Uid = uid;
            info.DeviceId = deviceId;
            info.OpType = opType;
            info.OpButton = opButton;
            lock (StatInfoQueue)
            {
                StatInfoQueue.Enqueue(info);
            }
        }

        public static StatInfo GetQueue()
        {
            lock (StatInfoQueue)
            {
                if (StatInfoQueue.Count == 0) return null;
                return StatInfoQueue.Dequeue();
            }
        }

        /// <summary>
        /// 发送一条统计
        /// </summary>
        public static void stat(StatInfo info)
        {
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
                string answer = CLDMethod.getHtmlInfo(ApiUrl + "ac=getscore&uid=" + uid + "&key=" + (loginuser == null ? "" : loginuser.key));
                JavaScriptSerializer js = new JavaScriptSerializer();
                if (js.Deserialize<ResultInfo>(answer).Result == 1)
                    UserScoreInfo = js.Deserialize<UserScoreInfo>(answer);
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
                if (loginuser == null) return;
                string answer = CLDMethod.getHtmlInfo(ApiUrl + "ac=getuserinfo&uid=" + loginuser.id + "&key=" + loginuser.key);
                JavaScriptSerializer js = new JavaScriptSerializer();
                if (js.Deserialize<ResultInfo>(answer).Result == 1)
                {
                    UserInfo user = js.Deserialize<UserInfo>(answer);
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
        /// 从服务器重取登录用户的设备；已连接的设备 (按编号或序列号) 保留原对象，取服务器的编号、名称与升级状态
        /// </summary>
        public static List<DeviceInfo> RefreshDevice()
        {
            try
            {
                if (loginuser == null) return Devices;
                string answer = CLDMethod.getHtmlInfo(ApiUrl + "ac=getdevices&uid=" + loginuser.id + "&key=" + loginuser.key);
                JavaScriptSerializer js = new JavaScriptSerializer();
                if (js.Deserialize<ResultInfo>(answer).Result != 1) return Devices;
                List<DeviceInfo> list = js.Deserialize<DeviceList>(answer).devices;
                if (list == null) list = new List<DeviceInfo>();
                for (int i = 0; i < list.Count; i++)
                {
                    if (LinkDevice != null && (list[i].id == LinkDevice.id ||
                        (!string.IsNullOrEmpty(list[i].SN) && list[i].SN == LinkDevice.SN)))
                    {
                        LinkDevice.id = list[i].id;
                        if (!string.IsNullOrEmpty(list[i].name)) LinkDevice.name = list[i].name;
                        if (!string.IsNullOrEmpty(list[i].upstatus)) LinkDevice.upstatus = list[i].upstatus;
                        list[i] = LinkDevice;
                    }
                }
                Devices = list;
            }
            catch (Exception ex)
            {
                SaveLog("Common->RefreshDevice", "", "刷新设备列表失败", ex);
            }
            return Devices;
        }

        private class DeviceList
        {
            public int Result;
            public List<DeviceInfo> devices;
        }

        /// <summary>
        /// 连接的设备是否为登录用户的设备：按编号或序列号在设备列表中查找，找到时取其编号与名称
        /// </summary>
        public static bool MatchDevice()
        {
            if (LinkDevice == null || Devices == null) return false;
            foreach (DeviceInfo item in Devices)
            {
                if ((LinkDevice.id > 0 && item.id == LinkDevice.id) ||
                    (!string.IsNullOrEmpty(item.SN) && item.SN == LinkDevice.SN))
                {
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
        /// 重取连接设备的序列号与升级状态
        /// </summary>
        public static void GetSNandUpdate()
        {
            if (LinkDevice == null) return;
            DeviceInfo info = new DeviceInfo();
            ResultInfo ri = info.GetSNandGetUpdate(ApiUrl + "ac=getupinfo", loginuser == null ? "1" : loginuser.id.ToString(),
                LinkDevice.version, LinkDevice.ASN, AutoVersion == null ? "" : AutoVersion.SubjectFileVer.ToString());
            if (ri != null && ri.Result == 1)
            {
                if (!string.IsNullOrEmpty(info.SN)) LinkDevice.SN = info.SN;
                if (!string.IsNullOrEmpty(info.upstatus)) LinkDevice.upstatus = info.upstatus;
            }
        }

        /// <summary>
        /// 数据版本代码对应的名称
        /// </summary>
        public static string GetDataVerName(string dataVerCode)
        {
            if (dataVerCode == null || dataVerCode == "") return "";
            try
            {
                string answer = CLDMethod.getHtmlInfo(ApiUrl + "ac=getvername&ver=" + HttpUtility.UrlEncode(dataVerCode));
                JavaScriptSerializer js = new JavaScriptSerializer();
                if (js.Deserialize<ResultInfo>(answer).Result == 1)
                    return js.Deserialize<DeviceInfo>(answer).Vername;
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
    }
}
