using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GalroFen.ComView
{
    /// <summary>
    /// 圆形头像：图片裁成圆形，外加一圈边框
    /// </summary>
    public class CirclePictureBox : PictureBox
    {
        public Color BorderColor { get; set; } = Color.LightGray;

        protected override void OnPaint(PaintEventArgs pe)
        {
            Rectangle circle = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(circle);
                pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                pe.Graphics.SetClip(path);
                base.OnPaint(pe);
                pe.Graphics.ResetClip();
            }
            using (Pen pen = new Pen(BorderColor))
            {
                pe.Graphics.DrawEllipse(pen, circle);
            }
        }
    }
}
