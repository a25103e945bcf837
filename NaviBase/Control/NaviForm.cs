using System.Drawing;
using System.Windows.Forms;

namespace Navi.Base.Control
{
    /// <summary>
    /// 无系统边框的窗体底板：顶部标题栏显示 Text，按住标题栏可拖动窗体，四周画细边框
    /// </summary>
    public class NaviForm : Form
    {
        private const int TitleHeight = 24;
        private Point dragStart;

        public NaviForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackColor = Color.FromArgb(236, 234, 238);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle title = new Rectangle(0, 0, ClientSize.Width, TitleHeight);
            using (SolidBrush b = new SolidBrush(Color.FromArgb(85, 177, 119)))
                e.Graphics.FillRectangle(b, title);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(8, 0, ClientSize.Width - 8, TitleHeight), Color.White,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            using (Pen p = new Pen(Color.FromArgb(85, 177, 119)))
                e.Graphics.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && dragStart.Y < TitleHeight)
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
        }
    }
}
