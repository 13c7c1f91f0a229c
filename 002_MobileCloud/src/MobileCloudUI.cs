/*
 * Builds the client's base web address from the "web" section of an INI file, falling back to a
 * fixed address if any part is missing, and holds the current user and the main form, which
 * Dispose releases.
 */
using System.Windows.Forms;
using GalroFen.Utils;
using System.Drawing;

namespace MobileCloud{
	public class MobileCloudUI{
		//基本链接地址
		private string basic_url ;
		//云平台主界面 
		private CloudMainForm mainForm ;
		//当前用户
		private UserInfo userInfo;

		public UserInfo UserInfo{
			get{
				return this.userInfo;
			}
			set{
				this.userInfo=value;
			}
		}

		public Font FONT_WEIRUAN = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Point, ((byte)134));
		public Font FONT_SONG = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)134));

		public MobileCloudUI(){
			//服务器地址
			string host =IniFile.getInstance().IniReadValue("web","host");
			string port =IniFile.getInstance().IniReadValue("web","port");
			string context=IniFile.getInstance().IniReadValue("web","webcontext");
			if(string.IsNullOrEmpty(host)|| string.IsNullOrEmpty(port)||string.IsNullOrEmpty(context)){
				this.basic_url ="http://203.0.113.38:92/cloudservice";
			}else{
				this.basic_url="http://"+host+":"+port+"/"+context;
			}
			this.userInfo=new UserInfo();
			this.mainForm=new CloudMainForm();
		}

		/// <summary>
		/// Disposes whichever form MainForm currently holds, including one assigned after
		/// construction.
		/// </summary>
		public void Dispose(){
			this.mainForm.Dispose();
		}

		public string BasicUrl{
			get{
				return this.basic_url;
			}
			set{
				this.basic_url=value;
			}
		}

		public CloudMainForm MainForm{
			get{
				return this.mainForm;
			}
			set{
				this.mainForm=value;
			}
		}
	}
}
