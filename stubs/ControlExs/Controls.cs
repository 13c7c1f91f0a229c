// Stand-ins for the ControlExs control library's buttons and check box, built on the Windows Forms controls,
// and the library namespaces the code imports without using a type from them.
using System.Drawing;
using System.Windows.Forms;

namespace ControlExs
{
    public class MyButton : Button { }

    public class MyCheckBox : CheckBox { }

    /// <summary>A flat tool button: its image with the text beside it, a light frame under the mouse, and
    /// SelectedBackColor behind it while Selected. A click sets the form's DialogResult when one is given.</summary>
    public class GlassButton : PictureBox
    {
        private readonly ToolTip toolTip = new ToolTip();
        private bool selected, hot;
        private string toolTipText;

        public GlassButton() { Cursor = Cursors.Hand; }

        public bool Selected { get => selected; set { selected = value; Invalidate(); } }
        public Color SelectedBackColor { get; set; } = Color.FromArgb(164, 222, 255);
        public DialogResult DialogResult { get; set; }
        public string ToolTipText { get => toolTipText; set { toolTipText = value; toolTip.SetToolTip(this, value); } }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnMouseEnter(System.EventArgs e) { base.OnMouseEnter(e); hot = true; Invalidate(); }
        protected override void OnMouseLeave(System.EventArgs e) { base.OnMouseLeave(e); hot = false; Invalidate(); }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            if (DialogResult != DialogResult.None && form != null) form.DialogResult = DialogResult;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (selected) using (var b = new SolidBrush(SelectedBackColor)) g.FillRectangle(b, r);
            if (hot || selected) using (var pen = new Pen(ControlPaint.Dark(SelectedBackColor))) g.DrawRectangle(pen, r);
            Size text = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, Font);
            int w = (Image?.Width ?? 0) + (text.Width > 0 && Image != null ? 2 : 0) + text.Width, x = (Width - w) / 2;
            if (Image != null) { g.DrawImage(Image, x, (Height - Image.Height) / 2, Image.Width, Image.Height); x += Image.Width + 2; }
            if (text.Width > 0) TextRenderer.DrawText(g, Text, Font, new Point(x, (Height - text.Height) / 2), Enabled ? ForeColor : SystemColors.GrayText);
        }
    }
}

// Namespaces of the library that the code imports; nothing from them is used.
namespace ControlExs.ControlEx { internal class Unused { } }
namespace ControlExs.ControlExs { internal class Unused { } }
namespace ControlExs.ControlExs.Classes.Wrapper { internal class Unused { } }
namespace ControlExs.ControlExs.Controls { internal class Unused { } }
namespace ControlExs.ControlExs.Controls.ContentPanel { internal class Unused { } }
namespace ControlExs.ControlExs.Controls.ListViewEx { internal class Unused { } }
namespace ControlExs.ControlExs.Controls.MsgBox { internal class Unused { } }
namespace ControlExs.ControlExs.Menu { internal class Unused { } }
namespace ControlExs.ControlExs.Web { internal class Unused { } }
namespace ControlExs.Controls { internal class Unused { } }
namespace ControlExs.Controls.DataGridViewEx { internal class Unused { } }
namespace ControlExs.Controls.MessageBox { internal class Unused { } }
namespace ControlExs.FileBrowser { internal class Unused { } }
namespace ControlExs.Notification { internal class Unused { } }
