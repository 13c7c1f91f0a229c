/*
 * Backs a toolbar of three mode buttons and a filter bar with time, file type and target lists
 * plus a search box. A mode button makes itself the only selected one, shows or hides the filter
 * bar, resets the filters and passes a mode code with empty filter values to
 * Program.DoChange_NewVersion. After that, any filter change or search click goes through
 * SearchFile. SearchFile converts the list choices via TimeValue, UserValue and TypeValue and
 * sends them to Program.MainController.DoAction under the code of the selected mode button. The
 * FFT and receive buttons start hidden and are shown on Load unless Program.ISSIMVERSION is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ControlExs;

namespace MobileCloud.CloudFile
{
    /// <summary>
    /// 云文件传输管理器-主视图
    /// </summary>
    public partial class MainFileManager : UserControl
    {
        /// <summary>
        /// 云文件传输管理器-主视图构造函数
        /// </summary>
        public MainFileManager()
        {
            InitializeComponent();
            // Each filter starts on its "all" entry, index 0, which the value properties turn into
            // an empty time and -1 for type and target.
            comboBox_Time.SelectedIndex = 0;
            comboBox_Type.SelectedIndex = 0;
            comboBox_User.SelectedIndex = 0;

            // The handlers are attached only after the first indexes are set, so building the
            // control does not call SearchFile. From here on, every index change, including those
            // made by SetValue, starts a search.
            this.comboBox_Time.SelectedIndexChanged += new EventHandler(comBoboxValueChanged);
            this.comboBox_Type.SelectedIndexChanged += new EventHandler(comBoboxValueChanged);
            this.comboBox_User.SelectedIndexChanged += new EventHandler(comBoboxValueChanged);
        }

        /// <summary>
        /// 时间查询条件值
        /// </summary>
        public string TimeValue{
            // Builds a lower time bound from the current local time, formatted as yyyy-MM-dd
            // HH:mm:ss: index 1 goes back one month, index 2 three months and index 3 one year.
            // Index 0 or no selection returns the empty string, meaning no time limit.
            get{
                string value = "";
                if (comboBox_Time.SelectedIndex == 1)
                {
                    DateTime dt = DateTime.Now;
                    DateTime month = dt.AddMonths(-1);
                    value = month.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if (comboBox_Time.SelectedIndex == 2)
                {
                    DateTime dt = DateTime.Now;
                    DateTime month = dt.AddMonths(-3);
                    value = month.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else if (comboBox_Time.SelectedIndex == 3)
                {
                    DateTime dt = DateTime.Now;
                    DateTime month = dt.AddYears(-1);
                    value = month.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return value;

            }
        }

        /// <summary>
        /// 文件类型查询条件值
        /// </summary>
        public int TypeValue
        {
            get
            {
                // Indexes 1 to 5 map to the same number, so the third entry (index 2) gives 2;
                // index 0 or no selection gives -1.
                int value = -1;
                if (comboBox_Type.SelectedIndex == 1)
                {
                    value = 1;
                }
                else if (comboBox_Type.SelectedIndex == 2)
                {
                    value = 2;
                }
                else if (comboBox_Type.SelectedIndex == 3)
                {
                    value = 3;
                }
                else if (comboBox_Type.SelectedIndex == 4)
                {
                    value = 4;
                }
                else if (comboBox_Type.SelectedIndex == 5)
                {
                    value = 5;
                }
                return value;
            }
        }

        /// <summary>
        /// 发送对象类型查询值
        /// </summary>
        public int UserValue
        {
            get { 
                // The result is one lower than the list index: index 1 gives 0 and index 2 gives
                // 1, while index 0 or no selection gives -1.
                int value = -1;
                if (comboBox_User.SelectedIndex == 1)
                {
                    value = 0;
                }
                else if (comboBox_User.SelectedIndex == 2)
                {
                    value = 1;
                }
                return value;
            }
        }

        private void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            Pen p = new Pen(Color.FromArgb(241, 241, 241));//设置画笔
            // Width and height are reduced by one because DrawRectangle covers one pixel more than
            // the size given, which keeps the right and bottom edges inside the cell.
            e.Graphics.DrawRectangle(p, e.CellBounds.X,
                e.CellBounds.Y, e.CellBounds.Width - 1, e.CellBounds.Height - 1);//画单元格的边框
        }

        /// <summary>
        /// 设置搜索条件是否为可见状态
        /// </summary>
        /// <param name="flag">是否可见</param>
        public void SetVisible(bool flag)
        {
            this.flowLayoutPanel2.Visible = flag;
        }

        private void btn_sharelink_Click(object sender, EventArgs e)
        {
            // Share mode hides the filter bar and does not reset the filters. While it is
            // selected, SearchFile matches neither branch, so filter changes send nothing.
            SetSelectedStatus(false);
            btn_sharelink.Selected = true;

            this.flowLayoutPanel2.Visible = false;

            Program.DoChange_NewVersion(86);

        }
       
        private void SetSelectedStatus(bool selected)
        {
            btn_sharelink.Selected = selected;
            btn_FFT.Selected = selected;
            btn_Receive.Selected = selected;
        }

        public void SetButtonSelected(int btnId, bool selected)
        {
            // All three buttons are cleared first, so passing false, or an id other than 0, 1 or
            // 2, leaves none of them selected.
            SetSelectedStatus(false);
            switch (btnId)
            {
                case 0:
                    btn_sharelink.Selected = selected;
                    break;
                case 1:
                    btn_FFT.Selected = selected;
                    break;
                case 2:
                    btn_Receive.Selected = selected;
                    break;
                default:
                    break;
            }
        }

        private void btn_FFT_Click(object sender, EventArgs e)
        {
            SetSelectedStatus(false);
            btn_FFT.Selected = true;
            this.flowLayoutPanel2.Visible = true;
            // The button is marked selected before SetValue runs. So if any filter was off its
            // default, the reset fires comBoboxValueChanged, and SearchFile sends code 43 before
            // the call below.
            SetValue();
            // These locals match what the properties return right after the reset: an empty time
            // and -1 for target and type.
            string time = "";
            int user = -1;
            int type = -1;
            Program.DoChange_NewVersion(85, time, user, type, this.find_text.Text);

        }

        /// <summary>
        /// 清空搜索过滤器的条件
        /// </summary>
        public void SetValue(int type = -1)
        {
            // A type of 0 preselects the one-month time entry; any other value, including the
            // default -1, selects all times. Target, type and search text are reset in every case.
            if (type == 0)
            {
                comboBox_Time.SelectedIndex = 1;
            }
            else
            {
                comboBox_Time.SelectedIndex = 0;
            }
            comboBox_User.SelectedIndex = 0;
            comboBox_Type.SelectedIndex = 0;
            find_text.Text = "";
        }
        #region 接收文件
        private void btn_Receive_Click(object sender, EventArgs e)
        {
            SetSelectedStatus(false);
            btn_Receive.Selected = true;
            this.flowLayoutPanel2.Visible = true;
            // As with the FFT button, the reset can already start a search, here with code 44,
            // because this button was selected just before.
            SetValue();
            string time = "";
            int user = -1;
            int type = -1;
            Program.DoChange_NewVersion(102, time, user, type, this.find_text.Text);
        }
        #endregion
        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comBoboxValueChanged(object sender, EventArgs e)
        {
            SearchFile();
        }

        /// <summary>
        /// 根据当前选择显示文件
        /// </summary>
        public void SearchFile()
        {
            // The FFT button is checked before the receive button; if neither is selected, no
            // request is sent.
            if (btn_FFT.Selected)
            {
                Program.MainController.DoAction(43, TimeValue, UserValue, TypeValue, this.find_text.Text);
                return;
            }
            if (btn_Receive.Selected)
            {
                Program.MainController.DoAction(44, TimeValue, UserValue, TypeValue, this.find_text.Text);
                return;
            } 
        }

        /// <summary>
        /// 按条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_seach_user_Click(object sender, EventArgs e)
        {
            SearchFile();
        }

        private void MainFileManager_Load(object sender, EventArgs e)
        {
            // The designer hides both buttons, so when ISSIMVERSION is true only the share button
            // is visible.
            if (!Program.ISSIMVERSION)
            {
                this.btn_FFT.Visible = true;
                this.btn_Receive.Visible = true;
            }
        }
    }

}
