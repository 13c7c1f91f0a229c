/*
 * Dialog that shows the given departments in a checkable tree, filters them by keyword and keeps a
 * list of the checked department nodes. The list is created on Load and grows or shrinks as nodes
 * are checked or unchecked. When OK is clicked, it is passed to Callback with 3 as the first
 * argument, and then the dialog closes.
 */
using MobileCloud.Com;
using MobileCloud.com;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public class DepartmentDlg : CCWin.CCSkinMain
    {
        private System.ComponentModel.IContainer components = null;
        private CCWin.SkinControl.WaterTextBox txtSearchDep;
        private CCWin.SkinControl.SkinButton btnOK;
        private CCWin.SkinControl.SkinButton btnCancel;
        private Panel panel1;
        /// <summary>
        /// Source list, kept so the full tree can be rebuilt when the filter text is cleared.
        /// </summary>
        private List<FileSharePermissionView> departmentList;
        /// <summary>
        /// Checked nodes; refiltering does not clear this list, so nodes checked before a search
        /// stay selected.
        /// </summary>
        private List<DepartmetnTreeNode> selectCollection;
        private IActionCallback callback;
        private UserTreeViewNew userTreeViewNew1;
        public IActionCallback Callback { get => callback; set => callback = value; }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentDlg));
            this.txtSearchDep = new CCWin.SkinControl.WaterTextBox();
            this.btnOK = new CCWin.SkinControl.SkinButton();
            this.btnCancel = new CCWin.SkinControl.SkinButton();
            this.panel1 = new Panel();
            this.userTreeViewNew1 = new UserTreeViewNew();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSearchDep
            // 
            this.txtSearchDep.BackColor = Color.White;
            this.txtSearchDep.Location = new Point(13, 37);
            this.txtSearchDep.Name = "txtSearchDep";
            this.txtSearchDep.Size = new Size(379, 21);
            this.txtSearchDep.TabIndex = 1;
            this.txtSearchDep.WaterColor = Color.FromArgb(127, 127, 127);
            this.txtSearchDep.WaterText = "请输入关键字筛选";
            this.txtSearchDep.TextChanged += new EventHandler(this.txtSearchDep_TextChanged);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BaseColor = Color.FromArgb(0, 108, 182);
            this.btnOK.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnOK.DownBack = null;
            this.btnOK.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnOK.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new Point(278, 345);
            this.btnOK.MouseBack = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.NormlBack = null;
            this.btnOK.Size = new Size(49, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.FromArgb(0, 108, 182);
            this.btnCancel.BaseColor = Color.FromArgb(0, 108, 182);
            this.btnCancel.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnCancel.DownBack = null;
            this.btnCancel.DrawType = CCWin.SkinControl.DrawStyle.None;
            this.btnCancel.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(343, 345);
            this.btnCancel.MouseBack = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormlBack = null;
            this.btnCancel.Size = new Size(49, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.userTreeViewNew1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(402, 347);
            this.panel1.TabIndex = 6;
            // 
            // userTreeViewNew1
            // 
            this.userTreeViewNew1.CheckBoxes = false;
            this.userTreeViewNew1.Location = new Point(9, 40);
            this.userTreeViewNew1.Name = "userTreeViewNew1";
            this.userTreeViewNew1.Size = new Size(379, 275);
            this.userTreeViewNew1.TabIndex = 0;
            this.userTreeViewNew1.AfterChecked += new UserTreeViewNew.AfterCheck(this.userTreeViewNew1_AfterChecked);
            // 
            // DepartmentDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0, 108, 182);
            this.CaptionFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ClientSize = new Size(408, 374);
            this.CloseBoxSize = new Size(27, 20);
            this.CloseDownBack = MobileCloud.Properties.Resources.closeDownBack;
            this.CloseMouseBack = MobileCloud.Properties.Resources.closeMouseBack;
            this.CloseNormlBack = MobileCloud.Properties.Resources.closeNormlBack;
            this.Controls.Add(this.txtSearchDep);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.EffectBack = Color.FromArgb(0, 108, 182);
            this.ForeColor = Color.White;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DepartmentDlg";
            this.Text = "添加部门";
            this.Load += new EventHandler(this.DepartmentDlg_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DepartmentDlg(List<FileSharePermissionView> departmentList)
        {
            InitializeComponent();
            SetDbStyle();
            this.departmentList = departmentList;
            // Overrides the CheckBoxes = false set in InitializeComponent, so the tree shows
            // checkboxes.
            userTreeViewNew1.CheckBoxes = true;           
        }
        private void SetDbStyle()
        {
            // DoubleBuffered is protected, so it is fetched by reflection with the NonPublic and
            // Instance flags and passed to Util.
            var prop = this.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Util.SetControlDoubleBuffered(this, prop);
        }

        private void DepartmentDlg_Load(object sender, EventArgs e)
        {
            selectCollection = new List<DepartmetnTreeNode>();
            userTreeViewNew1.GetDepartmentData(departmentList);
         
        }
        private void btnOK_Click(object sender, EventArgs e)
        {            
            // Callback must be assigned before OK is clicked; the list is wrapped as the only
            // element of the argument array.
            Callback.ActionCallback(3, new object[] { selectCollection});
            this.Close();
        }
        private void txtSearchDep_TextChanged(object sender, EventArgs e)
        {
            // Empty text rebuilds the tree from the full list; any other text asks the tree to
            // search by it.
            if (string.IsNullOrEmpty(this.txtSearchDep.Text))
            {
                this.userTreeViewNew1.GetDepartmentData(departmentList);
            }
            else
            {
                this.userTreeViewNew1.GetSearchDepartmentList(this.txtSearchDep.Text);
            }
        }

        private void userTreeViewNew1_AfterSelected(object sender, TreeViewEventArgs e)
        {
            selectCollection.Add(e.Node.Tag as DepartmetnTreeNode);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void userTreeViewNew1_AfterChecked(object sender, TreeViewEventArgs e)
        {
            var deptCode = e.Node.Tag as DepartmetnTreeNode;
            if(e.Node.Checked)
            {
                // Added without a duplicate check.
                selectCollection.Add(deptCode);
            }
            else
            {
                // Walks backwards so that RemoveAt does not shift entries not yet visited,
                // removing every entry whose id matches the unchecked node.
                for (var i= selectCollection.Count-1;i>=0;i--)
                {
                    if(selectCollection[i].id.Equals(deptCode.id))
                    {
                        selectCollection.RemoveAt(i);
                    }
                }
            }
        }
    }
}
