/*
 * Builds the small WinForms dialogs of the sign-in flow in code. It has a server settings form
 * that loads and saves host and port values through the IniFile singleton, a first-login password
 * form, and a yes/no prompt about security questions. It also has an on-screen keyboard that types
 * into a given SkinTextBox, and a random code generator. Each form places fixed-position controls
 * in its constructor. Forms with an outcome report it through DialogResult, so callers show them
 * with ShowDialog and then read values, for example FirstModifyPassDialog.Password().
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using GalroFen.Utils;
using ImClient.constants;
using ImClient.util;

namespace ImClient.dialog
{
    /// <summary>
    /// 服务器设置：读写 setting.ini 的 [web] 与 [xmpp]，确定后立即生效
    /// </summary>
    public class ConfigServer : Form
    {
        private readonly TextBox host = new TextBox(), port = new TextBox(), context = new TextBox(), xmppServer = new TextBox(), xmppPort = new TextBox();

        public ConfigServer()
        {
            Text = "服务器设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 210);
            MaximizeBox = MinimizeBox = false;
            string[] labels = { "服务器地址", "端口", "服务名", "消息服务器", "消息端口" };
            // The label and box arrays are paired by index, so a new row needs its label at the
            // same position. Each row sits 30 pixels below the previous one, e.g. the fourth box
            // at y = 15 + 3 * 30 = 105, with its label 3 pixels lower.
            TextBox[] boxes = { host, port, context, xmppServer, xmppPort };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(15, 18 + i * 30), AutoSize = true });
                boxes[i].Location = new Point(100, 15 + i * 30);
                boxes[i].Width = 180;
                Controls.Add(boxes[i]);
            }
            // The boxes start out with the values now saved in the [web] and [xmpp] sections, so
            // the dialog edits the existing settings.
            IniFile ini = IniFile.getInstance();
            host.Text = ini.IniReadValue("web", "host");
            port.Text = ini.IniReadValue("web", "port");
            context.Text = ini.IniReadValue("web", "webcontext");
            xmppServer.Text = ini.IniReadValue("xmpp", "server");
            xmppPort.Text = ini.IniReadValue("xmpp", "port");
            Button ok = new Button { Text = "确定", Location = new Point(120, 172) };
            // Cancel closes the form through its own DialogResult. OK has none, so ok_Click
            // decides whether the form closes.
            Button cancel = new Button { Text = "取消", Location = new Point(205, 172), DialogResult = DialogResult.Cancel };
            ok.Click += ok_Click;
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            int xp;
            // Both TryParse calls write to xp, so when both succeed it holds the message port:
            // port "8080" and message port "5222" leave xp = 5222, which is used below. The
            // service name and message server may be empty.
            if (host.Text.Trim().Length == 0 || !int.TryParse(port.Text.Trim(), out xp) || !int.TryParse(xmppPort.Text.Trim(), out xp))
            {
                MessageBox.Show(this, "请填写正确的服务器地址和端口");
                return;
            }
            IniFile ini = IniFile.getInstance();
            ini.IniWriteValue("web", "host", host.Text.Trim());
            ini.IniWriteValue("web", "port", port.Text.Trim());
            ini.IniWriteValue("web", "webcontext", context.Text.Trim());
            ini.IniWriteValue("xmpp", "server", xmppServer.Text.Trim());
            ini.IniWriteValue("xmpp", "port", xmppPort.Text.Trim());
            WebToolkit.BASE_URL = "http://" + host.Text.Trim() + ":" + port.Text.Trim() + "/" + context.Text.Trim();
            // With an empty message server the XMPP values are still saved, but IMConstants keeps
            // its current server, room and port.
            if (xmppServer.Text.Trim().Length > 0)
            {
                IMConstants.XMPP_SERVER = xmppServer.Text.Trim();
                // The room name is derived from the server, e.g. server chat gives
                // conference.chat.
                IMConstants.XMPP_ROOM = "conference." + IMConstants.XMPP_SERVER;
                IMConstants.XMPP_CLIENT_PORT = xp;
            }
            // Setting DialogResult closes the modal form and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 首次登录修改密码
    /// </summary>
    public class FirstModifyPassDialog : Form
    {
        private readonly TextBox pwd = new TextBox { PasswordChar = '*' }, pwd2 = new TextBox { PasswordChar = '*' };

        public FirstModifyPassDialog()
        {
            Text = "首次登录请修改密码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 130);
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "新密码", Location = new Point(15, 18), AutoSize = true });
            Controls.Add(new Label { Text = "确认密码", Location = new Point(15, 53), AutoSize = true });
            pwd.Location = new Point(100, 15);
            pwd2.Location = new Point(100, 50);
            pwd.Width = pwd2.Width = 180;
            Controls.Add(pwd);
            Controls.Add(pwd2);
            Button ok = new Button { Text = "确定", Location = new Point(120, 92) };
            Button cancel = new Button { Text = "取消", Location = new Point(205, 92), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                // The empty case is tested first, so two empty boxes report 密码不能为空 rather than a
                // mismatch. Only identical, non-empty entries close the form with OK.
                if (pwd.Text.Length == 0 || pwd.Text != pwd2.Text)
                {
                    MessageBox.Show(this, pwd.Text.Length == 0 ? "密码不能为空" : "两次输入的密码不一致");
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Returns the text exactly as typed, without trimming.
        /// </summary>
        public string Password()
        {
            return pwd.Text;
        }
    }

    /// <summary>
    /// 修改密码后询问是否设置密保问题
    /// </summary>
    public class AnswerConfirmDialog : Form
    {
        public AnswerConfirmDialog()
        {
            Text = "提示";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 100);
            MaximizeBox = MinimizeBox = false;
            Controls.Add(new Label { Text = "密码修改成功，是否现在设置密保问题？", Location = new Point(15, 20), AutoSize = true });
            // Both buttons carry DialogResult values, so either click closes a modal form: OK for
            // 设置, Cancel for 以后再说.
            Controls.Add(new Button { Text = "设置", Location = new Point(120, 62), DialogResult = DialogResult.OK });
            Controls.Add(new Button { Text = "以后再说", Location = new Point(205, 62), DialogResult = DialogResult.Cancel });
        }
    }

    /// <summary>
    /// 软键盘：点击按键输入到目标密码框
    /// </summary>
    public class PassKey : Form
    {
        /// <summary>
        /// x and y are screen coordinates. The keyboard edits target.Text directly rather than
        /// returning a value.
        /// </summary>
        public PassKey(int x, int y, SkinTextBox target)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(x, y);
            ShowInTaskbar = false;
            Text = "软键盘";
            FlowLayoutPanel keys = new FlowLayoutPanel { Dock = DockStyle.Fill };
            // There is one button per character: ten digits, 26 lowercase letters, then ← as
            // backspace.
            foreach (char c in "1234567890abcdefghijklmnopqrstuvwxyz←")
            {
                Button b = new Button { Text = c.ToString(), Width = 28, Height = 26, Margin = new Padding(1) };
                // Each lambda captures its own c from the foreach. ← removes the last character
                // and leaves empty text empty; any other key appends, e.g. "ab" then 3 gives
                // "ab3".
                b.Click += (s, e) => target.Text = c == '←' ? (target.Text.Length > 0 ? target.Text.Substring(0, target.Text.Length - 1) : "") : target.Text + c;
                keys.Controls.Add(b);
            }
            Controls.Add(keys);
            ClientSize = new Size(300, 112);
            // The keyboard closes as soon as it loses activation, for example when the user clicks
            // back into another window.
            Deactivate += (s, e) => Close();
        }
    }

    /// <summary>
    /// 验证码：按类型生成指定长度的随机码
    /// </summary>
    public class Validcode
    {
        public enum CodeType { Words }

        /// <summary>
        /// A single shared Random keeps codes created in quick succession from repeating the same
        /// sequence.
        /// </summary>
        private static readonly Random random = new Random();

        public Validcode(int len, CodeType type)
        {
            // The alphabet has 31 characters: the letters without I, L and O, plus the digits 2 to
            // 9. Each position is drawn uniformly, so a 4-character code has 31^4 = 923,521
            // possible values. A len of 0 gives an empty Code.
            const string chars = "ABCDEFGHJKMNPQRSTUVWXYZ23456789";
            char[] code = new char[len];
            for (int i = 0; i < len; i++)
            {
                code[i] = chars[random.Next(chars.Length)];
            }
            Code = new string(code);
        }

        public string Code { get; private set; }
    }
}
