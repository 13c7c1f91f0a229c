/*
 * A group-management toolbar plus two context menus that forward each click to
 * Program.MainController.DoAction with a fixed ActionConstant, holding no state of their own.
 * ShowSetting shows or hides toolbar buttons from a per-button permission string. GroupPopmenu and
 * MemberPopmenu expose the menus so other code can attach or replace them.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.Group
{
    public partial class MenuGroup : UserControl
    {
        public MenuGroup()
        {
            InitializeComponent();
        }

        private void btn_createNew_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_NEW);
        }

        private void btn_memberManage_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_MEMBER_MANAGE);
            
        }

        private void btn_rename_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_RENAME);
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_DELETE);
        }


        private void btn_removeMember_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_REMOVE_MEMBER);
        }

        /// <summary>
        /// Each character of permisson matches the control at the same index in flowLayoutPanel1:
        /// create, member manage, rename, delete, remove member. Only "0" hides; "10110" hides
        /// member manage and remove member, and a short string like "0" hides just the first
        /// button.
        /// </summary>
        public void ShowSetting(string permisson = "11111")
        {
            int i = 0;
            foreach (Control btn in flowLayoutPanel1.Controls)
            {
                // Resetting to visible first lets a later call with wider permissions restore
                // buttons hidden by an earlier call.
                btn.Visible = true;
                if (i < permisson.Length && permisson.Substring(i, 1).Equals("0"))
                {
                    btn.Visible = false;
                }
                i++;
            }
        }

        private void toolOpen_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_MEMBER_LIST);
        }

        private void toolMenberManage_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_MEMBER_MANAGE);

        }

        private void toolRename_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_RENAME);
        }

        private void toolDelete_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_DELETE);
        }

        public ContextMenuStrip GroupPopmenu
        {
            get { return groupPopmenu; }
            set { groupPopmenu = value; }
        }

        private void toolOpenGroup_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_MEMBER_LIST);
        }

        /// <summary>
        /// The member menu's single item triggers the same remove-member action as
        /// btn_removeMember.
        /// </summary>
        private void toolMove_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(ActionConstant.ACTION_GROUP_REMOVE_MEMBER);
        }


        public ContextMenuStrip MemberPopmenu
        {
            get { return memberPopmenu; }
            set { memberPopmenu = value; }

        }
    }
}
