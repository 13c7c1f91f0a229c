using System.Drawing;
using System.Resources;

namespace ImClient.Properties
{
    /// <summary>
    /// 程序的图片与图标资源(Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("ImClient.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap checkbox_hightlight { get { return (Bitmap)ResourceManager.GetObject("checkbox_hightlight"); } }
        internal static Bitmap checkbox_pushed { get { return (Bitmap)ResourceManager.GetObject("checkbox_pushed"); } }
        internal static Bitmap checkbox_tick_highlight { get { return (Bitmap)ResourceManager.GetObject("checkbox_tick_highlight"); } }
        internal static Bitmap checkbox_tick_normal { get { return (Bitmap)ResourceManager.GetObject("checkbox_tick_normal"); } }
        internal static Bitmap checkbox_tick_pushed { get { return (Bitmap)ResourceManager.GetObject("checkbox_tick_pushed"); } }
        internal static Bitmap clear { get { return (Bitmap)ResourceManager.GetObject("clear"); } }
        internal static Bitmap closeDownBack { get { return (Bitmap)ResourceManager.GetObject("closeDownBack"); } }
        internal static Bitmap closeMouseBack { get { return (Bitmap)ResourceManager.GetObject("closeMouseBack"); } }
        internal static Bitmap closeNormlBack { get { return (Bitmap)ResourceManager.GetObject("closeNormlBack"); } }
        internal static Bitmap frameBorderEffect_mouseDownDraw { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_mouseDownDraw"); } }
        internal static Bitmap frameBorderEffect_normalDraw { get { return (Bitmap)ResourceManager.GetObject("frameBorderEffect_normalDraw"); } }
        internal static Bitmap login_back { get { return (Bitmap)ResourceManager.GetObject("login_back"); } }
        internal static Bitmap login_back_zm { get { return (Bitmap)ResourceManager.GetObject("login_back_zm"); } }
        internal static Bitmap login_inputbtn_down { get { return (Bitmap)ResourceManager.GetObject("login_inputbtn_down"); } }
        internal static Bitmap login_inputbtn_highlight { get { return (Bitmap)ResourceManager.GetObject("login_inputbtn_highlight"); } }
        internal static Bitmap login_inputbtn_normal { get { return (Bitmap)ResourceManager.GetObject("login_inputbtn_normal"); } }
        internal static Bitmap loginback { get { return (Bitmap)ResourceManager.GetObject("loginback"); } }
        internal static Bitmap mima { get { return (Bitmap)ResourceManager.GetObject("mima"); } }
        internal static Bitmap mima_hover { get { return (Bitmap)ResourceManager.GetObject("mima_hover"); } }
        internal static Bitmap mima_press { get { return (Bitmap)ResourceManager.GetObject("mima_press"); } }
        internal static Bitmap miniDownBack { get { return (Bitmap)ResourceManager.GetObject("miniDownBack"); } }
        internal static Bitmap miniMouseBack { get { return (Bitmap)ResourceManager.GetObject("miniMouseBack"); } }
        internal static Bitmap miniNormlBack { get { return (Bitmap)ResourceManager.GetObject("miniNormlBack"); } }
        internal static Bitmap norsarel_group_big { get { return (Bitmap)ResourceManager.GetObject("norsarel_group_big"); } }
        internal static Bitmap search { get { return (Bitmap)ResourceManager.GetObject("search"); } }
        internal static Bitmap searchEmpty { get { return (Bitmap)ResourceManager.GetObject("searchEmpty"); } }
        internal static Bitmap syncComplete { get { return (Bitmap)ResourceManager.GetObject("syncComplete"); } }
        internal static Bitmap syncPause { get { return (Bitmap)ResourceManager.GetObject("syncPause"); } }
        internal static Bitmap syncRestore { get { return (Bitmap)ResourceManager.GetObject("syncRestore"); } }
        internal static Bitmap syncing { get { return (Bitmap)ResourceManager.GetObject("syncing"); } }
        internal static Bitmap sysButtonDown { get { return (Bitmap)ResourceManager.GetObject("sysButtonDown"); } }
        internal static Bitmap sysButtonMouse { get { return (Bitmap)ResourceManager.GetObject("sysButtonMouse"); } }
        internal static Bitmap sysButtonNorml { get { return (Bitmap)ResourceManager.GetObject("sysButtonNorml"); } }
        internal static Bitmap zhuce { get { return (Bitmap)ResourceManager.GetObject("zhuce"); } }
        internal static Bitmap zhuce_hover { get { return (Bitmap)ResourceManager.GetObject("zhuce_hover"); } }
        internal static Bitmap zhuce_press { get { return (Bitmap)ResourceManager.GetObject("zhuce_press"); } }
        internal static Icon imoffline { get { return (Icon)ResourceManager.GetObject("imoffline"); } }
        internal static Icon tuopan { get { return (Icon)ResourceManager.GetObject("tuopan"); } }
        internal static Icon tuopanEmpty { get { return (Icon)ResourceManager.GetObject("tuopanEmpty"); } }
    }
}
