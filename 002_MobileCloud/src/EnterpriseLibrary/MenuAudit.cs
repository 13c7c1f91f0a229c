/*
 * Shows the tab bar of the enterprise-library approval view, with "my requests", "pending" and
 * "approved" tabs and a delete button. Each tab click first highlights its own button and then
 * sends a matching list action to Program.MainController. Delete sends its action without changing
 * the highlight. The highlight starts on "my requests".
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class MenuAudit : UserControl
    {
        /// <summary>
        /// Stored and returned through EpLibData; the buttons do not read it.
        /// </summary>
        private EpLibData epLibData;

        public MenuAudit()
        {
            InitializeComponent();
            SetButtonSelect(true, false, false);
        }

        public EpLibData EpLibData
        {
            get { return epLibData; }
            set { epLibData = value; }
        }

        /// <summary>
        /// The arguments are in tab order: my requests, pending, approved. Exactly one should be
        /// true to show a single active tab.
        /// </summary>
        public void SetButtonSelect(bool first, bool second, bool third)
        {
            btnMyRequest.Selected = first;
            btnUnAudit.Selected = second;
            btnAudited.Selected = third;
        }

        private void btnUnAudit_Click(object sender, EventArgs e)
        {
            SetButtonSelect(false, true, false);
            Program.MainController.DoAction(ActionConstant.ACTION_EPLIB_PEND_LIST, new object[0]);
        }

        private void btnAudited_Click(object sender, EventArgs e)
        {
            SetButtonSelect(false, false, true);
            Program.MainController.DoAction(ActionConstant.ACTION_EPLIB_CHECKED_LIST, new object[0]);
        }

        private void btnMyRequest_Click(object sender, EventArgs e)
        {
            SetButtonSelect(true, false, false);
            Program.MainController.DoAction(ActionConstant.ACTION_EPLIB_APPLY_LIST, new object[0]);
        }

        /// <summary>
        /// The action gets an empty argument array, so it must find what to delete on its own.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_EPLIB_DELETE_APPLY, new object[0]);
        }

        /// <summary>
        /// Lets the parent show delete only on the lists where it applies.
        /// </summary>
        public void DeleteButtonVisible(bool v)
        {
            btnDelete.Visible = v;
        }
    }
}
