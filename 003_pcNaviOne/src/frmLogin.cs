/*
 * Runs the borderless login dialog. The typed password is converted with CLDMethod.GetPassword and
 * sent to the login API, and the numeric result picks between success, wrong-credential and
 * network messages. On success it prunes saved navigation entries to those in Common.Devices,
 * writes them with the user record to naviInfo.cld, encrypts that into navi.cld, records the
 * remember-password choice in system.ini, publishes the user to Common and closes with
 * DialogResult.OK. Callers can preset username to lock the name box, set isMsg to show a success
 * message, or set isCheckUser to only verify credentials.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Web;
using Navi.Base.NetWork;
using Navi.Base.Control;
using Navi.Base.Method;

namespace pcNaviOne
{
    public partial class frmLogin : Form
    {
        /// <summary>
        /// Saved navigation entries. Its NaviInfo list may be null, in which case Loging replaces
        /// the whole object before pruning.
        /// </summary>
        MyNaviInfo info = new MyNaviInfo();
        private bool isMouseDown = false;
        /// <summary>
        /// Intermediate file. Loging writes the raw bytes here, passes this path as the first
        /// argument to MyNaviInfo.EncryptFile, then deletes it, so after success only the file at
        /// denfilepath remains.
        /// </summary>
        string enfilepath = Application.StartupPath + "\\naviInfo.cld";
        string denfilepath = Application.StartupPath + "\\navi.cld";
        /// <summary>
        /// Preset by the caller through the username setter. When non-empty, the name box is locked
        /// at load, Loging reports a rejected login as a password error, and the forgot-password
        /// link opens the plain lost-password page.
        /// </summary>
        private string _username = "";
        private bool _isMsg = false;
        private bool _isCheckUser = false;

        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading this property copies the text box value into _username, so any read changes what
        /// Loging and the forgot-password link see. For example, reading it while the box holds
        /// "abc" makes _username "abc".
        /// </summary>
        public string username
        {
            get
            {
                _username = txtUserName.Text;
                return _username;
            }
            set { _username = value; }
        }

        public bool isMsg
        {
            get { return _isMsg; }
            set { _isMsg = value; }
        }

        /// <summary>
        /// When true, a successful login only closes the dialog with OK. Nothing is saved and
        /// Common.loginuser is left unchanged.
        /// </summary>
        public bool isCheckUser
        {
            get { return _isCheckUser; }
            set { _isCheckUser = value; }
        }

        private void Loging()
        {
            // Only an empty password is rejected here. An empty user name still goes to the
            // server.
            if (txtPassWord.Text.Trim() == "")
            {
                CLDMessageBoxOk.Shows(true, false, 0, "请输入密码！", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                string account = txtUserName.Text.Trim();
                string pass = txtPassWord.Text.Trim();

                // Only the value sent to the server is converted. The saved user_Info keeps the
                // trimmed text as typed when the password is remembered.
                pass = CLDMethod.GetPassword(pass, Common.urlhead);
                Navi.Base.NetWork.UserInfo l_user = new Navi.Base.NetWork.UserInfo();
                // Result 1 means success and 0 means rejected credentials. Any other code is
                // reported as a server or network failure, as is any exception thrown in this
                // block.
                Navi.Base.NetWork.ResultInfo result = l_user.Login(Common.ApiUrl + "ac=login", account, pass);
                if (result.Result == 1)
                {
                    if (_isCheckUser)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                        return;
                    }
                    
                    MyNaviInfo.tagUser_Info user_Info = new MyNaviInfo.tagUser_Info();
                    user_Info.strUserName = txtUserName.Text.Trim();
                    // The password is saved only when the user chose to remember it.
                    user_Info.strPassWord = cbPwd.Checked ? txtPassWord.Text.Trim() : "";
                    user_Info.strCount = 20;

                    // The session object keeps the trimmed text as typed, not the converted value
                    // sent to the server.
                    l_user.password = txtPassWord.Text.Trim();
                    if (info == null || info.NaviInfo == null)
                    {
                        info = new MyNaviInfo();
                        info.NaviInfo = new List<MyNaviInfo.tagNAVI_Info>(20);
                    }

                    // Drops saved entries whose strID matches no id in Common.Devices, and i--
                    // compensates for the shift after Remove. With entries A, B, C and devices A,
                    // C: at i = 1, B is removed and i drops to 0, then the loop moves to 1 and
                    // keeps C. This compares against the device list as it stood before the
                    // refresh further down.
                    for (int i = 0; i < info.NaviInfo.Count; i++)
                    {
                        bool IsEqual = false;
                        for (int l = 0; l < Common.Devices.Count; l++)
                        {
                            if (info.NaviInfo[i].strID == Common.Devices[l].id)
                            {
                                IsEqual = true;
                                break;
                            }
                        }

                        if (!IsEqual)
                        {
                            info.NaviInfo.Remove(info.NaviInfo[i]);
                            i--;
                        }
                    }

                    // Any failure in deleting, writing or encrypting is swallowed, so the login
                    // still completes even if nothing is saved.
                    try
                    {
                        // The old intermediate file is removed before the new bytes are written.
                        if (File.Exists(Application.StartupPath + "\\naviInfo.cld"))
                            File.Delete(Application.StartupPath + "\\naviInfo.cld");

                        File.WriteAllBytes(Application.StartupPath + "\\naviInfo.cld", info.GetBytesByNaviInfo(info, user_Info));
                        MyNaviInfo.EncryptFile(enfilepath, denfilepath, "CFG_FILE_KEY_PLACEHOLDER");
                        File.Delete(enfilepath);

                    }
                    catch
                    { }

                    // Remembering the password also sets itemlogin to true. Clearing it writes
                    // only issavePassWord, leaving itemlogin as the auto-login box last wrote it.
                    if (cbPwd.Checked)
                    {
                        IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "issavePassWord", "true");
                        IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "itemlogin", "true");
                    }
                    else
                    {
                        cbPwd.Checked = false;
                        IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "issavePassWord", "false");
                    }



                    // The new session is published to Common before the device list is replaced
                    // and the form is switched. Common.Devices is refreshed here, after the
                    // pruning above has already used the older list.
                    Common.loginuser = l_user;
                    Common.Devices = Common.RefreshDevice();
                    Common.ChangeForm("frmMacInfo");
                    Common.GetDeviceIfno();
                    Common.UserLogin();
                    if (_isMsg)
                        CLDMessageBox.Show("登录成功。", "提示", MessageBoxButtons.OK);

                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (result.Result == 0)
                {
                    // _username holds the preset name, or the last value read through username. A
                    // locked account therefore gets the password-only message.
                    if (_username != "")
                        CLDMessageBoxOk.Shows(true, false, 0, "密码错误，请重新输入.", "星途提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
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

        private void frmLogin_Load(object sender, EventArgs e)
        {

            // With a preset name, the box is filled and disabled so only the password can be
            // entered. Otherwise it gets a visible 3D border.
            if (_username != "")
            {

                txtUserName.Text = _username;
                txtUserName.Enabled = false;
                
            }
            else
            {
                txtUserName.BorderStyle = BorderStyle.Fixed3D;
                txtUserName.BorderColor = Color.White;
            }

        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Common.stat("", "", "登录窗体", "登录");
            Loging();

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
        #region 按钮动态图
        private void btnExit_MouseEnter(object sender, EventArgs e)
        {
            btnExit.Image = Resource1.C_ico2;
        }

        private void btnExit_MouseLeave(object sender, EventArgs e)
        {
            btnExit.Image = Resource1.C_ico;
        }

        private void btnMin_MouseEnter(object sender, EventArgs e)
        {
            btnMin.Image = Resource1.S_ico2;
        }

        private void btnMin_MouseLeave(object sender, EventArgs e)
        {
            btnMin.Image = Resource1.S_ico;
        }
#endregion
        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void llReg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Common.stat("", "", "登录窗体", "注册");
            Process.Start(Common.urlhead + "member.php?mod=register");
        }

        private void llRemerber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Common.stat("", "", "登录窗体", "忘记密码");
            string callback = Common.kldUrlHead + "?ac=profile&op=password";
            callback = HttpUtility.UrlEncode(callback);
            try
            {
                // With no preset name and an existing session, the browser goes through the jump
                // endpoint with the session key, targeting the URL-encoded password-change page.
                // Otherwise the lost-password login page opens. Errors from Process.Start are
                // ignored.
                if (_username == "" && Common.loginuser != null)
                {
                    Process.Start(Common.kldUrlHead + "?ac=jump&key=" + Common.loginuser.key + "&url=" + callback);
                }
                else
                {
                    Process.Start(Common.kldUrlHead + "?ac=login&viewlostpw");
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// While the left button is held on the title label, the form's top-left is placed at the
        /// cursor minus the press point inside the label. Pressing at (50, 10) and moving the
        /// cursor to screen (550, 310) puts the form at (500, 300).
        /// </summary>
        private void label1_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                //把窗体移动到鼠标按下的位置.就是鼠标拖动窗体的效果
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePos;
                
            }

        }

        private void label1_MouseUp(object sender, MouseEventArgs e)
        {
            //当判断出来按下的是左键一次，就把判断左键按下的bool值设置为false
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }

        //窗体移动
        //声明一个字段记录鼠标按下的坐标
        Point mouseOffset;
        /// <summary>
        /// Storing the press point as a negative offset lets MouseMove add it straight to the
        /// screen cursor position.
        /// </summary>
        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            //判断按下的是否是鼠标左键
            if (e.Button == MouseButtons.Left)
            {
                //把按下的坐标保存到字段
                int xOffset = -e.X;
                int yOffset = -e.Y;
                mouseOffset = new Point(xOffset, yOffset);
                isMouseDown = true;
            }
        }
        private void btnExit_Click_1(object sender, EventArgs e)
        {
            Common.stat("", "", "登录窗体", "关闭");
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Unchecking remember-password clears auto-login, whose own handler then writes
        /// itemlogin=false.
        /// </summary>
        private void cbPwd_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbPwd.Checked)
            {
                cbAutoLogin.Checked = false;
            }
        }

        /// <summary>
        /// Checking auto-login also checks remember-password. The itemlogin setting is written at
        /// once, before any login takes place.
        /// </summary>
        private void cbAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAutoLogin.Checked)
            {
                cbPwd.Checked = true;
                IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "itemlogin", "true");
            }
            else
            {
                IniFile.IniWriteValue(Application.StartupPath + "\\system.ini", "Config", "itemlogin", "false");
            }
        }

        /// <summary>
        /// Minimizes the window and keeps Visible true. The form is set not to show in the taskbar.
        /// </summary>
        private void btnMin_Click(object sender, EventArgs e)
        {
            Common.stat("", "", "登录窗体", "最小化");
            WindowState = FormWindowState.Minimized;
            Visible = true;
        }

        private void picLogin_Click(object sender, EventArgs e)
        {
            Common.stat("", "", "登录窗体", "登录");
            Loging();
        }

        /// <summary>
        /// The login image has three states, pressed, hovered and normal, switched by these three
        /// handlers.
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

        /// <summary>
        /// Enter (key char 13) logs in when a password is already typed. Otherwise it moves focus
        /// to the password box.
        /// </summary>
        private void txtUserName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                if (txtPassWord.Text.Length > 0)
                {
                    Common.stat("", "", "登录窗体", "回车登录");
                    Loging();
                }
                else
                {
                    txtPassWord.Focus();
                }
            }
        }

        /// <summary>
        /// Enter in the password box always attempts a login. Loging itself rejects an empty
        /// password.
        /// </summary>
        private void txtPassWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                Common.stat("", "", "登录窗体", "回车登录");
                Loging();
            }
        }

        /// <summary>
        /// Cancel closes without calling Common.stat, unlike the close button.
        /// </summary>
        private void picCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

    }
}
