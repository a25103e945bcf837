/*
 * Shows the program's about and settings dialogs modally over an owner window and disposes each
 * form when it closes.
 */
using System.Windows.Forms;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 公共对话框：关于、设置
    /// </summary>
    public static class NavioneCommon
    {
        /// <summary>
        /// 显示“关于”对话框
        /// </summary>
        public static void ShowAbout(Form owner, FormStartPosition startPosition)
        {
            // ShowDialog blocks until the dialog closes, then the using block disposes it; the
            // dialog result is not returned to the caller.
            using (frmAbout frm = new frmAbout())
            {
                frm.StartPosition = startPosition;
                frm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// 显示“设置”对话框，确定后写入程序目录 system.ini 的 [Config]
        /// </summary>
        public static void ShowSet(string userId, Form owner, FormStartPosition startPosition)
        {
            using (frmSet frm = new frmSet())
            {
                frm.StartPosition = startPosition;
                frm.ShowDialog(owner);
            }
        }
    }
}
