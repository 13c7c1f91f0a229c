/*
 * A collapsible search-options panel whose public getters hand the host the search mode, creator
 * filter, update-time range and search-within-results flag. Picking full-text search shrinks it to
 * its top strip so the filters below are hidden.
 */
using ControlExs;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.Com
{
    public partial class SearchSetting : UserControl
    {
        public SearchSetting()
        {
            InitializeComponent();
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // The panel does not hide itself; it only sends the hide command to the main
            // controller.
            Program.MainController.DoAction((int)MyCloudCommand.SEARCHSETTING_HIDE);
        }

        private void radioAllDocument_CheckedChanged(object sender, EventArgs e)
        {
            if (radioAllDocument.Checked)
            {
                // A height of 51 keeps only the rows above the separator line at y 51.
                this.Size = new Size(this.Size.Width, 51);
            }
            else
            {
                this.Size = new Size(this.Size.Width, 271);
            }
        }

        /// <summary>
        /// Full-text gives 2 whatever the match radios say; otherwise fuzzy gives 0 and exact gives
        /// 1.
        /// </summary>
        public int GetSearchType()
        {
            if (radioAllDocument.Checked)
            {
                return 2;
            }
            else
            {
                if (radioButton1.Checked)
                {
                    return 0;
                }
                return 1;
            }
        }

        public string GetCreator()
        {
            if (checkCreator.Checked)
            {
                return textCreator.Text;
            }
            // Empty means no creator filter.
            return string.Empty;
        }

        public string GetStartDate()
        {
            if (checkUpdateTime.Checked)
            {
                // Both range ends share the one update-time checkbox, so they are returned or
                // blanked together, as yyyy-MM-dd HH:mm:ss text.
                return dtPickerStartdate.Text;
            }
            return string.Empty;
        }

        public string GetEndDate()
        {
            if (checkUpdateTime.Checked)
            {
                return dtPickerEnddate.Text;
            }
            return string.Empty;
        }

        private void dtPickerStartdate_ValueChanged(object sender, EventArgs e)
        {
            dtPickerStartdate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }

        private void dtPickerEnddate_ValueChanged(object sender, EventArgs e)
        {
            dtPickerEnddate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
        }

        public bool IsResultSearch()
        {
            return checkBoxResultSearch.Checked;
        }
    }
}
