namespace Navi.Base.Navione
{
    partial class frmSet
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
            this.chkTip = new System.Windows.Forms.CheckBox();
            this.grpClose = new System.Windows.Forms.GroupBox();
            this.rdoTray = new System.Windows.Forms.RadioButton();
            this.rdoExit = new System.Windows.Forms.RadioButton();
            this.chkAutoLogin = new System.Windows.Forms.CheckBox();
            this.lblFileDown = new System.Windows.Forms.Label();
            this.txtFileDown = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpClose.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkTip
            // 
            this.chkTip.AutoSize = true;
            this.chkTip.Location = new System.Drawing.Point(12, 15);
            this.chkTip.Name = "chkTip";
            this.chkTip.TabIndex = 0;
            this.chkTip.Text = "关闭主窗口时询问";
            // 
            // grpClose
            // 
            this.grpClose.Controls.Add(this.rdoExit);
            this.grpClose.Controls.Add(this.rdoTray);
            this.grpClose.Location = new System.Drawing.Point(12, 40);
            this.grpClose.Name = "grpClose";
            this.grpClose.Size = new System.Drawing.Size(296, 70);
            this.grpClose.TabIndex = 1;
            this.grpClose.TabStop = false;
            this.grpClose.Text = "关闭主窗口时";
            // 
            // rdoTray
            // 
            this.rdoTray.AutoSize = true;
            this.rdoTray.Location = new System.Drawing.Point(12, 20);
            this.rdoTray.Name = "rdoTray";
            this.rdoTray.TabIndex = 0;
            this.rdoTray.Text = "最小化到系统托盘";
            // 
            // rdoExit
            // 
            this.rdoExit.AutoSize = true;
            this.rdoExit.Location = new System.Drawing.Point(12, 44);
            this.rdoExit.Name = "rdoExit";
            this.rdoExit.TabIndex = 1;
            this.rdoExit.Text = "退出程序";
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.AutoSize = true;
            this.chkAutoLogin.Location = new System.Drawing.Point(12, 120);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.TabIndex = 2;
            this.chkAutoLogin.Text = "自动登录";
            // 
            // lblFileDown
            // 
            this.lblFileDown.AutoSize = true;
            this.lblFileDown.Location = new System.Drawing.Point(12, 150);
            this.lblFileDown.Name = "lblFileDown";
            this.lblFileDown.TabIndex = 3;
            this.lblFileDown.Text = "下载目录：";
            // 
            // txtFileDown
            // 
            this.txtFileDown.Location = new System.Drawing.Point(12, 170);
            this.txtFileDown.Name = "txtFileDown";
            this.txtFileDown.Size = new System.Drawing.Size(220, 21);
            this.txtFileDown.TabIndex = 4;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(238, 168);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(70, 25);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "浏览...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(152, 210);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(233, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSet
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 250);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtFileDown);
            this.Controls.Add(this.lblFileDown);
            this.Controls.Add(this.chkAutoLogin);
            this.Controls.Add(this.grpClose);
            this.Controls.Add(this.chkTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSet";
            this.ShowInTaskbar = false;
            this.Text = "设置";
            this.Load += new System.EventHandler(this.frmSet_Load);
            this.grpClose.ResumeLayout(false);
            this.grpClose.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkTip;
        private System.Windows.Forms.GroupBox grpClose;
        private System.Windows.Forms.RadioButton rdoTray;
        private System.Windows.Forms.RadioButton rdoExit;
        private System.Windows.Forms.CheckBox chkAutoLogin;
        private System.Windows.Forms.Label lblFileDown;
        private System.Windows.Forms.TextBox txtFileDown;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
