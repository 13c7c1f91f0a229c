/*
 * Shows a label whose background color follows the mouse. Mouse enter, hover, press, release,
 * leave and focus loss each set the State property, and its setter copies one of the three color
 * properties into BackColor. The colors are read only at that moment, so the label shows the color
 * of the state set most recently. The constructor turns on buffered user painting so these
 * frequent BackColor changes redraw smoothly.
 */
using GalroFen.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalroFen.ComView
{
    /// <summary>
    /// 随鼠标状态改变背景色的标签
    /// </summary>
    public class NorsarelLabel : Label
    {
        //命令标签的四种状态（正常，高亮，按下，不可用）
        private ControlState _state = ControlState.None;

        #region 特殊属性

        /// <summary>
        /// 设置或获取鼠标高亮状态下的背景色
        /// </summary>
        [Category("NorsarelLabel")]
        [Description("高亮色")]
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }
      
        /// <summary>
        /// 设置或获取鼠标单击状态下的背景色
        /// </summary>
        [Category("NorsarelLabel")]
        [Description("鼠标按下颜色")]
        public Color MouseDownColor
        {
            get { return mouseDownColor; }
            set { mouseDownColor = value; }
        }

        /// <summary>
        /// 设置或获取鼠标正常状态下的背景色
        /// </summary>
        [Category("NorsarelLabel")]
        [Description("背景色")]
        public Color NormalBackColor
        {
            get { return normalBackColor; }
            // Assigning a color does not change BackColor or repaint; the new color appears only
            // the next time State is set to the matching state.
            set { normalBackColor = value; }
        }

        /// <summary>
        /// 设置或获取当前标签的状态，正常，高亮，单击，不可用。
        /// </summary>
        public ControlState State
        {
            get
            {
                return _state;
            }
            set
            {
               
                    // Setting the same state again still reassigns BackColor.
                    _state = value;
                    switch (_state)
                    {

                        case ControlState.Highlight:
                            this.BackColor = highlightColor;
                            break;
                        case ControlState.Down:
                            this.BackColor = mouseDownColor;
                            break;
                        // Any other state, including the initial None and Normal, falls back to
                        // normalBackColor.
                        default:
                            this.BackColor = normalBackColor;
                            break;

                    }
                
            }
        }

        #endregion

       

        /// <summary>
        /// All three colors start as White, so until they are set every state shows White; before
        /// the first state change the control keeps its inherited BackColor.
        /// </summary>
        private Color highlightColor = Color.White;
        private Color mouseDownColor = Color.White;
        private Color normalBackColor = Color.White;
        #region 构造
       
        public NorsarelLabel()
        {
            this.SetStyles();
        }


        #endregion

        #region 公用方法


        /// <summary>
        /// 设置控件的绘制方式
        /// </summary>
        private void SetStyles()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer paints the label in
            // one buffered pass, so BackColor changes on each mouse event don't flicker;
            // ResizeRedraw repaints the whole area on resize.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Allows a BackColor with transparency, so any of the three colors may be
            // Color.Transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            UpdateStyles();
        }

        #endregion


        #region 鼠标事件
        
        protected override void OnMouseEnter(EventArgs e)
        {
            // State is set before the base call, so MouseEnter handlers already see Highlight and
            // the new BackColor.
            State = ControlState.Highlight;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            State = ControlState.Highlight;
            base.OnMouseHover(e);
        }

     
        protected override void OnMouseDown(MouseEventArgs e)
        {
            State = ControlState.Down;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The label that took the press also gets the release, so e.Location can lie outside;
            // pressing, dragging off the label and releasing there gives Normal instead of
            // Highlight.
            if (this.ClientRectangle.Contains(e.Location))
            {
                State = ControlState.Highlight;
            }
            else
            {
                State = ControlState.Normal;
            }
              
            base.OnMouseUp(e);

        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Clears a Down or Highlight color when focus moves away without a matching mouse
            // event.
            State = ControlState.Normal;
            base.OnLostFocus(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            State = ControlState.Normal;
            base.OnMouseLeave(e);
        }

        #endregion
    }
}
