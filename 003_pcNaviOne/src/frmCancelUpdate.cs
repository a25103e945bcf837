/*
 * Restores a linked device's navigation files from the local backup and reports the cancellation
 * to the update server. The constructor reads the backup root from system.ini, wires the copy
 * engine's events, creates the window handle and starts CancelUpdate on a worker thread. That
 * thread clears the device's navigation folders, copies back the parameter files, then copies the
 * Card and AddrHisTrak backup folders through cancelCopyFile. ItemCopied events, run on the form's
 * thread, turn CopiedSize into a percentage; at 100 the server is told, a success message is shown
 * and the form closes. A copy error stops the thread, logs and closes, while the button abandons
 * the restore and, when isOpt is set, starts setup again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Navi.Base.Method;
using Navi.Base.CopyFile;
using System.IO;
using Navi.Base.Control;
using Navi.Base.NetWork;

namespace pcNaviOne
{
    public partial class frmCancelUpdate : System.Windows.Forms.Form
    {
        /// <summary>
        /// disableOpt sets isOpt, which continueBtn_Click reads to choose between restarting setup
        /// and reporting the cancel, and it also decides whether the button is shown; when false
        /// the button is hidden.
        /// </summary>
        public frmCancelUpdate(SetupPara para1,bool disableOpt)
        {
            isOpt = disableOpt;
            InitializeComponent();
            // Load must run before CancelUpdating, because it fills BakPath and hooks the copy
            // events the worker depends on; starting the thread first would copy from empty paths
            // with no progress handlers attached.
            Load();
            // The Disposed handler removes the handlers Load added, so neither the static Common
            // event nor the copy engine keeps calling into a closed form.
            this.Disposed += new EventHandler(frmCancelUpdate_Disposed);
            // The restore starts from the constructor on its own thread, before the form is shown;
            // the handle is made first, so its progress handlers run on this form's thread.
            CreateHandle();
            CancelUpdating(para1);
            lblTitle.Text = "正在还原【" + Common.LinkDevice.name + "】...";
            if (disableOpt)
            {
                continueBtn.Visible = true;
                continueBtn.BackgroundImage = Resource1.clupdate_01;
            }
            else
            {
                continueBtn.Visible = false;
                continueBtn.BackgroundImage = Resource1.clupdate_04;
            }
        } 

        #region 变量

        /// <summary>
        /// BaseSavePath, BakPath and DownloadPath are filled by getBasePath and stay empty when
        /// system.ini has no filedown value.
        /// </summary>
        string BaseSavePath = "";//软件基本目录
        string BakPath = "";
        string DownloadPath = "";
        /// <summary>
        /// TotalFileSize is the byte total of both backup folders; CopiedSize adds each
        /// ItemCopied's CurrentCopyFileSize across both folder copies.
        /// </summary>
        long TotalFileSize = 0;
        long CopiedSize = 0;
        double setup_pcnt = 0; //升级成功的进度值（0-100）
        
        SetupPara para = null; //客户填写的原因等信息
        /// <summary>
        /// Worker running CancelUpdate; it is set to null once stopped by a copy error, by the
        /// button or by BakError.
        /// </summary>
        Thread cancelUpdateTh = null;
        /// <summary>
        /// A single copy engine serves both folder copies; cancelCopyFile_CopyError sets it to
        /// null.
        /// </summary>
        CLDCopyFile cancelCopyFile = new CLDCopyFile();
        bool isOpt = false;//是否OPT
        ItemCopiedEventArgs item;

        #endregion
        /// <summary>
        /// If a copy error has already set cancelCopyFile to null, only the device-out handler is
        /// removed here.
        /// </summary>
        private void frmCancelUpdate_Disposed(object sender, EventArgs e)
        {
            Common.OnOutNavione -= new EventOutNavione(Common_OnOutNavione);
            if (cancelCopyFile == null) return;
            cancelCopyFile.CopyComplete -= new CopyCompleteEventHandler(cancelCopyFile_CopyComplete);
            cancelCopyFile.CopyError -= new CopyErrorEventHandler(cancelCopyFile_CopyError);
            cancelCopyFile.ItemIndexed -= new ItemIndexedEventHandler(cancelCopyFile_ItemIndexed);
            cancelCopyFile.IndexComplete -= new IndexCompleteEventHandler(cancelCopyFile_IndexComplete);
            cancelCopyFile.ItemCopied -= new ItemCopiedEventHandler(cancelCopyFile_ItemCopied);
            cancelCopyFile.ItemFileCopied -= new ItemCopiedEventHandler(cancelCopyFile_ItemFileCopied);
        }
        private void Load()
        {
            getBasePath();
            // Subscribing to the static Common event keeps this form referenced until the Disposed
            // handler removes it.
            Common.OnOutNavione += new EventOutNavione(Common_OnOutNavione);

            cancelCopyFile.CopyComplete += new CopyCompleteEventHandler(cancelCopyFile_CopyComplete);//已经全部复制完毕
            cancelCopyFile.CopyError += new CopyErrorEventHandler(cancelCopyFile_CopyError);//复制过程出错
            cancelCopyFile.ItemIndexed += new ItemIndexedEventHandler(cancelCopyFile_ItemIndexed);
            cancelCopyFile.IndexComplete += new IndexCompleteEventHandler(cancelCopyFile_IndexComplete);//搜索文件夹完成
            cancelCopyFile.ItemCopied += new ItemCopiedEventHandler(cancelCopyFile_ItemCopied);//已经复制了压缩包，现在压缩包里的一个文件也被复制了
            cancelCopyFile.ItemFileCopied += new ItemCopiedEventHandler(cancelCopyFile_ItemFileCopied);//已经复制了一个文件,可用于其他文件，如地图的checkOstand.txt但不用于导航软件压缩包里的文件
        }

        //概述：设备断开连接
        //参数：设备信息
        void Common_OnOutNavione(Navi.Base.NetWork.DeviceInfo item)
        {
            // A device disconnect only passes the restore thread to Common.ReleaseThread; this
            // handler neither shows a message nor closes the form.
            Common.ReleaseThread(cancelUpdateTh);
        }
        void Common_OnCancelUpdating(Navi.Base.NetWork.DeviceInfo info, SetupPara para1)
        {
            
        }

        #region 还原

        //概述：还原
        void CancelUpdating(SetupPara para1)
        {
            // frmUpdate.state is set to 80 here and set back to 0 only when ItemCopied reaches
            // 100%.
            frmUpdate.state = 80;
            para = para1;
            CopiedSize = 0;
            TotalFileSize = 0;
            // These run on the constructor's thread before the worker starts, so the counters and
            // the display both begin at zero.
            setLabelText(lblPcnt, "已完成:" + 0);
            setProgressValue(progressBarSetup, 0);
            cancelUpdateTh = new Thread(CancelUpdate);
            cancelUpdateTh.Start();
        }
        //概述：建立还原目录
        void getBasePath()
        {
            // The filedown value under [Config] is the download root; getDirPath is applied to it
            // before the UpdateBak and DownLoad subfolders are appended.
            string v = IniFile.IniReadValue(Path.Combine(Application.StartupPath, "system.ini"), "Config", "filedown");
            if (v.Length > 0)
            {
                BaseSavePath = CLDMethod.getDirPath(v);
                BakPath = BaseSavePath + "UpdateBak\\";

                DownloadPath = BaseSavePath + "DownLoad\\";
            }
        }
        //概述：完成还原工作
        void BakError()
        {
            try
            {
                try
                {
                    // Interrupt and Abort are each in their own try, so a failure of one skips
                    // neither the other nor the server report.
                    if (cancelUpdateTh != null) cancelUpdateTh.Interrupt();
                }
                catch (Exception ex) { }
                try
                {
                    if (cancelUpdateTh != null) cancelUpdateTh.Abort();
                }
                catch (Exception ex) { }
                cancelUpdateTh = null;
            }
            catch (Exception e) { }

            // lid stays empty when no device is linked or its id is not positive, and the same
            // value is sent as both DeviceId and LinkDeviceId.
            string lid = "";
            if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                lid = Common.LinkDevice.id.ToString();

            // The time field carries seven fraction digits, that is ten-millionths of a second;
            // the server's reply is not read.
            string init_result = Navi.Base.Method.CLDMethod.getHtmlInfo(Common.updateUrl + "UID=" + Common.loginuser.id.ToString() + "&SoftVer=1.0.1.14" + "&DeviceId=" + lid + "&OrderId=" + "&CMD=cancel" + "&LinkDeviceId=" + lid + "&SDSize=" + 0
                   + "&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "&key=" + Common.loginuser.key);

            Common.MyNaviEquipment();//更新「我的设备」升级时间等信息
            Close();
        }
        //概述：还原工作
        void CancelUpdate()
        {

            try
            {
                //首先清除导航软件目录
                try
                {
                    // Errors while clearing are swallowed, so the restore still goes on into the
                    // folder recreated below.
                    Common.ClearNaviFiles(CLDMethod.getDirPath(Common.LinkDevice.Path.Programpath), Common.LinkDevice.Path.DataPath, Common.LinkDevice.Path.Otherfloder, Common.LinkDevice.Path.Otherfiles, Common.LinkDevice.Path.HistoryRoutePath);
                }
                catch (Exception ex) { }

                //如果不存在导航目录则建立 例如：F:\\Navione\\
                Navi.Base.Method.CLDMethod.CreateDir(Common.LinkDevice.Path.Programpath);


                //还原 "导航文件安装记录.txt" 和 "verinfo.txt" 文件
                try
                {
                    // Backups sit under BakPath plus the device id; the parameters file is copied
                    // with overwrite only if it exists, and since NaviSubFile is copied in the
                    // same try, an exception from the first copy skips the second.
                    if (File.Exists(BakPath + Common.LinkDevice.id + "\\NaviParas\\" + Common.pcNaviParamsFile))
                    {
                        FileInfo fi2 = new FileInfo(BakPath + Common.LinkDevice.id + "\\NaviParas\\" + Common.pcNaviParamsFile);
                        fi2.CopyTo(CLDMethod.getDirPath(Common.LinkDevice.Path.Programpath) + Common.pcNaviParamsFile, true);
                    }//"导航文件安装记录.txt"
                    //"verinfo.txt"
                    Navi.Base.Method.CLDMethod.CopyFileTo(BakPath + Common.LinkDevice.id + "\\NaviParas\\" + Common.NaviSubFile,CLDMethod.getDirPath(Common.LinkDevice.Path.Programpath) + Common.NaviSubFile);
                }
                catch (Exception ex) { }


                // The total is both folders copied below (language pack and tracks), so progress
                // reaches 100 only when the last one is restored. The language pack goes to the
                // drive root: Substring(0, 2) turns "F:\Navione\" into "F:". This only happens when
                // Programpath has at least two characters.
                TotalFileSize = Navi.Base.Method.CLDMethod.GetDirectoryLength(BakPath + Common.LinkDevice.id + "\\Card\\") + Navi.Base.Method.CLDMethod.GetDirectoryLength(BakPath + Common.LinkDevice.id + "\\AddrHisTrak\\");

                //还原 “语言包”
                if (Common.LinkDevice.Path.Programpath.Length >= 2)
                    CopyFiles(BakPath + Common.LinkDevice.id + "\\Card\\", Navi.Base.Method.CLDMethod.getDirPath(Common.LinkDevice.Path.Programpath.Substring(0, 2)));
                //还原 “跟踪数据”，“足迹数据”文件
                CopyFiles(BakPath + Common.LinkDevice.id + "\\AddrHisTrak\\", Common.LinkDevice.Path.AddressBookPath);

                

            }
            catch (ThreadAbortException) { }
            catch (Exception e) 
            {
                // A ThreadAbortException from the button or an error handler is ignored above, so
                // a stop raises no second error. Other failures are posted with BeginInvoke, so
                // the worker does not wait; source and destination are empty, so the log holds
                // only the exception.
                BeginInvoke(new CopyErrorEventHandler(cancelCopyFile_CopyError), new object[] { cancelCopyFile, new CopyErrorEventArgs("", "", e, e.Message) });
            }
        }

        #endregion


        #region 文件备份

        //概述：复制到目标目录
        //参数：源文件夹 目标文件夹
        public void CopyFiles(string srcDir, string destDir)
        {
            // Every exception is swallowed here, apart from ThreadAbortException, which the
            // runtime raises again at the end of its catch. A throw from the engine therefore
            // never reaches CancelUpdate's general catch, and copy failures are reported only if
            // the engine raises CopyError.
            try
            {
                try
                {
                    // Overwrite is set so that files already on the device are replaced by their
                    // backup copies.
                    cancelCopyFile.Overwrite = true;//覆盖写入
                }
                catch (Exception e) { }

                cancelCopyFile.CopyFiles(srcDir, destDir); //把「srcDir」源文件夹 里的所有文件以及文件夹复制到「destDir」目标文件路径（文件以及文件夹不存在则自动建立）       
            }
            catch (ThreadAbortException) { }
            catch (ThreadInterruptedException) { }
            catch (Exception ex0) { }
        }
        void cancelCopyFile_ItemFileCopied(object sender, ItemCopiedEventArgs e)
        {

        }
        /// <summary>
        /// Raised on the restore thread, this handler runs itself again on the form's thread, where
        /// the message form is shown and the form closed.
        /// </summary>
        void cancelCopyFile_ItemCopied(object sender, ItemCopiedEventArgs e)
        {
            if (InvokeRequired) { Invoke(new ItemCopiedEventHandler(cancelCopyFile_ItemCopied), new object[] { sender, e }); return; }
            try
            {
                item = e;
                // CopiedSize keeps growing across both CopyFiles calls, while each event carries
                // the size of the file just copied.
                CopiedSize += item.CurrentCopyFileSize;
                // The event's total is one folder's; it stands in only when the joint total is smaller.
                if (TotalFileSize < item.TotlalFileSize) TotalFileSize = item.TotlalFileSize;

                // A zero total would mean dividing by zero, so it is shown as 0%.
                if (TotalFileSize == 0)
                {
                    setup_pcnt = 0;
                }
                else
                {
                    // For example, 3,000,000 of 12,000,000 bytes gives 25, shown as "25.00%" on
                    // the label and 25 on the bar after truncation.
                    setup_pcnt = (double)CopiedSize / (double)TotalFileSize * 100;
                }

                // CopiedSize runs on across the two CopyFiles calls against their joint total; if
                // the files grew since it was measured the ratio can pass 100. Clamping keeps
                // ProgressBar.Value within its default 0-100 range, which would otherwise throw.
                if (setup_pcnt > 100) setup_pcnt = 100;
                setProgressValue(progressBarSetup, (int)setup_pcnt);
                setLabelText(lblPcnt, " 已完成：" + setup_pcnt.ToString("0.00") + "%");

                // The first event that reaches 100% finishes the restore: it resets the counter,
                // hides the setup indicator and clears frmUpdate.state.
                if (setup_pcnt >= 100)
                {
                    CopiedSize = 0;
                    Common.ShowSetuping(false);
                    frmUpdate.state = 0;

                    string ss = "";
                    string qq = "";
                    string dianhua = "";

                    // A missing para, or null fields in it, become empty strings, so encoding and
                    // building the URL never see null.
                    if (para != null)
                    {
                        ss = para.CancelReason == null ? "" : para.CancelReason;
                        qq = para.QQ == null ? "" : para.QQ;
                        dianhua = para.Contact == null ? "" : para.Contact;
                    }
                    // The reason, QQ and contact are percent-encoded as UTF-8, with spaces becoming "+".
                    ss = System.Web.HttpUtility.UrlEncode(ss,System.Text.Encoding.GetEncoding("utf-8")) ;
                    qq = System.Web.HttpUtility.UrlEncode(qq,System.Text.Encoding.GetEncoding("utf-8")) ;
                    dianhua = System.Web.HttpUtility.UrlEncode(dianhua,System.Text.Encoding.GetEncoding("utf-8")) ;

                    // Reports the cancel together with the encoded reason, QQ and contact; the
                    // response is not checked.
                    string bak_result = Navi.Base.Method.CLDMethod.getHtmlInfo(Common.updateUrl  + "UID=" + Common.loginuser.id.ToString() + "&DeviceId=" + Common.LinkDevice.id.ToString() + "&SoftVer=1.0.1.14" + "&OrderId="+ "&CMD=cancel" + "&LinkDeviceId=" + Common.LinkDevice.id.ToString() + "&CancelReason=" + ss + "&qq=" + qq + "&contact=" + dianhua
                    + "&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "&key=" + Common.loginuser.key);

                    // The message form is shown modeless before this form closes, so it stays open
                    // after this form is gone.
                    frmShowMsg fms = new frmShowMsg();
                    fms.ShowMsg("还原", "还原成功");
                    fms.Show();
                    Close();
                }
            }
            catch (Exception ee) { }
        }
        void cancelCopyFile_IndexComplete(object sender, IndexCompleteEventArgs e)
        {
        }
        void cancelCopyFile_ItemIndexed(object sender, ItemIndexedEventArgs e)
        {
        }
        void cancelCopyFile_CopyError(object sender, CopyErrorEventArgs e)
        {
            // Raised on the restore thread, it runs on the form's thread, so stopping that thread
            // below does not stop this handler.
            if (InvokeRequired) { Invoke(new CopyErrorEventHandler(cancelCopyFile_CopyError), new object[] { sender, e }); return; }
            try
            {
                cancelCopyFile = null;
            }
            catch (Exception ex) { cancelCopyFile = null; }
            // The worker is stopped the same way as in BakError and the button: Interrupt, then
            // Abort, each guarded.
            try
            {
                try
                {
                    if (cancelUpdateTh != null) cancelUpdateTh.Interrupt();
                }
                catch (Exception ex) { }
                try
                {
                    if (cancelUpdateTh != null) cancelUpdateTh.Abort();
                }
                catch (Exception ex) { }
                cancelUpdateTh = null;
                Common.ShowSetuping(false);
            }
            catch (Exception ex) { }

            // The log entry joins the source, the destination and the message, and is written
            // before the failure message appears.
            Common.SaveLog(this.Name + "->CopyFiles", "Fabrikam", "还原复制文件失败：" + e.Source + "（源文件）" + e.Destination + "（目标文件）" + e.Message, e.Exception);
            frmShowMsg fms = new frmShowMsg();
            fms.ShowMsg("还原", "还原失败");
            fms.Show();
            Close();
        }
        void cancelCopyFile_CopyComplete(object sender, CopyCompleteEventArgs e)
        {

        }

        #endregion

        #region 用于进度条的显示
        /// <summary>
        /// The two delegates let setLabelText and setProgressValue pass themselves to Invoke with
        /// the same arguments.
        /// </summary>
        public delegate void ChangeLabelText(System.Windows.Forms.Label lbl, string str);    //声明一个改变标签文本的委托
        public void setLabelText(System.Windows.Forms.Label lbl, string str) //显示进度条信息
        {
            // A call from another thread comes back into this method through Invoke on the form's
            // thread, where InvokeRequired is false; Invoke blocks the caller until the text is
            // set, so updates appear in order.
            if (lbl.InvokeRequired)
            {
                ChangeLabelText de_add = new ChangeLabelText(setLabelText);
                this.Invoke(de_add, new object[] { lbl, str });
            }
            else
            {
                lbl.Text = str;
            }
        }

        public delegate void ChangeProgressValue(System.Windows.Forms.ProgressBar pbr, int va);
        public void setProgressValue(System.Windows.Forms.ProgressBar pbar, int va)
        {
            if (pbar.InvokeRequired)
            {
                ChangeProgressValue de_add = new ChangeProgressValue(setProgressValue);
                this.Invoke(de_add, new object[] { pbar, va });
            }
            else
            {
                // A value outside the bar's Minimum to Maximum throws; ItemCopied clamps its value
                // before calling.
                pbar.Value = va;
            }
        }
        #endregion

        private void continueBtn_Click(object sender, EventArgs e)
        {
            // With a linked device the click is logged and the worker stopped before one of two
            // paths is taken; without one, the form hides the setup indicator, refreshes the
            // device list and closes.
            if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
            {
                string dName = "";

                if (Common.LinkDevice != null)
                {
                    dName = Common.LinkDevice.id.ToString();
                }
                Common.stat(Common.loginuser.id.ToString(), dName, "升级", "取消还原，继续升级(frmCancelUpdate)");

                try
                {
                    try
                    {
                        if (cancelUpdateTh != null) cancelUpdateTh.Interrupt();
                    }
                    catch (Exception ex) { }
                    try
                    {
                        if (cancelUpdateTh != null) cancelUpdateTh.Abort();
                    }
                    catch (Exception ex) { }
                    cancelUpdateTh = null;
                }
                catch (Exception ex) { }

                if (isOpt)
                {
                    // The setup form's progress is reset before Common.Setuping starts again with
                    // the same para the restore was given.
                    frmSetuping.pcnt = 0;
                    Common.ShowSetuping(true);
                    Common.Setuping(Common.LinkDevice, para);
                    Close();
                }
                else
                {
                    // This is the same cancel report as in BakError, but sent here only when the
                    // device id is positive.
                    string init_result = Navi.Base.Method.CLDMethod.getHtmlInfo(Common.updateUrl + "UID=" + Common.loginuser.id.ToString() + "&SoftVer=1.0.1.14" + "&DeviceId=" + Common.LinkDevice.id.ToString() + "&OrderId=" + "&CMD=cancel" + "&LinkDeviceId=" + Common.LinkDevice.id.ToString() + "&SDSize=" + 0
                        + "&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "&key=" + Common.loginuser.key);
                    Common.MyNaviEquipment();//更新「我的设备」升级时间等信息
                    Close();
                }
            }else
            {
                Common.ShowSetuping(false);
                Common.MyNaviEquipment();//更新「我的设备」升级时间等信息
                Close();
            }
        }

        /// <summary>
        /// Hover shows clupdate_02, a press shows clupdate_03, and leaving the button restores
        /// clupdate_01.
        /// </summary>
        private void continueBtn_MouseEnter(object sender, EventArgs e)
        {
            continueBtn.BackgroundImage = Resource1.clupdate_02;
        }

        private void continueBtn_MouseLeave(object sender, EventArgs e)
        {
            continueBtn.BackgroundImage = Resource1.clupdate_01;
        }

        private void continueBtn_MouseDown(object sender, MouseEventArgs e)
        {
            continueBtn.BackgroundImage = Resource1.clupdate_03;
        }

    }
}
