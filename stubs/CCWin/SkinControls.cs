// Stand-ins for the CCWin.SkinControl controls of the CSkin skin library, each built on the matching Windows Forms
// control: state images (normal/mouse/down) stretched as a nine-part grid when Palace is set, water (hint) text,
// tab badges, skin colours for tool strips and menus, and a progress bar with its own colours and text.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public enum DrawStyle { None, Img, Draw }

    public enum ArtTextStyle { None, Border }

    /// <summary>Drawing helpers the skin controls share.</summary>
    internal static class SkinDraw
    {
        public static Image ByState(ControlState state, Image normal, Image mouse, Image down) =>
            state == ControlState.Pressed ? down ?? mouse ?? normal : state == ControlState.Hover ? mouse ?? normal : normal;

        /// <summary>Draws an image into a rectangle; with palace, its corners keep their size (margins in m) and
        /// only the edges and centre stretch.</summary>
        public static void Back(Graphics g, Image img, Rectangle r, bool palace, Rectangle m)
        {
            if (img == null) return;
            if (!palace || m.IsEmpty) { g.DrawImage(img, r); return; }
            int[] sx = { 0, m.X, img.Width - m.Width, img.Width }, dx = { r.X, r.X + m.X, r.Right - m.Width, r.Right };
            int[] sy = { 0, m.Y, img.Height - m.Height, img.Height }, dy = { r.Y, r.Y + m.Y, r.Bottom - m.Height, r.Bottom };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    g.DrawImage(img, Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]),
                        Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]), GraphicsUnit.Pixel);
        }

        public static Color Shade(Color c, ControlState state) =>
            state == ControlState.Pressed ? ControlPaint.Dark(c, 0.1f) : state == ControlState.Hover ? ControlPaint.Light(c, 0.3f) : c;

        public static GraphicsPath RoundRect(Rectangle r, int radius)
        {
            var path = new GraphicsPath();
            int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
            if (d <= 0) { path.AddRectangle(r); return path; }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        public static TextFormatFlags Flags(ContentAlignment a)
        {
            var f = TextFormatFlags.WordBreak;
            int v = (int)a;
            if ((v & 0x222) != 0) f |= TextFormatFlags.HorizontalCenter;
            if ((v & 0x444) != 0) f |= TextFormatFlags.Right;
            if ((v & 0x070) != 0) f |= TextFormatFlags.VerticalCenter;
            if ((v & 0x700) != 0) f |= TextFormatFlags.Bottom;
            return f;
        }

        /// <summary>Keeps a control's ControlState in step with the mouse.</summary>
        public static void Track(Control c, Action<ControlState> set)
        {
            c.MouseEnter += (s, e) => set(ControlState.Hover);
            c.MouseLeave += (s, e) => set(ControlState.Normal);
            c.MouseDown += (s, e) => set(ControlState.Pressed);
            c.MouseUp += (s, e) => set(c.ClientRectangle.Contains(c.PointToClient(Control.MousePosition)) ? ControlState.Hover : ControlState.Normal);
        }
    }

    public class SkinButton : Button
    {
        private ControlState state;

        public SkinButton() { SkinDraw.Track(this, s => ControlState = s); }

        public ControlState ControlState { get => state; set { state = value; Invalidate(); } }
        public Color BaseColor { get; set; } = Color.FromArgb(51, 161, 224);
        public DrawStyle DrawType { get; set; } = DrawStyle.Draw;
        public Image NormlBack { get; set; }
        public Image MouseBack { get; set; }
        public Image DownBack { get; set; }
        public bool Palace { get; set; }
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);
        public bool Create { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Image back = SkinDraw.ByState(state, NormlBack, MouseBack, DownBack);
            if (DrawType == DrawStyle.Img && back != null) { base.OnPaintBackground(e); SkinDraw.Back(g, back, ClientRectangle, Palace, BackRectangle); }
            else using (var b = new SolidBrush(SkinDraw.Shade(DrawType == DrawStyle.None ? BackColor : BaseColor, state))) g.FillRectangle(b, ClientRectangle);
            if (Image != null) g.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, SkinDraw.Flags(TextAlign));
        }
    }

    public class SkinPanel : Panel
    {
        private ControlState state;

        public SkinPanel() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }

        public ControlState ControlState { get => state; set { state = value; Invalidate(); } }
        public Image NormlBack { get; set; }
        public Image MouseBack { get; set; }
        public Image DownBack { get; set; }
        public bool Palace { get; set; }
        public Rectangle BackRectangle { get; set; } = new Rectangle(10, 10, 10, 10);
        public Color BorderColor { get; set; } = Color.Empty;
        public int Radius { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            SkinDraw.Back(e.Graphics, SkinDraw.ByState(state, NormlBack, MouseBack, DownBack), ClientRectangle, Palace, BackRectangle);
            if (!BorderColor.IsEmpty && BorderColor != Color.Transparent)
                using (var pen = new Pen(BorderColor))
                using (var path = SkinDraw.RoundRect(new Rectangle(0, 0, Width - 1, Height - 1), Radius))
                    e.Graphics.DrawPath(pen, path);
            base.OnPaint(e);
        }
    }

    public class SkinCheckBox : CheckBox
    {
        private ControlState state;

        public SkinCheckBox() { SkinDraw.Track(this, s => ControlState = s); }

        public ControlState ControlState { get => state; set { state = value; Invalidate(); } }
        public int DefaultCheckButtonWidth { get; set; } = 15;
        public Image NormlBack { get; set; }
        public Image MouseBack { get; set; }
        public Image DownBack { get; set; }
        public Image SelectedNormlBack { get; set; }
        public Image SelectedMouseBack { get; set; }
        public Image SelectedDownBack { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image img = Checked ? SkinDraw.ByState(state, SelectedNormlBack, SelectedMouseBack, SelectedDownBack) : SkinDraw.ByState(state, NormlBack, MouseBack, DownBack);
            if (img == null) { base.OnPaint(e); return; }
            int w = DefaultCheckButtonWidth;
            var box = new Rectangle(0, (Height - w) / 2, w, w);
            e.Graphics.DrawImage(img, box);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(w + 3, 0, Width - w - 3, Height), ForeColor, TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>A text box that shows WaterText in WaterColor while it is empty and has no focus.</summary>
    public class WaterTextBox : TextBox
    {
        private string waterText = "";

        public string WaterText { get => waterText; set { waterText = value ?? ""; Invalidate(); } }
        public Color WaterColor { get; set; } = Color.DarkGray;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && Text.Length == 0 && !Focused && waterText.Length > 0)
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, waterText, Font, ClientRectangle, WaterColor, BackColor, Multiline ? TextFormatFlags.WordBreak : TextFormatFlags.Default);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }

    /// <summary>A framed text box: background images by mouse state, an optional icon (a button when IconIsButton)
    /// on the right, and water text.</summary>
    public class SkinTextBox : UserControl
    {
        private readonly WaterTextBox box = new WaterTextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
        private readonly PictureBox icon = new PictureBox { Dock = DockStyle.Right, SizeMode = PictureBoxSizeMode.CenterImage, Visible = false };
        private ControlState state;
        private bool iconIsButton;

        public event EventHandler IconClick;

        public SkinTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            Controls.Add(box);
            Controls.Add(icon);
            box.TextChanged += (s, e) => OnTextChanged(e);
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.KeyUp += (s, e) => OnKeyUp(e);
            icon.Click += (s, e) => { if (iconIsButton) IconClick?.Invoke(this, e); };
            box.MouseEnter += (s, e) => ControlState = ControlState.Hover;
            box.MouseLeave += (s, e) => ControlState = ControlState.Normal;
        }

        public override string Text { get => box.Text; set => box.Text = value; }
        public string WaterText { get => box.WaterText; set => box.WaterText = value; }
        public Color WaterColor { get => box.WaterColor; set => box.WaterColor = value; }
        public char IsPasswordChat { get => box.PasswordChar; set => box.PasswordChar = value; }
        public bool IsSystemPasswordChar { get => box.UseSystemPasswordChar; set => box.UseSystemPasswordChar = value; }
        public string[] Lines { get => box.Lines; set => box.Lines = value; }
        public int MaxLength { get => box.MaxLength; set => box.MaxLength = value; }
        public bool Multiline { get => box.Multiline; set => box.Multiline = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
        public ScrollBars ScrollBars { get => box.ScrollBars; set => box.ScrollBars = value; }
        public HorizontalAlignment TextAlign { get => box.TextAlign; set => box.TextAlign = value; }
        public bool WordWrap { get => box.WordWrap; set => box.WordWrap = value; }
        public Image Icon { get => icon.Image; set { icon.Image = value; icon.Visible = value != null; icon.Width = value?.Width ?? 0; } }
        public bool IconIsButton { get => iconIsButton; set { iconIsButton = value; icon.Cursor = value ? Cursors.Hand : Cursors.Default; } }
        public Image NormlBack { get; set; }
        public Image MouseBack { get; set; }
        public ControlState ControlState { get => state; set { state = value; Invalidate(); } }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); ControlState = ControlState.Hover; }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); ControlState = ControlState.Normal; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); box.Focus(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image back = SkinDraw.ByState(state, NormlBack, MouseBack, null);
            if (back != null) SkinDraw.Back(e.Graphics, back, ClientRectangle, true, new Rectangle(3, 3, 3, 3));
            else
            {
                using (var b = new SolidBrush(box.BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, state == ControlState.Hover ? SystemColors.Highlight : SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }
    }

    public class SkinLabel : Label
    {
        public ArtTextStyle ArtTextStyle { get; set; } = ArtTextStyle.Border;
        public Color BorderColor { get; set; } = Color.White;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (ArtTextStyle == ArtTextStyle.None || BorderColor.A == 0) { base.OnPaint(e); return; }
            var f = SkinDraw.Flags(TextAlign);
            foreach (var o in new[] { new Size(-1, 0), new Size(1, 0), new Size(0, -1), new Size(0, 1) })
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(ClientRectangle.Location + o, ClientSize), BorderColor, f);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, f);
        }
    }

    /// <summary>Tabs drawn in BaseColor (the selected one in PageColor) with a red badge for each non-empty
    /// MsgContent entry.</summary>
    public class SkinTabControl : TabControl
    {
        private string[] msgContent;
        private Color pageColor = Color.White;

        public SkinTabControl() { DrawMode = TabDrawMode.OwnerDrawFixed; }

        public Color BaseColor { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Silver;
        public Color PageColor { get => pageColor; set { pageColor = value; foreach (TabPage p in TabPages) p.BackColor = value; } }
        public string[] MsgContent { get => msgContent; set { msgContent = value; Invalidate(); } }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.BackColor = pageColor;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = GetTabRect(e.Index);
            using (var b = new SolidBrush(e.Index == SelectedIndex ? pageColor : BaseColor)) g.FillRectangle(b, r);
            using (var pen = new Pen(BorderColor)) g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
            TabPage page = TabPages[e.Index];
            if (page.ImageIndex >= 0 && ImageList != null && page.ImageIndex < ImageList.Images.Count)
                g.DrawImage(ImageList.Images[page.ImageIndex], r.X + (r.Width - ImageList.ImageSize.Width) / 2, r.Y + (r.Height - ImageList.ImageSize.Height) / 2);
            TextRenderer.DrawText(g, page.Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            string badge = msgContent != null && e.Index < msgContent.Length ? msgContent[e.Index] : null;
            if (string.IsNullOrEmpty(badge)) return;
            Size s = TextRenderer.MeasureText(badge, Font);
            var br = new Rectangle(r.Right - s.Width - 6, r.Y + 1, s.Width + 4, Math.Min(s.Height, r.Height / 2 + 2));
            using (var path = SkinDraw.RoundRect(br, br.Height / 2)) g.FillPath(Brushes.Red, path);
            TextRenderer.DrawText(g, badge, Font, br, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class SkinProgressBar : ProgressBar
    {
        private string formatString = "";

        public SkinProgressBar() { SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true); }

        public Image Back { get; set; }
        public Image BarBack { get; set; }
        public bool BarGlass { get; set; } = true;
        public int BarRadius { get; set; }
        public RoundStyle BarRadiusStyle { get; set; }
        public Color Border { get; set; } = Color.Gray;
        public Color TrackBack { get; set; } = Color.LightGray;
        public Color TrackFore { get; set; } = Color.SteelBlue;
        /// <summary>Text drawn across the bar.</summary>
        public string FormatString { get => formatString; set { formatString = value ?? ""; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            var r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (Back != null) g.DrawImage(Back, r); else using (var b = new SolidBrush(TrackBack)) g.FillRectangle(b, r);
            int w = Maximum > Minimum ? (int)((long)(Value - Minimum) * r.Width / (Maximum - Minimum)) : 0;
            var bar = new Rectangle(0, 0, w, r.Height);
            if (w > 0)
            {
                using (var path = SkinDraw.RoundRect(bar, BarRadiusStyle == RoundStyle.None ? 0 : BarRadius))
                    if (BarBack != null) { g.SetClip(path); g.DrawImage(BarBack, r); g.ResetClip(); }
                    else using (var b = new SolidBrush(TrackFore)) g.FillPath(b, path);
                if (BarGlass)
                    using (var b = new SolidBrush(Color.FromArgb(60, Color.White))) g.FillRectangle(b, 0, 0, w, r.Height / 2);
            }
            using (var pen = new Pen(Border)) g.DrawRectangle(pen, r);
            TextRenderer.DrawText(g, formatString, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
