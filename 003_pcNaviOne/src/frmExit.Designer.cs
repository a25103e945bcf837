namespace pcNaviOne
{
    partial class frmExit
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
            this.lblMsg = new System.Windows.Forms.Label();
            this.rbTray = new System.Windows.Forms.RadioButton();
            this.rbExit = new System.Windows.Forms.RadioButton();
            this.chkNoTip = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMsg.Location = new System.Drawing.Point(24, 20);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(230, 17);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "关闭主窗体时：";
            // 
            // rbTray
            // 
            this.rbTray.Location = new System.Drawing.Point(40, 46);
            this.rbTray.Name = "rbTray";
            this.rbTray.Size = new System.Drawing.Size(200, 20);
            this.rbTray.TabIndex = 1;
            this.rbTray.Text = "最小化到系统托盘";
            // 
            // rbExit
            // 
            this.rbExit.Location = new System.Drawing.Point(40, 70);
            this.rbExit.Name = "rbExit";
            this.rbExit.Size = new System.Drawing.Size(200, 20);
            this.rbExit.TabIndex = 2;
            this.rbExit.Text = "退出程序";
            // 
            // chkNoTip
            // 
            this.chkNoTip.Location = new System.Drawing.Point(24, 104);
            this.chkNoTip.Name = "chkNoTip";
            this.chkNoTip.Size = new System.Drawing.Size(200, 20);
            this.chkNoTip.TabIndex = 3;
            this.chkNoTip.Text = "不再提示";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(96, 140);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确 定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(180, 140);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取 消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmExit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(274, 180);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkNoTip);
            this.Controls.Add(this.rbExit);
            this.Controls.Add(this.rbTray);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.RadioButton rbTray;
        private System.Windows.Forms.RadioButton rbExit;
        private System.Windows.Forms.CheckBox chkNoTip;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
