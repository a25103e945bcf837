/*
 * Detects navigation storage cards on removable drives and keeps the shared device list in step
 * with them. Device-change messages reach WndProc, which goes through ShowDeviceChanged to
 * CheckNavigation. On arrival it scans removable drives, probes new ones through autoVersion,
 * picks one card, completes its serial and version in FillSNVer, matches or adds a DeviceInfo in
 * Common.Devices, fills its paths in FillPath and announces it through Common.InNavione. On
 * removal it finds vanished drives and announces the linked device through Common.OutNavione. The
 * fields _hsDisks (last removable-drive snapshot) and _checkNavi (cards found in the current scan)
 * carry state between these steps, while CheckMoveDisk_New is a separate scan that only counts
 * cards in ismany.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Navi.Base.Control;
using Navi.Base.NetWork;
using Navi.Base.Navione;
using Navi.Base.Method;
using System.Web.UI.WebControls;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using Fenrizo.Navione.Baseinfo;

namespace pcNaviOne
{
    public partial class frmMain : Form
    {
        #region 检测导航
        /// <summary>
        /// 检测导航
        /// </summary>
        private void CheckNavigation ( object oinDevice )
        {
            String _test = "";
            // Marks a detection pass as under way; the last statement of the method sets it back
            // to false.
            _checkNavigationging = true;
            bool  _inDevice = false;
            // Any argument that is not a boxed bool, null included, makes the cast throw. The
            // empty catch then leaves _inDevice false, so the call is handled as a removal pass.
            try
            {
                _inDevice = (bool)oinDevice;
            }catch{

            }
            try
            {
                string isContinueUpgrade = Navi.Base.Control.IniFile.IniReadValue(System.Windows.Forms.Application.StartupPath + @"\system.ini", "ContinueUpgrade", "Continue") ;
                string IsContinueUpgradeDeviceId = Navi.Base.Control.IniFile.IniReadValue(System.Windows.Forms.Application.StartupPath + @"\system.ini", "ContinueUpgrade", "DeviceId") ;
                // true runs the arrival scan below; false runs the removal scan in the else
                // branch.
                if ( _inDevice )
                {
                    _test = _test + "\r\n开始测试磁盘";
                    //判断是否已经导航成功
                    if ( Common.LinkDevice != null  )
                    {
                        // A card is already linked, so arrival scans do nothing until
                        // Common.LinkDevice is null again.
                        return;
                    }
                    string _oldDriver = "";
                    // Collects every removable drive seen in this pass. It becomes the new
                    // _hsDisks snapshot, which the removal branch walks to find drives that have
                    // vanished.
                    Hashtable _mybakDisks = new Hashtable ( ) ;
                    string[] strdrivers = Environment.GetLogicalDrives ( ) ;
                    // Rebuilt from empty on every pass, so it holds only the cards detected in
                    // this scan, keyed by drive root.
                    _checkNavi.Clear ( ) ;
                    // Drives whose card configuration has PndIsSelect == 1; used to choose one
                    // card when several are plugged in.
                    List<string> isNaviOneDvier = new List<string> ( ) ;
                    foreach ( string strdrive in strdrivers )
                    { // 所有盘符遍历

                        // GetLogicalDrives returns roots such as "C:\", and the A and B roots are
                        // never probed.
                        if ( strdrive.ToUpper ( ) == "A:\\" || strdrive.ToUpper ( ) == "B:\\" ) //去掉盘符A
                        {
                            continue;
                        }
                        DriveInfo GetDriveInfo = new DriveInfo ( strdrive ) ;
                        if ( GetDriveInfo.DriveType == DriveType.Removable )
                        { //判断盘符是否为可移动磁盘
                            // Directory.Exists on the root is false when the drive has no media or
                            // is not ready, and TotalSize would throw in that state, so size 0 is
                            // stored instead.
                            Drivers _d = new Drivers ( strdrive , Directory.Exists ( strdrive ) ? GetDriveInfo.TotalSize : 0 ) ;
                            if ( _mybakDisks [ strdrive ] == null )
                            {
                                _mybakDisks.Add ( strdrive , _d ) ;
                            }
                            else
                            {
                                _mybakDisks [ strdrive ] = _d ;
                            }
                            //看是否已经判断过这个盘符。
                            bool used = false ;
                            // Looks in the previous snapshot for a stored naviPath on the same
                            // drive letter, compared case-insensitively. Such a drive was
                            // identified in the last pass and is not probed again; the entry
                            // stored for it in _mybakDisks above is new and has no naviPath.
                            foreach ( DictionaryEntry _de in _hsDisks )
                            {
                                Drivers _d2 = ( Drivers ) _de.Value ;
                                if ( _d2.naviPath != null &&
                                     _d2.naviPath.Length > 0 &&
                                     strdrive.Length > 0 &&
                                     _d2.naviPath.Substring ( 0 , 1 ).ToLower ( ) == strdrive.Substring ( 0 , 1 ).ToLower ( ) )
                                {
                                    used = true ;
                                    break ;
                                }
                            }
                            if ( used )  continue ; //这个已经判断
                            autoVersion _naviOne = new autoVersion ( ) ;
                            //防止操作设备时的错误
                            string _path = _naviOne.CheckNaviOne(strdrive);
                            // && binds tighter than ||, so this reads: a path was found, and
                            // either no device is linked or the linked program path is on another
                            // drive letter. Example: linked program path on E and _path on F
                            // passes; both on E fails.
                            if ( _path != "" && Common.LinkDevice == null ||
                                 _path != "" && Common.LinkDevice != null && Common.LinkDevice.Path.Programpath.Length > 0 && _path.Substring ( 0 , 1 ).ToUpper ( ) !=
                                 Common.LinkDevice.Path.Programpath.Substring ( 0 , 1 ).ToUpper ( ) )
                            {
                                _naviOne.NaviPath = _path;
                                _d.isNavione = true;
                                _d.naviPath = _path;
                                // A fresh autoVersion with only NaviPath set reads the card's
                                // configuration through the getupinfo API address. Its result,
                                // which may be null, becomes the card's au.
                                _naviOne = new autoVersion();
                                _naviOne.NaviPath = _path ; //存储盘符
                                _d.au = _naviOne.GetConfig(_path, Common.ApiUrl + "ac=getupinfo");//检测驱动器设备信息
                                if ( _d.au != null && _d.au.PndIsSelect == 1 ) isNaviOneDvier.Add ( strdrive ) ;
                                // Ends as the last card found in drive order; with exactly one
                                // card it is the key used to pick that card.
                                _oldDriver = strdrive ; //记录检测到的
                                if ( _checkNavi [ strdrive ] == null )
                                    _checkNavi.Add ( strdrive , _d );
                                else _checkNavi [ strdrive ] = _d ;
                            }
                        }
                    }
                    // Replaced even when no card was found, so drives absent from this scan drop
                    // out of the snapshot here rather than in a removal pass.
                    _hsDisks = _mybakDisks;
                    if ( _oldDriver == "" ) return;
                    if ( _checkNavi.Count < 1 ) return;
                    _test = _test + "\r\n多卡处理";
                    //多卡处理
                    autoVersion _selNavione = null ;
                    // With several cards, the one with PndIsSelect == 1 is chosen only when it is
                    // unique. Zero or several flagged cards show the same warning and end the pass
                    // with nothing linked. Example: cards on E and F flagged 1 and 0 selects E;
                    // flags 1 and 1, or 0 and 0, warn.
                    if ( _checkNavi.Count > 1 )
                    {
                        if ( isNaviOneDvier.Count > 1 )
                        {
                            CLDMessageBoxOk.Shows ( true , false , 0 ,
                                                                "只支持一张存储设备升级。请断开其它存储设备的连接，保留一张存储设备进行升级." , "提示" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
                            return ;
                        }
                        if ( isNaviOneDvier.Count == 1 )
                        {
                            _selNavione = ( ( Drivers ) _checkNavi [ isNaviOneDvier [ 0 ] ] ).au;
                        }
                        else if ( isNaviOneDvier.Count < 1 )
                        {
                            CLDMessageBoxOk.Shows ( true , false , 0 ,
                                                               "只支持一张存储设备升级。请断开其它存储设备的连接，保留一张存储设备进行升级." , "提示" , MessageBoxButtons.OK , MessageBoxIcon.Warning );
                            return ;
                        }
                    }
                    else if ( _checkNavi.Count == 1 )
                    {
                        _selNavione = ( ( Drivers ) _checkNavi [ _oldDriver ] ).au;
                    }
                    // GetConfig may have returned null for the chosen card, and then nothing is
                    // linked.
                    if ( _selNavione == null ) return;
                    //灌入SN号及版本信息
                    FillSNVer ( ref _selNavione ) ;
                    _test = _test + "\r\n匹配导航列表";
                    //匹配导航
                    DeviceInfo _selItem = null;
                    if ( Common.Devices != null )
                    {
                        foreach ( DeviceInfo di in Common.Devices )
                        {
                            // The tests run from strongest to weakest, but a single OR accepts the
                            // first device that matches any of them. The order of Common.Devices
                            // decides which device wins when several match. An id, SN or ASN the card
                            // lacks (0 or blank) matches nothing.
                            if ( ( _selNavione.DevId > 0 && di.id == _selNavione.DevId ) || //Id号相同
                                 ( _selNavione.SN != "" && di.SN == _selNavione.SN && di.ASN == _selNavione.ASN ) || //SN号及板子序列号相同
                                 ( _selNavione.SN != "" && di.SN == _selNavione.SN )  || //SN号
                                 ( _selNavione.ASN != "" && di.ASN == _selNavione.ASN ) )   //板子序列号
                            {
                                // Every card-derived field is copied onto the matched entry. SN is
                                // overwritten only when the card has one, so a known SN is never
                                // blanked. Folder paths are not set here; FillPath derives them.
                                di.Link = true;
                                di.AddTime = _selNavione.AddTime;
                                di.version = _selNavione.Ver;
                                di.ASN = _selNavione.ASN; //板子序列号
                                di.Pixel = _selNavione.Pixel; //评率接口
                                di.isKLD = _selNavione.isKLD;
                                di.KLDPND_DevOSVer = _selNavione.KLDPND_DevOSVer;
                                di.KLDPND_ReleaseTime = _selNavione.KLDPND_ReleaseTime;
                                di.KLDPND_CheckVersion = _selNavione.KLDPND_CheckVersion;
                                di.KLDPND_VerName = _selNavione.KLDPND_VerName;
                                di.HisTime = _selNavione.HisTime;
                                if ( _selNavione.SN != "" )
                                {
                                    di.SN = _selNavione.SN;
                                }
                                di.Path.AddressBookFilePath = _selNavione.AddFile; //取得路径文件
                                di.Path.HistoryRouteFilePath = _selNavione.HisTrackFile; //取得路径文件
                                di.Path.CustomCameraFilePath = _selNavione.CustomCameraFilePath;
                                di.Path.RPParamsFilePath = _selNavione.RPParamsFilePath;
                                di.Path.Programpath = _selNavione.NaviPath;
                                _selItem = di;
                                break;
                            }
                        }
                    }
                    // No known device matched, so a new entry is built from the card and appended
                    // to Common.Devices, which is created first if null. The id is set only for a
                    // positive DevId.
                    if ( _selItem == null )
                    {
                        _selItem = new DeviceInfo();
                        _selItem.Link = true;
                        if(_selNavione.DevId>0)  _selItem.id = _selNavione.DevId; //取得设备id号
                        _selItem.AddTime = _selNavione.AddTime; //取得生产日期
                        _selItem.version = _selNavione.Ver; //取得版本号
                        _selItem.SN = _selNavione.SN; //取得激活码
                        _selItem.isKLD = _selNavione.isKLD;
                        _selItem.KLDPND_DevOSVer = _selNavione.KLDPND_DevOSVer;
                        _selItem.KLDPND_ReleaseTime = _selNavione.KLDPND_ReleaseTime;
                        _selItem.KLDPND_CheckVersion = _selNavione.KLDPND_CheckVersion;
                        _selItem.KLDPND_VerName = _selNavione.KLDPND_VerName;
                        _selItem.ASN = _selNavione.ASN; //取得板子序列号
                        _selItem.Pixel = _selNavione.Pixel; //取得硬件数值评率
                        _selItem.Path.AddressBookFilePath = _selNavione.AddFile; //取得路径文件
                        // Folder paths keep a trailing backslash and are set only when the file
                        // exists on the card; otherwise they stay empty for FillPath to fill.
                        _selItem.Path.AddressBookPath = ( _selNavione.AddFile != "" && File.Exists ( _selNavione.AddFile ) ? Path.GetDirectoryName ( _selNavione.AddFile ) + @"\" : "" ) ;
                        _selItem.Path.ParasPath = ( _selItem.Path.ParasPath == "" && _selNavione.AddFile != "" && File.Exists ( _selNavione.AddFile ) ? Path.GetDirectoryName ( _selNavione.AddFile ) + @"\" : "" ) ;
                        _selItem.Path.HistoryRouteFilePath = _selNavione.HisTrackFile; //取得路径文件
                        _selItem.Path.HistoryRoutePath = ( _selNavione.HisTrackFile != "" && File.Exists ( _selNavione.HisTrackFile ) ? Path.GetDirectoryName ( _selNavione.HisTrackFile ) + @"\" : "" ) ;
                        _selItem.Path.ParasPath = ( _selItem.Path.ParasPath == "" && _selNavione.AddFile != "" && File.Exists ( _selNavione.AddFile ) ? Path.GetDirectoryName ( _selNavione.AddFile ) + @"\" : "" ) ;
                        _selItem.Path.CustomCameraFilePath = _selNavione.CustomCameraFilePath;
                        _selItem.Path.RPParamsFilePath = _selNavione.RPParamsFilePath;
                        _selItem.HisTime = _selNavione.HisTime;
                        _selItem.Path.Programpath = _selNavione.NaviPath;
                        if ( Common.Devices == null ) Common.Devices = new List<DeviceInfo>();
                        Common.Devices.Add ( _selItem ) ;
                          
                    }
                    //补全磁盘路径文件
                    _test = _test + "\r\n处理导航路径";
                    // _selItem is the same object that is held in Common.Devices, so the paths
                    // FillPath fills show up in the shared list.
                    FillPath ( _selNavione.NaviPath , ref _selItem ) ;
                    _test = _test + "\r\n系统通知";
                    //导航状态信息
                    Common.AutoVersion = _selNavione;
                    // Common.AutoVersion is set just before this notification, and the card's
                    // configuration is written back to its navigation path right after it.
                    Common.InNavione(_selItem);
                    
                    //在根目录写入系统文件。
                    _selNavione.SaveConfig(_selNavione, _selNavione.NaviPath);
                }
                else
                {
                    // Removal pass: checks each drive in the last snapshot.
                    _test = _test + "\r\n导航拔出";
                    // Removed roots are gathered first and deleted from _hsDisks afterwards,
                    // because a Hashtable cannot be changed while it is being enumerated.
                    List<string> _outDirvers = new List<string>()  ; //拔出的盘符
                    foreach ( DictionaryEntry _d in _hsDisks )
                    {
                        Drivers _d2 = ( Drivers ) _d.Value;
                        // A missing root may mean the drive is gone or only not ready; reading
                        // DriveFormat tells the two apart.
                        if ( !Directory.Exists ( _d2.Driver ) )
                        {
                            try
                            {
                                // Success or UnauthorizedAccessException keeps the drive;
                                // IOException or any other exception marks it removed.
                                DriveInfo GetDriveInfo = new DriveInfo ( _d2.Driver ) ;
                                string format = GetDriveInfo.DriveFormat ;
                            }
                            catch ( UnauthorizedAccessException )
                            {
                            
                            }
                            catch ( IOException )
                            {
                                _outDirvers.Add ( _d2.Driver ) ;
                            }
                            catch ( Exception ex )
                            {
                                _outDirvers.Add ( _d2.Driver ) ;
                            }
                        }
                    }
                    if ( _outDirvers.Count > 0 )
                    {
                        string adriver = "";
                        foreach ( string dr in _outDirvers )
                        {
                            _hsDisks.Remove ( dr ) ;
                            _hsDisks.Remove ( dr ) ;
                            // Only a removed drive sharing its letter with the linked device's
                            // program path counts; if several match, the last one is kept.
                            if ( Common.LinkDevice != null &&
                                 Common.LinkDevice.Path.Programpath.Length > 0 &&
                                 dr.Length > 0 &&
                                 Common.LinkDevice.Path.Programpath.Substring ( 0 , 1 ).ToLower ( ) ==
                                 dr.Substring ( 0 , 1 ).ToLower ( ) )
                            {
                                adriver = dr;
                            }
                        }
                        if ( adriver != "" )
                        {
                            // Every entry whose program path is on that drive letter is marked
                            // unlinked and announced through Common.OutNavione, so more than one
                            // entry can be affected.
                            foreach ( DeviceInfo di in Common.Devices )
                            {
                                if ( di.Path.Programpath.Length > 0 &&
                                     di.Path.Programpath.Length > 0 &&
                                     adriver.Length > 0 &&
                                     di.Path.Programpath.Substring ( 0 , 1 ).ToLower ( ) ==
                                     adriver.Substring ( 0 , 1 ).ToLower ( ) )
                                {
                                    di.Link = false;
                                    Common.OutNavione ( di ) ;
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // Errors from either branch are logged rather than rethrown.
                NavioneError.SaveLog ( new ErrorArgs ( "frmMain->CheckNavigation" , "导航检测" , "导航检测出错" , ex , true , ErrorLevel.提示 ) ) ;
            }
            _checkNavigationging = false;
        }

        /// <summary>
        /// Completes the card's Pixel, ASN, SN and Ver in place on the ref argument. Errors are
        /// logged at two levels, so a failed server call keeps the values already read from the
        /// card's files.
        /// </summary>
        private void FillSNVer ( ref autoVersion selAuNavione )
        {
            try
            {
                if ( selAuNavione == null ) return;
                if ( selAuNavione.NaviPath == null ) selAuNavione.NaviPath = "";
                // When both system files exist, the second read overwrites Pixel, so
                // NaviSysInfoFile takes priority over SysCfgFile.
                if ( File.Exists ( selAuNavione.NaviPath + Common.SysCfgFile ) )
                {
                    selAuNavione.Pixel = selAuNavione.GetPixel ( selAuNavione.NaviPath + Common.SysCfgFile ) ;
                }
                if ( File.Exists ( selAuNavione.NaviPath + Common.NaviSysInfoFile ) )
                {
                    selAuNavione.Pixel = selAuNavione.GetPix ( selAuNavione.NaviPath + Common.NaviSysInfoFile ) ;
                }
                // An ASN shorter than 10 characters is treated as absent. It is cleared to empty
                // and no server lookup happens, so the ASN match tests in CheckNavigation cannot
                // use it.
                if ( ( selAuNavione.ASN == null || selAuNavione.ASN.Length < 10 ) )
                {
                    selAuNavione.ASN = "";
                    return;
                }
                // The server is asked only for version strings 11 to 18 characters long. The ASN
                // has at least 10 characters at this point, so its length test always passes.
                if ( ( selAuNavione.Ver != null ) && ( selAuNavione.Ver.Length >= 11 && selAuNavione.Ver.Length < 19 ) && selAuNavione.ASN.Length > 1)
                {
                    DeviceInfo aDeviceInfo = new DeviceInfo();

                    //取得产品序列号 // activateCustomer 0 普通，1 客户激活，2 未知 
                    try
                    {     
                        // Requests the SN and version for this version string and ASN from the
                        // getupinfo API; the answers are read back from aDeviceInfo.
                        ResultInfo ri = aDeviceInfo.GetSNandGetUpdate(Common.ApiUrl + "ac=getupinfo",
                                "1",
                                selAuNavione.Ver,
                                selAuNavione.ASN,
                                selAuNavione.SubjectFileVer.ToString() ) ;
                        if ( ri != null && ri.Result == 1 && aDeviceInfo != null )
                        {
                            // An SN already read from the card is kept; only a blank one is
                            // replaced.
                            if ( selAuNavione.SN == null || selAuNavione.SN == "" ) 
                                selAuNavione.SN = aDeviceInfo.SN;
                            if ( (aDeviceInfo.version != "") &&
                                        ( selAuNavione.Ver.Length < 19) )
                            {
                                if (selAuNavione.Ver.Length >= 11)  //11版本长度 去掉激活码部分，再组装。
                                {
                                    // Rebuilds Ver from the first 11 local characters, a hyphen,
                                    // and the 7 characters at index 12 of the server version.
                                    // Example: a 14-character Ver becomes 11 + 1 + 7 = 19
                                    // characters, which fails the length test above, so a later
                                    // call does not query again. A server version shorter than 19
                                    // characters makes Substring throw, and the inner catch logs
                                    // it.
                                    selAuNavione.Ver = selAuNavione.Ver.Substring ( 0 , 11 ) + "-" + aDeviceInfo.version.Substring ( 12 , 7 ) ;
                                }
                                else
                                {
                                    if ( selAuNavione.Ver == null || selAuNavione.Ver.Trim ( ) == "" )
                                        selAuNavione.Ver = aDeviceInfo.version;
                                }
                            }
                        }
                    }
                    catch ( Exception ex )
                    {
                        NavioneError.SaveLog ( new ErrorArgs ( "frmMain->FillSNVer" , "导航检测" , "填充激活码与版本信息1" , ex , true , ErrorLevel.提示 ) ) ;
                    }
                }
            }
            catch ( Exception ex )
            {
                NavioneError.SaveLog ( new ErrorArgs ( "frmMain->FillSNVer" , "导航检测" , "填充激活码与版本信息2" , ex , true , ErrorLevel.提示 ) ) ;
            }
        }
               /// <summary>
        /// 补充Path图
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="selItem"></param>
        private void FillPath ( string Path , ref DeviceInfo selItem )
        {
            try
            {
                bool isDo = false;
                // Path fields are normalized from null to empty so the blank tests can compare
                // with "". ParasPath is not in this list.
                if ( selItem.Path == null ) selItem.Path = new DevicePath();
                if ( selItem.Path.AddressBookPath == null ) selItem.Path.AddressBookPath = "";
                if ( selItem.Path.HistoryRoutePath == null ) selItem.Path.HistoryRoutePath = "";
                if ( selItem.Path.AddressBookFilePath == null ) selItem.Path.AddressBookFilePath = "";
                if ( selItem.Path.HistoryRouteFilePath == null ) selItem.Path.HistoryRouteFilePath = "";
                if ( selItem.Path.CustomCameraFilePath == null ) selItem.Path.CustomCameraFilePath = "";
                if ( selItem.Path.RPParamsFilePath == null ) selItem.Path.RPParamsFilePath = "";
                if ( selItem.Path.DataPath == null ) selItem.Path.DataPath = "";
                if ( selItem.Path.ProgramFilePath == null ) selItem.Path.ProgramFilePath = "";
                if( selItem.Path.Programpath == null ) selItem.Path.Programpath="";
                if ( selItem.Path.AddressBookFilePath == "" )
                {
                    isDo = true;
                }
                else
                {
                    // The parameter named Path hides System.IO.Path, so the class is written out
                    // in full. GetDirectoryName returns the folder without a trailing backslash.
                    if ( selItem.Path.AddressBookPath == "" ) selItem.Path.AddressBookPath = System.IO.Path.GetDirectoryName(selItem.Path.AddressBookFilePath);
                    // ParasPath comes from the address-book file first; the history file is used
                    // only when this leaves it blank.
                    if ( selItem.Path.ParasPath == "" ) selItem.Path.ParasPath = System.IO.Path.GetDirectoryName(selItem.Path.AddressBookFilePath);
                }
                if ( selItem.Path.HistoryRouteFilePath == "" )
                {
                    isDo = true;
                }
                else
                {
                    if ( selItem.Path.HistoryRoutePath == "" ) selItem.Path.HistoryRoutePath = System.IO.Path.GetDirectoryName(selItem.Path.HistoryRouteFilePath);
                    if ( selItem.Path.ParasPath == "" ) selItem.Path.ParasPath = System.IO.Path.GetDirectoryName(selItem.Path.HistoryRouteFilePath);
                }
                if ( selItem.Path.CustomCameraFilePath == "" ) //电子眼路径未补充
                {
                    isDo = true;
                }
                if ( selItem.Path.RPParamsFilePath == "" )
                {
                    isDo = true;
                }
                if ( selItem.Path.ParasPath == "" )
                {
                    isDo = true;
                }
                // Returns early only when all four file paths and ParasPath are already set.
                if ( !isDo ) return;
                DevicePath dp = new DevicePath();
                List <Navi.Base.NetWork.DevicePath> dps = new List<Navi.Base.NetWork.DevicePath>();
                // The server is asked only when a user is logged in and version has more than 8
                // characters; characters 1 to 4 of version are sent.
                if ( Common.loginuser != null && selItem.version.Length > 8 )
                {
                    dp.codeName = "utf-8";
                    ResultInfo ri = dp.GetDevicePathInfo(Common.ApiUrl + "ac=getnaviway",
                                                           Common.loginuser.id.ToString() ,
                                                           selItem.version.Substring(1, 4).ToString() ,
                                                           Path,
                                                           out dps);
                    // Only the first returned record is used, and only for fields that are still
                    // blank.
                    if(ri.Result>0)
                    {
                        selItem.Path.Otherfloder = (selItem.Path.Otherfloder == "") ? dps[0].Otherfloder : selItem.Path.Otherfloder;
                        selItem.Path.ParasPath = (selItem.Path.ParasPath == "") ? dps[0].ParasPath : selItem.Path.ParasPath;
                        selItem.Path.Otherfiles = (selItem.Path.Otherfiles == "") ? dps[0].Otherfiles : selItem.Path.Otherfiles;
                        selItem.Path.DataPath = (selItem.Path.DataPath == "") ? dps[0].DataPath : selItem.Path.DataPath;
                        selItem.Path.ProgramFilePath = (selItem.Path.ProgramFilePath == "") ? dps[0].ProgramFilePath : selItem.Path.ProgramFilePath;
                        selItem.Path.Programpath = (selItem.Path.Programpath == "") ? dps[0].Programpath : selItem.Path.Programpath;
                        selItem.Path.AddressBookPath = (selItem.Path.AddressBookPath == "") ? dps[0].AddressBookPath : selItem.Path.AddressBookPath;
                        selItem.Path.HistoryRoutePath = (selItem.Path.HistoryRoutePath == "") ? dps[0].HistoryRoutePath : selItem.Path.HistoryRoutePath;
                    }
                }
                // isDo still holds from the checks above, so the local defaults below fill every
                // path the server left blank; filled paths are kept.
                if ( !isDo ) return; //如果服务器没有取得路径，补全 
                isDo = false; //补全路径
                // Defaults are built under the program path; if that path is blank, they start
                // with a backslash.
                string LorritiaDir = selItem.Path.Programpath;
                // The folder layout is chosen from version characters: 'K' at index 0, or '6' or
                // '7' at index 7, selects NaviParamsFile, and any other version selects
                // NaviParamsDP. A version shorter than 8 characters that does not start with 'K'
                // makes Substring throw; the catch logs it and leaves the remaining paths as they
                // are.
                if ( selItem.version.Substring ( 0 , 1 ) == "K" || //手机U5
                     selItem.version.Substring ( 7 , 1).ToString() == "6" || //汽车U5
                     selItem.version.Substring(7,1).ToString()=="7")//汽车U7
                {
                    // Each default applies only to a blank field. Example: with Programpath
                    // "E:\Navi" and a blank address-book file, the file becomes
                    // E:\Navi\NaviParamsFile\AddrParams.cld.
                    selItem.Path.AddressBookPath =
                        ( selItem.Path.AddressBookPath == "" ? LorritiaDir + @"\NaviParamsFile\" : selItem.Path.AddressBookPath ) ;
                    selItem.Path.HistoryRoutePath =
                        ( selItem.Path.HistoryRoutePath == "" ? LorritiaDir + @"\NaviParamsFile\" : selItem.Path.HistoryRoutePath ) ;
                    selItem.Path.AddressBookFilePath =
                        ( selItem.Path.AddressBookFilePath == ""
                              ? LorritiaDir + @"\NaviParamsFile\" + @"AddrParams.cld"
                              : selItem.Path.AddressBookFilePath );
                    selItem.Path.HistoryRouteFilePath =
                        ( selItem.Path.HistoryRouteFilePath == ""
                              ? LorritiaDir + @"\NaviParamsFile\" + @"HisTrackParams.cld"
                              : selItem.Path.HistoryRouteFilePath );
                    selItem.Path.CustomCameraFilePath =
                        ( selItem.Path.CustomCameraFilePath == "" ? LorritiaDir + @"\NaviParamsFile\CustomCamera.cld" : selItem.Path.CustomCameraFilePath ) ;
                    selItem.Path.RPParamsFilePath =
                        ( selItem.Path.RPParamsFilePath == "" ? LorritiaDir + @"\NaviParamsFile\RPParams.cld" : selItem.Path.RPParamsFilePath ) ;
                    selItem.Path.DataPath =
                        ( selItem.Path.DataPath == "" ? LorritiaDir + @"\" : selItem.Path.DataPath ) ;
                }
                else
                {
                    selItem.Path.AddressBookPath = ( selItem.Path.AddressBookPath == "" ? LorritiaDir + @"\NaviParamsDP\" : selItem.Path.AddressBookPath );
                    selItem.Path.HistoryRoutePath = ( selItem.Path.HistoryRoutePath == "" ? LorritiaDir + @"\NaviParamsDP\" : selItem.Path.HistoryRoutePath );
                    selItem.Path.AddressBookFilePath = ( selItem.Path.AddressBookFilePath == "" ? LorritiaDir + @"\NaviParamsDP\" + @"AddrParams.cld" : selItem.Path.AddressBookFilePath );
                    selItem.Path.HistoryRouteFilePath = ( selItem.Path.HistoryRouteFilePath == "" ? LorritiaDir + @"\NaviParamsDP\" + @"HisTrackParams.cld" : selItem.Path.HistoryRouteFilePath );
                    selItem.Path.CustomCameraFilePath = ( selItem.Path.CustomCameraFilePath == "" ? LorritiaDir + @"\NaviParamsDP\CustomCamera.cld" : selItem.Path.CustomCameraFilePath );
                    selItem.Path.RPParamsFilePath = ( selItem.Path.RPParamsFilePath == "" ? LorritiaDir + @"\NaviParamsDP\RPParams.cld" : selItem.Path.RPParamsFilePath );
                    selItem.Path.DataPath = ( selItem.Path.DataPath == "" ? LorritiaDir + @"\" : selItem.Path.DataPath );
                }
            }
            catch ( Exception ex )
            {
                NavioneError.SaveLog ( new ErrorArgs ( "frmMain->FillPath" , "导航检测" , "填充路径信息" , ex , true , ErrorLevel.提示 ) ) ;
            }
        }

        #region "自动检测设备接口消息处理接口！"

        /// <summary>
        /// Device-change handling runs first, on the UI thread, so a pass started here blocks the
        /// form until it returns; every message still reaches base.WndProc afterwards.
        /// </summary>
        protected override void WndProc ( ref Message m )//窗体类的消息响应函数
        {
            int vMsg = m.Msg;
            if ( vMsg == WM_DEVICECHANGE ) //插入拔出别一响应此消息
            {
                ShowDeviceChanged ( "WM_DEVICECHANGE" ) ;
                // Only the arrival and removal wParam values below lead to a detection pass.
                if ( m.WParam.ToInt32() == WM_DEVICEARRVIAL) //WM_DEVICEARRVIAL 插入响应此消息
                {
                    ShowDeviceChanged("WM_DEVICEARRVIAL");
                }
                else if ( m.WParam.ToInt32() == WM_DEVICEMOVECOMPLETE ) //WM_DEVICEMOVECOMPLETE 拔出响应此消息
                {
                    // The removal message is logged at debug level before the removal pass runs.
                    NavioneError.SaveLog ( new ErrorArgs ( "导航检测" , "主窗体" , "收到拔出消息" , null , false , ErrorLevel.调试 ) ) ;
                    ShowDeviceChanged("WM_DEVICEMOVECOMPLETE");
                }
            }
            base.WndProc(ref m);
        }
        /// <summary>   
        /// 显示设备状态   
        /// </summary>   
        /// <param name="message">状态</param>   
        private void ShowDeviceChanged(string message)
        {
            // Maps the message name to CheckNavigation: true for arrival, false for removal. Any
            // other name does nothing.
            if ( message == "WM_DEVICEARRVIAL" )
            {
                CheckNavigation ( true ) ;
                if ( !Common.isDebug ) return;
            }
            else if ( message == "WM_DEVICEMOVECOMPLETE" )
            {
                CheckNavigation ( false ) ;
                if ( !Common.isDebug ) return;
            }
        }
        
            #endregion
         //多线程检测
        private void CheckMoveDiskForThread()
        {
            // The status is set before the scan starts.
            status = new StatusInfo ( StatusInfo.emStatus.FindingItem , @"正在检测导航设备" , false ) ;
            // In debug mode the arrival scan runs on the calling thread. Otherwise it runs on a
            // new foreground thread, which keeps the process alive until the pass ends; that
            // thread and passes started from WndProc use the same fields.
            if ( Common.isDebug )
            {
                CheckNavigation(true);
            }
            else
            {
                ParameterizedThreadStart th = new ParameterizedThreadStart(CheckNavigation);
                Thread thd = new Thread(th);
                // A boxed true, so the cast in CheckNavigation selects the arrival scan.
                object parameter = true;
                thd.Start(parameter);
            }
        }
        #endregion
        #region "新接口检测判断是否是导航"
        /// <summary>
        /// Scans all drives except A and B, records each root in m_hisDrivers, and for each
        /// removable drive where CheckNaviOne returns true adds one to ismany. ismany is not reset
        /// here, so counts add up across calls.
        /// </summary>
        public void CheckMoveDisk_New()
        {
                Common.ChangeState ( 0 , @"正在检测导航" ) ;
                try
                {
                    m_hisDrivers.Clear();
                    String[] strdrivers = System.Environment.GetLogicalDrives();
                    foreach (String strdrive in strdrivers)
                    { // 所有盘符遍历
                        if ( strdrive.ToUpper() == "A:\\" || strdrive.ToUpper() == "B:\\" ) //去掉盘符A
                        {
                            continue;
                        }
                        // Every listed root is recorded, removable or not.
                        m_hisDrivers.Add(strdrive);
                        DriveInfo GetDriveInfo = new DriveInfo(strdrive);
                        if ( GetDriveInfo.DriveType == DriveType.Removable ) //判断是否为可移动磁盘
                        {
                            if ( CheckNaviOne ( strdrive ) )
                            {
                                ismany++;
                            }
                        }
                    }//foreach End Here
                }
                catch ( Exception ex )
                {
                    // An error is shown to the user and ends the scan; the final state message is
                    // still set.
                    MessageBox.Show ( ex.Message ) ;
                }
                Common.ChangeState ( 0 , @"检测导航完毕" ) ;
        }
        #endregion
    }
}
