using CCWin.SkinClass;
using ControlExs;
using MobileCloud.com;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    partial class GroupAddMemberDlg
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private UserTreeview userTreeview;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox checkAll;
        private MyButton btnLeft;
        private MyButton btnRight;
        private MyButton cancelbtn;
        private MyButton okbtn;
        private ListView listView_select;
        private ColumnHeader columnHeader1;
        private CCWin.SkinControl.SkinCheckBox createSkinCheckBox1;
        private MyButton lastbtn;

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
            this.lastbtn = new MyButton();
            this.createSkinCheckBox1 = new CCWin.SkinControl.SkinCheckBox();
            this.btnLeft = new MyButton();
            this.btnRight = new MyButton();
            this.cancelbtn = new MyButton();
            this.okbtn = new MyButton();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.checkAll = new CheckBox();
            this.listView_select = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.label1 = new Label();
            this.userTreeview = new UserTreeview();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lastbtn
            // 
            this.lastbtn.Font = new Font("微软雅黑", 9F);
            this.lastbtn.Location = new Point(253, 359);
            this.lastbtn.Name = "lastbtn";
            this.lastbtn.Size = new Size(75, 23);
            this.lastbtn.TabIndex = 15;
            this.lastbtn.Text = "上一步";
            this.lastbtn.UseVisualStyleBackColor = true;
            this.lastbtn.Visible = false;
            this.lastbtn.Click += new EventHandler(this.lastbtn_Click);
            // 
            // createSkinCheckBox1
            // 
            this.createSkinCheckBox1.AutoSize = true;
            this.createSkinCheckBox1.BackColor = Color.Transparent;
            this.createSkinCheckBox1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.createSkinCheckBox1.DownBack = null;
            this.createSkinCheckBox1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.createSkinCheckBox1.Location = new Point(15, 359);
            this.createSkinCheckBox1.MouseBack = null;
            this.createSkinCheckBox1.Name = "createSkinCheckBox1";
            this.createSkinCheckBox1.NormlBack = null;
            this.createSkinCheckBox1.SelectedDownBack = null;
            this.createSkinCheckBox1.SelectedMouseBack = null;
            this.createSkinCheckBox1.SelectedNormlBack = null;
            this.createSkinCheckBox1.Size = new Size(147, 21);
            this.createSkinCheckBox1.TabIndex = 13;
            this.createSkinCheckBox1.Text = "同时创建即时通讯群组";
            this.createSkinCheckBox1.UseVisualStyleBackColor = false;
            // 
            // btnLeft
            // 
            this.btnLeft.Font = new Font("微软雅黑", 9F);
            this.btnLeft.Location = new Point(236, 211);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new Size(32, 23);
            this.btnLeft.TabIndex = 12;
            this.btnLeft.Text = "<<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Font = new Font("微软雅黑", 9F);
            this.btnRight.Location = new Point(236, 182);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new Size(32, 23);
            this.btnRight.TabIndex = 11;
            this.btnRight.Text = ">>";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new EventHandler(this.btnRight_Click);
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new Font("微软雅黑", 9F);
            this.cancelbtn.Location = new Point(419, 359);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new Size(75, 23);
            this.cancelbtn.TabIndex = 10;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new EventHandler(this.cancelbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.Font = new Font("微软雅黑", 9F);
            this.okbtn.Location = new Point(336, 359);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new Size(75, 23);
            this.okbtn.TabIndex = 9;
            this.okbtn.Text = "确定";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new EventHandler(this.okbtn_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.checkAll, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.listView_select, 0, 1);
            this.tableLayoutPanel1.Location = new Point(273, 50);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(221, 292);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // checkAll
            // 
            this.checkAll.AutoSize = true;
            this.checkAll.Dock = DockStyle.Left;
            this.checkAll.Font = new Font("宋体", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.checkAll.Location = new Point(4, 4);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new Size(44, 14);
            this.checkAll.TabIndex = 0;
            this.checkAll.Text = "姓名";
            this.checkAll.UseVisualStyleBackColor = true;
            this.checkAll.CheckedChanged += new EventHandler(this.checkAll_CheckedChanged);
            // 
            // listView_select
            // 
            this.listView_select.BackColor = Color.FromArgb(237, 245, 251);
            this.listView_select.BorderStyle = BorderStyle.None;
            this.listView_select.CheckBoxes = true;
            this.listView_select.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1});
            this.listView_select.Dock = DockStyle.Fill;
            this.listView_select.HeaderStyle = ColumnHeaderStyle.None;
            this.listView_select.Location = new Point(1, 22);
            this.listView_select.Margin = new Padding(0);
            this.listView_select.Name = "listView_select";
            this.listView_select.Size = new Size(219, 269);
            this.listView_select.TabIndex = 1;
            this.listView_select.UseCompatibleStateImageBehavior = false;
            this.listView_select.View = View.Details;
            this.listView_select.ItemChecked += new ItemCheckedEventHandler(this.listView_select_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 200;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(13, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(185, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择您需要增加的成员或群组：";
            // 
            // userTreeview
            // 
            this.userTreeview.BackColor = Color.Transparent;
            this.userTreeview.Callback = null;
            this.userTreeview.CanDeleteGroup = false;
            this.userTreeview.Location = new Point(12, 50);
            this.userTreeview.Margin = new Padding(0);
            this.userTreeview.Name = "userTreeview";
            this.userTreeview.Size = new Size(221, 292);
            this.userTreeview.TabIndex = 1;
            // 
            // GroupAddMemberDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(507, 389);
            this.Controls.Add(this.lastbtn);
            this.Controls.Add(this.createSkinCheckBox1);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.okbtn);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.userTreeview);
            this.Controls.Add(this.label1);
            this.Location = new Point(0, 0);
            this.Name = "GroupAddMemberDlg";
            this.Text = "添加成员";
            this.Load += new EventHandler(this.GroupAddMemberDlg_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
