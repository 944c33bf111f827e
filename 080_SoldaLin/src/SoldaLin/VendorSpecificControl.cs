using System.Windows.Forms;

namespace SoldaLin
{
    /// <summary>
    /// Base of the vendor login pages (Cisco, Lanvoro) shown as tabs of the host's preferences
    /// dialog. The dialog asks each page on OK and on Cancel whether it may close, and tells the
    /// active page to refresh itself.
    /// </summary>
    public class VendorSpecificControl : UserControl
    {
        /// <summary>
        /// Saves the page; false keeps the dialog open.
        /// </summary>
        public virtual bool OkBnClicked()
        {
            return true;
        }

        /// <summary>
        /// Leaves the page without saving; false keeps the dialog open.
        /// </summary>
        public virtual bool CancelBnClicked()
        {
            return true;
        }

        /// <summary>
        /// True while the page is the one shown.
        /// </summary>
        public virtual bool Active
        {
            get { return Visible; }
        }

        public virtual void UpdateUI()
        {
            Refresh();
        }

        /// <summary>
        /// Called with the user name and password when a page applies its credentials; the host
        /// sets it to hear of them. Until then the credentials are taken as they are.
        /// </summary>
        public EventApplyInvoke EventApply { get; set; } = (userName, userPass) => true;
    }
}
