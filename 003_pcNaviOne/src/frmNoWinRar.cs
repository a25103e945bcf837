/*
 * Small message dialog whose default text says a required program is missing, with a link that
 * opens its download page in the browser. The close button and the close picture both just close
 * the form, and they swap their images on hover, press and leave. Callers can replace the caption
 * and main message through ShowMsg and attach a DeviceInfo through inDevice, which this form
 * itself never reads. At Load, the maximize and minimize boxes the designer turns on are switched
 * off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Navi.Base.Control;
using Navi.Base.NetWork;
using System.Diagnostics;
using Navi.Base.Method;


namespace pcNaviOne
{
    public partial class frmNoWinRar : Navi.Base.Control.NaviForm
    {

        public frmNoWinRar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Passing true disables Msgtimer, which the designer enables with a 1000 ms interval.
        /// </summary>
        public frmNoWinRar(bool hiddenAutoClose)
        {
            InitializeComponent();
            if (hiddenAutoClose)
            {
                this.Msgtimer.Enabled = false;
            }
        }
        

        private DeviceInfo m_inDevice;
        public DeviceInfo inDevice
        {
            get
            {
                return m_inDevice;
            }
            set
            {
                m_inDevice = value;
            }
        }
        /// <summary>
        /// 显示消息接口
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="title"></param>
        public void ShowMsg(string title, string msg)
        {
            this.Text = title;
            this.lblMsg.Text = msg;
        }
        /// <summary>
        /// Runs from the Load event, so it overrides the designer setting of true for both boxes.
        /// </summary>
        private void Inits()
        {
            this.MaximizeBox = false;
            this.MinimizeBox = false;

        }
        private void LoadData()
        {
            this.Left = (System.Windows.Forms.SystemInformation.WorkingArea.Width - this.Width);
            this.Top = (System.Windows.Forms.SystemInformation.WorkingArea.Height - this.Height);
        }

        private int m_Times = 3;//显示消息窗口的提示时间

        #region 事件
        /// <summary>
        /// 窗体的Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmNoWinRar_Load(object sender, EventArgs e)
        {
            Inits();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Msgtimer_Tick(object sender, EventArgs e)
        {
           
        }
        #endregion

        /// <summary>
        /// btnLogin shows login_03 when idle, login_06 while hovered and login_08 while pressed.
        /// Leaving the button restores login_03.
        /// </summary>
        private void btnLogin_MouseEnter(object sender, EventArgs e)
        {
            btnLogin.BackgroundImage = Resource1.login_06;
        }

        private void btnLogin_MouseDown(object sender, MouseEventArgs e)
        {
            btnLogin.BackgroundImage = Resource1.login_08;
        }

        private void btnLogin_MouseLeave(object sender, EventArgs e)
        {
            btnLogin.BackgroundImage = Resource1.login_03;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the address through the shell, which normally starts the default browser.
                // Any exception, such as no browser being registered, is swallowed.
                System.Diagnostics.Process.Start(
                    "http://www.winrar.com.cn/download.htm");
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        /// <summary>
        /// The close picture follows the same pattern: cr01 when idle, cr02 while hovered, cr03
        /// while pressed.
        /// </summary>
        private void btnExit_MouseDown(object sender, MouseEventArgs e)
        {
            btnExit.Image = Resource1.cr03;
        }

        private void btnExit_MouseEnter(object sender, EventArgs e)
        {
            btnExit.Image = Resource1.cr02;
        }

        private void btnExit_MouseLeave(object sender, EventArgs e)
        {
            btnExit.Image = Resource1.cr01;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
