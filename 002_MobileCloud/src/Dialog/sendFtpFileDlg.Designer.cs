using System;
namespace MobileCloud.Dialog
{
    partial class sendFtpFileDlg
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
            this.label1 = new System.Windows.Forms.Label();
            this.userTreeview = new MobileCloud.com.UserTreeview();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkAll = new System.Windows.Forms.CheckBox();
            this.listView_select = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btnRight = new ControlExs.MyButton();
            this.btnLeft = new ControlExs.MyButton();
            this.cancelbtn = new ControlExs.MyButton();
            this.okbtn = new ControlExs.MyButton();
            this.btnPre = new ControlExs.MyButton();
            this.btn_set = new ControlExs.MyButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(2, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "请选择您需要增加的成员或群组：";
            // 
            // userTreeview
            // 
            this.userTreeview.BackColor = System.Drawing.Color.Transparent;
            this.userTreeview.Callback = null;
            this.userTreeview.CanDeleteGroup = false;
            this.userTreeview.IsSearchView = false;
            this.userTreeview.Location = new System.Drawing.Point(11, 57);
            this.userTreeview.Margin = new System.Windows.Forms.Padding(0);
            this.userTreeview.Name = "userTreeview";
            this.userTreeview.Size = new System.Drawing.Size(221, 292);
            this.userTreeview.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.checkAll, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.listView_select, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(273, 57);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(221, 292);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // checkAll
            // 
            this.checkAll.AutoSize = true;
            this.checkAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkAll.Font = new System.Drawing.Font("宋体", 8.5F);
            this.checkAll.Location = new System.Drawing.Point(4, 4);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new System.Drawing.Size(72, 18);
            this.checkAll.TabIndex = 0;
            this.checkAll.Text = "发送用户";
            this.checkAll.UseVisualStyleBackColor = true;
            this.checkAll.Click += new System.EventHandler(this.checkAll_CheckedChanged);
            // 
            // listView_select
            // 
            this.listView_select.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(245)))), ((int)(((byte)(251)))));
            this.listView_select.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView_select.CheckBoxes = true;
            this.listView_select.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView_select.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_select.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView_select.Location = new System.Drawing.Point(1, 26);
            this.listView_select.Margin = new System.Windows.Forms.Padding(0);
            this.listView_select.Name = "listView_select";
            this.listView_select.Size = new System.Drawing.Size(219, 265);
            this.listView_select.TabIndex = 1;
            this.listView_select.UseCompatibleStateImageBehavior = false;
            this.listView_select.View = System.Windows.Forms.View.Details;
            this.listView_select.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_select_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 200;
            // 
            // btnRight
            // 
            this.btnRight.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnRight.Location = new System.Drawing.Point(236, 183);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(32, 23);
            this.btnRight.TabIndex = 12;
            this.btnRight.Text = ">>";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnLeft.Location = new System.Drawing.Point(236, 212);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(32, 23);
            this.btnLeft.TabIndex = 13;
            this.btnLeft.Text = "<<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // cancelbtn
            // 
            this.cancelbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.cancelbtn.Location = new System.Drawing.Point(419, 358);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new System.Drawing.Size(75, 23);
            this.cancelbtn.TabIndex = 14;
            this.cancelbtn.Text = "取消";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new System.EventHandler(this.cancelbtn_Click);
            // 
            // okbtn
            // 
            this.okbtn.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.okbtn.Location = new System.Drawing.Point(333, 358);
            this.okbtn.Name = "okbtn";
            this.okbtn.Size = new System.Drawing.Size(75, 23);
            this.okbtn.TabIndex = 15;
            this.okbtn.Text = "发送";
            this.okbtn.UseVisualStyleBackColor = true;
            this.okbtn.Click += new System.EventHandler(this.okbtn_Click);
            // 
            // btnPre
            // 
            this.btnPre.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btnPre.Location = new System.Drawing.Point(247, 358);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 23);
            this.btnPre.TabIndex = 16;
            this.btnPre.Text = "上一步";
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Visible = false;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btn_set
            // 
            this.btn_set.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_set.Location = new System.Drawing.Point(12, 358);
            this.btn_set.Name = "btn_set";
            this.btn_set.Size = new System.Drawing.Size(75, 23);
            this.btn_set.TabIndex = 17;
            this.btn_set.Text = "高级";
            this.btn_set.UseVisualStyleBackColor = true;
            this.btn_set.Visible = false;
            this.btn_set.Click += new System.EventHandler(this.btn_set_Click);
            // 
            // sendFtpFileDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 389);
            this.Controls.Add(this.btn_set);
            this.Controls.Add(this.btnPre);
            this.Controls.Add(this.okbtn);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.userTreeview);
            this.Controls.Add(this.label1);
            this.Name = "sendFtpFileDlg";
            this.Text = "发送用户";
            this.Load += new System.EventHandler(this.sendFtpFileDlg_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private MobileCloud.com.UserTreeview userTreeview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkAll;
        private System.Windows.Forms.ListView listView_select;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ControlExs.MyButton btnRight;
        private ControlExs.MyButton btnLeft;
        private ControlExs.MyButton cancelbtn;
        private ControlExs.MyButton okbtn;
        private ControlExs.MyButton btnPre;
        private ControlExs.MyButton btn_set;



    }
}
