/*
 * Exposes the dialog's select-all checkbox through a public property, letting other code read or
 * replace that control.
 */
namespace MobileCloud.Dialog {
    
    
    public partial class SharePermissionDialog {
        
        /// <summary>
        /// checkBoxAllUser 控件。
        /// </summary>
        public System.Windows.Forms.CheckBox CheckBoxAllUser {
            get {
                return this.checkBoxAllUser;
            }
            // Assigning swaps the field the dialog's handlers read, but not the click wiring set
            // in InitializeComponent.
            set {
                this.checkBoxAllUser = value;
            }
        }
    }
}
