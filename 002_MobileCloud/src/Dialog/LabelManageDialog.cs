/*
 * Shows the file labels in a checked list and lets the user create, rename and delete them. Create
 * and rename open child dialogs whose results come back through DialogCallback, which passes them
 * to FileViewModel request methods with this dialog as the callback. The label list comes back
 * through ActionCallback into LoadFileLabel. Deletion first asks for confirmation and runs in
 * MsgboxCallback. Checked rows are mapped back to FileLabel objects by comparing the row text with
 * TruncatLableName, so matching only works for labels whose TruncatLableName LoadFileLabel has
 * already set.
 */
using ControlExs.ControlExs.Controls.MessageBox;
using MobileCloud.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlExs;

namespace MobileCloud.Dialog
{
    public partial class LabelManageDialog : BasicDialog, IActionCallback, IDialogCallback, IMsgboxCallback
    {
        public LabelManageDialog()
        {
            InitializeComponent();
        }

        // 新建标签
        private void buttonNew_Click(object sender, EventArgs e)
        {
            LabelNewDialog LabelNewDialog = new LabelNewDialog();
            LabelNewDialog.DlgCallback = this;
            LabelNewDialog.DialogType = MobileCloud.Model.DialogTypes.DIALOG_LABELNEW;
            LabelNewDialog.ShowOnScreenCenter(this);
        }

        //删除标签
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            List<FileLabel> mselectLable = GetSelectLabel();
            if (mselectLable.Count == 0)
            {
                Util.ShowMessageBox("请选择要删除的标签！", MyMessageBoxIcon.Warning, this);
                return;
            }
            // Passing this dialog and MSG_DELETE_LABEL sends the OK/Cancel answer to
            // MsgboxCallback, where the actual deletion happens.
            MyMessageBox.Show(this,"确定要删除选中标签？","删除标签", MyMessageBoxIcon.Question, 
                MyMessageBoxButtons.OKCancel, this, MsgboxTypes.MSG_DELETE_LABEL);
        }


        // 从列表中移除选中的标签
        private void DeletePerson()
        {
            // Removing an item shifts the later items down, so index-- makes the loop check the
            // same position again. With A and B checked at 0 and 1, A is removed, index goes back
            // to -1 and then to 0, and B, now at 0, is removed too.
            for (int index = 0; index < labelListView.Items.Count; index++)
            {
                if (labelListView.GetItemChecked(index))
                {
                    labelListView.Items.RemoveAt(index);
                    index--;
                }


            }
        }

        //修改标签
        private void buttonAlter_Click(object sender, EventArgs e)
        {
            List<FileLabel> LableList = GetSelectLabel();
            // Zero checked labels and several checked labels both lead to this warning.
            if(LableList.Count!=1)
            {
                Util.ShowMessageBox("请选择一个要修改的标签！",MyMessageBoxIcon.Warning,this);
                return;
            }
            string selectLableNmae = LableList[0].LabelName;//当前选择的标签名称
            LabelAlterDialog LabelCreateDialog = new LabelAlterDialog();
            LabelCreateDialog.SetDefaultText(selectLableNmae);
            LabelCreateDialog.DlgCallback = this;
            LabelCreateDialog.DialogType = MobileCloud.Model.DialogTypes.DIALOG_LABELALTER;
            // DialogCallback reads this pair back from results[0] as an object array, with the old
            // name at 0 and the FileLabel at 1.
            LabelCreateDialog.SetTags(selectLableNmae, LableList[0]);//把标签打包
            LabelCreateDialog.ShowOnScreenCenter(this);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void LoadFileLabel(List<FileLabel> fileLabelList)
        {
            // A null or empty list returns early, so the items already shown stay in the list.
            if (fileLabelList == null || fileLabelList.Count == 0)
            {
                return;
            }

            // Clear empties the list on the first pass, which ends the loop. If the list is
            // already empty, the body never runs and selectAll keeps its state.
            for (int i = 0; i < labelListView.Items.Count; i++)
            {
                labelListView.Items.Clear();
                selectAll.Checked = false;
            }

            int fileLable_indexOf = 0;
            string name;
            foreach (FileLabel fileLable in fileLabelList)
            {
                // Each row shows the name cut to 30 characters with "...", and that same text is
                // stored in TruncatLableName for GetSelectLabel to match against.
                name = Util.StringTruncat(fileLable.LabelName, 30, "...");
                labelListView.Items.Add(name);
                // The counter advances once per element, so it always points at the current
                // fileLable.
                fileLabelList[fileLable_indexOf].TruncatLableName = name;
                fileLable_indexOf = fileLable_indexOf + 1;
            }

        }

        // 获取被选中标签列表
        private List<FileLabel> GetSelectLabel()
        {
            List<FileLabel> mselectLable = new List<FileLabel>();
            List<FileLabel> fileLableList = Program.MainController.FileViewModel.FileLabelList;

            for (int index = 0; index < labelListView.Items.Count; index++)
            {
                if (labelListView.GetItemChecked(index))
                {
                    for (int i = 0; i < fileLableList.Count; i++)
                    {
                        // If two labels have the same truncated text, the Contains check skips one
                        // that was already taken and the search goes on, so a second checked row
                        // maps to the next match. The break happens only after a label is added.
                        if (labelListView.Items[index].ToString() == fileLableList[i].TruncatLableName)
                        {
                            if (!mselectLable.Contains(fileLableList[i]))
                            {
                                mselectLable.Add(fileLableList[i]);
                                break;
                            }
                        }
                    }
                }
            }

            return mselectLable;
        }

        public void ActionCallback(int requestType, params object[] results)
        {
       
            // Request types other than LOAD_FINISH_FILELABEL_LIST are ignored.
            switch (requestType)
            {
                case RequestTypes.LOAD_FINISH_FILELABEL_LIST:
                    // 标签列表获取结果
                    LoadFileLabel(results[0] as List<FileLabel>);
                    break;
            }
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == DialogTypes.DIALOG_LABELNEW && dialogResult == DialogResult.OK)
            {
                // 新建标签
                string createLableName = (string)results[0];
                Program.MainController.FileViewModel.RequestNewLabel(createLableName, this);
            }
            if (dialogType == DialogTypes.DIALOG_LABELALTER && dialogResult == DialogResult.OK)
            {
                // 修改标签
                object[] objs = (object[])results[0];
                string oldLabelName = objs[0].ToString();
                // results[0] holds the tags set by SetTags, and results[1] holds the name the user
                // entered.
                string newLabelName = (string)results[1];
                // If the name is unchanged, the dialog only shows a warning and sends no update
                // request.
                if (newLabelName == oldLabelName)
                {
                    Util.ShowMessageBox("标签名没有作任何修改",MyMessageBoxIcon.Warning,null);
                }
                else
                {
                    Program.MainController.FileViewModel.RequestUpdateLabel((FileLabel)objs[1], newLabelName, this);
                }
            }

        }

        public void MsgboxCallback(int dialogType, DialogResult dialogResult, params Object[] results)
        {
            if (dialogType == MsgboxTypes.MSG_DELETE_LABEL && dialogResult == DialogResult.OK)
            {
                // 确定删除标签
                List<FileLabel> selectLabelList = GetSelectLabel();
                // GetSelectLabel has to run before DeletePerson, because once DeletePerson runs no
                // checked rows are left to map to labels.
                Program.MainController.FileViewModel.RequestDeleteLabel(selectLabelList,this);                
                DeletePerson();
                if (labelListView.Items.Count == 0)
                {
                    selectAll.Checked = false;
                }


            }
        }

        private void labelListView_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no items, AllChecked stays true and the select-all box becomes checked.
            bool AllChecked = true;
            for (int i = 0; i < labelListView.Items.Count; i++)
            {
                if (!labelListView.GetItemChecked(i))
                {
                    AllChecked = false;
                    break;
                }
            }
            selectAll.Checked = AllChecked;
        }

        private void selectAll_Click(object sender, EventArgs e)
        {
            // The Click event fires after the box has toggled, so every row takes on the box's new
            // state.
            for (int i = 0; i < labelListView.Items.Count; i++)
            {
                labelListView.SetItemChecked(i,selectAll.Checked);
            }
        }


    }
}
