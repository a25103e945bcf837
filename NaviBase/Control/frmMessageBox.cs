/*
 * Builds a message box at run time. Designer controls receive the caption, text and icon. Buttons
 * are generated from the chosen MessageBoxButtons value with Chinese captions. The client area is
 * then sized from the label, the icon and the number of buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Navi.Base.Control
{
    /// <summary>
    /// 消息框窗体：文字、标题、图标和按钮，按下的按钮即窗体的 DialogResult
    /// </summary>
    internal partial class frmMessageBox : Form
    {
        // 按 MessageBoxButtons 的值 (OK, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel) 排列
        private static readonly DialogResult[][] buttonResults =
        {
            new[] { DialogResult.OK },
            new[] { DialogResult.OK, DialogResult.Cancel },
            new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
            new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
            new[] { DialogResult.Yes, DialogResult.No },
            new[] { DialogResult.Retry, DialogResult.Cancel },
        };

        /// <summary>
        /// yesText、noText 不为 null 时替换“是”、“否”按钮的文字
        /// </summary>
        public frmMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string yesText, string noText)
        {
            InitializeComponent();
            this.Text = caption;
            lblText.Text = text;
            Icon ico = getIcon(icon);
            // Without an icon, the label moves left into the icon's slot so no blank gap is left.
            if (ico != null)
                picIcon.Image = ico.ToBitmap();
            else
                lblText.Left = picIcon.Left;

            // The enum value is the row index, so the table rows must stay in enum order; a value
            // outside 0–5 throws IndexOutOfRangeException.
            DialogResult[] results = buttonResults[(int)buttons];
            // 从右向左排列，倒序加入使按钮按常规顺序显示
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button btn = new Button();
                btn.DialogResult = results[i];
                btn.Size = new Size(75, 25);
                btn.Text = getCaption(results[i], yesText, noText);
                pnlButtons.Controls.Add(btn);
                // The first result becomes the Enter key and the last the Esc key. For example,
                // YesNo gives Yes on Enter and No on Esc, and with OK alone the single button
                // serves both keys.
                if (i == 0)
                    this.AcceptButton = btn;
                if (i == results.Length - 1)
                    this.CancelButton = btn;
            }
            // Width is the larger of the label's right edge plus 24 and 90 pixels per button plus
            // 24, so three buttons need at least 294 even for a short text. The button panel sits
            // 16 pixels below the lower of the label and the icon.
            this.ClientSize = new Size(Math.Max(lblText.Right + 24, 90 * results.Length + 24),
                Math.Max(lblText.Bottom, picIcon.Bottom) + 16 + pnlButtons.Height);
        }

        private static string getCaption(DialogResult result, string yesText, string noText)
        {
            switch (result)
            {
                case DialogResult.OK: return "确定";
                case DialogResult.Cancel: return "取消";
                case DialogResult.Abort: return "中止";
                case DialogResult.Retry: return "重试";
                case DialogResult.Ignore: return "忽略";
                case DialogResult.Yes: return yesText ?? "是";
                // The default branch covers No; yesText and noText change only the Yes and No
                // captions.
                default: return noText ?? "否";
            }
        }

        private static Icon getIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Exclamation: return SystemIcons.Warning;
                case MessageBoxIcon.Asterisk: return SystemIcons.Information;
                // Error, Stop, Warning and Information share values with Hand and Exclamation or
                // Asterisk, so they map too; None gives no icon.
                default: return null;
            }
        }
    }
}
