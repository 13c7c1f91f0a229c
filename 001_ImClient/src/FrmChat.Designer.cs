using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;

namespace ImClient
{
    partial class FrmChat
    {
        private System.ComponentModel.IContainer components;
        private SkinLabel lblChatName;
        private SkinPanel pnlImgTx;
        private WebBrowser webBrowser1;
        private WebBrowser webBrowser2;
        private SkinToolStrip skToolMenu;
        private ToolStripButton toolVibration;
        private ToolStripSplitButton filetransfer;
        private ToolStripMenuItem fTPSendFile;
        private ToolStripMenuItem fileTransferManage;
        private ToolStripMenuItem recentFile;
        private ToolStripButton toolHistory;
        private SkinPanel skinPanel2;
        public SkinChatRichTextBox txtSMsg;
        private SkinButton btnSend;
        private SkinButton btnClose;
        private SkinPanel skinPanel1;
        private SkinButton skinButton1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ContextMenuStrip contextMenuOp;
        private ToolStripMenuItem copy;
        private ToolStripMenuItem paste;
        private ToolStripMenuItem allSelect;
        private ToolStripMenuItem sweet;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblChatName = new SkinLabel();
            this.pnlImgTx = new SkinPanel();
            this.webBrowser1 = new WebBrowser();
            this.webBrowser2 = new WebBrowser();
            this.skToolMenu = new SkinToolStrip();
            this.toolVibration = new ToolStripButton();
            this.filetransfer = new ToolStripSplitButton();
            this.fTPSendFile = new ToolStripMenuItem();
            this.fileTransferManage = new ToolStripMenuItem();
            this.recentFile = new ToolStripMenuItem();
            this.toolHistory = new ToolStripButton();
            this.skinPanel2 = new SkinPanel();
            this.txtSMsg = new SkinChatRichTextBox();
            this.btnSend = new SkinButton();
            this.btnClose = new SkinButton();
            this.skinPanel1 = new SkinPanel();
            this.skinButton1 = new SkinButton();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripButton();
            this.toolStripButton6 = new ToolStripButton();
            this.contextMenuOp = new ContextMenuStrip(this.components);
            this.copy = new ToolStripMenuItem();
            this.paste = new ToolStripMenuItem();
            this.allSelect = new ToolStripMenuItem();
            this.sweet = new ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // 标题
            // 
            this.pnlImgTx.Location = new Point(8, 30);
            this.pnlImgTx.Size = new Size(40, 40);
            this.pnlImgTx.MouseDown += new MouseEventHandler(this.pnlImgTx_MouseDown);
            this.lblChatName.BackColor = Color.Transparent;
            this.lblChatName.Font = new Font("微软雅黑", 12F);
            this.lblChatName.Location = new Point(56, 38);
            this.lblChatName.Size = new Size(300, 24);
            // 
            // 消息显示
            // 
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Location = new Point(2, 76);
            this.webBrowser1.Size = new Size(390, 300);
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.ContextMenuStrip = this.contextMenuOp;
            // 
            // 工具栏
            // 
            this.toolVibration.Text = "窗口抖动";
            this.toolVibration.Click += new System.EventHandler(this.toolVibration_Click);
            this.fTPSendFile.Text = "发送文件";
            this.fTPSendFile.Click += new System.EventHandler(this.fTPSendFile_Click);
            this.fileTransferManage.Text = "传输管理";
            this.fileTransferManage.Click += new System.EventHandler(this.fileTransferManage_Click);
            this.recentFile.Text = "最近文件";
            this.recentFile.Click += new System.EventHandler(this.recentFile_Click);
            this.filetransfer.Text = "文件";
            this.filetransfer.DropDownItems.AddRange(new ToolStripItem[] { this.fTPSendFile, this.fileTransferManage, this.recentFile });
            this.filetransfer.ButtonClick += new System.EventHandler(this.fTPSendFile_Click);
            this.toolHistory.Alignment = ToolStripItemAlignment.Right;
            this.toolHistory.Text = "消息记录";
            this.toolHistory.Click += new System.EventHandler(this.toolHistory_Click);
            this.skToolMenu.Dock = DockStyle.None;
            this.skToolMenu.Location = new Point(2, 376);
            this.skToolMenu.Size = new Size(395, 26);
            this.skToolMenu.Items.AddRange(new ToolStripItem[] { this.toolVibration, this.filetransfer, this.toolHistory });
            // 
            // 输入框
            // 
            this.txtSMsg.Name = "txtSMsg";
            this.txtSMsg.Location = new Point(2, 402);
            this.txtSMsg.Size = new Size(390, 90);
            this.txtSMsg.ContextMenuStrip = this.contextMenuOp;
            this.txtSMsg.LinkClicked += new LinkClickedEventHandler(this.txtSMsg_LinkClicked);
            this.txtSMsg.KeyDown += new KeyEventHandler(this.txtSMsg_KeyDown);
            this.btnClose.Location = new Point(230, 6);
            this.btnClose.Size = new Size(69, 24);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnSend.Location = new Point(305, 6);
            this.btnSend.Size = new Size(69, 24);
            this.btnSend.Text = "发送";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            this.skinPanel2.Location = new Point(2, 494);
            this.skinPanel2.Size = new Size(390, 36);
            this.skinPanel2.Controls.Add(this.btnClose);
            this.skinPanel2.Controls.Add(this.btnSend);
            // 
            // 消息记录
            // 
            this.toolStripButton3.Text = "首页";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            this.toolStripButton4.Text = "上一页";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            this.toolStripButton5.Text = "下一页";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.toolStripButton6.Text = "尾页";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton3, this.toolStripButton4, this.toolStripButton5, this.toolStripButton6 });
            this.skinButton1.Dock = DockStyle.Top;
            this.skinButton1.Size = new Size(150, 22);
            this.skinButton1.Text = "关闭消息记录";
            this.skinButton1.Click += new System.EventHandler(this.skinButton1_Click);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Dock = DockStyle.Fill;
            this.webBrowser2.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser2.ContextMenuStrip = this.contextMenuOp;
            this.skinPanel1.Dock = DockStyle.Right;
            this.skinPanel1.Size = new Size(150, 500);
            this.skinPanel1.Visible = false;
            this.skinPanel1.Controls.Add(this.webBrowser2);
            this.skinPanel1.Controls.Add(this.toolStrip1);
            this.skinPanel1.Controls.Add(this.skinButton1);
            // 
            // 右键菜单
            // 
            this.copy.Name = "copy";
            this.copy.Text = "复制";
            this.paste.Name = "paste";
            this.paste.Text = "粘贴";
            this.allSelect.Name = "allSelect";
            this.allSelect.Text = "全选";
            this.sweet.Name = "sweet";
            this.sweet.Text = "简洁模式";
            this.sweet.CheckOnClick = true;
            this.contextMenuOp.Items.AddRange(new ToolStripItem[] { this.copy, this.paste, this.allSelect, this.sweet });
            this.contextMenuOp.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuOp_Opening);
            this.contextMenuOp.ItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuOp_ItemClicked);
            // 
            // FrmChat
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(235, 242, 249);
            this.ClientSize = new Size(543, 534);
            this.CloseDownBack = global::ImClient.Properties.Resources.closeDownBack;
            this.CloseMouseBack = global::ImClient.Properties.Resources.closeMouseBack;
            this.CloseNormlBack = global::ImClient.Properties.Resources.closeNormlBack;
            this.MiniDownBack = global::ImClient.Properties.Resources.miniDownBack;
            this.MiniMouseBack = global::ImClient.Properties.Resources.miniMouseBack;
            this.MiniNormlBack = global::ImClient.Properties.Resources.miniNormlBack;
            this.Controls.Add(this.pnlImgTx);
            this.Controls.Add(this.lblChatName);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.skToolMenu);
            this.Controls.Add(this.txtSMsg);
            this.Controls.Add(this.skinPanel2);
            this.Controls.Add(this.skinPanel1);
            this.MinimumSize = new Size(543, 534);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosed += new FormClosedEventHandler(this.FrmChat_FormClosed);
            this.SizeChanged += new System.EventHandler(this.FrmChat_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
