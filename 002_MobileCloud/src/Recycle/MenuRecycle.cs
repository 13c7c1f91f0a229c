/*
 * Relays the recycle bin's commands to Program.MainController.DoAction as integer message codes.
 * The toolbar buttons and the context-menu items for restore and permanent delete send the same
 * codes, so both paths act alike. The filter button opens a drop-down instead, whose items show a
 * dialog or reset the sort order and refresh the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlExs;

namespace MobileCloud.Recycle
{
    public partial class MenuRecycle : UserControl
    {
        public MenuRecycle()
        {
            InitializeComponent();
        }

        private void btn_recovery_Click(object sender, EventArgs e)
        {
            // 处理“恢复”按钮点击事件
            Program.MainController.DoAction((int)MobileCloud.Main.MainMessageEnum.doRecoverySelecedNode);
        }

        private void btn_shift_delete_Click(object sender, EventArgs e)
        {
            // 处理“彻底删除”按钮的点击事件
            Program.MainController.DoAction((int)MobileCloud.Main.MainMessageEnum.doRecycleCompeleteDelSelecedNode);
        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        private void btn_clear_Click(object sender, EventArgs e)
        {
            // 处理“清空回收站”按钮的点击事件
            Program.MainController.DoAction((int)MobileCloud.Main.MainMessageEnum.doRecycleDelAllRecycleFile);
        }
        /// <summary>
        /// Exposes the designer-built restore/delete menu so other code can attach it. A menu
        /// assigned here lacks the click handlers wired in InitializeComponent.
        /// </summary>
        public ContextMenuStrip ResyclePopmenu { get { return resyclePopmenu; } set { resyclePopmenu = value; } }

        private void toolRecovery_Click(object sender, EventArgs e)
        {
            // 处理快捷菜单中的“恢复”项的点击事件
            Program.MainController.DoAction((int)MobileCloud.Main.MainMessageEnum.doRecoverySelecedNode);
        }

        private void toolShiftDelete_Click(object sender, EventArgs e)
        {
            // 处理快捷菜单中的“彻底删除”项的点击事件
            Program.MainController.DoAction((int)MobileCloud.Main.MainMessageEnum.doRecycleCompeleteDelSelecedNode);
        }

        private void btn_Select_Click(object sender, EventArgs e)
        {
            base.OnClick(e);
            var He = sender as GlassButton;
            // Show takes a point in the button's own coordinates. With the designer layout,
            // He.Bottom is 4 + 23 = 27, which puts the menu just under the button.
            var ndPos = new System.Drawing.Point(0, He.Bottom);
            this.selectMenuStrip.Show(He, ndPos);
        }

        private void toolSelect_Click(object sender, EventArgs e)
        {
            var dialog = new RecycleDialog();
            dialog.ShowOnScreenCenter(Program.UI.MainForm);
        }

        private void toolRest_Click(object sender, EventArgs e)
        {
            // The reset comes first so that the refresh message sent next redisplays the list
            // under the reset sort settings.
            Program.MainController.FileViewModel.ResetRecycleSortType();
            Program.DoChange_NewVersion((int)MobileCloud.Model.ViewModelMessageEnum.vmRecycleListRefreshed, null); //重新显示
        }
    }
}
