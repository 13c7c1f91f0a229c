/*
 * Runs the file browser's top toolbar, which holds a back button, a breadcrumb path strip and a
 * search box with history. SetValue or SetPath fills flowLayoutPanel1 with link labels for the
 * crumbs and ">" labels between them. ChangePath then folds middle crumbs into a "..." entry when
 * the strip is too wide, and runs again on every resize; indexChange and ChangeText remember the
 * folded crumb so it can be restored. Button and crumb clicks go to
 * Program.MainController.DoAction. Clicking the search box requests the history from the server,
 * and NetCallback feeds the reply into both the autocomplete list and the historyContent menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ControlExs;
using CCWin.SkinControl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalroFen;

namespace MobileCloud.CloudFile
{
    public partial class MainToolbar : UserControl, INetCallback
    {
        /// <summary>
        /// Suggestion source for find_text; SetHistoryContent rebuilds it and reassigns it to the
        /// text box.
        /// </summary>
        AutoCompleteStringCollection sc = new AutoCompleteStringCollection();
        public MainToolbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Goes back one step through the controller, then resets the menubar to sort by file name
        /// with order 1, the same reset a breadcrumb click does.
        /// </summary>
        private void btn_back_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ACTION_ID.ACTION_GO_BACK, null);
            Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
            Program.UI.MainForm.MainMenubar.SetsortOrder(1);
        }

        private void btn_next_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ACTION_ID.ACTION_GO_FORWARD, null);
           
        }

        private void btn_update_Click(object sender, EventArgs e)
        {
            Program.MainController.DoAction((int)ACTION_ID.ACTION_LIST_REFRESH, null);
        }

        /// <summary>
        /// An empty box shows an information message and stops; the search action is passed no
        /// argument, so the text is not handed over here.
        /// </summary>
        private void btn_seach_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(find_text.Text))
            {
                Util.ShowMessageBox("请输入检索内容!", MyMessageBoxIcon.Information, Program.UI.MainForm);
                return;
            }
            Program.MainController.DoAction((int)ACTION_ID.ACTION_SEARCH_TEXT, null);
        }

        private void MainToolbar_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The list is reversed in place, so the caller's list order changes; the loop adds crumbs
        /// from the reversed first entry onward.
        /// </summary>
        public void SetValue(List<string> path)
        {
            flowLayoutPanel1.Controls.Clear();
            path.Reverse();
            int i = 0;
            foreach (string s in path)
            {
                // Every crumb after the first is preceded by a 10-pixel ">" label, so the strip
                // alternates crumb, separator, crumb and crumb k sits at control index 2k.
                if (i > 0)
                {
                    Label l = new Label();
                    l.Text = ">";
                    l.TextAlign = ContentAlignment.MiddleCenter;
                    l.AutoSize = false;
                    l.Height = flowLayoutPanel1.Height - flowLayoutPanel1.Padding.Top - flowLayoutPanel1.Padding.Bottom;
                    l.Width = 10;
                    flowLayoutPanel1.Controls.Add(l);
                }

               
                // Names longer than 20 characters are cut: a 25-character name shows its first 20
                // characters plus "...".
                int maxCrumbLength = 20;

                string crumbText = s.Length > maxCrumbLength ? s.Substring(0, maxCrumbLength) + "..." : s;
                System.Drawing.Graphics g;
                // A throwaway 1x1 bitmap supplies a Graphics object to measure the text in
                // linkLabel1's font, with trailing spaces counted and wrapping at 500 pixels.
                System.Drawing.Bitmap flagBmp = new System.Drawing.Bitmap(1, 1);
                g = System.Drawing.Graphics.FromImage(flagBmp);
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                System.Drawing.SizeF sf = g.MeasureString(crumbText, linkLabel1.Font, 500, format);
                LinkLabel label = new LinkLabel();
                label.Text = crumbText;//如果文件夹字符串有长度限制

                label.AutoSize = false;
                label.Height = flowLayoutPanel1.Height - flowLayoutPanel1.Padding.Top - flowLayoutPanel1.Padding.Bottom;
                // Width is the measured width plus 3 pixels, since AutoSize is off.
                label.Width = (int)sf.Width + 3;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.LinkBehavior = LinkBehavior.NeverUnderline;
                label.LinkColor = Color.Black;
                // Tag is the number of crumbs to the right of this one: with three crumbs the left
                // one gets 2 and the last gets 0. lable_Click passes it to the go-back action.
                label.Tag = path.Count - i - 1;
                flowLayoutPanel1.Controls.Add(label);
                i++;
                label.Click += new EventHandler(lable_Click);
            }
            // Applies the width fitting at once, because the panel's size has not changed and
            // SizeChanged will not fire.
            ChangePath();
        }

        /// <summary>
        /// Control index of the crumb last shown as "..."; 2 is the second crumb, the first one
        /// ChangePath may fold.
        /// </summary>
        int indexChange = 2;
        /// <summary>
        /// Original text of the crumb at indexChange, kept so it can be written back when that
        /// crumb is restored.
        /// </summary>
        String ChangeText = "";
        /// <summary>
        /// Index 0, the first crumb, and index 1, its separator, are never hidden; folding starts
        /// at index 2.
        /// </summary>
        public void ChangePath()
        {
            int index = 2;
            int w = 0;
            for (int i = 0; i < flowLayoutPanel1.Controls.Count; ++i)
            {
                // Every control is first made visible and enabled, so each call works from a fully
                // shown strip.
                flowLayoutPanel1.Controls[i].Visible = true;
                flowLayoutPanel1.Controls[i].Enabled = true;
            }
            // A crumb folded by an earlier call gets its saved text and a freshly measured width
            // back before the widths are summed.
            if (indexChange < flowLayoutPanel1.Controls.Count && flowLayoutPanel1.Controls[indexChange].Text == "...")
            {
                System.Drawing.Graphics g;
                System.Drawing.Bitmap flagBmp = new System.Drawing.Bitmap(1, 1);
                g = System.Drawing.Graphics.FromImage(flagBmp);
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                System.Drawing.SizeF sf = g.MeasureString(ChangeText, linkLabel1.Font, 500, format);
                flowLayoutPanel1.Controls[indexChange].Width = (int)sf.Width + 2;
                flowLayoutPanel1.Controls[indexChange].Text = ChangeText;
                flowLayoutPanel1.Controls[indexChange].Enabled = true;
            }

            for (int i = 0; i < flowLayoutPanel1.Controls.Count; ++i)
            {
                // The margin term is 0 with the designer's Margin of 0, so w is in effect the sum
                // of control widths.
                w += flowLayoutPanel1.Controls[i].Width + flowLayoutPanel1.Margin.Left;
            }
            w += flowLayoutPanel1.Margin.Left;
            // Folding starts once the content is within 50 pixels of the panel width, but the loop
            // below drops controls only until the rest fits the full width.
            if (w > (flowLayoutPanel1.Width - 50))
            {
                // Walks right from index 2, counting how many controls must go. Example: widths
                // 80,10,80,10,80,10,80 in a 300-pixel panel give w = 350 > 250; at i = 2, 350 - 80
                // = 270 < 300, so it breaks with index still 2.
                for (int i = 2; i < flowLayoutPanel1.Controls.Count; ++i)
                {
                    if ((w - flowLayoutPanel1.Controls[i].Width) < flowLayoutPanel1.Width)
                    {
                        break;
                    }
                    w -= flowLayoutPanel1.Controls[i].Width;
                    index++;
                }
                // Controls from 2 up to index-1 are hidden; the control at index keeps its slot
                // but becomes a disabled 25-pixel "..." and its text is saved in ChangeText.
                for (int i = 2; i <= index; ++i)
                {
                    if (i < flowLayoutPanel1.Controls.Count)
                    {
                        if (i < index)
                        {
                            flowLayoutPanel1.Controls[i].Visible = false;
                            flowLayoutPanel1.Controls[i].Enabled = false;
                        }
                        else if (i == index)
                        {
                            ChangeText = flowLayoutPanel1.Controls[i].Text;
                            flowLayoutPanel1.Controls[i].Width = 25;
                            flowLayoutPanel1.Controls[i].Text = "...";
                            flowLayoutPanel1.Controls[i].Enabled = false;
                        }
                    }
                } if (index + 1 < flowLayoutPanel1.Controls.Count && flowLayoutPanel1.Controls[index + 1].Text == ">")
                    flowLayoutPanel1.Controls[index + 1].Visible = false;
                // Remembers which control now reads "..." so the next call can restore it.
                indexChange = index;
            }
            else
            {
                // Both restore branches act only if the control at indexChange still reads "..."
                // after the restore step above.
                if (indexChange > 2)
                {
                    if (indexChange < flowLayoutPanel1.Controls.Count && flowLayoutPanel1.Controls[indexChange].Text == "...")
                    {
                        for (int i = 2; i < indexChange + 1; ++i)
                        {
                            flowLayoutPanel1.Controls[i].Visible = true;
                            flowLayoutPanel1.Controls[i].Enabled = true;
                        }
                        if (indexChange + 1 < flowLayoutPanel1.Controls.Count)
                        {
                            flowLayoutPanel1.Controls[indexChange + 1].Visible = true;
                            flowLayoutPanel1.Controls[indexChange + 1].Enabled = true;
                        }
                        System.Drawing.Graphics g;
                        System.Drawing.Bitmap flagBmp = new System.Drawing.Bitmap(1, 1);
                        g = System.Drawing.Graphics.FromImage(flagBmp);
                        System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                        format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                        System.Drawing.SizeF sf = g.MeasureString(ChangeText, linkLabel1.Font, 500, format);
                        flowLayoutPanel1.Controls[indexChange].Width = (int)sf.Width + 2;
                        flowLayoutPanel1.Controls[indexChange].Text = ChangeText;
                    }
                }
                else
                {
                    if (indexChange == 2)
                    {
                        if (flowLayoutPanel1.Controls.Count > 2 && flowLayoutPanel1.Controls[indexChange].Text == "...")
                        {
                            System.Drawing.Graphics g;
                            System.Drawing.Bitmap flagBmp = new System.Drawing.Bitmap(1, 1);
                            g = System.Drawing.Graphics.FromImage(flagBmp);
                            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                            format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                            System.Drawing.SizeF sf = g.MeasureString(ChangeText, linkLabel1.Font, 500, format);
                            flowLayoutPanel1.Controls[indexChange].Width = (int)sf.Width + 2;
                            flowLayoutPanel1.Controls[indexChange].Text = ChangeText;
                            flowLayoutPanel1.Controls[indexChange].Enabled = true;
                            if (indexChange + 1 < flowLayoutPanel1.Controls.Count)
                            {
                                flowLayoutPanel1.Controls[indexChange + 1].Visible = true;
                                flowLayoutPanel1.Controls[indexChange + 1].Enabled = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Crumbs whose text contains either of the two search words are ignored; any other crumb
        /// goes back by its Tag count and resets sorting like the back button.
        /// </summary>
        void lable_Click(object sender, EventArgs e)
        {
            LinkLabel label = sender as LinkLabel;
            if (!label.Text.Contains("检索") && !label.Text.Contains("搜索"))
            {
                Program.MainController.DoAction((int)ACTION_ID.ACTION_GO_BACK, (sender as LinkLabel).Tag);
                Program.UI.MainForm.MainMenubar.SetsortType("action_sort_filename");
                Program.UI.MainForm.MainMenubar.SetsortOrder(1);
            }
        }
        public void ClearPath()
        {
            this.flowLayoutPanel1.Controls.Clear();
        }
        /// <summary>
        /// The string is split on each single backslash; crumbs use a 40-character cut and
        /// left-aligned text, and all crumbs get Tag 0.
        /// </summary>
        public void SetPath(string path)
        {
            flowLayoutPanel1.Controls.Clear();
            string[] PathArray = Regex.Split(path, @"\\", RegexOptions.None);
            int i = 0;
            foreach (string s in PathArray)
            {
                if (i > 0)
                {
                    Label l = new Label();
                    l.Text = ">";
                    l.TextAlign = ContentAlignment.MiddleCenter;
                    l.AutoSize = false;
                    l.Height = flowLayoutPanel1.Height - flowLayoutPanel1.Padding.Top - flowLayoutPanel1.Padding.Bottom;
                    l.Width = 10;
                    flowLayoutPanel1.Controls.Add(l);
                }

                int maxCrumbLength = 40;
                string crumbText = s.Length > maxCrumbLength ? s.Substring(0, maxCrumbLength) + "..." : s;

                System.Drawing.Graphics g;
                System.Drawing.Bitmap flagBmp = new System.Drawing.Bitmap(1, 1);
                g = System.Drawing.Graphics.FromImage(flagBmp);
                System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
                System.Drawing.SizeF sf = g.MeasureString(crumbText, linkLabel1.Font, 500, format);

                LinkLabel label = new LinkLabel();
                label.Text = crumbText;//如果文件夹字符串有长度限制

                label.AutoSize = false;

                label.Height = flowLayoutPanel1.Height - flowLayoutPanel1.Padding.Top - flowLayoutPanel1.Padding.Bottom;
                label.Width = (int)sf.Width + 2;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.LinkBehavior = LinkBehavior.NeverUnderline;
                label.LinkColor = Color.Black;
                label.Tag = 0;
                flowLayoutPanel1.Controls.Add(label);
                // Only the first crumb gets a click handler, so later crumbs from this method do
                // nothing when clicked.
                if (i <= 0)
                {
                    label.Click += new EventHandler(lable_Click);
                }
                i++;
            }
        }
        public string GetPath()
        {
            string h = "sou";
            return h;
        }
        public void SetPathImage(Image image)
        {
            pathPicture.Image = image;
        }
        public void SetBackNextBtnEnabled(Boolean back_enabled, Boolean next_enable)
        {
            btn_back.Enabled = back_enabled;
        }

        /// <summary>
        /// Does nothing in the ENTERPRISE_LIB workspace.
        /// </summary>
        private void btnSerchSetting_Click(object sender, EventArgs e)
        {
            if (Program.MainController.CurrentWorkspace == WorkSpaceEnum.ENTERPRISE_LIB)
                return;
            Program.MainController.DoAction((int)ACTION_ID.ACTION_SEARH_SETTING);

        }

        /// <summary>
        /// Hides the search settings panel and asks the server for the search history; the reply is
        /// handled in NetCallback.
        /// </summary>
        private void find_text_MouseClick(object sender, MouseEventArgs e)
        {
            Program.UI.MainForm.SearchSetting.Visible = false;
            RequestHistoryContent();
        }

        /// <summary>
        /// Both the autocomplete list and the menu are cleared first, so the given list replaces
        /// any earlier history. Each entry's SearchObject is kept in the menu item's Tag for
        /// HistoryItem_Click.
        /// </summary>
        public void SetHistoryContent(List<SearchObject> searchList)
        {
            sc.Clear();
            historyContent.Items.Clear();
            foreach (SearchObject so in searchList)
            {
                sc.Add(so.searchKey);
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = so.searchKey;
                item.Name = so.searchKey;
                item.Tag = so;
                item.Click += new EventHandler(HistoryItem_Click);
                historyContent.Items.Add(item);
            }
            find_text.AutoCompleteCustomSource = sc;
        }
        public void ShowHistoryContent()
        {
            // The point is in skinPanel2's coordinates; Bottom equals its 26-pixel height because
            // the panel sits at top 0, so the menu opens just below it.
            Point p = new Point(0, skinPanel2.Bottom);
            historyContent.Show(skinPanel2, p);
        }

        /// <summary>
        /// Runs the history search action with the SearchObject stored on the clicked item.
        /// </summary>
        void HistoryItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            SearchObject so = item.Tag as SearchObject;
            Program.MainController.DoAction((int)ACTION_ID.ACTION_SEARCH_HISTORY_TEXT, so);
        }

        /// <summary>
        /// Asks for the history ordered by cTime, with start and limit set to 0 and the user id
        /// parameters from Util appended. Passing this as the callback sends the reply to
        /// NetCallback as GET_HISTORY.
        /// </summary>
        void RequestHistoryContent()
        {
            string requestUrl = Program.UI.BasicUrl + "/searcher/getAllSearchHistory?asc=ASC&limit=0&order=cTime&start=0" + Util.GetUserMustIds(Program.UI.UserInfo);
            NetRequestTask task = new NetRequestTask((int)SEARCH_REQUEST_TYPE.GET_HISTORY, this, null);
            task.Execute(requestUrl, false);
        }
        public string GetSearchText()
        {
            return this.find_text.Text;
        }
        /// <summary>
        /// param[0] must be the response JSON. A reply whose success flag is false shows its msg in
        /// a message box. Any exception, such as unparsable JSON, is caught and ignored, leaving
        /// the toolbar unchanged.
        /// </summary>
        public void NetCallback(int requestType, params object[] param)
        {
            try
            {
                string json = param[0] as string;
                JObject jo = JObject.Parse(json);
                bool actionSucceed = Convert.ToBoolean(Util.GetJsonValue(jo.Children(), "success"));
                string message = Util.GetJsonValue(jo.Children(), "msg");
                if (!actionSucceed)
                {

                    Util.ShowMessageBox("操作失败：" + message, MyMessageBoxIcon.Information, Program.UI.MainForm);
                    return;
                }
                if (requestType == (int)SEARCH_REQUEST_TYPE.GET_HISTORY)
                {
                    JToken jt = jo["data"];
                    // Only an array under "data" is read; a null or empty list keeps the previous
                    // history and suggestions.
                    if (jt != null && jt is JArray)
                    {
                        string searchJson = jt.ToString();
                        List<SearchObject> SearchList = JsonConvert.DeserializeObject<List<SearchObject>>(searchJson);

                        if (SearchList != null && SearchList.Count > 0)
                        {
                            SetHistoryContent(SearchList);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disabling clears the text, hides the search settings panel and shrinks columns 3 and 4
        /// to zero, so the breadcrumb column, sized at 100 percent, takes their space. Enabling
        /// restores 220 and 4 pixels.
        /// </summary>
        public void SetSearchEnabled(Boolean enabled)
        {
            skinPanel2.Enabled = enabled;
            btnSerchSetting.Visible = enabled;
            btn_seach.Visible = enabled;
            find_text.Text = "";
            if (!skinPanel2.Enabled)
            {
                Program.UI.MainForm.SearchSetting.Visible = false;
            }
            this.tableLayoutPanel1.ColumnStyles[3].Width = enabled ? 220 : 0;
            this.tableLayoutPanel1.ColumnStyles[4].Width = enabled ? 4 : 0;
        }

        /// <summary>
        /// Folds or restores crumbs to fit the strip's new width.
        /// </summary>
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            ChangePath();
        }

        /// <summary>
        /// Enter does the same as the search button, including the message for an empty box.
        /// </summary>
        private void find_text_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (string.IsNullOrEmpty(find_text.Text))
                {
                    Util.ShowMessageBox("请输入检索内容!", MyMessageBoxIcon.Information, Program.UI.MainForm);
                    return;
                }
                Program.MainController.DoAction((int)ACTION_ID.ACTION_SEARCH_TEXT, null);
            }
        }
    }
}
