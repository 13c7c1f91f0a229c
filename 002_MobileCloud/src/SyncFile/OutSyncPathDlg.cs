/*
 * Lets the user edit the folders that a SyncFoldUnit skips during sync. On load, the stored
 * entries for the unit's sync id fill both outSyncPathObjs and the list box. The two are kept
 * matched by localPath as entries are added through a SyncPathTreeDlg or removed. Confirming
 * replaces every stored entry for the sync id with the current list, resets the unit's exclusions,
 * closes the dialog and starts syncing. Cancelling just closes, leaving the stored entries as they
 * were.
 */
using ControlExs;
using MobileCloud.Com;
using MobileCloud.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.SyncFile
{
    public class OutSyncPathDlg : BasicDialog,IDialogCallback
    {
        private SyncFoldUnit syncFoldUnit;

        private System.ComponentModel.IContainer components;

        private ListBox listBoxPath;

        private MyButton btnRemove;

        private MyButton btnAdd;

        private Label label11;

        private MyButton btnOK;

        private MyButton btnCancel;

        /// <summary>
        /// Kept in step with listBoxPath and matched by localPath. This list, not the box, is what
        /// OK writes back.
        /// </summary>
        private List<OutSyncPathObj> outSyncPathObjs = new List<OutSyncPathObj>();

        public OutSyncPathDlg(SyncFoldUnit unit)
        {
            this.InitializeComponent();
            this.Text = "选择性同步";
            this.syncFoldUnit = unit;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Dialog type 73 is the tag that DialogCallback checks to recognise this picker's
            // reply.
            new SyncPathTreeDlg(this.syncFoldUnit)
            {
                DlgCallback = this,
                DialogType = 73
            }.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// Walks the selection backwards because removing a box item also drops it from
        /// SelectedItems. Every object with the same path is removed, including duplicates.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            ListBox.SelectedObjectCollection selectedItems = this.listBoxPath.SelectedItems;
            for (int i = selectedItems.Count - 1; i >= 0; i--)
            {
                for (int j = this.outSyncPathObjs.Count - 1; j >= 0; j--)
                {
                    if (string.Equals((string)selectedItems[i], this.outSyncPathObjs[j].localPath))
                    {
                        this.outSyncPathObjs.RemoveAt(j);
                    }
                }
                this.listBoxPath.Items.Remove(selectedItems[i]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete then insert replaces the whole stored set, so an empty list leaves no
                // exclusions for this sync id. If an exception is thrown, the dialog stays open.
                SyncOutPathDAO.DeleteObject(this.syncFoldUnit.GetSyncId());
                foreach (OutSyncPathObj outSyncPathObj in this.outSyncPathObjs)
                {
                    SyncOutPathDAO.InsertObject(outSyncPathObj);
                }
                this.syncFoldUnit.ResetOutSyncPath();
                base.Close();
                this.syncFoldUnit.StartSync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// results[0] must be a List&lt;OutSyncPathObj&gt;. Paths already in the box are skipped,
        /// so picking the same folder twice keeps one entry.
        /// </summary>
        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == 73 && dialogResult == DialogResult.OK)
            {
                List<OutSyncPathObj> list = (List<OutSyncPathObj>)results[0];
                foreach (OutSyncPathObj current in list)
                {
                    if (!this.IsContain_ListBoxPath(current.localPath))
                    {
                        this.outSyncPathObjs.Add(current);
                        this.listBoxPath.Items.Add(current.localPath);
                    }
                }
            }
        }

        private bool IsContain_ListBoxPath(string localPath)
        {
            foreach (object current in this.listBoxPath.Items)
            {
                string a = current as string;
                if (string.Equals(localPath, a))
                {
                    return true;
                }
            }
            return false;
        }

        private void OutSyncPathDlg_Load(object sender, EventArgs e)
        {
            // Replaces the initial empty list. A path stored twice stays twice in this list but
            // shows only once in the box.
            this.outSyncPathObjs = SyncFoldUnit.SyncPathSearchObject(this.syncFoldUnit.GetSyncId());
            foreach (OutSyncPathObj current in this.outSyncPathObjs)
            {
                if (!this.IsContain_ListBoxPath(current.localPath))
                {
                    this.listBoxPath.Items.Add(current.localPath);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxPath = new ListBox();
            this.btnRemove = new MyButton();
            this.btnAdd = new MyButton();
            this.label11 = new Label();
            this.btnOK = new MyButton();
            this.btnCancel = new MyButton();
            base.SuspendLayout();

            this.listBoxPath.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.listBoxPath.FormattingEnabled = true;
            this.listBoxPath.HorizontalScrollbar = true;
            this.listBoxPath.ItemHeight = 16;
            this.listBoxPath.Location = new Point(12, 62);
            this.listBoxPath.Name = "listBoxPath";
            this.listBoxPath.SelectionMode = SelectionMode.MultiExtended;
            this.listBoxPath.Size = new Size(308, 180);
            this.listBoxPath.TabIndex = 28;

            this.btnRemove.Font = new Font("微软雅黑", 9f);
            this.btnRemove.Location = new Point(331, 91);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 27;
            this.btnRemove.Text = "删除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);

            this.btnAdd.Font = new Font("微软雅黑", 9f);
            this.btnAdd.Location = new Point(331, 62);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 26;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);

            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Transparent;
            this.label11.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.label11.Location = new Point(10, 38);
            this.label11.Name = "label11";
            this.label11.Size = new Size(137, 12);
            this.label11.TabIndex = 24;
            this.label11.Text = "以下文件夹不会被同步：";

            this.btnOK.Font = new Font("微软雅黑", 9f);
            this.btnOK.Location = new Point(250, 257);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 29;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.Font = new Font("微软雅黑", 9f);
            this.btnCancel.Location = new Point(331, 257);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(418, 288);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.listBoxPath);
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnAdd);
            base.Controls.Add(this.label11);
            base.Name = "OutSyncPathDlg";
            this.Load += new EventHandler(this.OutSyncPathDlg_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
