/*
 * Displays one row of a file access list: record index, user name, time and type label, with a
 * light grey separator line painted beneath the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MobileCloud.EnterpriseLibrary
{
    public partial class FileAttrItem : UserControl
    {
        Point p1 = new Point(5, 29);
        Point p2 = new Point(520, 29);
        Pen pen = new Pen(Color.Gainsboro, 1);

        public FileAttrItem(FileAttrData fileAttrData, int index)
        {
            InitializeComponent();
            labelIndex.Text = Convert.ToString(index);
            labelUser.Text = fileAttrData.userName;
            labelTime.Text = fileAttrData.cTime;
            if (fileAttrData.type == "0")
            {
                labelType.Text = "浏览";
            }
            else
            {
                labelType.Text = "浏览";
            }
        }


        /// <summary>
        /// The line at y 29 runs from x 5 to 520, past the 480-pixel width, so it spans the row and
        /// is clipped at the right edge.
        /// </summary>
        private void FileAttrItem_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(pen, p1, p2);
        }
    }
}
