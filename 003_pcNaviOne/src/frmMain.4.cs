/*
 * Detects a navigation card at a drive path, matches it against the saved device list in Common,
 * fills in its file paths and saves the resulting configuration. When CheckNaviOne finds a
 * navigation folder, the card's config is loaded and its version and SN may be refreshed from
 * Common.ApiUrl. A one-card rule then runs, and the card is matched to a saved entry in
 * Common.Devices or added as a new one, with paths taken from the service or from a version-based
 * folder layout. When no folder is found and a logged-in user has a continue-upgrade mark in
 * system.ini, removable drives with enough free space are scanned instead, and the linked device
 * is pointed at a new navigation folder on one of them. Both paths that save end by calling
 * Common.InNavione, setting Common.AutoVersion and calling SaveConfig. The form members ismany,
 * isCheckFlag, devNaviPath and devPath are read or written along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Navi.Base.Navione;
using Navi.Base.NetWork;
using System.Web;
using Navi.Base.Control;
using System.Web.Script.Serialization;
using Navi.Base.Method;
using Fenrizo.Navione.Baseinfo;
using ICSharpCode.SharpZipLib.Zip;

namespace pcNaviOne
{
    public partial class frmMain :Form
    {
        /// <summary>
        /// Returns true once a card's configuration has been handed to SaveConfig, and also after
        /// the only-one-device warning. It returns false for every other outcome, including
        /// exceptions, which are logged by the outer catch. Path is a drive or folder given to
        /// CheckNaviOne, and it may be replaced by a drive the user picks.
        /// </summary>
        private bool CheckNaviOne(string Path)
        {
            try
            {
                // config starts empty and is used only for CheckNaviOne until GetConfig returns
                // the loaded instance. In the no-card branch, this empty instance is the one that
                // gets filled from the saved device and saved.
                autoVersion config = new autoVersion();
                // An empty result means no navigation folder was found on Path, which sends
                // control to the continue-upgrade branch below.
                string strnavione = config.CheckNaviOne(Path);//返回移动设备盘
                // The continue-upgrade branch runs only when this value is exactly the text
                // "true".
                string bl = Navi.Base.Control.IniFile.IniReadValue( Application.StartupPath +"\\system.ini", "ContinueUpgrade", "Continue");//检测是否继续升级
                // blDevId is parsed twice below. The first parse turns a non-numeric value into 0,
                // but the later int.Parse calls throw on it.
                string blDevId = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "ContinueUpgrade", "DeviceId");//继续升级设备卡ID
                if (strnavione != "")//有导航
                {
                        // GetConfig returns the instance that is used from here on, and NaviPath
                        // is then set to the folder that was detected.
                        config = config.GetConfig(strnavione, Common.ApiUrl + "ac=getupinfo");
                        config.NaviPath = strnavione;
                        // Common.AutoVersion is published here and then replaced twice more as
                        // config is refined, so readers see the latest instance.
                        Common.AutoVersion = config;
                        // An ASN shorter than 10 characters is treated as absent. Afterwards ASN
                        // is either empty or at least 10 characters long, and later tests use a
                        // non-empty ASN to mean the card has one.
                        if (config != null && config.ASN.Length < 10)
                        {
                            config.ASN = "";
                        }
                        #region 获取SN是否授权　与更新中心版本
                        // The service is asked only for a version of 11 to 18 characters and a
                        // non-empty ASN, so a full 19-character version skips the call.
                        if ( config.Ver.Length >= 11 && config.Ver.Length < 19 && config.ASN.Length > 1)
                        {
                            DeviceInfo DiInfo = new DeviceInfo();
                            //获取SN是否授权
                            try
                            {

                                // Success is signalled by resultSN.Result == 1. The SN and the
                                // service version are then read from DiInfo's own fields, not from
                                // resultSN.
                                ResultInfo resultSN = DiInfo.GetSNandGetUpdate(Common.ApiUrl + "ac=getupinfo", "1", config.Ver, config.ASN, config.SubjectFileVer.ToString());//检查权限
                                if (resultSN != null && resultSN.Result == 1 && DiInfo != null)
                                {
                                    config.SN = DiInfo.SN;
                                    if (DiInfo.version != "" && config.Ver.Length < 19)//版本小于19位,用服务器中版本
                                    {
                                        if (config.Ver.Length >= 11)
                                        {
                                            // Keeps the card's first 11 characters and appends the
                                            // 7 characters starting at index 12 of the service
                                            // version. For a 15-character card version, 11 + 1 + 7
                                            // gives 19 characters, which fails the length test
                                            // above on the next check, so the merge is not
                                            // repeated.
                                            config.Ver = config.Ver.Substring(0, 11) + "-" + DiInfo.version.Substring(12, 7);
                                        }
                                        else
                                        {
                                            config.Ver = DiInfo.version;
                                        }
                                        
                                    }
                                }
                            }
                            catch (Exception EssnException)
                            {

                            }

                        }
                        #endregion
                        // When both system files exist, the pixel value from NaviSysInfoFile wins
                        // because it is read second.
                        if (File.Exists(Path + Common.SysCfgFile))
                        {
                            config.Pixel = config.GetPixel(Path + Common.SysCfgFile);
                        }
                        if (File.Exists(Path + Common.NaviSysInfoFile))
                        {
                            config.Pixel = config.GetPix(Path + Common.NaviSysInfoFile);

                        }
                        Common.AutoVersion = config;

                        #region 检测是否选择继续升级或者多张设备卡只升级导航一
                        // ismany is a form member that this method reads and resets but never
                        // counts. ismanyC marks that the one-card rule applies. Without a linked
                        // device the count is reset to 0, so the rule is skipped.
                        bool ismanyC = false;
                        if (Common.LinkDevice == null)
                            ismany = 0;
                        if (ismany > 1)
                        {
                            ismanyC = true;
                        }
                        else if (ismany == 1)//多盘只升级一张消息框
                        {
                            if (Common.LinkDevice != null)
                            {
                                // With exactly one counted card, the choice dialog is considered
                                // only when the linked device's id is non-negative and equals the
                                // detected card's DevId. Any mismatch, or no linked device at all,
                                // applies the one-card rule instead.
                                if (Common.LinkDevice.id > -1 && Common.LinkDevice.id == config.DevId)
                                {
                                    //文件导航没选中　可以继续升级
                                    if (config.PndIsSelect == 1) { }
                                    else
                                    {
                                        // Loads the linked device's own config. If that config
                                        // already has PndIsSelect set to 1, the method stops with
                                        // false and nothing is saved.
                                        autoVersion configLinkDevice = new autoVersion();
                                        configLinkDevice = configLinkDevice.GetConfig(Common.LinkDevice.Path.Programpath, Common.ApiUrl + "ac=getupinfo");
                                        if (configLinkDevice.PndIsSelect == 1)
                                        {
                                            return false;
                                        }
                                        List<Hashtable> listNavi = new List<Hashtable>();
                                        Hashtable htli = new Hashtable();
                                        try
                                        {
                                            // Keys are drive letters with a colon, such as "E:"
                                            // from "E:\NaviOne", and values are versions. When
                                            // both folders sit on the same drive, the second Add
                                            // throws a duplicate-key exception and the catch
                                            // swallows it. The count then stays 1, so no dialog
                                            // appears.
                                            htli.Add(Common.LinkDevice.Path.Programpath.Substring(0, 2), configLinkDevice.Ver);
                                            htli.Add(strnavione.Substring(0, 2), config.Ver);
                                        }
                                        catch (Exception EshtliAdd)
                                        {

                                        }

                                        if (htli != null && htli.Count == 2)
                                        {
                                            // frmChooseNavi receives the two drive-to-version
                                            // pairs. On OK, Path is taken from devNaviPath, and
                                            // detection and GetConfig are repeated for it. The
                                            // reloaded config does not go through the ASN, SN and
                                            // pixel steps above.
                                            frmChooseNavi frmNavi = new frmChooseNavi(htli);
                                            frmNavi.ShowDialog(this);
                                            if (frmNavi.DialogResult == DialogResult.OK)
                                            {
                                                Path = devNaviPath;
                                                strnavione = config.CheckNaviOne(Path);
                                                config = config.GetConfig(strnavione, Common.ApiUrl + "ac=getupinfo");
                                                config.NaviPath = strnavione;

                                            }
                                        }
                                        configLinkDevice = null;
                                    }
                                }
                                else
                                {
                                    ismanyC = true;
                                }
                            }
                            else
                            {
                                ismanyC = true;
                            }
                        }
                        if (ismanyC)
                        {
                            // The first pass with a linked, connected device and isCheckFlag set
                            // returns false silently. The flag is cleared on both sides, so the
                            // next pass shows the warning.
                            if (Common.LinkDevice != null && Common.LinkDevice.Link && isCheckFlag)//继续检测
                            {
                                isCheckFlag = false;
                                return false;
                            }
                            else
                            {
                                isCheckFlag = false;
                                // Warns that only one storage device can be upgraded, resets
                                // ismany and returns true without adding or saving anything.
                                CLDMessageBoxOk.Shows(true, false, 0, "只支持一张存储设备升级。请断开其它存储设备的连接，保留一张存储设备进行升级.", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                               ismany=0;
                                return true;
                            }
                        }
                        #endregion

                        #region 增加路径
                        // cl will hold the device entry, saved or new, that the rest of the method
                        // fills in and publishes.
                        DeviceInfo cl = null;
                        #endregion

                        #region 从配置文件中找设备更新信息
                        // Without a device list the method returns false further down. The loop
                        // stops at the first saved entry that matches.
                        if (Common.Devices != null)
                        {


                            foreach (DeviceInfo Di in Common.Devices)
                            {
                                // Matches on the id, the SN or the ASN alone. The combined
                                // SN-and-ASN test is already covered by either of the single
                                // tests, so any one matching value selects the entry. An id, SN or
                                // ASN the card lacks (0 or blank) matches nothing.
                                if ((config.DevId > 0 && Di.id == config.DevId) || ((config.SN != "" && Di.SN == config.SN) && (Di.ASN == config.ASN) || (config.SN != "" && Di.SN == config.SN) || (config.ASN != "" && Di.ASN == config.ASN)))
                                {


                                    DevicePath dp = new DevicePath();
                                    List<DevicePath> idp = new List<DevicePath>();

                                    // The path lookup runs before Di.version is overwritten with
                                    // config.Ver, so it uses the saved version, not the card's.
                                    // Substring(1, 4) takes the four characters after the first,
                                    // for example "1234" from "K1234xyz9".
                                    if (Common.loginuser != null && Di.version.Length > 8)
                                    {
                                        dp.codeName = "utf-8";
                                        dp.GetDevicePathInfo(Common.ApiUrl + "ac=getnaviway", Common.loginuser.id.ToString(), Di.version.Substring(1, 4).ToString(), Path, out idp);
                                    }

                                    // Copies the card's current details over the saved entry. SN
                                    // is overwritten only when the card supplied one, so a saved
                                    // SN survives a blank.
                                    Di.Link = true;
                                    Di.AddTime = config.AddTime;
                                    Di.version = config.Ver;
                                    Di.ASN = config.ASN;
                                    Di.Pixel = config.Pixel;
                                    Di.isKLD = config.isKLD;
                                    Di.KLDPND_DevOSVer = config.KLDPND_DevOSVer;
                                    Di.KLDPND_ReleaseTime = config.KLDPND_ReleaseTime;
                                    Di.KLDPND_CheckVersion = config.KLDPND_CheckVersion;
                                    Di.KLDPND_VerName = config.KLDPND_VerName;
                                    if (config.SN != "")
                                    {
                                        Di.SN = config.SN;
                                    }
                                    // These file paths from config are set first and may be
                                    // replaced by the service or layout steps below.
                                    Di.Path.AddressBookFilePath = config.AddFile;
                                    Di.Path.HistoryRouteFilePath = config.HisTrackFile;
                                    Di.HisTime = config.HisTime;
                                    Di.Path.Programpath = config.NaviPath;
                                    // Service results take priority, and the first returned entry
                                    // supplies the folder layout. Its program path is used only
                                    // when the card gave no NaviPath.
                                    if (idp.Count > 0)
                                    {
                                        Di.Path.Otherfloder = idp[0].Otherfloder;
                                        Di.Path.ParasPath = idp[0].ParasPath;
                                        Di.Path.Otherfiles = idp[0].Otherfiles;
                                        Di.Path.DataPath = idp[0].DataPath;
                                        Di.Path.ProgramFilePath = idp[0].ProgramFilePath;
                                        if (config.NaviPath == "")
                                        {
                                            Di.Path.Programpath = idp[0].Programpath;
                                            config.NaviPath = idp[0].Programpath;
                                        }
                                        if (idp[0].AddressBookPath != "")
                                        {
                                            Di.Path.AddressBookPath = idp[0].ParasPath;
                                        }
                                        if (idp[0].HistoryRoutePath != "")
                                        {
                                            Di.Path.HistoryRoutePath = idp[0].ParasPath;
                                        }
                                    }
                                    else
                                    {
                                        // With no service result, the layout comes from the
                                        // version. A version that starts with K, or has 6 or 7 at
                                        // index 7, uses NaviParamsFile. For example, "A1234567890"
                                        // has "7" at index 7, while "A1234568012" has "8" and uses
                                        // NaviParamsDP. Requiring more than 8 characters keeps
                                        // index 7 in range. Both layouts replace the address-book
                                        // and history file paths copied from config.
                                        Di.Path.Programpath = strnavione + "\\";
                                        Di.Path.DataPath = strnavione + "\\";
                                        if (Di.version != null && Di.version.Length > 8)
                                        {
                                            if (Di.version.Substring(0, 1) == "K" || Di.version.Substring(7, 1).ToString() == "6" || Di.version.Substring(7, 1).ToString() == "7")
                                            {
                                                Di.Path.AddressBookPath = strnavione + "\\NaviParamsFile\\";
                                                Di.Path.HistoryRoutePath = strnavione + "\\NaviParamsFile\\";
                                                Di.Path.AddressBookFilePath = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                                Di.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                                Di.Path.DataPath = strnavione + "\\";
                                            }
                                            else
                                            {
                                                Di.Path.AddressBookPath = strnavione + "\\NaviParamsDP\\";
                                                Di.Path.HistoryRoutePath = strnavione + "\\NaviParamsDP\\";
                                                Di.Path.AddressBookFilePath = strnavione + "\\NaviParamsDP\\AddrParams.cld";
                                                Di.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsDP\\HisTrackParams.cld";
                                                Di.Path.DataPath = strnavione + "\\";
                                            }
                                        }
                                    }
                                    // cl refers to the saved entry itself, so the changes made
                                    // above are already in Common.Devices.
                                    cl = Di;
                                    break;
                                }
                            }



                            // No saved entry matched, so a new DeviceInfo is built from config.
                            // The id is copied only when it is positive.
                            if (cl == null)
                            {
                                DeviceInfo info = new DeviceInfo();
                                info.Link = true;
                                if (config.DevId > 0)
                                    info.id = config.DevId;
                                info.AddTime = config.AddTime;
                                info.version = config.Ver;
                                info.SN = config.SN;
                                info.isKLD = config.isKLD;
                                info.KLDPND_DevOSVer = config.KLDPND_DevOSVer;
                                info.KLDPND_ReleaseTime = config.KLDPND_ReleaseTime;
                                info.KLDPND_CheckVersion = config.KLDPND_CheckVersion;
                                info.KLDPND_VerName = config.KLDPND_VerName;
                                info.ASN = config.ASN;
                                info.Pixel = config.Pixel;
                                info.Path.AddressBookFilePath = config.AddFile;
                                info.Path.HistoryRouteFilePath = config.HisTrackFile;
                                info.Path.CustomCameraFilePath = config.CustomCameraFilePath;
                                info.Path.RPParamsFilePath = config.RPParamsFilePath;
                                info.HisTime = config.HisTime;
                                info.Path.Programpath = config.NaviPath;
                                DevicePath dp = new DevicePath();
                                List<DevicePath> idp = new List<DevicePath>();
                                // The service is queried only for a version longer than 8
                                // characters, and only when InternetGetConnectedState reports a
                                // connection. It sends "1" as the user id, not the logged-in
                                // user's id used for saved entries. When offline, a network error
                                // box is shown and the version-based layout below is used.
                                if (info.version.Length > 8)
                                {
                                    int flag = 0;
                                    bool isConn = InternetGetConnectedState(out flag, 0);
                                    if (isConn)
                                    {
                                        dp.codeName = "utf-8";
                                        dp.GetDevicePathInfo(Common.ApiUrl + "ac=getnaviway", "1", info.version.Substring(1, 4).ToString(), Path, out idp);
                                    }
                                    else
                                    {
                                        CLDMessageBoxOk.Shows(true, false, 0, "网络异常，请查看网络连接", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                if (idp.Count > 0)
                                {
                                    info.Path.Otherfloder = idp[0].Otherfloder;
                                    info.Path.ParasPath = idp[0].ParasPath;
                                    info.Path.Otherfiles = idp[0].Otherfiles;
                                    info.Path.DataPath = idp[0].DataPath;
                                    info.Path.ProgramFilePath = idp[0].ProgramFilePath;
                                    // Unlike the saved-entry branch, a non-empty program path from
                                    // the service always overrides the card's NaviPath here.
                                    if (idp[0].Programpath != "")
                                    {
                                        info.Path.Programpath = idp[0].Programpath;
                                        config.NaviPath = idp[0].Programpath;
                                    }
                                    if (idp[0].AddressBookPath != "")
                                    {
                                        info.Path.AddressBookPath = idp[0].ParasPath;
                                    }
                                    if (idp[0].HistoryRoutePath != "")
                                    {
                                        info.Path.HistoryRoutePath = idp[0].ParasPath;
                                    }
                                }
                                else
                                {
                                    info.Path.Programpath = strnavione + "\\";
                                    info.Path.DataPath = strnavione + "\\";
                                    if (info.version != null && info.version.Length > 8)
                                    {
                                        // This uses the same version rule as saved entries. The
                                        // NaviParamsFile layout overwrites all four file paths.
                                        // The NaviParamsDP layout keeps any file path already
                                        // taken from config and fills only the blank ones.
                                        if (info.version.Substring(0, 1) == "K" || info.version.Substring(7, 1).ToString() == "6" || info.version.Substring(7, 1).ToString() == "7")
                                        {
                                            info.Path.AddressBookPath = strnavione + "\\NaviParamsFile\\";
                                            info.Path.HistoryRoutePath = strnavione + "\\NaviParamsFile\\";
                                            info.Path.AddressBookFilePath = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                            info.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                            info.Path.CustomCameraFilePath = strnavione + "\\NaviParamsFile\\CustomCamera.cld";
                                            info.Path.RPParamsFilePath = strnavione + "\\NaviParamsFile\\RPParams.cld";
                                            info.Path.DataPath = strnavione + "\\";
                                        }
                                        else
                                        {
                                            info.Path.AddressBookPath = strnavione + "\\NaviParamsDP\\";
                                            info.Path.HistoryRoutePath = strnavione + "\\NaviParamsDP\\";
                                            info.Path.AddressBookFilePath = info.Path.AddressBookFilePath == "" ? strnavione + "\\NaviParamsDP\\AddrParams.cld" : info.Path.AddressBookFilePath;
                                            info.Path.HistoryRouteFilePath = info.Path.HistoryRouteFilePath == "" ? strnavione + "\\NaviParamsDP\\HisTrackParams.cld" : info.Path.HistoryRouteFilePath;
                                            info.Path.CustomCameraFilePath = info.Path.CustomCameraFilePath == "" ? strnavione + "\\NaviParamsDP\\CustomCamera.cld" : info.Path.CustomCameraFilePath;
                                            info.Path.RPParamsFilePath = info.Path.RPParamsFilePath == "" ? strnavione + "\\NaviParamsDP\\RPParams.cld" : info.Path.RPParamsFilePath;
                                            info.Path.DataPath = strnavione + "\\";
                                        }
                                    }
                                }
                                cl = info;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        bool isLandU = false;
                        if (Common.loginuser != null)
                        {
                            if (Common.LinkDevice != null)
                            {
                                isLandU = true;
                            }
                        }
                        // When a user is logged in and a device is already linked, cl is not
                        // appended, nor when cl is the saved entry that matched above. This avoids
                        // adding the same card to the list twice.
                        if (!isLandU && !Common.Devices.Contains(cl))
                        {
                            Common.Devices.Add(cl);
                        }

                        // The device picture, toast and label describe Common.LinkDevice, not the
                        // card just detected, and they are shown only when a device is linked.
                        picDevice.Image = Resource1.Device2;
                        if (Common.LinkDevice != null)
                        {
                            frmShowMsg msg = new frmShowMsg();
                            if (Common.LinkDevice.name == "")
                            {
                                // Without a device name, the first two characters of the program
                                // path, a drive such as "F:", identify the device.
                                msg.ShowMsg("设备连接成功", "移动设备[ " + Common.LinkDevice.Path.Programpath.Substring(0, 2) + " ]已连接");
                            }
                            else
                            {
                                msg.ShowMsg("设备连接成功", "[ " + Common.LinkDevice.name + " ]已连接");
                            }
                            msg.Show();
                            if (Common.LinkDevice.name != "")
                            {
                                lblDevice.Text = Common.LinkDevice.name + "已连接";
                            }
                            else
                            {
                                lblDevice.Text = "移动设备[" + Common.LinkDevice.Path.Programpath.Substring(0, 2) + "]已连接";
                            }
                        }
                        // For a linked device whose version is longer than 8 characters, blank
                        // paths on cl are filled. The folder chosen depends on index 7 of the
                        // linked device's version, not cl's. Each file path that gets filled is
                        // also written into config, so the saved config matches cl.
                        if (Common.LinkDevice != null && Common.LinkDevice.version.Length > 8)
                        {
                            // Replaces the label set just above with the bracketed form whenever a
                            // name exists.
                            if (Common.LinkDevice.name != "")
                                lblDevice.Text = "[" + Common.LinkDevice.name + "]已连接";

                            if (Common.LinkDevice.version.Substring(7, 1).ToString() == "6" || Common.LinkDevice.version.Substring(7, 1).ToString() == "7")//是升级后的版本
                            {
                                if (cl.Path.Programpath == "")
                                {
                                    cl.Path.Programpath = strnavione + "\\";
                                    config.NaviPath = strnavione + "\\";
                                }
                                if (cl.Path.DataPath == "")
                                {
                                    // DataPath falls back to the program path, which has just been
                                    // filled if it was blank.
                                    cl.Path.DataPath = cl.Path.Programpath;
                                }

                                if (cl.Path.AddressBookPath == "")
                                {
                                    cl.Path.AddressBookPath = strnavione + "\\NaviParamsFile\\";
                                }
                                if (cl.Path.HistoryRoutePath == "")
                                {
                                    cl.Path.HistoryRoutePath = strnavione + "\\NaviParamsFile\\";
                                }

                                if (cl.Path.AddressBookFilePath == "")
                                {
                                    cl.Path.AddressBookFilePath = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                    config.AddFile = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                }
                                if (cl.Path.HistoryRouteFilePath == "")
                                {
                                    cl.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                    config.HisTrackFile = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                }
                                if (cl.Path.CustomCameraFilePath == "")
                                {
                                    cl.Path.CustomCameraFilePath = strnavione + "\\NaviParamsFile\\CustomCamera.cld";
                                    config.CustomCameraFilePath = strnavione + "\\NaviParamsFile\\CustomCamera.cld";
                                }
                                if (cl.Path.RPParamsFilePath == "")
                                {
                                    cl.Path.RPParamsFilePath = strnavione + "\\NaviParamsFile\\RPParams.cld";
                                    config.RPParamsFilePath = strnavione + "\\NaviParamsFile\\RPParams.cld";
                                }
                            }
                            else
                            {
                                // For other versions, blank address-book and history paths go
                                // under NaviParamsDP.
                                if (cl.Path.Programpath == "")
                                {
                                    cl.Path.Programpath = strnavione + "\\";
                                    config.NaviPath = strnavione + "\\";
                                }
                                if (cl.Path.DataPath == "")
                                {
                                    cl.Path.DataPath = cl.Path.Programpath;
                                }

                                if (cl.Path.AddressBookPath == "")
                                {
                                    cl.Path.AddressBookPath = strnavione + "\\NaviParamsDP\\";
                                }
                                if (cl.Path.HistoryRoutePath == "")
                                {
                                    cl.Path.HistoryRoutePath = strnavione + "\\NaviParamsDP\\";
                                }

                                if (cl.Path.AddressBookFilePath == "")
                                {
                                    cl.Path.AddressBookFilePath = strnavione + "\\NaviParamsDP\\AddrParams.cld";
                                    config.AddFile = strnavione + "\\NaviParamsDP\\AddrParams.cld";
                                }
                                if (cl.Path.HistoryRouteFilePath == "")
                                {
                                    cl.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsDP\\HisTrackParams.cld";
                                    config.HisTrackFile = strnavione + "\\NaviParamsDP\\HisTrackParams.cld";
                                }
                                if (cl.Path.CustomCameraFilePath == "")
                                {
                                    cl.Path.CustomCameraFilePath = strnavione + "\\NaviParamsFile\\CustomCamera.cld";
                                    config.CustomCameraFilePath = strnavione + "\\NaviParamsFile\\CustomCamera.cld";
                                }
                                if (cl.Path.RPParamsFilePath == "")
                                {
                                    cl.Path.RPParamsFilePath = strnavione + "\\NaviParamsFile\\RPParams.cld";
                                    config.RPParamsFilePath = strnavione + "\\NaviParamsFile\\RPParams.cld";
                                }

                            }
                        }

                        // The linked device's id and SN take precedence in the saved config. A
                        // zero id or a blank SN leaves the card's own values.
                        if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                        {
                            config.DevId = Common.LinkDevice.id;
                        }

                        if (Common.LinkDevice != null && Common.LinkDevice.SN != "")
                        {
                            config.SN = Common.LinkDevice.SN;
                        }
                        // Order matters here. config must already carry its final paths, id and SN
                        // before it is published to Common.AutoVersion and passed to SaveConfig
                        // under its NaviPath.
                        Common.InNavione(cl);
                        Common.AutoVersion = config;
                        config.SaveConfig(config, config.NaviPath);

                        return true;
                        #endregion

                }
                else//没有导航
                {
                    //判断是否是继续升级
                    isCheckFlag = false;
                    // Continue-upgrade recovery requires a logged-in user; otherwise the method
                    // returns false.
                    if (Common.loginuser != null)
                    {
                        try
                        {
                            int idev = 0;
                            // A missing or non-numeric DeviceId leaves idev at 0. Zero never
                            // counts as a match because idev must be positive.
                            try { idev = int.Parse(blDevId); }
                            catch (Exception ex) { }
                            if (bl == "true")
                            {
                                // islenove allows recovery when no device is linked, or when the
                                // saved device id equals the linked device's id. Otherwise control
                                // falls through to the final false.
                                bool islenove = false;
                                if (Common.LinkDevice == null)
                                {
                                    islenove = true;
                                }
                                else
                                {
                                    if (idev > 0 && idev == Common.LinkDevice.id)
                                    {
                                        islenove = true;
                                    }
                                    else
                                    {
                                        islenove = false;
                                    }
                                }
                                if (islenove)
                                {
                                    // UpgradeSize holds a size in gigabytes with an optional G
                                    // suffix, which is stripped before parsing.
                                    string blUpgradeSize = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "ContinueUpgrade", "UpgradeSize");
                                    bool ismine = false;
                                    if (blUpgradeSize.Length > 0)
                                        blUpgradeSize = blUpgradeSize.Replace("G", "");
                                    double blD = 0;
                                    try
                                    {
                                        // An unparsable size leaves blD at 0, so any drive with
                                        // free space above zero passes the space test.
                                        blD = double.Parse(blUpgradeSize);
                                    }
                                    catch (Exception) { }
                                    #region 遍历导航目录
                                    // Scans every logical drive except the A: and B: roots and
                                    // looks only at removable ones. An error on one drive is
                                    // swallowed and the scan continues.
                                    string[] Drives = Environment.GetLogicalDrives();
                                    List<DriveInfo> Nabi = new List<DriveInfo>();
                                    int idrive = 0;
                                    for (idrive = 0; idrive < Drives.Length; idrive++)
                                    {

                                        try
                                        {
                                            if (Drives[idrive] == "A:\\" || Drives[idrive] == "B:\\")
                                                continue;
                                            DriveInfo driveInf;
                                            driveInf = new DriveInfo(Drives[idrive]);
                                            if (driveInf.DriveType == DriveType.Removable)
                                            {
                                                long dAreFree = 0;
                                                try
                                                {
                                                    // If free space cannot be read it stays 0. That
                                                    // fails the space test and can set ismine.
                                                    dAreFree = driveInf.AvailableFreeSpace;
                                                }
                                                catch (Exception EDriveTyp)
                                                {
                                                }

                                                // For "2.5G", blD is 2.5 and the required space is
                                                // 2.5 × 1024 × 1024 × 1024 = 2,684,354,560 bytes.
                                                long upgradeBytes = (long)(blD * 1024 * 1024 * 1024);
                                                // A removable drive becomes a candidate only if it
                                                // has more free space than required and CheckNaviOne
                                                // finds no navigation folder on it.
                                                if (dAreFree > upgradeBytes)
                                                {
                                                    autoVersion config1 = new autoVersion();
                                                    string pathnavione = config1.CheckNaviOne(Drives[idrive]);
                                                    if (pathnavione.Length < 1)
                                                    {
                                                        Nabi.Add(driveInf);
                                                    }

                                                }
                                                // ismine records that the drive passed in reported
                                                // zero free space. With no candidate drives, this
                                                // makes the method return false without the
                                                // low-space message.
                                                if (Drives[idrive] == Path && dAreFree == 0)
                                                {
                                                    ismine = true;
                                                }
                                            }
                                        }
                                        catch (Exception EdriveInfo) { }
                                    }

                                    // With more than one candidate, the user picks one in
                                    // frmChoose and Path becomes devPath. Cancelling shows a
                                    // storage-card path error and returns false.
                                    if (Nabi.Count > 1)//移动设备超过2个,提示选择移动设备
                                    {
                                        frmChoose cho = new frmChoose(Nabi);
                                        cho.ShowDialog();
                                        if (cho.DialogResult == DialogResult.OK)
                                        {
                                            Path = devPath;
                                        }
                                        else
                                        {
                                            CLDMessageBox.Shows(true, false, false, "设置存储卡路径有误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return false;
                                        }
                                        if (Common.Devices != null)
                                        {
                                            foreach (DeviceInfo Di in Common.Devices)
                                            {
                                                // int.Parse throws on a non-numeric DeviceId, and
                                                // the catch below reports it as a configuration read
                                                // error. The first saved entry with this id is
                                                // marked linked, and its id, ASN, SN, version and
                                                // times are copied into the still-empty config. If
                                                // no entry matches, config keeps its defaults and
                                                // processing continues.
                                                if (Di.id == int.Parse(blDevId))
                                                {
                                                    Di.Link = true;
                                                    if (Di.id > 0)
                                                        config.DevId = Di.id;
                                                    config.ASN = Di.ASN;
                                                    config.SN = Di.SN;
                                                    config.Ver = Di.version;
                                                    config.HisTime = Di.HisTime;
                                                    config.UpdateTime = Di.UpdateTime;
                                                    config.AddTime = Di.AddTime;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else if (Nabi.Count == 1)
                                    {
                                        if (Common.Devices != null)
                                        {
                                            foreach (DeviceInfo Di in Common.Devices)
                                            {
                                                if (Di.id == int.Parse(blDevId))
                                                {
                                                    Di.Link = true;
                                                    // With a single candidate, Path becomes its root
                                                    // name, such as "F:\", but only when a saved entry
                                                    // with the id is found.
                                                    Path = Nabi[0].Name;
                                                    if (Di.id > 0)
                                                        config.DevId = Di.id;
                                                    config.ASN = Di.ASN;
                                                    config.SN = Di.SN;
                                                    config.Ver = Di.version;
                                                    config.HisTime = Di.HisTime;
                                                    config.UpdateTime = Di.UpdateTime;
                                                    config.AddTime = Di.AddTime;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // With no candidate drive, a message names the linked
                                        // device or Path and asks for more free space than
                                        // UpgradeSize, then false is returned.
                                        if (ismine)
                                        {
                                            return false;
                                        }
                                        if (Common.LinkDevice != null)
                                        {
                                            // blUpgradeSize is a string, so the numeric 00 format
                                            // has no effect and the value appears as stored, minus
                                            // the G.
                                            CLDMessageBoxOk.Shows(true, false, 0, Common.LinkDevice.name + "存储空间不足，请确保可用空间大于" + String.Format("{0:00}", blUpgradeSize) + "G后重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        }
                                        else
                                        {
                                            CLDMessageBoxOk.Shows(true, false, 0, Path + "存储空间不足，请确保可用空间大于" + blUpgradeSize + "G后重试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        return false;
                                    }


                                    #endregion

                                    // UpdateVersion is treated like a device version. When it is
                                    // longer than 8 characters, its characters 1 to 4 are sent to
                                    // the service with the logged-in user's id to get the path
                                    // layout.
                                    string strdevVer = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "ContinueUpgrade", "UpdateVersion");

                                    DevicePath dp = new DevicePath();
                                    List<DevicePath> idp = new List<DevicePath>();
                                    if (Common.loginuser != null && strdevVer.Length > 8)
                                    {
                                        dp.GetDevicePathInfo(Common.ApiUrl + "ac=getnaviway", Common.loginuser.id.ToString(), strdevVer.Substring(1, 4).ToString(), Path, out idp);
                                    }

                                    #region 标准设备
                                    // Recovery continues only for a linked device; without one,
                                    // the method returns false.
                                    if (Common.LinkDevice != null)
                                    {
                                        string navidir = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "ContinueUpgrade", "NaviDir");
                                        if (navidir.Trim().Length > 0)
                                        {
                                            // Builds the navigation folder from the drive of Path
                                            // plus NaviDir, or NaviOne when NaviDir is blank. Path
                                            // "F:\" gives "F:\NaviOne", with no trailing
                                            // separator, unlike the detected-card branch.
                                            strnavione = Path.Substring(0, 2) + "\\" + navidir;
                                        }
                                        else
                                        {
                                            strnavione = Path.Substring(0, 2) + "\\" + "NaviOne";
                                        }


                                        // Service results set the linked device's paths. Blank
                                        // address-book and history entries fall back to ParasPath
                                        // plus the AddrParams.cld and HisTrackParams.cld file
                                        // names.
                                        if (idp.Count > 0)
                                        {
                                            if (idp[0].Programpath != "")
                                            {
                                                Common.LinkDevice.Path.Programpath = idp[0].Programpath;
                                                config.NaviPath = idp[0].Programpath;
                                            }
                                            else
                                            {
                                                Common.LinkDevice.Path.Programpath = strnavione;
                                                config.NaviPath = strnavione;
                                            }
                                            if (idp[0].DataPath != "")
                                            {
                                                Common.LinkDevice.Path.DataPath = idp[0].DataPath;
                                            }
                                            else
                                            {
                                                Common.LinkDevice.Path.DataPath = CLDMethod.getDirPath(strnavione);
                                            }
                                            if (idp[0].AddressBookPath != "")
                                            {
                                                Common.LinkDevice.Path.AddressBookPath = idp[0].AddressBookPath;
                                                Common.LinkDevice.Path.AddressBookFilePath = idp[0].AddressBookFilePath;
                                            }
                                            else
                                            {
                                                Common.LinkDevice.Path.AddressBookPath = idp[0].ParasPath;
                                                Common.LinkDevice.Path.AddressBookFilePath = idp[0].ParasPath + "AddrParams.cld";
                                            }
                                            if (idp[0].HistoryRoutePath != "")
                                            {
                                                Common.LinkDevice.Path.HistoryRoutePath = idp[0].HistoryRoutePath;
                                                Common.LinkDevice.Path.HistoryRouteFilePath = idp[0].HistoryRouteFilePath;
                                            }
                                            else
                                            {
                                                Common.LinkDevice.Path.HistoryRoutePath = idp[0].ParasPath;
                                                Common.LinkDevice.Path.HistoryRouteFilePath = idp[0].ParasPath + "HisTrackParams.cld";
                                            }
                                        }
                                        else
                                        {
                                            // Without service results, the layout follows index 7
                                            // of the linked device's version as above, but a
                                            // leading K is not tested here. A null or short
                                            // version leaves the paths and config.NaviPath
                                            // unchanged.
                                            if (Common.LinkDevice.version != null && Common.LinkDevice.version.Length > 8)
                                            {
                                                if (Common.LinkDevice.version.Substring(7, 1).ToString() == "6" || Common.LinkDevice.version.Substring(7, 1).ToString() == "7")//是升级后的版本
                                                {
                                                    Common.LinkDevice.Path.AddressBookPath = strnavione + "\\NaviParamsFile\\";
                                                    Common.LinkDevice.Path.HistoryRoutePath = strnavione + "\\NaviParamsFile\\";
                                                    Common.LinkDevice.Path.AddressBookFilePath = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                                    Common.LinkDevice.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                                    Common.LinkDevice.Path.DataPath = strnavione + "\\";
                                                    Common.LinkDevice.Path.Programpath = strnavione;
                                                    config.AddFile = strnavione + "\\NaviParamsFile\\AddrParams.cld";
                                                    config.HisTrackFile = strnavione + "\\NaviParamsFile\\HisTrackParams.cld";
                                                    config.NaviPath = strnavione;

                                                }
                                                else
                                                {
                                                    Common.LinkDevice.Path.AddressBookPath = strnavione + "\\NaviParamsDP\\";
                                                    Common.LinkDevice.Path.HistoryRoutePath = strnavione + "\\NaviParamsDP\\";
                                                    Common.LinkDevice.Path.AddressBookFilePath = strnavione + "\\NaviParamsDP\\AddrParams.cld";
                                                    Common.LinkDevice.Path.HistoryRouteFilePath = strnavione + "\\NaviParamsDP\\HisTrackParams.cld";
                                                    Common.LinkDevice.Path.DataPath = strnavione + "\\";
                                                    Common.LinkDevice.Path.Programpath = strnavione;
                                                    config.AddFile = strnavione + "\\NaviParamsDP\\AddrParams.cld";
                                                    config.HisTrackFile = strnavione + "\\NaviParamsDP\\HisTrackParams.cld";
                                                    config.NaviPath = strnavione;
                                                }
                                            }
                                        }
                                        // The label is updated only when the linked device has a
                                        // name.
                                        picDevice.Image = Resource1.Device2;
                                        if (Common.LinkDevice != null)
                                        {
                                            if (Common.LinkDevice.name != "")
                                                lblDevice.Text = "[" + Common.LinkDevice.name + "]已连接";
                                        }
                                        if (strnavione.Length < 1)
                                            strnavione = config.NaviPath;
                                        // The navigation folder is created on the chosen drive
                                        // before the config is saved into it.
                                        CLDMethod.CreateDir(strnavione);
                                        if (Common.LinkDevice.SN != "")
                                        {
                                            config.SN = Common.LinkDevice.SN;
                                        }
                                        // PndIsSelect = 1 is the flag the detected-card branch
                                        // checks, where a linked config carrying it makes that
                                        // branch return false before any two-card choice.
                                        config.PndIsSelect = 1;
                                        Common.AutoVersion = config;
                                        config.SaveConfig(config, strnavione);
                                        // The linked device, not a new entry, is passed to
                                        // InNavione, after Common.AutoVersion has been set to this
                                        // config.
                                        Common.InNavione(Common.LinkDevice);
                                        return true;
                                    }
                                    else
                                    {
                                        return false;//正常
                                    }
                                    #endregion
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during recovery, including the int.Parse failures
                            // above, shows a configuration read error and falls through to return
                            // false.
                            CLDMessageBox.Shows(true, false, false, "配置文件读取有误。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
                return false;
            }
            catch (Exception ex)
            {
                // Logs the exception's message, failing method and source together with the
                // exception, then reports false.
                Common.SaveLog("frmMain->CheckNaviOne", "导航检测出错：", ex.Message + ex.TargetSite + ex.Source, ex);

                return false;
            }
            finally { }
        }

    }
}
