using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;

namespace MobileCloud.CloudFile
{
    partial class MainFileManager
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.skinPanelSearch = new CCWin.SkinControl.SkinPanel();
            this.find_text = new System.Windows.Forms.TextBox();
            this.btn_seach_user = new CCWin.SkinControl.SkinButton();
            this.comboBox_Type = new System.Windows.Forms.ComboBox();
            this.comboBox_User = new System.Windows.Forms.ComboBox();
            this.comboBox_Time = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_sharelink = new ControlExs.GlassButton();
            this.btn_FFT = new ControlExs.GlassButton();
            this.btn_Receive = new ControlExs.GlassButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel2.SuspendLayout();
            this.skinPanelSearch.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_sharelink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_FFT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Receive)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel2.Controls.Add(this.skinPanelSearch);
            this.flowLayoutPanel2.Controls.Add(this.comboBox_Type);
            this.flowLayoutPanel2.Controls.Add(this.comboBox_User);
            this.flowLayoutPanel2.Controls.Add(this.comboBox_Time);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(270, 3);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(406, 28);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // skinPanelSearch
            // 
            this.skinPanelSearch.BackColor = System.Drawing.Color.White;
            this.skinPanelSearch.BackRectangle = new System.Drawing.Rectangle(5, 5, 5, 5);
            this.skinPanelSearch.Controls.Add(this.find_text);
            this.skinPanelSearch.Controls.Add(this.btn_seach_user);
            this.skinPanelSearch.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanelSearch.DownBack = null;
            this.skinPanelSearch.Location = new System.Drawing.Point(293, 3);
            this.skinPanelSearch.MouseBack = null;
            this.skinPanelSearch.Name = "skinPanelSearch";
            this.skinPanelSearch.NormlBack = null;
            this.skinPanelSearch.Palace = true;
            this.skinPanelSearch.Size = new System.Drawing.Size(110, 20);
            this.skinPanelSearch.TabIndex = 134;
            // 
            // find_text
            // 
            this.find_text.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.find_text.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.find_text.BackColor = System.Drawing.Color.White;
            this.find_text.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.find_text.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.find_text.Location = new System.Drawing.Point(0, 1);
            this.find_text.Name = "find_text";
            this.find_text.Size = new System.Drawing.Size(86, 18);
            this.find_text.TabIndex = 132;
            // 
            // btn_seach_user
            // 
            this.btn_seach_user.BackColor = System.Drawing.Color.White;
            this.btn_seach_user.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(159)))), ((int)(((byte)(215)))));
            this.btn_seach_user.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_seach_user.DownBack = null;
            this.btn_seach_user.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_seach_user.Image = global::MobileCloud.Properties.Resources.search;
            this.btn_seach_user.Location = new System.Drawing.Point(87, 0);
            this.btn_seach_user.MouseBack = null;
            this.btn_seach_user.Name = "btn_seach_user";
            this.btn_seach_user.NormlBack = null;
            this.btn_seach_user.Size = new System.Drawing.Size(20, 19);
            this.btn_seach_user.TabIndex = 131;
            this.btn_seach_user.UseVisualStyleBackColor = false;
            this.btn_seach_user.Click += new System.EventHandler(this.btn_seach_user_Click);
            // 
            // comboBox_Type
            // 
            this.comboBox_Type.BackColor = System.Drawing.Color.White;
            this.comboBox_Type.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Type.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_Type.FormattingEnabled = true;
            this.comboBox_Type.Items.AddRange(new object[] {
            "全部类型",
            "文档",
            "图片",
            "视频",
            "音乐",
            "其他"});
            this.comboBox_Type.Location = new System.Drawing.Point(200, 3);
            this.comboBox_Type.Name = "comboBox_Type";
            this.comboBox_Type.Size = new System.Drawing.Size(87, 20);
            this.comboBox_Type.TabIndex = 0;
            // 
            // comboBox_User
            // 
            this.comboBox_User.BackColor = System.Drawing.Color.White;
            this.comboBox_User.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_User.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_User.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_User.FormattingEnabled = true;
            this.comboBox_User.Items.AddRange(new object[] {
            "全部对象",
            "联系人",
            "群组"});
            this.comboBox_User.Location = new System.Drawing.Point(107, 3);
            this.comboBox_User.Name = "comboBox_User";
            this.comboBox_User.Size = new System.Drawing.Size(87, 20);
            this.comboBox_User.TabIndex = 1;
            // 
            // comboBox_Time
            // 
            this.comboBox_Time.BackColor = System.Drawing.Color.White;
            this.comboBox_Time.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Time.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Time.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_Time.FormattingEnabled = true;
            this.comboBox_Time.Items.AddRange(new object[] {
            "全部时间",
            "最近一个月",
            "最近三个月",
            "最近一年"});
            this.comboBox_Time.Location = new System.Drawing.Point(14, 3);
            this.comboBox_Time.Name = "comboBox_Time";
            this.comboBox_Time.Size = new System.Drawing.Size(87, 20);
            this.comboBox_Time.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.btn_sharelink);
            this.flowLayoutPanel1.Controls.Add(this.btn_FFT);
            this.flowLayoutPanel1.Controls.Add(this.btn_Receive);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(270, 31);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btn_sharelink
            // 
            this.btn_sharelink.BackColor = System.Drawing.Color.Transparent;
            this.btn_sharelink.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_sharelink.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_sharelink.Location = new System.Drawing.Point(1, 4);
            this.btn_sharelink.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btn_sharelink.Name = "btn_sharelink";
            this.btn_sharelink.Selected = false;
            this.btn_sharelink.SelectedBackColor = System.Drawing.Color.LightGray;
            this.btn_sharelink.Size = new System.Drawing.Size(80, 29);
            this.btn_sharelink.TabIndex = 38;
            this.btn_sharelink.TabStop = false;
            this.btn_sharelink.Text = "  快速分享";
            this.btn_sharelink.ToolTipText = null;
            this.btn_sharelink.Click += new System.EventHandler(this.btn_sharelink_Click);
            // 
            // btn_FFT
            // 
            this.btn_FFT.BackColor = System.Drawing.Color.Transparent;
            this.btn_FFT.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_FFT.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_FFT.Location = new System.Drawing.Point(83, 4);
            this.btn_FFT.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btn_FFT.Name = "btn_FFT";
            this.btn_FFT.Selected = false;
            this.btn_FFT.SelectedBackColor = System.Drawing.Color.LightGray;
            this.btn_FFT.Size = new System.Drawing.Size(80, 29);
            this.btn_FFT.TabIndex = 39;
            this.btn_FFT.TabStop = false;
            this.btn_FFT.Tag = "";
            this.btn_FFT.Text = "FFT传送文件";
            this.btn_FFT.ToolTipText = null;
            this.btn_FFT.Visible = false;
            this.btn_FFT.Click += new System.EventHandler(this.btn_FFT_Click);
            // 
            // btn_Receive
            // 
            this.btn_Receive.BackColor = System.Drawing.Color.Transparent;
            this.btn_Receive.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_Receive.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.btn_Receive.Location = new System.Drawing.Point(165, 4);
            this.btn_Receive.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.btn_Receive.Name = "btn_Receive";
            this.btn_Receive.Selected = false;
            this.btn_Receive.SelectedBackColor = System.Drawing.Color.LightGray;
            this.btn_Receive.Size = new System.Drawing.Size(80, 29);
            this.btn_Receive.TabIndex = 40;
            this.btn_Receive.TabStop = false;
            this.btn_Receive.Tag = "";
            this.btn_Receive.Text = "  接收文件";
            this.btn_Receive.ToolTipText = null;
            this.btn_Receive.Visible = false;
            this.btn_Receive.Click += new System.EventHandler(this.btn_Receive_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 270F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 1);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(676, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel1_CellPaint);
            // 
            // MainFileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MainFileManager";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.Size = new System.Drawing.Size(676, 32);
            this.Load += new System.EventHandler(this.MainFileManager_Load);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.skinPanelSearch.ResumeLayout(false);
            this.skinPanelSearch.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_sharelink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_FFT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Receive)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private FlowLayoutPanel flowLayoutPanel2;
        private ComboBox comboBox_Type;
        private ComboBox comboBox_User;
        private ComboBox comboBox_Time;
        private FlowLayoutPanel flowLayoutPanel1;
        private GlassButton btn_sharelink;
        private GlassButton btn_FFT;
        private GlassButton btn_Receive;
        private CCWin.SkinControl.SkinButton btn_seach_user;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox find_text;
        private CCWin.SkinControl.SkinPanel skinPanelSearch;

    }
}
