/*
 * A tab strip of three buttons where a click clears every highlight, marks the clicked button and
 * asks MainController for the matching action; the first two pass an extra true. btn_reminding
 * starts hidden. SetButtonSelected lets other code sync the highlight with the view shown.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.Notice
{
    public partial class MenuNotice : UserControl
    {
        public MenuNotice()
        {
            InitializeComponent();
        }

        private void btn_information_Click(object sender, EventArgs e)
        {
            SetSelectedStatus(false);
            btn_information.Selected = true;
            Program.MainController.DoAction(ActionConstant.BTN_HOME_INFORMATIN, true);
        }

        private void btn_notice_Click(object sender, EventArgs e)
        {
            SetSelectedStatus(false);
            btn_notice.Selected = true;
            Program.MainController.DoAction(ActionConstant.BTN_HOME_NOTICE, true);
        }

        private void btn_reminding_Click(object sender, EventArgs e)
        {
            SetSelectedStatus(false);
            btn_reminding.Selected = true;
            Program.MainController.DoAction(ActionConstant.BTN_HOME_REMIND);
        }

        private void SetSelectedStatus(bool selected)
        {
            btn_information.Selected = selected;
            btn_notice.Selected = selected;
            btn_reminding.Selected = selected;
        }

        public void SetButtonSelected(int btnId, bool selected)
        {
            // Ids 0, 1 and 2 map to information, notice and reminding; any other id, or selected
            // false, leaves no button highlighted.
            SetSelectedStatus(false);
            switch (btnId)
            {
                case 0:
                    btn_information.Selected = selected;
                    break;
                case 1:
                    btn_notice.Selected = selected;
                    break;
                case 2:
                    btn_reminding.Selected = selected;
                    break;
                default:
                    break;
            }
        }

    }
}
