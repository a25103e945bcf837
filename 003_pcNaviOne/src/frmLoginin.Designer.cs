namespace pcNaviOne
{
    partial class frmLoginin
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
            this.labTitle = new System.Windows.Forms.Label();
            this.txtUserName = new Navi.Base.Control.CLDTextBox();
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.cbAutoLogin = new System.Windows.Forms.CheckBox();
            this.picLogin = new System.Windows.Forms.PictureBox();
            this.llReg = new System.Windows.Forms.LinkLabel();
            this.llRemerber = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).BeginInit();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.labTitle.ForeColor = System.Drawing.Color.Green;
            this.labTitle.Location = new System.Drawing.Point(60, 70);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(112, 14);
            this.labTitle.TabIndex = 6;
            this.labTitle.Text = "登录示例导航家园";
            // 
            // txtUserName
            // 
            this.txtUserName.BackColor = System.Drawing.Color.White;
            this.txtUserName.BorderColor = System.Drawing.Color.Green;
            this.txtUserName.EmptyTextTip = "用户名/邮箱/手机号";
            this.txtUserName.ForeColor = System.Drawing.Color.DarkGray;
            this.txtUserName.Location = new System.Drawing.Point(60, 110);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(230, 21);
            this.txtUserName.TabIndex = 0;
            // 
            // txtPassWord
            // 
            this.txtPassWord.BackColor = System.Drawing.Color.White;
            this.txtPassWord.ForeColor = System.Drawing.Color.DarkGray;
            this.txtPassWord.Location = new System.Drawing.Point(60, 150);
            this.txtPassWord.MaxLength = 40;
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.Size = new System.Drawing.Size(230, 21);
            this.txtPassWord.TabIndex = 1;
            this.txtPassWord.UseSystemPasswordChar = true;
            this.txtPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPassWord_KeyPress);
            // 
            // cbAutoLogin
            // 
            this.cbAutoLogin.AutoSize = true;
            this.cbAutoLogin.ForeColor = System.Drawing.Color.Green;
            this.cbAutoLogin.Location = new System.Drawing.Point(60, 185);
            this.cbAutoLogin.Name = "cbAutoLogin";
            this.cbAutoLogin.Size = new System.Drawing.Size(72, 16);
            this.cbAutoLogin.TabIndex = 2;
            this.cbAutoLogin.Text = "自动登录";
            this.cbAutoLogin.UseVisualStyleBackColor = false;
            // 
            // picLogin
            // 
            this.picLogin.BackgroundImage = Resource1.loginbtn01;
            this.picLogin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogin.Location = new System.Drawing.Point(60, 220);
            this.picLogin.Name = "picLogin";
            this.picLogin.Size = new System.Drawing.Size(80, 28);
            this.picLogin.TabIndex = 3;
            this.picLogin.TabStop = false;
            this.picLogin.Click += new System.EventHandler(this.picLogin_Click);
            this.picLogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLogin_MouseDown);
            this.picLogin.MouseEnter += new System.EventHandler(this.picLogin_MouseEnter);
            this.picLogin.MouseLeave += new System.EventHandler(this.picLogin_MouseLeave);
            // 
            // llReg
            // 
            this.llReg.AutoSize = true;
            this.llReg.LinkColor = System.Drawing.Color.FromArgb(21, 126, 187);
            this.llReg.Location = new System.Drawing.Point(300, 114);
            this.llReg.Name = "llReg";
            this.llReg.Size = new System.Drawing.Size(29, 12);
            this.llReg.TabIndex = 4;
            this.llReg.TabStop = true;
            this.llReg.Text = "注册";
            this.llReg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llReg_LinkClicked);
            // 
            // llRemerber
            // 
            this.llRemerber.AutoSize = true;
            this.llRemerber.LinkColor = System.Drawing.Color.FromArgb(21, 126, 187);
            this.llRemerber.Location = new System.Drawing.Point(300, 154);
            this.llRemerber.Name = "llRemerber";
            this.llRemerber.Size = new System.Drawing.Size(53, 12);
            this.llRemerber.TabIndex = 5;
            this.llRemerber.TabStop = true;
            this.llRemerber.Text = "忘记密码";
            this.llRemerber.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llRemerber_LinkClicked);
            // 
            // frmLoginin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 398);
            this.Controls.Add(this.labTitle);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.cbAutoLogin);
            this.Controls.Add(this.picLogin);
            this.Controls.Add(this.llReg);
            this.Controls.Add(this.llRemerber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLoginin";
            this.ShowInTaskbar = false;
            this.Text = "登录";
            ((System.ComponentModel.ISupportInitialize)(this.picLogin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labTitle;
        private Navi.Base.Control.CLDTextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassWord;
        private System.Windows.Forms.CheckBox cbAutoLogin;
        private System.Windows.Forms.PictureBox picLogin;
        private System.Windows.Forms.LinkLabel llReg;
        private System.Windows.Forms.LinkLabel llRemerber;
    }
}
