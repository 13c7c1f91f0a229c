/*
 * A one-row control that shows a numbered collaboration document's file name. When its icon label
 * is clicked, it opens one of three dialogs, chosen by the action type given at construction, and
 * passes each dialog the collaboration id and the file id.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.Cooperation
{
    public partial class CpFileActionItem : UserControl
    {
        private CooperationView cpData;
        private NorsarelFileInfo norsarelFileInfo;
        private int actionType;
        public CpFileActionItem(CooperationView cpData,NorsarelFileInfo norsarelFileInfo,int actionType, int index)
        {
            InitializeComponent();
            this.actionType = actionType;
            this.cpData = cpData;
            this.norsarelFileInfo = norsarelFileInfo;
            label1.Text = "协作文档" + Convert.ToString(index)+":";
            labelFileName.Text = norsarelFileInfo.FileName;
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            // actionType 0 opens the manage dialog, 1 the integration dialog and 2 the
            // enter-library dialog, which also receives the whole file info. Any other value makes
            // the click do nothing.
            if (actionType == 0)
            {
                CpManageDialog dialog = new CpManageDialog(cpData.id, norsarelFileInfo.Id);
                dialog.ShowOnScreenCenter(null);
            }
            else if (actionType == 1)
            {
                FileIntegrationDialog dialog = new FileIntegrationDialog(cpData.id, norsarelFileInfo.Id);
                dialog.ShowOnScreenCenter(null);
            }
            else if (actionType == 2)
            {
                EnterLibDialog dialog = new EnterLibDialog(cpData.id, norsarelFileInfo.Id,norsarelFileInfo);
                dialog.ShowOnScreenCenter(null);

            }
        }
    }
}
