/*
 * Shows a captcha check during login. The picture box loads its image from the captcha-image
 * address under the shared base URL, and the skinned text box takes the typed code. A link-style
 * button points the picture box at that address again, and Cancel closes the dialog.
 * InitializeComponent must run before the address is set, because the controls do not exist until
 * then.
 */
using CCWin.SkinClass;
using CCWin.SkinControl;
using MobileCloud;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ControlState = CCWin.SkinClass.ControlState;
namespace ImClient.dialog
{
    public class ValidateCodeDialog : BasicDialog
    {
        private IContainer components = null;
        private Label label1;
        private SkinTextBox ValidateCodeTextBox;
        private PictureBox ValidcodeImage;
        private SkinButton btnMima;
        private Button btn_Ok;
        private Button btn_cancel;

        public ValidateCodeDialog()
        {
            InitializeComponent();
            // Setting ImageLocation makes the PictureBox fetch and show the image from this URL
            // itself, so the dialog has no download code.
            string addr = util.WebToolkit.BASE_URL + "/userManage/captcha-image";
            ValidcodeImage.ImageLocation = addr;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnMima_Click(object sender, EventArgs e)
        {
            string addr = util.WebToolkit.BASE_URL + "/userManage/captcha-image";
            ValidcodeImage.ImageLocation = addr;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.ValidateCodeTextBox = new SkinTextBox();
            this.ValidcodeImage = new PictureBox();
            this.btnMima = new SkinButton();
            this.btn_Ok = new Button();
            this.btn_cancel = new Button();
            ((ISupportInitialize)(this.ValidcodeImage)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(52, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(221, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "为了您的账号安全，本次登录需要验证码";
            // 
            // ValidateCodeTextBox
            // 
            this.ValidateCodeTextBox.BackColor = Color.Transparent;
            this.ValidateCodeTextBox.Icon = null;
            this.ValidateCodeTextBox.IconIsButton = false;
            this.ValidateCodeTextBox.IsPasswordChat = '\0';
            this.ValidateCodeTextBox.IsSystemPasswordChar = false;
            this.ValidateCodeTextBox.Lines = new string[0];
            this.ValidateCodeTextBox.Location = new Point(54, 72);
            this.ValidateCodeTextBox.Margin = new Padding(0);
            this.ValidateCodeTextBox.MaxLength = 32767;
            this.ValidateCodeTextBox.MinimumSize = new Size(0, 28);
            this.ValidateCodeTextBox.MouseBack = null;
            this.ValidateCodeTextBox.Multiline = false;
            this.ValidateCodeTextBox.Name = "ValidateCodeTextBox";
            this.ValidateCodeTextBox.NormlBack = null;
            this.ValidateCodeTextBox.Padding = new Padding(5);
            this.ValidateCodeTextBox.ReadOnly = false;
            this.ValidateCodeTextBox.ScrollBars = ScrollBars.None;
            this.ValidateCodeTextBox.Size = new Size(237, 28);
            this.ValidateCodeTextBox.TabIndex = 1;
            this.ValidateCodeTextBox.TextAlign = HorizontalAlignment.Left;
            this.ValidateCodeTextBox.WaterColor = Color.DarkGray;
            this.ValidateCodeTextBox.WaterText = "请输入验证码";
            this.ValidateCodeTextBox.WordWrap = true;
            // 
            // ValidcodeImage
            // 
            this.ValidcodeImage.BackColor = Color.Transparent;
            this.ValidcodeImage.Location = new Point(54, 112);
            this.ValidcodeImage.Name = "ValidcodeImage";
            this.ValidcodeImage.Size = new Size(137, 50);
            this.ValidcodeImage.TabIndex = 2;
            this.ValidcodeImage.TabStop = false;
            // 
            // btnMima
            // 
            this.btnMima.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.btnMima.BackColor = Color.Transparent;
            this.btnMima.BaseColor = Color.FromArgb(24, 21, 26);
            this.btnMima.ControlState = ControlState.Normal;
            this.btnMima.Create = true;
            this.btnMima.Cursor = Cursors.Hand;
            this.btnMima.DownBack = global::ImClient.Properties.Resources.mima_press;
            this.btnMima.DrawType = DrawStyle.Img;
            this.btnMima.ForeColor = SystemColors.Highlight;
            this.btnMima.Location = new Point(207, 134);
            this.btnMima.Margin = new Padding(0);
            this.btnMima.MouseBack = null;
            this.btnMima.Name = "btnMima";
            this.btnMima.NormlBack = null;
            this.btnMima.Size = new Size(94, 18);
            this.btnMima.TabIndex = 10;
            this.btnMima.Text = "看不清,换一张";
            this.btnMima.UseVisualStyleBackColor = false;
            this.btnMima.Click += new EventHandler(this.btnMima_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new Point(163, 202);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(75, 23);
            this.btn_Ok.TabIndex = 11;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new EventHandler(this.btn_Ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new Point(251, 202);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(75, 23);
            this.btn_cancel.TabIndex = 12;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            // 
            // ValidateCodeDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(339, 231);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btnMima);
            this.Controls.Add(this.ValidcodeImage);
            this.Controls.Add(this.ValidateCodeTextBox);
            this.Controls.Add(this.label1);
            this.Location = new Point(0, 0);
            this.Name = "ValidateCodeDialog";
            this.Text = "账号存在异常";
            ((ISupportInitialize)(this.ValidcodeImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
