/*
 * On load it hands the registration URL, built from Common.urlhead, to the shell, and its link
 * asks Common.ChangeForm to swap back to the login panel.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace pcNaviOne
{
    /// <summary>
    /// 注册面板: frmLoginMain shows it on Common.ChangeForm("frmRegister"); it opens the site's register page.
    /// </summary>
    public partial class frmRegister : Form
    {
        public frmRegister()
        {
            InitializeComponent();
        }

        private void frmRegister_Load(object sender, EventArgs e)
        {
            // Launch errors are swallowed, so the panel and its hint text still show.
            try
            {
                Process.Start(Common.urlhead + "member.php?mod=register");
            }
            catch (Exception)
            {
            }
        }

        private void llLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Common.ChangeForm("frmLoginin");
        }
    }
}
