/*
 * Every image property calls Blank on each read and returns a brand-new 16x16 Bitmap. Nothing is
 * cached, so every read allocates a new GDI+ object that this class never disposes. Two reads of
 * the same property are never the same object.
 */
using System.Drawing;

namespace MobileCloud.Properties
{
    /// <summary>Images of the cloud window: blank placeholders (the original artwork is not in the repository).</summary>
    internal static class Resources
    {
        /// <summary>
        /// new Bitmap(16, 16) is 32-bit ARGB with all pixels zeroed, so every image is fully
        /// transparent. Each is 16x16 pixels whatever the size of the control that shows it.
        /// </summary>
        private static Bitmap Blank() { return new Bitmap(16, 16); }
        /// <summary>
        /// The caller owns the returned Bitmap; assigning it to a control's Image and later
        /// replacing it leaves the old one for the finalizer unless the caller disposes it.
        /// </summary>
        internal static Bitmap bankup { get { return Blank(); } }
        internal static Bitmap bluestar { get { return Blank(); } }
        /// <summary>
        /// Comparing a control's Image with this property by reference is always false, because the
        /// property returns a fresh object on each read.
        /// </summary>
        internal static Bitmap btnClose_Image { get { return Blank(); } }
        internal static Bitmap btn_group_chat { get { return Blank(); } }
        internal static Bitmap chukushenhe { get { return Blank(); } }
        internal static Bitmap clearSearch { get { return Blank(); } }
        internal static Bitmap closeDownBack { get { return Blank(); } }
        internal static Bitmap closeLib { get { return Blank(); } }
        internal static Bitmap closeMouseBack { get { return Blank(); } }
        internal static Bitmap closeNormlBack { get { return Blank(); } }
        internal static Bitmap cloud_white { get { return Blank(); } }
        internal static Bitmap cloudsave { get { return Blank(); } }
        internal static Bitmap complete { get { return Blank(); } }
        internal static Bitmap copp { get { return Blank(); } }
        internal static Bitmap delete { get { return Blank(); } }
        /// <summary>
        /// Reading this for each list row creates one Bitmap per row.
        /// </summary>
        internal static Bitmap downloadfile { get { return Blank(); } }
        internal static Bitmap edit { get { return Blank(); } }
        internal static Bitmap enterprise { get { return Blank(); } }
        internal static Bitmap enterprise_white { get { return Blank(); } }
        internal static Bitmap eplibin { get { return Blank(); } }
        internal static Bitmap eplibout { get { return Blank(); } }
        internal static Bitmap eplibset { get { return Blank(); } }
        internal static Bitmap fft { get { return Blank(); } }
        internal static Bitmap filelink { get { return Blank(); } }
        internal static Bitmap foldbig { get { return Blank(); } }
        internal static Bitmap fujian { get { return Blank(); } }
        internal static Bitmap group { get { return Blank(); } }
        internal static Bitmap iconview { get { return Blank(); } }
        internal static Bitmap inforeaded { get { return Blank(); } }
        internal static Bitmap inform { get { return Blank(); } }
        internal static Bitmap information { get { return Blank(); } }
        internal static Bitmap jx { get { return Blank(); } }
        internal static Bitmap labelview { get { return Blank(); } }
        internal static Bitmap listview { get { return Blank(); } }
        internal static Bitmap logo_white { get { return Blank(); } }
        internal static Bitmap msg { get { return Blank(); } }
        internal static Bitmap msgmore { get { return Blank(); } }
        internal static Bitmap normalview { get { return Blank(); } }
        internal static Bitmap norsarellogo { get { return Blank(); } }
        internal static Bitmap notice { get { return Blank(); } }
        internal static Bitmap notice_white { get { return Blank(); } }
        internal static Bitmap openFFT_Image { get { return Blank(); } }
        /// <summary>
        /// Resources.pause == Resources.pause is false for the same reason, so image-based state
        /// checks cannot rely on it.
        /// </summary>
        internal static Bitmap pause { get { return Blank(); } }
        internal static Bitmap recycle { get { return Blank(); } }
        internal static Bitmap recycle1 { get { return Blank(); } }
        internal static Bitmap redstar { get { return Blank(); } }
        internal static Bitmap resetSync { get { return Blank(); } }
        internal static Bitmap safe { get { return Blank(); } }
        internal static Bitmap safe_white { get { return Blank(); } }
        internal static Bitmap search { get { return Blank(); } }
        internal static Bitmap share2 { get { return Blank(); } }
        internal static Bitmap sharere { get { return Blank(); } }
        internal static Bitmap startLib { get { return Blank(); } }
        internal static Bitmap syncComplete { get { return Blank(); } }
        internal static Bitmap syncPause { get { return Blank(); } }
        internal static Bitmap syncRestore { get { return Blank(); } }
        internal static Bitmap sync_white { get { return Blank(); } }
        internal static Bitmap synccomplete1 { get { return Blank(); } }
        internal static Bitmap syncing { get { return Blank(); } }
        internal static Bitmap syncing1 { get { return Blank(); } }
        internal static Bitmap syncpause1 { get { return Blank(); } }
        internal static Bitmap task_white { get { return Blank(); } }
        /// <summary>
        /// Swapping the three toolbar states on mouse events allocates a new Bitmap on every swap.
        /// </summary>
        internal static Bitmap toolbar_hover { get { return Blank(); } }
        internal static Bitmap toolbar_normal { get { return Blank(); } }
        internal static Bitmap toolbar_pushed { get { return Blank(); } }
        internal static Bitmap toolbox_white { get { return Blank(); } }
        internal static Bitmap transfer_white { get { return Blank(); } }
        internal static Bitmap turnto { get { return Blank(); } }
        internal static Bitmap uploadfile { get { return Blank(); } }
        /// <summary>
        /// The male and female user images look the same here, so they cannot be told apart on
        /// screen.
        /// </summary>
        internal static Bitmap user_medium { get { return Blank(); } }
        internal static Bitmap user_medium_female { get { return Blank(); } }
        internal static Bitmap wenkuliebiao { get { return Blank(); } }
        internal static Bitmap zt { get { return Blank(); } }
    }
}
