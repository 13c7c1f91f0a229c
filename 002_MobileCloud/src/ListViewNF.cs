/*
 * Owner-drawn list view that double-buffers painting, keeps one background-erase notification from
 * the base handler, hides the horizontal scroll bar in List and Details views and, in Details
 * view, paints each cell itself. The first column gets the item icon, a workspace-dependent badge,
 * a circular transfer progress ring and the item text, while other columns get centered,
 * ellipsis-trimmed text. Badges and progress appear only when the item's Tag is a
 * NorsarelFileInfo, and the badge choice follows Program.MainController.CurrentWorkspace. The ring
 * drawing is public and static, so other code can draw the same progress indicator.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace MobileCloud
{
    public class ListViewNF : ListView
    {
        /// <summary>
        /// Bar identifiers passed to ShowScrollBar.
        /// </summary>
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        /// <summary>
        /// Color of the progress arc in DrawCircle; because it is public and static, changing it
        /// affects every list and every caller of DrawCircle.
        /// </summary>
        public static Color progressColor = Color.FromArgb(57, 181, 74);

        [DllImport("user32.dll")]
        public static extern int ShowScrollBar(IntPtr hWnd, int iBar, int bShow);

        public ListViewNF()
        {
            // With all painting done in WM_PAINT onto an off-screen buffer, rows repaint without
            // flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Needed so that OnNotifyMessage receives the messages it filters.
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }

        protected override void OnNotifyMessage(System.Windows.Forms.Message m)
        {
            // Messages other than 0x14 (WM_ERASEBKGND) are forwarded to the base handler; the
            // erase message is not.
            if (m.Msg != 0x14)//0x14-ListView背景颜色
                base.OnNotifyMessage(m);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)//消除Details模式下水平滚动条
        {
            // Runs on every window message, so the horizontal bar is hidden again whenever the
            // control would show it; in the other views it is left alone.
            if (View == View.List || View == View.Details)
            {
                ShowScrollBar(Handle, SB_HORZ, 0);
            }
            base.WndProc(ref m);
        }
        protected override void OnDrawItem(DrawListViewItemEventArgs e)//重绘
        {
            base.OnDrawItem(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Column headers keep the system look.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // Outside Details view, or for a cell with no item index, the system draws the cell.
            if (View != View.Details || e.ItemIndex == -1)
            {
                e.DrawDefault = true;
                base.OnDrawSubItem(e);
            }
            else
            {
                Rectangle bounds = e.Bounds;
                // Selected rows get a flat light-blue fill over the whole cell instead of the
                // system highlight, and other rows are filled with the item's own BackColor, so
                // each custom-drawn cell is fully painted before its content.
                if ((e.ItemState & ListViewItemStates.Selected) == ListViewItemStates.Selected)
                {
                    using (SolidBrush selectionBrush = new SolidBrush(Color.FromArgb(255, 211, 230, 252)))
                    {
                        Rectangle selectionRect = bounds;
                        e.Graphics.FillRectangle(selectionBrush, selectionRect);
                    }
                }
                else
                {
                    using (SolidBrush backgroundBrush = new SolidBrush(e.Item.BackColor))
                    {
                        Rectangle backgroundRect = bounds;
                        e.Graphics.FillRectangle(backgroundBrush, backgroundRect);
                    }
                }

                if (e.ColumnIndex == 0)//第一列显示图标和文本
                {
                    // Without an image list the cell falls back to the event's own text drawing
                    // and the base handler, and no icon, badge or progress is drawn.
                    if (e.Item.ImageList == null)
                    {
                        e.DrawText(TextFormatFlags.VerticalCenter);
                        base.OnDrawSubItem(e);
                        return;
                    }
                    Image image = e.Item.ImageIndex == -1 ? null : e.Item.ImageList.Images[e.Item.ImageIndex];
                    // The icon is a square as tall as the row minus 4 pixels, inset 4 pixels from
                    // the left and 2 from the top; for a 36-pixel row at X=0 it is 32 by 32 at (4,
                    // 2).
                    Rectangle imageRect = new Rectangle(bounds.X + 4, bounds.Y + 2, bounds.Height - 4, bounds.Height - 4);
                    if (image != null)
                        e.Graphics.DrawImage(image, imageRect);

                    // In the share center workspace the badge shows sync state from IconType: 0
                    // syncing, 1 complete, 2 paused; any other value draws no badge.
                    if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.PERSONAL_CENTER_SHARE_CENTER && e.Item.Tag != null)
                    {
                        NorsarelFileInfo info = e.Item.Tag as NorsarelFileInfo;
                        if (info != null)
                        {
                            Image img = null;
                            if (info.IconType == 0)//同步
                            {
                                img = MobileCloud.Properties.Resources.syncing1;
                            }
                            else if (info.IconType == 1)//备份
                            {
                                img = MobileCloud.Properties.Resources.synccomplete1;
                            }
                            else if (info.IconType == 2)//暂停
                            {
                                img = MobileCloud.Properties.Resources.syncpause1;
                            }

                            if (img != null)
                            {
                                // The 16 by 16 badge is anchored at the icon's bottom-right,
                                // starting 14 pixels left of the icon's right edge, so it
                                // overhangs that edge by 2 pixels.
                                Rectangle imgRect = new Rectangle(imageRect.Right - 14, imageRect.Bottom - 16, 16, 16);
                                e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                            }
                        }
                    }
                    else if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB_FILE_LIST && e.Item.Tag != null)
                    {
                        NorsarelFileInfo info = e.Item.Tag as NorsarelFileInfo;
                        if (info != null && info.ObjType == FileObjectType.CompanyLibView && info.IsFavoriteFile)
                        {
                            Image img = MobileCloud.Properties.Resources.redstar;
                            Rectangle imgRect = new Rectangle(imageRect.Right - 14, imageRect.Bottom - 16, 16, 16);
                            e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                        }
                    }

                    if (e.Item.Tag != null)
                    {
                        NorsarelFileInfo info = e.Item.Tag as NorsarelFileInfo;
                        // A ring is drawn only for percentages from 1 through 100; 0 and negative
                        // values, including the -1 set below, hide it.
                        if (info != null && info.TransferPercent > 0 && info.TransferPercent <= 100)
                        {
                            Rectangle transferRect = new Rectangle(imageRect.Left + 7, imageRect.Top + 7, 20, 20);
                            DrawCircle(e.Graphics, info.TransferPercent, transferRect);

                            // At 100 the complete mark is drawn inside the ring and the percent is
                            // reset to -1, so the mark shows on this paint only; later repaints
                            // draw neither ring nor mark until a new percentage is set.
                            if (info.TransferPercent == 100)
                            {
                                Image img = MobileCloud.Properties.Resources.complete;
                                Rectangle imgRect = new Rectangle(imageRect.Left + 9, imageRect.Top + 9, 16, 16);
                                e.Graphics.DrawImage(img, imgRect, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                                info.TransferPercent = -1;
                            }
                        }
                    }

                    // Text starts 3 pixels to the right of the icon and is inset 5 pixels at the
                    // top and bottom.
                    Rectangle textRect = new Rectangle(imageRect.Right + 3, bounds.Y + 5, bounds.Width - imageRect.Right - 3, bounds.Height - 10);
                    DrawText(e.Graphics, e.Item, textRect);
                }
                else
                {
                    // Other columns show their subitem text centered both ways, trimmed with an
                    // ellipsis and allowed to wrap, inside a box shrunk by 1 pixel on each side.
                    StringFormat format = StringFormat.GenericTypographic;
                    Rectangle textRect2 = new Rectangle(bounds.X, bounds.Y + 5, bounds.Width, bounds.Height - 10);
                    textRect2.Inflate(-1, 0);

                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.NoWrap;
                    using (Brush textBrush = new SolidBrush(e.Item.ForeColor))
                        e.Graphics.DrawString(e.Item.SubItems[e.ColumnIndex].Text, e.Item.Font, textBrush, textRect2, format);
                }
            }
        }

        private void DrawText(Graphics g, ListViewItem item, Rectangle textRect)//绘制ListView文本
        {
            StringFormat format = StringFormat.GenericTypographic;
            // Layout depends on View: LargeIcon centers the text at the bottom, SmallIcon and List
            // align it left and center it vertically, Tile keeps it on one line, and Details
            // aligns it left with wrapping allowed. Only the Details branch of OnDrawSubItem calls
            // this method.
            switch (View)
            {
                case View.LargeIcon:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Far;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.LineLimit;
                    break;
                case View.SmallIcon:
                case View.List:
                    textRect.Inflate(-1, 0);
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.LineLimit;
                    break;
                case View.Tile:
                    textRect.Inflate(-2, 0);
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                    break;
                case View.Details:
                    textRect.Inflate(-1, 0);
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags &= ~StringFormatFlags.NoWrap;
                    break;
            }
            Brush textBrush = new SolidBrush(item.ForeColor);
            try
            {
                g.DrawString(item.Text, item.Font, textBrush, textRect, format);
            }
            finally
            {
                if (textBrush != null)
                    textBrush.Dispose();
            }
        }

        /// <summary>
        /// Draws the item's icon inside the Icon bounds portion, centered horizontally and cropped
        /// in height to the image list's size; the image comes from ImageIndex or, when that is -1,
        /// from ImageKey.
        /// </summary>
        private void DrawImage(Graphics g, ListViewItem item)//绘制ListItem图标
        {
            ImageList imgList = item.ImageList;
            Size sz = imgList.ImageSize;
            Rectangle imgRect = item.GetBounds(ItemBoundsPortion.Icon);

            if (imgRect.Width > sz.Width)
            {
                imgRect.X += (imgRect.Width - sz.Width) / 2;
                imgRect.Width = sz.Width;
            }
            if (imgRect.Height > sz.Height)
            {
                imgRect.Height = sz.Height;
            }
            int imgIdx = (item.ImageIndex != -1) ? item.ImageIndex :
                imgList.Images.IndexOfKey(item.ImageKey);
            Image im = imgList.Images[imgIdx];
            g.DrawImage(im, imgRect, 0, 0, im.Width, im.Height, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws a 3-pixel ring: a full white circle as the track, then a clockwise progress arc
        /// from the top (270 degrees). The sweep is percent × 360 / 100, so 25 gives 90 degrees,
        /// ending at the right side. The smoothing and pixel-offset settings stay on the Graphics
        /// object for whatever the caller draws next.
        /// </summary>
        public static void DrawCircle(Graphics graphics, int percent, Rectangle circleRectangle)
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

            float startAngle = 270F;
            float sweepAngle = percent * 360 / 100f;

            graphics.DrawArc(new Pen(Color.White, 3), circleRectangle, startAngle, 360);
            graphics.DrawArc(new Pen(progressColor, 3), circleRectangle, startAngle, sweepAngle);
        }
    }
}
