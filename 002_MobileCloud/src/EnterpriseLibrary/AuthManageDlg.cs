/*
 * Holds an empty dialog form. The constructor only runs InitializeComponent, which creates the
 * component container and sets the title text, and Dispose releases that container before base
 * disposal.
 */
using ControlExs.ControlExs.Controls.MessageBox;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    public class AuthManageDlg : Form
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "AuthManageDlg";
        }

        public AuthManageDlg()
        {
            InitializeComponent();
        }
    }
}
