using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
namespace MobileCloud.FileFFT
{
	partial class SendInfoItem
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.label_User = new System.Windows.Forms.Label();
            this.label_time = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_User
            // 
            this.label_User.AutoEllipsis = true;
            this.label_User.Location = new System.Drawing.Point(3, 4);
            this.label_User.Name = "label_User";
            this.label_User.Size = new System.Drawing.Size(123, 19);
            this.label_User.TabIndex = 0;
            this.label_User.Text = "label1";
            this.label_User.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_time
            // 
            this.label_time.AutoEllipsis = true;
            this.label_time.Location = new System.Drawing.Point(228, 4);
            this.label_time.Name = "label_time";
            this.label_time.Size = new System.Drawing.Size(122, 19);
            this.label_time.TabIndex = 1;
            this.label_time.Text = "label2";
            this.label_time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelType
            // 
            this.labelType.AutoEllipsis = true;
            this.labelType.Location = new System.Drawing.Point(132, 4);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(90, 19);
            this.labelType.TabIndex = 2;
            this.labelType.Text = "label1";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SendInfoItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.label_time);
            this.Controls.Add(this.label_User);
            this.Name = "SendInfoItem";
            this.Size = new System.Drawing.Size(353, 23);
            this.ResumeLayout(false);

		}
        private Label label_User;
        private Label label_time;
        private Label labelType;

		#endregion
	}
}
