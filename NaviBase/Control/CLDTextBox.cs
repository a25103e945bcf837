using System.Drawing;
using System.Windows.Forms;

namespace Navi.Base.Control
{
    /// <summary>
    /// 带边框颜色与空白提示文字的文本框
    /// </summary>
    public class CLDTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private Color borderColor = Color.Green;
        private string emptyTextTip = "";

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// 文本为空且未获得焦点时显示的提示文字
        /// </summary>
        public string EmptyTextTip
        {
            get { return emptyTextTip; }
            set { emptyTextTip = value; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && IsHandleCreated)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                {
                    if (Text.Length == 0 && !Focused && !string.IsNullOrEmpty(emptyTextTip))
                        TextRenderer.DrawText(g, emptyTextTip, Font, ClientRectangle, SystemColors.GrayText, BackColor,
                            TextFormatFlags.Left | TextFormatFlags.Top);
                    using (Pen pen = new Pen(borderColor))
                        g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }

    /// <summary>
    /// CLDTextBox 的另一品牌名
    /// </summary>
    public class OBDAREXTextBox : CLDTextBox
    {
    }
}
