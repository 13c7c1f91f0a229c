// Stand-ins for CSkin's chat widgets: ChatListBox (a scrolling list of groups that open and close, each with its
// contacts: head image, names, personal message, unread badge, blinking when IsTwinkle), its items and event
// arguments, SkinChatRichTextBox (a RichTextBox that appends chat text) and SortedArray.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>Positions in a message mapped to face numbers.</summary>
    public class SortedArray<TKey, TValue> : SortedList<TKey, TValue> { }

    public class SkinChatRichTextBox : RichTextBox
    {
        /// <summary>Appends plain text in the given font and colour. The faces would be pictures at their
        /// positions; there is no face art here, so the text alone is appended.</summary>
        public void AppendRichText(string text, SortedArray<int, uint> faces, Font font, Color color)
        {
            int start = TextLength;
            AppendText(text ?? "");
            Select(start, TextLength - start);
            SelectionFont = font ?? Font;
            SelectionColor = color;
            Select(TextLength, 0);
        }

        /// <summary>Appends an RTF document at the end.</summary>
        public void AppendRtf(string rtf)
        {
            Select(TextLength, 0);
            SelectedRtf = rtf;
            Select(TextLength, 0);
        }
    }

    public class ChatListEventArgs : EventArgs
    {
        public ChatListEventArgs(ChatListSubItem mouseOnSubItem, ChatListSubItem selectSubItem)
        {
            MouseOnSubItem = mouseOnSubItem;
            SelectSubItem = selectSubItem;
        }

        public ChatListSubItem MouseOnSubItem { get; }
        public ChatListSubItem SelectSubItem { get; }
    }

    public class ChatListSubItem
    {
        public enum UserStatus { Online, Away, Busy, Offline }

        public ChatListSubItem() { }

        public ChatListSubItem(string nicName, UserStatus status)
        {
            NicName = nicName;
            Status = status;
        }

        public string NicName { get; set; }
        public string DisplayName { get; set; }
        public string PersonalMsg { get; set; }
        public Image HeadImage { get; set; }
        public UserStatus Status { get; set; }
        public object Tag { get; set; }
        public bool IsTwinkle { get; set; }
        public int MsgCount { get; set; }
        /// <summary>Where the head image is drawn, in the list's unscrolled coordinates.</summary>
        public Rectangle HeadRect { get; internal set; }
        internal Rectangle Bounds;
    }

    public class ChatListItem
    {
        public class ChatListSubItemCollection : Collection<ChatListSubItem> { }

        public string Text { get; set; }
        public bool IsOpen { get; set; }
        /// <summary>When false, a closed group blinks while one of its contacts does.</summary>
        public bool IsTwinkleHide { get; set; }
        public ChatListSubItemCollection SubItems { get; } = new ChatListSubItemCollection();
        internal Rectangle Bounds;
    }

    /// <summary>Shows groups and their contacts; repaints on a timer, which also drives the blinking.</summary>
    public class ChatListBox : Control
    {
        private const int HeaderHeight = 25, RowHeight = 54;
        private const TextFormatFlags Keep = TextFormatFlags.PreserveGraphicsTranslateTransform;
        private readonly Timer timer = new Timer { Interval = 500 };
        private bool blinkOff;
        private ChatListSubItem headUnderMouse;

        public delegate void ChatListEventHandler(object sender, ChatListEventArgs e);

        public event ChatListEventHandler DoubleClickSubItem;
        public event ChatListEventHandler MouseEnterHead;
        public event ChatListEventHandler MouseLeaveHead;

        public readonly VScrollBar chatVScroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };

        public ChatListBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Controls.Add(chatVScroll);
            chatVScroll.ValueChanged += (s, e) => Invalidate();
            timer.Tick += (s, e) => { blinkOff = !blinkOff; Invalidate(); };
            timer.Start();
        }

        public List<ChatListItem> Items { get; } = new List<ChatListItem>();
        public ChatListSubItem SelectSubItem { get; set; }

        /// <summary>Lays the groups and contacts out in unscrolled coordinates and sets up the scroll bar.</summary>
        private void LayOutRows()
        {
            int y = 0, w = Width - (chatVScroll.Visible ? chatVScroll.Width : 0);
            foreach (ChatListItem item in Items)
            {
                item.Bounds = new Rectangle(0, y, w, HeaderHeight);
                y += HeaderHeight;
                if (!item.IsOpen) continue;
                foreach (ChatListSubItem sub in item.SubItems)
                {
                    sub.Bounds = new Rectangle(0, y, w, RowHeight);
                    sub.HeadRect = new Rectangle(5, y + 7, 40, 40);
                    y += RowHeight;
                }
            }
            bool scroll = y > Height;
            chatVScroll.Maximum = Math.Max(0, y);
            chatVScroll.LargeChange = Math.Max(1, Height);
            chatVScroll.SmallChange = RowHeight;
            if (!scroll) chatVScroll.Value = 0;
            chatVScroll.Visible = scroll;
        }

        private object HitTest(Point p)
        {
            p.Y += chatVScroll.Value;
            foreach (ChatListItem item in Items)
            {
                if (item.Bounds.Contains(p)) return item;
                if (item.IsOpen)
                    foreach (ChatListSubItem sub in item.SubItems)
                        if (sub.Bounds.Contains(p)) return sub;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            LayOutRows();
            Graphics g = e.Graphics;
            using (var bold = new Font(Font, FontStyle.Bold))
            {
                g.TranslateTransform(0, -chatVScroll.Value);
                foreach (ChatListItem item in Items)
                {
                    bool blink = !item.IsOpen && !item.IsTwinkleHide && blinkOff && HasTwinkle(item);
                    TextRenderer.DrawText(g, (item.IsOpen ? "▾ " : "▸ ") + item.Text + " [" + item.SubItems.Count + "]", Font,
                        item.Bounds, blink ? BackColor : ForeColor, Keep | TextFormatFlags.VerticalCenter);
                    if (!item.IsOpen) continue;
                    foreach (ChatListSubItem sub in item.SubItems)
                    {
                        if (sub == SelectSubItem)
                            using (var b = new SolidBrush(Color.FromArgb(252, 240, 193))) g.FillRectangle(b, sub.Bounds);
                        if (!(sub.IsTwinkle && blinkOff))
                        {
                            if (sub.HeadImage != null) g.DrawImage(sub.HeadImage, sub.HeadRect);
                            else g.DrawRectangle(Pens.LightGray, sub.HeadRect);
                        }
                        string name = string.IsNullOrEmpty(sub.DisplayName) ? sub.NicName : sub.DisplayName;
                        TextRenderer.DrawText(g, name, bold, new Point(52, sub.Bounds.Y + 9), ForeColor, Keep);
                        TextRenderer.DrawText(g, sub.PersonalMsg, Font, new Rectangle(52, sub.Bounds.Y + 30, sub.Bounds.Width - 90, 18), Color.Gray, Keep | TextFormatFlags.EndEllipsis);
                        if (sub.MsgCount <= 0) continue;
                        var badge = new Rectangle(sub.Bounds.Right - 30, sub.Bounds.Y + 17, 22, 18);
                        g.FillEllipse(Brushes.Red, badge);
                        TextRenderer.DrawText(g, sub.MsgCount.ToString(), Font, badge, Color.White, Keep | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                }
            }
            base.OnPaint(e);
        }

        private static bool HasTwinkle(ChatListItem item)
        {
            foreach (ChatListSubItem sub in item.SubItems) if (sub.IsTwinkle) return true;
            return false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            object hit = HitTest(e.Location);
            if (hit is ChatListItem item) item.IsOpen = !item.IsOpen;
            else if (hit is ChatListSubItem sub) SelectSubItem = sub;
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (HitTest(e.Location) is ChatListSubItem sub)
                DoubleClickSubItem?.Invoke(this, new ChatListEventArgs(sub, sub));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var sub = HitTest(e.Location) as ChatListSubItem;
            if (sub != null && !sub.HeadRect.Contains(e.X, e.Y + chatVScroll.Value)) sub = null;
            if (sub == headUnderMouse) return;
            if (headUnderMouse != null) MouseLeaveHead?.Invoke(this, new ChatListEventArgs(headUnderMouse, SelectSubItem));
            headUnderMouse = sub;
            if (sub != null) MouseEnterHead?.Invoke(this, new ChatListEventArgs(sub, SelectSubItem));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!chatVScroll.Visible) return;
            int max = Math.Max(0, chatVScroll.Maximum - chatVScroll.LargeChange + 1);
            chatVScroll.Value = Math.Max(0, Math.Min(max, chatVScroll.Value - Math.Sign(e.Delta) * RowHeight));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
