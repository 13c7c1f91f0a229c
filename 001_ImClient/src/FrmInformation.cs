using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ImClient.Chat;

namespace ImClient
{
    public interface FrmInformationCallback
    {
        void InformationClose();
        void InformationIngore();
    }

    /// <summary>
    /// 托盘上悬停时显示的未读消息提示
    /// </summary>
    public class FrmInformation : Form
    {
        public FrmInformation(string name, Hashtable messageMap, FrmInformationCallback callback)
        {
            Text = name;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            // Height grows by 22 per unread entry plus 40, e.g. 3 entries give a client height of
            // 106.
            ClientSize = new Size(220, 40 + messageMap.Count * 22);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Bottom-right corner of the primary screen's working area, so the window sits above
            // the taskbar.
            Location = new Point(area.Right - Width, area.Bottom - Height);
            int y = 6;
            foreach (DictionaryEntry entry in messageMap)
            {
                MessageHistory history = (MessageHistory)entry.Value;
                // Group messages show toRelateName and private ones fromShowName.
                string from = history.isGroupChat == 1 ? history.toRelateName : history.fromShowName;
                Controls.Add(new Label { Text = from + "：" + history.message, Location = new Point(6, y), Size = new Size(208, 20), AutoEllipsis = true });
                y += 22;
            }
            LinkLabel ignore = new LinkLabel { Text = "忽略全部", Location = new Point(150, y + 4), AutoSize = true };
            ignore.Click += (s, e) => { callback.InformationIngore(); Close(); };
            Controls.Add(ignore);
            // Fires on every close, including the one after "ignore all", so the owner always
            // resets its state.
            FormClosed += (s, e) => callback.InformationClose();
        }
    }
}
