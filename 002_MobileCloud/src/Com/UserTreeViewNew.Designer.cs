namespace MobileCloud.Com
{
    partial class UserTreeViewNew
    {
        private System.ComponentModel.IContainer components = null;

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
            this.baseTreeView1 = new GalroFen.ComView.BaseTreeView();
            this.SuspendLayout();
            // 
            // baseTreeView1
            // 
            this.baseTreeView1.CheckBoxes = true;
            this.baseTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseTreeView1.DrawActionIcon = false;
            this.baseTreeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.baseTreeView1.DrawTextColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.baseTreeView1.FullRowSelect = true;
            this.baseTreeView1.HighlightColor = System.Drawing.Color.LightBlue;
            this.baseTreeView1.HotTracking = true;
            this.baseTreeView1.IsCheckChildrenNode = false;
            this.baseTreeView1.ItemHeight = 28;
            this.baseTreeView1.Location = new System.Drawing.Point(0, 0);
            this.baseTreeView1.Name = "baseTreeView1";
            this.baseTreeView1.ParentView = null;
            this.baseTreeView1.SelectColor = System.Drawing.Color.White;
            this.baseTreeView1.ShowLines = false;
            this.baseTreeView1.Size = new System.Drawing.Size(218, 219);
            this.baseTreeView1.TabIndex = 0;
            this.baseTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.baseTreeView1_AfterCheck);
            this.baseTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.baseTreeView1_AfterSelect);
            this.baseTreeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.baseTreeView1_NodeMouseClick);
            this.baseTreeView1.MouseLeave += new System.EventHandler(this.baseTreeView1_MouseLeave);
            // 
            // UserTreeViewNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baseTreeView1);
            this.Name = "UserTreeViewNew";
            this.Size = new System.Drawing.Size(218, 219);
            this.Load += new System.EventHandler(this.UserTreeViewNew_Load);
            this.ResumeLayout(false);
        }

        private GalroFen.ComView.BaseTreeView baseTreeView1;
    }
}
