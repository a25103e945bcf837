using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using Navi.Base.Method;
using Navi.Base.CopyFile;
using Navi.Base.Control;
using Navi.Base.NetWork;
using Navi.Base.Navione;
using Navi.Base.Down;
using ICSharpCode.SharpZipLib.Zip;
using Fenrizo.Navione.MyNavi;

namespace pcNaviOne
{
    public class frmMyNaviEquipment : Form
    {
        /// <summary>
        /// Browser that renders the device page; its Navigated and NavigateError handlers are wired
        /// in InitializeComponent, but Navigating is attached only when the form loads.
        /// </summary>
        private Navi.Base.Control.CldWebBrowser wbDevice;

        /// <summary>
        /// Subscribes to the static Common events, so this instance stays referenced by Common
        /// until the Disposed handler removes the subscriptions.
        /// </summary>
        public frmMyNaviEquipment()
        {
            InitializeComponent();

            this.Disposed += new EventHandler(frmMyNaviEquipment_Disposed);
            Common.OnInNavione += new EventInNavione(Common_OnInNavione);
            Common.OnOutNavione += new EventOutNavione(Common_OnOutNavione);
            Common.OnUpdateEnded += new EventUpdateEnded(Common_OnUpdateEnded);
            Common.OnUpdating += new EventUpdating(Common_OnUpdating);
        }

        /// <summary>
        /// Assigned only by the string constructor.
        /// </summary>
        string gotoUrl = "";
        /// <summary>
        /// Unlike the parameterless constructor, this one attaches no Common event handlers, so the
        /// page is not reloaded on device or update events.
        /// </summary>
        public frmMyNaviEquipment(string tourl)
        {
            gotoUrl = tourl;
            InitializeComponent();

            this.Disposed += new EventHandler(frmMyNaviEquipment_Disposed);
        }

        /// <summary>
        /// Detaches every handler added elsewhere; removing a handler that was never added, as with
        /// the string constructor, has no effect in C#.
        /// </summary>
        void frmMyNaviEquipment_Disposed(object sender, EventArgs e)
        {
            this.wbDevice.Navigating -= new WebBrowserNavigatingEventHandler(cldWebBrowserSelect_Navigating);
            Common.OnInNavione -= new EventInNavione(Common_OnInNavione);
            Common.OnOutNavione -= new EventOutNavione(Common_OnOutNavione);
            Common.OnUpdateEnded -= new EventUpdateEnded(Common_OnUpdateEnded);
            Common.OnUpdating -= new EventUpdating(Common_OnUpdating);
            this.Disposed -= new EventHandler(frmMyNaviEquipment_Disposed);
        }

        public event EventPicEnable PicEnable;
        public event EventOnPicEnable OnPicEnable;
        void Navigate(string url)
        {
            Random rd = new Random();
            // A URL without a query gets "?" first, so the appended "&…" pairs still sit in a
            // query string.
            if (url.IndexOf('?', 0) < 0)
            {
                url = url + "?";
            }
            url = url + "&SoftVer=1.0.1.14" + "&temp=" + rd.Next();
            // Common events may be raised off the UI thread, so the call is re-run on the form's
            // thread through Invoke before touching the browser.
            if (this.wbDevice.InvokeRequired)
            {
                NavigateHandler navTo = new NavigateHandler(Navigate);
                this.Invoke(navTo, new object[] { url });
            }
            else
            {
                this.wbDevice.Navigate(url);
            }
        }

        /// <summary>
        /// Runs from Load rather than the constructor, so only navigations made after the form
        /// loads are screened for CLD commands.
        /// </summary>
        private void Inits()
        {
            this.wbDevice.Navigating += new WebBrowserNavigatingEventHandler(cldWebBrowserSelect_Navigating);
        }

        /// <summary>
        /// Removes the currently linked device from Common.Devices, not the item passed in, and
        /// then reloads the page.
        /// </summary>
        void Common_OnOutNavione(DeviceInfo item)
        {
            Common.Devices.Remove(Common.LinkDevice);
            if (this.wbDevice != null && Common.loginuser != null)                
            {
                string strLinkDevice = "";
                if (Common.LinkDevice != null)
                    strLinkDevice = Common.LinkDevice.id.ToString();
                // Common.MyMachineUrl is joined directly to "UID=", so any separator must already
                // be part of it; an empty LinkDeviceId is sent when no device is linked.
                this.Navigate(Common.MyMachineUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&LinkDeviceId=" + strLinkDevice + "&key=" + Common.loginuser.key);
            }
        }
        void Common_OnInNavione(DeviceInfo item)
        {
            // Any exception while rebuilding the URL is discarded, so a failed reload leaves the
            // current page shown.
            try
            {
                if (Common.loginuser != null)
                {
                    if (this.wbDevice != null)
                    {
                        string   strLinkDevice = "";
                        if (Common.LinkDevice != null)
                            strLinkDevice = Common.LinkDevice.id.ToString();
                        this.Navigate(Common.MyMachineUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&LinkDeviceId=" + strLinkDevice + "&key=" + Common.loginuser.key);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        void Common_OnUpdateEnded()
        {
            if (Common.loginuser != null)
            {
                if (this.wbDevice != null)
                {
                    string   strLinkDevice = "";
                    if (Common.LinkDevice != null)
                        strLinkDevice = Common.LinkDevice.id.ToString();
                    this.Navigate(Common.MyMachineUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&LinkDeviceId=" + strLinkDevice + "&key=" + Common.loginuser.key);
                }
            }
        }
        void Common_OnUpdating()
        {
            if (Common.loginuser != null)
            {
                if (this.wbDevice != null)
                {
                    string   strLinkDevice = "";
                    if (Common.LinkDevice != null)
                        strLinkDevice = Common.LinkDevice.id.ToString();
                    // Same URL as the other reloads but with "ac=machine" placed before UID.
                    this.Navigate(Common.MyMachineUrl + "ac=machine&UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&LinkDeviceId=" + strLinkDevice + "&key=" + Common.loginuser.key);
                }
            }
        }

        /// <summary>
        /// Common.loginuser is dereferenced without a null check here, so the form expects a
        /// logged-in user when it loads.
        /// </summary>
        private void LoadData()
        {
            // With a linked device the URL carries LinkDeviceId and its own temp value; without
            // one both are left out.
            if (Common.LinkDevice != null)
            {
                Random rd = new Random();
                if (this.wbDevice != null)
                {
                    string strLinkDevice = "";
                    if (Common.LinkDevice != null)
                        strLinkDevice = Common.LinkDevice.id.ToString(); 
                    string url = Common.MyMachineUrl + "UID=" + Common.loginuser.id + "&key=" + Common.loginuser.key + "&SoftVer=1.0.1.14" + "&LinkDeviceId=" + strLinkDevice + "&temp=" + rd.Next().ToString();
                    Navigate(url);
                } 
            }
            else
            {
                if (this.wbDevice != null)
                {
                    Navigate(Common.MyMachineUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&key=" + Common.loginuser.key);
                }
            }
        }

        void frmMyNaviEquipment_Load(object sender, EventArgs e)
        {
            Inits();
            LoadData();
        }

        #region 点击菜单操作
        void cldWebBrowserSelect_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string url = e.Url.ToString() == null ? "" : e.Url.ToString();
                if (url != null && url != "")
                {
                    int ss = url.IndexOf("?CLD://");
                    if (ss >= 0)
                    {
                        string[] bs = { "@@" };
                        url = url.Substring(ss + 7, url.Length - ss - 7);

                        string[] str = url.Split(bs, StringSplitOptions.None);
                        string ssss = "";
                        if (str.Length >= 1)
                            ssss = str[0];
                        string zz = "";
                        if (str.Length >= 2)
                            zz = str[1];
                        string xx = "";
                        if (str.Length >= 3)
                            xx = str[2];

                        string cmdType = Common.getArrayValue(ssss.Split('='));
                        string cmdValue = Common.getArrayValue(zz.Split('='));
                        string[] extraParams = xx.Split('@');
                        int paramCount = 0;
                        if (extraParams != null)
                            paramCount = extraParams.Length;

                        if (cmdType.ToLower() == "update" && cmdValue.ToLower() == "start")
                        {
                            // Cancelling stops the browser from actually loading the command URL.
                            e.Cancel = true;

                            string strLinkDevice = "";
                            if (Common.LinkDevice != null)
                                strLinkDevice = Common.LinkDevice.id.ToString(); 

                            // Turning "@@" into "@" and splitting on '@' makes the last piece
                            // "DeviceId=12" in the example.
                            url = url.Replace("@@", "@");
                            string[] deviceids = url.Split('@');
                            if (deviceids.Length > 1)
                            {
                                // A last piece shorter than eight characters makes Substring
                                // throw; the outer catch logs it and the navigation has already
                                // been cancelled.
                                if (deviceids[deviceids.Length - 1].Substring(0, 8) == "DeviceId")
                                {
                                    string[] ss1 = deviceids[deviceids.Length - 1].Split('=');
                                   
                                    if (ss1.Length > 1)
                                    {
                                        int deviceid = 0;
                                        try
                                        {
                                            // If parsing fails, deviceid stays 0, which then fails
                                            // the linked-device comparison and shows the
                                            // not-connected message.
                                            deviceid = int.Parse(ss1[ss1.Length - 1]);
                                        }
                                        catch (Exception exs)
                                        {
                                        }
                                       

                                        // Only the device currently linked to the PC can be
                                        // updated from this page.
                                        if (Common.LinkDevice != null && Common.LinkDevice.id == deviceid)
                                        {
                                            bool isgo = false;
                                            // A non-null result is another device that Common
                                            // reports as updating, and the user is asked whether
                                            // to cancel that update in favour of the linked
                                            // device.
                                            DeviceInfo item = Common.isOtherUpdate(Common.LinkDevice);
                                            if (item!=null)
                                            {
                                                DialogResult result = DialogResult.None;
                                                // The message box type depends on whether the main
                                                // window is minimized.
                                                if (frmMain.isMin)
                                                    result = CLDMessageBoxOk.Shows(true, false, 0, item.name + "正在升级中，是否取消升级" + item.name + "，开始升级" + Common.LinkDevice.name + "？", "途悦导航", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                else
                                                    result = CLDMessageBox.Shows(true, false, false, item.name + "正在升级中，是否取消升级" + item.name + "，开始升级" + Common.LinkDevice.name + "？", "途悦导航", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                                 
                                                if (result == DialogResult.Yes)
                                                { 
                                                    string cancelurl = "";
                                                    // The cancel request carries the other device's id,
                                                    // CMD=cancel and a timestamp down to ten-millionths
                                                    // of a second, and is sent through
                                                    // CLDMethod.getHtmlInfo before the device list is
                                                    // refreshed.
                                                    cancelurl = Common.updateUrl + "UID=" + Common.loginuser.id + "&SoftVer=1.0.1.14" + "&DeviceId=" + item.id + "&OrderId=&CMD=cancel&CancelReason=&time=" + DateTime.Now.ToString("yyyyMMddHHmmssfffffff") + "&key=" + Common.loginuser.key;
                                                    CLDMethod.getHtmlInfo(cancelurl);

                                                    Common.RefreshDevice();

                                                    isgo = true;
                                                }
                                                else
                                                {
                                                    // Declining sets the form's DialogResult to Cancel
                                                    // and starts no update.
                                                    this.DialogResult = DialogResult.Cancel;
                                                    isgo = false;
                                                }
                                            }
                                            else
                                            {
                                                isgo = true;
                                            }

                                            if (isgo)
                                            {
                                                // A frmUpdate.state of 0 or above 60 and a state
                                                // between 1 and 60 lead to SelfUpdate calls with
                                                // different flag pairs; the second pair is used only
                                                // when deviceid matches the linked device.
                                                if (frmUpdate.state == 0 || frmUpdate.state > 60)
                                                {
                                                    Common.SelfUpdate(deviceid, false, true);
                                                }
                                                else
                                                {
                                                    if (deviceid == Common.LinkDevice.id)
                                                    {
                                                        Common.SelfUpdate(deviceid, true, false); 
                                                    }
                                                    else
                                                    {
                                                        CLDMessageBox.Show("设备升级中。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    }
                                                } 
                                            }
                                        }
                                        else
                                        {
                                            CLDMessageBox.Show("设备未连接,请先连接设备。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        }
                                    }
                                    else
                                    {
                                        CLDMessageBox.Show("无法获取设备ID", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }

                                }
                                else
                                {
                                    CLDMessageBox.Show("无法获取设备ID", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                CLDMessageBox.Show("无法获取设备ID", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                        }
                        else if (cmdType.ToLower() == "update" && cmdValue.ToLower() == "updatesub")
                        {
                            // Opens frmUpdateSpec modally and disposes it once it closes; command
                            // values other than "start" and "updatesub" are not cancelled, so the
                            // browser loads those URLs.
                            e.Cancel = true;
                            frmUpdateSpec fu = new frmUpdateSpec();
                            fu.BringToFront();
                            fu.ShowDialog(this);
                            fu.Dispose();
                            return;
                        }

                        
                    }
                }
            }
            catch (Exception exs)
            {
                // Errors from this handler are logged under the name "->Inits".
                Common.SaveLog(this.Name + "->Inits", "途悦导航", "我的设备", exs);
            }
        }

        /// <summary>
        /// After every completed page load the device list is refetched, so state shown elsewhere
        /// follows the server's list.
        /// </summary>
        private void wbDevice_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            try
            {
                Common.Devices = Common.RefreshDevice();
                if (Common.DeviceCount > 0)
                {
                    if (OnPicEnable != null)
                    {
                        OnPicEnable();
                    }
                    // With a positive linked id, the status shows "[name]已连接" only if that device
                    // is in the refreshed list.
                    if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
                    {
                        foreach (DeviceInfo item in Common.Devices)
                        {
                            if (item.id == Common.LinkDevice.id)
                            {
                                Common.ChangeState(1, "[" + item.name + "]已连接");
                                break;
                            }
                        }
                    }
                    else if (Common.LinkDevice != null && Common.LinkDevice.id == 0 && Common.Devices.Count == 1)
                    {
                        Common.ShowIndex();
                    }
                }
                else
                {
                    // With no devices, PicEnable fires and the index view is shown.
                    if (PicEnable != null)
                    {
                        PicEnable();
                    }
                    Common.ShowIndex();
                }
            }
            catch (Exception exs)
            {
                Common.SaveLog(this.Name + "->wbDevice_Navigated", "途悦导航", "我的设备", exs);
            }
        }

        #endregion

        #region


        /// <summary>
        /// Builds the borderless, full-size browser layout and wires the Load, Navigated and
        /// NavigateError handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.wbDevice = new Navi.Base.Control.CldWebBrowser();
            this.SuspendLayout();
            // 
            // wbDevice
            // 
            this.wbDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbDevice.isError = true;
            this.wbDevice.Location = new System.Drawing.Point(0, 0);
            this.wbDevice.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbDevice.Name = "wbDevice";
            this.wbDevice.ScrollBarsEnabled = false;
            this.wbDevice.Size = new System.Drawing.Size(783, 394);
            this.wbDevice.TabIndex = 0;
            this.wbDevice.NavigateError += new Navi.Base.Control.WebBrowserNavigateErrorEventHandler(this.wbDevice_NavigateError);
            this.wbDevice.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.wbDevice_Navigated);
            // 
            // frmMyNaviEquipment
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(783, 394);
            this.Controls.Add(this.wbDevice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMyNaviEquipment";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "我的设备";
            this.Load += new System.EventHandler(this.frmMyNaviEquipment_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the designer container when present and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        Navi.Base.Navione.autoVersion autoVersion = new Navi.Base.Navione.autoVersion();
        #endregion

        private void wbDevice_NavigateError(object sender, Navi.Base.Control.WebBrowserNavigateErrorEventArgs e)
        {
            string errorUrl = e.Url.ToString();
            int queryIndex = errorUrl.IndexOf('?');
            if (queryIndex >= 0)
                errorUrl = errorUrl.Substring(0, queryIndex);
            Common.SaveLog("我的导航地址出错", "我的导航地址出错", errorUrl, null);
        }
    }

    /// <summary>
    /// Parameterless delegate for PicEnable, raised when the refreshed device list is empty.
    /// </summary>
    public delegate void EventPicEnable();
    /// <summary>
    /// Parameterless delegate for OnPicEnable, raised when the refreshed device list has at least
    /// one device.
    /// </summary>
    public delegate void EventOnPicEnable();
}
