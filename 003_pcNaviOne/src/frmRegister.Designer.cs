namespace pcNaviOne
{
    partial class frmRegister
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
            this.labInfo = new System.Windows.Forms.Label();
            this.llLogin = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // labInfo
            // 
            this.labInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.labInfo.ForeColor = System.Drawing.Color.Gray;
            this.labInfo.Location = new System.Drawing.Point(60, 110);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(300, 40);
            this.labInfo.TabIndex = 0;
            this.labInfo.Text = "请在打开的网页中完成注册，注册后使用新帐号登录。";
            // 
            // llLogin
            // 
            this.llLogin.AutoSize = true;
            this.llLogin.LinkColor = System.Drawing.Color.FromArgb(21, 126, 187);
            this.llLogin.Location = new System.Drawing.Point(60, 160);
            this.llLogin.Name = "llLogin";
            this.llLogin.Size = new System.Drawing.Size(53, 12);
            this.llLogin.TabIndex = 1;
            this.llLogin.TabStop = true;
            this.llLogin.Text = "返回登录";
            this.llLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llLogin_LinkClicked);
            // 
            // frmRegister
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(425, 398);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.llLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmRegister";
            this.ShowInTaskbar = false;
            this.Text = "注册";
            this.Load += new System.EventHandler(this.frmRegister_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.LinkLabel llLogin;
    }
}
