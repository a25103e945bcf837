namespace UninstallReason
{
    partial class frmUninstReason
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUninstReason));
            this.chbox1 = new System.Windows.Forms.CheckBox();
            this.chbox2 = new System.Windows.Forms.CheckBox();
            this.chbox3 = new System.Windows.Forms.CheckBox();
            this.reason = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chbox4 = new System.Windows.Forms.CheckBox();
            this.picSure = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picSure)).BeginInit();
            this.SuspendLayout();
            // 
            // chbox1
            // 
            this.chbox1.AutoSize = true;
            this.chbox1.BackColor = System.Drawing.Color.Transparent;
            this.chbox1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.chbox1.ForeColor = System.Drawing.Color.OliveDrab;
            this.chbox1.Location = new System.Drawing.Point(76, 194);
            this.chbox1.Name = "chbox1";
            this.chbox1.Size = new System.Drawing.Size(118, 24);
            this.chbox1.TabIndex = 4;
            this.chbox1.Text = "暂不再使用了";
            this.chbox1.UseVisualStyleBackColor = false;
            this.chbox1.CheckStateChanged += new System.EventHandler(this.chbox1_CheckStateChanged);
            this.chbox1.CheckedChanged += new System.EventHandler(this.chbox1_CheckedChanged);
            // 
            // chbox2
            // 
            this.chbox2.AutoSize = true;
            this.chbox2.BackColor = System.Drawing.Color.Transparent;
            this.chbox2.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.chbox2.ForeColor = System.Drawing.Color.OliveDrab;
            this.chbox2.Location = new System.Drawing.Point(76, 224);
            this.chbox2.Name = "chbox2";
            this.chbox2.Size = new System.Drawing.Size(163, 24);
            this.chbox2.TabIndex = 5;
            this.chbox2.Text = "使用过程中遇到问题";
            this.chbox2.UseVisualStyleBackColor = false;
            this.chbox2.CheckStateChanged += new System.EventHandler(this.chbox2_CheckStateChanged);
            this.chbox2.CheckedChanged += new System.EventHandler(this.chbox2_CheckedChanged);
            // 
            // chbox3
            // 
            this.chbox3.AutoSize = true;
            this.chbox3.BackColor = System.Drawing.Color.Transparent;
            this.chbox3.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.chbox3.ForeColor = System.Drawing.Color.OliveDrab;
            this.chbox3.Location = new System.Drawing.Point(76, 254);
            this.chbox3.Name = "chbox3";
            this.chbox3.Size = new System.Drawing.Size(148, 24);
            this.chbox3.TabIndex = 6;
            this.chbox3.Text = "功能不能满足需求";
            this.chbox3.UseVisualStyleBackColor = false;
            this.chbox3.CheckStateChanged += new System.EventHandler(this.chbox3_CheckStateChanged);
            this.chbox3.CheckedChanged += new System.EventHandler(this.chbox3_CheckedChanged);
            // 
            // reason
            // 
            this.reason.Location = new System.Drawing.Point(65, 343);
            this.reason.Multiline = true;
            this.reason.Name = "reason";
            this.reason.Size = new System.Drawing.Size(654, 112);
            this.reason.TabIndex = 7;
            this.reason.TextChanged += new System.EventHandler(this.reason_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.OliveDrab;
            this.label3.Location = new System.Drawing.Point(69, 313);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(171, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "其他原因(请在下边说明)";
            // 
            // chbox4
            // 
            this.chbox4.AutoSize = true;
            this.chbox4.BackColor = System.Drawing.Color.Transparent;
            this.chbox4.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Bold);
            this.chbox4.ForeColor = System.Drawing.Color.OliveDrab;
            this.chbox4.Location = new System.Drawing.Point(76, 284);
            this.chbox4.Name = "chbox4";
            this.chbox4.Size = new System.Drawing.Size(148, 24);
            this.chbox4.TabIndex = 9;
            this.chbox4.Text = "对系统速度有影响";
            this.chbox4.UseVisualStyleBackColor = false;
            this.chbox4.CheckStateChanged += new System.EventHandler(this.chbox4_CheckStateChanged);
            this.chbox4.CheckedChanged += new System.EventHandler(this.chbox4_CheckedChanged);
            // 
            // picSure
            // 
            this.picSure.Enabled = false;
            this.picSure.Image = global::UninstallReason.Properties.Resources.ok_hui;
            this.picSure.Location = new System.Drawing.Point(113, 475);
            this.picSure.Name = "picSure";
            this.picSure.Size = new System.Drawing.Size(172, 33);
            this.picSure.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSure.TabIndex = 10;
            this.picSure.TabStop = false;
            this.picSure.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("宋体", 10F);
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(96, 543);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(196, 14);
            this.linkLabel1.TabIndex = 11;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.navi-vendor.example/";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(13, 540);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "云途官网 :";
            // 
            // frmUninstReason
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = global::UninstallReason.Properties.Resources.bg;
            this.ClientSize = new System.Drawing.Size(785, 578);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.picSure);
            this.Controls.Add(this.chbox4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.reason);
            this.Controls.Add(this.chbox3);
            this.Controls.Add(this.chbox2);
            this.Controls.Add(this.chbox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmUninstReason";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "卸载原因";
            this.Resize += new System.EventHandler(this.frmUninstReason_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.picSure)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chbox1;
        private System.Windows.Forms.CheckBox chbox2;
        private System.Windows.Forms.CheckBox chbox3;
        private System.Windows.Forms.TextBox reason;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chbox4;
        private System.Windows.Forms.PictureBox picSure;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label1;
    }
}
