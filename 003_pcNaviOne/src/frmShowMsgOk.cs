/*
 * A modal notice: ShowMsg sets the caption and text, and btnOK, as AcceptButton with
 * DialogResult.OK, ends the ShowDialog call.
 */
using System.Windows.Forms;

namespace pcNaviOne
{
    /// <summary>
    /// 提示消息，按"确定"关闭 (ShowDialog)
    /// </summary>
    public partial class frmShowMsgOk : Form
    {
        public frmShowMsgOk()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示消息接口
        /// </summary>
        public void ShowMsg(string title, string msg)
        {
            this.Text = title;
            this.lblMsg.Text = msg;
        }
    }
}
