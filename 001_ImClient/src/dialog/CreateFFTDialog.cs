/*
 * Builds its controls in code from the owner's current FftConfigInfo, or from a default one. It
 * writes a new FftConfigInfo back to the owner only when OK is clicked, so closing any other way
 * leaves the owner's settings unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ImClient.Chat;

namespace ImClient.dialog
{
    /// <summary>
    /// 发送文件的高级选项：权限、提取密码、有效期与下载次数，确定后写入选择文件窗口
    /// </summary>
    public class CreateFFTDialog : Form
    {
        public CreateFFTDialog(SelectFileDialog owner)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 200);
            MaximizeBox = MinimizeBox = false;
            FftConfigInfo old = owner.FftConfigInfo ?? new FftConfigInfo();
            // isUpload uses 2 for allowed and 1 for not allowed.
            CheckBox upload = new CheckBox { Text = "允许对方上传", Location = new Point(15, 12), AutoSize = true, Checked = old.isUpload == 2 };
            TextBox pwd = new TextBox { Location = new Point(110, 42), Width = 170, Text = old.uploadPWD };
            // An empty stored date string leaves the picker unchecked.
            DateTimePicker visitDt = new DateTimePicker { Location = new Point(110, 72), Width = 170, ShowCheckBox = true, Checked = old.visitMinDt.Length > 0 };
            DateTimePicker uploadDt = new DateTimePicker { Location = new Point(110, 102), Width = 170, ShowCheckBox = true, Checked = old.uploadMinDt.Length > 0 };
            NumericUpDown count = new NumericUpDown { Location = new Point(110, 132), Width = 170, Maximum = 9999 };
            decimal c;
            // A blank or non-numeric stored count shows as 0.
            count.Value = decimal.TryParse(old.visitCount, out c) ? c : 0;
            string[] labels = { "提取密码", "访问截止", "上传截止", "下载次数" };
            for (int i = 0; i < labels.Length; i++)
            {
                // Labels start at y 45 and step 30, sitting 3 px below each control: i = 2 gives y
                // 105, beside uploadDt at 102.
                Controls.Add(new Label { Text = labels[i], Location = new Point(15, 45 + i * 30), AutoSize = true });
            }
            Controls.AddRange(new Control[] { upload, pwd, visitDt, uploadDt, count });
            Button ok = new Button { Text = "确定", Location = new Point(205, 165), DialogResult = DialogResult.OK };
            // Unchecked dates and a count of 0 are stored as empty strings, and dates use
            // yyyy-MM-dd. The button's DialogResult then closes a modal dialog.
            ok.Click += (s, e) => owner.FftConfigInfo = new FftConfigInfo
            {
                isUpload = upload.Checked ? 2 : 1,
                uploadPWD = pwd.Text,
                visitMinDt = visitDt.Checked ? visitDt.Value.ToString("yyyy-MM-dd") : "",
                uploadMinDt = uploadDt.Checked ? uploadDt.Value.ToString("yyyy-MM-dd") : "",
                visitCount = count.Value > 0 ? count.Value.ToString() : ""
            };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
