namespace pcNaviOne
{
    partial class frmLogin
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.btnMin = new System.Windows.Forms.PictureBox();
            this.llReg = new System.Windows.Forms.LinkLabel();
            this.llRemerber = new System.Windows.Forms.LinkLabel();
            this.cbPwd = new System.Windows.Forms.CheckBox();
            this.cbAutoLogin = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.btnExit = new System.Windows.Forms.PictureBox();
            this.txtUserName = new Navi.Base.Control.CLDTextBox();
            this.loging = new Navi.Base.Control.LoadingProgress();
            this.picLogin = new System.Windows.Forms.PictureBox();
            this.picCancel = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPassWord
            // 
            this.txtPassWord.BackColor = System.Drawing.Color.White;
            this.txtPassWord.ForeColor = System.Drawing.Color.DarkGray;
            this.txtPassWord.Location = new System.Drawing.Point(126, 138);
            this.txtPassWord.MaxLength = 40;
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.Size = new System.Drawing.Size(202, 21);
            this.txtPassWord.TabIndex = 1;
            this.txtPassWord.UseSystemPasswordChar = true;
            this.txtPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPassWord_KeyPress);
            // 
            // btnMin
            // 
            this.btnMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMin.Image = Resource1.S_ico;
            this.btnMin.Location = new System.Drawing.Point(301, 1);
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new System.Drawing.Size(44, 24);
            this.btnMin.TabIndex = 38;
            this.btnMin.TabStop = false;
            this.btnMin.Visible = false;
            this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
            this.btnMin.MouseEnter += new System.EventHandler(this.btnMin_MouseEnter);
            this.btnMin.MouseLeave += new System.EventHandler(this.btnMin_MouseLeave);
            // 
            // llReg
            // 
            this.llReg.AutoSize = true;
            this.llReg.BackColor = System.Drawing.Color.Transparent;
            this.llReg.LinkColor = System.Drawing.Color.FromArgb(21, 126, 187);
            this.llReg.Location = new System.Drawing.Point(334, 104);
            this.llReg.Name = "llReg";
            this.llReg.Size = new System.Drawing.Size(29, 12);
            this.llReg.TabIndex = 41;
            this.llReg.TabStop = true;
            this.llReg.Text = "注册";
            this.llReg.Visible = false;
            this.llReg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReg_LinkClicked);
            // 
            // llRemerber
            // 
            this.llRemerber.AutoSize = true;
            this.llRemerber.BackColor = System.Drawing.Color.Transparent;
            this.llRemerber.LinkColor = System.Drawing.Color.FromArgb(21, 126, 187);
            this.llRemerber.Location = new System.Drawing.Point(339, 144);
            this.llRemerber.Name = "llRemerber";
            this.llRemerber.Size = new System.Drawing.Size(53, 12);
            this.llRemerber.TabIndex = 42;
            this.llRemerber.TabStop = true;
            this.llRemerber.Text = "忘记密码";
            this.llRemerber.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llRemerber_LinkClicked);
            // 
            // cbPwd
            // 
            this.cbPwd.AutoSize = true;
            this.cbPwd.BackColor = System.Drawing.Color.Transparent;
            this.cbPwd.ForeColor = System.Drawing.Color.Green;
            this.cbPwd.Location = new System.Drawing.Point(126, 165);
            this.cbPwd.Name = "cbPwd";
            this.cbPwd.Size = new System.Drawing.Size(72, 16);
            this.cbPwd.TabIndex = 43;
            this.cbPwd.Text = "记住密码";
            this.cbPwd.UseVisualStyleBackColor = false;
            this.cbPwd.Visible = false;
            this.cbPwd.CheckedChanged += new System.EventHandler(this.cbPwd_CheckedChanged);
            // 
            // cbAutoLogin
            // 
            this.cbAutoLogin.AutoSize = true;
            this.cbAutoLogin.BackColor = System.Drawing.Color.Transparent;
            this.cbAutoLogin.ForeColor = System.Drawing.Color.Green;
            this.cbAutoLogin.Location = new System.Drawing.Point(217, 165);
            this.cbAutoLogin.Name = "cbAutoLogin";
            this.cbAutoLogin.Size = new System.Drawing.Size(72, 16);
            this.cbAutoLogin.TabIndex = 44;
            this.cbAutoLogin.Text = "自动登录";
            this.cbAutoLogin.UseVisualStyleBackColor = false;
            this.cbAutoLogin.Visible = false;
            this.cbAutoLogin.CheckedChanged += new System.EventHandler(this.cbAutoLogin_CheckedChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(1, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(429, 23);
            this.label1.TabIndex = 45;
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label1_MouseDown);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label1_MouseMove);
            this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label1_MouseUp);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(25, 255);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(43, 22);
            this.webBrowser1.TabIndex = 47;
            this.webBrowser1.Visible = false;
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.Transparent;
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.Image = Resource1.关闭;
            this.btnExit.Location = new System.Drawing.Point(379, 0);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(42, 23);
            this.btnExit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnExit.TabIndex = 48;
            this.btnExit.TabStop = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click_1);
            this.btnExit.MouseEnter += new System.EventHandler(this.btnExit_MouseEnter);
            this.btnExit.MouseLeave += new System.EventHandler(this.btnExit_MouseLeave);
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.FromArgb(240, 238, 241);
            this.txtUserName.BorderColor = System.Drawing.Color.Green;
            this.txtUserName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUserName.EmptyTextTip = "用户名/邮箱/手机号";
            this.txtUserName.ForeColor = System.Drawing.Color.DarkGray;
            this.txtUserName.Location = new System.Drawing.Point(127, 105);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(202, 14);
            this.txtUserName.TabIndex = 0;
            this.txtUserName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUserName_KeyPress);
            // 
            // loging
            // 
            this.loging.BackColor = System.Drawing.Color.Transparent;
            this.loging.BaseColor = System.Drawing.Color.FromArgb(193, 230, 173);
            this.loging.Location = new System.Drawing.Point(381, 55);
            this.loging.Name = "loging";
            this.loging.Size = new System.Drawing.Size(61, 63);
            this.loging.TabIndex = 49;
            this.loging.Text = "加载中";
            this.loging.Visible = false;
            // 
            // picLogin
            // 
            this.picLogin.BackColor = System.Drawing.Color.Transparent;
            this.picLogin.BackgroundImage = Resource1.loginbtn01;
            this.picLogin.Location = new System.Drawing.Point(126, 207);
            this.picLogin.Name = "picLogin";
            this.picLogin.Size = new System.Drawing.Size(80, 28);
            this.picLogin.TabIndex = 50;
            this.picLogin.TabStop = false;
            this.picLogin.Click += new System.EventHandler(this.picLogin_Click);
            this.picLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLogin_MouseDown);
            this.picLogin.MouseEnter += new System.EventHandler(this.picLogin_MouseEnter);
            this.picLogin.MouseLeave += new System.EventHandler(this.picLogin_MouseLeave);
            // 
            // picCancel
            // 
            this.picCancel.BackColor = System.Drawing.Color.Transparent;
            this.picCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picCancel.BackgroundImage")));
            this.picCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCancel.Location = new System.Drawing.Point(248, 207);
            this.picCancel.Name = "picCancel";
            this.picCancel.Size = new System.Drawing.Size(80, 28);
            this.picCancel.TabIndex = 51;
            this.picCancel.TabStop = false;
            this.picCancel.Click += new System.EventHandler(this.picCancel_Click);
            // 
            // frmLogin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(430, 295);
            this.Controls.Add(this.picCancel);
            this.Controls.Add(this.picLogin);
            this.Controls.Add(this.loging);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.cbAutoLogin);
            this.Controls.Add(this.cbPwd);
            this.Controls.Add(this.llRemerber);
            this.Controls.Add(this.llReg);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录星途导航助手..";
            this.TransparencyKey = this.BackColor;
            this.Load += new System.EventHandler(this.frmLogin_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.PictureBox btnMin;
        private System.Windows.Forms.LinkLabel llReg;
        private System.Windows.Forms.LinkLabel llRemerber;
        private System.Windows.Forms.CheckBox cbPwd;
        private System.Windows.Forms.CheckBox cbAutoLogin;
        private System.Windows.Forms.Label label1;
        private Navi.Base.Control.CLDTextBox txtUserName;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.PictureBox btnExit;
        private Navi.Base.Control.LoadingProgress loging;
        private System.Windows.Forms.PictureBox picLogin;
        private System.Windows.Forms.PictureBox picCancel;
    }
}
