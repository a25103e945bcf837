/*
 * Shows a borderless progress strip while a file is imported into the download folder or the
 * linked device's drive is backed up, and runs each job on its own worker thread.
 * Common.OnCopyDataing starts the work: a type of 1 to 3 runs ImportData on setupth, and a higher
 * type runs backup on bakth. Both hand their source and target to CopyFiles, which drives the
 * shared static dataCopyFile. Progress comes back through the copier's ItemCopied event, which
 * adds copied bytes to CopiedSize, turns them into the static setup_pcnt against TotalFileSize and
 * pushes the result to the label and bar through the Invoke helpers. Each worker checks setup_pcnt
 * for 100 after the copy returns before it reports the end of its job to Common, while removing
 * the device or a copy error tears the worker threads down.
 */
namespace pcNaviOne
{
    using Fenrizo.Navione.Baseinfo;
    using Fenrizo.Navione.MyNavi;
    using ICSharpCode.SharpZipLib.Zip;
    using Navi.Base.Control;
    using Navi.Base.CopyFile;
    using Navi.Base.Down;
    using Navi.Base.Method;
    using Navi.Base.Navione;
    using Navi.Base.NetWork;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// One instance handles both import and backup, so type, FilePath, FileName and the byte
    /// counters describe whichever job started last.
    /// </summary>
    public class frmImportData : Form
    {
        private IContainer components = null;
        private Label lblTitle;
        private ProgressBar progressBarSetup;
        private Label lblPcnt;
        /// <summary>
        /// Keeps the most recent ItemCopiedEventArgs so the progress handler can read its
        /// CurrentCopyFileSize.
        /// </summary>
        private ItemCopiedEventArgs item;
        private string NaviPath = "";
        private string BaseSavePath = "";
        private string BakPath = "";
        private string DownloadPath = "";
        private string FilePath = "";
        private string FileName = "";
        /// <summary>
        /// Denominator for the percentage: the source file length for an import, and the size of
        /// the device drive root for a backup. While it is 0 the percentage stays at 0.
        /// </summary>
        private long TotalFileSize = 0L;
        private long CopiedSize = 0L;
        /// <summary>
        /// Values 1 to 3 are imports (navigation program, map config or data, map data), and higher
        /// values are backups. CopyError logs type 4 as a backup failure.
        /// </summary>
        private int type = 0;
        /// <summary>
        /// When true and the backup folder already holds data, backup skips copying and reports
        /// completion at once.
        /// </summary>
        private bool isBak = false;
        /// <summary>
        /// Static percentage from 0 to 100, shared by every instance and read by the workers after
        /// the copy call returns.
        /// </summary>
        public static double setup_pcnt = 0.0;
        /// <summary>
        /// Set while an import copy runs. A backup request is refused while it is set and setupth
        /// is alive.
        /// </summary>
        public static bool isCopyDataing = false;
        /// <summary>
        /// One copier shared by all instances. Every subscribed form receives each copy's events,
        /// which is why frmImportData_Disposed removes them all.
        /// </summary>
        public static CLDCopyFile dataCopyFile = new CLDCopyFile();
        public Thread setupth = null;
        public Thread bakth = null;

        /// <summary>
        /// Paths are resolved by Load before any handler is attached, so a copy request never sees
        /// unset BakPath or DownloadPath.
        /// </summary>
        public frmImportData()
        {
            this.InitializeComponent();
            this.Load();
            base.Disposed += new EventHandler(this.frmImportData_Disposed);
            Common.OnCopyDataing += new EventCopyDataing(this.Common_OnCopyDataing);
            Common.OnOutNavione += new EventOutNavione(this.Common_OnOutNavione);
            Common.OnInNavione += new EventInNavione(this.Common_OnInNavione);
            // The copier is static and outlives this form, so these subscriptions must be paired
            // with the removals in frmImportData_Disposed.
            dataCopyFile.CopyComplete += new CopyCompleteEventHandler(this.dataCopyFile_CopyComplete);
            dataCopyFile.CopyError += new CopyErrorEventHandler(this.dataCopyFile_CopyError);
            dataCopyFile.ItemIndexed += new ItemIndexedEventHandler(this.dataCopyFile_ItemIndexed);
            dataCopyFile.IndexComplete += new IndexCompleteEventHandler(this.dataCopyFile_IndexComplete);
            dataCopyFile.ItemCopied += new ItemCopiedEventHandler(this.dataCopyFile_ItemCopied);
            dataCopyFile.ItemFileCopied += new ItemCopiedEventHandler(this.dataCopyFile_ItemFileCopied);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.progressBarSetup = new ProgressBar();
            this.lblPcnt = new Label();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.ForeColor = Color.Green;
            this.lblTitle.Location = new Point(34, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(119, 12);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "正在【导入数据】...";
            this.progressBarSetup.Location = new Point(34, 33);
            this.progressBarSetup.Name = "progressBarSetup";
            this.progressBarSetup.Size = new Size(683, 14);
            this.progressBarSetup.TabIndex = 16;
            this.lblPcnt.AutoSize = true;
            this.lblPcnt.BackColor = Color.FromArgb(200, 234, 204);
            this.lblPcnt.Location = new Point(566, 15);
            this.lblPcnt.Name = "lblPcnt";
            this.lblPcnt.Size = new Size(65, 12);
            this.lblPcnt.TabIndex = 24;
            this.lblPcnt.Text = "已完成：0%";
            this.lblPcnt.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(200, 234, 204);
            this.BackgroundImage = Resource1.下载安装背景;
            base.ClientSize = new Size(766, 62);
            base.Controls.Add(this.lblPcnt);
            base.Controls.Add(this.progressBarSetup);
            base.Controls.Add(this.lblTitle);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "frmImportData";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmSetuping";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Reads the save paths from system.ini; called once from the constructor.
        /// </summary>
        private void Load()
        {
            this.getBasePath();
        }

        /// <summary>
        /// Runs on bakth and needs a linked device with a Programpath of at least two characters;
        /// otherwise it returns without reporting anything.
        /// </summary>
        private void backup()
        {
            if ((Common.LinkDevice != null) && (Common.LinkDevice.id > 0))
            {
                if (Common.LinkDevice.Path.Programpath.Length >= 2)
                {
                    // For example, a BakPath of D:\Save\UpdateBak\ and a device id of 7 give
                    // D:\Save\UpdateBak\7\Card\.
                    string path = this.BakPath + Common.LinkDevice.id.ToString() + @"\Card\";
                    this.setLabelText(this.lblTitle, " 正在【备份导航】...");
                    // An existing non-empty backup is reused when isBak is set; setting the
                    // percentage to 100 still lets DownBakEnded run below.
                    if (this.isBak && (CLDMethod.GetDirectoryLength(path) > 0L))
                    {
                        setup_pcnt = 100.0;
                    }
                    else
                    {
                        // The old backup is cleared first so stale files neither remain nor count
                        // toward the new copy.
                        CLDMethod.DeleteFolder(path);
                        CLDMethod.CreateDir(path);
                        // The first two characters of Programpath are the drive, so E:\Navi\app
                        // gives E:, and the whole drive root is measured and then copied. destDir
                        // is passed as the copy source despite its name.
                        this.TotalFileSize = CLDMethod.GetDirectoryLength(Common.LinkDevice.Path.Programpath.Substring(0, 2));
                        string destDir = Common.LinkDevice.Path.Programpath.Substring(0, 2) + @"\";
                        setup_pcnt = 0.0;
                        this.CopiedSize = 0L;
                        this.CopyFiles(destDir, path);
                        // Set to 100 once CopyFiles returns, and the update time is written before
                        // completion is reported.
                        setup_pcnt = 100.0;
                        Common.WriteNaviFile("updatetime");
                    }
                    if (setup_pcnt == 100.0)
                    {
                        Common.DownBakEnded();
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for both jobs, raised through Common. An stype of 1 to 3 imports srcPath
        /// into DownloadPath under the name reName; larger values back up the device and use
        /// neither argument.
        /// </summary>
        private void Common_OnCopyDataing(int stype, string srcPath, string reName)
        {
            // Import and backup share type, the counters and dataCopyFile, so neither starts while
            // the other is still copying; a refused import is told so as the import links do.
            if ((stype <= 3) ? ((this.bakth != null) && this.bakth.IsAlive) : (isCopyDataing && (this.setupth != null) && this.setupth.IsAlive))
            {
                if (stype <= 3)
                    CLDMessageBox.Shows(true, false, false, "正在导入数据,请稍后再试……", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Workers read these fields after they start, so they are set before the thread is
            // created, and the counters and display are reset to 0.
            this.FilePath = srcPath;
            this.type = stype;
            this.FileName = reName;
            this.CopiedSize = 0L;
            this.TotalFileSize = 0L;
            setup_pcnt = 0.0;
            this.setLabelText(this.lblPcnt, "已完成:" + setup_pcnt + "%");
            this.setProgressValue(this.progressBarSetup, (int) setup_pcnt);
            if (stype <= 3)
            {
                // Any earlier import thread is aborted and its reference dropped before a new one
                // is started, so setupth refers to the latest import.
                if (this.setupth != null)
                {
                    try
                    {
                        this.setupth.Abort();
                        this.setupth = null;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.setupth.Interrupt();
                        this.setupth = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                this.setupth = new Thread(new ThreadStart(this.ImportData));
                this.setupth.Start();
            }
            else
            {
                // Same teardown for an earlier backup thread before bakth is replaced.
                if (this.bakth != null)
                {
                    try
                    {
                        this.bakth.Abort();
                        this.bakth = null;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.bakth.Interrupt();
                        this.bakth = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                this.bakth = new Thread(new ThreadStart(this.backup));
                this.bakth.Start();
            }
        }

        /// <summary>
        /// Device arrival changes nothing on this form.
        /// </summary>
        private void Common_OnInNavione(DeviceInfo item)
        {
        }

        /// <summary>
        /// On device removal both workers are stopped and their references dropped, so an unplugged
        /// drive does not leave a copy running.
        /// </summary>
        private void Common_OnOutNavione(DeviceInfo item)
        {
            try
            {
                    if (this.setupth != null)
                    {
                        try
                        {
                            this.setupth.Abort();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            this.setupth.Interrupt();
                        }
                        catch (Exception)
                        {
                        }
                        this.setupth = null;
                    }
                    if (this.bakth != null)
                    {
                        try
                        {
                            this.bakth.Abort();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            this.bakth.Interrupt();
                        }
                        catch (Exception)
                        {
                        }
                        this.bakth = null;
                    }
                    // Resetting to 0 keeps a stale 100 from being taken as finished by the next
                    // job. The import and choose-down views are then hidden.
                    setup_pcnt = 0.0;
                    Common.ShowImportData(false);
                    Common.ShowChooseDown(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes every handler added in the constructor. Without this, a later copy through the
        /// static copier would still call into this disposed form, and its Invoke calls would fail.
        /// </summary>
        private void frmImportData_Disposed(object sender, EventArgs e)
        {
            dataCopyFile.CopyComplete -= new CopyCompleteEventHandler(this.dataCopyFile_CopyComplete);
            dataCopyFile.CopyError -= new CopyErrorEventHandler(this.dataCopyFile_CopyError);
            dataCopyFile.ItemIndexed -= new ItemIndexedEventHandler(this.dataCopyFile_ItemIndexed);
            dataCopyFile.IndexComplete -= new IndexCompleteEventHandler(this.dataCopyFile_IndexComplete);
            dataCopyFile.ItemCopied -= new ItemCopiedEventHandler(this.dataCopyFile_ItemCopied);
            dataCopyFile.ItemFileCopied -= new ItemCopiedEventHandler(this.dataCopyFile_ItemFileCopied);
            Common.OnCopyDataing -= new EventCopyDataing(this.Common_OnCopyDataing);
            Common.OnOutNavione -= new EventOutNavione(this.Common_OnOutNavione);
            Common.OnInNavione -= new EventInNavione(this.Common_OnInNavione);
        }

        /// <summary>
        /// Removes only the three Common subscriptions and leaves the copier events in place.
        /// </summary>
        private void frmSetuping_Disposed(object sender, EventArgs e)
        {
            Common.OnCopyDataing -= new EventCopyDataing(this.Common_OnCopyDataing);
            Common.OnOutNavione -= new EventOutNavione(this.Common_OnOutNavione);
            Common.OnInNavione -= new EventInNavione(this.Common_OnInNavione);
        }

        /// <summary>
        /// Reads the filedown key of the Config section in system.ini next to the executable. If
        /// the value is empty, all three paths keep their initial values.
        /// </summary>
        private void getBasePath()
        {
            string str = IniFile.IniReadValue(Application.StartupPath + @"\system.ini", "Config", "filedown");
            if (str.Length > 0)
            {
                // BakPath and DownloadPath are appended directly to the value from
                // CLDMethod.getDirPath, so that value has to end with a backslash for them to be
                // subfolders.
                this.BaseSavePath = CLDMethod.getDirPath(str);
                this.BakPath = this.BaseSavePath + @"UpdateBak\";
                this.DownloadPath = this.BaseSavePath + @"DownLoad\";
            }
        }
        /// <summary>
        /// Runs on setupth and returns silently when no device is linked or the source file is
        /// missing. TotalFileSize is that one file's length, so the percentage counts bytes of the
        /// file alone.
        /// </summary>
        private void ImportData()
        {
            try
            {
                if ((Common.LinkDevice != null) && (Common.LinkDevice.id > 0))
                {
                    CLDMethod.CreateDir(this.DownloadPath);
                    if (File.Exists(this.FilePath))
                    {
                        FileInfo info = new FileInfo(this.FilePath);
                        this.TotalFileSize = info.Length;
                        if (this.type == 1)
                        {
                            this.setLabelText(this.lblTitle, " 正在【导入导航程序】...");
                        }
                        else if (this.type == 2)
                        {
                            // For type 2, the title depends on frmChooseDownType.DownFileNum: 3
                            // means map configuration, and any other value means map data.
                            if (frmChooseDownType.DownFileNum == 3)
                                this.setLabelText(this.lblTitle, " 正在【导入地图配置】...");
                            else
                                this.setLabelText(this.lblTitle, " 正在【导入地图数据】...");
                        }
                        else if (this.type == 3)
                        {
                            this.setLabelText(this.lblTitle, " 正在【导入地图数据】...");
                        }
                        else
                        {
                            this.setLabelText(this.lblTitle, " 正在【导入数据】...");
                        }
                        // Raised before copying so that a backup request arriving meanwhile is
                        // refused.
                        isCopyDataing = true;
                        this.CopyFiles(this.FilePath, this.DownloadPath + this.FileName);
                        // Only a copy that reached 100 percent clears the flag, hides this form
                        // and reports ImportEnded; otherwise nothing is reported.
                        if (setup_pcnt == 100.0)
                        {
                            isCopyDataing = false;
                            Common.ChangeDownTypeSize(true);
                            Common.ShowImportData(false);
                            Common.ImportEnded();
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                // Errors outside the copy itself are logged, and isCopyDataing is left as it was.
                Common.SaveLog(base.Name + "->setup", "示例公司", "安装出错", exception);
            }
        }
        /// <summary>
        /// Copies synchronously on the calling worker thread, and dataCopyFile raises its progress
        /// and error events while this call runs.
        /// </summary>
        public void CopyFiles(string srcDir, string destDir)
        {
            try
            {
                try
                {
                    // Overwrite is set so existing files at the target are replaced rather than
                    // failing the copy.
                    dataCopyFile.Overwrite = true;
                }
                catch (Exception)
                {
                }
                // Aborts and interrupts from other handlers surface here and end the copy without
                // logging; the runtime raises ThreadAbortException again after its catch block.
                dataCopyFile.CopyFiles(srcDir, destDir);
            }
            catch (ThreadAbortException)
            {
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (Exception exception)
            {
                // On the import worker itself it is not aborted, so the steps below still run.
                if ((this.setupth != null) && (this.setupth != Thread.CurrentThread))
                {
                    try
                    {
                        this.setupth.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.setupth.Interrupt();
                    }
                    catch (Exception)
                    {
                    }
                    this.setupth = null;
                }
                // Any other failure also stops the backup worker and drops its reference.
                if (this.bakth != null)
                {
                    try
                    {
                        this.bakth.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.bakth.Interrupt();
                    }
                    catch (Exception)
                    {
                    }
                    this.bakth = null;
                }
                // Clearing the flag lets a backup start after a failed import, and the error is
                // logged.
                isCopyDataing = false;
                Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "拷贝文件出错", exception);
            }
        }

        /// <summary>
        /// Recursive copy of src into dest that stops at the first error and hides it. For example,
        /// C:\a holding f.txt and a folder b with g.txt copied to D:\x gives D:\x\f.txt and
        /// D:\x\b\g.txt.
        /// </summary>
        private void CopyFolder(string src, string dest)
        {
            try
            {
                // File and folder names are appended by plain concatenation, so dest must end with
                // a backslash.
                if (dest.LastIndexOf(@"\") != (dest.Length - 1))
                {
                    dest = dest + @"\";
                }
                DirectoryInfo info = new DirectoryInfo(src);
                if (!Directory.Exists(dest))
                {
                    Directory.CreateDirectory(dest);
                }
                foreach (FileInfo info2 in info.GetFiles())
                {
                    info2.CopyTo(dest + info2.Name, true);
                }
                foreach (DirectoryInfo info3 in info.GetDirectories())
                {
                    this.CopyDirsAndFiles(dest, info3);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recreates srcdir as a subfolder of dest with its files overwritten. It has no catch of
        /// its own, so an error stops the whole walk in CopyFolder.
        /// </summary>
        private void CopyDirsAndFiles(string dest, DirectoryInfo srcdir)
        {
            if (dest.LastIndexOf(@"\") != (dest.Length - 1))
            {
                dest = dest + @"\";
            }
            string path = dest + srcdir.Name + @"\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            foreach (FileInfo info in srcdir.GetFiles())
            {
                info.CopyTo(path + info.Name, true);
            }
            foreach (DirectoryInfo info2 in srcdir.GetDirectories())
            {
                this.CopyDirsAndFiles(path, info2);
            }
        }

        /// <summary>
        /// With a device linked, records the cancel through Common.stat with the login user and
        /// device ids and then suspends the import thread rather than aborting it. The suspend is
        /// tried a second time if the first throws.
        /// </summary>
        private void picCancel_Click(object sender, EventArgs e)
        {
            if ((Common.LinkDevice != null) && (Common.LinkDevice.id > 0))
            {
                string str = "";
                if (Common.LinkDevice != null)
                {
                    str = Common.LinkDevice.id.ToString();
                }
                Common.stat(Common.loginuser.id.ToString(), str, "升级", "取消升级(frmSetuping)");
                try
                {
                    if (this.setupth != null)
                    {
                        this.setupth.Suspend();
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        if (this.setupth != null)
                        {
                            this.setupth.Suspend();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // Without a linked device, only a message is shown and no thread is touched.
                CLDMessageBox.Shows(true, false, false, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void Compression_OnUnProcess(long max, long value, int scale)
        {
        }

        private void dataCopyFile_ItemFileCopied(object sender, ItemCopiedEventArgs e)
        {
        }

        /// <summary>
        /// Turns each copied chunk into a running percentage. For example, with TotalFileSize 200
        /// and chunks of 50 and 30, CopiedSize is 80 and setup_pcnt is 40.00.
        /// </summary>
        private void dataCopyFile_ItemCopied(object sender, ItemCopiedEventArgs e)
        {
            try
            {
                this.item = e;
                this.CopiedSize += this.item.CurrentCopyFileSize;
                if (this.TotalFileSize == 0L)
                {
                    setup_pcnt = 0.0;
                }
                else
                {
                    setup_pcnt = ((double) this.CopiedSize) / ((double) this.TotalFileSize);
                    setup_pcnt *= 100.0;
                }
                // Capping at 100 makes an overshoot compare equal to exactly 100 in the check
                // below, and it keeps the progress bar value in range.
                if (setup_pcnt > 100.0)
                    setup_pcnt = 100.0;
                // At 100 percent, the ready flag on frmChooseDownType is set for the job's type: 1
                // sets appImport, 2 sets dataImport and 3 sets mapImport.
                if (setup_pcnt == 100.0)
                {
                    if (this.type == 1)
                    {
                        frmChooseDownType.appImport = true;
                    }
                    else if (this.type == 2)
                    {
                        frmChooseDownType.dataImport = true;
                    }
                    else if (this.type == 3)
                    {
                        frmChooseDownType.mapImport = true;
                    }
                }
                // The bar takes the truncated integer, so 99.9 shows as 99, while the label shows
                // two decimals.
                this.setProgressValue(this.progressBarSetup, (int) setup_pcnt);
                this.setLabelText(this.lblPcnt, " 已完成：" + setup_pcnt.ToString("0.00") + "% ");
            }
            catch (Exception exception)
            {
                Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "拷贝文件出错", exception);
            }
        }

        private void dataCopyFile_IndexComplete(object sender, IndexCompleteEventArgs e)
        {
            // Writes a console marker when indexing ends and copying begins.
            Console.WriteLine("开始拷贝......................");
        }

        private void dataCopyFile_ItemIndexed(object sender, ItemIndexedEventArgs e)
        {
        }

        /// <summary>
        /// Logs the failure with source, destination and message, worded by type. Types 1 and 2
        /// also clear their ready flag.
        /// </summary>
        private void dataCopyFile_CopyError(object sender, CopyErrorEventArgs e)
        {
            try
            {
                if (this.type == 1)
                {
                    frmChooseDownType.appImport = false;
                    Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "导入导航程序出错:" + e.Source + "（源文件）" + e.Destination + "（目标文件）" + e.Message, e.Exception);
                }
                else if (this.type == 2)
                {
                    frmChooseDownType.dataImport = false;
                    Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "导入地图数据出错(data.rar):" + e.Source + "（源文件）" + e.Destination + "（目标文件）" + e.Message, e.Exception);
                }
                else if (this.type == 3)
                {
                    Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "导入地图数据出错(map.rar):" + e.Source + "（源文件）" + e.Destination + "（目标文件）" + e.Message, e.Exception);
                }
                else if (this.type == 4)
                {
                    Common.SaveLog(base.Name + "->CopyFiles", "示例公司", "备份导航出错:" + e.Source + "（源文件）" + e.Destination + "（目标文件）" + e.Message, e.Exception);
                }
                // After logging, both workers are stopped and their references dropped so a new
                // job can start.
                if (this.setupth != null)
                {
                    try
                    {
                        this.setupth.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.setupth.Interrupt();
                    }
                    catch (Exception)
                    {
                    }
                    this.setupth = null;
                }
                if (this.bakth != null)
                {
                    try
                    {
                        this.bakth.Abort();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        this.bakth.Interrupt();
                    }
                    catch (Exception)
                    {
                    }
                    this.bakth = null;
                }
            }
            catch (Exception)
            {
            }
        }

        private void dataCopyFile_CopyComplete(object sender, CopyCompleteEventArgs e)
        {
            // Writes a console marker when the copy finishes; completion is judged by setup_pcnt,
            // not here.
            Console.WriteLine("拷贝完成......................");
        }
        /// <summary>
        /// Called from the worker threads. Invoke blocks the worker until the UI thread runs this
        /// same method again, where InvokeRequired is false and the text is set.
        /// </summary>
        public void setLabelText(Label lbl, string str)
        {
            if (lbl.InvokeRequired)
            {
                ChangeLabelText method = new ChangeLabelText(this.setLabelText);
                object[] args = new object[] { lbl, str };
                base.Invoke(method, args);
            }
            else
            {
                lbl.Text = str;
            }
        }

        /// <summary>
        /// Same marshaling for the bar. The value must lie within the bar's Minimum and Maximum, 0
        /// to 100 by default, which the cap in dataCopyFile_ItemCopied keeps.
        /// </summary>
        public void setProgressValue(ProgressBar pbar, int va)
        {
            if (pbar.InvokeRequired)
            {
                ChangeProgressValue method = new ChangeProgressValue(this.setProgressValue);
                object[] args = new object[] { pbar, va };
                base.Invoke(method, args);
            }
            else
            {
                pbar.Value = va;
            }
        }

        /// <summary>
        /// Same marshaling pattern for a PictureBox's visibility.
        /// </summary>
        public void setPictureBoxVisible(PictureBox pbox, bool va)
        {
            if (pbox.InvokeRequired)
            {
                ChangePictureBox method = new ChangePictureBox(this.setPictureBoxVisible);
                object[] args = new object[] { pbox, va };
                base.Invoke(method, args);
            }
            else
            {
                pbox.Visible = va;
            }
        }

        /// <summary>
        /// Delegate signatures match the helpers above so they can be passed to Invoke.
        /// </summary>
        public delegate void ChangeLabelText(Label lbl, string str);

        public delegate void ChangePictureBox(PictureBox pbox, bool Visible);

        public delegate void ChangeProgressValue(ProgressBar pbr, int va);
    }
}
