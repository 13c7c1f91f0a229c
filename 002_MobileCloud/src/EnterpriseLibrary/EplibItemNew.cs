/*
 * Shows one library as a clickable 140×150 tile with its icon, name and manager, and opens the
 * library on click only when its status is 1. Hovering clears isNormal, which drives both the
 * manager-only buttons in SetBtnVisible and the border and footer drawn in OnPaint. The open/close
 * button sends a network request whose JSON reply comes back through NetCallback and reloads the
 * library list. The shared graphicsPath is reset and rebuilt on every paint.
 */
using MobileCloud.FileTransfer;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    /// <summary>
    /// Implementing INetCallback lets the request tasks created here pass this tile as their
    /// callback target.
    /// </summary>
    public class EplibItemNew : UserControl ,INetCallback
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private Label labelName;
        private Label labelManager;
        private ToolTip toolTip1;
        private Label btnDelete;
        private Label btnSetting;
        /// <summary>
        /// Set once in the constructor; the code treats libStatus 1 as open and any other value as
        /// closed.
        /// </summary>
        private EpLibData epLibData;
        /// <summary>
        /// Computed once in the constructor, so the buttons follow the user who was logged in when
        /// the tile was built.
        /// </summary>
        private bool useStatus;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
           System. ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MobileCloud.EnterpriseLibrary.EplibItemNew));
            this.labelName = new System.Windows.Forms.Label();
            this.labelManager = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDelete = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.FlatStyle = FlatStyle.Flat;
            this.labelName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelName.Location = new System.Drawing.Point(10, 70);
            this.labelName.Margin = new System.Windows.Forms.Padding(0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(120, 34);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "文库名称";
            this.labelName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelManager
            // 
            this.labelManager.AutoEllipsis = true;
            this.labelManager.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelManager.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.labelManager.Location = new System.Drawing.Point(10, 105);
            this.labelManager.Name = "labelManager";
            this.labelManager.Size = new System.Drawing.Size(120, 16);
            this.labelManager.TabIndex = 1;
            this.labelManager.Text = "管理员：";
            this.labelManager.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Cursor = Cursors.Hand;
            this.btnDelete.ForeColor = System.Drawing.Color.Blue;
            this.btnDelete.Image = MobileCloud.Properties.Resources.closeLib;
            this.btnDelete.Location = new System.Drawing.Point(86, 129);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(16, 16);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnDelete, "关闭文库");
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnSetting.Cursor = Cursors.Hand;
            this.btnSetting.ForeColor = System.Drawing.Color.Blue;
            this.btnSetting.Image = MobileCloud.Properties.Resources.eplibset;
            this.btnSetting.Location = new System.Drawing.Point(36, 129);
            this.btnSetting.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(16, 16);
            this.btnSetting.TabIndex = 13;
            this.btnSetting.TextAlign = ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.btnSetting, "设置文库");
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((System.Drawing.Image)(componentResourceManager.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(46, 18);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // EplibItemNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.labelManager);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.pictureBox1);
            this.Cursor = Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(10);
            this.Name = "EplibItemNew";
            this.Size = new System.Drawing.Size(140, 150);
                        this.Click += new System.EventHandler(this.EplibItemNew_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        public EpLibData GetData()
        {
            return this.epLibData;
        }
        /// <summary>
        /// Starts true, so the first SetBtnVisible call hides both buttons until the pointer
        /// enters.
        /// </summary>
        private bool isNormal = true;
        private Pen pen_enter = new Pen(Color.FromArgb(11, 190, 244), 1F);
        private Pen pen_normal = new Pen(Color.LightGray, 1F);
        private GraphicsPath graphicsPath = new GraphicsPath();
        public EplibItemNew(EpLibData epLibData)
        {
            this.InitializeComponent();
            // DoubleBuffered is protected, so it is fetched by reflection with NonPublic |
            // Instance binding flags.
            PropertyInfo property = base.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            Util.SetControlDoubleBuffered(this, property);
            this.epLibData = epLibData;
            this.labelName.Text = epLibData.libName;
            this.labelManager.Text = "管理员：" + epLibData.managerName;
            // Child controls take their own clicks, so sending them to the same handler makes the
            // whole tile clickable; the two buttons are left out so their clicks do not open the
            // library.
            pictureBox1.Click += EplibItemNew_Click;
            labelName.Click += EplibItemNew_Click;
            labelManager.Click += EplibItemNew_Click;
            // The static string.Equals returns true when both ids are null.
            useStatus = string.Equals(Program.MainController.UserInfo.UserId, epLibData.managerId);
            SetBtnVisible();
        }
        private void SetBtnVisible()
        {
            // Buttons appear only for the manager while hovered. For an open library, settings
            // sits at x 36 and the toggle at x 86. For a closed one, only the toggle shows, at x
            // 62, which centres a 16 px icon in the 140 px tile (62 + 8 = 70).
            if (useStatus && !isNormal)
            {
                btnSetting.Visible = true;
                btnDelete.Visible = true;
                var open = epLibData.libStatus == 1;
                if (open)
                {
                    btnSetting.Visible = true;
                    btnDelete.Image = MobileCloud.Properties. Resources.closeLib;
                    toolTip1.SetToolTip(btnDelete, "关闭文库");
                    btnDelete.Location = new Point(86, 129);
                }
                else
                {
                    btnSetting.Visible = false;
                    btnDelete.Image = MobileCloud.Properties.Resources.startLib;
                    toolTip1.SetToolTip(btnDelete, "开启文库");
                    btnDelete.Location = new Point(62, 129);
                }
            }
            else
            {
                btnSetting.Visible = false;
                btnDelete.Visible = false;
            }
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction(251, new object[] { epLibData.id });
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (Program.UI.MainForm.FolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string path = Program.UI.MainForm.FolderBrowserDialog.SelectedPath + "\\" + epLibData.libName + "权限信息.xls";
                string str = Program.UI.BasicUrl + "/company/exportCompanyPermission?libId=" + epLibData.id + Util.GetUserMustIds(Program.UI.UserInfo);
                var t = new DownloadFileTask(3, this);
                t.Execute(str, path, 0L, "", false, "");
                Program.MainController.FileTransferManage.AddDownloadTask(t, true, true, false);
            }
        }
        /// <summary>
        /// 切换文库开启关闭状态
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // A status of 1 passes false and closes the library; any other status passes true and
            // opens it.
            SwitchLibrary(epLibData.libStatus != 1);
        }
        /// <summary>
        /// 开启关闭文库
        /// </summary>
        /// <param name="open">true 开启，false 关闭</param>
        private void SwitchLibrary(bool open)
        {
            // Closing library 7 builds ".../company/switchLib?libIds=7&status=2" followed by the
            // user id parameters; opening sends status=1.
            string str = Program.UI.BasicUrl + "/company/switchLib?libIds=" + epLibData.id + "&status=" + (open ? "1" : "2") + Util.GetUserMustIds(Program.MainController.UserInfo);
            // Request type 253 is handed back as requestType in NetCallback, where it selects the
            // list-reload branch.
            var t = new NetRequestTask(253, this, null);
            t.Execute(str, true);
        }

        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                // param[0] must be JSON text; a missing parameter or parse error drops into the
                // catch block and nothing is shown.
                var s = param[0] as string;
                var job = JObject.Parse(s);
                var success = Convert.ToBoolean(Util.GetJsonValue(job.Children(), "success"));
                var msg = Util.GetJsonValue(job.Children(), "msg");
                // A failure message is shown before the request type is checked, so every failed
                // reply ends here.
                if (!success)
                {
                    Util.ShowMessageBox("操作失败：" + msg, ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
                    return;
                }

                if (253 == requestType)
                {
                    if (success)
                    {
                        // This tile's own epLibData.libStatus is not changed here.
                        Program.UI.MainForm.EpLibListView.RequestShowLibrary(false);
                    }
                }
                else if (3 == requestType)
                {
                    Util.ShowMessageBox("导出完成", ControlExs.MyMessageBoxIcon.Info, Program.UI.MainForm);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 进入文库
        /// </summary>
        private void EplibItemNew_Click(object sender, EventArgs e)
        {
            // Only an open library is passed, as the whole data object, to action 248.
            if (epLibData.libStatus == 1)
            {
                Program.MainController.DoAction(248, new object[] { epLibData });
            }
            else
            {
                Util.ShowMessageBox("该文库已关闭", ControlExs.MyMessageBoxIcon.Error, Program.UI.MainForm);
            }
        }

        private void EplibItemNew_Paint(object sender, PaintEventArgs e)
        {
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            var rectangle = this.ClientRectangle;

            // MouseLeave also fires when the pointer moves onto a child label, so the inset client
            // rectangle is tested in screen coordinates. For a 140×150 tile, it checks 138×148 at
            // (1,1), and hover state is kept while the pointer is still inside.
            var newrect = new Rectangle(rectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
            if (!this.RectangleToScreen(newrect).Contains(MousePosition))
            {
                isNormal = true;
                SetBtnVisible();
                Invalidate();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is cleared before SetBtnVisible so the buttons show, and Invalidate
            // repaints the border in the hover colour.
            isNormal = false;
            SetBtnVisible();
            base.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Losing focus resets the hover state just as leaving does.
            isNormal = true;
            SetBtnVisible();
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            var g = pevent.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The grey footer behind the buttons is drawn only for the manager while hovered. With
            // Height 150 it starts at y 123 and is 26 px tall, covering the buttons at y 129–145.
            if (!isNormal && useStatus)
            {
                graphicsPath.Reset();
                this.RoundRectGraphicsPath1(graphicsPath, 0, this.Height - 26 - 1, this.Width - 1, 26, 4);

                using (Brush brush = new SolidBrush(Color.FromArgb(231, 231, 231)))
                {
                    g.FillPath(brush, graphicsPath);
                }
            }

            graphicsPath.Reset();
            // Width − 1 and Height − 1 keep the 1 px stroke inside the client area.
            this.RoundRectGraphicsPath(graphicsPath, 0, 0, this.Width - 1, this.Height - 1, 4);

            // Light grey when idle, blue while hovered.
            g.DrawPath(isNormal ? pen_normal : pen_enter, graphicsPath);

            base.OnPaint(pevent);

        }
        /// <summary>
        /// 绘制圆角矩形
        /// </summary>
        public void RoundRectGraphicsPath(GraphicsPath gp, float X, float Y, float width, float height, float radius)
        {
            // Each corner arc sits in a 2·radius square and sweeps 90°, starting at 270° for the
            // top-right corner and going clockwise. GraphicsPath joins consecutive segments, and
            // CloseFigure links the last arc back to the first line.
            gp.AddLine(X + radius, Y, X + width - (radius * 2), Y);//横
            gp.AddArc(X + width - (radius * 2), Y, (radius * 2), (radius * 2), 270, 90);
            gp.AddLine(X + width, Y + radius, X + width, Y + height - (radius * 2));
            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), (radius * 2), (radius * 2), 0, 90);
            gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            gp.AddArc(X, Y + height - (radius * 2), (radius * 2), (radius * 2), 90, 90);
            gp.AddLine(X, Y + height - (radius * 2), X, Y + radius);
            gp.AddArc(X, Y, (radius * 2), (radius * 2), 180, 90);
            gp.CloseFigure();//闭合
        }
        public void RoundRectGraphicsPath1(GraphicsPath gp, float X, float Y, float width, float height, float radius)
        {
            // Only the bottom corners are rounded, so the footer has a flat top edge and rounded
            // bottom corners along the tile's lower border; with radius 4 each arc fits an 8×8
            // square.
            gp.AddLine(X, Y, X + width, Y);
            gp.AddLine(X + width, Y, X + width, Y + height - (radius * 2));

            gp.AddArc(X + width - (radius * 2), Y + height - (radius * 2), (radius * 2), (radius * 2), 0, 90);
            gp.AddLine(X + width - (radius * 2), Y + height, X + radius, Y + height);
            gp.AddArc(X, Y + height - (radius * 2), (radius * 2), (radius * 2), 90, 90);
            gp.AddLine(X, Y + height - (radius * 2), X, Y);
            gp.CloseFigure();//闭合
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip; the shared graphicsPath is disposed whether or not
            // disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (graphicsPath != null)
            {
                graphicsPath.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
