namespace pcNaviOne
{
    partial class frmSetuping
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
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPcnt = new System.Windows.Forms.Label();
            this.progressBarSetup = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlCancel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtQQ = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.btnCancelOk = new System.Windows.Forms.Button();
            this.btnCancelBack = new System.Windows.Forms.Button();
            this.timerSetup = new System.Windows.Forms.Timer(this.components);
            this.pnlCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.ForeColor = System.Drawing.Color.Green;
            this.lblTitle.Location = new System.Drawing.Point(34, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(119, 12);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "正在【安装导航】...";
            // 
            // lblPcnt
            // 
            this.lblPcnt.AutoSize = true;
            this.lblPcnt.Location = new System.Drawing.Point(566, 15);
            this.lblPcnt.Name = "lblPcnt";
            this.lblPcnt.Size = new System.Drawing.Size(65, 12);
            this.lblPcnt.TabIndex = 1;
            this.lblPcnt.Text = "已完成：0%";
            // 
            // progressBarSetup
            // 
            this.progressBarSetup.Location = new System.Drawing.Point(34, 33);
            this.progressBarSetup.Name = "progressBarSetup";
            this.progressBarSetup.Size = new System.Drawing.Size(683, 14);
            this.progressBarSetup.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(627, 60);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消升级";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlCancel
            // 
            this.pnlCancel.Controls.Add(this.label1);
            this.pnlCancel.Controls.Add(this.txtReason);
            this.pnlCancel.Controls.Add(this.label2);
            this.pnlCancel.Controls.Add(this.txtQQ);
            this.pnlCancel.Controls.Add(this.label3);
            this.pnlCancel.Controls.Add(this.txtContact);
            this.pnlCancel.Controls.Add(this.btnCancelOk);
            this.pnlCancel.Controls.Add(this.btnCancelBack);
            this.pnlCancel.Location = new System.Drawing.Point(34, 100);
            this.pnlCancel.Name = "pnlCancel";
            this.pnlCancel.Size = new System.Drawing.Size(683, 200);
            this.pnlCancel.TabIndex = 4;
            this.pnlCancel.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "取消原因：";
            // 
            // txtReason
            // 
            this.txtReason.Location = new System.Drawing.Point(80, 5);
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new System.Drawing.Size(400, 60);
            this.txtReason.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "QQ：";
            // 
            // txtQQ
            // 
            this.txtQQ.Location = new System.Drawing.Point(80, 80);
            this.txtQQ.Name = "txtQQ";
            this.txtQQ.Size = new System.Drawing.Size(160, 21);
            this.txtQQ.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "联系方式：";
            // 
            // txtContact
            // 
            this.txtContact.Location = new System.Drawing.Point(80, 110);
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(160, 21);
            this.txtContact.TabIndex = 5;
            // 
            // btnCancelOk
            // 
            this.btnCancelOk.Location = new System.Drawing.Point(80, 150);
            this.btnCancelOk.Name = "btnCancelOk";
            this.btnCancelOk.Size = new System.Drawing.Size(90, 24);
            this.btnCancelOk.TabIndex = 6;
            this.btnCancelOk.Text = "确定取消";
            this.btnCancelOk.Click += new System.EventHandler(this.btnCancelOk_Click);
            // 
            // btnCancelBack
            // 
            this.btnCancelBack.Location = new System.Drawing.Point(190, 150);
            this.btnCancelBack.Name = "btnCancelBack";
            this.btnCancelBack.Size = new System.Drawing.Size(90, 24);
            this.btnCancelBack.TabIndex = 7;
            this.btnCancelBack.Text = "继续升级";
            this.btnCancelBack.Click += new System.EventHandler(this.btnCancelBack_Click);
            // 
            // timerSetup
            // 
            this.timerSetup.Enabled = true;
            this.timerSetup.Interval = 500;
            this.timerSetup.Tick += new System.EventHandler(this.timerSetup_Tick);
            // 
            // frmSetuping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(234)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(767, 395);
            this.Controls.Add(this.pnlCancel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBarSetup);
            this.Controls.Add(this.lblPcnt);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSetuping";
            this.ShowInTaskbar = false;
            this.Text = "frmSetuping";
            this.pnlCancel.ResumeLayout(false);
            this.pnlCancel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblPcnt;
        private System.Windows.Forms.ProgressBar progressBarSetup;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtReason;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtQQ;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.Button btnCancelOk;
        private System.Windows.Forms.Button btnCancelBack;
        private System.Windows.Forms.Timer timerSetup;
    }
}
