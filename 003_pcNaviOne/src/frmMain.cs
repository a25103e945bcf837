/*
 * The main window of a borderless desktop app, with picture-box buttons, a tray icon and context
 * menus. The picture buttons swap among normal, hover and pressed images, and their tooltips
 * appear just below the control. Most click handlers follow one pattern. They first record a usage
 * statistic through Common.stat when a user is logged in. Then they open a site page in the
 * default browser through an sso.php jump URL built from the user's key and the URL-encoded target
 * page, or return to the index module when nobody is logged in. The close button, the tray icon
 * and timer1 share system.ini and the static isMin flag to decide whether the window is shown,
 * hidden to the tray, or the application exits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;
using System.Runtime.InteropServices;
using Fenrizo.Navione.Add;
using System.Diagnostics;
using Fenrizo.Navione.Back;
using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.Update;
using Fenrizo.Navione.MyNavi;
using Navi.Base.Control;
using Navi.Base.NetWork;
using Navi.Base.Navione;
using Navi.Control.Autoupdate;
namespace pcNaviOne
{
    public partial class frmMain : Form
    {
        #region 导入API函数
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [DllImport("user32.dll ", EntryPoint = "FlashWindow")]
        public static extern bool FlashWindow(IntPtr hwnd, bool bInvert);

        //window检测网络状态
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        #endregion
        #region 参数属性
        /// <summary>
        /// 0x0219 is the Windows WM_DEVICECHANGE message, and 0x8000 and 0x8004 are the
        /// device-arrival and remove-complete codes that Windows sends in its wParam.
        /// </summary>
        const int WM_DEVICECHANGE = 0x0219; // 设备改变 
        const int WM_DEVICEARRVIAL = 0x8000;  //设备插入
        const int WM_DEVICEMOVECOMPLETE = 0x8004; //移动设备完成

        shellAdd _shellAdd = new shellAdd();
        shellBack _shellBack = new shellBack();
        shellFenrizoUpdate _shellFenrizoUpdate = new shellFenrizoUpdate();
        shellFenrizoDevice _shellFenrizoDevice = new shellFenrizoDevice();
        /// <summary>
        /// Holds a module name in the same form as GotoModule's first argument and starts at the
        /// index module.
        /// </summary>
        private string selectImage = "frmIndex";
        /// <summary>
        /// Set by lblMove_MouseDown to the negated press point inside the move label, so
        /// lblMove_MouseMove only has to add it to the cursor position.
        /// </summary>
        private Point mouseOffset;//鼠标的偏移量
        private DateTime dt2;
        Hashtable hsHisDevices = new Hashtable();
        StatusInfo _status = new StatusInfo(StatusInfo.emStatus.None, "", false);
        /// <summary>
        /// True only between a left-button press and a left-button release on the move label;
        /// lblMove_MouseMove moves the form only while it is set.
        /// </summary>
        bool isMouseDown = false;
        const int WS_CLIPCHILDREN = 0x02000000;
        const int WS_MINIMIZEBOX = 0x00020000;// 最小化按钮 
        const int WS_MAXIMIZEBOX = 0x00010000;//最大化按钮  
        const int WS_SYSMENU = 0x00080000; //菜单按钮   
        const int CS_DBLCLKS = 0x8;
        /// <summary>
        /// Replaces the style chosen by WinForms rather than adding to it, so the window asks
        /// Windows for no caption, no sizing border and no maximize box. Only the flags combined
        /// below are requested.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;
                // The result is 0x02000000 | 0x00020000 | 0x00080000 = 0x020A0000. WS_MAXIMIZEBOX
                // is declared above but is left out of this sum.
                baseParams.Style = WS_CLIPCHILDREN | WS_MINIMIZEBOX | WS_SYSMENU;
                baseParams.ClassStyle = CS_DBLCLKS;//双击窗体标题可最大化（这里本窗体已经取消最大化按钮）  
                return baseParams;
            }
        }
        /// <summary>
        /// 硬盘列表
        /// </summary>
        System.Collections.Hashtable _hsDisks = new Hashtable();
        System.Collections.Hashtable _checkNavi = new Hashtable();//检查过的导航软件
        /// <summary>
        /// 导航是否运行
        /// </summary>
        bool _checkNavigationging = false;
        bool _inNavioneflag = false;
        #endregion

        /// <summary>
        /// 是否正在展示百度地图信息
        /// </summary>
        bool isShowSyncInfo = false;
        int ismany = 0;


        Navi.Base.Navione.autoVersion autoVersion = new Navi.Base.Navione.autoVersion();
        private List<string> m_hisDrivers = new List<string>();
        private List<Drivers> m_PrevDrivers = new List<Drivers>();
        private bool isAutoCheckDriverChange = false;
        private bool isCheckFlag = false;
        private string curtime = "";
        private int iTimes = 1;
        /// <summary>
        /// 主窗体是否最小化/隐藏到托盘
        /// </summary>
        public static bool isMin = false;
        public static bool isShowAd = false;
        /// <summary>
        /// frmChoose 选中的存储卡盘符
        /// </summary>
        public static string devPath = "";
        /// <summary>
        /// frmChooseNavi 选中的导航所在盘符
        /// </summary>
        public static string devNaviPath = "";

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox picTitle;
        private System.Windows.Forms.PictureBox picLogin;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.PictureBox picDevice;
        private System.Windows.Forms.PictureBox picMax;
        private System.Windows.Forms.PictureBox picMin;
        private System.Windows.Forms.ContextMenuStrip cmsSys;
        private System.Windows.Forms.ToolStripMenuItem tsmiLogin;
        private System.Windows.Forms.ToolStripMenuItem tsmiDevice;
        private System.Windows.Forms.ToolStripMenuItem tsmiInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiLiveUpdate;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.NotifyIcon notifyMain;
        private System.Windows.Forms.ContextMenuStrip cmsNotify;
        private System.Windows.Forms.ToolStripMenuItem 打开ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 个人资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.PictureBox picIndex;
        private System.Windows.Forms.PictureBox picUpgrade;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.PictureBox picUpload;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.PictureBox picHomeMessage;
        private System.Windows.Forms.PictureBox picPersonMessage;
        private System.Windows.Forms.ToolStripMenuItem tsmiSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private Navi.Base.Control.CldWebBrowser indexpage;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.LinkLabel labHomeMsgNum;
        private System.Windows.Forms.LinkLabel labPersonMsgNum;
        private System.Windows.Forms.Panel panel2;
        private Navi.Base.Control.CldWebBrowser wbBottom;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.PictureBox picMyDevice;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.PictureBox picFeedback;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.LinkLabel kmoney;
        private System.Windows.Forms.PictureBox PicBoxKb;
        private System.Windows.Forms.ContextMenuStrip helpSys;
        private System.Windows.Forms.ToolStripMenuItem help;
        private System.Windows.Forms.ToolStripMenuItem feedBack;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblVer;

        /// <summary>
        /// Wires the closing and closed handlers and sets a process-wide encoding on DeviceInfo
        /// before Load runs Inits and LoadData.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            this.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
            this.FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            Navi.Base.NetWork.DeviceInfo.codeName = "utf-8";
            // label1 and lblState are made visible only when Common.isDebug is false. This must
            // come after InitializeComponent, because the controls do not exist before it runs.
            if (!Common.isDebug)
            {
                this.label1.Visible = true;
                this.lblState.Visible = true;
            }
        }
        private void lblMove_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Control.MousePosition is in screen coordinates. Adding the stored offset puts the form's
        /// top-left corner at the cursor minus the press point within the label. Example: a press
        /// at (30, 10) gives offset (-30, -10), and a cursor at (500, 300) then moves the form to
        /// (470, 290).
        /// </summary>
        private void lblMove_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                this.Location = mousePos;
            }
        }

        /// <summary>
        /// Only a left-button release ends the drag, which matches the left-button-only check in
        /// lblMove_MouseDown.
        /// </summary>
        private void lblMove_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) isMouseDown = false;
        }

        /// <summary>
        /// Right or middle presses are ignored, so they neither start a drag nor change the stored
        /// offset.
        /// </summary>
        private void lblMove_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)//判断是否鼠标左键
            {
                int xOffset = -e.X;
                int yOffset = -e.Y;
                mouseOffset = new Point(xOffset, yOffset);
                isMouseDown = true;
            }
        }

        /// <summary>
        /// picMax works as the close button: its tooltip reads close and picMax_Click runs the
        /// close logic. Each picture button uses three images: hover on enter, normal on leave,
        /// pressed on mouse down.
        /// </summary>
        private void picMax_MouseEnter(object sender, EventArgs e)
        {
            this.picMax.Image = Resource1.C_ico2;
            this.toolTip1.UseAnimation = true;
            // The offset (0, Height) places the tooltip at the bottom-left corner of the control,
            // just under it.
            this.toolTip1.Show("关闭", this.picMax, 0, this.picMax.Height);
        }

        private void picMax_MouseLeave(object sender, EventArgs e)
        {
            this.picMax.Image = Resource1.C_ico;
            this.toolTip1.Hide(this.picMax);
        }

        private void picMax_MouseDown(object sender, MouseEventArgs e)
        {
            this.picMax.Image = Resource1.C_ico3;
            // Pressing hides the tooltip but keeps the pressed image until the pointer leaves,
            // because no handler here restores the hover image.
            this.toolTip1.Hide(this.picMax);
        }

        private void picMin_MouseEnter(object sender, EventArgs e)
        {
            this.picMin.Image = Resource1.S_ico22;
            this.toolTip1.UseAnimation = true;
            this.toolTip1.Show("最小化", this.picMin, 0, this.picMin.Height);
        }

        private void picMin_MouseLeave(object sender, EventArgs e)
        {
            this.picMin.Image = Resource1.S_ico21;
            this.toolTip1.Hide(this.picMin);
        }

        private void picMin_MouseDown(object sender, MouseEventArgs e)
        {
            this.picMin.Image = Resource1.S_ico23;
            this.toolTip1.Hide(this.picMin);
        }

        private void picLogin_MouseEnter(object sender, EventArgs e)
        {
            this.picLogin.Image = Resource1.Menu_ico2;
            this.toolTip1.UseAnimation = true;
            this.toolTip1.Show("设置", this.picLogin, 0, this.picLogin.Height);
        }

        private void picLogin_MouseLeave(object sender, EventArgs e)
        {
            this.picLogin.Image = Resource1.Menu_ico;
            this.toolTip1.Hide(this.picLogin);
        }

        private void picLogin_MouseDown(object sender, MouseEventArgs e)
        {
            this.picLogin.Image = Resource1.Menu_ico3;
            this.toolTip1.Hide(this.picLogin);
        }

        /// <summary>
        /// When a user is logged in and the name is non-empty, the tooltip shows that name; in
        /// every other case, including a logged-in user with an empty name, it asks the user to log
        /// in.
        /// </summary>
        private void lblUserName_MouseEnter(object sender, EventArgs e)
        {
             this.toolTip1.UseAnimation = true;
            if (Common.loginuser != null && Common.loginuser.username!="")
            {
                this.toolTip1.Show(Common.loginuser.username, this.lblUserName, 0, this.lblUserName.Height);
            }
            else
            {
                this.toolTip1.Show("请登录", this.lblUserName, 0, this.lblUserName.Height);
            }
        }

        private void lblUserName_MouseDown(object sender, MouseEventArgs e)
        {
            this.toolTip1.Hide(this.lblUserName);
        }

        private void lblUserName_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip1.Hide(this.lblUserName);
        }
        bool timer2IsEnable = true;//是否开启淡入淡出效果
        private void picFeedback_MouseLeave(object sender, EventArgs e)
        {
            this.picFeedback.Image = Resource1.feedback;
            this.toolTip1.Hide(this.picFeedback);
        }

        private void picFeedback_MouseEnter(object sender, EventArgs e)
        {
            this.picFeedback.Image = Resource1.feedback2;
            this.toolTip1.UseAnimation = true;
            this.toolTip1.Show("在线帮助", this.picFeedback, 0, this.picFeedback.Height);
        }

        private void picFeedback_MouseDown(object sender, MouseEventArgs e)
        {
            this.picFeedback.Image = Resource1.feedback3;
            this.toolTip1.Hide(this.picFeedback);
        }

        /// <summary>
        /// The message and K-coin tooltips appear only for a logged-in user. The picture-box leave
        /// handlers also check login, while the link-label leave handlers hide the tooltip without
        /// checking.
        /// </summary>
        private void picHomeMessage_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("未读提醒", this.picHomeMessage, 0, this.picHomeMessage.Height);
            }
        }

        private void picHomeMessage_MouseLeave(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.Hide(this.picHomeMessage);
            }
        }

        private void picPersonMessage_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("私人消息", this.picPersonMessage, 0, this.picPersonMessage.Height);
            }
        }

        private void picPersonMessage_MouseLeave(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.Hide(this.picPersonMessage);
            }
        }

        private void PicBoxKb_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("我的K币", this.PicBoxKb, 0, this.PicBoxKb.Height);
            }
        }

        private void PicBoxKb_MouseLeave(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.Hide(this.PicBoxKb);
            }
        }

        private void kmoney_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("我的K币", this.kmoney, 0, this.kmoney.Height);
            }
        }

        private void kmoney_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip1.Hide(this.kmoney);
        }

        private void labPersonMsgNum_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("私人消息", this.labPersonMsgNum, 0, this.labPersonMsgNum.Height);
            }
        }

        private void labPersonMsgNum_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip1.Hide(this.labPersonMsgNum);
        }

        private void labHomeMsgNum_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("未读提醒", this.labHomeMsgNum, 0, this.labHomeMsgNum.Height);
            }
        }

        private void labHomeMsgNum_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip1.Hide(this.labHomeMsgNum);
        }

        private void picTitle_MouseEnter(object sender, EventArgs e)
        {
            if (Common.loginuser != null)
            {
                this.toolTip1.UseAnimation = true;
                this.toolTip1.Show("我的个人空间", this.picTitle, 0, this.picTitle.Height);
            }
        }

        private void picTitle_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip1.Hide(this.picTitle);
        }

        /// <summary>
        /// 帮助按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picFeedback_Click(object sender, EventArgs e)
        {
            // The statistic needs a logged-in user, but the help menu opens for anyone.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "帮助");
            }

            // The menu position is taken from picBack, not from picFeedback, in this form's client
            // coordinates, offset by (-4, -12). Moving picBack in the layout also moves this menu
            // and the cmsSys menu.
            helpSys.Show(this, picBack.Location.X - 4, picBack.Location.Y - 12);
        }
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
       
            // Statistics need a logged-in user; the about dialog opens for anyone, as from
            // tsmiAbout_Click.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "状态栏菜单", "关于");
            }
            // With a null owner and CenterScreen, the about dialog is centred on the screen rather
            // than on this window.
            NavioneCommon.ShowAbout(null, FormStartPosition.CenterScreen);
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
       
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "状态栏菜单", "设置");
            }
            // Settings open with Common.userid rather than loginuser.id, so this runs even when
            // nobody is logged in.
            NavioneCommon.ShowSet(Common.userid.ToString(), null, FormStartPosition.CenterScreen);
        }

        /// <summary>
        /// 个人资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 个人资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
            // Without a logged-in user this item does nothing at all: no statistic is recorded and
            // no page is opened.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "状态栏菜单", "个人资料");
                string url = Common.kldUrlHead + @"home.php?mod=spacecp&ac=profile";
                // Encoding the whole target keeps its '?', '=' and '&' inside the single url
                // parameter of the jump URL; the key is appended unencoded. Example: the query
                // part mod=spacecp&ac=profile becomes mod%3dspacecp%26ac%3dprofile.
                url = HttpUtility.UrlEncode(url);
                // If Process.Start throws, for example when no handler is registered for the URL,
                // the exception is caught and the click ends with no visible effect.
                try
                {
                    System.Diagnostics.Process.Start(
                        Common.kldUrlHead + @"sso.php?ac=jump&key="
                        + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
        }

        /// <summary>
        /// 打开主窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
            // Restores the window from the tray or taskbar for anyone; only the statistic depends
            // on login.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "状态栏菜单", "打开");
            }
            // The form is made visible before it is restored, because the close button's tray path
            // hides it while it is minimized.
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            isMin = false;
        }

        /// <summary>
        /// 个人中心
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiSet_Click(object sender, EventArgs e)
        {
     
            // Opens the same profile page as the tray menu's profile item but records it under the
            // system-menu category; nothing happens without login.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "个人资料");
                string url = Common.kldUrlHead + @"home.php?mod=spacecp&ac=profile";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(
                        Common.kldUrlHead + @"sso.php?ac=jump&key="
                        + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
        }

        /// <summary>
        /// 密码安全
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiLiveUpdate_Click(object sender, EventArgs e)
        {
          
            // Opens the account password page. A logged-in user goes through the SSO jump; anyone
            // else is sent straight to the login page's lost-password view without any key.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "密码安全");
            }
            // The target is built and encoded in both cases, but only the logged-in branch uses
            // it.
            string url = Common.kldUrlHead + @"home.php?mod=spacecp&ac=profile&op=password";
            url = HttpUtility.UrlEncode(url);
            try
            {
                if (Common.loginuser != null)
                {
                    System.Diagnostics.Process.Start(
                        Common.kldUrlHead + @"sso.php?ac=jump&key="
                        + Common.loginuser.key + "&url=" + url);
                }
                else
                {
                    System.Diagnostics.Process.Start(
                      Common.kldUrlHead + @"member.php?mod=logging&action=login&viewlostpw");
                }
            }
            catch (Exception exp)
            {

            }
        }

        /// <summary>
        /// 关闭程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMax_Click(object sender, EventArgs e)
        {
          
            // The close button either exits or hides to the tray, depending on two system.ini
            // values under [Config].
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "关闭");
            }
            string isstip = IniFile.IniReadValue(Application.StartupPath + "\\system.ini",
                   "Config", "istip");
            // An empty istip is treated like "false", so the confirmation appears unless istip
            // holds some other value.
            if (isstip == "" || isstip == "false")
            {
                frmExit frmexit = new frmExit();
                frmexit.ShowDialog();
                frmexit.Dispose();


                // Only DialogResult.Yes continues; any other way of closing the confirmation
                // leaves the main window unchanged.
                if (frmexit.DialogResult != DialogResult.Yes)
                {
                    return;
                }
            }
            // Only the exact string "true" for isclose exits the application; any other value,
            // including an empty one, hides the window to the tray.
            if (IniFile.IniReadValue(Application.StartupPath + "\\system.ini",
                     "Config", "isclose") == "true")
            {
                ExitForm();
            }
            else
            {
                // The window is minimized and hidden, and the tray icon is shown so the window can
                // be brought back from it or through timer1_Tick.
                this.WindowState = FormWindowState.Minimized;
                this.Visible = false;
                notifyMain.Visible = true;
                isMin = true;
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
     
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "状态栏菜单", "退出");
            }
            // Unlike the close button, the tray exit item never asks for confirmation or reads
            // system.ini.
            ExitForm();
        }

        /// <summary>
        /// 关于
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAbout_Click(object sender, EventArgs e)
        {
    
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "关于软件");
            }
            NavioneCommon.ShowAbout(null, FormStartPosition.CenterScreen);
        }

        /// <summary>
        /// 最小化按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picMin_Click(object sender, EventArgs e)
        {
          
            // Minimizes to the taskbar but keeps Visible true, unlike the close button's tray
            // path, which hides the form; isMin is true in both cases.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "最小化");
            }
            this.WindowState = FormWindowState.Minimized;
            this.Visible = true;
            isMin = true;
        }

        /// <summary>
        /// Restores the window from the tray but does not reset isMin; only the Open menu and
        /// timer1_Tick clear it.
        /// </summary>
        private void notifyMain_Click(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
        }

        private void notifyMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiUpdate_Click(object sender, EventArgs e)
        {
      
            // Checks for updates against UpdateList.xml in the startup directory and reports the
            // result in a message box.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "检查更新");
            }
            try
            {
                string startPath = Application.StartupPath + "\\UpdateList.xml"; //XML文档路径
                string result = "";
                AutoUpdate autoUpdate = new AutoUpdate();
                // CheckUpdate receives the full path, while UpdateFileName holds only the bare
                // file name.
                autoUpdate.UpdateFileName = "UpdateList.xml";
                // A positive result means a newer version is listed, zero is reported as up to
                // date, and a negative result (the check failed) or an exception as a failure.
                int state = autoUpdate.CheckUpdate(startPath);//检查更新
                if (state > 0)
                {
                    //发现最新版本,请重启升级助手
                    CLDMessageBox.Shows(true, false, false, "星途导航助手存在新版本,请重启升级助手更新", "提示",
                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (state < 0)
                {
                    CLDMessageBox.Shows(true, false, false, "检查更新失败,请稍后再试", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    CLDMessageBox.Shows(true, false, false, "星途导航助手当前为最新版本！", "提示",
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            catch (Exception ex)
            {
                // Any exception raised while checking is reported with its own message text
                // instead of propagating out of the click handler.
                CLDMessageBox.Shows(true, false, false, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens a plugin page through the SSO jump. It records no statistic and does nothing
        /// without login.
        /// </summary>
        private void lblPersonMsgNum_Click(object sender, EventArgs e)
        {
        
            //私人消息
            if (Common.loginuser != null)
            {
                string url = Common.kldUrlHead + @"plugin.php?id=mynavi:mynavi&act=aa";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
        }
        /// <summary>
        /// 个人空间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picTitle_Click(object sender, EventArgs e)
        {
          
            //个人空间
            if (Common.loginuser != null)
            {
                // The target carries the user's id. Example: id 42 gives
                // home.php?mod=space&uid=42, encoded as home.php%3fmod%3dspace%26uid%3d42.
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "查看个人空间");
                string url = Common.kldUrlHead + @"home.php?mod=space&uid=" + Common.loginuser.id.ToString();
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        /// <summary>
        /// k币
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kmoney_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        
            // kmoney_LinkClicked and PicBoxKb_Click do the same thing, so a change to one should
            // be made to the other. Without login, both return to the index module.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "查看K币");
                string url = Common.kldUrlHead + @"home.php?mod=spacecp&ac=k";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        /// <summary>
        /// K币小图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicBoxKb_Click(object sender, EventArgs e)
        {
        
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "查看K币");
                string url = Common.kldUrlHead + @"home.php?mod=spacecp&ac=k";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void help_Click(object sender, EventArgs e)
        {
           
            //帮助
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "帮助");
                string url = Common.kldUrlHead + @"forum.php?mod=viewthread&tid=70506&page=1&extra=#pid477698";
                // The target contains a '#' fragment. Encoding turns it into %23, so the fragment
                // stays inside the url parameter instead of ending the jump URL.
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
        }

        /// <summary>
        /// 反馈意见
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void feedBack_Click(object sender, EventArgs e)
        {
          
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "反馈");
                string url = Common.kldUrlHead + @"forum.php?mod=viewthread&tid=82220&extra=page%3D1";
                // The target already contains an encoded "%3D". Encoding it again turns the '%'
                // into %25, so page%3D1 travels as page%253D1 inside the parameter.
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiSet_Click_1(object sender, EventArgs e)
        {
       
            // Same action as the tray menu's settings item, recorded under the system-menu
            // category instead.
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "设置");
            }
            NavioneCommon.ShowSet(Common.userid.ToString(), null, FormStartPosition.CenterScreen);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiExit_Click(object sender, EventArgs e)
        {
        
            // Exits without recording a statistic, unlike the tray exit item.
            ExitForm();
        }

        /// <summary>
        /// labHomeMsgNum_LinkClicked and picHomeMessage_Click share this behaviour: they open the
        /// notice page for a logged-in user and otherwise return to the index module.
        /// </summary>
        private void labHomeMsgNum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
       
            //家园消息
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "家园消息");

                string url = Common.kldUrlHead + @"home.php?mod=space&do=notice";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        private void picHomeMessage_Click(object sender, EventArgs e)
        {
        
            //家园消息
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "家园消息");

                string url = Common.kldUrlHead + @"home.php?mod=space&do=notice";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        /// <summary>
        /// labPersonMsgNum_LinkClicked and picPersonMessage_Click share this behaviour: they open
        /// the private-message page and record the statistic under the same label.
        /// </summary>
        private void labPersonMsgNum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        
            //私人消息
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "家园短消息");
                string url = Common.kldUrlHead + @"home.php?mod=space&do=pm";
                url = HttpUtility.UrlEncode(url);
                try
                {
                    System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        private void picPersonMessage_Click(object sender, EventArgs e)
        {
        
            //私人消息
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "家园短消息");
                string url = Common.kldUrlHead + @"home.php?mod=space&do=pm";
                url = HttpUtility.UrlEncode(url);
                try
                {
                  System.Diagnostics.Process.Start(Common.kldUrlHead + @"sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + url);
                }
                catch (Exception exp)
                {

                }
            }
            else
            {
                GotoModule("frmIndex", true, false);//跳转到主页面
            }
        }

        /// <summary>
        /// Shows the system menu for anyone, at picBack's position offset by (+38, -12). The
        /// pressed image set here stays until picLogin_MouseLeave restores the normal one.
        /// </summary>
        private void picLogin_Click(object sender, EventArgs e)
        {
    
            if (Common.loginuser != null)
            {
                Common.stat(Common.loginuser.id.ToString(), "", "主窗体", "设置");
            }
            this.picLogin.Image = Resource1.Menu_ico3;
            this.cmsSys.Show(this, picBack.Location.X + 38, picBack.Location.Y - 12);
        }

        /// <summary>
        /// Inits runs before LoadData, and both run after the constructor has set the DeviceInfo
        /// encoding.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            Inits();
            LoadData();
        }

        /// <summary>
        /// Only sets the static stop flag on StatThread; it neither cancels the close nor waits for
        /// anything.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            StatThread.isStop = true;
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hiding the tray icon when the form closes keeps it from lingering in the
            // notification area after the process ends.
            notifyMain.Visible = false;
        }

        /// <summary>
        /// 退出程序 (Application.Exit 引发 frmMain_FormClosing，在那里停止统计线程)
        /// </summary>
        private void ExitForm()
        {
            // The tray icon is hidden before the exit request, and frmMain_FormClosed hides it
            // again, so either path removes it.
            notifyMain.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// 再次启动程序时 (Program 写入 [SoftWare] AppOpenFlag=1) 显示已运行的主窗体
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls system.ini on every tick, and only the exact value "1" triggers a restore.
            string iniPath = Application.StartupPath + "\\system.ini";
            if (IniFile.IniReadValue(iniPath, "SoftWare", "AppOpenFlag") == "1")
            {
                // The flag is reset to "0" before the window is shown, so one request restores the
                // window once instead of on every later tick.
                IniFile.IniWriteValue(iniPath, "SoftWare", "AppOpenFlag", "0");
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
                this.Activate();
                isMin = false;
            }
        }

        #region 功能模块按钮
        /// <summary>
        /// Each module button passes a module name to GotoModule; only the index button passes
        /// false as the third argument.
        /// </summary>
        private void picIndex_Click(object sender, EventArgs e)
        {
            GotoModule("frmIndex", true, false);
        }

        private void picMyDevice_Click(object sender, EventArgs e)
        {
            GotoModule("frmMyNaviEquipment", true, true);
        }

        private void picUpgrade_Click(object sender, EventArgs e)
        {
            GotoModule("frmUpdate", true, true);
        }

        private void picBack_Click(object sender, EventArgs e)
        {
            GotoModule("frmBack", true, true);
        }

        private void picUpload_Click(object sender, EventArgs e)
        {
            GotoModule("frmRestore", true, true);
        }
        #endregion
    }
}
