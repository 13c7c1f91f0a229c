/*
 * A two-button menu strip: clicking either button highlights only that button, then sends a
 * numeric action code to the shared main controller.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.Cooperation
{
    public partial class MenuCooperation : UserControl
    {
        public MenuCooperation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets both flags in one call; passing true twice would highlight both buttons.
        /// </summary>
        public void SetButtonSelect(bool first,bool second)
        {
            this.btnDoing.Selected = first;
            this.btnClosed.Selected = second;
        }

        private void btnDoing_Click(object sender, EventArgs e)
        {
            SetButtonSelect(true, false);
            // The highlight is set before the controller call, so it shows even if the action
            // fails.
            Program.MainController.DoAction(97, true);
        }

        private void btnClosed_Click(object sender, EventArgs e)
        {
            SetButtonSelect(false, true);
            Program.MainController.DoAction(98, true);
        }

    }
}
