/*
 * Filter dialog for recycled files: the user picks deleters through DeleteMemberDialog and an
 * optional start and end time, then OK sends them to Program.DoChange_NewVersion. The pickers
 * start with a blank custom format, so their Text is empty until a value is chosen. ValueChanged
 * switches them to a full date-time format, and an empty Text therefore means "no bound".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileCloud.Model;

namespace MobileCloud.Recycle
{
    public partial class RecycleDialog : BasicDialog, IDialogCallback
    {
        /// <summary>
        /// Current deleter selection. It is handed to DeleteMemberDialog and replaced by that
        /// dialog's callback.
        /// </summary>
        List<String> userName = new List<String>();

        public RecycleDialog()
        {
            InitializeComponent();
        }

        private void fieldSkinButton_Click(object sender, EventArgs e)
        {

        }

        private void btn_select_user_Click(object sender, EventArgs e)
        {
            DeleteMemberDialog dialog = new DeleteMemberDialog(userName);
            dialog.DlgCallback = this;
            dialog.DialogType = Constant.RECYCLE_SELECT_DELETER;
            dialog.ShowOnScreenCenter(this);
        }

        /// <summary>
        /// Both bounds must be set for the order check to apply. A start later than the end shows
        /// an error and keeps the dialog open.
        /// </summary>
        private void okbtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.startDatePicker.Text.Trim()) && !string.IsNullOrEmpty(this.endDatePicker.Text.Trim()) && DateTime.Compare(this.startDatePicker.Value, this.endDatePicker.Value) > 0)
            {
                Util.ShowMessageBox("开始时间大于结束时间，请重新选择", ControlExs.MyMessageBoxIcon.Error);
                return;
            }
            // Names are joined with commas and the trailing comma is removed, e.g. ["a","b"] gives
            // "a,b". An empty selection stays "".
            String userNameStr = "";
            foreach (string str in userName)
            {
                userNameStr += str;
                userNameStr += ",";
            }
            if (userNameStr.Length > 1)
            {
                userNameStr = userNameStr.Remove(userNameStr.Length - 1, 1);
            }
            String start = startDatePicker.Text;
            String end = endDatePicker.Text;
            // Payload order: names, start text, end text. An unset bound is passed as an empty
            // string.
            Object[] obj = new Object[3];
            obj[0] = userNameStr;
            obj[1] = start.Trim();
            obj[2] = end.Trim();
            DialogResult = DialogResult.OK;
            Close();
            Program.DoChange_NewVersion(92, obj);
        }

        private void startDatePicker_ValueChanged(object sender, EventArgs e)
        {
            startDatePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }

        private void endDatePicker_ValueChanged(object sender, EventArgs e)
        {
            endDatePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public void DialogCallback(int dialogType, DialogResult dialogResult, params object[] results)
        {
            if (dialogType == Constant.RECYCLE_SELECT_DELETER && dialogResult == DialogResult.OK)
            {
                this.userText.Text = "";
                // results[0] must be a List<string>. It becomes the new selection and is shown
                // comma-joined, as in okbtn_Click.
                userName = (List<string>)results[0];
                foreach (String str in userName)
                {
                    this.userText.Text += str;
                    this.userText.Text += ",";
                }
                if (this.userText.Text.Length >= 1)
                {
                    this.userText.Text = this.userText.Text.Remove(this.userText.Text.Length - 1, 1);
                }
            }

        }

        /// <summary>
        /// The CloseUp checks only warn about a reversed range and change nothing.
        /// </summary>
        private void startDatePicker_CloseUp(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.startDatePicker.Text.Trim()) && !string.IsNullOrEmpty(this.endDatePicker.Text.Trim()) && DateTime.Compare(this.startDatePicker.Value, this.endDatePicker.Value) > 0)
            {
                Util.ShowMessageBox("开始时间大于结束时间，请重新选择", ControlExs.MyMessageBoxIcon.Error);
            }
        }

        private void endDatePicker_CloseUp(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.startDatePicker.Text.Trim()) && !string.IsNullOrEmpty(this.endDatePicker.Text.Trim()) && DateTime.Compare(this.startDatePicker.Value, this.endDatePicker.Value) > 0)
            {
                Util.ShowMessageBox("开始时间大于结束时间，请重新选择", ControlExs.MyMessageBoxIcon.Error);
            }
        }
    }
}
