namespace MobileCloud.Dialog
{
    partial class DeleteDialog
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteDialog));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Filecountmessage = new System.Windows.Forms.Label();
            this.deletetipmessage = new System.Windows.Forms.Label();
            this.btn_delete = new System.Windows.Forms.Button();
            this.btn_shift_delete = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout(); 
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Cancel.Location = new System.Drawing.Point(255, 122);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Tag = "";
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_shift_delete
            // 
            this.btn_shift_delete.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_shift_delete.Location = new System.Drawing.Point(78, 123);
            this.btn_shift_delete.Name = "btn_shift_delete";
            this.btn_shift_delete.Size = new System.Drawing.Size(75, 23);
            this.btn_shift_delete.TabIndex = 4;
            this.btn_shift_delete.Text = "彻底删除";
            this.btn_shift_delete.UseVisualStyleBackColor = true;
            this.btn_shift_delete.Click += new System.EventHandler(this.btn_shift_delete_Click);
            
            // 
            // btn_delete
            // 
            this.btn_delete.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_delete.Location = new System.Drawing.Point(167, 123);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(75, 23);
            this.btn_delete.TabIndex = 3;
            this.btn_delete.Text = "删除";
            this.btn_delete.UseVisualStyleBackColor = true;
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // deletetipmessage
            // 
            this.deletetipmessage.AutoSize = true;
            this.deletetipmessage.BackColor = System.Drawing.Color.Transparent;
            this.deletetipmessage.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.deletetipmessage.Location = new System.Drawing.Point(89, 74);
            this.deletetipmessage.Name = "deletetipmessage";
            this.deletetipmessage.Size = new System.Drawing.Size(137, 12);
            this.deletetipmessage.TabIndex = 2;
            this.deletetipmessage.Text = "删除后可在回收站里还原";
            
            // 
            // Filecountmessage
            // 
            this.Filecountmessage.AutoSize = true;
            this.Filecountmessage.BackColor = System.Drawing.Color.Transparent;
            this.Filecountmessage.Location = new System.Drawing.Point(89, 44);
            this.Filecountmessage.Name = "Filecountmessage";
            this.Filecountmessage.Size = new System.Drawing.Size(101, 12);
            this.Filecountmessage.TabIndex = 1;
            this.Filecountmessage.Text = "Filecountmessage";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 44);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(43, 42);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // DeleteDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(339, 154);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_shift_delete);
            this.Controls.Add(this.btn_delete);
            this.Controls.Add(this.deletetipmessage);
            this.Controls.Add(this.Filecountmessage);
            this.Controls.Add(this.pictureBox1);
            this.Name = "DeleteDialog";
            this.Text = "删除确认";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label Filecountmessage;
        private System.Windows.Forms.Label deletetipmessage;
        private System.Windows.Forms.Button btn_delete;
        private System.Windows.Forms.Button btn_shift_delete;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
