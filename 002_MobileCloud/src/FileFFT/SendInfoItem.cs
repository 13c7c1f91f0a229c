/*
 * One row showing a sender's user name, send type and send time in three labels, filled once from
 * the constructor arguments.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MobileCloud.FileFFT
{
    public partial class SendInfoItem : UserControl
    {
        public SendInfoItem(String userName, string sendTime, String type)
        {
            InitializeComponent();
            this.label_time.Text = sendTime;
            this.label_User.Text = userName;
            this.labelType.Text = type;
        }
    }
}
