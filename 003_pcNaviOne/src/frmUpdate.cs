/*
 * Holds three child forms, for download type, import data and setup progress, embedded as plain
 * controls, plus a download progress panel. It shows and hides them when Common raises
 * OnShowUpdatePage with a page name. On load it either fetches the device's upgrade order and
 * opens the download-type page, or, while the static state says an upgrade is running, reopens the
 * download or setup view. timerDown turns DownManage's byte counts into a percentage. The handlers
 * on Common's static events are removed on Dispose.
 */
using System;
using System.Drawing;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Navi.Base.Control;
using Navi.Base.Down;
using Navi.Base.Down.BlueLeez;
using Navi.Base.Method;
using Navi.Base.NetWork;

namespace pcNaviOne
{
    /// <summary>
    /// 升级修复页面 (frmMain 的 frmUpdate 模块)：取连接设备的升级订单交给下载方式页面 (frmChooseDownType)，
    /// 按 Common 的要求显示下载方式、导入/备份进度 (frmImportData)、下载进度与安装进度 (frmSetuping)
    /// </summary>
    public partial class frmUpdate : Form
    {
        /// <summary>
        /// 升级状态：0 空闲，10 下载中，20 无需下载，30 备份中，50 安装中 (1-60 不能切换模块)，80 还原中
        /// </summary>
        public static int state = 0;

        /// <summary>
        /// Each page is built once in the constructor and kept for the form's life; page switches
        /// only change Visible and z-order.
        /// </summary>
        private frmChooseDownType chooseDown = null;
        private frmImportData importData = null;
        private frmSetuping setuping = null;

        public frmUpdate()
        {
            InitializeComponent();
            chooseDown = (frmChooseDownType)AddPage(new frmChooseDownType(), 0);
            // The import page starts at chooseDown's height less the 62-pixel download panel.
            importData = (frmImportData)AddPage(new frmImportData(), chooseDown.Height - pnlDowning.Height);
            setuping = (frmSetuping)AddPage(new frmSetuping(), 0);
            Common.OnShowUpdatePage += new EventShowUpdatePage(Common_OnShowUpdatePage);
            Common.OnUpdateEnded += new EventUpdateEnded(Common_OnUpdateEnded);
            this.Disposed += new EventHandler(frmUpdate_Disposed);
        }

        private Form AddPage(Form page, int top)
        {
            // A Form can be added to another control's Controls only when it is not top-level;
            // Controls.Add would otherwise throw.
            page.TopLevel = false;
            page.Location = new Point(0, top);
            page.Visible = false;
            this.Controls.Add(page);
            return page;
        }

        /// <summary>
        /// 取连接设备的升级订单 (updateUrl CMD=order)，交给下载方式页面
        /// </summary>
        private void frmUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                // States 1-60 are treated as running. For example, state 10 reopens the download
                // panel and state 50 reopens the setup page; 0 or above 60 starts over.
                if (state == 0 || state > 60)
                {
                    if (Common.loginuser != null && Common.LinkDevice != null && Common.LinkDevice.id > 0)
                    {
                        string order = CLDMethod.getHtmlInfo(Common.updateUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14&DeviceId=" + Common.LinkDevice.id
                            + "&LinkDeviceId=" + Common.LinkDevice.id + "&CMD=order&key=" + Common.loginuser.key);
                        // An empty reply gives null; when Result is not 1, UrlContent keeps its
                        // earlier value.
                        ResultInfo ri = order == "" ? null : new JavaScriptSerializer().Deserialize<ResultInfo>(order);
                        if (ri != null && ri.Result == 1)
                            chooseDown.UrlContent = order;
                    }
                    // Init and showing the page happen even without a logged-in user or a linked
                    // device.
                    chooseDown.Init();
                    chooseDown.Visible = true;
                }
                else
                {
                    Common_OnShowUpdatePage(state < 30 ? "Downing" : "frmSetuping", true);
                }
            }
            catch (Exception ex)
            {
                // A failed request or JSON parse is only logged, and the page stays as it was.
                Common.SaveLog("frmUpdate->Load", "出错：", ex.Message, ex);
            }
        }

        void Common_OnShowUpdatePage(string page, bool show)
        {
            switch (page)
            {
                case "frmChooseDownType":
                    chooseDown.Visible = show;
                    break;
                case "frmImportData":
                    importData.Visible = show;
                    if (show) importData.BringToFront();
                    break;
                case "DownTypeSize":
                    // When shown, chooseDown takes the full setup-page height; when hidden, it
                    // shrinks by importData's height.
                    chooseDown.Height = show ? setuping.Height : setuping.Height - importData.Height;
                    break;
                case "Downing":
                    pnlDowning.Visible = show;
                    timerDown.Enabled = show;
                    if (show) pnlDowning.BringToFront();
                    break;
                case "frmSetuping":
                    setuping.Visible = show;
                    if (show) setuping.BringToFront();
                    else chooseDown.Visible = true;
                    break;
                case "frmNoWinRar":
                    new frmNoWinRar(true).Show();
                    break;
                case "DownError":
                    CLDMessageBoxOk.Shows(true, false, 0, "下载升级文件失败，请稍后重试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case "SetupError":
                    CLDMessageBoxOk.Shows(true, false, 0, "安装升级文件失败，请还原或重新升级。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        void Common_OnUpdateEnded()
        {
            frmShowMsg msg = new frmShowMsg();
            msg.ShowMsg("升级", "升级成功");
            msg.Show();
        }

        /// <summary>
        /// 下载进度：所有下载任务已下载的字节数
        /// </summary>
        private void timerDown_Tick(object sender, EventArgs e)
        {
            long total = 0, down = 0;
            // Iterating an array copy keeps the loop stable if the download list changes
            // meanwhile.
            foreach (DownloadItem item in DownManage.Downloads.ToArray())
            {
                total += item.TotalSize;
                down += item.DownSize;
            }
            // For example, 300 of 1200 bytes gives 25; a zero total gives 0 and avoids dividing by
            // zero.
            int pcnt = total > 0 ? (int)Math.Min(100, down * 100 / total) : 0;
            progressBarDown.Value = pcnt;
            lblDownPcnt.Text = " 已完成：" + pcnt + "%";
        }

        private void frmUpdate_Disposed(object sender, EventArgs e)
        {
            // A new delegate on the same method and target compares equal, so this removes the
            // handler added in the constructor.
            Common.OnShowUpdatePage -= new EventShowUpdatePage(Common_OnShowUpdatePage);
            Common.OnUpdateEnded -= new EventUpdateEnded(Common_OnUpdateEnded);
        }
    }
}
