using System.Drawing;
using System.Windows.Forms;
using MobileCloud.Model;

namespace MobileCloud
{
    /// <summary>Base of the cloud dialogs: result callback, the dialog id it reports under, and the tags handed back with the result.</summary>
    public class BasicDialog : CCWin.CCSkinMain
    {
        private object[] tags;
        protected bool needAnimate = true;

        public IDialogCallback DlgCallback { get; set; }
        public int DialogType { get; set; }

        public BasicDialog()
        {
            Font = new Font("微软雅黑", 9F);
            ShowInTaskbar = false;
        }

        public void SetTags(params object[] tags) { this.tags = tags; }
        public object[] GetTags() { return tags; }

        /// <summary>Shows the dialog (not modal) in the middle of the screen.</summary>
        public void ShowOnScreenCenter(Control owner = null)
        {
            StartPosition = FormStartPosition.CenterScreen;
            Form f = owner == null ? null : owner.FindForm();
            if (f != null && !f.IsDisposed && f.Visible) Show(f); else Show();
        }
    }

    /// <summary>"请稍候" window shown while a request takes longer than 2 s.</summary>
    public class WaitingDailog : BasicDialog
    {
        public WaitingDailog()
        {
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(200, 60);
            Controls.Add(new Label { Text = "正在加载，请稍候...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
