using System.Windows.Forms;

namespace pcNaviOne
{
    /// <summary>
    /// 升级修复页面 (frmMain 的 frmUpdate 模块)
    /// </summary>
    public class frmUpdate : Form
    {
        /// <summary>
        /// 升级状态：0 空闲，1-60 升级中 (不能切换模块)，80 还原中
        /// </summary>
        public static int state = 0;

        public frmUpdate()
        {
            this.Name = "frmUpdate";
        }
    }
}
