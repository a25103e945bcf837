namespace pcNaviOne
{
    partial class frmUpdate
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
            this.pnlDowning = new System.Windows.Forms.Panel();
            this.lblDown = new System.Windows.Forms.Label();
            this.lblDownPcnt = new System.Windows.Forms.Label();
            this.progressBarDown = new System.Windows.Forms.ProgressBar();
            this.timerDown = new System.Windows.Forms.Timer(this.components);
            this.pnlDowning.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDowning
            // 
            this.pnlDowning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(234)))), ((int)(((byte)(204)))));
            this.pnlDowning.Controls.Add(this.lblDown);
            this.pnlDowning.Controls.Add(this.lblDownPcnt);
            this.pnlDowning.Controls.Add(this.progressBarDown);
            this.pnlDowning.Location = new System.Drawing.Point(0, 333);
            this.pnlDowning.Name = "pnlDowning";
            this.pnlDowning.Size = new System.Drawing.Size(766, 62);
            this.pnlDowning.TabIndex = 0;
            this.pnlDowning.Visible = false;
            // 
            // lblDown
            // 
            this.lblDown.AutoSize = true;
            this.lblDown.ForeColor = System.Drawing.Color.Green;
            this.lblDown.Location = new System.Drawing.Point(34, 15);
            this.lblDown.Name = "lblDown";
            this.lblDown.Size = new System.Drawing.Size(119, 12);
            this.lblDown.TabIndex = 0;
            this.lblDown.Text = "正在【下载升级文件】...";
            // 
            // lblDownPcnt
            // 
            this.lblDownPcnt.AutoSize = true;
            this.lblDownPcnt.Location = new System.Drawing.Point(566, 15);
            this.lblDownPcnt.Name = "lblDownPcnt";
            this.lblDownPcnt.Size = new System.Drawing.Size(65, 12);
            this.lblDownPcnt.TabIndex = 1;
            this.lblDownPcnt.Text = "已完成：0%";
            // 
            // progressBarDown
            // 
            this.progressBarDown.Location = new System.Drawing.Point(34, 33);
            this.progressBarDown.Name = "progressBarDown";
            this.progressBarDown.Size = new System.Drawing.Size(683, 14);
            this.progressBarDown.TabIndex = 2;
            // 
            // timerDown
            // 
            this.timerDown.Interval = 500;
            this.timerDown.Tick += new System.EventHandler(this.timerDown_Tick);
            // 
            // frmUpdate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(234)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(767, 395);
            this.Controls.Add(this.pnlDowning);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmUpdate";
            this.Text = "frmUpdate";
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.pnlDowning.ResumeLayout(false);
            this.pnlDowning.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlDowning;
        private System.Windows.Forms.Label lblDown;
        private System.Windows.Forms.Label lblDownPcnt;
        private System.Windows.Forms.ProgressBar progressBarDown;
        private System.Windows.Forms.Timer timerDown;
    }
}
