/*
 * Logs a user in from the home-page panel. Loging checks the password field and sends the account
 * and a transformed password to the login API. On success it saves the credentials to an encrypted
 * file, records the auto-login choice, stores the user in Common and switches the panel to the
 * device form. Clicking the login image and pressing Enter in the password box both log a stat
 * event and then call Loging. The links open registration or the lost-password page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Navi.Base.NetWork;
using Navi.Base.Control;
using Navi.Base.Method;

namespace pcNaviOne
{
    /// <summary>
    /// 首页登录面板: frmLoginMain shows it in its panelMain and it logs in as frmLogin does.
    /// </summary>
    public partial class frmLoginin : Form
    {
        MyNaviInfo info = new MyNaviInfo();
        /// <summary>
        /// Plain temporary file that is encrypted into navi.cld and then deleted.
        /// </summary>
        string enfilepath = Application.StartupPath + "\\naviInfo.cld";
        string denfilepath = Application.StartupPath + "\\navi.cld";

        public frmLoginin()
        {
            InitializeComponent();
        }

        private void Loging()
        {
            // Only the password is checked for emptiness, so an empty account still goes to the
            // server.
            if (txtPassWord.Text.Trim() == "")
            {
                CLDMessageBoxOk.Shows(true, false, 0, "请输入密码！", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                string account = txtUserName.Text.Trim();
                // The server receives the output of CLDMethod.GetPassword, while the saved
                // credentials keep the trimmed text as typed.
                string pass = CLDMethod.GetPassword(txtPassWord.Text.Trim(), Common.urlhead);
                UserInfo l_user = new UserInfo();
                ResultInfo result = l_user.Login(Common.ApiUrl + "ac=login", account, pass);
                // Result 1 means success, 0 a rejected account or password, and any other code a
                // server or network error, as the messages show.
                if (result.Result == 1)
                {
                    MyNaviInfo.tagUser_Info user_Info = new MyNaviInfo.tagUser_Info();
                    user_Info.strUserName = account;
                    user_Info.strPassWord = txtPassWord.Text.Trim();
                    user_Info.strCount = 20;
                    l_user.password = txtPassWord.Text.Trim();
                    // Any error here is ignored, so the login still completes without saved
                    // credentials.
                    try
                    {
                        //保存当前登录用户信息，下次启动时自动登录读取
                        File.WriteAllBytes(enfilepath, info.GetBytesByNaviInfo(info, user_Info));
                        MyNaviInfo.EncryptFile(enfilepath, denfilepath, "CFG_FILE_KEY_PLACEHOLDER");
                        File.Delete(enfilepath);
                    }
                    catch
                    { }
                    IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "itemlogin", cbAutoLogin.Checked ? "true" : "false");

                    // The session user is stored in Common before the device list is refreshed and
                    // the panel switches to frmMacInfo.
                    Common.loginuser = l_user;
                    Common.Devices = Common.RefreshDevice();
                    Common.ChangeForm("frmMacInfo");
                    Common.GetDeviceIfno();
                    Common.UserLogin();
                }
                else if (result.Result == 0)
                {
                    CLDMessageBoxOk.Shows(true, false, 0, "帐号或密码错误，请重新输入.", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    CLDMessageBoxOk.Shows(true, false, 0, "服务器或网络异常，请稍后再试", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception)
            {
                CLDMessageBoxOk.Shows(true, false, 0, "服务器或网络异常，请稍后再试", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void picLogin_Click(object sender, EventArgs e)
        {
            Common.stat("", "", "首页登录", "登录");
            Loging();
        }

        private void txtPassWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 13 is the character code of the Enter key.
            if (e.KeyChar == 13)
            {
                Common.stat("", "", "首页登录", "回车登录");
                Loging();
            }
        }

        private void llReg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Common.stat("", "", "首页登录", "注册");
            Common.ChangeForm("frmRegister");
        }

        private void llRemerber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Common.stat("", "", "首页登录", "忘记密码");
            // Any failure to open the browser is ignored.
            try
            {
                Process.Start(Common.kldUrlHead + "?ac=login&viewlostpw");
            }
            catch (Exception)
            {
            }
        }

        #region 按钮动态图
        /// <summary>
        /// These handlers swap in the pressed, hover and normal images; MouseLeave restores
        /// loginbtn01, which is the designer's initial image.
        /// </summary>
        private void picLogin_MouseDown(object sender, MouseEventArgs e)
        {
            picLogin.BackgroundImage = Resource1.loginbtn03;
        }

        private void picLogin_MouseEnter(object sender, EventArgs e)
        {
            picLogin.BackgroundImage = Resource1.loginbtn02;
        }

        private void picLogin_MouseLeave(object sender, EventArgs e)
        {
            picLogin.BackgroundImage = Resource1.loginbtn01;
        }
        #endregion
    }
}
