/*
 * Asks the user to confirm deleting file records. The constructor argument shows or hides the
 * extra checkbox. OK saves the checkbox state in flag, closes the dialog and passes the state to
 * DlgCallback.
 */
using ControlExs;
using MobileCloud.FileTransfer;
using GalroFen.Utils;
using System;
using System.Windows.Forms;

namespace MobileCloud.Dialog
{
    public partial class ReceiveFileDeleteDiag : BasicDialog
    {

        public bool flag = false;
        public ReceiveFileDeleteDiag(bool flag)
        {
            InitializeComponent();
            this.checkBox1.Visible = flag;
        }

        private void okbtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // A hidden checkbox stays unchecked, so flag is false in that case.
            this.flag = checkBox1.Checked;
            this.Close();
            if (this.DlgCallback != null)
            {
                this.DlgCallback.DialogCallback(this.DialogType, DialogResult.OK, this.flag);
            }
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
