// Stand-in for the ControlExs control library's message box: MyMessageBox.Show builds a modal box with the
// text, caption, icon and buttons asked for, returns the DialogResult and hands it, with the dialog id and
// tags, to the IMsgboxCallback when one is passed.
using System.Drawing;
using System.Windows.Forms;
using ControlExs.ControlExs.Controls.MessageBox;

namespace ControlExs
{
    /// <summary>The icon of a message box; several names stand for the same picture.</summary>
    public enum MyMessageBoxIcon
    {
        Information = 0, Info = 0,
        Question = 1, QUESTION = 1, Question_v2 = 1,
        Success = 2, SUCCEED = 2, OK = 2, OperationSuccess = 2,
        Warning = 3, WARNING = 3, WARING = 3, Warn = 3, Exclamation = 3,
        Error = 4, Stop = 4, FORBID = 4, OperationError = 4, OperationFailed = 4,
    }

    public enum MyMessageBoxButtons { OK = 0, OKCancel = 1, OKAndCacel = 1 }

    public static class MyMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MyMessageBoxIcon icon = MyMessageBoxIcon.Information,
            MyMessageBoxButtons buttons = MyMessageBoxButtons.OK, IMsgboxCallback callback = null, int dialogType = -1, params object[] tags)
        {
            DialogResult result;
            using (Form box = Build(text, caption, icon, buttons))
                result = owner != null ? box.ShowDialog(owner) : box.ShowDialog();
            callback?.MsgboxCallback(dialogType, result, tags);
            return result;
        }

        private static Form Build(string text, string caption, MyMessageBoxIcon icon, MyMessageBoxButtons buttons)
        {
            var box = new Form
            {
                Text = caption ?? "", FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, Font = new Font("微软雅黑", 9f),
            };
            Icon picture = icon == MyMessageBoxIcon.Error ? SystemIcons.Error : icon == MyMessageBoxIcon.Warning ? SystemIcons.Warning
                : icon == MyMessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
            Size textSize = TextRenderer.MeasureText(text ?? "", box.Font, new Size(360, 0), TextFormatFlags.WordBreak);
            var iconBox = new PictureBox { Image = picture.ToBitmap(), Size = new Size(32, 32), Location = new Point(16, 16) };
            var label = new Label { Text = text ?? "", Size = textSize + new Size(4, 4), Location = new Point(60, 22) };
            int width = System.Math.Max(280, label.Right + 16), top = System.Math.Max(60, label.Bottom + 16);
            var ok = new MyButton { Text = "确定", DialogResult = DialogResult.OK, Size = new Size(75, 26), Location = new Point(width - 91, top) };
            box.ClientSize = new Size(width, top + 40);
            box.Controls.AddRange(new Control[] { iconBox, label, ok });
            box.AcceptButton = ok;
            box.CancelButton = ok;
            if (buttons == MyMessageBoxButtons.OKCancel)
            {
                var cancel = new MyButton { Text = "取消", DialogResult = DialogResult.Cancel, Size = ok.Size, Location = ok.Location };
                ok.Left -= ok.Width + 8;
                box.Controls.Add(cancel);
                box.CancelButton = cancel;
            }
            return box;
        }
    }
}

namespace ControlExs.ControlExs.Controls.MessageBox
{
    /// <summary>Receives the answer of a message box shown with a callback.</summary>
    public interface IMsgboxCallback
    {
        void MsgboxCallback(int dialogType, DialogResult dialogResult, params object[] results);
    }
}
