namespace MobileCloud.Dialog
{
	partial class LabelManageDialog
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
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.labelListView = new System.Windows.Forms.CheckedListBox();
			this.buttonNew = new ControlExs.MyButton();
			this.buttonDelete = new ControlExs.MyButton();
			this.buttonAlter = new ControlExs.MyButton();
			this.selectAll = new System.Windows.Forms.CheckBox();
			this.buttonOk = new ControlExs.MyButton();
			this.SuspendLayout();
			// 
			// labelListView
			// 
			this.labelListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
			this.labelListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelListView.CheckOnClick = true;
			this.labelListView.FormattingEnabled = true;
			this.labelListView.Location = new System.Drawing.Point(12, 86);
			this.labelListView.Name = "labelListView";
			this.labelListView.Size = new System.Drawing.Size(360, 130);
			this.labelListView.TabIndex = 0;
			this.labelListView.SelectedValueChanged += new System.EventHandler(this.labelListView_SelectedValueChanged);
			// 
			// buttonNew
			// 
			this.buttonNew.Font = new System.Drawing.Font("微软雅黑", 9F);
			this.buttonNew.Location = new System.Drawing.Point(13, 34);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(75, 23);
			this.buttonNew.TabIndex = 1;
			this.buttonNew.Text = "新建标签";
			this.buttonNew.UseVisualStyleBackColor = true;
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Font = new System.Drawing.Font("微软雅黑", 9F);
			this.buttonDelete.Location = new System.Drawing.Point(94, 34);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(75, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "删除标签";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAlter
			// 
			this.buttonAlter.Font = new System.Drawing.Font("微软雅黑", 9F);
			this.buttonAlter.Location = new System.Drawing.Point(175, 34);
			this.buttonAlter.Name = "buttonAlter";
			this.buttonAlter.Size = new System.Drawing.Size(75, 23);
			this.buttonAlter.TabIndex = 3;
			this.buttonAlter.Text = "修改标签";
			this.buttonAlter.UseVisualStyleBackColor = true;
			this.buttonAlter.Click += new System.EventHandler(this.buttonAlter_Click);
			// 
			// selectAll
			// 
			this.selectAll.AutoSize = true;
			this.selectAll.BackColor = System.Drawing.Color.Transparent;
			this.selectAll.Location = new System.Drawing.Point(15, 64);
			this.selectAll.Name = "selectAll";
			this.selectAll.Size = new System.Drawing.Size(72, 16);
			this.selectAll.TabIndex = 4;
			this.selectAll.Text = "标签名称";
			this.selectAll.UseVisualStyleBackColor = false;
			this.selectAll.Click += new System.EventHandler(this.selectAll_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Font = new System.Drawing.Font("微软雅黑", 9F);
			this.buttonOk.Location = new System.Drawing.Point(297, 229);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 5;
			this.buttonOk.Text = "完成";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// LabelManageDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 260);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.selectAll);
			this.Controls.Add(this.buttonAlter);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.labelListView);
			this.Name = "LabelManageDialog";
			this.Text = "标签管理";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckedListBox labelListView;
		private ControlExs.MyButton buttonNew;
		private ControlExs.MyButton buttonDelete;
		private ControlExs.MyButton buttonAlter;
		private System.Windows.Forms.CheckBox selectAll;
		private ControlExs.MyButton buttonOk;
	}
}
