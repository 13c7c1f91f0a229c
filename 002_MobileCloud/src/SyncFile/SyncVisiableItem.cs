/*
 * Shows one file as a fixed-size row: an icon, the file name, the mtime read from the file's
 * fileObjectView JSON, and a check box that starts checked unless the JSON hideType equals 1.
 * Callers read or change the box through IsChecked and SetChecked, and reach the wrapped file data
 * through the NorsarelFileInfo property.
 */
using System.Drawing;
using System.Windows.Forms;
using GalroFen;
using System;
using Newtonsoft.Json.Linq;
using System.Reflection;
using GalroFen.Utils;

namespace MobileCloud.SyncFile
{
    public class SyncVisiableItem : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox fileIcon;
        private Label fileName;
        private Label labelTime;
        private CheckBox checkBox;

        /// <summary>
        /// the information of file
        /// </summary>
        private NorsarelFileInfo norsarelFileInfo;
        /// <summary>
        /// the information of file
        /// </summary>
        public NorsarelFileInfo NorsarelFileInfo
        {
            get { return norsarelFileInfo; }
            set { norsarelFileInfo = value; }
        }
        public SyncVisiableItem(NorsarelFileInfo norsarelFileInfo)
        {
            InitializeComponent();
            
            //设置双缓冲
            PropertyInfo doubleBufferPropertyInfo = this.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            Util.SetControlDoubleBuffered(this, doubleBufferPropertyInfo);

            this.norsarelFileInfo = norsarelFileInfo;  
            fileName.Text = norsarelFileInfo.FileName;
            //获取文件信息
            JToken obj = norsarelFileInfo.GetJObjectofJson("fileObjectView");
            // The time label changes only when fileObjectView is a JSON object; otherwise it keeps
            // the placeholder text set in InitializeComponent.
            if (obj != null && obj is JObject)
            {
                JObject t = (JObject)obj;
                labelTime.Text = Convert.ToString(t["mtime"]);
            }
            // A hideType of 1 leaves the box unchecked; every other value checks it.
            checkBox.Checked = norsarelFileInfo.GetIntValueOfJson("hideType") == 1 ? false : true;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncVisiableItem));
            this.fileName = new Label();
            this.labelTime = new Label();
            this.checkBox = new CheckBox();
            this.fileIcon = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.fileIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // fileName
            // 
            this.fileName.Location = new Point(44, 9);
            this.fileName.Name = "fileName";
            this.fileName.Size = new Size(241, 20);
            this.fileName.TabIndex = 2;
            this.fileName.Text = "fileName";
            this.fileName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTime
            // 
            this.labelTime.Location = new Point(291, 9);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new Size(122, 20);
            this.labelTime.TabIndex = 3;
            this.labelTime.Text = "2015-04-27 13:58:35";
            this.labelTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkBox
            // 
            this.checkBox.AutoSize = true;
            this.checkBox.Location = new Point(418, 12);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new Size(15, 14);
            this.checkBox.TabIndex = 4;
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // fileIcon
            // 
            this.fileIcon.Image = ((Image)(resources.GetObject("fileIcon.Image")));
            this.fileIcon.Location = new Point(3, 1);
            this.fileIcon.Name = "fileIcon";
            this.fileIcon.Size = new Size(35, 35);
            this.fileIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.fileIcon.TabIndex = 1;
            this.fileIcon.TabStop = false;
            // 
            // SyncVisiableItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.labelTime);
            this.Controls.Add(this.fileName);
            this.Controls.Add(this.fileIcon);
            this.Margin = new Padding(0);
            this.Name = "SyncVisiableItem";
            this.Size = new Size(438, 36);
            ((System.ComponentModel.ISupportInitialize)(this.fileIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 判断checkbox是否选中
        /// </summary>
        /// <returns></returns>
        public bool IsChecked()
        { 
            return checkBox.Checked;
        }

        public void SetChecked(bool isChecked)
        {
            checkBox.Checked = isChecked;
        }
    }
}
