/*
 * Owner-draws a WinForms tree view: OnDrawNode paints each node's background, expand or collapse
 * glyph, checkbox image, ImageList icon and centered, ellipsis-trimmed text, using brushes built
 * on first use and a cached icon width. OnMouseClick selects the clicked node. When the click
 * falls in the checkbox strip, it spreads check states through the subtree and up to ancestors.
 * When a parent node's right-edge action box is hit, it raises ActionIconItemClick. OnMouseMove
 * records the node under the mouse in currentNode and schedules a delayed tooltip over that box on
 * a background thread. The tooltip is marshalled back through ParentView, so it only appears once
 * ParentView is set.
 */
using System;
using System.Windows;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalroFen.Properties;
using GalroFen.Utils;

namespace GalroFen.ComView {
	public class BaseTreeView : TreeView {
		
		/// <summary>
		/// Key object for this control's Events handler list; only its identity matters.
		/// </summary>
		private static readonly object EventActionIconItemClick = new object();
        /// <summary>
        /// Win32 tree-view style bit that turns off the native per-item tooltips; CreateParams ORs
        /// it into the window style.
        /// </summary>
        private const int TVS_NOTOOLTIPS = 128;
        /// <summary>
        /// Set from ImageList.ImageSize.Width on the first paint where the list has images, then
        /// never refreshed; while it stays 0, all glyph offsets fall back to their no-icon
        /// positions.
        /// </summary>
        private int imageWidth = 0;

        /// <summary>
        /// 字体颜色
        /// </summary>
        private Color drawTextColor = Color.FromArgb(81, 81, 81);

        /// <summary>
        /// 选中颜色
        /// </summary>
        private Color selectColor = Color.LightCyan;

        /// <summary>
        /// 高亮颜色
        /// </summary>
        private Color highlightColor = Color.LightBlue;
        /// <summary>
        /// 右侧是否绘制操作图标
        /// </summary>
        private bool drawActionIcon = false;
 
        /// <summary>
        /// 是否可以选中复选框后，自动选中子节点
        /// </summary>
        private bool isCheckChildrenNode = true;

        /// <summary>
        /// Control through which the delayed tooltip is marshalled back; while it is null,
        /// ShowToolTip schedules nothing.
        /// </summary>
        private System.Windows.Forms.ContainerControl parentView;

        private ToolTip tipInfo;

        private StringFormat stringFormat = StringFormat.GenericTypographic;

        /// <summary>
        /// The brushes and font are created on the first OnDrawNode from the colour fields,
        /// BackColor and Font; changing those values afterwards does not alter them.
        /// </summary>
        private Brush selectbrush;
        private Brush highlightbrush;
        private Brush normalbrush;
        private Font foreFont;
        private Brush drawTextBrush;
        /// <summary>
        /// True from the moment a tooltip is scheduled until HideToolTip; it blocks a second
        /// schedule and is rechecked after the delay so a hide cancels the pending show.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// Node last found under the mouse by OnMouseMove, or null; OnMouseClick takes the action
        /// box's vertical position from it.
        /// </summary>
        private TreeNode currentNode;
        /// <summary>
        /// Point of the most recently scheduled tooltip; a delayed show only proceeds if its own
        /// point still equals this.
        /// </summary>
        private Point popPoint;
        private System.ComponentModel.IContainer components;
 
        /// <summary>
        /// 字体颜色
        /// </summary>
        [Category("BaseTreeView"), Description("字体颜色")]
        public Color DrawTextColor {
            get { return drawTextColor; }
            set { drawTextColor = value; }
        }

        /// <summary>
        /// 选中颜色
        /// </summary>
        [Category("BaseTreeView"), Description("选中颜色")]
        public Color SelectColor {
            // Setting this after the first paint has no visible effect, because selectbrush has
            // already been built from the earlier value.
            get { return selectColor; }
            set { selectColor = value; }
        }

        /// <summary>
        /// 高亮颜色
        /// </summary>
        [Category("BaseTreeView"), Description("高亮颜色")]
        public Color HighlightColor {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>
        /// 右侧是否绘制操作图标
        /// </summary>
        [Category("BaseTreeView"), Description("右侧是否绘制操作图标")]
        public bool DrawActionIcon {
            get { return drawActionIcon; }
            set { drawActionIcon = value; }
        }
        /// <summary>
        /// 父窗体
        /// </summary>
        public System.Windows.Forms.ContainerControl ParentView {
            get { return parentView; }
            set { parentView = value; }
        }


        /// <summary>
        /// 是否自动勾选子节点
        /// </summary>
        [Category("BaseTreeView"), Description("是否自动勾选子节点")]
		public bool IsCheckChildrenNode {
			get { return isCheckChildrenNode; }
			set { isCheckChildrenNode = value; }
		}

        #region 控件事件

        /// <summary>
        /// 操作图标单击事件
        /// </summary>
        public event EventHandler ActionIconItemClick {
            // Handlers are kept in the inherited Events list under the key object, where
            // OnActionIconItemClick looks them up.
            add { Events.AddHandler(EventActionIconItemClick, value); }
            remove { Events.RemoveHandler(EventActionIconItemClick, value); }
        }
        #endregion

        public BaseTreeView() {
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			// With OwnerDrawAll, OnDrawNode paints the whole row, including glyphs and checkboxes,
			// instead of the native drawing.
			DrawMode = TreeViewDrawMode.OwnerDrawAll;
			
			FullRowSelect = true;
			// HotTracking makes e.State carry TreeNodeStates.Hot, which drives both the hover fill
			// and the action icon.
			HotTracking = true;
			ShowLines = true;
		}

		
		protected override CreateParams CreateParams {
			get {
				CreateParams cParams = base.CreateParams;
                cParams.Style |= TVS_NOTOOLTIPS;
				return cParams;
			}
		}
 
        /// <summary>
        /// 是否拥有子节点（根节点属性）
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
		private bool IsParentNode(TreeNode tn) {
			// Counts direct children only, so any node with at least one child qualifies.
			return tn.GetNodeCount(false) > 0;
		}

        /// <summary>
        /// 自绘节点
        /// </summary>
        /// <param name="e"></param>
		protected override void OnDrawNode(DrawTreeNodeEventArgs e) {

            if (!e.Node.IsVisible) {
                return;
            }

            // 选中颜色
            if (selectbrush == null) {
                selectbrush = new SolidBrush(selectColor);
            }

            // 高亮颜色
            if (highlightbrush == null) {
                highlightbrush = new SolidBrush(highlightColor);
            }

            // 正常颜色
            if (normalbrush == null) {
                normalbrush = new SolidBrush(BackColor);
            }

            // 字体
            if (foreFont == null) {
                foreFont = new Font(Font, FontStyle.Regular);
            }

            if (drawTextBrush == null) {
                drawTextBrush = new SolidBrush(drawTextColor);
            }

            // 获取图标宽度
            if (imageWidth == 0 && ImageList != null && !ImageList.Images.Empty) {
                imageWidth = ImageList.ImageSize.Width;
            }

            // These options are reapplied on every paint before any text is drawn.
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            stringFormat.FormatFlags |= StringFormatFlags.NoWrap;

            // Fill priority is selected, then hot, then normal, over the full row bounds.
            if (e.Node.IsSelected) {
                e.Graphics.FillRectangle(selectbrush, e.Bounds);
            } else if ((e.State & TreeNodeStates.Hot) != 0) {
                e.Graphics.FillRectangle(highlightbrush, e.Bounds);
            } else {
                e.Graphics.FillRectangle(normalbrush, e.Bounds);
            }

            // Node.Bounds is the label rectangle, and the glyph, checkbox and icon are placed at
            // fixed offsets to its left. For example, with checkboxes, X = 60 and imageWidth = 16:
            // glyph at 14, checkbox at 29, icon at 44.
            Rectangle nodeRect = e.Node.Bounds;

 
            if (CheckBoxes) {
                // An expanded node always gets the expand glyph, a collapsed node gets the
                // collapse glyph only if it has children, and a leaf gets none.
                if (e.Node.IsExpanded) {
                    e.Graphics.DrawImage(Resources.tree_NodeExpend, nodeRect.X - 30 - imageWidth, nodeRect.Y + 8);
                } else if (!e.Node.IsExpanded && e.Node.Nodes.Count > 0) {
                    e.Graphics.DrawImage(Resources.tree_NodeCollaps, nodeRect.X - 30 - imageWidth, nodeRect.Y + 8);
                }

                // This image takes the place of the native checkbox, 15 px left of the icon, the
                // same strip OnMouseClick tests.
                if (e.Node.Checked) {
                    e.Graphics.DrawImage(Resources.checkbox_tick_normal, nodeRect.Left - 15 - imageWidth, nodeRect.Top + 6);

                } else {
                    e.Graphics.DrawImage(Resources.checkbox_normal, nodeRect.Left - 15 - imageWidth, nodeRect.Top + 6);
                }


                if (e.Node.IsVisible) {

                    // A non-negative ImageIndex takes precedence; if it is out of range, no image
                    // is drawn and ImageKey is not tried. The icon is scaled to an imageWidth
                    // square.
                    Image img = null;
                    if (e.Node.ImageIndex >= 0) {
                        if (ImageList != null && ImageList.Images.Count > e.Node.ImageIndex) {
                            img = ImageList.Images[e.Node.ImageIndex];
                        }
                    } else if (ImageList != null && !string.IsNullOrEmpty(e.Node.ImageKey)) {
                        img = ImageList.Images[e.Node.ImageKey];
                    }
                    if (img != null) {
                        e.Graphics.DrawImage(img,
                            nodeRect.Left - imageWidth,
                            nodeRect.Top + 5, imageWidth, imageWidth);
                    }

                    
                }

                // Text is only drawn when the label starts at least 20 px from the left edge and
                // has a width.
                if (nodeRect.Left >= 20 && nodeRect.Width > 0) {
                    if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node)) {
                        // Width - 41 is the action box's left edge, the same value the mouse
                        // handlers use. With Width = 300, a label running past 254 is drawn in a
                        // rectangle ending at 254, so it is trimmed with an ellipsis instead of
                        // overlapping the icon.
                        int nodeWidth = Width - 41;
                        if (nodeRect.Right > nodeWidth - 5) {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush,
                            new Rectangle(nodeRect.Left, nodeRect.Top, nodeWidth - 5 - nodeRect.Left, nodeRect.Height), stringFormat);
                        } else {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, nodeRect, stringFormat);
                        }
                    } else {
                        e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush,
                            nodeRect, stringFormat);
                    }
                }
            } else {
                // Without checkboxes, the glyph sits 12 px left of the icon instead of 30 px.
                if (e.Node.IsExpanded) {
                    e.Graphics.DrawImage(Resources.tree_NodeExpend, nodeRect.X - 12 - imageWidth, nodeRect.Y + 8);
                } else if (!e.Node.IsExpanded && e.Node.Nodes.Count > 0) {
                    e.Graphics.DrawImage(Resources.tree_NodeCollaps, nodeRect.X - 12 - imageWidth, nodeRect.Y + 8);
                }

                if (e.Node.IsVisible) {

                    Image img = null;
                    if (e.Node.ImageIndex >= 0) {
                        if (ImageList != null && ImageList.Images.Count > e.Node.ImageIndex) {
                            img = ImageList.Images[e.Node.ImageIndex];
                        }
                    } else if (ImageList != null && !string.IsNullOrEmpty(e.Node.ImageKey)) {
                        img = ImageList.Images[e.Node.ImageKey];
                    }
                    if (img != null) {
                        e.Graphics.DrawImage(img,
                            nodeRect.Left - imageWidth,
                            nodeRect.Top + 5, imageWidth, imageWidth);
                    }
                }

                if (nodeRect.Left >= 20 && nodeRect.Width > 0) {
                    if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node)) {
                        int nodeWidth = Width - 41;
                        if (nodeRect.Right > nodeWidth - 5) {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush,
                            new Rectangle(nodeRect.Left, nodeRect.Top, nodeWidth - 5 - nodeRect.Left, nodeRect.Height), stringFormat);
                        } else {
                            e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, nodeRect, stringFormat);
                        }
                    } else {
                        e.Graphics.DrawString(e.Node.Text, foreFont, drawTextBrush, nodeRect, stringFormat);
                    }
                }
            }
 
            // 高亮搜索图标
            if (DrawActionIcon && (e.State & TreeNodeStates.Hot) != 0 && IsParentNode(e.Node)) {
               int w =  Resources.search.Width;
               e.Graphics.DrawImage(Resources.search, Width - w - 25, nodeRect.Top + 7, w, w);
            }
		}
 
		/// <summary>
		/// Because this override is empty and base is not called, MouseDoubleClick subscribers are
		/// not notified.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e) {
            
		}
 
		protected override void OnMouseClick(MouseEventArgs e) {
			TreeNode tn = GetNodeAt(e.Location);
			if (tn != null) {
				// Any click on a node's row selects that node, including clicks outside its label.
				SelectedNode = tn;
				
				// Checkbox
				if (CheckBoxes) {
					Rectangle nodeRect;
					// The hit area is a 15 px strip ending at the label's left edge, or at the
					// icon's left edge when there are images, with the full ItemHeight; this
					// matches where OnDrawNode draws the checkbox.
					if (ImageList == null || ImageList.Images.Empty) {
                        Rectangle nodeBounds = tn.Bounds;
                        nodeRect = new Rectangle(nodeBounds.Left - 15,
                                                                tn.Bounds.Top, 15, ItemHeight);

					} else {

                        Rectangle nodeBounds = tn.Bounds;
                        nodeRect = new Rectangle(nodeBounds.Left - 15 - imageWidth,
                                                                tn.Bounds.Top, 15, ItemHeight);
					}
					if (nodeRect.Contains(e.Location)) {
                        // ClickCheckBox does not toggle tn.Checked itself; it spreads whatever
                        // state tn has when the click arrives. When the flag is off, no spreading
                        // happens.
                        if (isCheckChildrenNode) {
						    ClickCheckBox(tn);
                        }
					}
				}

                // 单击操作图标
                if (drawActionIcon  && IsParentNode(tn)) {
                    // The box spans Width - 41 for 16 px horizontally, and its vertical position
                    // follows currentNode, the node last hovered, rather than tn.
                    Rectangle actionBox = new Rectangle(Width - 41, currentNode.Bounds.Y + 5, 16, 16);
                    if (actionBox.Contains(e.Location)) {
                        // Any pending or visible tooltip is cancelled before handlers run.
                        HideToolTip();
                        OnActionIconItemClick(EventArgs.Empty);
                    }
                }
			}
			// Base runs last, so MouseClick subscribers already see the updated SelectedNode and
			// check states.
			base.OnMouseClick(e);
		}

		

		
		/// <summary>
		/// A checked node checks all of its descendants. An unchecked node clears its descendants
		/// and every ancestor up to the root. Afterwards the direct parent is checked only if all
		/// of its children are checked. Example: parent P with children A and B; checking A alone
		/// leaves P unchecked, and checking B as well sets P checked. Grandparents are not
		/// re-evaluated in that last step.
		/// </summary>
		private void ClickCheckBox(TreeNode node) {
			if (node.Checked) {
				if (node.Nodes.Count > 0) {
					SetCheckAllChildrenNodes(node.Nodes, true);
				}
			} else {
				if (node.Nodes.Count > 0) {
					CheckFalseAllNodes(node.Nodes);
				}
				if (node.Parent != null) {
					CheckFalsePNode(node.Parent);
				}
				if (node.Nodes.Count > 0) {
					SetCheckAllChildrenNodes(node.Nodes, false);
				}
			}
			bool bParentChecked = true;
			if (node.Parent != null) {
				for (int i = 0; i < node.Parent.Nodes.Count; i++) {
					if (!node.Parent.Nodes[i].Checked) {
						bParentChecked = false;
					}
				}
				node.Parent.Checked = bParentChecked;
			}
		}

		/// <summary>
		/// 设置所有子节点的勾选状态
		/// </summary>
		/// <param name="nodes"></param>
		private void SetCheckAllChildrenNodes(TreeNodeCollection nodes, bool isCheck) {
			// Recursion depth equals the subtree depth, and each Checked assignment raises the
			// tree's BeforeCheck and AfterCheck events.
			foreach (TreeNode node in nodes) {
				node.Checked = isCheck;
				if (node.Nodes.Count > 0) {
					SetCheckAllChildrenNodes(node.Nodes, isCheck);
				}
			}
		}

		/// <summary>
		/// 取消选中所有子节点
		/// </summary>
		/// <param name="nodes"></param>
		private void CheckFalseAllNodes(TreeNodeCollection nodes) {
			foreach (TreeNode node in nodes) {
				node.Checked = false;
				if (node.Nodes.Count > 0) {
					CheckFalseAllNodes(node.Nodes);
				}
			}
		}

		/// <summary>
		/// 取消父级节点
		/// </summary>
		/// <param name="node"></param>
		private void CheckFalsePNode(TreeNode node) {
			// Walks up to the root, clearing each ancestor in turn.
			node.Checked = false;
			if (node.Parent != null) {
				CheckFalsePNode(node.Parent);
			}
		}

		

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            TreeNode n = GetNodeAt(e.Location);

            if (currentNode != n) {
                currentNode = n;
            }

            if (drawActionIcon) {
                // Over empty space the tooltip state is left as it is.
                if (n != null) {
                    // Same box geometry as the click test, but placed using the hovered node's
                    // bounds.
                    Rectangle actionBox = new Rectangle(Width - 41, n.Bounds.Y + 5, 16, 16);
                    if (actionBox.Contains(e.Location)) {
                        // Shown 30 px left of the mouse and 3 px below the row, for 3000 ms.
                        ShowToolTip("筛选该部门已选择人员", new Point(e.Location.X - 30, n.Bounds.Bottom + 3), 3000);

                    } else {
                        HideToolTip();
                    }
                }
            }
        }

       

		protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
		}

        /// <summary>
        /// Fetches the combined delegate stored under the key and invokes it with this control as
        /// the sender; without subscribers it does nothing.
        /// </summary>
        public virtual void OnActionIconItemClick(EventArgs e) {
            EventHandler handler = Events[EventActionIconItemClick] as EventHandler;
            if (handler != null) {
                handler(this, e);
            }
        }

       

        #region 弹框Toolbar
        /// <summary>
        /// 显示弹框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="point"></param>
        /// <param name="duration"></param>
        private void ShowToolTip(string text, Point point, int duration) {
            // A single ToolTip is created lazily and reused for every show.
            if (tipInfo == null) {
                tipInfo = new System.Windows.Forms.ToolTip();
                tipInfo.IsBalloon = false;
                tipInfo.ToolTipIcon = ToolTipIcon.None;
            }

            // Only one show can be pending at a time, and a ParentView is required to marshal the
            // show.
            if (!isShow && parentView != null) {
                isShow = true;
                popPoint = point;
                // A new thread handles each schedule, so the delay does not block the UI thread.
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(() => {
                    ShowTooltipDaley(text, point, duration);
                }));
                thread.Start();
            }
        }

       

        /// <summary>
        /// 间隔时间显示弹框
        /// </summary>
        /// <param name="text"></param>
        /// <param name="point"></param>
        /// <param name="duration"></param>
        private void ShowTooltipDaley(string text, Point point, int duration) {
            try {
                // During this 1.5 s delay, a HideToolTip call clears isShow and cancels the show.
                System.Threading.Thread.Sleep(1500);
                if (isShow) {
                    BasicUtils.SyncBeginInvoke(parentView, new MethodInvoker(() => {
                        // Rechecked on the UI side. Example: if the tooltip is hidden and then
                        // rescheduled at a new point during the delay, isShow is true again but
                        // popPoint differs, so the older show is skipped.
                        if (isShow && point == popPoint) {
                            tipInfo.Show(text, this, point, duration);
                        }
                    }));
                }
               
            }
            catch(Exception) {

            }
        }

        /// <summary>
        /// 隐藏弹框
        /// </summary>
        private void HideToolTip() {
            if (isShow && tipInfo != null) {
                tipInfo.Hide(this);
            }
            // Cleared even if nothing was shown yet, which allows the next schedule.
            isShow = false;
        }

        #endregion

        protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
