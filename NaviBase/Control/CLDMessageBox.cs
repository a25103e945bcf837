using System.Windows.Forms;

namespace Navi.Base.Control
{
    /// <summary>
    /// 消息框：模态显示于当前活动窗口之上，返回按下按钮的 DialogResult
    /// </summary>
    public class CLDMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, null, null);
        }

        /// <summary>
        /// yesText、noText：“是”、“否”按钮上显示的文字
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string yesText, string noText)
        {
            using (frmMessageBox frm = new frmMessageBox(text, caption, buttons, icon, yesText, noText))
            {
                return frm.ShowDialog();
            }
        }

        /// <summary>
        /// 同 Show。每处调用的前三个参数都是 (true, false, false)，调用方未体现其作用，显示不受其影响
        /// </summary>
        public static DialogResult Shows(bool flag1, bool flag2, bool flag3, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon);
        }
    }

    /// <summary>
    /// 主窗口最小化 (frmMain.isMin) 时使用的消息框：居于屏幕中央、置顶并显示在任务栏
    /// </summary>
    public class CLDMessageBoxOk
    {
        /// <summary>
        /// 每处调用的前三个参数都是 (true, false, 0)，调用方未体现其作用，显示不受其影响
        /// </summary>
        public static DialogResult Shows(bool flag1, bool flag2, int value, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (frmMessageBox frm = new frmMessageBox(text, caption, buttons, icon, null, null))
            {
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowInTaskbar = true;
                frm.TopMost = true;
                return frm.ShowDialog();
            }
        }
    }

    /// <summary>
    /// CLDMessageBox 的另一品牌名
    /// </summary>
    public class OBDAREXMessageBox : CLDMessageBox
    {
    }

    /// <summary>
    /// CLDMessageBoxOk 的另一品牌名
    /// </summary>
    public class OBDAREXMessageBoxOk : CLDMessageBoxOk
    {
    }
}
