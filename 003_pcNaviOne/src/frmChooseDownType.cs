/*
 * Lets the user choose how the update archives for a connected navigation device are fetched: by
 * the built-in downloader, or by an external download client whose archives are then imported by
 * hand. Init reads the saved mode from system.ini, resolves the download folder, parses UrlContent
 * into URLs and version codes, and shows the matching controls; a third archive (map) is needed
 * only when a map URL is present. In built-in mode Down queues each archive with
 * Common.AddDownload and passes the filled SetupPara to Common.DownAndBaking. In manual mode the
 * import links rename or copy a chosen archive into the download folder under a version-based
 * name. Static Common events call back into goBakNaviOne, which updates tick marks and the ini
 * flags and starts installation once every required archive is imported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Navi.Base.NetWork;
using System.Threading;
using Navi.Base.Down.BlueLeez;
using Navi.Base.Method;
using Navi.Base.Control;
using Navi.Base.Down;

namespace pcNaviOne
{
    public partial class frmChooseDownType : Form
    {
        /// <summary>
        /// Designer component container; Dispose releases it when the form is disposed with
        /// disposing true.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Root folder read from the Config/filedown ini key by getBasePath; BakPath and
        /// DownloadPath are built by appending subfolder names to it.
        /// </summary>
        private string BaseSavePath = "";// 文件下载存储目录
        private string BakPath = "";
        /// <summary>
        /// Every existence check in this form looks here for "&lt;version code&gt;.rar" or
        /// "&lt;version code&gt;.zip", so it must be set before any handler runs.
        /// </summary>
        private string DownloadPath = "";// 文件下载存储目录
        /// <summary>
        /// Filled by getParaValues through Common.getDownParas; DeviceId also keys the download
        /// queue entries and the statistics calls.
        /// </summary>
        private string OrderId = "";
        private string DeviceId = "";
        private string Pixel = "";
        private string Ftype = "";
        /// <summary>
        /// First segment of the "name|VerCode|Pixel" description that Down passes to
        /// Common.AddDownload for the data archive; the map archive uses it with a suffix added.
        /// </summary>
        private string dataFileName = "";//文件名称
        /// <summary>
        /// Base name of the data archive: getParaValues sets it from Common.getFileNameByVer and
        /// then appends Pixel, so a code of D100 with Pixel 480 gives D100480.rar or D100480.zip in
        /// DownloadPath.
        /// </summary>
        private string dataVerCode = "";//版本号
        private string dataBtUrl = "";//下载链接地址
        private string dataXlUrl = "";//迅雷专用下载地址
        /// <summary>
        /// Base name of the map archive: the four characters at indices 12 to 15 of VerCode, set
        /// only when VerCode has at least 19 characters; otherwise it stays empty.
        /// </summary>
        private string mapVer = "";

        /// <summary>
        /// Description prefix for the app archive in Down, built the same way as the data one.
        /// </summary>
        private string appFileName = "";//文件名称
        /// <summary>
        /// Base name of the app archive, set by Common.getFileNameByVer; unlike dataVerCode it gets
        /// no Pixel suffix.
        /// </summary>
        private string appVerCode = "";//版本号
        private string appBtUrl = "";//下载链接地址
        private string appXlUrl = "";//迅雷专用下载地址

        //rar or zip
        private string _exappName = ".rar";
        /// <summary>
        /// Extension used for the import target name and the import dialog filter; getParaValues
        /// sets ".zip" when the matching URL contains ".zip" anywhere, case-insensitive, else
        /// ".rar".
        /// </summary>
        private string _exdataName = ".rar";
        private string _exmapName = ".rar";

        /// <summary>
        /// When this and mapXlUrl are both empty, Init sets two-file mode (app and data); any
        /// non-empty value gives three-file mode.
        /// </summary>
        private string mapBtUrl = "";//下载链接地址
        private string mapXlUrl = "";//迅雷专用下载地址
        /// <summary>
        /// Full version code from the parameters; mapVer and the local map name in Down are cut
        /// from it.
        /// </summary>
        private string VerCode = "";
        /// <summary>
        /// Size value from the parameters, copied into para.FileSize by Down.
        /// </summary>
        private double rarFileSize = 0;

        /// <summary>
        /// Static, so the flags are shared by all instances. The import links set them to true;
        /// Common_OnDownDataCheck rebuilds them from system.ini plus the files present;
        /// goBakNaviOne reads them to decide ticks and installation.
        /// </summary>
        public static bool appImport = false;
        public static bool dataImport = false;
        public static bool mapImport = false;
        /// <summary>
        /// Public copy of para.DownFileCount, set by Init to 2 or 3.
        /// </summary>
        public static int DownFileNum = 2; // 下载文件数量

        /// <summary>
        /// Kind of copy this form last started: 1 app, 2 data, 3 map, 0 before any. It only picks
        /// the text of the busy message.
        /// </summary>
        private int curCopyType = 0; // 1为app，2为data，3为map

        /// <summary>
        /// Holds the download settings handed to Common.DownAndBaking; Init sets DownFileCount, and
        /// the view logic reads it to show or hide the map links.
        /// </summary>
        private SetupPara para = new SetupPara();

        public frmChooseDownType()
        {
            InitializeComponent();
            // The Disposed handler takes the three static subscriptions below off again.
            this.Disposed += new System.EventHandler(frmChooseDownType_Disposed);

            // Static events keep a reference to this form until the handlers are removed.
            // frmChooseDownType_Disposed removes the import, data-check and device-out handlers.
            Common.OnImportEnded += new EventImportEnded(Common_OnImportEnded);
            Common.OnDownDataCheck += new EventDownDataCheck(Common_OnDownDataCheck);
            Common.OnOutNavione += new EventOutNavione(Common_OnOutNavione);
            // UrlContent is still empty here, so getParaValues inside Init parses nothing; a
            // caller that sets UrlContent must call Init again for the URLs, version codes and
            // file count to be loaded.
            Init();
        }

        /// <summary>
        /// Device-removed notification; this form takes no action on it, but the subscription is
        /// still released on dispose.
        /// </summary>
        void Common_OnOutNavione(DeviceInfo item)
        {
        }

        /// <summary>
        /// 初始化下载类型
        /// </summary>
        public void Init()
        {
            // Any exception in the body is swallowed, so a failure part-way leaves the controls in
            // whatever state was reached.
            try
            {
                // 这里加入try..catch... ，是因为里面的控件rdBtdl,rdBtxl疑是属于ChooseShow控件时导致设计器无法打开
                try
                {
                    rdBtdl.Enabled = true;
                    rdBtxl.Enabled = true;
                }
                catch (Exception) { }

                // DownType in the DownLoad section holds "2" for the built-in downloader; any
                // other value shows the external-client panel here.
                string str = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "DownLoad", "DownType");
                if (str == "") // 默认使用导航助手下载
                {
                    // The default is written back so later readers, such as
                    // Common_OnDownDataCheck, see "2" rather than an empty value.
                    str = "2";
                    Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "DownType", "2");
                }

                if (str == "2") // 导航助手下载
                {
                    rdBtdl.Checked = true;
                    rdBtxl.Checked = false;
                }
                else // 迅雷下载
                {
                    rdBtdl.Checked = false;
                    rdBtxl.Checked = true;
                }

                // Must run before the file checks in the handlers, since DownloadPath is empty
                // until it does.
                getBasePath(); //获取文件存储路径

                // With empty UrlContent all URLs stay empty, so the next step picks two-file mode.
                getParaValues(); //获取参数值

                // Example: mapBtUrl "" and mapXlUrl "" give 2 files (app and data); a map URL in
                // either gives 3.
                if (mapBtUrl == "" && mapXlUrl == "")
                    para.DownFileCount = 2;
                else
                    para.DownFileCount = 3;

                DownFileNum = para.DownFileCount;

                // The instruction image differs for two- and three-file mode.
                if (para.DownFileCount == 3)
                    picBox_xl_02.Image = Resource1.down_info_01;
                else
                    picBox_xl_02.Image = Resource1.down_info_01_1;

                // External-client mode: show the guide images, the client link and the download
                // and import links.
                if (rdBtxl.Checked) // 迅雷下载
                {
                    lblShop1.Visible = true;
                    lblShop2.Visible = true;
                    lblShop3.Visible = true;
                    picBox_xl_02.Visible = true;
                    picBox_xl_03.Visible = true;
                    picBox_xl_item1.Visible = true;
                    picBox_xl_item2.Visible = true;
                    picBox_xl_item3.Visible = true;
                    picBox_xl_mid_line.Visible = true;

                    xl_linklbl1.Visible = true;
                    xl_down_app.Visible = true;
                    xl_down_data.Visible = true;
                    xl_import_app.Visible = true;
                    xl_import_data.Visible = true;

                    // With three files the data links are relabelled as map configuration and the
                    // map links appear; with two files the map links are hidden.
                    if (para.DownFileCount == 3)
                    {
                        xl_down_data.Text = "下载地图配置(data.rar/data.zip)";
                        xl_down_map.Text = "下载地图数据(map.rar/map.zip)";
                        xl_import_data.Text = "导入地图配置(data.rar/data.zip)";
                        xl_import_map.Text = "导入地图数据(map.rar/map.zip)";
                        xl_down_map.Visible = true;
                        xl_import_map.Visible = true;
                    }
                    else
                    {
                        xl_down_data.Text = "下载地图数据(data.rar/data.zip)";
                        xl_import_data.Text = "导入地图数据(data.rar/data.zip)";
                        xl_down_map.Visible = false;
                        xl_import_map.Visible = false;
                    }
                }
                else // 导航助手直接下载
                {
                    lblShop1.Visible = false;
                    lblShop2.Visible = false;
                    lblShop3.Visible = false;
                    picBox_xl_02.Visible = false;
                    picBox_xl_03.Visible = false;
                    xl_linklbl1.Visible = false;
                    xl_down_app.Visible = false;
                    xl_down_data.Visible = false;
                    xl_import_app.Visible = false;
                    xl_import_data.Visible = false;
                    picBox_xl_item1.Visible = false;
                    picBox_xl_item2.Visible = false;
                    picBox_xl_item3.Visible = false;
                    picBox_xl_mid_line.Visible = false;
                }

                // The built-in panel is shown or hidden independently of the block above,
                // following rdBtdl.
                if (rdBtdl.Checked) // 导航助手下载
                {
                    // 显示提示信息
                    picBox_dl_01.Visible = true;

                    // 下载项
                    dl_linklbl.Visible = true;
                }
                else
                {
                    picBox_dl_01.Visible = false;
                    dl_linklbl.Visible = false;
                }

                // Tick marks always start hidden; only goBakNaviOne and rdBtxl_CheckedChanged show
                // them again, and only for archives that exist and are flagged as imported.
                picboxApp.Visible = false;
                picboxData.Visible = false;
                picboxMap.Visible = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取文件存储路径
        /// </summary>
        private void getBasePath()
        {
            // An empty value means no folder is configured yet.
            string fildDown = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "Config", "filedown");
            if (fildDown.Length > 0)
            {
                // The folder is created before getDirPath normalises it; the two subfolders are
                // then appended directly to BaseSavePath and created as well.
                Navi.Base.Method.CLDMethod.CreateDir(fildDown);
                BaseSavePath = Navi.Base.Method.CLDMethod.getDirPath(fildDown);
                BakPath = BaseSavePath + "UpdateBak\\";
                DownloadPath = BaseSavePath + "DownLoad\\";
                Navi.Base.Method.CLDMethod.CreateDir(BakPath);
                Navi.Base.Method.CLDMethod.CreateDir(DownloadPath);
            }
            else
            {
                // The default folder is written to the ini first, and the paths are then set from
                // it as above.
                Common.InitFileDownPath();
                // The recursion runs only when InitFileDownPath left a value in the ini; if it is
                // still empty, all three paths stay empty.
                if (Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "Config", "filedown").Length > 0)
                    getBasePath();
            }
        }

        /// <summary>
        /// Syncs the tick marks and the *ImportFinished ini flags with the static import flags and
        /// the archives present, then starts installation when every required archive is imported.
        /// It runs from Common_OnImportEnded and Common_OnDownDataCheck, so it may run off the UI
        /// thread, which is why the ticks go through setPictureBoxVisible.
        /// </summary>
        private void goBakNaviOne()
        {
            try
            {
                try
                {
                    // The import links disable the radios while a copy runs; they are enabled
                    // again here when the import finishes.
                    rdBtdl.Enabled = true;
                    rdBtxl.Enabled = true;
                }
                catch (Exception exenab) { }
                // A file with either extension counts; when neither exists, both the tick and the
                // ini flag are left as they were.
                if (File.Exists(DownloadPath + appVerCode + ".rar") || File.Exists(DownloadPath + appVerCode + ".zip"))
                {
                    if (appImport)
                    {
                        setPictureBoxVisible(this.picboxApp, true);
                        // Persisting the flag lets Common_OnDownDataCheck rebuild appImport from
                        // system.ini later.
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "AppImportFinished", "true");
                    }
                    else
                    {
                        setPictureBoxVisible(this.picboxApp, false);
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "AppImportFinished", "false");
                    }
                }

                // Same rule for data, under the Pixel-suffixed name.
                if (File.Exists(DownloadPath + dataVerCode + ".rar") || File.Exists(DownloadPath + dataVerCode + ".zip"))
                {
                    if (dataImport)
                    {
                        setPictureBoxVisible(this.picboxData, true);
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "DataImportFinished", "true");
                    }
                    else
                    {
                        setPictureBoxVisible(this.picboxData, false);
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "DataImportFinished", "false");
                    }
                }

                // Map: the true flag is written only in three-file mode; in two-file mode the tick
                // is hidden and the ini value is left alone.
                if (File.Exists(DownloadPath + mapVer + ".rar") || File.Exists(DownloadPath + mapVer + ".zip"))
                {
                    if (mapImport)
                    {
                        if (para.DownFileCount == 3)
                        {
                            setPictureBoxVisible(this.picboxMap, true);
                            Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "MapImportFinished", "true");
                        }
                        else
                            setPictureBoxVisible(this.picboxMap, false);
                    }
                    else
                    {
                        setPictureBoxVisible(this.picboxMap, false);
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "MapImportFinished", "false");
                    }
                }

                // Installation gate. Example: with 2 files, appImport and dataImport true, app as
                // .zip and data as .rar present, b becomes true. With 3 files mapImport and a map
                // archive are also required.
                if (appImport && dataImport)
                {
                    if (((File.Exists(DownloadPath + appVerCode + ".rar") || File.Exists(DownloadPath + appVerCode + ".zip")) && (File.Exists(DownloadPath + dataVerCode + ".rar") || File.Exists(DownloadPath + dataVerCode + ".zip"))))
                    {
                        bool b = false;
                        if (para.DownFileCount == 3)
                        {
                            if (mapImport && (File.Exists(DownloadPath + mapVer + ".rar") || File.Exists(DownloadPath + mapVer + ".zip")))
                                b = true;
                            else
                                b = false;
                        }
                        else
                        {
                            b = true;
                        }

                        if (b)
                        {
                            // The confirmation is modal, so the switch to the import view and the
                            // install call below wait until the user closes it.
                            frmShowMsgOk show = new frmShowMsgOk();
                            show.ShowMsg("凯立德提示", "升级文件导入成功，导航助手将自动为您安装！");
                            show.BringToFront();
                            show.ShowDialog(this);
                            // Switches the host from this chooser to the import progress view
                            // before the copy starts.
                            Common.ChangeDownTypeSize(false);
                            Common.ShowImportData(true);
                            try
                            {
                                // The radios stay disabled until goBakNaviOne runs again after the
                                // import ends.
                                rdBtdl.Enabled = false;
                                rdBtxl.Enabled = false;
                            }
                            catch (Exception exenab2) { }
                            // Type 4 with empty source and name, unlike the types 1 to 3 the
                            // import links pass together with a file to copy.
                            Common.CopyDataing(4, "", "");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged, not rethrown, so the caller's event dispatch goes on.
                Common.SaveLog("frmChooseDownType->goBakNaviOne", "出错：", e.Message + e.TargetSite + e.Source, e);
            }
        }
        /// <summary>
        /// 获取传入的参数值
        /// </summary>
        private void getParaValues()
        {
            // Does nothing while UrlContent is empty, leaving every derived field at "".
            if (UrlContent.Length > 0)
            {
                // Fills all the URL, id, version and size fields at once through ref parameters.
                Common.getDownParas(UrlContent, ref DeviceId, ref OrderId, ref VerCode, ref Pixel, ref rarFileSize, ref appBtUrl, ref appXlUrl, ref dataBtUrl, ref dataXlUrl, ref mapBtUrl, ref mapXlUrl);

                Common.getFileNameByVer(VerCode, ref appVerCode, ref dataVerCode);

                // The Pixel suffix makes the data name depend on the screen size value from the
                // parameters.
                dataVerCode += Pixel;

                // With a VerCode of 19 or more characters, Substring(12, 4) takes indices 12 to
                // 15; a shorter code leaves mapVer empty.
                if (VerCode.Length >= 19)
                    mapVer = VerCode.Substring(12, 4);

                //rar or zip
                _exappName = appBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar";
                // Each extension follows only its own URL, so app, data and map may differ.
                _exdataName = dataBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar";
                _exmapName = mapBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar";
            }
        }

        /// <summary>
        /// 去下载，并更新公共数据
        /// </summary>
        private void Down()
        {
            // Queues the data, map and app archives in the built-in downloader, fills para, and
            // starts the download-and-backup process; without an app or data URL it returns to the
            // device view.
            try
            {
                // Clears the queue entries for this device before any are added again below.
                Common.ClearDownItem(DeviceId);

                if (appBtUrl.Length > 0 || dataBtUrl.Length > 0) //为了统计使用的导航助手下载的数量，加上了appBtUrl及dataBtUrl
                {
                    // isDown covers the app archive, isDown2 the data and then the map archive.
                    // Each branch that runs leaves its flag true: either isDownloading already
                    // reported the item, or AddDownload was called.
                    bool isDown = false;
                    bool isDown2 = false;

                    // The fields not taken from the parameters are reset to empty or zero on every
                    // call.
                    para.DeviceId = DeviceId;
                    para.OrderId = OrderId;
                    para.VerCode = VerCode;
                    para.Pixel = Pixel;
                    para.CancelReason = "";
                    para.QQ = "";
                    para.Contact = "";
                    para.NaviFreeSize = 0;
                    para.FileSize = rarFileSize;

                    string mapVerCode = "";
                    // Same derivation as mapVer in getParaValues.
                    if (VerCode.Length >= 19)
                        mapVerCode = VerCode.Substring(12, 4);

                    // These names default to .rar unless the URL contains .zip; the per-archive
                    // branches below choose by a different rule.
                    para.LocalAppFileName = appVerCode + (appBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar");
                    para.LocalDataFileName = dataVerCode + (dataBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar");
                    para.LocalMapFileName = mapVerCode + (mapBtUrl.ToLower().IndexOf(".zip") > -1 ? ".zip" : ".rar");

                    if (dataBtUrl.Length > 0)
                    {
                        // Here .zip is the default, and .rar is chosen only when it appears after
                        // the first character of the URL; e.g. a URL ending in data.rar.torrent
                        // gives .rar and, below, torr = .torrent.
                        string rarOrZip = ".zip";
                        if (dataBtUrl.ToLower().IndexOf(".rar") > 0)
                            rarOrZip = ".rar";

                        string torr = "";
                        if (dataBtUrl.ToLower().IndexOf(".torrent") > 0)
                            torr = ".torrent";

                        // The archive is downloaded under a .dcld name; btPath is the archive path
                        // plus ".torrent" when the URL names a torrent.
                        string localPathDcld = DownloadPath + dataVerCode + rarOrZip + ".dcld";
                        string localPath = DownloadPath + dataVerCode + rarOrZip;
                        string md5Path = DownloadPath + dataVerCode + ".md5";
                        string btPath = localPath + torr;

                        // Three cases: the finished archive exists, so it is re-added under its
                        // final path; a partial .dcld exists and is not yet queued, so it is
                        // resumed; neither exists, so a new download starts under the .dcld path.
                        isDown2 = Common.isDownloading(DeviceId, dataVerCode);
                        if (!File.Exists(localPath))
                        {
                            if (File.Exists(localPathDcld))
                            {
                                // A partial file that is already downloading is not added again;
                                // isDown2 is already true from isDownloading.
                                if (!isDown2)
                                {
                                    Common.AddDownload(dataBtUrl, localPathDcld, btPath, DeviceId, dataVerCode, dataFileName + "|" + VerCode + "|" + Pixel);
                                    isDown2 = true;
                                }
                            }
                            else
                            {
                                Common.AddDownload(dataBtUrl, localPathDcld, btPath, DeviceId, dataVerCode, dataFileName + "|" + VerCode + "|" + Pixel);
                                isDown2 = true;
                            }
                        }
                        else
                        {
                            Common.AddDownload(dataBtUrl, localPath, btPath, DeviceId, dataVerCode, dataFileName + "|" + VerCode + "|" + Pixel);
                            isDown2 = true;
                        }
                    }

                    if (mapBtUrl.Length > 0)
                    {
                        string rarOrZip = ".zip";
                        if (mapBtUrl.ToLower().IndexOf(".rar") > 0)
                            rarOrZip = ".rar";

                        string torr = "";
                        if (mapBtUrl.ToLower().IndexOf(".torrent") > 0)
                            torr = ".torrent";

                        // The map uses the version slice of VerCode as its base name, like mapVer.
                        string verCodeMap = mapVerCode;
                        string localPathDcld = DownloadPath + verCodeMap + rarOrZip + ".dcld";
                        string localPath = DownloadPath + verCodeMap + rarOrZip;
                        string md5Path = DownloadPath + verCodeMap + ".md5";
                        string btPath = localPath + torr;

                        // The suffix goes on a local copy, so dataFileName keeps its own value.
                        string mapFileName = dataFileName + "公共数据";

                        // From here isDown2 reflects the map archive, with the same three cases as
                        // the data block.
                        isDown2 = Common.isDownloading(DeviceId, verCodeMap);
                        if (!File.Exists(localPath))
                        {
                            if (File.Exists(localPathDcld))
                            {
                                if (!isDown2)
                                {
                                    Common.AddDownload(mapBtUrl, localPathDcld, btPath, DeviceId, verCodeMap, mapFileName + "|" + VerCode + "|" + Pixel);
                                    isDown2 = true;
                                }
                            }
                            else
                            {
                                Common.AddDownload(mapBtUrl, localPathDcld, btPath, DeviceId, verCodeMap, mapFileName + "|" + VerCode + "|" + Pixel);
                                isDown2 = true;
                            }
                        }
                        else
                        {
                            Common.AddDownload(mapBtUrl, localPath, btPath, DeviceId, verCodeMap, mapFileName + "|" + VerCode + "|" + Pixel);
                            isDown2 = true;
                        }
                    }

                    // The app archive is queued last, with the same three cases tracked in isDown.
                    if (appBtUrl.Length > 0)
                    {
                        string rarOrZip = ".zip";
                        string torr = "";
                        if (appBtUrl.ToLower().IndexOf(".rar") > 0)
                            rarOrZip = ".rar";

                        if (appBtUrl.ToLower().IndexOf(".torrent") > 0)
                            torr = ".torrent";

                        string localPathDcld = DownloadPath + appVerCode + rarOrZip + ".dcld";
                        string localPath = DownloadPath + appVerCode + rarOrZip;
                        string md5Path = DownloadPath + appVerCode + ".md5";
                        string btPath = localPath + torr;

                        isDown = Common.isDownloading(DeviceId, appVerCode);
                        if (!File.Exists(localPath))
                        {
                            if (File.Exists(localPathDcld))
                            {
                                if (!isDown)
                                {
                                    Common.AddDownload(appBtUrl, localPathDcld, btPath, DeviceId, appVerCode, appFileName + "|" + VerCode + "|" + Pixel);
                                    isDown = true;
                                }
                            }
                            else
                            {
                                Common.AddDownload(appBtUrl, localPathDcld, btPath, DeviceId, appVerCode, appFileName + "|" + VerCode + "|" + Pixel);
                                isDown = true;
                            }
                        }
                        else
                        {
                            Common.AddDownload(appBtUrl, localPath, btPath, DeviceId, appVerCode, appFileName + "|" + VerCode + "|" + Pixel);
                            isDown = true;
                        }
                    }

                    // frmUpdate.state is set on a shared static field whose use is outside this
                    // form.
                    if (isDown || isDown2)
                    {
                        frmUpdate.state = 10;
                    }
                    else
                    {
                        frmUpdate.state = 20;
                        // Sends a request to Common.updateUrl with the user id, device id and user
                        // key as query values; the response is not read.
                        string UpdateUrl = Common.updateUrl + "UID=" + Common.loginuser.id.ToString() + "&SoftVer=1.0.1.14&DeviceId=" + Common.LinkDevice.id.ToString() + "&LinkDeviceId=" + Common.LinkDevice.id.ToString()
                            + "&OrderId=&CMD=down&SDSize=" + 0 + "&key=" + Common.loginuser.key;
                        Navi.Base.Method.CLDMethod.getHtmlInfo(UpdateUrl);
                    }

                    // Order: show the downloading view, start the downloader, then hand the device
                    // and para to DownAndBaking.
                    Common.ShowDowning(true);
                    Common.DownLoadStartPause(true);
                    Common.DownAndBaking(Common.LinkDevice, para);
                }
                else
                {
                    // No app or data URL: return to the device view and hide this chooser.
                    Common.MyNaviEquipment();
                    Common.ShowChooseDown(false);
                }
            }
            catch (Exception e)
            {
                Common.SaveLog("frmChooseDownType->down", "出错：", e.Message + e.TargetSite + e.Source, e);
            }
        }

        /// <summary>
        /// Standard designer disposal; the static event handlers are removed in
        /// frmChooseDownType_Disposed, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Removing a newly made delegate works because delegates compare equal by target and
        /// method, so the instance handlers added in the constructor are taken off and the static
        /// events no longer keep this form alive.
        /// </summary>
        private void frmChooseDownType_Disposed(object sender, EventArgs e)
        {
            Common.OnImportEnded -= new EventImportEnded(Common_OnImportEnded);
            Common.OnDownDataCheck -= new EventDownDataCheck(Common_OnDownDataCheck);
            Common.OnOutNavione -= new EventOutNavione(Common_OnOutNavione);
        }

        /// <summary>
        /// The rename-in-place import paths call Common.ImportEnded right after setting their flag;
        /// this handler refreshes the ticks and may start installation.
        /// </summary>
        void Common_OnImportEnded()
        {
            goBakNaviOne();
        }

        /// <summary>
        /// Rebuilds the static import flags from system.ini and the files on disk, then refreshes
        /// the view.
        /// </summary>
        void Common_OnDownDataCheck()
        {
            try
            {
                // 检查是否有数据已下载到文档目录
                string strUseDownMode = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "DownLoad", "DownType");
                // External mode: a flag is true only when the ini says "true" and an archive with
                // either extension exists; e.g. AppImportFinished "true" with the app archive
                // deleted gives appImport false.
                if (strUseDownMode == "1") // 迅雷下载
                {
                    string appFin = "", dataFin = "", mapFin = "";
                    appFin = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "DownLoad", "AppImportFinished");  // true/false
                    dataFin = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "DownLoad", "DataImportFinished");// true/false
                    mapFin = Navi.Base.Control.IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "DownLoad", "MapImportFinished");// true/false

                    if (appFin == "true" && (File.Exists(DownloadPath + appVerCode + ".zip") || File.Exists(DownloadPath + appVerCode + ".rar")))
                    {
                        appImport = true;
                    }
                    else
                    {
                        appImport = false;
                    }

                    if (dataFin == "true" && (File.Exists(DownloadPath + dataVerCode + ".rar") || File.Exists(DownloadPath + dataVerCode + ".zip")))
                    {
                        dataImport = true;
                    }
                    else
                    {
                        dataImport = false;
                    }

                    if (mapFin == "true" && (File.Exists(DownloadPath + mapVer + ".rar") || File.Exists(DownloadPath + mapVer + ".zip")))
                    {
                        mapImport = true;
                    }
                    else
                    {
                        mapImport = false;
                    }

                    // Runs the same sync as after an import, which also writes the flags back to
                    // the ini.
                    goBakNaviOne();
                }
                else if (strUseDownMode == "2") //导航助手方式
                {
                }
                else
                {
                    // Any other mode value resets the app and data flags (the map flag is left as
                    // is) and rebuilds the view through Init.
                    appImport = false;
                    dataImport = false;
                    Init();
                }
            }
            catch (Exception er)
            {
                Common.SaveLog("frmChooseDownType->Common_OnDownDataCheck", "出错：", er.Message + er.TargetSite + er.Source, er);
            }
        }

        /// <summary>
        /// Delegate shape that lets setPictureBoxVisible be marshalled to the UI thread.
        /// </summary>
        public delegate void ChangePictureBox(PictureBox pbox, bool Visible);

        /// <summary>
        /// Called from handlers that may run off the UI thread: when InvokeRequired, the call is
        /// re-sent through this.Invoke, which blocks until the UI thread runs it, and on that
        /// second pass InvokeRequired is false, so the property is set directly.
        /// </summary>
        public void setPictureBoxVisible(PictureBox pbox, bool va)
        {
            if (pbox.InvokeRequired)
            {
                ChangePictureBox d = new ChangePictureBox(setPictureBoxVisible);
                this.Invoke(d, new object[] { pbox, va });
            }
            else
            {
                pbox.Visible = va;
            }
        }

        /// <summary>
        /// Raw parameter string parsed by getParaValues; it must be set before Init is called again
        /// for the download fields to be filled.
        /// </summary>
        public string UrlContent
        {
            get { return m_UrlContent; }
            set { m_UrlContent = value; }
        }
        string m_UrlContent = "";
        private RadioButton rdBtdl;
        private Label label1;
        private RadioButton rdBtxl;
        private LinkLabel dl_linklbl;
        private LinkLabel xl_linklbl1;
        private LinkLabel xl_down_app;
        private LinkLabel xl_import_app;
        private LinkLabel xl_down_data;
        private LinkLabel xl_import_data;
        private OpenFileDialog appOpenFileDialog;
        private OpenFileDialog dataOpenFileDialog;
        private PictureBox picboxApp;
        private PictureBox picboxData;
        private PictureBox picBox_01;
        private PictureBox picBox_xl_02;
        private PictureBox picBox_xl_03;
        private PictureBox picBox_dl_01;
        private LinkLabel xl_down_map;
        private PictureBox picboxMap;
        private LinkLabel xl_import_map;
        private OpenFileDialog mapOpenFileDialog;
        private PictureBox picBox_xl_mid_line;
        private PictureBox picBox_xl_item1;
        private PictureBox picBox_xl_item2;
        private PictureBox picBox_xl_item3;
        private Label lblShop1;
        private Label lblShop2;
        private Label lblShop3;

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rdBtdl = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rdBtxl = new System.Windows.Forms.RadioButton();
            this.dl_linklbl = new System.Windows.Forms.LinkLabel();
            this.xl_linklbl1 = new System.Windows.Forms.LinkLabel();
            this.xl_down_app = new System.Windows.Forms.LinkLabel();
            this.xl_import_app = new System.Windows.Forms.LinkLabel();
            this.xl_down_data = new System.Windows.Forms.LinkLabel();
            this.xl_import_data = new System.Windows.Forms.LinkLabel();
            this.appOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.dataOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.picboxApp = new System.Windows.Forms.PictureBox();
            this.picboxData = new System.Windows.Forms.PictureBox();
            this.picBox_01 = new System.Windows.Forms.PictureBox();
            this.picBox_xl_02 = new System.Windows.Forms.PictureBox();
            this.picBox_xl_03 = new System.Windows.Forms.PictureBox();
            this.picBox_dl_01 = new System.Windows.Forms.PictureBox();
            this.xl_down_map = new System.Windows.Forms.LinkLabel();
            this.picboxMap = new System.Windows.Forms.PictureBox();
            this.xl_import_map = new System.Windows.Forms.LinkLabel();
            this.mapOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.picBox_xl_mid_line = new System.Windows.Forms.PictureBox();
            this.picBox_xl_item1 = new System.Windows.Forms.PictureBox();
            this.picBox_xl_item2 = new System.Windows.Forms.PictureBox();
            this.picBox_xl_item3 = new System.Windows.Forms.PictureBox();
            this.lblShop1 = new System.Windows.Forms.Label();
            this.lblShop2 = new System.Windows.Forms.Label();
            this.lblShop3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picboxApp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_dl_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_mid_line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item3)).BeginInit();
            this.SuspendLayout();
            // 
            // rdBtdl
            // 
            this.rdBtdl.AutoSize = true;
            this.rdBtdl.BackColor = System.Drawing.Color.Transparent;
            this.rdBtdl.Location = new System.Drawing.Point(124, 54);
            this.rdBtdl.Name = "rdBtdl";
            this.rdBtdl.Size = new System.Drawing.Size(143, 16);
            this.rdBtdl.TabIndex = 0;
            this.rdBtdl.Text = "使用导航助手直接下载";
            this.rdBtdl.UseVisualStyleBackColor = false;
            this.rdBtdl.CheckedChanged += new System.EventHandler(this.rdBtdl_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(26, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "选择下载方式：";
            // 
            // rdBtxl
            // 
            this.rdBtxl.AutoSize = true;
            this.rdBtxl.BackColor = System.Drawing.Color.Transparent;
            this.rdBtxl.Checked = true;
            this.rdBtxl.Location = new System.Drawing.Point(316, 54);
            this.rdBtxl.Name = "rdBtxl";
            this.rdBtxl.Size = new System.Drawing.Size(95, 16);
            this.rdBtxl.TabIndex = 2;
            this.rdBtxl.TabStop = true;
            this.rdBtxl.Text = "使用迅雷下载";
            this.rdBtxl.UseVisualStyleBackColor = false;
            this.rdBtxl.CheckedChanged += new System.EventHandler(this.rdBtxl_CheckedChanged);
            // 
            // dl_linklbl
            // 
            this.dl_linklbl.AutoSize = true;
            this.dl_linklbl.BackColor = System.Drawing.Color.Transparent;
            this.dl_linklbl.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.dl_linklbl.Location = new System.Drawing.Point(649, 282);
            this.dl_linklbl.Name = "dl_linklbl";
            this.dl_linklbl.Size = new System.Drawing.Size(53, 12);
            this.dl_linklbl.TabIndex = 6;
            this.dl_linklbl.TabStop = true;
            this.dl_linklbl.Text = "点击下载";
            this.dl_linklbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.dl_linklbl_LinkClicked);
            // 
            // xl_linklbl1
            // 
            this.xl_linklbl1.AutoSize = true;
            this.xl_linklbl1.BackColor = System.Drawing.Color.Transparent;
            this.xl_linklbl1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_linklbl1.Location = new System.Drawing.Point(241, 145);
            this.xl_linklbl1.Name = "xl_linklbl1";
            this.xl_linklbl1.Size = new System.Drawing.Size(29, 12);
            this.xl_linklbl1.TabIndex = 12;
            this.xl_linklbl1.TabStop = true;
            this.xl_linklbl1.Text = "迅雷";
            this.xl_linklbl1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_linklbl1_LinkClicked);
            // 
            // xl_down_app
            // 
            this.xl_down_app.AutoSize = true;
            this.xl_down_app.BackColor = System.Drawing.Color.Transparent;
            this.xl_down_app.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_down_app.Location = new System.Drawing.Point(471, 142);
            this.xl_down_app.Name = "xl_down_app";
            this.xl_down_app.Size = new System.Drawing.Size(131, 12);
            this.xl_down_app.TabIndex = 13;
            this.xl_down_app.TabStop = true;
            this.xl_down_app.Text = "下载导航程序(APP.ZIP)";
            this.xl_down_app.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_down_app_LinkClicked);
            // 
            // xl_import_app
            // 
            this.xl_import_app.AutoSize = true;
            this.xl_import_app.BackColor = System.Drawing.Color.Transparent;
            this.xl_import_app.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_import_app.Location = new System.Drawing.Point(470, 237);
            this.xl_import_app.Name = "xl_import_app";
            this.xl_import_app.Size = new System.Drawing.Size(131, 12);
            this.xl_import_app.TabIndex = 14;
            this.xl_import_app.TabStop = true;
            this.xl_import_app.Text = "导入导航程序(APP.ZIP)";
            this.xl_import_app.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_import_app_LinkClicked);
            // 
            // xl_down_data
            // 
            this.xl_down_data.AutoSize = true;
            this.xl_down_data.BackColor = System.Drawing.Color.Transparent;
            this.xl_down_data.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_down_data.Location = new System.Drawing.Point(471, 164);
            this.xl_down_data.Name = "xl_down_data";
            this.xl_down_data.Size = new System.Drawing.Size(137, 12);
            this.xl_down_data.TabIndex = 15;
            this.xl_down_data.TabStop = true;
            this.xl_down_data.Text = "下载地图数据(data.rar)";
            this.xl_down_data.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_down_data_LinkClicked);
            // 
            // xl_import_data
            // 
            this.xl_import_data.AutoSize = true;
            this.xl_import_data.BackColor = System.Drawing.Color.Transparent;
            this.xl_import_data.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_import_data.Location = new System.Drawing.Point(470, 259);
            this.xl_import_data.Name = "xl_import_data";
            this.xl_import_data.Size = new System.Drawing.Size(191, 12);
            this.xl_import_data.TabIndex = 16;
            this.xl_import_data.TabStop = true;
            this.xl_import_data.Text = "导入地图数据(data.rar/data.zip)";
            this.xl_import_data.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_import_data_LinkClicked);
            // 
            // appOpenFileDialog
            // 
            this.appOpenFileDialog.Filter = "zip file (app.zip)|app.zip";
            // 
            // dataOpenFileDialog
            // 
            this.dataOpenFileDialog.FileName = "data";
            this.dataOpenFileDialog.Filter = "all file|*.*|rar file (data.rar)|data.rar|rar file (data.zip)|data.zip";
            // 
            // picboxApp
            // 
            this.picboxApp.BackColor = System.Drawing.Color.Transparent;
            this.picboxApp.Image = Resource1.Device2;
            this.picboxApp.Location = new System.Drawing.Point(659, 234);
            this.picboxApp.Name = "picboxApp";
            this.picboxApp.Size = new System.Drawing.Size(19, 19);
            this.picboxApp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picboxApp.TabIndex = 17;
            this.picboxApp.TabStop = false;
            this.picboxApp.Visible = false;
            // 
            // picboxData
            // 
            this.picboxData.BackColor = System.Drawing.Color.Transparent;
            this.picboxData.Image = Resource1.Device2;
            this.picboxData.Location = new System.Drawing.Point(660, 256);
            this.picboxData.Name = "picboxData";
            this.picboxData.Size = new System.Drawing.Size(19, 19);
            this.picboxData.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picboxData.TabIndex = 18;
            this.picboxData.TabStop = false;
            this.picboxData.Visible = false;
            // 
            // picBox_01
            // 
            this.picBox_01.BackColor = System.Drawing.Color.Transparent;
            this.picBox_01.Image = Resource1.down_info_ts;
            this.picBox_01.Location = new System.Drawing.Point(33, 91);
            this.picBox_01.Name = "picBox_01";
            this.picBox_01.Size = new System.Drawing.Size(71, 17);
            this.picBox_01.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_01.TabIndex = 19;
            this.picBox_01.TabStop = false;
            // 
            // picBox_xl_02
            // 
            this.picBox_xl_02.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_02.Image = Resource1.down_info_01;
            this.picBox_xl_02.Location = new System.Drawing.Point(53, 142);
            this.picBox_xl_02.Name = "picBox_xl_02";
            this.picBox_xl_02.Size = new System.Drawing.Size(300, 88);
            this.picBox_xl_02.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_02.TabIndex = 20;
            this.picBox_xl_02.TabStop = false;
            // 
            // picBox_xl_03
            // 
            this.picBox_xl_03.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_03.Image = Resource1.down_info_02;
            this.picBox_xl_03.Location = new System.Drawing.Point(394, 91);
            this.picBox_xl_03.Name = "picBox_xl_03";
            this.picBox_xl_03.Size = new System.Drawing.Size(71, 17);
            this.picBox_xl_03.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_03.TabIndex = 21;
            this.picBox_xl_03.TabStop = false;
            // 
            // picBox_dl_01
            // 
            this.picBox_dl_01.BackColor = System.Drawing.Color.Transparent;
            this.picBox_dl_01.Image = Resource1.down_info_03;
            this.picBox_dl_01.Location = new System.Drawing.Point(67, 173);
            this.picBox_dl_01.Name = "picBox_dl_01";
            this.picBox_dl_01.Size = new System.Drawing.Size(624, 48);
            this.picBox_dl_01.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_dl_01.TabIndex = 22;
            this.picBox_dl_01.TabStop = false;
            // 
            // xl_down_map
            // 
            this.xl_down_map.AutoSize = true;
            this.xl_down_map.BackColor = System.Drawing.Color.Transparent;
            this.xl_down_map.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_down_map.Location = new System.Drawing.Point(471, 186);
            this.xl_down_map.Name = "xl_down_map";
            this.xl_down_map.Size = new System.Drawing.Size(131, 12);
            this.xl_down_map.TabIndex = 23;
            this.xl_down_map.TabStop = true;
            this.xl_down_map.Text = "下载地图数据(map.rar)";
            this.xl_down_map.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_down_map_LinkClicked);
            // 
            // picboxMap
            // 
            this.picboxMap.BackColor = System.Drawing.Color.Transparent;
            this.picboxMap.Image = Resource1.Device2;
            this.picboxMap.Location = new System.Drawing.Point(660, 279);
            this.picboxMap.Name = "picboxMap";
            this.picboxMap.Size = new System.Drawing.Size(19, 19);
            this.picboxMap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picboxMap.TabIndex = 25;
            this.picboxMap.TabStop = false;
            this.picboxMap.Visible = false;
            // 
            // xl_import_map
            // 
            this.xl_import_map.AutoSize = true;
            this.xl_import_map.BackColor = System.Drawing.Color.Transparent;
            this.xl_import_map.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.xl_import_map.Location = new System.Drawing.Point(470, 282);
            this.xl_import_map.Name = "xl_import_map";
            this.xl_import_map.Size = new System.Drawing.Size(179, 12);
            this.xl_import_map.TabIndex = 24;
            this.xl_import_map.TabStop = true;
            this.xl_import_map.Text = "导入地图数据(map.rar/map.zip)";
            this.xl_import_map.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.xl_import_map_LinkClicked);
            // 
            // mapOpenFileDialog
            // 
            this.mapOpenFileDialog.FileName = "map";
            this.mapOpenFileDialog.Filter = "all file|*.*|rar file (map.rar)|map.rar|rar file (map.zip)|map.zip";
            // 
            // picBox_xl_mid_line
            // 
            this.picBox_xl_mid_line.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_mid_line.Image = Resource1.bg_line;
            this.picBox_xl_mid_line.Location = new System.Drawing.Point(368, 94);
            this.picBox_xl_mid_line.Name = "picBox_xl_mid_line";
            this.picBox_xl_mid_line.Size = new System.Drawing.Size(1, 227);
            this.picBox_xl_mid_line.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_mid_line.TabIndex = 26;
            this.picBox_xl_mid_line.TabStop = false;
            // 
            // picBox_xl_item1
            // 
            this.picBox_xl_item1.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_item1.Image = Resource1.down_info_02_01;
            this.picBox_xl_item1.Location = new System.Drawing.Point(467, 114);
            this.picBox_xl_item1.Name = "picBox_xl_item1";
            this.picBox_xl_item1.Size = new System.Drawing.Size(178, 18);
            this.picBox_xl_item1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_item1.TabIndex = 27;
            this.picBox_xl_item1.TabStop = false;
            // 
            // picBox_xl_item2
            // 
            this.picBox_xl_item2.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_item2.Image = Resource1.down_info_02_02;
            this.picBox_xl_item2.Location = new System.Drawing.Point(467, 211);
            this.picBox_xl_item2.Name = "picBox_xl_item2";
            this.picBox_xl_item2.Size = new System.Drawing.Size(168, 18);
            this.picBox_xl_item2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_item2.TabIndex = 28;
            this.picBox_xl_item2.TabStop = false;
            // 
            // picBox_xl_item3
            // 
            this.picBox_xl_item3.BackColor = System.Drawing.Color.Transparent;
            this.picBox_xl_item3.Image = Resource1.down_info_02_03;
            this.picBox_xl_item3.Location = new System.Drawing.Point(467, 308);
            this.picBox_xl_item3.Name = "picBox_xl_item3";
            this.picBox_xl_item3.Size = new System.Drawing.Size(201, 18);
            this.picBox_xl_item3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picBox_xl_item3.TabIndex = 29;
            this.picBox_xl_item3.TabStop = false;
            // 
            // lblShop1
            // 
            this.lblShop1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lblShop1.ForeColor = System.Drawing.Color.Gray;
            this.lblShop1.Location = new System.Drawing.Point(51, 241);
            this.lblShop1.Name = "lblShop1";
            this.lblShop1.Size = new System.Drawing.Size(302, 12);
            this.lblShop1.TabIndex = 30;
            this.lblShop1.Text = "·下载速度慢?操作过程太复杂?推荐您使用超便捷升级";
            // 
            // lblShop2
            // 
            this.lblShop2.AutoSize = true;
            this.lblShop2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.lblShop2.ForeColor = System.Drawing.Color.Gray;
            this.lblShop2.Location = new System.Drawing.Point(64, 261);
            this.lblShop2.Name = "lblShop2";
            this.lblShop2.Size = new System.Drawing.Size(41, 12);
            this.lblShop2.TabIndex = 31;
            this.lblShop2.Text = "方式：";
            // 
            // lblShop3
            // 
            this.lblShop3.AutoSize = true;
            this.lblShop3.BackColor = System.Drawing.Color.Transparent;
            this.lblShop3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblShop3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblShop3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(128)))), ((int)(((byte)(6)))));
            this.lblShop3.Location = new System.Drawing.Point(103, 261);
            this.lblShop3.Name = "lblShop3";
            this.lblShop3.Size = new System.Drawing.Size(77, 12);
            this.lblShop3.TabIndex = 33;
            this.lblShop3.Text = "快递寄卡升级";
            this.lblShop3.Click += new System.EventHandler(this.lblShop3_Click);
            // 
            // frmChooseDownType
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = Resource1.down_bg;
            this.ClientSize = new System.Drawing.Size(767, 395);
            this.Controls.Add(this.lblShop3);
            this.Controls.Add(this.lblShop2);
            this.Controls.Add(this.lblShop1);
            this.Controls.Add(this.picBox_xl_item3);
            this.Controls.Add(this.picBox_xl_item2);
            this.Controls.Add(this.picBox_xl_item1);
            this.Controls.Add(this.picBox_xl_mid_line);
            this.Controls.Add(this.picboxMap);
            this.Controls.Add(this.xl_import_map);
            this.Controls.Add(this.xl_down_map);
            this.Controls.Add(this.picboxApp);
            this.Controls.Add(this.picboxData);
            this.Controls.Add(this.picBox_01);
            this.Controls.Add(this.xl_import_data);
            this.Controls.Add(this.xl_down_data);
            this.Controls.Add(this.xl_import_app);
            this.Controls.Add(this.xl_down_app);
            this.Controls.Add(this.xl_linklbl1);
            this.Controls.Add(this.dl_linklbl);
            this.Controls.Add(this.rdBtxl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rdBtdl);
            this.Controls.Add(this.picBox_xl_02);
            this.Controls.Add(this.picBox_xl_03);
            this.Controls.Add(this.picBox_dl_01);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmChooseDownType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmChooseDownType";
            this.Load += new System.EventHandler(this.frmChooseDownType_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picboxApp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_dl_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picboxMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_mid_line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_xl_item3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Raised when rdBtxl is checked or unchecked, including when checking rdBtdl unchecks it.
        /// When checked it shows the external-client panel, refreshes ticks for the archives
        /// present, and calls Common.DownDataCheck; when unchecked it hides that panel and all
        /// three ticks.
        /// </summary>
        private void rdBtxl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdBtxl.Checked) // 迅雷
                {
                    // 提示提前信息
                    lblShop1.Visible = true;
                    lblShop2.Visible = true;
                    lblShop3.Visible = true;
                    picBox_xl_02.Visible = true;
                    picBox_xl_03.Visible = true;
                    xl_linklbl1.Visible = true;
                    xl_down_app.Visible = true;
                    xl_down_data.Visible = true;
                    xl_import_app.Visible = true;
                    xl_import_data.Visible = true;
                    picBox_xl_item1.Visible = true;
                    picBox_xl_item2.Visible = true;
                    picBox_xl_item3.Visible = true;
                    picBox_xl_mid_line.Visible = true;

                    // Same labelling rule as in Init for two- and three-file mode.
                    if (para.DownFileCount == 3)
                    {
                        xl_down_data.Text = "下载地图配置(data.rar/data.zip)";
                        xl_down_map.Text = "下载地图数据(map.rar/map.zip)";
                        xl_import_data.Text = "导入地图配置(data.rar/data.zip)";
                        xl_import_map.Text = "导入地图数据(map.rar/map.zip)";
                        xl_down_map.Visible = true;
                        xl_import_map.Visible = true;

                        // Only the .rar map name is checked here; a .zip map archive leaves the
                        // tick as it was.
                        if (File.Exists(DownloadPath + mapVer + ".rar"))
                        {
                            if (mapImport)
                            {
                                setPictureBoxVisible(this.picboxMap, true);
                            }
                            else
                            {
                                setPictureBoxVisible(this.picboxMap, false);
                            }
                        }
                    }
                    else
                    {
                        xl_down_data.Text = "下载地图数据(data.rar/data.zip)";
                        xl_import_data.Text = "导入地图数据(data.rar/data.zip)";
                        xl_down_map.Visible = false;
                        xl_import_map.Visible = false;
                    }

                    // When the archive is missing the tick is left as it was; when it is present
                    // the tick follows appImport.
                    if (File.Exists(DownloadPath + appVerCode + ".rar") || File.Exists(DownloadPath + appVerCode + ".zip"))
                    {
                        if (appImport)
                        {
                            setPictureBoxVisible(this.picboxApp, true);
                        }
                        else
                        {
                            setPictureBoxVisible(this.picboxApp, false);
                        }
                    }

                    if (File.Exists(DownloadPath + dataVerCode + ".rar") || File.Exists(DownloadPath + dataVerCode + ".zip"))
                    {
                        if (dataImport)
                        {
                            setPictureBoxVisible(this.picboxData, true);
                        }
                        else
                        {
                            setPictureBoxVisible(this.picboxData, false);
                        }
                    }

                    // Common.DownDataCheck is called after the ticks are set from the current
                    // flags.
                    Common.DownDataCheck();
                }
                else // 导航助手下载
                {
                    // 提示提前信息
                    lblShop1.Visible = false;
                    lblShop2.Visible = false;
                    lblShop3.Visible = false;
                    picBox_xl_02.Visible = false;
                    picBox_xl_03.Visible = false;
                    picBox_xl_item1.Visible = false;
                    picBox_xl_item2.Visible = false;
                    picBox_xl_item3.Visible = false;
                    picBox_xl_mid_line.Visible = false;

                    xl_linklbl1.Visible = false;
                    xl_down_app.Visible = false;
                    xl_down_data.Visible = false;
                    xl_down_map.Visible = false;
                    xl_import_app.Visible = false;
                    xl_import_data.Visible = false;
                    xl_import_map.Visible = false;

                    picboxApp.Visible = false;
                    picboxData.Visible = false;
                    picboxMap.Visible = false;
                }
            }
            catch (Exception rr)
            {
                Common.SaveLog("frmChooseDownType->rdBtxl_CheckedChanged", "出错：", rr.Message + rr.TargetSite + rr.Source, rr);
            }
        }

        /// <summary>
        /// Saves the selected mode and toggles the built-in panel. The writes give "2" when rdBtdl
        /// is checked and "1" when rdBtxl is checked; the exception from either write is swallowed
        /// so the panel still updates.
        /// </summary>
        private void rdBtdl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (rdBtdl.Checked)//导航助手下载
                    {
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "DownType", "2");
                    }

                    if (rdBtxl.Checked) //迅雷下载
                    {
                        Navi.Base.Control.IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "DownLoad", "DownType", "1");
                    }
                }
                catch (Exception ee) { }

                if (rdBtdl.Checked) // 导航助手下载
                {
                    // 显示提示信息
                    picBox_dl_01.Visible = true;

                    // 下载项
                    dl_linklbl.Visible = true;
                }
                else
                {
                    picBox_dl_01.Visible = false;
                    dl_linklbl.Visible = false;
                }

                // Whichever radio is now checked, the app and data ticks are hidden when their
                // flags are set and the archive exists; the flags themselves are kept.
                if (File.Exists(DownloadPath + appVerCode + ".rar") || File.Exists(DownloadPath + appVerCode + ".zip"))
                {
                    if (appImport)
                        setPictureBoxVisible(this.picboxApp, false);
                }

                if (File.Exists(DownloadPath + dataVerCode + ".rar") || File.Exists(DownloadPath + dataVerCode + ".zip"))
                {
                    if (dataImport)
                        setPictureBoxVisible(this.picboxData, false);
                }
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->rdBtdl_CheckedChanged", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Starts the built-in download only for a connected device with an id above zero; it
        /// records the choice through Common.stat and Common.UpdateDownType before Down runs.
        /// </summary>
        private void dl_linklbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                {
                    string uid = "";
                    if (Common.loginuser != null)
                        uid = Common.loginuser.id.ToString();

                    Common.stat(uid, OrderId, "下载", "点击下载(助手)");
                    Common.UpdateDownType(DeviceId, "BT");
                    Down();
                }
                else
                {
                    CLDMessageBoxOk.Shows(true, false, 0, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->dl_linklbl_LinkClicked", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Sends the app archive URL to the external download client, unless an import is in
        /// progress.
        /// </summary>
        private void xl_down_app_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // frmImportData.setup_pcnt strictly between 0 and 100 is treated as a copy in
                // progress; 0 and 100 both allow a new download.
                if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                {
                    string msgTxt = "正在导入数据,请稍后再试……";
                    // Only the message text depends on curCopyType; 2 and 3 share the map data
                    // text.
                    if (curCopyType == 1)
                    {
                        msgTxt = "正在导入导航程序,请稍后再试……";
                    }
                    else if (curCopyType == 2 || curCopyType == 3)
                    {
                        msgTxt = "正在导入地图数据,请稍后再试……";
                    }

                    CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A URL of 10 characters or fewer is treated as absent and the click does
                    // nothing.
                    if (appBtUrl.Length > 10) // 有值
                    {
                        string uid = "";
                        if (Common.loginuser != null)
                            uid = Common.loginuser.id.ToString();

                        Common.stat(uid, OrderId, "下载", "下载导航程序(迅雷)");
                        // The target is the download folder itself; the client picks the file
                        // name, and the import link later renames the file.
                        Common.AddTask(appBtUrl, DownloadPath, "", "");
                        Common.UpdateDownType(DeviceId, "迅雷");
                    }
                }
            }
            catch (Exception ex)
            {
                // The log text also carries appXlUrl, although the task uses appBtUrl.
                Common.SaveLog("frmChooseDownType->xl_down_app_LinkClicked", "出错：", appXlUrl + "|" + ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Same flow as xl_down_app_LinkClicked, for the data archive URL.
        /// </summary>
        private void xl_down_data_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                {
                    string msgTxt = "正在导入数据,请稍后再试……";
                    if (curCopyType == 1)
                    {
                        msgTxt = "正在导入导航程序,请稍后再试……";
                    }
                    else if (curCopyType == 2 || curCopyType == 3)
                    {
                        msgTxt = "正在导入地图数据,请稍后再试……";
                    }

                    CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (dataBtUrl.Length > 10) // 有值
                    {
                        string uid = "";
                        if (Common.loginuser != null)
                            uid = Common.loginuser.id.ToString();

                        Common.stat(uid, OrderId, "下载", "下载地图数据(迅雷)");
                        Common.AddTask(dataBtUrl, DownloadPath, "", "");
                        Common.UpdateDownType(DeviceId, "迅雷");
                    }
                }
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->xl_down_data_LinkClicked", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Opens the external client's download page through the shell, in the default browser.
        /// </summary>
        private void xl_linklbl1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://dl.xunlei.com/xl7.html");
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->xl_linklbl1_LinkClicked", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Imports a hand-downloaded app archive into DownloadPath as appVerCode plus its
        /// extension, replacing any archive already there. A file already in DownloadPath is
        /// renamed in place and the import ends at once; a file elsewhere is copied by
        /// Common.CopyDataing while the import view is shown.
        /// </summary>
        private void xl_import_app_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                {
                    // A copy already in progress blocks a new import; see the same check in
                    // xl_down_app_LinkClicked.
                    if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                    {
                        string msgTxt = "正在导入数据,请稍后再试……";
                        if (curCopyType == 1)
                        {
                            msgTxt = "正在导入导航程序,请稍后再试……";
                        }
                        else if (curCopyType == 2 || curCopyType == 3)
                        {
                            msgTxt = "正在导入地图数据,请稍后再试……";
                        }
                        CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Cancelling the dialog ends the handler with no change.
                        if (appOpenFileDialog.ShowDialog() != DialogResult.OK) return;

                        string filePath = appOpenFileDialog.FileName;
                        if (filePath.Length < 1)
                        {
                            CLDMessageBox.Show("请选择导航程序文件！");
                        }
                        else
                        {
                            // A path that no longer exists is ignored with no message.
                            if (File.Exists(filePath))
                            {
                                string uid = "";
                                if (Common.loginuser != null)
                                    uid = Common.loginuser.id.ToString();

                                // Example: appVerCode A100 with _exappName ".zip" gives A100.zip;
                                // an empty extension falls back to ".rar".
                                string newFileName = appVerCode + (_exappName != "" ? _exappName : ".rar");
                                string descName = DownloadPath + newFileName;
                                bool deleteNowOk = false;
                                // An existing target is removed with its queue entry and side
                                // files first, so the renamed or copied file does not clash with a
                                // running download.
                                if (File.Exists(descName))
                                {
                                    try
                                    {
                                        // Removal from the download manager and saving its list
                                        // are each best effort; their exceptions are swallowed.
                                        DownManage.Remove(appBtUrl);
                                    }
                                    catch (Exception ep)
                                    {
                                    }
                                    try
                                    {
                                        DownManage.SaveP2pXml();
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                    // The .dlbt side file uses the fixed prefix APP, not the
                                    // version code.
                                    Navi.Base.Method.CLDMethod.DeleteFile(DownloadPath + "APP" + (_exappName != "" ? _exappName : ".rar") + ".dlbt");
                                    Navi.Base.Method.CLDMethod.DeleteFile(descName + ".torrent");
                                    deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    if (!deleteNowOk)
                                    {
                                        // One retry after a two-second Thread.Sleep, which blocks
                                        // the UI thread.
                                        Thread.Sleep(2000);
                                        deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    }
                                    if (!deleteNowOk)
                                    {
                                        // When the file stays locked the import stops here, with
                                        // deleteNowOk false.
                                        Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "删除文件失败，文件占用(" + descName + ")。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    deleteNowOk = true;
                                }

                                if (deleteNowOk)
                                {
                                    Common.stat(uid, OrderId, "下载", "导入导航程序");

                                    FileInfo fi = new FileInfo(filePath);
                                    string strPath = fi.DirectoryName;
                                    strPath = Navi.Base.Method.CLDMethod.getDirPath(strPath);
                                    // Folders are compared after getDirPath and ignoring case;
                                    // e.g. choosing a file already in DownloadPath renames it
                                    // instead of copying.
                                    if (DownloadPath.ToLower() == strPath.ToLower())
                                    {
                                        Navi.Base.Method.CLDMethod.ReName(filePath, descName);
                                        appImport = true;
                                        // The flag is set before the event so goBakNaviOne sees
                                        // the import as finished.
                                        Common.ImportEnded();
                                    }
                                    else
                                    {
                                        // The radios stay disabled until goBakNaviOne enables them
                                        // after the copy ends.
                                        Common.ChangeDownTypeSize(false);
                                        Common.ShowImportData(true);
                                        rdBtdl.Enabled = false;
                                        rdBtxl.Enabled = false;

                                        // Set before the copy starts, so a click during the copy
                                        // shows the app-specific busy message.
                                        curCopyType = 1;
                                        Common.CopyDataing(1, filePath, newFileName);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception eee)
            {
                Common.SaveLog("frmChooseDownType->xl_import_app_LinkClicked", "出错：", eee.Message + eee.TargetSite + eee.Source, eee);
            }
        }

        /// <summary>
        /// Same flow as xl_import_app_LinkClicked for the data archive, named dataVerCode plus
        /// _exdataName, with copy type 2.
        /// </summary>
        private void xl_import_data_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                {
                    if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                    {
                        string msgTxt = "正在导入数据,请稍后再试……";
                        if (curCopyType == 1)
                        {
                            msgTxt = "正在导入导航程序,请稍后再试……";
                        }
                        else if (curCopyType == 2 || curCopyType == 3)
                        {
                            msgTxt = "正在导入地图数据,请稍后再试……";
                        }
                        CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // The filter is rebuilt on every click; e.g. _exdataName ".zip" gives
                        // "data file (data.zip)|data.zip", so the dialog lists only a file with
                        // that exact name.
                        dataOpenFileDialog.Filter = "data file (data" + (_exdataName != "" ? _exdataName : ".rar") + ")|data" + (_exdataName != "" ? _exdataName : ".rar");
                        if (dataOpenFileDialog.ShowDialog() != DialogResult.OK) return;

                        string filePath = dataOpenFileDialog.FileName;
                        if (filePath.Length < 1)
                        {
                            CLDMessageBox.Show("请选择地图数据文件！");
                        }
                        else
                        {
                            if (File.Exists(filePath))
                            {
                                string uid = "";
                                if (Common.loginuser != null)
                                    uid = Common.loginuser.id.ToString();

                                string newFileName = dataVerCode + (_exdataName != "" ? _exdataName : ".rar");
                                string descName = DownloadPath + newFileName;
                                bool deleteNowOk = false;
                                if (File.Exists(descName))
                                {
                                    try
                                    {
                                        DownManage.Remove(dataBtUrl);
                                    }
                                    catch (Exception ep)
                                    {
                                    }
                                    try
                                    {
                                        DownManage.SaveP2pXml();
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                    // The .dlbt side file name uses the fixed prefix data plus the
                                    // extension.
                                    Navi.Base.Method.CLDMethod.DeleteFile(DownloadPath + "data" + (_exdataName != "" ? _exdataName : ".rar") + ".dlbt");
                                    Navi.Base.Method.CLDMethod.DeleteFile(descName + ".torrent");
                                    deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    if (!deleteNowOk)
                                    {
                                        Thread.Sleep(2000);
                                        deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    }
                                    if (!deleteNowOk)
                                    {
                                        Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "删除文件失败，文件占用(" + descName + ")。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    deleteNowOk = true;
                                }

                                if (deleteNowOk)
                                {
                                    // This statistics call passes DeviceId where the app import
                                    // passes OrderId.
                                    Common.stat(uid, DeviceId, "下载", "导入地图数据");

                                    FileInfo fi = new FileInfo(filePath);
                                    string strPath = fi.DirectoryName;
                                    strPath = Navi.Base.Method.CLDMethod.getDirPath(strPath);
                                    if ((DownloadPath.ToLower()) == (strPath.ToLower()))
                                    {
                                        Navi.Base.Method.CLDMethod.ReName(filePath, descName);
                                        // Set before Common.ImportEnded so goBakNaviOne counts the
                                        // data archive as imported.
                                        dataImport = true;
                                        Common.ImportEnded();
                                    }
                                    else
                                    {
                                        Common.ChangeDownTypeSize(false);
                                        Common.ShowImportData(true);
                                        rdBtdl.Enabled = false;
                                        rdBtxl.Enabled = false;

                                        // Copy type 2 also selects the map data busy message.
                                        curCopyType = 2;
                                        Common.CopyDataing(2, filePath, newFileName);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception eee)
            {
                Common.SaveLog("frmChooseDownType->xl_import_data_LinkClicked", "出错：", eee.Message + eee.TargetSite + eee.Source, eee);
            }
        }

        /// <summary>
        /// Same flow for the map archive, named mapVer plus _exmapName, with copy type 3; with an
        /// empty mapVer the target name is only the extension.
        /// </summary>
        private void xl_import_map_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                {
                    if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                    {
                        string msgTxt = "正在导入数据,请稍后再试……";
                        if (curCopyType == 1)
                        {
                            msgTxt = "正在导入导航程序,请稍后再试……";
                        }
                        else if (curCopyType == 2 || curCopyType == 3)
                        {
                            msgTxt = "正在导入地图数据,请稍后再试……";
                        }
                        CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Example: _exmapName ".rar" gives the filter "map file
                        // (map.rar)|map.rar".
                        mapOpenFileDialog.Filter = "map file (map" + (_exmapName != "" ? _exmapName : ".rar") + ")|map" + (_exmapName != "" ? _exmapName : ".rar");
                        if (mapOpenFileDialog.ShowDialog() != DialogResult.OK) return;

                        string filePath = mapOpenFileDialog.FileName;
                        if (filePath.Length < 1)
                        {
                            CLDMessageBox.Show("请选择地图数据文件！");
                        }
                        else
                        {
                            if (File.Exists(filePath))
                            {
                                string uid = "";
                                if (Common.loginuser != null)
                                    uid = Common.loginuser.id.ToString();

                                string newFileName = mapVer + (_exmapName != "" ? _exmapName : ".rar");
                                string descName = DownloadPath + newFileName;
                                bool deleteNowOk = false;
                                if (File.Exists(descName))
                                {
                                    try
                                    {
                                        DownManage.Remove(mapBtUrl);
                                    }
                                    catch (Exception ep)
                                    {
                                    }
                                    try
                                    {
                                        DownManage.SaveP2pXml();
                                    }
                                    catch (Exception ee)
                                    {
                                    }
                                    Navi.Base.Method.CLDMethod.DeleteFile(DownloadPath + "map" + (_exmapName != "" ? _exmapName : ".rar") + ".dlbt");
                                    Navi.Base.Method.CLDMethod.DeleteFile(descName + ".torrent");
                                    deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    if (!deleteNowOk)
                                    {
                                        Thread.Sleep(2000);
                                        deleteNowOk = Navi.Base.Method.CLDMethod.DeleteFile(descName);
                                    }
                                    if (!deleteNowOk)
                                    {
                                        Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "删除文件失败，文件占用(" + descName + ")。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    deleteNowOk = true;
                                }

                                if (deleteNowOk)
                                {
                                    Common.stat(uid, DeviceId, "下载", "导入地图数据");

                                    FileInfo fi = new FileInfo(filePath);
                                    string strPath = fi.DirectoryName;
                                    strPath = Navi.Base.Method.CLDMethod.getDirPath(strPath);
                                    if ((DownloadPath.ToLower()) == (strPath.ToLower()))
                                    {
                                        Navi.Base.Method.CLDMethod.ReName(filePath, descName);
                                        // Set before Common.ImportEnded; goBakNaviOne writes
                                        // MapImportFinished only in three-file mode.
                                        mapImport = true;
                                        Common.ImportEnded();
                                    }
                                    else
                                    {
                                        Common.ChangeDownTypeSize(false);
                                        Common.ShowImportData(true);
                                        rdBtdl.Enabled = false;
                                        rdBtxl.Enabled = false;

                                        curCopyType = 3;
                                        Common.CopyDataing(3, filePath, newFileName);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Navi.Base.Control.CLDMessageBoxOk.Shows(true, false, 0, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception eee)
            {
                Common.SaveLog("frmChooseDownType->xl_import_map_LinkClicked", "出错：", eee.Message + eee.TargetSite + eee.Source, eee);
            }
        }

        /// <summary>
        /// Same flow as xl_down_app_LinkClicked, for the map archive URL; the logged method name
        /// differs from this handler's name.
        /// </summary>
        private void xl_down_map_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if ((frmImportData.setup_pcnt > 0) && (frmImportData.setup_pcnt < 100))
                {
                    string msgTxt = "正在导入数据,请稍后再试……";
                    if (curCopyType == 1)
                    {
                        msgTxt = "正在导入导航程序,请稍后再试……";
                    }
                    else if (curCopyType == 2 || curCopyType == 3)
                    {
                        msgTxt = "正在导入地图数据,请稍后再试……";
                    }

                    CLDMessageBox.Shows(true, false, false, msgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (mapBtUrl.Length > 10) // 有值
                    {
                        string uid = "";
                        if (Common.loginuser != null)
                            uid = Common.loginuser.id.ToString();

                        Common.stat(uid, OrderId, "下载", "下载地图数据map.rar(迅雷)");
                        Common.AddTask(mapBtUrl, DownloadPath, "", "");
                        Common.UpdateDownType(DeviceId, "迅雷");
                    }
                }
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->xl_down_data2_LinkClicked", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Opens a store page in the browser with the device id, name, serial, old and new versions
        /// and the user key as query values, only when a device is linked; the values are joined
        /// into the URL as they are.
        /// </summary>
        private void lblShop3_Click(object sender, EventArgs e)
        {
            try
            {
                string url = "";
                if (Common.LinkDevice != null)
                {
                    url = "http://shop.navistore.example/goods.php?id=11&navigatorId=" + Common.LinkDevice.id + "&navigator=" +
                        Common.LinkDevice.name + "&tno=" + Common.LinkDevice.SN + "&oldver=" + Common.LinkDevice.version + "&oldano=" +
                        Common.LinkDevice.ASN + "&ver=" + Common.LinkDevice.newversion + "&vername=" + Common.LinkDevice.newversionname +
                        "&key=" + Common.loginuser.key;
                    Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                Common.SaveLog("frmChooseDownType->xl_linklbl1_LinkClicked", "出错：", ex.Message + ex.TargetSite + ex.Source, ex);
            }
        }

        /// <summary>
        /// Runs when the form first loads, after the constructor's Init. It hides and disables the
        /// external-client choice and checks rdBtdl, whatever mode Init read from system.ini.
        /// </summary>
        private void frmChooseDownType_Load(object sender, EventArgs e)
        {
            rdBtxl.Visible = false;
            // If rdBtxl was checked, this unchecks it, and rdBtxl_CheckedChanged then hides the
            // external-client panel that Init had shown; rdBtdl_CheckedChanged runs only when
            // rdBtdl was not already checked.
            rdBtdl.Checked = true;
            rdBtxl.Enabled = false;
        }
    }
}
