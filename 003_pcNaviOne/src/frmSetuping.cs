/*
 * Shows install progress by polling the static pcnt, which other code writes, on each timerSetup
 * tick. Cancelling is two steps: btnCancel opens pnlCancel, and btnCancelOk stops the setup
 * through Common.StopSetuping. The SetupPara it returns is filled with the reason, QQ and contact
 * text, then passed to a new frmCancelUpdate.
 */
using System;
using System.Windows.Forms;
using Navi.Base.Control;

namespace pcNaviOne
{
    /// <summary>
    /// 安装进度 (frmUpdate 中)；取消升级时填写原因、QQ 与联系方式，停止安装并用备份还原设备 (frmCancelUpdate)
    /// </summary>
    public partial class frmSetuping : Form
    {
        /// <summary>
        /// 安装进度 (0-100)，由 Common.Setuping 写入
        /// </summary>
        public static int pcnt = 0;

        public frmSetuping()
        {
            InitializeComponent();
        }

        private void timerSetup_Tick(object sender, EventArgs e)
        {
            // A ProgressBar throws when Value falls outside its range, so pcnt is clamped to
            // 0..100 first; e.g. pcnt 120 draws a full bar.
            progressBarSetup.Value = Math.Min(100, Math.Max(0, pcnt));
            // The label shows the unclamped pcnt, so 120 reads "120%".
            lblPcnt.Text = " 已完成：" + pcnt + "%";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            pnlCancel.Visible = true;
        }

        private void btnCancelBack_Click(object sender, EventArgs e)
        {
            pnlCancel.Visible = false;
        }

        private void btnCancelOk_Click(object sender, EventArgs e)
        {
            if (Common.LinkDevice != null && Common.LinkDevice.id > 0)
            {
                // The statistic is sent before stopping, so it is recorded even when StopSetuping
                // returns null.
                Common.stat(Common.userid.ToString(), Common.LinkDevice.id.ToString(), "升级", "取消升级(frmSetuping)");
                SetupPara para = Common.StopSetuping();
                // With no SetupPara the method just returns: the panel stays open and no cancel
                // form appears.
                if (para == null) return;
                para.CancelReason = txtReason.Text;
                para.QQ = txtQQ.Text;
                para.Contact = txtContact.Text;
                pnlCancel.Visible = false;
                new frmCancelUpdate(para, true).Show();
            }
            else
            {
                CLDMessageBox.Shows(true, false, false, "设备未连接，请先连接设备。", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
