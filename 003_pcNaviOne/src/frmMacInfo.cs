/*
 * Shows the linked navigation device's details and its map and theme upgrade state, and starts
 * upgrades or collects contact details from them. Inits is the central routine. When
 * Common.LinkDevice is null it shows the "device not connected" hints. Otherwise it refreshes the
 * device's SN and status, registers the device with the server when a user is logged in, looks up
 * new-version info, and sets the map group's text and btnMain1's caption from upstatus and the
 * theme group from subupstatus. Load subscribes to Common's device-in, device-out and update
 * events, most of which call Inits again; Disposed removes them. btnMain1_Click picks its action
 * from the caption that Inits last set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Navi.Base.Navione;
using Navi.Base.NetWork;
using System.Diagnostics;
using Navi.Base.Method;
using System.IO;
using Navi.Base.Control;
using System.Text.RegularExpressions;
using System.Text;

namespace pcNaviOne
{
    public partial class frmMacInfo : Form
    {
        #region 变量
        /// <summary>
        /// Stays null here; the designer's Dispose only disposes it when it has been assigned.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Set only when the server's add-device call in Inits reports flag "1"; it keeps its old
        /// value when that branch is skipped. Together with matchFlag it decides whether the
        /// start/continue upgrade button appears for upstatus "2" and "4".
        /// </summary>
        private bool addFlag;
        /// <summary>
        /// Result of Common.MatchDevice, refreshed on every Inits that runs with a logged-in user.
        /// </summary>
        private bool matchFlag;
        /// <summary>
        /// Target of the version-introduction link; replaced by dinfo.Verlink for upstatus "2" and
        /// "4", and always passed through ToWebLink before being opened.
        /// </summary>
        private string linkurl = "www.navi-forum.example";
        /// <summary>
        /// Receives btnMain1's Y position at the start of the status section of Inits, before the
        /// contact-form layout may move the button.
        /// </summary>
        private int loca = 0;
        #endregion
        public frmMacInfo()
        {
            // InitializeComponent then assigns AutoScaleMode.None, so that is the value in effect
            // once construction finishes.
            AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
        }
        #region 可用方法
        /// <summary>
        /// 启动设备
        /// </summary>
        public void Inits()
        {
            // Receives the "CAR", "PHONE" or "PND" result of ImageType.
            string image;
            try
            {
                // Disconnected layout: shows the connection hints, the refresh button and the help
                // link, and hides both upgrade groups.
                if (Common.LinkDevice == null)
                {
                    labtop.Visible = true;
                    labDveName.Visible = false;
                    labOldVerName.Visible = false;
                    picNoConn.Visible = true;
                    labcoment1.Visible = true;
                    labcoment2.Visible = true;
                    piccoment2.Visible = true;
                    linkLabel1.Visible = true;
                    specGroupBox.Visible = false;
                    mapGroupBox.Visible = false;
                    cldbtnRe1.Visible = true;
                    picTop.Visible = true;
                    linkLabVer.Visible = false;
                    labline.Visible = true;
                    // Set in both branches.
                    frmMain.isShowAd = true;
                }
                else
                {
                    #region 设备图片
                    // A separate try keeps a failure while choosing the device icon from stopping
                    // the status and registration steps below.
                    try
                    {
                        picTop.Visible = false;
                        cldbtnRe1.Visible = false;
                        linkLabel1.Visible = false;
                        labtop.Visible = false;
                        labcoment1.Visible = false;
                        labcoment2.Visible = false;
                        picNoConn.Visible = false;
                        piccoment2.Visible = false;

                        piclogo.Visible = true;
                        labOldVerName.Visible = true;
                        labInfo.Visible = true;
                        picInfo.Visible = true;
                        labDveName.Visible = true;
                        specGroupBox.Visible = true;
                        mapGroupBox.Visible = true;
                        labMacName.Visible = true;
                        labVersion.Visible = true;
                        labDevInfo.Visible = true;
                        labDevVersion.Visible = true;
                        // Versions of 8 characters or fewer keep whatever icon piclogo already
                        // shows. Example: "P0267-C05010-08A6ZF4" starts with 'P', ImageType
                        // returns "PND", and the pnd image is used.
                        if (Common.LinkDevice.version != null && Common.LinkDevice.version.Length > 8)
                        {
                            image = this.ImageType(Common.LinkDevice.version);
                            if (image == "CAR")
                            {
                                piclogo.Image = Resource1.car;
                            }
                            if (image == "PHONE")
                            {
                                piclogo.Image = Resource1.phone;
                            }
                            if (image == "PND")
                            {
                                piclogo.Image = Resource1.pnd;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Common.SaveLog("frmMacInfo->Inits()", "debug0：", exception.Message + exception.TargetSite + exception.Source + exception.StackTrace, exception);
                    }
                    #endregion
                    try
                    {
                        // Either an empty SN or upstatus "0" makes Common.GetSNandUpdate refresh
                        // the device's data before it is used below.
                        if ((Common.LinkDevice.SN == "") || (Common.LinkDevice.upstatus == "0"))
                        {
                            Common.GetSNandUpdate();
                        }
                    }
                    catch (Exception exception)
                    {
                        Common.SaveLog("frmMacInfo->Inits()", "debug1：", exception.Message + exception.TargetSite + exception.Source + exception.StackTrace, exception);
                    }
                    try
                    {
                        // Registration and the version labels are only filled for a logged-in
                        // user. Anonymous users still get the status section further down.
                        if (Common.loginuser != null)
                        {
                            #region 增加设备
                            try
                            {
                                // Evaluated before the name check, so matchFlag is refreshed even
                                // when no add request is sent.
                                matchFlag = Common.MatchDevice();
                                // An empty name or one containing "移动设备" is the state a failed add
                                // leaves behind. Such a device is therefore re-sent to the server
                                // on the next Inits.
                                if ((Common.LinkDevice.name == "") || (Common.LinkDevice.name.IndexOf("移动设备") >= 0))
                                {
                                    // The default name gets the current device count as a suffix.
                                    // A count of 2 gives "我的导航设备2"; 0 or less gives the bare name.
                                    int num = Common.DeviceCount;
                                    if (num > 0)
                                    {
                                        Common.LinkDevice.name = "我的导航设备" + num;
                                    }
                                    else
                                    {
                                        Common.LinkDevice.name = "我的导航设备";
                                    }
                                    // Builds the request record from the linked device's fields
                                    // rather than sending LinkDevice itself.
                                    DeviceInfo info = new DeviceInfo();
                                    info.version = Common.LinkDevice.version;
                                    info.ASN = Common.LinkDevice.ASN;
                                    info.name = Common.LinkDevice.name;
                                    info.SN = Common.LinkDevice.SN;
                                    info.Pixel = Common.LinkDevice.Pixel;
                                    if (Common.AutoVersion != null) info.VerNum = Common.AutoVersion.VerNum;

                                    // IsRetail is decided from the device's own Pixel value before
                                    // the config file may fill Pixel in below. A config-derived
                                    // resolution does not change it.
                                    if (info.Pixel == "")
                                    {
                                        info.IsRetail = false;
                                    }
                                    else
                                    {
                                        info.IsRetail = true;
                                    }

                                    // The device config is read only when a path is known and the
                                    // file exists. Any error while reading it is dropped, and info
                                    // keeps the values already copied.
                                    if (Common.AutoVersion != null && Common.AutoVersion.ConfigFilePath!="")
                                    {
                                        try
                                        {
                                            if (File.Exists(Common.AutoVersion.ConfigFilePath))
                                            {
                                                LoadConfig.ConfigInfo devconfig = LoadConfig.getConfigInfo(Common.AutoVersion.ConfigFilePath);
                                                info.Port = devconfig.GPS_Port == null ? "" : devconfig.GPS_Port;
                                                info.BaudRate = devconfig.GPS_BaudRate;
                                                info.EncryptID = devconfig.encryptID;
                                                info.VolumeType = devconfig.volumeType;
                                                // Pixel is taken from the config only if it is still
                                                // empty and both dimensions are positive. For
                                                // example, 480 and 272 give "480x272".
                                                if (info.Pixel == "" && devconfig.screenWidth > 0 && devconfig.screenHeight > 0) info.Pixel = devconfig.screenWidth.ToString() + "x" + devconfig.screenHeight.ToString();
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                        }
                                    }

                                    // The list is passed by ref, and the outcome is read from its
                                    // first element's flag, not from the returned ResultInfo.
                                    List<DeviceInfo> list = new List<DeviceInfo>();
                                    list.Add(info);

                                    ResultInfo info2 = info.AddDevice(Common.ApiUrl + "ac=adddevice&key=" + Common.loginuser.key, Common.loginuser.id.ToString(), ref list);
                                    // Success needs a non-null, non-empty list whose first entry
                                    // has flag "1". The device list is then reloaded and the main
                                    // window gets state 0 with the new name.
                                    if ((list != null) && (list.Count > 0) && (list[0].flag == "1"))
                                    {
                                        addFlag = true;
                                        Common.GetDeviceIfno();
                                        Common.ChangeState(0, Common.LinkDevice.name);
                                    }
                                    else
                                    {
                                        // On failure the name is reset to the placeholder, so the
                                        // check above retries the add next time. If Programpath is
                                        // at least 2 characters long, its first two are appended;
                                        // a path starting "E:\" gives "移动设备E:".
                                        addFlag = false;
                                        picNoConn.Visible = false;
                                        if (Common.LinkDevice.Path != null && Common.LinkDevice.Path.Programpath.Length >= 2)
                                        {
                                            Common.LinkDevice.name = "移动设备" + Common.LinkDevice.Path.Programpath.Substring(0, 2);
                                        }
                                        else
                                        {
                                            Common.LinkDevice.name = "移动设备";
                                        }
                                    }
                                    // Runs after both success and failure, so Common.Devices
                                    // always reflects the server after an add attempt.
                                    Common.Devices = Common.RefreshDevice();
                                }
                            }
                            catch
                            {
                            }
                            #endregion
                            // Receives the 7-character version segment used to look up the data
                            // version name; it stays "" when the version is too short.
                            string str = "";
                            if (Common.LinkDevice != null)
                            {
                                // Null version and name become "" so the Length checks and
                                // comparisons below cannot throw on them.
                                if (Common.LinkDevice.version == null)
                                    Common.LinkDevice.version = "";
                                if (Common.LinkDevice.name == null)
                                    Common.LinkDevice.name = "";
                                // Example: "P0267-C05010-08A6ZF4" has 20 characters. Its last '-'
                                // is at index 12, so startIndex is 13; 20 >= 13 + 7, so str
                                // becomes "08A6ZF4".
                                if (Common.LinkDevice.version.Length >= 19)
                                {
                                    int startIndex = Common.LinkDevice.version.LastIndexOf("-") + 1;
                                    if (Common.LinkDevice.version.Length >= (startIndex + 7))
                                        str = Common.LinkDevice.version.Substring(Common.LinkDevice.version.LastIndexOf("-") + 1, 7);
                                }
                                // GetDataVerName receives "" when no segment was cut out above.
                                string dataVerName = Common.GetDataVerName(str);
                                labOldVerName.Text = dataVerName;
                                labDevVersion.Text = Common.LinkDevice.version;

                                // With an empty name the header is cleared and the main window's
                                // state is left alone.
                                if (Common.LinkDevice.name == "")
                                {
                                    labMacName.Text = "";
                                }
                                else
                                {
                                    labMacName.Text = Common.LinkDevice.name + "/已连接";
                                    Common.ChangeState(0, Common.LinkDevice.name);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Common.SaveLog("frmMacInfo->Inits()", "debug2：", exception.Message + exception.TargetSite + exception.Source + exception.StackTrace, exception);
                    }
                    // AreaCode is filled only while it is still empty. It takes the two characters
                    // at indexes 3 and 4 of a MapVersion longer than 5; for "ABCDEF" that is "DE".
                    if ((Common.AutoVersion != null) && (Common.AutoVersion.MapVersion != null) && (Common.AutoVersion.MapVersion.Length > 5))
                    {
                        if (Common.AreaCode == "")
                            Common.AreaCode = Common.AutoVersion.MapVersion.Substring(3, 2);
                    }
                    // Status "5" is checked again with the server before it is shown, but only for
                    // a device with a positive id. On Result 1 the status carried back on dinfo
                    // replaces the local one.
                    if (Common.LinkDevice.upstatus == "5")
                    {
                        try
                        {
                            if (Common.LinkDevice.id > 0)
                            {
                                DeviceInfo dinfo = new DeviceInfo();
                                // The key is sent as an empty string when nobody is logged in.
                                ResultInfo checkinfo = dinfo.RetryCheckSN(Common.ApiUrl + "ac=checkstate&key=" + (Common.loginuser == null ? "" : Common.loginuser.key), Common.LinkDevice.id.ToString());
                                if (checkinfo != null && checkinfo.Result == 1 && dinfo != null)
                                {
                                    Common.LinkDevice.upstatus = dinfo.upstatus;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    try
                    {
                        // Captured before any branch below can move btnMain1.
                        loca = btnMain1.Location.Y;
                        // Without an SN no version query is made. The red service-point message is
                        // shown, and the "网点信息" caption makes btnMain1_Click open the
                        // service-point page.
                        if (Common.LinkDevice.SN == null || Common.LinkDevice.SN == "")
                        {
                            labDevInfo.Text = "无法进行升级，请到周边升级网点检查升级或\n拨打400-123-4567咨询。";
                            labDevInfo.ForeColor = System.Drawing.Color.Red;
                            btnMain1.Text = "网点信息";
                            btnMain1.Visible = true;
                        }
                        else
                        {
                            // dinfo is replaced by the out argument of GetUpdateVerInfo and may
                            // come back null, hence the null checks that follow.
                            DeviceInfo dinfo = new DeviceInfo();
                            // 获取新版本信息
                            ResultInfo updateinfo = dinfo.GetUpdateVerInfo(Common.ApiUrl + "ac=newverinfo&key=" + (Common.loginuser == null ? "" : Common.loginuser.key), Common.LinkDevice.version.ToString(), Common.LinkDevice.Pixel, Common.AutoVersion == null ? "" : Common.AutoVersion.SubjectFileVer.ToString(), out dinfo);
                            if (dinfo != null && Common.LinkDevice != null)
                            {
                                // Stores the offered version number and name on the linked device
                                // for use elsewhere.
                                Common.LinkDevice.newversion = dinfo.Verno;
                                Common.LinkDevice.newversionname = dinfo.Vername;
                            }
                            // Status "1" means up to date. The third '-' segment then decides what
                            // to show. Example: "P0267-C05010-08A6ZF4" gives "08A6ZF4", which
                            // lacks "2821", so the contact form appears; a segment containing
                            // "2821" only shows the version-introduction link.
                            if (Common.LinkDevice.upstatus == "1")
                            {
                                labDevInfo.Text = "您的版本为最新版本";
                                
                                if (Common.LinkDevice.version.Split('-')[2] != null)
                                {
                                    if (!Common.LinkDevice.version.Split('-')[2].ToString().Contains("2821"))
                                    {
                                        labDevInfo.Text = "暂无可升级版本。";
                                        labVerName.Visible = false;
                                        labContent.Visible = true;
                                        txtMobile.Visible = true;
                                        picAdd.Visible = true;
                                        // The contact form is shown, so the button moves to 33
                                        // px below the mobile box. It now works as the submit
                                        // button for contact details.
                                        btnMain1.Location = new Point(btnMain1.Location.X, txtMobile.Location.Y + 33);
                                        // This caption sends btnMain1_Click into its
                                        // contact-submission branch.
                                        btnMain1.Text = "提交";
                                        btnMain1.Visible = true;
                                    }
                                    else
                                    {
                                        linkLabVer.Visible = true;
                                    }
                                }
                            }
                            else if (Common.LinkDevice.upstatus == "2")
                            {
                                // Status "2": an upgrade is offered and the link points at the new
                                // version's page.
                                linkLabVer.Visible = true;
                                labDevInfo.Text = "已连接设备有新版本可以升级";
                                labVerName.Text = "您可以升级到：" + (dinfo == null ? "" : dinfo.Vername);
                                if (dinfo != null) linkurl = dinfo.Verlink;
                                labVerName.Visible = true;
                                labDevInfo.ForeColor = System.Drawing.Color.FromArgb(77, 156, 29);
                                btnMain1.Text = "开始升级";
                                // The upgrade button is shown only when this device was just added
                                // to, or already matched with, the user's account.
                                if (addFlag || matchFlag)
                                {
                                    btnMain1.Visible = true;
                                }
                                else
                                {
                                    btnMain1.Visible = false;
                                }
                            }
                            else if (Common.LinkDevice.upstatus == "3" || Common.LinkDevice.upstatus == "5")
                            {//升级卡异常
                                // Status "5" reaches this branch only when the server recheck
                                // above did not replace it.
                                labDevInfo.ForeColor = System.Drawing.Color.Red;
                                labDevInfo.Text = "无法进行升级，请到周边升级网点检查升级或\n拨打400-123-4567咨询。";
                                btnMain1.Text = "网点信息";
                                btnMain1.Visible = true;
                            }
                            else if (Common.LinkDevice.upstatus == "4")
                            {
                                // Status "4": an upgrade is in progress, and the caption "继续升级"
                                // resumes it through the same branch of btnMain1_Click as "开始升级".
                                if (dinfo != null) linkurl = dinfo.Verlink;
                                linkLabVer.Visible = true;
                                labDevInfo.ForeColor = System.Drawing.Color.FromArgb(77, 156, 29);
                                labDevInfo.Text = "已连接设备正在升级中.......";
                                btnMain1.Text = "继续升级";
                                if (addFlag || matchFlag)
                                {
                                    btnMain1.Visible = true;
                                }
                                else
                                {
                                    btnMain1.Visible = false;
                                }
                            }
                            else
                            {
                                // Any other status: a version shorter than 18 characters shows "no
                                // upgradable version" with no button. Longer versions, such as the
                                // 20-character sample, get the red service-point message.
                                if (!(Common.LinkDevice.version.Length >= 18))
                                {
                                    labDevInfo.Text = "暂无可升级版本";
                                    btnMain1.Visible = false;
                                }
                                else
                                {
                                    labDevInfo.ForeColor = System.Drawing.Color.Red;
                                    labDevInfo.Text = "无法进行升级，请到周边升级网点检查升级或\n拨打400-123-4567咨询。";
                                    btnMain1.Text = "网点信息";
                                    btnMain1.Visible = true;
                                }
                            }
                            // subupstatus drives the theme-update group. Only "2" enables btnSpec,
                            // gives it the green image and publishes SubVerUrl as
                            // Common.SubDownUrl. "1" and "4" keep the introduction link visible,
                            // and every other value hides it.
                            if (Common.LinkDevice.subupstatus == "1")
                            {
                                labSpecUpInfo.Text = "专题主题，100个";
                                linkLabSpec.Visible = true;
                                btnSpec.Enabled = false;
                                btnSpec.BackgroundImage = Resource1.btn90x30_4;
                                btnSpec.ForeColor = Color.Gray;
                            }
                            else if (Common.LinkDevice.subupstatus == "2")
                            {
                                labSpecUpInfo.Text = "专题主题，100个";
                                linkLabSpec.Visible = true;
                                btnSpec.Enabled = true;
                                btnSpec.BackgroundImage = Resource1.btn90x30_1;
                                btnSpec.ForeColor = Color.Green;
                                Common.SubDownUrl = Common.LinkDevice.SubVerUrl;
                            }
                            else if (Common.LinkDevice.subupstatus == "3")
                            {
                                labSpecUpInfo.Text = "无可更新专题";
                                linkLabSpec.Visible = false;
                                btnSpec.Enabled = false;
                                btnSpec.BackgroundImage = Resource1.btn90x30_4;
                                btnSpec.ForeColor = Color.Gray;
                            }
                            else if (Common.LinkDevice.subupstatus == "4")
                            {
                                labSpecUpInfo.Text = "正在更新";
                                linkLabSpec.Visible = true;
                                btnSpec.Enabled = false;
                                btnSpec.BackgroundImage = Resource1.btn90x30_4;
                                btnSpec.ForeColor = Color.Gray;
                            }
                            else
                            {
                                labSpecUpInfo.Text = "无可更新专题";
                                linkLabSpec.Visible = false;
                                btnSpec.Enabled = false;
                                btnSpec.BackgroundImage = Resource1.btn90x30_4;
                                btnSpec.ForeColor = Color.Gray;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Common.SaveLog("frmMacInfo->Inits()", "debug3", exception.Message + exception.TargetSite + exception.Source + exception.StackTrace, exception);
                    }
                    // Reloads device info after all status decisions, whichever branch ran.
                    Common.GetDeviceIfno();
                    // Keeps the no-connection picture hidden in the connected layout.
                    picNoConn.Visible = false;
                    frmMain.isShowAd = true;
                }
                // Runs in both layouts.
                changeFocus();
            }
            catch (Exception exception)
            {
                // Catches anything the inner try blocks did not, including a failure while
                // building the disconnected layout.
                Common.SaveLog("frmMacInfo->Inits()", "初始化出错：", exception.Message + exception.TargetSite + exception.Source + exception.StackTrace, exception);
            }
        }
        /// <summary>
        /// Maps the first letter of the version's first '-' segment to an icon type: K and P give
        /// PND, M gives PHONE, and C or any other letter gives CAR. For P, M and C, every inner
        /// case returns the same value, so the second segment only matters when it is missing or
        /// empty. Then Split(...)[1] or Substring throws and the catch returns PND. Example: "M123"
        /// with no '-' gives "PND", not "PHONE".
        /// </summary>
        public string ImageType(string version)
        {
            // The second test is equivalent to version == "".
            if (version == null || !(version != ""))
            {
                return "PND";
            }
            else
            {
                try
                {
                    // An empty first segment (version starting with '-') makes Substring throw,
                    // which also ends in the PND fallback.
                    switch (version.Split('-')[0].Substring(0, 1).ToUpper())
                    {
                        case "K":
                            return "PND";
                        case "P":
                            switch (version.Split('-')[1].Substring(0, 1).ToUpper())
                            {
                                case "X":
                                    return "PND";
                                case "T":
                                    return "PND";
                                case "M":
                                    return "PND";
                                case "E":
                                    return "PND";
                                default:
                                    return "PND";
                            }
                        case "M":
                            switch (version.Split('-')[1].Substring(0, 1).ToUpper())
                            {
                                case "S":
                                    return "PHONE";
                                case "N":
                                    return "PHONE";
                                case "M":
                                    return "PHONE";
                                case "E":
                                    return "PHONE";
                                default:
                                    return "PHONE";
                            }
                        case "C":
                            switch (version.Split('-')[1].Substring(0, 1).ToUpper())
                            {
                                case "S":
                                    return "CAR";
                                case "N":
                                    return "CAR";
                                case "M":
                                    return "CAR";
                                case "E":
                                    return "CAR";
                                default:
                                    return "CAR";
                            }
                    }
                    // Reached for first letters other than K, P, M and C.
                    return "CAR";
                }
                catch (Exception ex)
                {
                    return "PND";
                }
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// Subscribes before the first Inits, so device changes during initialisation are not
        /// missed; Disposed removes these same handlers.
        /// </summary>
        private void frmMacInfo_Load(object sender, EventArgs e)
        {
            Disposed += new EventHandler(frmMacInfo_Disposed);
            Common.OnInNavione += new EventInNavione(Common_OnInNavione);
            Common.OnOutNavione += new EventOutNavione(Common_OnOutNavione);
            Common.OnUpdateEnded += new EventUpdateEnded(Common_OnUpdateEnded);
            Common.OnUpdating += new EventUpdating(Common_OnUpdating);
            Inits();
        }
        /// <summary>
        /// After an update finishes, the device list and SN are refreshed and upstatus is forced to
        /// "1" before redrawing, so the form shows the up-to-date layout whatever the server
        /// reported. Any exception, such as a null LinkDevice, is swallowed.
        /// </summary>
        void Common_OnUpdateEnded()
        {
            try
            {
                Common.RefreshDevice();
                Common.GetSNandUpdate();
                Common.LinkDevice.upstatus = "1";
                Inits();
            }
            catch (Exception er)
            {
            }
        }
        /// <summary>
        /// Refreshes and redraws first, then calls Common.ShowUpgrade, so the upgrade display
        /// follows the new form state.
        /// </summary>
        void Common_OnUpdating()
        {
            try
            {
                Common.RefreshDevice();
                Common.GetSNandUpdate();
                Inits();
                Common.ShowUpgrade();
            }
            catch (Exception er)
            {
            }
        }
        /// <summary>
        /// Delegate removal matches on target and method, so these new delegate instances remove
        /// the handlers added in Load.
        /// </summary>
        private void frmMacInfo_Disposed(object sender, EventArgs e)
        {
            Common.OnInNavione -= new EventInNavione(Common_OnInNavione);
            Common.OnOutNavione -= new EventOutNavione(Common_OnOutNavione);
            Common.OnUpdateEnded -= new EventUpdateEnded(Common_OnUpdateEnded);
            Common.OnUpdating -= new EventUpdating(Common_OnUpdating);
        }
        /// <summary>
        /// Device removed: shows the disconnected layout. Unlike the null branch of Inits, it also
        /// hides the contact form, the submit result and the device labels. It then removes
        /// Common.LinkDevice, not the item argument, from Common.Devices.
        /// </summary>
        private void Common_OnOutNavione(DeviceInfo item)
        {
            picNoConn.Visible = true;
            labOldVerName.Visible = false;
            labVerName.Visible = false;
            labVersion.Visible = false;
            labcoment1.Visible = true;
            labcoment2.Visible = true;
            piccoment2.Visible = true;
            linkLabel1.Visible = true;
            cldbtnRe1.Visible = true;
            picTop.Visible = true;
            linkLabVer.Visible = false;
            labtop.Visible = true;
            labline.Visible = true;
            labDevInfo.Visible = false;
            labDevVersion.Visible = false;
            labDveName.Visible = false;
            labContent.Visible = false;
            txtMobile.Visible = false;
            picAdd.Visible = false;
            txtEmailQQ.Visible = false;
            picDel.Visible = false;
            labSaveVerOK.Visible = false;

            labMacName.Visible = false;
            labInfo.Visible = false;
            picInfo.Visible = false;
            piclogo.Visible = false;
            btnMain1.Visible = false;
            specGroupBox.Visible = false;
            mapGroupBox.Visible = false;
            Common.Devices.Remove(Common.LinkDevice);
        }
        /// <summary>
        /// Device attached: redraws through Inits; exceptions are swallowed.
        /// </summary>
        private void Common_OnInNavione(DeviceInfo item)
        {
            try
            {
                picNoConn.Visible = false;
                Inits();
            }
            catch (Exception er)
            {
            }
        }
        /// <summary>
        /// Opens the page built from Common.galnotecUrlHead plus a fixed query through the shell; a
        /// failure to start it is ignored.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var galnotecUrlHead = Common.galnotecUrlHead + "?ac=view&aid=320";
            try
            {
                Process.Start(galnotecUrlHead);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Only a link that ToWebLink accepts is handed to the shell.
        /// </summary>
        private void linkLabVer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string target = ToWebLink(linkurl);
                if (target != null)
                {
                    Process.Start(target);
                }
            }
            catch (Exception)
            {
            }
        }
        private static string ToWebLink(string link)
        {
            if (string.IsNullOrEmpty(link)) return null;
            string text = link.Trim();
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + text, UriKind.Absolute, out uri))
            {
                return null;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return null;
            }
            return uri.AbsoluteUri;
        }
        /// <summary>
        /// This is the handler the designer wires to linkLabel1; it opens a fixed help thread
        /// through the shell.
        /// </summary>
        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://www.navi-forum.example/forum.php?mod=viewthread&tid=187153&extra=page%3D1");
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Collapses the second contact field. With txtMobile at Y 268 the button moves to 303, two
        /// pixels lower than the 301 that Inits uses when it first shows the form.
        /// </summary>
        private void picDel_Click(object sender, EventArgs e)
        {
            txtEmailQQ.Visible = false;
            picDel.Visible = false;
            picAdd.Visible = true;
            labSaveVerOK.Visible = false;
            btnMain1.Location = new Point(btnMain1.Location.X, txtMobile.Location.Y + 35);
        }
        /// <summary>
        /// Shows the email/QQ box, which the designer places at Y 303, and moves the button to 268
        /// + 65 = 333 so it sits below that box.
        /// </summary>
        private void picAdd_Click(object sender, EventArgs e)
        {
            txtEmailQQ.Visible = true;
            labSaveVerOK.Visible = false;
            picAdd.Visible = false;
            picDel.Visible = true;
            btnMain1.Location = new Point(btnMain1.Location.X, txtMobile.Location.Y + 65);
        }
        /// <summary>
        /// Filters the mobile box, which also has MaxLength 11. A key is blocked if it is not a
        /// digit or if it encodes to 2 bytes in Encoding.Default, which rejects full-width digits
        /// under a double-byte code page. Backspace (8) and '.' are let through again afterwards.
        /// </summary>
        private void txtMobile_KeyPress(object sender, KeyPressEventArgs e)
        {
            byte[] ss = System.Text.Encoding.Default.GetBytes(e.KeyChar.ToString());
            if (!Char.IsDigit(e.KeyChar) || ss.LongLength == 2)//输入不是数字
            {
                e.Handled = true;//禁止相应
            }
            if (e.KeyChar==8 || e.KeyChar=='.')
            {
                e.Handled = false;
            }

        }
        /// <summary>
        /// The three mouse handlers swap btnMain1's background image for press, hover and normal
        /// states.
        /// </summary>
        private void btnMain1_MouseDown(object sender, MouseEventArgs e)
        {
            btnMain1.BackgroundImage = Resource1.btn90x30_3;
        }
        private void btnMain1_MouseEnter(object sender, EventArgs e)
        {
            btnMain1.BackgroundImage = Resource1.btn90x30_2;
        }
        private void btnMain1_MouseLeave(object sender, EventArgs e)
        {
            btnMain1.BackgroundImage = Resource1.btn90x30_1;
            // Moves focus away from the button after the pointer leaves.
            changeFocus2();
        }
        /// <summary>
        /// Dispatches on the trimmed caption that Inits last assigned. Each of the three captions
        /// runs exactly one region; any other caption does nothing.
        /// </summary>
        private void btnMain1_Click(object sender, EventArgs e)
        {
            #region 升级
            if (btnMain1.Text.Trim() == "开始升级" || btnMain1.Text.Trim() == "继续升级")
            {
                // An upgrade starts only for a device the server knows (id > 0) while the account
                // has at least one device.
                if (Common.LinkDevice != null && Common.LinkDevice.id > 0 && Common.DeviceCount > 0)
                {
                    bool flag;
                    // isOtherUpdate returns another device that is currently upgrading, or null.
                    // Only one upgrade runs at a time, so the user is asked whether to cancel it.
                    var updevice = Common.isOtherUpdate(Common.LinkDevice);
                    if (updevice != null)
                    {
                        DialogResult ss = DialogResult.None;
                        // frmMain.isMin chooses which message-box variant is shown.
                        if (frmMain.isMin)
                        {
                            ss = OBDAREXMessageBoxOk.Shows(true, false, 0, updevice.name + "正在升级中，是否取消升级" + updevice.name + "，开始升级" + Common.LinkDevice.name + "？", "示例导航", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            ss = OBDAREXMessageBox.Shows(true, false, false, updevice.name + "正在升级中，是否取消升级" + updevice.name + "，开始升级" + Common.LinkDevice.name + "？", "示例导航", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        if (ss == DialogResult.Yes)
                        {
                            var url = "";
                            // Builds the cancel request for the other device; the time parameter
                            // is the current time with seven fractional-second digits.
                            url = Common.updateUrl+"UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&DeviceId=" + updevice.id + "&OrderId=" + "&CMD=" + "cancel" + "&CancelReason=" + "&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff")+ "&key=" + Common.loginuser.key;
                            Navi.Base.Method.OBDAREXMethod.getHtmlInfo(url);//取消正在升级的设备
                            Common.RefreshDevice();
                            flag = true;
                        }
                        else
                        {
                            // If this form is shown modally, assigning DialogResult closes it;
                            // flag stays false, so no upgrade starts.
                            DialogResult = DialogResult.Cancel;
                            flag = false;
                        }
                    }
                    else {
                        flag = true;
                    }
                    if (flag)
                    {
                        // The two SelfUpdate variants are chosen by frmUpdate.state: a nonzero
                        // state up to 60 (for example 30) takes the first, while 0 or a value
                        // above 60 (for example 75) takes the second.
                        if ((frmUpdate.state != 0) && (frmUpdate.state <= 60))
                        {
                            Common.SelfUpdate(Common.LinkDevice.id, true, false);
                        }
                        else
                        {
                            Common.SelfUpdate(Common.LinkDevice.id, false, true);
                        }
                    }
                }
            }
            #endregion
            #region 网点
            // Service-point caption: opens the vendor channel page through the shell and ignores a
            // failure to start it.
            if (btnMain1.Text.Trim() == "网点信息")
            {
                try
                {
                    Process.Start("http://channel.navi-vendor.example/");
                }
                catch (Exception er)
                {
                }
            }
            #endregion
            #region 提交
            // Contact submission: checks for an empty number first, then the pattern, and only
            // then calls the server.
            if (btnMain1.Text.Trim() == "提交")
            {
                if (txtMobile.Text.Trim() == "")
                {
                    OBDAREXMessageBox.Show("请输入手机号码");
                }
                else
                {
                    // Accepts exactly 11 digits with prefix 130–139, 147, 150–159, or 18 followed
                    // by 2, 6, 7, 8 or 9. "13812345678" passes, "18112345678" and "17012345678"
                    // fail, and a '.' let through by the key filter also fails.
                    string pattern = "^(13[0-9]|14[7]|15[0-9]|18[2|6|7|8|9])\\d{8}$";
                    if (!Regex.IsMatch(txtMobile.Text.Trim(), pattern))
                    {
                        OBDAREXMessageBox.Show("请输入正确的手机号码");
                    }
                    else
                    {
                        try
                        {
                            DeviceInfo dinfo = new DeviceInfo();
                            // Sends the displayed device version with both contact fields; only
                            // Result 1 counts as success.
                            if (dinfo.SaveVerAndContact(Common.ApiUrl + "ac=savecontact&key=" + Common.loginuser.key, Common.loginuser.id.ToString(), labDevVersion.Text.Trim(), txtMobile.Text.Trim(), txtEmailQQ.Text.Trim()).Result == 1)
                            {
                                labSaveVerOK.Visible = true;
                                // The result label is placed 35 px below the button wherever it
                                // currently sits; with the button at 301 it lands at 336.
                                labSaveVerOK.Location = new Point(labSaveVerOK.Location.X, btnMain1.Location.Y+35);
                                labSaveVerOK.ForeColor = System.Drawing.Color.Green;
                                labSaveVerOK.Text = "提交成功";
                            }
                            else
                            {
                                labSaveVerOK.Visible = true;
                                labSaveVerOK.Location = new Point(labSaveVerOK.Location.X, btnMain1.Location.Y+35);
                                labSaveVerOK.ForeColor = System.Drawing.Color.Red;
                                labSaveVerOK.Text = "提交失败";
                            }
                        }
                        catch (Exception er)
                        {
                            // A thrown call shows the same failure text as a non-1 result.
                            labSaveVerOK.Visible = true;
                            labSaveVerOK.Location = new Point(labSaveVerOK.Location.X, btnMain1.Location.Y+35);
                            labSaveVerOK.ForeColor = System.Drawing.Color.Red;
                            labSaveVerOK.Text = "提交失败";
                        }
                    }
                }

            }
            #endregion
        }
        /// <summary>
        /// The refresh button simply re-runs Inits against the current Common state.
        /// </summary>
        private void cldbtnRe1_Click(object sender, EventArgs e)
        {
            Inits();
        }
        /// <summary>
        /// The three mouse handlers swap the refresh button's image for press, normal and hover
        /// states; leaving also moves focus.
        /// </summary>
        private void button1_MouseDown(object sender, MouseEventArgs e)
        {
            cldbtnRe1.BackgroundImage = Resource1.login_08;
        }
        private void button1_MouseLeave(object sender, EventArgs e)
        {
            cldbtnRe1.BackgroundImage = Resource1.login_03;
            changeFocus();
        }
        private void button1_MouseEnter(object sender, EventArgs e)
        {
            cldbtnRe1.BackgroundImage = Resource1.login_06;
        }
        /// <summary>
        /// Moves keyboard focus off the buttons, ending with a call on picMap.
        /// </summary>
        private void changeFocus()
        {
            linkLabel1.Focus();
            picMap.Focus();
        }
        /// <summary>
        /// Same as changeFocus, but starts from labInfo.
        /// </summary>
        private void changeFocus2()
        {
            labInfo.Focus();
            picMap.Focus();
        }
        /// <summary>
        /// Wired to btnSpec. While frmUpdate.state is nonzero and at most 60 the theme update is
        /// refused; otherwise frmUpdateSpec runs modally and is disposed once it closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if ((frmUpdate.state != 0) && (frmUpdate.state <= 60))
            {
                OBDAREXMessageBox.Shows(true, false, false, "已连接设备正在进行其他操作，请稍后再试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                frmUpdateSpec FM = new frmUpdateSpec();
                FM.BringToFront();
                FM.ShowDialog(this);
                FM.Dispose();
            }
        }
        #endregion
    }
}
