/*
 * Shows the details of one cooperation group in a fixed-layout, read-only dialog.
 * InitializeComponent builds a caption label and a value label for each field. The constructor
 * then copies the passed CooperationView into the value labels. Editor and reader names are joined
 * into comma lists and passed through Util.SubString, and file names are joined with spaces. The
 * close button only closes the dialog.
 */
using ControlExs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.Cooperation
{
    public class CpDetailDialog : BasicDialog
    {
        private IContainer components;
        private MyButton cancelbtn;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label labelName;
        private Label labelCreator;
        private Label labelCreateTime;
        private Label labelCooperater;
        private Label labelReader;
        private Label labelIntegrationer;
        private Label labelDirection;
        private Label labelFileNames;
        private CooperationView cooperationData;

        public CpDetailDialog(CooperationView cooperationData)
        {
            // The value labels are created here, so this call must come before any of the Text
            // assignments below.
            InitializeComponent();
            this.cooperationData = cooperationData;
            labelName.Text = cooperationData.name;
            labelCreator.Text = cooperationData.creator.userName;
            labelDirection.Text = cooperationData.description;
            labelCreateTime.Text = cooperationData.createTime;
            labelIntegrationer.Text = cooperationData.integeration.userName;
            // Each editor name is followed by a comma, so editors "A" and "B" give "A,B," before
            // Util.SubString. An empty editors list gives "".
            string cooperaters = "";
            foreach (UserView user in cooperationData.editors)
            {
                cooperaters += user.userName + ",";
            }
            labelCooperater.Text = Util.SubString(cooperaters);
            string readers = "";
            foreach (UserView user in cooperationData.readers)
            {
                readers += user.userName + ",";
            }
            labelReader.Text = Util.SubString(readers);

            // File names are separated by a space, and the text keeps a trailing space: "a.xls
            // b.doc ".
            string fileNames = "";
            foreach (NorsarelFileInfo file in cooperationData.files)
            {
                fileNames += file.FileName + " ";
            }
            labelFileNames.Text = fileNames;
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
            this.labelFileNames = new Label();
            this.labelDirection = new Label();
            this.labelIntegrationer = new Label();
            this.labelReader = new Label();
            this.labelCooperater = new Label();
            this.labelCreateTime = new Label();
            this.labelCreator = new Label();
            this.labelName = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.cancelbtn = new MyButton();
            this.SuspendLayout();
            // 
            // labelFileNames
            // 
            this.labelFileNames.BackColor = Color.Transparent;
            this.labelFileNames.ForeColor = Color.Blue;
            this.labelFileNames.Location = new Point(85, 273);
            this.labelFileNames.Name = "labelFileNames";
            this.labelFileNames.Size = new Size(237, 38);
            this.labelFileNames.TabIndex = 25;
            this.labelFileNames.Text = "aaa.xls";
            // 
            // labelDirection
            // 
            this.labelDirection.AutoEllipsis = true;
            this.labelDirection.BackColor = Color.Transparent;
            this.labelDirection.Location = new Point(85, 235);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new Size(237, 34);
            this.labelDirection.TabIndex = 24;
            this.labelDirection.Text = "说明";
            // 
            // labelIntegrationer
            // 
            this.labelIntegrationer.AutoSize = true;
            this.labelIntegrationer.BackColor = Color.Transparent;
            this.labelIntegrationer.Location = new Point(85, 200);
            this.labelIntegrationer.Name = "labelIntegrationer";
            this.labelIntegrationer.Size = new Size(41, 12);
            this.labelIntegrationer.TabIndex = 23;
            this.labelIntegrationer.Text = "整合者";
            // 
            // labelReader
            // 
            this.labelReader.AutoEllipsis = true;
            this.labelReader.BackColor = Color.Transparent;
            this.labelReader.Location = new Point(85, 166);
            this.labelReader.Name = "labelReader";
            this.labelReader.Size = new Size(237, 30);
            this.labelReader.TabIndex = 22;
            this.labelReader.Text = "传阅者";
            // 
            // labelCooperater
            // 
            this.labelCooperater.AutoEllipsis = true;
            this.labelCooperater.BackColor = Color.Transparent;
            this.labelCooperater.Location = new Point(85, 133);
            this.labelCooperater.Name = "labelCooperater";
            this.labelCooperater.Size = new Size(237, 30);
            this.labelCooperater.TabIndex = 21;
            this.labelCooperater.Text = "协作者";
            // 
            // labelCreateTime
            // 
            this.labelCreateTime.AutoSize = true;
            this.labelCreateTime.BackColor = Color.Transparent;
            this.labelCreateTime.Location = new Point(85, 100);
            this.labelCreateTime.Name = "labelCreateTime";
            this.labelCreateTime.Size = new Size(29, 12);
            this.labelCreateTime.TabIndex = 20;
            this.labelCreateTime.Text = "时间";
            // 
            // labelCreator
            // 
            this.labelCreator.AutoSize = true;
            this.labelCreator.BackColor = Color.Transparent;
            this.labelCreator.Location = new Point(85, 67);
            this.labelCreator.Name = "labelCreator";
            this.labelCreator.Size = new Size(17, 12);
            this.labelCreator.TabIndex = 19;
            this.labelCreator.Text = "bg";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.BackColor = Color.Transparent;
            this.labelName.Location = new Point(85, 35);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(23, 12);
            this.labelName.TabIndex = 18;
            this.labelName.Text = "aaa";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Location = new Point(13, 273);
            this.label8.Name = "label8";
            this.label8.Size = new Size(59, 12);
            this.label8.TabIndex = 17;
            this.label8.Text = "协作文档:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(13, 235);
            this.label7.Name = "label7";
            this.label7.Size = new Size(59, 12);
            this.label7.TabIndex = 16;
            this.label7.Text = "协作说明:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(13, 200);
            this.label6.Name = "label6";
            this.label6.Size = new Size(47, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "整合者:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(13, 166);
            this.label5.Name = "label5";
            this.label5.Size = new Size(47, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "传阅者:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(13, 133);
            this.label4.Name = "label4";
            this.label4.Size = new Size(47, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "协作者:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(13, 100);
            this.label3.Name = "label3";
            this.label3.Size = new Size(59, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "创建时间:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(13, 67);
            this.label2.Name = "label2";
            this.label2.Size = new Size(47, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "创建者:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(13, 35);
            this.label1.Name = "label1";
            this.label1.Size = new Size(71, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "协作组名称:";
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new Font("微软雅黑", 9F);
            this.cancelbtn.Location = new Point(253, 325);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new Size(75, 23);
            this.cancelbtn.TabIndex = 9;
            this.cancelbtn.Text = "关闭";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new EventHandler(this.cancelbtn_Click);
            // 
            // CpDetailDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(340, 356);
            this.Controls.Add(this.labelFileNames);
            this.Controls.Add(this.labelDirection);
            this.Controls.Add(this.labelIntegrationer);
            this.Controls.Add(this.labelReader);
            this.Controls.Add(this.labelCooperater);
            this.Controls.Add(this.labelCreateTime);
            this.Controls.Add(this.labelCreator);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelbtn);
            this.Location = new Point(0, 0);
            this.Name = "CpDetailDialog";
            this.Text = "协作详情";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cancelbtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
