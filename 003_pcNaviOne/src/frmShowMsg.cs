/*
 * Shows a borderless topmost notice at the bottom right of the working area. It closes after
 * m_Times ticks of the 1000 ms Msgtimer, or when the exit picture is clicked.
 */
using System;
using System.Windows.Forms;

namespace pcNaviOne
{
    /// <summary>
    /// 右下角提示消息，几秒后自动关闭
    /// </summary>
    public partial class frmShowMsg : Form
    {
        private int m_Times = 3;//显示消息窗口的提示时间

        public frmShowMsg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示消息接口
        /// </summary>
        public void ShowMsg(string title, string msg)
        {
            this.Text = title;
            this.lblTitle.Text = title;
            this.lblMsg.Text = msg;
        }

        private void frmShowMsg_Load(object sender, EventArgs e)
        {
            this.Left = (System.Windows.Forms.SystemInformation.WorkingArea.Width - this.Width);
            this.Top = (System.Windows.Forms.SystemInformation.WorkingArea.Height - this.Height);
        }

        private void Msgtimer_Tick(object sender, EventArgs e)
        {
            // The designer enables the timer, so counting starts when the form is built. With 3,
            // it closes on the third tick, about three seconds later, and stops the timer first so
            // no further tick runs.
            m_Times--;
            if (m_Times <= 0)
            {
                Msgtimer.Enabled = false;
                this.Close();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
