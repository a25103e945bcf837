using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Navi.Base.Control
{
    /// <summary>
    /// 加载中的转圈动画：一圈圆点，亮点依次转动，可见时才转动；支持透明背景
    /// </summary>
    public class LoadingProgress : System.Windows.Forms.Control
    {
        private const int DotCount = 8;
        private readonly Timer timer = new Timer();
        private int step;
        private Color baseColor = Color.FromArgb(193, 230, 173);

        public LoadingProgress()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            timer.Interval = 100;
            timer.Tick += delegate { step = (step + 1) % DotCount; Invalidate(); };
        }

        /// <summary>
        /// 圆点的颜色 (亮点用其深色)
        /// </summary>
        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float size = Math.Min(Width, Height);
            float dot = size / 6;
            float r = (size - dot) / 2;
            for (int i = 0; i < DotCount; i++)
            {
                double a = 2 * Math.PI * i / DotCount;
                Color c = i == step ? ControlPaint.Dark(baseColor) : baseColor;
                using (SolidBrush b = new SolidBrush(c))
                    e.Graphics.FillEllipse(b, Width / 2f + r * (float)Math.Sin(a) - dot / 2, Height / 2f - r * (float)Math.Cos(a) - dot / 2, dot, dot);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
