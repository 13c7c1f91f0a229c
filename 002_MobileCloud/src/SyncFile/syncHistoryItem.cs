/*
 * A fixed-size row that shows one file history entry: the file name on top, and the action, user
 * and time beneath it. One constructor fills the row from a SyncfileInfo and maps its actionType
 * to an action text; the other fills it from a BackUpFailureEntity. Each text goes through
 * setDisplay, which shortens text that does not fit and keeps the full text in the label's Tag.
 * The mouse handlers then show that Tag as a tooltip while the pointer is over the label.
 */
using MobileCloud.Dialog;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using ControlExs;

namespace MobileCloud.SyncFile
{
    /// <summary>
    /// 备份完成
    /// </summary>
    public partial class syncHistoryItem : UserControl
    {
        /// <summary>
        /// Set only by the SyncfileInfo constructor; the other constructor leaves it null.
        /// </summary>
        SyncfileInfo fileInfo;
        public syncHistoryItem(SyncfileInfo fileInfo)
        {
            InitializeComponent();

            // Hover handlers go on all four labels, but only labels whose Tag was filled by
            // setDisplay ever show a tooltip.
            label_time.MouseEnter += new EventHandler(label_MouseEnter);
            label_User.MouseEnter += new EventHandler(label_MouseEnter);
            label_action.MouseEnter += new EventHandler(label_MouseEnter);
            labelFileName.MouseEnter += new EventHandler(label_MouseEnter);

            label_time.MouseLeave += new EventHandler(label_MouseLeave);
            label_User.MouseLeave += new EventHandler(label_MouseLeave);
            label_action.MouseLeave += new EventHandler(label_MouseLeave);
            labelFileName.MouseLeave += new EventHandler(label_MouseLeave);

            this.fileInfo = fileInfo;
            label_User.Text = setDisplay(label_User, fileInfo.userName);
            label_time.Text = setDisplay(label_time, fileInfo.ctime);
            this.labelFileName.Text = setDisplay(labelFileName, fileInfo.fileName);
            // An actionType from 0 to 6 picks the action text; any other value keeps the
            // designer's default text. Case 1 builds the whole rename text before it is cut, so a
            // long rename may show only its start.
            switch (fileInfo.actionType)
            {
                case 0:
                    this.label_action.Text = setDisplay(label_action, "删除文件");
                    break;
                case 1:
                    this.label_action.Text = setDisplay(label_action, "重命名文件" + fileInfo.oldName + "为" + fileInfo.newName);
                    break;
                case 2:
                    this.label_action.Text = setDisplay(label_action, "编辑文件");
                    break;
                case 3:
                    this.label_action.Text = setDisplay(label_action, "创建文件");
                    break;
                case 4:
                    this.label_action.Text = setDisplay(label_action, "锁定文件");
                    break;
                case 5:
                    this.label_action.Text = setDisplay(label_action, "解锁文件");
                    break;
                case 6:
                    this.label_action.Text = setDisplay(label_action, "移动文件");
                    break;
            }
        }


        /// <summary>
        /// 冲突记录
        /// </summary>
        /// <param name="fileInfo"></param>
        public syncHistoryItem(BackUpFailureEntity fileInfo)
        {
            InitializeComponent();

            label_time.MouseEnter += new EventHandler(label_MouseEnter);
            label_User.MouseEnter += new EventHandler(label_MouseEnter);
            label_action.MouseEnter += new EventHandler(label_MouseEnter);
            labelFileName.MouseEnter += new EventHandler(label_MouseEnter);

            label_time.MouseLeave += new EventHandler(label_MouseLeave);
            label_User.MouseLeave += new EventHandler(label_MouseLeave);
            label_action.MouseLeave += new EventHandler(label_MouseLeave);
            labelFileName.MouseLeave += new EventHandler(label_MouseLeave);

            label_time.Text = setDisplay(label_time, fileInfo.mTime);
            // Failure entries carry no user, so the user label is blanked directly, without
            // setDisplay.
            label_User.Text = "";
            this.labelFileName.Text = setDisplay(labelFileName, fileInfo.fileName);
            this.label_action.Text = setDisplay(label_action, "上传文件");
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hwnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Measures every label with labelFileName's font against the label width plus 2 pixels of
        /// slack. Only text that is wider gets stored in Tag and cut, at 60 for the file name or 20
        /// for the other labels. Text that fits is returned unchanged and leaves Tag as it was.
        /// </summary>
        public string setDisplay(Label label, String name)
        {
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            if (g.MeasureString(name, this.labelFileName.Font).Width > label.Width + 2)
            {
                label.Tag = name;
                if (label == this.labelFileName)
                {
                    name = Util.StringTruncat(name, 60, "..."); //<--括号内是数字，代表多少位数后截取
                }
                else
                {
                    name = Util.StringTruncat(name, 20, "..."); //<--括号内是数字，代表多少位数后截取
                }
            }
            return name;
        }

        /// <summary>
        /// Holds the tooltip from the latest MouseEnter so that MouseLeave can hide and dispose it.
        /// </summary>
        private ToolTip tip;

        void label_MouseEnter(object sender, EventArgs e)
        {
            Label label = sender as Label;
            if (label.Tag != null)
            {
                Graphics g = Graphics.FromImage(new Bitmap(1, 1));
                // Uses the same font and slack as setDisplay, so the tip appears only when the
                // full text would not fit the label.
                if (g.MeasureString(label.Tag.ToString(), this.labelFileName.Font).Width > label.Width + 2)
                {
                    tip = new ToolTip();
                    tip.IsBalloon = false;
                    tip.UseFading = true;
                    // ToolTip has no public window handle, so the handle is read by reflection and
                    // sent message 0x418 with 400 as lParam before the tip is shown.
                    Object handle =
                    typeof(ToolTip).InvokeMember("Handle", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty, null,
                    tip, null);
                    IntPtr thandle = (IntPtr)handle;
                    SendMessage(thandle, 0x418, 0, 400);
                    tip.Show(label.Tag.ToString(), label);

                }
            }
        }

        void label_MouseLeave(object sender, EventArgs e)
        {
            Label label = sender as Label;

            if (tip != null)
            {
                // Hides and disposes the tip from the last enter; each MouseEnter creates a new
                // one.
                tip.Hide(label);
                tip.Dispose();
            }
        }
    }



}
