namespace pcNaviOne
{
    partial class frmMain
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.panel1 = new System.Windows.Forms.Panel();
            this.wbBottom = new Navi.Base.Control.CldWebBrowser();
            this.picFeedback = new System.Windows.Forms.PictureBox();
            this.picLogin = new System.Windows.Forms.PictureBox();
            this.picMin = new System.Windows.Forms.PictureBox();
            this.picMax = new System.Windows.Forms.PictureBox();
            this.picTitle = new System.Windows.Forms.PictureBox();
            this.picHomeMessage = new System.Windows.Forms.PictureBox();
            this.picPersonMessage = new System.Windows.Forms.PictureBox();
            this.PicBoxKb = new System.Windows.Forms.PictureBox();
            this.picIndex = new System.Windows.Forms.PictureBox();
            this.picMyDevice = new System.Windows.Forms.PictureBox();
            this.picUpgrade = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.picUpload = new System.Windows.Forms.PictureBox();
            this.picDevice = new System.Windows.Forms.PictureBox();
            this.lblMove = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.labHomeMsgNum = new System.Windows.Forms.LinkLabel();
            this.labPersonMsgNum = new System.Windows.Forms.LinkLabel();
            this.kmoney = new System.Windows.Forms.LinkLabel();
            this.lblDevice = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblVer = new System.Windows.Forms.Label();
            this.cmsSys = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiLiveUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.个人资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpSys = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.help = new System.Windows.Forms.ToolStripMenuItem();
            this.feedBack = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picFeedback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHomeMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxKb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMyDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpgrade)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDevice)).BeginInit();
            this.cmsSys.SuspendLayout();
            this.cmsNotify.SuspendLayout();
            this.helpSys.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 108);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(783, 395);
            this.panel1.TabIndex = 0;
            // 
            // wbBottom
            // 
            this.wbBottom.Location = new System.Drawing.Point(0, 505);
            this.wbBottom.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbBottom.Name = "wbBottom";
            this.wbBottom.ScrollBarsEnabled = false;
            this.wbBottom.Size = new System.Drawing.Size(783, 28);
            this.wbBottom.TabIndex = 1;
            // 
            // picFeedback
            // 
            this.picFeedback.Image = global::pcNaviOne.Resource1.feedback;
            this.picFeedback.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picFeedback.Location = new System.Drawing.Point(615, 0);
            this.picFeedback.Name = "picFeedback";
            this.picFeedback.Size = new System.Drawing.Size(42, 23);
            this.picFeedback.TabIndex = 2;
            this.picFeedback.TabStop = false;
            this.picFeedback.MouseLeave += new System.EventHandler(this.picFeedback_MouseLeave);
            this.picFeedback.MouseEnter += new System.EventHandler(this.picFeedback_MouseEnter);
            this.picFeedback.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFeedback_MouseDown);
            this.picFeedback.Click += new System.EventHandler(this.picFeedback_Click);
            // 
            // picLogin
            // 
            this.picLogin.Image = global::pcNaviOne.Resource1.Menu_ico;
            this.picLogin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogin.Location = new System.Drawing.Point(657, 0);
            this.picLogin.Name = "picLogin";
            this.picLogin.Size = new System.Drawing.Size(42, 23);
            this.picLogin.TabIndex = 3;
            this.picLogin.TabStop = false;
            this.picLogin.MouseEnter += new System.EventHandler(this.picLogin_MouseEnter);
            this.picLogin.MouseLeave += new System.EventHandler(this.picLogin_MouseLeave);
            this.picLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLogin_MouseDown);
            this.picLogin.Click += new System.EventHandler(this.picLogin_Click);
            // 
            // picMin
            // 
            this.picMin.Image = global::pcNaviOne.Resource1.S_ico21;
            this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMin.Location = new System.Drawing.Point(699, 0);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(42, 23);
            this.picMin.TabIndex = 4;
            this.picMin.TabStop = false;
            this.picMin.MouseEnter += new System.EventHandler(this.picMin_MouseEnter);
            this.picMin.MouseLeave += new System.EventHandler(this.picMin_MouseLeave);
            this.picMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMin_MouseDown);
            this.picMin.Click += new System.EventHandler(this.picMin_Click);
            // 
            // picMax
            // 
            this.picMax.Image = global::pcNaviOne.Resource1.C_ico;
            this.picMax.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMax.Location = new System.Drawing.Point(741, 0);
            this.picMax.Name = "picMax";
            this.picMax.Size = new System.Drawing.Size(42, 23);
            this.picMax.TabIndex = 5;
            this.picMax.TabStop = false;
            this.picMax.MouseEnter += new System.EventHandler(this.picMax_MouseEnter);
            this.picMax.MouseLeave += new System.EventHandler(this.picMax_MouseLeave);
            this.picMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMax_MouseDown);
            this.picMax.Click += new System.EventHandler(this.picMax_Click);
            // 
            // picTitle
            // 
            this.picTitle.BackgroundImage = global::pcNaviOne.Resource1.置灰头像_03;
            this.picTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picTitle.Location = new System.Drawing.Point(12, 38);
            this.picTitle.Name = "picTitle";
            this.picTitle.Size = new System.Drawing.Size(48, 48);
            this.picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picTitle.TabIndex = 6;
            this.picTitle.TabStop = false;
            this.picTitle.MouseEnter += new System.EventHandler(this.picTitle_MouseEnter);
            this.picTitle.MouseLeave += new System.EventHandler(this.picTitle_MouseLeave);
            this.picTitle.Click += new System.EventHandler(this.picTitle_Click);
            // 
            // picHomeMessage
            // 
            this.picHomeMessage.Image = ((System.Drawing.Image)(resources.GetObject("picHomeMessage.Image")));
            this.picHomeMessage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHomeMessage.Location = new System.Drawing.Point(68, 60);
            this.picHomeMessage.Name = "picHomeMessage";
            this.picHomeMessage.Size = new System.Drawing.Size(16, 16);
            this.picHomeMessage.TabIndex = 7;
            this.picHomeMessage.TabStop = false;
            this.picHomeMessage.MouseEnter += new System.EventHandler(this.picHomeMessage_MouseEnter);
            this.picHomeMessage.MouseLeave += new System.EventHandler(this.picHomeMessage_MouseLeave);
            this.picHomeMessage.Click += new System.EventHandler(this.picHomeMessage_Click);
            // 
            // picPersonMessage
            // 
            this.picPersonMessage.Image = ((System.Drawing.Image)(resources.GetObject("picPersonMessage.Image")));
            this.picPersonMessage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPersonMessage.Location = new System.Drawing.Point(118, 60);
            this.picPersonMessage.Name = "picPersonMessage";
            this.picPersonMessage.Size = new System.Drawing.Size(16, 16);
            this.picPersonMessage.TabIndex = 8;
            this.picPersonMessage.TabStop = false;
            this.picPersonMessage.MouseEnter += new System.EventHandler(this.picPersonMessage_MouseEnter);
            this.picPersonMessage.MouseLeave += new System.EventHandler(this.picPersonMessage_MouseLeave);
            this.picPersonMessage.Click += new System.EventHandler(this.picPersonMessage_Click);
            // 
            // PicBoxKb
            // 
            this.PicBoxKb.Image = ((System.Drawing.Image)(resources.GetObject("PicBoxKb.Image")));
            this.PicBoxKb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PicBoxKb.Location = new System.Drawing.Point(68, 80);
            this.PicBoxKb.Name = "PicBoxKb";
            this.PicBoxKb.Size = new System.Drawing.Size(16, 16);
            this.PicBoxKb.TabIndex = 9;
            this.PicBoxKb.TabStop = false;
            this.PicBoxKb.MouseEnter += new System.EventHandler(this.PicBoxKb_MouseEnter);
            this.PicBoxKb.MouseLeave += new System.EventHandler(this.PicBoxKb_MouseLeave);
            this.PicBoxKb.Click += new System.EventHandler(this.PicBoxKb_Click);
            // 
            // picIndex
            // 
            this.picIndex.Image = global::pcNaviOne.Resource1.ico_index3;
            this.picIndex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picIndex.Location = new System.Drawing.Point(315, 34);
            this.picIndex.Name = "picIndex";
            this.picIndex.Size = new System.Drawing.Size(90, 70);
            this.picIndex.TabIndex = 10;
            this.picIndex.TabStop = false;
            this.picIndex.Click += new System.EventHandler(this.picIndex_Click);
            // 
            // picMyDevice
            // 
            this.picMyDevice.Image = global::pcNaviOne.Resource1.ico_sb;
            this.picMyDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMyDevice.Location = new System.Drawing.Point(408, 34);
            this.picMyDevice.Name = "picMyDevice";
            this.picMyDevice.Size = new System.Drawing.Size(90, 70);
            this.picMyDevice.TabIndex = 11;
            this.picMyDevice.TabStop = false;
            this.picMyDevice.Click += new System.EventHandler(this.picMyDevice_Click);
            // 
            // picUpgrade
            // 
            this.picUpgrade.Image = global::pcNaviOne.Resource1.ico_sj;
            this.picUpgrade.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpgrade.Location = new System.Drawing.Point(501, 34);
            this.picUpgrade.Name = "picUpgrade";
            this.picUpgrade.Size = new System.Drawing.Size(90, 70);
            this.picUpgrade.TabIndex = 12;
            this.picUpgrade.TabStop = false;
            this.picUpgrade.Click += new System.EventHandler(this.picUpgrade_Click);
            // 
            // picBack
            // 
            this.picBack.Image = global::pcNaviOne.Resource1.ico_bf;
            this.picBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBack.Location = new System.Drawing.Point(594, 34);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(90, 70);
            this.picBack.TabIndex = 13;
            this.picBack.TabStop = false;
            this.picBack.Click += new System.EventHandler(this.picBack_Click);
            // 
            // picUpload
            // 
            this.picUpload.Image = global::pcNaviOne.Resource1.ico_sc;
            this.picUpload.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picUpload.Location = new System.Drawing.Point(687, 34);
            this.picUpload.Name = "picUpload";
            this.picUpload.Size = new System.Drawing.Size(90, 70);
            this.picUpload.TabIndex = 14;
            this.picUpload.TabStop = false;
            this.picUpload.Click += new System.EventHandler(this.picUpload_Click);
            // 
            // picDevice
            // 
            this.picDevice.Location = new System.Drawing.Point(8, 538);
            this.picDevice.Name = "picDevice";
            this.picDevice.Size = new System.Drawing.Size(19, 19);
            this.picDevice.TabIndex = 15;
            this.picDevice.TabStop = false;
            // 
            // lblMove
            // 
            this.lblMove.BackColor = System.Drawing.Color.Transparent;
            this.lblMove.Location = new System.Drawing.Point(0, 0);
            this.lblMove.Name = "lblMove";
            this.lblMove.Size = new System.Drawing.Size(783, 30);
            this.lblMove.TabIndex = 16;
            this.lblMove.Text = "";
            this.lblMove.Click += new System.EventHandler(this.lblMove_Click);
            this.lblMove.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseMove);
            this.lblMove.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseUp);
            this.lblMove.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMove_MouseDown);
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(68, 40);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(120, 16);
            this.lblUserName.TabIndex = 17;
            this.lblUserName.Text = "请登录";
            this.lblUserName.MouseEnter += new System.EventHandler(this.lblUserName_MouseEnter);
            this.lblUserName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblUserName_MouseDown);
            this.lblUserName.MouseLeave += new System.EventHandler(this.lblUserName_MouseLeave);
            // 
            // labHomeMsgNum
            // 
            this.labHomeMsgNum.Location = new System.Drawing.Point(86, 61);
            this.labHomeMsgNum.Name = "labHomeMsgNum";
            this.labHomeMsgNum.Size = new System.Drawing.Size(28, 14);
            this.labHomeMsgNum.TabIndex = 18;
            this.labHomeMsgNum.TabStop = true;
            this.labHomeMsgNum.Text = "0";
            this.labHomeMsgNum.MouseEnter += new System.EventHandler(this.labHomeMsgNum_MouseEnter);
            this.labHomeMsgNum.MouseLeave += new System.EventHandler(this.labHomeMsgNum_MouseLeave);
            this.labHomeMsgNum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labHomeMsgNum_LinkClicked);
            // 
            // labPersonMsgNum
            // 
            this.labPersonMsgNum.Location = new System.Drawing.Point(136, 61);
            this.labPersonMsgNum.Name = "labPersonMsgNum";
            this.labPersonMsgNum.Size = new System.Drawing.Size(28, 14);
            this.labPersonMsgNum.TabIndex = 19;
            this.labPersonMsgNum.TabStop = true;
            this.labPersonMsgNum.Text = "0";
            this.labPersonMsgNum.MouseEnter += new System.EventHandler(this.labPersonMsgNum_MouseEnter);
            this.labPersonMsgNum.MouseLeave += new System.EventHandler(this.labPersonMsgNum_MouseLeave);
            this.labPersonMsgNum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labPersonMsgNum_LinkClicked);
            // 
            // kmoney
            // 
            this.kmoney.Location = new System.Drawing.Point(86, 81);
            this.kmoney.Name = "kmoney";
            this.kmoney.Size = new System.Drawing.Size(100, 14);
            this.kmoney.TabIndex = 20;
            this.kmoney.TabStop = true;
            this.kmoney.Text = "K币:0";
            this.kmoney.MouseEnter += new System.EventHandler(this.kmoney_MouseEnter);
            this.kmoney.MouseLeave += new System.EventHandler(this.kmoney_MouseLeave);
            this.kmoney.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.kmoney_LinkClicked);
            // 
            // lblDevice
            // 
            this.lblDevice.Location = new System.Drawing.Point(30, 541);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(200, 14);
            this.lblDevice.TabIndex = 21;
            this.lblDevice.Text = "设备未连接";
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(240, 541);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(200, 14);
            this.lblState.TabIndex = 22;
            this.lblState.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(450, 541);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 14);
            this.label1.TabIndex = 23;
            this.label1.Text = "";
            // 
            // lblVer
            // 
            this.lblVer.Location = new System.Drawing.Point(700, 541);
            this.lblVer.Name = "lblVer";
            this.lblVer.Size = new System.Drawing.Size(75, 14);
            this.lblVer.TabIndex = 24;
            this.lblVer.Text = "";
            // 
            // cmsSys
            // 
            this.cmsSys.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLogin,
            this.tsmiDevice,
            this.tsmiInfo,
            this.tsmiSet,
            this.toolStripSeparator1,
            this.tsmiLiveUpdate,
            this.tsmiUpdate,
            this.toolStripSeparator2,
            this.tsmiAbout,
            this.toolStripSeparator3,
            this.tsmiExit});
            this.cmsSys.Name = "cmsSys";
            // 
            // tsmiLogin
            // 
            this.tsmiLogin.Name = "tsmiLogin";
            this.tsmiLogin.Text = "个人中心";
            this.tsmiLogin.Visible = false;
            // 
            // tsmiDevice
            // 
            this.tsmiDevice.Name = "tsmiDevice";
            this.tsmiDevice.Text = "修改头像";
            this.tsmiDevice.Click += new System.EventHandler(this.tsmiDevice_Click);
            // 
            // tsmiInfo
            // 
            this.tsmiInfo.Name = "tsmiInfo";
            this.tsmiInfo.Text = "个人资料";
            this.tsmiInfo.Click += new System.EventHandler(this.tsmiSet_Click);
            // 
            // tsmiSet
            // 
            this.tsmiSet.Name = "tsmiSet";
            this.tsmiSet.Text = "设置";
            this.tsmiSet.Click += new System.EventHandler(this.tsmiSet_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // tsmiLiveUpdate
            // 
            this.tsmiLiveUpdate.Name = "tsmiLiveUpdate";
            this.tsmiLiveUpdate.Text = "密码安全";
            this.tsmiLiveUpdate.Click += new System.EventHandler(this.tsmiLiveUpdate_Click);
            // 
            // tsmiUpdate
            // 
            this.tsmiUpdate.Name = "tsmiUpdate";
            this.tsmiUpdate.Text = "检查更新";
            this.tsmiUpdate.Click += new System.EventHandler(this.tsmiUpdate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Text = "关于";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "退出";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // cmsNotify
            // 
            this.cmsNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开ToolStripMenuItem,
            this.个人资料ToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.关于ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.cmsNotify.Name = "cmsNotify";
            // 
            // 打开ToolStripMenuItem
            // 
            this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
            this.打开ToolStripMenuItem.Text = "打开";
            this.打开ToolStripMenuItem.Click += new System.EventHandler(this.打开ToolStripMenuItem_Click);
            // 
            // 个人资料ToolStripMenuItem
            // 
            this.个人资料ToolStripMenuItem.Name = "个人资料ToolStripMenuItem";
            this.个人资料ToolStripMenuItem.Text = "个人资料";
            this.个人资料ToolStripMenuItem.Click += new System.EventHandler(this.个人资料ToolStripMenuItem_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Text = "设置";
            this.设置ToolStripMenuItem.Click += new System.EventHandler(this.设置ToolStripMenuItem_Click);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Text = "关于";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // helpSys
            // 
            this.helpSys.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.help,
            this.feedBack});
            this.helpSys.Name = "helpSys";
            // 
            // help
            // 
            this.help.Name = "help";
            this.help.Text = "在线帮助";
            this.help.Click += new System.EventHandler(this.help_Click);
            // 
            // feedBack
            // 
            this.feedBack.Name = "feedBack";
            this.feedBack.Text = "意见反馈";
            this.feedBack.Click += new System.EventHandler(this.feedBack_Click);
            // 
            // notifyMain
            // 
            this.notifyMain.ContextMenuStrip = this.cmsNotify;
            this.notifyMain.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyMain.Icon")));
            this.notifyMain.Text = "星途导航助手";
            this.notifyMain.Click += new System.EventHandler(this.notifyMain_Click);
            this.notifyMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyMain_MouseDoubleClick);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(236, 234, 238);
            this.ClientSize = new System.Drawing.Size(783, 560);
            this.Controls.Add(this.picFeedback);
            this.Controls.Add(this.picLogin);
            this.Controls.Add(this.picMin);
            this.Controls.Add(this.picMax);
            this.Controls.Add(this.picTitle);
            this.Controls.Add(this.picHomeMessage);
            this.Controls.Add(this.picPersonMessage);
            this.Controls.Add(this.PicBoxKb);
            this.Controls.Add(this.picIndex);
            this.Controls.Add(this.picMyDevice);
            this.Controls.Add(this.picUpgrade);
            this.Controls.Add(this.picBack);
            this.Controls.Add(this.picUpload);
            this.Controls.Add(this.picDevice);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.labHomeMsgNum);
            this.Controls.Add(this.labPersonMsgNum);
            this.Controls.Add(this.kmoney);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblVer);
            this.Controls.Add(this.wbBottom);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblMove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "星途导航助手";
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picFeedback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHomeMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPersonMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicBoxKb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMyDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpgrade)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUpload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDevice)).EndInit();
            this.cmsSys.ResumeLayout(false);
            this.cmsNotify.ResumeLayout(false);
            this.helpSys.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMove;
    }
}
