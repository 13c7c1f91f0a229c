/*
 * Builds a two-tab window, running transfers and finished transfers, each shown in a flow view
 * whose Callback is the FileTransferManage. The window forwards every button click and tab event
 * to manager.ActionCallback as an integer TransferCallbackActionEnum code. The manager then
 * redraws the window through the public methods: refilling lists, setting tab counts, moving a
 * task first, or switching the pause button's label. The window owns no task list of its own and
 * only shows what the manager gives it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MobileCloud.Com;

namespace MobileCloud.FileTransfer
{
    /// <summary>The "文件传输" window: running tasks and finished ones, with the all-tasks buttons.</summary>
    public class DownUploadFile : BasicDialog
    {
        /// <summary>
        /// Target of every action code sent from this window; the two views also report their item
        /// actions to it.
        /// </summary>
        private readonly FileTransferManage manager;
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly NorsarelFlowObjectView taskView = new NorsarelFlowObjectView { Dock = DockStyle.Fill, FlowObjectType = FlowObjectType.TransferTaskData, MatchSize = true };
        private readonly NorsarelFlowObjectView completeView = new NorsarelFlowObjectView { Dock = DockStyle.Fill, FlowObjectType = FlowObjectType.CompleteTaskData, MatchSize = true };
        private readonly Button btnAllPause = new Button { Text = "全部暂停", AutoSize = true };
        private readonly Button btnAllCancel = new Button { Text = "全部取消", AutoSize = true };
        private readonly Button btnClear = new Button { Text = "清空记录", AutoSize = true };
        /// <summary>
        /// True means the shared button currently offers "pause all" and sends PAUSE_ALL_CLICKED
        /// (4); false sends START_ALL_CLICKED (5). A click does not flip it; only
        /// SetBtnAllpauseStatus changes it, so the manager must call that after acting.
        /// </summary>
        private bool allPause = true;

        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        public bool IsAnalysisData { get; set; }

        public DownUploadFile(FileTransferManage manager)
        {
            this.manager = manager;
            Text = "文件传输";
            Size = new Size(620, 460);
            taskView.Callback = manager;
            completeView.Callback = manager;
            TabPage running = new TabPage("正在传输"), done = new TabPage("传输完成");
            running.Controls.Add(taskView);
            done.Controls.Add(completeView);
            tabs.TabPages.Add(running);
            tabs.TabPages.Add(done);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow the first control added sits rightmost: btnClear on the right,
            // then btnAllCancel, with btnAllPause leftmost.
            bar.Controls.AddRange(new Control[] { btnClear, btnAllCancel, btnAllPause });
            btnAllPause.Click += (s, e) => manager.ActionCallback((int)(allPause ? TransferCallbackActionEnum.PAUSE_ALL_CLICKED : TransferCallbackActionEnum.START_ALL_CLICKED));
            btnAllCancel.Click += (s, e) => manager.ActionCallback((int)TransferCallbackActionEnum.CANCELALL_CLICKED);
            btnClear.Click += (s, e) => manager.ActionCallback((int)TransferCallbackActionEnum.CLEARCOMPLETE_CLICKED);
            // The finished list is filled from the manager's records when the window opens and when its tab is chosen.
            Shown += (s, e) => manager.ActionCallback((int)TransferCallbackActionEnum.UPDATE_COMPLETEVIEW);
            // Index 1 is the "传输完成" page added second above, so only selecting the finished tab
            // asks for a refresh.
            tabs.SelectedIndexChanged += (s, e) => { if (tabs.SelectedIndex == 1) manager.ActionCallback((int)TransferCallbackActionEnum.UPDATE_COMPLETEVIEW); };
            Controls.Add(tabs);
            Controls.Add(bar);
        }

        /// <summary>
        /// Replaces the whole running list in the given order and redraws once at the end, not once
        /// per task.
        /// </summary>
        public void ResetView(List<TransferTask> tasks)
        {
            taskView.ClearData();
            foreach (TransferTask t in tasks) taskView.Add(t);
            taskView.UpdateView();
        }

        public void ShowTabByIndex(int index) { tabs.SelectedIndex = index; }
        /// <summary>
        /// Hides only pause and cancel; the clear-records button stays visible.
        /// </summary>
        public void SetAllBtnVisible(bool visible) { btnAllPause.Visible = visible; btnAllCancel.Visible = visible; }
        public void SetBtnAllpauseStatus(bool pause) { allPause = pause; btnAllPause.Text = pause ? "全部暂停" : "全部开始"; }

        public void SetTaskCount(int running, int complete)
        {
            // Relies on the two pages made in the constructor; for example (3, 10) gives "正在传输(3)"
            // and "传输完成(10)".
            tabs.TabPages[0].Text = "正在传输(" + running + ")";
            tabs.TabPages[1].Text = "传输完成(" + complete + ")";
        }

        public void RemoveItem(TransferTask task, bool update = true) { taskView.Remove(task, update); }
        /// <summary>
        /// Inserts at position 0, so the latest finished task is shown at the top of the finished
        /// list.
        /// </summary>
        public void InsertCompleteTaskItem(CompleteTask task, bool update = true) { completeView.Insert(task, 0, update); }
        public void UpdateView() { taskView.UpdateView(); }

        public void UpdateCompleteTaskView(List<CompleteTask> tasks)
        {
            completeView.ClearData();
            foreach (CompleteTask t in tasks) completeView.Add(t);
            completeView.UpdateView();
        }

        /// <summary>
        /// Forces both views to repaint without changing their data.
        /// </summary>
        public void SetBackgroundPaint() { taskView.ContentViewInvalidate(); completeView.ContentViewInvalidate(); }
        /// <summary>
        /// Moves the task to position 0 of the running view.
        /// </summary>
        public void TransferFirst(TransferTask task) { taskView.SetChildIndex(task, 0); }
    }
}
