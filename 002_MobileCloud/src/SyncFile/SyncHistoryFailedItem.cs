/*
 * Shows one failed sync or backup item as a fixed 477 by 27 row, with file name, reason and time
 * in three labels from left to right. Both constructors build the same layout and then replace the
 * placeholder label texts with the entity's values.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MobileCloud.SyncFile
{
    public class SyncHistoryFailedItem : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_time;
        private Label label_reason;
        private Label labelFileName;

        public SyncHistoryFailedItem(SyncFailureEntity syncFailureEntity)
        {
            InitializeComponent();
            // Only the last path segment is shown; for example, "docs\1.doc" displays as "1.doc".
            labelFileName.Text = Path.GetFileName(syncFailureEntity.fileName);
            label_reason.Text = syncFailureEntity.reason;
            label_time.Text = syncFailureEntity.mTime;
        }

        /// <summary>
        /// Reads the same three fields as the sync constructor, here from a backup failure entity.
        /// </summary>
        public SyncHistoryFailedItem(BackUpFailureEntity syncFailureEntity)
        {
            InitializeComponent();
            labelFileName.Text = Path.GetFileName(syncFailureEntity.fileName);
            label_reason.Text = syncFailureEntity.reason;
            label_time.Text = syncFailureEntity.mTime;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_time = new Label();
            this.label_reason = new Label();
            this.labelFileName = new Label();
            this.SuspendLayout();
            // 
            // label_time
            // 
            this.label_time.AutoEllipsis = true;
            this.label_time.ForeColor = SystemColors.ControlDarkDark;
            this.label_time.Location = new Point(353, 9);
            this.label_time.Name = "label_time";
            this.label_time.Size = new Size(120, 12);
            this.label_time.TabIndex = 5;
            this.label_time.Text = "时间";
            this.label_time.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_reason
            // 
            this.label_reason.AutoEllipsis = true;
            this.label_reason.ForeColor = SystemColors.ControlDarkDark;
            this.label_reason.Location = new Point(165, 8);
            this.label_reason.Name = "label_reason";
            this.label_reason.Size = new Size(192, 12);
            this.label_reason.TabIndex = 4;
            this.label_reason.Text = "原因";
            // 
            // labelFileName
            // 
            this.labelFileName.AutoEllipsis = true;
            this.labelFileName.Location = new Point(2, 6);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new Size(160, 15);
            this.labelFileName.TabIndex = 6;
            this.labelFileName.Text = "1.doc";
            this.labelFileName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // SyncHistoryFailedItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.label_time);
            this.Controls.Add(this.label_reason);
            this.Margin = new Padding(0);
            this.Name = "SyncHistoryFailedItem";
            this.Size = new Size(477, 27);
            this.ResumeLayout(false);
        }
    }
}
