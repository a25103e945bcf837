/*
 * Runs the main window's navigation and its response to sign-in and device events. Inits wires
 * handlers for the static Common events and the embedded shell components, and LoadData reads the
 * version and opens the index module. Those events end in SetAuthority, which enables or disables
 * the toolbar buttons from Common.loginuser and Common.LinkDevice, or in GotoModule. GotoModule
 * refuses while an upgrade or a locked operation is running, refreshes the buttons, marks the
 * chosen icon and hands off to ShowForm_new. ShowForm_new reuses or rebuilds the child in panel1,
 * and AddForm_new creates it as an embedded Form or a shell. selectImage and status carry the
 * current module and the last operation state between these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web;
using Navi.Base.Control;
using Navi.Base.CopyFile;
using Navi.Base.Down;
using Navi.Base.NetWork;
using Navi.Base.Navione;
using Navi.Base.Method;

using Fenrizo.Navione.Baseinfo;
using Fenrizo.Navione.Add;
using Fenrizo.Navione.Back;
using Fenrizo.Navione.Update;
using Fenrizo.Navione.MyNavi;

namespace pcNaviOne
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region 控件变量
        #endregion

        #region 变量


        #endregion

        /// <summary>
        /// Opens the avatar page through the sso jump address: a stat entry is recorded, the target
        /// page address is built and URL-encoded, and the jump address with the user's key is
        /// started through the shell's default handler, with any failure to start it swallowed.
        /// </summary>
        private void tsmiDevice_Click(object sender, EventArgs e)
        {
            Common.stat(Common.loginuser.id.ToString(), "", "系统菜单", "修改头像");
            string gotoUrl = Common.galnotecUrlHead + "home.php?mod=spacecp&ac=avatar";
            // Encoding keeps the target as one query value. Unencoded, the "&ac=avatar" inside it
            // would be read as a second ac parameter of sso.php next to ac=jump.
            gotoUrl = HttpUtility.UrlEncode(gotoUrl);
            try
            {
                Process.Start(Common.galnotecUrlHead + "sso.php?ac=jump&key=" + Common.loginuser.key + "&url=" + gotoUrl + "");
            }
            catch (Exception ec)
            {
            }
        }


        /// <summary>
        /// Plain wrapper over _status. _shell_onComponentEvent sets it from every shell callback,
        /// and GotoModule reads isLock and opCaption from it to refuse navigation during an
        /// operation.
        /// </summary>
        public StatusInfo status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Inits()
        {
            // The outer try turns any failure into a warning box. The inner tries keep a failed
            // process kill or download lookup from reaching that box.
            try
            {
                // Handlers are attached first, so events raised by the later setup steps already
                // reach this form.
                InitEvent();
                Common.InitFileDownPath();
                try
                {
                    //清除正在进行的小雷达
                    Process[] aProcesses = Process.GetProcessesByName("FenrizoHelper");
                    // The catch wraps the whole loop, so an exception from one Kill skips the rest
                    // of the matched processes.
                    foreach (Process aProcess in aProcesses)
                    {
                        aProcess.Kill();
                    }
                }
                catch (Exception ex1)
                {
                }
                // lblState still receives captions from _shell_onComponentEvent and
                // Common_OnChangeState while hidden. Only its visibility depends on the debug
                // flag.
                if (!Common.isDebug)
                {
                    this.label1.Visible = false;
                    this.lblState.Visible = false;
                }
                // Any exception from touching DownManage.Downloads is swallowed here instead of
                // reaching the outer warning box.
                try
                {
                    //加载任务页面，初始化任务
                    int downNumer = DownManage.Downloads.Count;
                }
                catch (Exception ex)
                {

                }

            }
            catch (Exception ex)
            {
                OBDAREXMessageBox.Shows(true, false, false, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            //小雷达及任务事件
            DownManage.OnDownloadEnded += new EventDownloadEnded(DownManage_OnDownloadEnded);


            // Common's events are subscribed with +=. Each further call to InitEvent would attach
            // the handlers again and make every event run them twice.
            Common.onGetDeviceInfo += new EventGetDeviceIfno(Common_onGetDeviceInfo);
            Common.onUserLogin += new EventUserLogin(Common_onUserLogin);
            Common.OnChangeMessage += new EventChangeMessageCountState(Common_OnChangeMessage);
            Common.OnChangeState += new EventChangeState(Common_OnChangeState);
            Common.OnAddDevice += new EventAddDevice(Common_OnAddDevice);
            Common.OnSelfUpdate += new EventSelfUpdate(Common_OnSelfUpdate);
            Common.OnMyNaviEquipment += new EventMyNaviEquipment(Common_OnMyNaviEquipment);
            Common.OnShowUpgrade += new EventShowUpgrade(Common_OnShowUpgrade);
            Common.OnIndex += new EventIndex(Common_OnIndex);
            Common.OnFrmMainMaxMin += new EventFrmMainMaxMin(Common_OnFrmMainMaxMin);
            Common.OnChangeTimer += new EventChangeTimer(Common_OnChangeTimer);
            Common.OnInNavione += new EventInNavione(Common_OnInNavione);
            Common.OnOutNavione += new EventOutNavione(Common_OnOutNavione);
            //注册shell页面事件
            this._shellBack.onComponentEvent += new EventComponentEvent(_shell_onComponentEvent);
            // The device, update and add shells send both module jumps and component events to the
            // same two handlers. _shellBack only sends component events.
            this._shellFenrizoDevice.onComponentEvent += new EventComponentEvent(_shell_onComponentEvent);
            this._shellFenrizoDevice.onGotoModule += new EventGotoModule(_shell_onGotoModule);
            this._shellFenrizoUpdate.onGotoModule += new EventGotoModule(_shell_onGotoModule);
            this._shellFenrizoUpdate.onComponentEvent += new EventComponentEvent(_shell_onComponentEvent);
            this._shellAdd.onGotoModule += new EventGotoModule(_shell_onGotoModule);
            this._shellAdd.onComponentEvent += new EventComponentEvent(_shell_onComponentEvent);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            // The version label is filled before LoadOther navigates the bottom browser and opens
            // the index module.
            LoadVersion();
            LoadOther();
        }
        /// <summary>
        /// 加载版本号
        /// </summary>
        private void LoadVersion()
        {
            try
            {
                // Reads the first Version element anywhere in the startup folder's UpdateList.xml,
                // because the XPath starts with //.
                string xmlPath = Application.StartupPath + "\\UpdateList.xml";
                if (System.IO.File.Exists(xmlPath))
                {
                    System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                    xDoc.Load(xmlPath);
                    System.Xml.XmlNode xmlNode = xDoc.SelectSingleNode("//Version");
                    if (xmlNode != null && xmlNode.InnerText != null && xmlNode.InnerText != "")
                        this.lblVer.Text = xmlNode.InnerText;
                }
                // The built-in version text is used when the file is missing, has no Version node
                // or that node is empty. An exception from Load skips this fallback, because the
                // catch wraps both steps.
                if (this.lblVer.Text == "")
                    this.lblVer.Text = "1.0.1.14";
            }
            catch
            {

            }
        }
        private void LoadOther()
        {
            try
            {
                
                // The bottom browser shows Common.hoturl without scrollbars.
                wbBottom.ScrollBarsEnabled = false;
                wbBottom.Navigate(Common.hoturl);
                
                // remove is false, so an index form already in panel1 is shown again instead of
                // being rebuilt.
                GotoModule("frmIndex", true, false);
                CheckMoveDiskForThread();
            }
            catch (Exception er)
            {
                OBDAREXMessageBox.Shows(true, false, false, er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Shows the login dialog modally and returns true only for DialogResult.OK. Cancel and any
        /// other result give false.
        /// </summary>
        private bool UserLogin(string username, bool isCheckUser)
        {
            frmLogin _login = new frmLogin();
            _login.isCheckUser = isCheckUser;
            _login.username = username;
            _login.isMsg = true;
            if (_login.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Dispatches on the module name a shell sends. shellStore, bindandbind and any unlisted
        /// name change nothing. Only Login touches Args.
        /// </summary>
        void _shell_onGotoModule(string shellAppName, parameterEventArgs Args)
        {
            switch (shellAppName)
            {
                case "Login"://登陆

                    // Cancel starts false and turns true only after a successful login, so a
                    // declined login leaves it false for the calling shell.
                    Args.Cancel = false;
                    string userName = "";
                    // A missing or empty username gives an empty prefill. ischeckuser must be
                    // exactly "1" to turn the account check on, so "0", "true" or a missing value
                    // leave it off.
                    if (Args.parameters["username"] != null && Args.parameters["username"].ToString() != "")
                        userName = Args.parameters["username"].ToString();
                    bool isChekeUser = false;
                    //是否验证账户名
                    if (Args.parameters["ischeckuser"] != null && Args.parameters["ischeckuser"].ToString() != "")
                        if (Args.parameters["ischeckuser"].ToString() == "1")
                            isChekeUser = true;
                    bool userloginOK = UserLogin(userName, isChekeUser);
                    if (userloginOK)
                    {
                        Args.Cancel = true;
                        // Source names the calling shell. Only "shellFenrizoDevice" gets fresh
                        // parameters (linked device id, or 0 with no device, plus key and user id)
                        // and an onShow event.
                        string shellType = Args.parameters["Source"] != null ? Args.parameters["Source"].ToString() : "";
                        if (shellType == "shellFenrizoDevice")
                        {
                            _shellFenrizoDevice.AddParameter("linkDeviceId", Common.LinkDevice != null ? Common.LinkDevice.id : 0);
                            _shellFenrizoDevice.AddParameter("key", Common.loginuser.key);
                            _shellFenrizoDevice.AddParameter("userid", Common.loginuser.id);
                            this._shellFenrizoDevice.ShellEvent(EventName.onShow);
                        }
                    }
                    return;
                case "shellMyNavi"://我的导航
                    GotoModule("frmMyNaviEquipment", true, true);
                    return;
                case "shellStore"://资源下载
                    return;
                case "shellIndex"://网站首页
                    GotoModule("frmIndex", true, true);
                    return;
                case "shellUpdate"://升级修复
                    GotoModule("frmUpdate", true, true);
                    return;
                case "bindandbind"://绑定与帐户绑定
                    return;

            }
        }
        /// <summary>
        /// Copies fields reported by a shell onto Common.LinkDevice. Afterwards it always stores
        /// instatus and shows its caption, for every event name including unlisted ones.
        /// </summary>
        void _shell_onComponentEvent(EventName eventName, System.Collections.Hashtable parameters, StatusInfo instatus)
        {
            switch (eventName)
            {
                case EventName.onUserBand:
                    // A missing binduid or bindusername is stored as an empty string. A null
                    // LinkDevice skips both assignments.
                    var userid = parameters["binduid"];
                    var username = parameters["bindusername"];
                    if (Common.LinkDevice != null)
                        Common.LinkDevice.binduid = userid == null ? "" : userid.ToString();
                    if (Common.LinkDevice != null)
                        Common.LinkDevice.bindusername = username == null ? "" : username.ToString();
                    break;
                case EventName.onUserDebind:
                    if (Common.LinkDevice != null)
                        Common.LinkDevice.binduid = "";
                    if (Common.LinkDevice != null)
                        Common.LinkDevice.bindusername = "";
                    break;
                case EventName.onSN:
                    // Each field changes only when its key is present, otherwise it keeps its old
                    // value. For example, parameters holding only "sn" update SN and leave ASN,
                    // version, upstatus and newversion as they were.
                    Common.LinkDevice.SN = (parameters != null && parameters["sn"] != null) ? parameters["sn"].ToString() : Common.LinkDevice.SN;
                    Common.LinkDevice.ASN = (parameters != null && parameters["asn"] != null) ? parameters["asn"].ToString() : Common.LinkDevice.ASN;
                    Common.LinkDevice.version = (parameters != null && parameters["ver"] != null) ? parameters["ver"].ToString() : Common.LinkDevice.version;
                    Common.LinkDevice.upstatus = (parameters != null && parameters["upstatus"] != null) ? parameters["upstatus"].ToString() : Common.LinkDevice.upstatus;
                    Common.LinkDevice.newversion = (parameters != null && parameters["newversion"] != null) ? parameters["newversion"].ToString() : Common.LinkDevice.newversion;
                    break;
            }
            // The stored status is what GotoModule checks through isLock. A shell reporting a
            // locked state blocks module changes until a later callback clears it.
            this.status = instatus;
            lblState.Text = instatus.opCaption;
        }
        /// <summary>
        /// 对应用户的用户中心刷新
        /// </summary>
        private void Common_onUserLogin()
        {
            // Signed in: login and feedback are enabled, and the avatar image is loaded from
            // imageurl in place of the gray placeholder.
            if (Common.loginuser != null)
            {
                picLogin.Enabled = true;
                picFeedback.Enabled = true;
                picTitle.BackgroundImage = null;
                picTitle.ImageLocation = Common.loginuser.imageurl;
                string userName1 = "";
                try
                {
                    
                    // The label holds at most 12 bytes in Encoding.Default. A 15-letter ASCII name
                    // shows its first 12 letters. On a code page with two bytes per Chinese
                    // character, 7 such characters (14 bytes) are cut back to 12 bytes, which is 6
                    // characters.
                    int number=System.Text.Encoding.Default.GetBytes(Common.loginuser.username).Length;
                    if(number>12)
                    {
                        userName1 = System.Text.Encoding.Default.GetString(System.Text.Encoding.Default.GetBytes(Common.loginuser.username), 0, 12);
                    }
                    else
                    {
                       userName1=System.Text.Encoding.Default.GetString(System.Text.Encoding.Default.GetBytes(Common.loginuser.username), 0, number);
                    }
                }
                catch (Exception er) 
                {
                    // If encoding throws, the full username is shown uncut.
                    userName1 = Common.loginuser.username;
                }
                lblUserName.Text = userName1;
                // Score and user info are requested first. ChangeMessageCount then reads
                // Common.UserScoreInfo and shows nothing while it is null.
                Common.GetUserScoreInfo(Common.loginuser.id.ToString());
                Common.GetUserInfo();
                // After the counts, any module other than frmIndex is rebuilt with remove true, so
                // it is recreated for the new user.
                ChangeMessageCount();
                //刷新页面
                if (selectImage != "frmIndex")
                    GotoModule(selectImage, true, true);
            }
            else
            {
                // Signed out: login and feedback are disabled and the gray avatar image is shown.
                picLogin.Enabled = false;
                picFeedback.Enabled = false;
                picTitle.BackgroundImage = Resource1.置灰头像_03;
            }
            // Runs in both branches, so the toolbar always follows the new sign-in state.
            SetAuthority();
        }
        /// <summary>
        /// 更具当前登录账户来设置主页面按钮是否可点击
        /// </summary>
        private void SetAuthority()
        {
            try
            {
                // The branches cover every pairing of signed-in user and connected device. A
                // device with isGALNOTEC set and one without it get different rules.
                if (Common.LinkDevice == null && Common.loginuser == null)
                {
                    SetControlEnabled(picMyDevice, false);
                    SetControlEnabled(picUpgrade, false);
                    SetControlEnabled(picBack, false);
                    SetControlEnabled(picUpload, false);
                }
                else if (Common.loginuser != null && Common.LinkDevice == null)
                {
                    // With a user but no device, My Device depends only on whether Common.Devices
                    // has entries. The other three device buttons stay off.
                    if (Common.Devices.Count > 0)
                        SetControlEnabled(picMyDevice, true);
                    else
                        SetControlEnabled(picMyDevice, false);
                    SetControlEnabled(picUpgrade, false);
                    SetControlEnabled(picBack, false);
                    SetControlEnabled(picUpload, false);
                }
                else if (Common.loginuser != null && Common.LinkDevice != null && Common.LinkDevice.isGALNOTEC)
                {
                    SetControlEnabled(picBack, true);
                    SetControlEnabled(picBack, true);
                    // For an isGALNOTEC device, upgrade is enabled only when newversion holds
                    // non-blank text. A null newversion throws here and lands in the catch below,
                    // which logs it.
                    SetControlEnabled(picUpgrade, Common.LinkDevice.newversion.Trim() != "");
                    SetControlEnabled(picMyDevice, true);
                    // This overrides the two earlier picBack calls. Inside this branch isGALNOTEC
                    // is always true, so backup always ends up disabled.
                    SetControlEnabled(picBack, Common.LinkDevice.isGALNOTEC ? false : true);//如果产品,只能恢复丢失数据,不能备份
                    SetControlEnabled(picUpload, true);
                }
                else if (Common.loginuser != null && Common.LinkDevice != null && !Common.LinkDevice.isGALNOTEC)
                {
                    //升级信息
                    if (Common.LinkDevice.upstatus == "2" || Common.LinkDevice.upstatus == "4")
                        SetControlEnabled(picUpgrade, true);
                    else
                        SetControlEnabled(picUpgrade, false);
                    if (Common.Devices.Count > 0)
                        SetControlEnabled(picMyDevice, true);
                    else
                        SetControlEnabled(picMyDevice, false);
                    // In this branch, upgrade follows upstatus and is enabled only for "2" or "4".
                    // isGALNOTEC is false here, so backup is always enabled.
                    SetControlEnabled(picBack, Common.LinkDevice.isGALNOTEC ? false : true);//如果产品,只能恢复丢失数据,不能备份
                    SetControlEnabled(picUpload, true);
                }
                else if (Common.loginuser == null && Common.LinkDevice != null && Common.LinkDevice.isGALNOTEC)
                {
                    // The two branches without a user also set picLogin and picFeedback. The other
                    // branches leave these as Common_onUserLogin set them.
                    picLogin.Enabled = false;
                    picFeedback.Enabled = true;
                    picMyDevice.Enabled = true;
                    picUpgrade.Enabled = Common.LinkDevice.newversion.Trim() != "";
                    picBack.Enabled = false;
                    picUpload.Enabled = true;
                }
                else if (Common.loginuser == null && Common.LinkDevice != null && !Common.LinkDevice.isGALNOTEC)
                {
                    picLogin.Enabled = false;
                    picFeedback.Enabled = true;
                    picMyDevice.Enabled = false;
                    picUpgrade.Enabled = false;
                    picBack.Enabled = false;
                    picUpload.Enabled = false;
                }
                // Runs after whichever branch matched. An exception in a branch skips it, so the
                // K-money text keeps its earlier value.
                if (Common.loginuser != null && Common.UserScoreInfo != null)
                {
                    kmoney.Text = "K币:" + Common.UserScoreInfo.KMoney.ToString();
                }
            }
            catch (Exception er)
            {
                // An exception leaves the buttons set before it unchanged, and the failure is only
                // logged.
                NavioneError.SaveLog(new ErrorArgs("frmMain", "主窗体", "刷新权限失败", er, true, ErrorLevel.严重错误));
            }
        }
        /// <summary>
        /// Module跳转
        /// </summary>
        /// <param name="ModuleName"></param>
        private void GotoModule(string ModuleName, bool visible, bool remove)
        {
            #region 升级升级检查
            // Navigation is allowed only when frmUpdate.state is 0 or above 60. A state of 30
            // shows the wait message and leaves the current module in place.
            if (!(frmUpdate.state == 0 || frmUpdate.state > 60))
            {
                OBDAREXMessageBox.Shows(true, false, false, "该设备正在进行升级，请稍候再试……", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            #endregion
            // While the last shell status is locked, asking for a different module shows the
            // operation caption. Asking for the current module returns without a message.
            if (status.isLock)
            {
                if (selectImage != ModuleName)
                    OBDAREXMessageBox.Show("该设备正在进行【" + status.opCaption + "】,请稍后再试 . . .");
                return;
            }
            // The buttons are refreshed before icons are swapped and before ShowForm_new checks
            // Enabled, so both see the current user and device. A disabled button keeps whatever
            // image it had.
            SetAuthority();
            // selectImage is set before ShowForm_new runs, so it names the requested module even
            // if ShowForm_new then refuses it because its button is disabled.
            selectImage = ModuleName;
            switch (ModuleName)
            {
                // The icon with suffix 3 marks the selected module and the others get their plain
                // icons. A name not listed here changes no icons but still goes on to
                // ShowForm_new.
                case "frmIndex":
                    this.picIndex.Image = Resource1.ico_index3;
                    if (picMyDevice.Enabled) this.picMyDevice.Image = Resource1.ico_sb;
                    if (picUpgrade.Enabled) this.picUpgrade.Image = Resource1.ico_sj;
                    if (picBack.Enabled) this.picBack.Image = Resource1.ico_bf;
                    if (picUpload.Enabled) this.picUpload.Image = Resource1.ico_sc;
                    break;
                case "frmMyNaviEquipment":
                    this.picIndex.Image = Resource1.ico_index;
                    if (picMyDevice.Enabled) this.picMyDevice.Image = Resource1.ico_sb3;
                    if (picUpgrade.Enabled) this.picUpgrade.Image = Resource1.ico_sj;
                    if (picBack.Enabled) this.picBack.Image = Resource1.ico_bf;
                    if (picUpload.Enabled) this.picUpload.Image = Resource1.ico_sc;
                    break;
                case "frmUpdate":
                    this.picIndex.Image = Resource1.ico_index;
                    if (picMyDevice.Enabled) this.picMyDevice.Image = Resource1.ico_sb;
                    if (picUpgrade.Enabled) this.picUpgrade.Image = Resource1.ico_sj3;
                    if (picBack.Enabled) this.picBack.Image = Resource1.ico_bf;
                    if (picUpload.Enabled) this.picUpload.Image = Resource1.ico_sc;
                    break;
                case "frmBack":
                    this.picIndex.Image = Resource1.ico_index;
                    if (picMyDevice.Enabled) this.picMyDevice.Image = Resource1.ico_sb;
                    if (picUpgrade.Enabled) this.picUpgrade.Image = Resource1.ico_sj;
                    if (picBack.Enabled) this.picBack.Image = Resource1.ico_bf3;
                    if (picUpload.Enabled) this.picUpload.Image = Resource1.ico_sc;
                    break;
                case "frmRestore":
                    this.picIndex.Image = Resource1.ico_index;
                    if (picMyDevice.Enabled) this.picMyDevice.Image = Resource1.ico_sb;
                    if (picUpgrade.Enabled) this.picUpgrade.Image = Resource1.ico_sj;
                    if (picBack.Enabled) this.picBack.Image = Resource1.ico_bf;
                    if (picUpload.Enabled) this.picUpload.Image = Resource1.ico_sc3;
                    break;
            }
            ShowForm_new(ModuleName, visible, remove);


        }




        /// <summary>
        /// Module跳转
        /// </summary>
        /// <param name="ModuleName"></param>
        private bool GotoModule_Check(string ModuleName, bool visible, bool remove)
        {
            // Returns false only in the two restore cases under it. Every other module, and
            // restore in all other cases, returns true.
            switch (ModuleName)
            {
                case "frmIndex":
                case "frmMyNaviEquipment":
                case "frmUpdate":
                case "frmBack":
                    break;
                case "frmRestore":
                    // Restore is refused when there is neither a user nor a device, or when there
                    // is no user and the device is not isGALNOTEC. The other modules always pass
                    // this check.
                    if (Common.loginuser == null && Common.LinkDevice == null)
                        return false;
                    if (Common.loginuser == null && Common.LinkDevice != null && !Common.LinkDevice.isGALNOTEC)
                        return false;
                    // When a signed-in user's id, as text, differs from the device's binduid (for
                    // example id 42 against an empty binduid), the user is asked to switch. On
                    // Yes, a login dialog prefilled with bindusername opens. The method returns
                    // true whatever that dialog returns.
                    if (Common.LinkDevice != null && !Common.LinkDevice.isGALNOTEC)
                    {
                        if (Common.loginuser == null && Common.LinkDevice.bindusername != "")
                        {
                            frmLogin login = new frmLogin();
                            login.username = Common.LinkDevice.bindusername;
                            if (login.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {

                            }
                        }
                        else if (Common.loginuser != null && Common.loginuser.id.ToString() != Common.LinkDevice.binduid)
                        {
                            if (MessageBox.Show("您的绑定帐号不当前登录帐号不同，无法进行该操作，请先登录与设备绑定的帐号。", "温馨提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                frmLogin login = new frmLogin();
                                login.username = Common.LinkDevice.bindusername;
                                if (login.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {

                                }
                            }
                        }
                    }
                    break;
            }

            return true;

        }

        /// <summary>
        /// 显示功能组件窗口
        /// </summary>
        private void ShowForm_new(string formName, bool visible, bool remove)
        {
            #region 检查当前LinkDevice是否有效
            // Each module opens only while its toolbar button is enabled. frmIndex and any
            // unlisted name always pass.
            switch (formName)
            {
                case "frmIndex":
                    break;
                case "frmMyNaviEquipment":
                    if (!picMyDevice.Enabled)
                        return;
                    break;
                case "frmUpdate":
                    if (!picUpgrade.Enabled) return;
                    break;
                case "frmBack":
                    if (!picBack.Enabled) return;
                    break;
                case "frmRestore":
                    if (!picUpload.Enabled) return;
                    break;
            }
            #endregion
            #region 检查当前窗口是否存在
            // Existing children are matched by Name. With remove false, a match is shown and
            // brought to front and nothing new is built. With remove true, the match is disposed
            // and a new one is built. With no match, a new one is built whichever remove was
            // given.
            for (int i = 0; i < panel1.Controls.Count; i++)
            {
                if (panel1.Controls[i].Name == formName)
                {
                    if (!remove)
                    {
                        panel1.Controls[i].Visible = true;
                        panel1.Controls[i].BringToFront();
                        return;
                    }
                    else
                    {
                        System.Windows.Forms.Control cContro = panel1.Controls[i];//把当前panel1 中要释放的窗体放到一个空间中的
                        panel1.Controls.Remove(panel1.Controls[i]);                //然后从panle中移除 
                        cContro.Dispose();                                        //对空间进行释放
                        cContro = null;
                        GC.Collect();                                             //强制释放强制释放
                        break;
                    }
                }
            }
            #endregion
            AddForm_new(formName, visible);
        }

        /// <summary>
        /// 创建功能组件窗口：名为 formName，放入 panel1
        /// </summary>
        private void AddForm_new(string formName, bool visible)
        {
            // Only three names create an embedded Form, and frmIndex maps to a frmLoginMain
            // instance. frm.Name is set to the module name rather than the class name, so
            // ShowForm_new later finds it by the name it was asked for.
            Form frm = null;
            switch (formName)
            {
                case "frmIndex":
                    frm = new frmLoginMain();
                    break;
                case "frmMyNaviEquipment":
                    frm = new frmMyNaviEquipment();
                    break;
                case "frmUpdate":
                    frm = new frmUpdate();
                    break;
                case "frmBack":
                    //备份页面 (_shellBack)
                    _shellBack.AddParameter("name", formName);
                    _shellBack.Shell(panel1);
                    return;
                case "frmRestore":
                    //恢复丢失数据页面 (_shellFenrizoDevice)
                    _shellFenrizoDevice.AddParameter("urlHead", Common.urlhead);
                    _shellFenrizoDevice.AddParameter("key", Common.loginuser != null ? Common.loginuser.key : "");
                    _shellFenrizoDevice.AddParameter("userid", Common.loginuser != null ? Common.loginuser.id.ToString() : "");
                    _shellFenrizoDevice.AddParameter("username", Common.loginuser != null ? Common.loginuser.username : "");
                    _shellFenrizoDevice.AddParameter("TempPath", Common.FileDownPath);
                    _shellFenrizoDevice.AddParameter("name", formName);
                    AddDeviceParameter(Common.LinkDevice);
                    _shellFenrizoDevice.Shell(panel1);
                    return;
            }
            // An unlisted name creates nothing.
            if (frm == null) return;
            // A Form must stop being top level before Windows Forms accepts it as a child control.
            // Borderless and docked to Fill, it then covers panel1.
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Fill;
            frm.Name = formName;
            panel1.Controls.Add(frm);
            // Every call in this file passes true. With false, the form would be added to panel1
            // but stay hidden.
            frm.Visible = visible;
            frm.BringToFront();
        }

        /// <summary>
        /// 把连接设备的信息交给恢复页面 (_shellFenrizoDevice)
        /// </summary>
        private void AddDeviceParameter(DeviceInfo item)
        {
            // item and item.Path must be non-null. The shell gets these values before the restore
            // page is built and before InNavione is raised, so it reads the current device.
            _shellFenrizoDevice.AddParameter("linkdeviceid", item.id);
            _shellFenrizoDevice.AddParameter("binduid", item.binduid);
            _shellFenrizoDevice.AddParameter("bindusername", item.bindusername);
            _shellFenrizoDevice.AddParameter("sn", item.SN);
            _shellFenrizoDevice.AddParameter("ver", item.version);
            _shellFenrizoDevice.AddParameter("asn", item.ASN);
            _shellFenrizoDevice.AddParameter("appPath", item.Path.Programpath);
            _shellFenrizoDevice.AddParameter("DataPath", item.Path.DataPath);
        }

        private void SetControlEnabled(Control control, bool enabled)
        {
            control.Enabled = enabled;
        }

        /// <summary>
        /// 显示未读提醒与私人消息数
        /// </summary>
        private void ChangeMessageCount()
        {
            // Both counters change only while a user and score info exist. Otherwise the labels
            // keep their previous numbers.
            if (Common.loginuser != null && Common.UserScoreInfo != null)
            {
                labHomeMsgNum.Text = Common.UserScoreInfo.HomeMsgNum.ToString();
                labPersonMsgNum.Text = Common.UserScoreInfo.PersonMsgNum.ToString();
            }
        }

        void DownManage_OnDownloadEnded(Navi.Base.Down.BlueLeez.DownloadItem item)
        {
        }

        #region Common事件
        private void Common_onGetDeviceInfo()
        {
            // An empty device name leaves lblDevice unchanged. SetAuthority runs either way.
            if (Common.LinkDevice != null && Common.LinkDevice.name != "")
                lblDevice.Text = "[" + Common.LinkDevice.name + "]已连接";
            SetAuthority();
        }

        private void Common_OnChangeMessage()
        {
            // Common 不触发 OnChangeMessage
        }

        /// <summary>
        /// state 1：设备状态；其他：检测状态
        /// </summary>
        private void Common_OnChangeState(int state, string text)
        {
            // state 1 writes to the device label. Any other value writes to lblState, which is
            // hidden outside debug.
            if (state == 1)
                lblDevice.Text = text;
            else
                lblState.Text = text;
        }

        private void Common_OnAddDevice()
        {
            // Common 不触发 OnAddDevice
        }

        /// <summary>
        /// 设备升级：isNew 新开升级页面，否则显示进行中的升级页面
        /// </summary>
        private void Common_OnSelfUpdate(int deviceId, bool isShow, bool isNew)
        {
            // Only isNew decides the path. True goes through GotoModule, with its upgrade and lock
            // checks, and rebuilds frmUpdate. False shows the existing upgrade page directly.
            if (isNew)
            {
                GotoModule("frmUpdate", true, true);
            }
            else
            {
                Common_OnShowUpgrade();
            }
        }

        private void Common_OnMyNaviEquipment()
        {
            GotoModule("frmMyNaviEquipment", true, true);
        }

        /// <summary>
        /// 升级进行中，显示升级页面
        /// </summary>
        private void Common_OnShowUpgrade()
        {
            // Skips GotoModule's checks, button refresh and icon swap. remove is false, so a
            // running upgrade page is reused, not disposed and rebuilt. ShowForm_new still
            // requires picUpgrade to be enabled, though selectImage is already set.
            selectImage = "frmUpdate";
            ShowForm_new("frmUpdate", true, false);
        }

        private void Common_OnIndex()
        {
            // remove is false, so an existing index form is brought back, not recreated.
            GotoModule("frmIndex", true, false);
        }

        private void Common_OnFrmMainMaxMin()
        {
            // Common 不触发 OnFrmMainMaxMin
        }

        private void Common_OnChangeTimer(bool enabled)
        {
            // Common 不触发 OnChangeTimer
        }

        private void Common_OnInNavione(DeviceInfo item)
        {
            // The device shell gets the new device's parameters before the InNavione event, then
            // the toolbar is refreshed.
            picDevice.Image = Resource1.Device2;
            if (item.name != null && item.name != "")
                lblDevice.Text = "[" + item.name + "]已连接";
            else
                lblDevice.Text = "移动设备已连接";
            AddDeviceParameter(item);
            _shellFenrizoDevice.ShellEvent(EventName.InNavione);
            SetAuthority();
        }

        private void Common_OnOutNavione(DeviceInfo item)
        {
            picDevice.Image = null;
            lblDevice.Text = "设备未连接";
            // Only linkdeviceid is reset to 0. The other device parameters keep the values last
            // passed by AddDeviceParameter.
            _shellFenrizoDevice.AddParameter("linkdeviceid", 0);
            _shellFenrizoDevice.ShellEvent(EventName.OutNavione);
            SetAuthority();
        }
        #endregion
    }
}
