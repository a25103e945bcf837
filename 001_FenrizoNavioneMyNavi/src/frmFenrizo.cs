/*
 * Hosts a device web page in a borderless form and turns special page navigations into local
 * actions. webMain_Navigating intercepts each navigation and parses it with
 * webDatainfo.AnalyticUrl into _AnalyticItem. It then routes by operation type to binding,
 * unbinding, login, update or the restore prompt. A confirmed restore queues download and unzip
 * tasks on ucSetup1, which reports progress back through SteupEvent and SteupErrEvent. Those
 * handlers switch the picture overlays and send PortStop status to the host through
 * onComponentEvent, while _AnalyticItem, _asn and the static Common fields carry state between
 * calls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Navi.Base.NetWork;
using Navi.Base.Control;
using Fenrizo.Navione.NaviFile;
using Fenrizo.Navione.Baseinfo;
using Navi.Base.Navione;
using System.IO;

namespace Fenrizo.Navione.MyNavi
{
	/// <summary>
	/// 我的导航
	/// </summary>
	public class frmFenrizo : Form
	{
		#region 私有变量
		/// <summary>
		/// Shows the page that RefreshWeb builds; its Navigating handler is the single place where
		/// page actions are caught and either cancelled or allowed.
		/// </summary>
		private System.Windows.Forms.WebBrowser webMain;
		private Fenrizo.Navione.Baseinfo.ucSetup ucSetup1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox picTip;
		private System.Windows.Forms.PictureBox picRestore;
		private System.Windows.Forms.PictureBox picCancelRestore;
		private System.Windows.Forms.PictureBox picOk;
		private System.Windows.Forms.PictureBox picReturn;
		/// <summary>
		/// Holds whatever AnalyticUrl returned for the last navigation that was allowed, which may
		/// be null. Restore reads its URLs when picRestore is clicked, and CancelRestore reads the
		/// same URLs to find temporary files to delete, so both depend on it not having been
		/// replaced in between.
		/// </summary>
		private Fenrizo.Navione.Baseinfo.webDatainfo _AnalyticItem;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the ano value taken in Restore; the WriteOk branch of the setup handler writes it
		/// to naviasn.cld. It stays empty until Restore runs.
		/// </summary>
		private string _asn = "";
		#endregion

		#region WebBrowser方法处理
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base form
		/// release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// picTip, picOk and webMain all dock to fill the 760x395 client area, so visibility plus
		/// BringToFront decide which one the user sees. picOk starts visible but sits behind
		/// webMain because it is added last, and picReturn nearly overlaps picCancelRestore at the
		/// bottom right. The setup control takes its three task tables from the form resources and
		/// starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFenrizo));
            Fenrizo.Navione.Baseinfo.SetupInfo setupInfo1 = new Fenrizo.Navione.Baseinfo.SetupInfo();
            this.webMain = new System.Windows.Forms.WebBrowser();
            this.label1 = new System.Windows.Forms.Label();
            this.picTip = new System.Windows.Forms.PictureBox();
            this.picRestore = new System.Windows.Forms.PictureBox();
            this.picCancelRestore = new System.Windows.Forms.PictureBox();
            this.ucSetup1 = new Fenrizo.Navione.Baseinfo.ucSetup();
            this.picOk = new System.Windows.Forms.PictureBox();
            this.picReturn = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRestore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRestore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReturn)).BeginInit();
            this.SuspendLayout();
            // 
            // webMain
            // 
            this.webMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webMain.Location = new System.Drawing.Point(0, 0);
            this.webMain.MinimumSize = new System.Drawing.Size(20, 20);
            this.webMain.Name = "webMain";
            this.webMain.ScrollBarsEnabled = false;
            this.webMain.Size = new System.Drawing.Size(760, 395);
            this.webMain.TabIndex = 1;
            this.webMain.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webMain_Navigated);
            this.webMain.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webMain_Navigating);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(720, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 58;
            this.label1.Text = "新版";
            this.label1.Visible = false;
            // 
            // picTip
            // 
            this.picTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTip.Image = ((System.Drawing.Image)(resources.GetObject("picTip.Image")));
            this.picTip.Location = new System.Drawing.Point(0, 0);
            this.picTip.Name = "picTip";
            this.picTip.Size = new System.Drawing.Size(760, 395);
            this.picTip.TabIndex = 59;
            this.picTip.TabStop = false;
            this.picTip.Visible = false;
            // 
            // picRestore
            // 
            this.picRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRestore.Image = ((System.Drawing.Image)(resources.GetObject("picRestore.Image")));
            this.picRestore.Location = new System.Drawing.Point(517, 353);
            this.picRestore.Name = "picRestore";
            this.picRestore.Size = new System.Drawing.Size(112, 32);
            this.picRestore.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picRestore.TabIndex = 61;
            this.picRestore.TabStop = false;
            this.picRestore.Visible = false;
            this.picRestore.Click += new System.EventHandler(this.picRestore_Click);
            // 
            // picCancelRestore
            // 
            this.picCancelRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCancelRestore.Image = ((System.Drawing.Image)(resources.GetObject("picCancelRestore.Image")));
            this.picCancelRestore.Location = new System.Drawing.Point(635, 353);
            this.picCancelRestore.Name = "picCancelRestore";
            this.picCancelRestore.Size = new System.Drawing.Size(112, 32);
            this.picCancelRestore.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCancelRestore.TabIndex = 62;
            this.picCancelRestore.TabStop = false;
            this.picCancelRestore.Visible = false;
            this.picCancelRestore.Click += new System.EventHandler(this.picCancelRestore_Click);
            // 
            // ucSetup1
            // 
            this.ucSetup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(238)))), ((int)(((byte)(212)))));
            this.ucSetup1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucSetup1.Location = new System.Drawing.Point(0, 347);
            this.ucSetup1.Name = "ucSetup1";
            this.ucSetup1.SetupProject = Fenrizo.Navione.Baseinfo.enProject.Fenrizo;
            setupInfo1.btTask = ((System.Collections.Hashtable)(resources.GetObject("setupInfo1.btTask")));
            setupInfo1.copyTask = ((System.Collections.Hashtable)(resources.GetObject("setupInfo1.copyTask")));
            setupInfo1.ZipTask = ((System.Collections.Hashtable)(resources.GetObject("setupInfo1.ZipTask")));
            this.ucSetup1.SetupTasks = setupInfo1;
            this.ucSetup1.Size = new System.Drawing.Size(760, 48);
            this.ucSetup1.TabIndex = 5;
            this.ucSetup1.Title = "";
            this.ucSetup1.Visible = false;
            // 
            // picOk
            // 
            this.picOk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picOk.Image = ((System.Drawing.Image)(resources.GetObject("picOk.Image")));
            this.picOk.Location = new System.Drawing.Point(0, 0);
            this.picOk.Name = "picOk";
            this.picOk.Size = new System.Drawing.Size(760, 395);
            this.picOk.TabIndex = 63;
            this.picOk.TabStop = false;
            // 
            // picReturn
            // 
            this.picReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picReturn.Image = ((System.Drawing.Image)(resources.GetObject("picReturn.Image")));
            this.picReturn.Location = new System.Drawing.Point(636, 353);
            this.picReturn.Name = "picReturn";
            this.picReturn.Size = new System.Drawing.Size(112, 32);
            this.picReturn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picReturn.TabIndex = 64;
            this.picReturn.TabStop = false;
            this.picReturn.Visible = false;
            this.picReturn.Click += new System.EventHandler(this.picReturn_Click);
            // 
            // frmFenrizo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 395);
            this.Controls.Add(this.picReturn);
            this.Controls.Add(this.picCancelRestore);
            this.Controls.Add(this.picRestore);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucSetup1);
            this.Controls.Add(this.picTip);
            this.Controls.Add(this.webMain);
            this.Controls.Add(this.picOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmFenrizo";
            this.Text = "frmFenrizo";
            ((System.ComponentModel.ISupportInitialize)(this.picTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRestore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCancelRestore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReturn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		#region 初始化
		/// <summary>
		/// Attaches both setup handlers before the first page load, then loads the page using
		/// whatever values Common holds at construction time. The setup panel stays hidden until
		/// Restore decides to show it.
		/// </summary>
		public frmFenrizo()
		{

			InitializeComponent();
			ucSetup1.SteupEvent += new SteupEventHandler( ucSteup1_SteupEvent );
			ucSetup1.SteupErrEvent += new SteupErrorEventHandler( ucSetup1_SteupErrEvent );
			ucSetup1.Title = "恢复";
			RefreshWeb();
            ucSetup1.Visible = false;
        }

		/// <summary>
		/// Chooses the lead text by error kind: download errors and copy errors each get their own
		/// sentence, and any other status leaves only item.msg after an empty line.
		/// </summary>
		private void ucSetup1_SteupErrEvent( object sender, SetupErrEventArgs item )
		{
			string msg = "";
			if( item.status == status.downLoadErr )
			{
				msg = "网络异常，无法完成恢复，请稍后再试！";
            }
            else if (item.status == status.copyErr)
            {
                msg = "恢复发生异常,请稍后再试";
            }

			// When ucSetup1 itself reports readyDown, cancelRestore or WriteOk, the error is
			// dropped with no message and no RestoreErr call. In every other state the user sees
			// the message, and RestoreErr then sends PortStop Success, hides the overlays and
			// cancels the setup.
			if( ucSetup1.Status == status.readyDown || ucSetup1.Status == status.cancelRestore || ucSetup1.Status == status.WriteOk )
				return;

            CLDMessageBox.Show(msg + "\r\n" + item.msg, "导航恢复失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            /*设置导航设备界面状态*/
            RestoreErr();
		}

		/// <summary>
		/// Dispatches on the status carried by the event. beginDown does nothing, endDown goes to
		/// DownEnd, and any status not listed falls through without action. Both cancelRestore and
		/// writeErr end by sending PortStop Success to the host.
		/// </summary>
		private void ucSteup1_SteupEvent( object sender, SetupEventArgs item )
		{
			switch( item.SetupStatus )
			{
				case status.endDown:
					DownEnd();
					break;
				case status.beginDown:
					break;
				case status.cancelRestore:
					CancelRestore();
					break;
				case status.writeErr:
					RestoreErr();
					break;
				case status.WriteOk:
					ucSetup1.Visible = false;
					picTip.Visible = false;
					picRestore.Visible = false;
					// A finished write clears the setup panel and restore prompt before the
					// success overlay is shown.
					picCancelRestore.Visible = false;
                    /*保存最新的asn信息*/
                    autoVersion savNaviAsn = new autoVersion();
                    // Deletes the old naviasn.cld in the application folder before saving the new
                    // ano. A failed delete is swallowed, so SaveASN runs either way.
                    try
                    {
                        if (File.Exists(Common.appPath + "\\naviasn.cld"))
                            System.IO.File.Delete(Common.appPath + "\\naviasn.cld");
                    }
                    catch
                    {
                    }
                    savNaviAsn.SaveASN(_asn, Common.appPath + "\\naviasn.cld");
					// The success picture and its return button are brought above the page;
					// picReturn_Click is the only code that hides them again.
					picOk.Visible = true;
					picOk.BringToFront();
					picReturn.Visible = true;
					picReturn.BringToFront();

					// Sends PortStop Success, the same closing status the cancel and error paths
					// send.
					if( this.onComponentEvent != null )
						this.onComponentEvent( EventName.PortStop, null, new StatusInfo( StatusInfo.emStatus.Success, "", false ) );
					break;
			}
		}
		#endregion

		#region 事件
		/// <summary>
		/// Each raise of these events is guarded by a null check, so the form also works when the
		/// host subscribes to none of them.
		/// </summary>
		public event EventDeviceChange onDeviceChange;
		public event EventGotoModule onGotoModule;
        public event EventComponentEvent onComponentEvent;

		/// <summary>
		/// 初始化
		/// </summary>
		private void Init()
		{
            
		}
		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{

		}

		/// <summary>
		/// Navigate
		/// </summary>
		private void Navigate(string url)
		{
            Random rand = new Random();
            if (url.IndexOf('?', 0) < 0)
            {
                url += "?";
            }
            url += "&SoftVer=" + Common.SOFTVER + "&temp=" + rand.Next();
			// A call from a thread other than the browser's is passed to the form's thread with
			// Invoke, which blocks until the navigation call returns.
			if( webMain.InvokeRequired )
			{
				NavigateHandler handler = new NavigateHandler( webMain.Navigate );
				this.Invoke( handler, new object[]{url} );
			}
			else
			{
				webMain.Navigate( url );
			}
		}
        /// <summary>
        /// Returns the trimmed second element only for an array of exactly two. For example, {"a",
        /// " b "} gives "b", while null, any other length or a null second element gives "".
        /// </summary>
        public string getArrayValue(string[] str)
        {
            if (str != null && str.Length == 2)
            {
                string rtnStr = (str[1] == null ? "" : str[1]);
                return rtnStr.Trim();
            }
            return "";
        }

        /// <summary>
        /// Any parse failure returns 0, including null, empty, "12a" or a value beyond int range,
        /// so the result cannot tell such input from a real "0". Signed input such as "-5" parses
        /// normally.
        /// </summary>
        public static int ToInt(string value)
        {
            try
            {
                int ret = int.Parse(value);
                return ret;
            }
            catch
            {
                return 0;
            }
        }

		private void DownEnd()
		{
			
		}
		#endregion

		#region 公共方法
		/// <summary>
		/// Stores the device's sn, ver and asn in static Common fields and reloads the page, which
		/// reads them. A restore event first runs RestoreErr, so the host gets PortStop Success and
		/// any running setup is cancelled before the reload.
		/// </summary>
		public void InNavione( EventName eventName, string sn, string ver, string asn )
		{
            if (eventName == EventName.restore)
            {
                RestoreErr();
            }
			Common.sn = sn;
			Common.ver =  ver;
			Common.asn = asn;
			RefreshWeb();
		}

		/// <summary>
		/// The page URL carries device id, user id, sn as tno, version as verno, asn as ano and
		/// key. Navigate then appends SoftVer and a random temp value.
		/// </summary>
		public void RefreshWeb()
		{
			string url = "";

			url = Common.UrlHead + "?mod=cldpnd&ctrl=navigator&deviceId=" + Common.linkDeviceId + "&UID=" + Common.UserId + "&tno="+ Common.sn + "&verno=" + Common.ver + "&ano=" + Common.asn + "&key=" + Common.Key;

			Navigate( url );
		}

		/// <summary>
		/// Hides the restore panel and overlays, removes temporary files tied to the current
		/// _AnalyticItem, then sends PortStop Success. An exception anywhere is logged, and the
		/// PortStop event is then not sent.
		/// </summary>
		public void CancelRestore()
		{
            try
            {

                ucSetup1.Visible = false;
                picTip.Visible = false;
                picRestore.Visible = false;
                picCancelRestore.Visible = false;
                string[] tmpSub, tmpSub1;
                string zipfile = "";
                string tmpFileName = "";
                if (_AnalyticItem != null)
                {
                    // p2pdown.xml in the startup folder is deleted whenever a parsed action
                    // exists, even in debug mode; the package files below are deleted only outside
                    // debug mode.
                    Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Application.StartupPath + "\\p2pdown.xml");

                    if (!Common.isDebug)
                    {
                        string databtUrl = _AnalyticItem.Items["databturl"] != null ? _AnalyticItem.Items["databturl"].ToString() : "";
                        if (databtUrl != "")
                        {
                            // Names the package from the URL's last folder plus the second
                            // dot-separated piece of its last segment. For example,
                            // ".../pkg/x.zip" gives "pkg.zip", and "x.tar.gz" gives "pkg.tar". A
                            // last segment with no dot throws here, which the outer catch logs.
                            tmpSub = databtUrl.Split('/');
                            tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                            tmpFileName = tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];

                            zipfile = Common.TempPath + tmpFileName;
                            // Probes the plain name, then ".dcld", then ".kcld", and passes the
                            // last candidate to DeleteFile whether or not it exists. The
                            // ".torrent" and ".dlbt" files of the same base name are deleted as
                            // well.
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".dcld";
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".kcld";
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(zipfile);
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".torrent");
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".dlbt");
                        }

                        string mapbtUrl = _AnalyticItem.Items["mapbturl"] != null ? _AnalyticItem.Items["mapbturl"].ToString() : "";
                        if (mapbtUrl != "")
                        {
                            // The map package uses the same last-folder naming and the same
                            // three-way probe as the data package.
                            tmpSub = mapbtUrl.Split('/');
                            tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                            tmpFileName = tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];

                            zipfile = Common.TempPath + tmpFileName;
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".dcld";
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".kcld";
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(zipfile);
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".torrent");
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".dlbt");
                        }

                        string appbtUrl = _AnalyticItem.Items["appbturl"] != null ? _AnalyticItem.Items["appbturl"].ToString() : "";
                        if (appbtUrl != "")
                        {
                            tmpSub = appbtUrl.Split('/');
                            tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                            // App package names join the last two folders with a dash, so
                            // ".../a/b/x.zip" gives "a-b.zip". A URL with fewer than three
                            // slash-separated parts throws.
                            tmpFileName = tmpSub[tmpSub.Length - 3] + "-" + tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];

                            zipfile = Common.TempPath + tmpFileName;
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".dcld";
                            if (!System.IO.File.Exists(zipfile))
                                zipfile = Common.TempPath + tmpFileName + ".kcld";
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(zipfile);
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".torrent");
                            Fenrizo.Navione.NaviFile.fileWindow.DeleteFile(Common.TempPath + tmpFileName + ".dlbt");
                        }
                    }
                }

                if (this.onComponentEvent != null)
                    this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
            }
            catch (Exception err)
            {
                Fenrizo.Navione.Baseinfo.NavioneError.SaveLog(new Fenrizo.Navione.Baseinfo.ErrorArgs("Fenrizo.Navione.MyNavi->CancelRestore()", "导航设备", "取消还原", err, true, Fenrizo.Navione.Baseinfo.ErrorLevel.Error));
            }
		}

		/// <summary>
		/// Runs when picRestore is clicked. For each non-empty URL it adds a BT download task keyed
		/// by the URL and a ZIP task keyed by the local file, then starts ucSetup1 and shows it
		/// only if Setup returns true.
		/// </summary>
		private void Restore( webDatainfo webData )
		{
            try
            {

                // This is sent before any parsing. A later exception is logged and shown, and the
                // host then gets the closing PortStop Success status.
                if (this.onComponentEvent != null)
                    this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Ready, "恢复", true));

                ucSetup1.Init();
                string zipfile = "";
                string tmpFileName = "";
                string vercode = webData.Items["vercode"] != null ? webData.Items["vercode"].ToString() : "";
                string pixel = webData.Items["pixel"] != null ? webData.Items["pixel"].ToString() : "";
                string deviceid = webData.Items["deviceid"] != null ? webData.Items["deviceid"].ToString() : "";
                // Keeps ano in _asn so the WriteOk branch can save it after the write finishes.
                this._asn = webData.Items["ano"] != null ? webData.Items["ano"].ToString() : "";
                string databtUrl = webData.Items["databturl"] != null ? webData.Items["databturl"].ToString() : "";
                // Strips "GB" and parses the rest as a number, so "4.2GB" gives 4.2 and a missing
                // value gives 0. Text that still is not a number throws into the catch below. Only
                // the data task receives this size.
                double totalDataSize = webData.Items["filesize"] != null ? double.Parse(webData.Items["filesize"].ToString().Replace("GB", "")) : 0;
                string[] tmpSub, tmpSub1;
                if (databtUrl != "")
                {
                    tmpSub = databtUrl.Split('/');
                    tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                    // The local file is the plain name when it already exists in TempPath,
                    // otherwise the name plus ".kcld". Unlike CancelRestore, this code does not
                    // probe ".dcld".
                    tmpFileName = tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];
                    zipfile = Common.TempPath + tmpFileName;
                    if (!System.IO.File.Exists(zipfile))
                        zipfile += ".kcld";

                    setupTaskBT thisBtTask = new setupTaskBT();
                    thisBtTask.btFileUrl = databtUrl;
                    thisBtTask.fileSize = totalDataSize;
                    thisBtTask.key = databtUrl;
                    thisBtTask.Caption = "数据1";
                    thisBtTask.Name = deviceid;
                    thisBtTask.LocalFile = zipfile;
                    thisBtTask.btLocalFile = Common.TempPath + tmpFileName + ".torrent";
                    // Hashtable.Add throws on a key already present, such as two identical URLs in
                    // one restore, which sends control to the catch below.
                    ucSetup1.SetupTasks.btTask.Add(thisBtTask.btFileUrl, thisBtTask);

                    setupTaskZIP thisZipTask = new setupTaskZIP();
                    thisZipTask.key = thisBtTask.LocalFile;
                    // The ZIP task unpacks exactly the file the BT task writes, so both must share
                    // the same LocalFile value.
                    thisZipTask.zipFile = thisBtTask.LocalFile;
                    thisZipTask.savePath = Common.DataPath;
                    thisZipTask.Name = deviceid;
                    thisZipTask.Caption = "数据包1";
                    ucSetup1.SetupTasks.ZipTask.Add(thisZipTask.key, thisZipTask);
                }

                string mapbtUrl = webData.Items["mapbturl"] != null ? webData.Items["mapbturl"].ToString() : "";
                if (mapbtUrl != "")
                {
                    tmpSub = mapbtUrl.Split('/');
                    tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                    // The map package follows the data package's naming, but its BT task gets no
                    // file size.
                    tmpFileName = tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];
                    zipfile = Common.TempPath + tmpFileName;
                    if (!System.IO.File.Exists(zipfile))
                        zipfile += ".kcld";

                    setupTaskBT thisBtTask = new setupTaskBT();
                    thisBtTask.btFileUrl = mapbtUrl;
                    thisBtTask.key = mapbtUrl;
                    thisBtTask.Caption = "数据2";
                    thisBtTask.Name = deviceid;
                    thisBtTask.LocalFile = zipfile;
                    thisBtTask.btLocalFile = Common.TempPath + tmpFileName + ".torrent";
                    ucSetup1.SetupTasks.btTask.Add(thisBtTask.btFileUrl, thisBtTask);

                    setupTaskZIP thisZipTask = new setupTaskZIP();
                    thisZipTask.key = thisBtTask.LocalFile;
                    thisZipTask.zipFile = thisBtTask.LocalFile;
                    thisZipTask.savePath = Common.DataPath;
                    thisZipTask.Name = deviceid;
                    thisZipTask.Caption = "数据包2";
                    ucSetup1.SetupTasks.ZipTask.Add(thisZipTask.key, thisZipTask);
                }

                string appbtUrl = webData.Items["appbturl"] != null ? webData.Items["appbturl"].ToString() : "";
                if (appbtUrl != "")
                {
                    tmpSub = appbtUrl.Split('/');
                    tmpSub1 = tmpSub[tmpSub.Length - 1].Split('.');
                    // Uses the two-folder dash naming from CancelRestore, so both compute the same
                    // file name for a given app URL.
                    tmpFileName = tmpSub[tmpSub.Length - 3] + "-" + tmpSub[tmpSub.Length - 2] + "." + tmpSub1[1];
                    zipfile = Common.TempPath + tmpFileName;
                    if (!System.IO.File.Exists(zipfile))
                        zipfile += ".kcld";

                    setupTaskBT thisBtTask = new setupTaskBT();
                    thisBtTask.btFileUrl = appbtUrl;
                    thisBtTask.key = appbtUrl;
                    thisBtTask.Caption = "数据3";
                    thisBtTask.Name = deviceid;
                    thisBtTask.LocalFile = zipfile;
                    thisBtTask.btLocalFile = Common.TempPath + tmpFileName + ".torrent";
                    ucSetup1.SetupTasks.btTask.Add(thisBtTask.btFileUrl, thisBtTask);

                    setupTaskZIP thisZipTask = new setupTaskZIP();
                    thisZipTask.key = thisBtTask.LocalFile;
                    thisZipTask.zipFile = thisBtTask.LocalFile;
                    // The app package unpacks to the root of the data path's drive. For example,
                    // GetPathRoot of "D:\Navi\Data" is "D:\".
                    thisZipTask.savePath = Path.GetPathRoot(Common.DataPath);
                    thisZipTask.Name = deviceid;
                    thisZipTask.Caption = "数据包3";
                    ucSetup1.SetupTasks.ZipTask.Add(thisZipTask.key, thisZipTask);
                }

                // The data and app URLs are required and the map URL is optional. This check runs
                // after tasks are added, and those tasks stay in SetupTasks when it returns
                // without calling Setup; the host gets the closing PortStop Success status.
                if (appbtUrl == "" || databtUrl == "")
                {
                    CLDMessageBox.Show("缺少必要参数,请联系星途工作人员！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (this.onComponentEvent != null)
                        this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
                    return;
                }

                // The panel is shown only when Setup returns true, and it is raised above the
                // picture overlays.
                ucSetup1.Visible = ucSetup1.Setup();
                ucSetup1.BringToFront();
            }
            catch (Exception err)
            {
                // Logs the failure, tells the user, and still sends PortStop Success, so the host
                // always gets a closing status from this method.
                Fenrizo.Navione.Baseinfo.NavioneError.SaveLog(new Fenrizo.Navione.Baseinfo.ErrorArgs("Fenrizo.Navione.MyNavi->Restore()", "导航设备", "一键恢复", err, true, Fenrizo.Navione.Baseinfo.ErrorLevel.Error));
                CLDMessageBox.Show("恢复发生异常,请稍后再试", "导航恢复失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (this.onComponentEvent != null)
                    this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
            }
		}

		/// <summary>
		/// Shared by the error event, writeErr and InNavione's restore case. It sends PortStop
		/// Success before it hides the panel and overlays and cancels the setup.
		/// </summary>
		private void RestoreErr()
		{
            if (this.onComponentEvent != null)
                this.onComponentEvent(EventName.PortStop, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));

			ucSetup1.Visible = false;
			picTip.Visible = false;
			picRestore.Visible = false;
			picCancelRestore.Visible = false;

			//取消还原
			ucSetup1.Cancel();
		}

		/// <summary>
		/// Chooses by login key and bound user. Not logged in and unbound offers login through
		/// shellIndex with Source set. Logged in and unbound offers binding. A device that is
		/// already bound does nothing.
		/// </summary>
		private void BindUser( webDatainfo webData )
		{
            try
            {
                Fenrizo.Navione.Baseinfo.parameterEventArgs e;

                if (Common.Key == "" && Common.binduid == "")
                {
                    if (CLDMessageBox.Show("您尚未登录，无法进行该操作，请先登录。", "登录", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 登 录", " 取 消") == DialogResult.Yes)
                    {
                        Hashtable hUser = new Hashtable();
                        hUser.Add("Source", "shellFenrizoDevice");
                        e = new Fenrizo.Navione.Baseinfo.parameterEventArgs(false, hUser);
                        if (this.onGotoModule != null)
                            this.onGotoModule("shellIndex", e);
                        return;
                    }
                    

                }
                else if (Common.Key != "" && Common.binduid == "")
                {
                    if (CLDMessageBox.Show("设备将与当前帐号【" + Common.UserName + "】进行绑定。通过与帐号的绑定，您可以使用“我的收藏”功能，将设备中的备份数据同步至云端。", "绑定", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 绑 定", " 取 消") == DialogResult.Yes)
                    {
                        // Passing true to Bind_navigator binds the device. On success the Common
                        // binding fields take the current user, the host gets BindChanged with the
                        // new values, and the page reloads before the confirmation box.
                        if (FenrizoDevice.Bind_navigator(Common.UrlHead, Common.Key, Common.linkDeviceId.ToString(), true))
                        {
                            Common.binduid = Common.UserId;
                            Common.bindusername = Common.UserName;
                            Hashtable hDevice = new Hashtable();
                            hDevice.Add("binduid", Common.UserId);
                            hDevice.Add("bindusername", Common.UserName);
                            if (this.onComponentEvent != null)
                                this.onComponentEvent(EventName.BindChanged, hDevice, new StatusInfo(StatusInfo.emStatus.Success, "", false));
                            webMain.Refresh();
                            CLDMessageBox.Show("设备与当前帐号【" + Common.UserName + "】绑定成功。", "绑定成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            CLDMessageBox.Show("绑定失败，请稍后再试！", "绑定失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
            catch (Exception err)
            {
                Fenrizo.Navione.Baseinfo.NavioneError.SaveLog(new Fenrizo.Navione.Baseinfo.ErrorArgs("Fenrizo.Navione.MyNavi->BindUser()", "导航设备", "绑定用户", err, true, Fenrizo.Navione.Baseinfo.ErrorLevel.Error));
            }
		}

        /// <summary>
        /// Chooses by login key and bound user. Not logged in but bound offers login with the bound
        /// username. Logged in as the bound user confirms and then unbinds. Logged in as another
        /// user requires logging in as the bound account first. Any other combination, such as not
        /// logged in and unbound, does nothing.
        /// </summary>
        private void UNBindUser(webDatainfo webData)
        {
            try
            {
                Fenrizo.Navione.Baseinfo.parameterEventArgs e;
                string msg = "";
                bool isUnbind = false;
                if (Common.Key == "" && Common.binduid != "")
                {
                    msg = "您尚未登录，无法进行解绑操作，请先登录与设备绑定的账号。";
                    if (CLDMessageBox.Show(msg, "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 登 录", " 取 消") == DialogResult.Yes)
                    {
                        Hashtable hLogin = new Hashtable();
                        hLogin.Add("username", Common.bindusername);
                        if (this.onGotoModule != null)
                            this.onGotoModule("Login", new Fenrizo.Navione.Baseinfo.parameterEventArgs(false, hLogin));
                    }
                    else
                    {
                        return;
                    }
                }
                else if (Common.Key != "" && Common.UserId == Common.binduid)
                {
                    msg = "设备将与当前帐号【" + Common.UserName + "】解除绑定。解除绑定后，“我的收藏”中的部分功能不可用，并无法将设备中的备份数据同步至云端，确定解绑？";
                    if (CLDMessageBox.Show(msg, "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 解 绑", " 取 消") == DialogResult.Yes)
                    {
                        // Passing false unbinds. The binding fields are cleared only on success,
                        // and the host then gets UnBind before the page reloads.
                        isUnbind = FenrizoDevice.Bind_navigator(Common.UrlHead, Common.Key, Common.linkDeviceId.ToString(), false);
                        if (isUnbind)
                        {
                            Common.binduid = "";
                            Common.bindusername = "";

                            if (this.onComponentEvent != null)
                                this.onComponentEvent(EventName.UnBind, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
                            CLDMessageBox.Show("设备已经解除与当前帐号【" + Common.UserName + "】的绑定。您可以再次与当前帐号绑定，或绑定其他帐号。", "解绑成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            webMain.Refresh();
                        }
                        else
                        {
                            CLDMessageBox.Show("解绑失败，请稍后再试。", "解绑失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else if (Common.Key != "" && Common.UserId != Common.binduid)
                {
                    // Here the current account differs from the bound one, so the login request
                    // carries the bound username and ischeckuser so the Login module can check it.
                    msg = "设备绑定帐号与当前帐号【" + Common.UserName + "】不同，无法进行解绑操作，请先登录与设备绑定的帐号。";
                    if (CLDMessageBox.Show(msg, "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 登 录", " 取 消") == DialogResult.Yes)
                    {
                        
                        Hashtable hLogin = new Hashtable();
                        hLogin.Add("Source", "shellFenrizoDevice");
                        hLogin.Add("username", Common.bindusername);
                        hLogin.Add("ischeckuser", "1");
                        e = new Fenrizo.Navione.Baseinfo.parameterEventArgs(false, hLogin);
                        if (this.onGotoModule != null)
                            this.onGotoModule("Login", e);
                        // The Login handler sets e.Cancel to true when the login succeeded.
                        if (e.Cancel)
                        {
                            msg = "确认继续解绑?";
                            if (CLDMessageBox.Show(msg, "解绑", MessageBoxButtons.YesNo, MessageBoxIcon.Question, " 解 绑", " 取 消") == DialogResult.Yes)
                            {
                                // The success message reads Common.bindusername before the binding
                                // fields are cleared, so it names the account that was unbound
                                // rather than the current one.
                                isUnbind = FenrizoDevice.Bind_navigator(Common.UrlHead, Common.Key, Common.linkDeviceId.ToString(), false);
                                if (isUnbind)
                                {
                                    CLDMessageBox.Show("设备已经解除与帐号【" + Common.bindusername + "】的绑定。您可以再次与当前帐号绑定，或绑定其他帐号。", "解绑成功", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    Common.binduid = "";
                                    Common.bindusername = "";

                                    if (this.onComponentEvent != null)
                                        this.onComponentEvent(EventName.UnBind, null, new StatusInfo(StatusInfo.emStatus.Success, "", false));
                                    webMain.Refresh();
                                }
                                else
                                {
                                    CLDMessageBox.Show("解绑失败，请稍后再试。", "解绑失败", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            
                        }
                        return;
                        
                        
                    }
                }
            }
            catch (Exception err)
            {
                Fenrizo.Navione.Baseinfo.NavioneError.SaveLog(new Fenrizo.Navione.Baseinfo.ErrorArgs("Fenrizo.Navione.MyNavi->UNBindUser()", "导航设备", "解绑用户", err, true, Fenrizo.Navione.Baseinfo.ErrorLevel.Error));
            }
        }
		#endregion

        #region WebBrowser事件
		/// <summary>
		/// webMain Navigated之后发生，调用之前
		/// </summary>
		private void webMain_Navigated( object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e )
		{
			
		}

		/// <summary>
		/// webMain Navigating之前发生 ，调用之前
		/// </summary>
		private void webMain_Navigating( object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e )
		{
            // While ucSetup1 is in any state other than readyDown, WriteOk, cancelRestore or
            // writeErr, every navigation is cancelled and _AnalyticItem keeps its previous value.
            if (ucSetup1.Status != status.readyDown && ucSetup1.Status != status.WriteOk && ucSetup1.Status != status.cancelRestore && ucSetup1.Status != status.writeErr)
			{
				e.Cancel =  true;
				return;
			}
			// Each allowed navigation replaces _AnalyticItem. A URL that parses into an action is
			// cancelled and handled locally, while any other URL loads normally.
			_AnalyticItem = webDatainfo.AnalyticUrl( e );
			if( _AnalyticItem != null )
			{
				e.Cancel = true;
                // ToLower applies to the literals, not to OperType, so OperType must already be
                // lower case to match; "Down".ToLower() means DataType must be "down".
                if (_AnalyticItem.OperType == "unbindandbind".ToLower())
				{
					UNBindUser(_AnalyticItem);
				}
				else if( _AnalyticItem.OperType == "bind" ||  _AnalyticItem.OperType == "bindandbind".ToLower())
				{
					BindUser(_AnalyticItem);
				}
				else if( _AnalyticItem.OperType == "login".ToLower() )
				{
					Hashtable hLogin = new Hashtable();
					// The parsed DataType is passed to the Login module as the username.
					hLogin.Add("username", _AnalyticItem.DataType);
					if( this.onGotoModule != null )
						this.onGotoModule( "Login", new Fenrizo.Navione.Baseinfo.parameterEventArgs( false, hLogin ) );
				}
				else if( _AnalyticItem.OperType == "update".ToLower() )
				{
					Hashtable htUpdate = new Hashtable();
					if( this.onGotoModule != null )
						this.onGotoModule( "shellUpdate", new Fenrizo.Navione.Baseinfo.parameterEventArgs( false, htUpdate ) );
				}
                else if (_AnalyticItem.OperType == "restore".ToLower() && _AnalyticItem.DataType == "Down".ToLower())
                {
                    // A restore action only shows the prompt over the page. Nothing is downloaded
                    // until the user clicks picRestore, which calls Restore with this same
                    // _AnalyticItem.
                    picTip.BringToFront();
                    picTip.Visible = true;
                    picRestore.Visible = true;
                    picRestore.BringToFront();
                    picCancelRestore.Visible = true;
                    picCancelRestore.BringToFront();
                }
			}

		}



		#endregion

		#region 琐碎事件
		/// <summary>
		/// 用户取消
		/// </summary>
		private void picCancelRestore_Click( object sender, EventArgs e )
		{
			// Only hides the prompt; it neither calls CancelRestore nor sends any status to the
			// host.
			picTip.Visible = false;
			picRestore.Visible = false;
			picCancelRestore.Visible = false;
		}

		/// <summary>
		/// 开始下载
		/// </summary>
		private void picRestore_Click( object sender, EventArgs e )
		{
			// Uses the action parsed by the navigation that showed the prompt.
			Restore( _AnalyticItem );
		}

		private void picReturn_Click( object sender, EventArgs e )
		{
			// Hides the success picture and every prompt, so webMain is visible again.
			picTip.Visible = false;
			picRestore.Visible = false;
			picCancelRestore.Visible = false;
			picOk.Visible = false;
			picReturn.Visible = false;
		}
		#endregion
    }
}
