/*
 * A toolbar control for file links whose buttons and context menu items each pass an ActionMenu
 * value to Program.MainController.DoAction, with some buttons and menu items sharing the same
 * action. FilePoupShow hides menu items and the jump-to-source button based on a permission
 * string, and BtnSrcShow sets that button directly.
 */
using System;
using System.Windows.Forms;

namespace MobileCloud.CloudFile
{
    public partial class MenuFileLink : UserControl
    {
        public MenuFileLink()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each character of the permission string matches one context menu item in order: open,
        /// settings, close, copy, to-source. A '0' hides that item. Characters past the string's
        /// end leave items visible, so "110" hides only the close item.
        /// </summary>
        public void FilePoupShow(string permisson = "11111")
        {
            int index = 0;
            // The cast works because every item added to fileLinkPopmenu is a ToolStripMenuItem.
            foreach (ToolStripMenuItem menu in fileLinkPopmenu.Items)
            {
                menu.Visible = true;
                btnToSrc.Visible = true;
                // 小于长度并且长度内元素为0时，当前菜单设为隐藏
                if (index < permisson.Length && permisson.Substring(index, 1).Equals("0"))
                {
                    menu.Visible = false;
                    Console.WriteLine("1111");
                }

                // 跳转源菜单为第5个(4)
                if (index == 4 && index < permisson.Length && permisson.Substring(index, 1).Equals("0"))
                {
                    btnToSrc.Visible = false;
                    Console.WriteLine("2222");
                }
                else
                {
                    btnToSrc.Visible = true;
                    Console.WriteLine("3333");
                }

                index++;
            }
        }
        public void BtnSrcShow(bool permisson=true) {
            
            btnToSrc.Visible = permisson;
        }
        private void btnLinkSet_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CreateLinkFrm);
        }
        private void btnCloseLink_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CloseFileLink);
        }

        private void btnToSrc_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.GoToSrc);
        }

        private void btnCopyLink_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CopyLinkAddress);
        }

        private void toolSetting_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CreateLinkFrm);
        }

        private void toolCloseLink_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CloseFileLink);
        }

        private void toolCopyAddress_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.CopyLinkAddress);
        }

        private void toolToSrc_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.GoToSrc);
        }

        /// <summary>
        /// Assigning a new menu replaces the one that FilePoupShow filters.
        /// </summary>
        public ContextMenuStrip FileLinkPopmenu
        {
            get { return fileLinkPopmenu; }
            set { fileLinkPopmenu = value; }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.ShowLinkArea, null);
        }

        private void toolOpenLink_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ActionMenu.TestLink);
        }
    }
}
