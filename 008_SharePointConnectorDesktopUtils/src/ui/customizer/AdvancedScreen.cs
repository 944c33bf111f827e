/*
 * Holds a single checkbox that is exposed through AlwaysCheckOutUponOpeningProject. The wizard
 * interface methods all succeed without doing anything, so this class reads and writes the setting
 * only through that property.
 */
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using RenveRix.common;
using SharePointConnector;
using static RenveRix.common.Consts;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    /// <summary>
    /// Step 3 of the SharePoint settings wizard: whether a project opened from SharePoint is
    /// always checked out.
    /// </summary>
    public class AdvancedScreen : ScreenBaseUserControl, CustomizerBase.IUserControl
    {
        private readonly CheckBox checkBoxAlwaysCheckOut = new CheckBox();
        private string _sysXmlPath = "";
        private SharePointECMImpl _manager;
        private Context _context;

        public AdvancedScreen()
        {
            checkBoxAlwaysCheckOut.Name = "checkBoxAlwaysCheckOut";
            checkBoxAlwaysCheckOut.Text = "Always check out the project when it is opened from SharePoint";
            checkBoxAlwaysCheckOut.AutoSize = true;
            checkBoxAlwaysCheckOut.Location = new System.Drawing.Point(45, 44);
            Controls.Add(checkBoxAlwaysCheckOut);
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the checkbox is built before the fields are
        /// set.
        /// </summary>
        public AdvancedScreen(string sysXmlPath, SharePointECMImpl manager, Context ctx) : this()
        {
            _sysXmlPath = sysXmlPath;
            _manager = manager;
            _context = ctx;
        }

        /// <summary>
        /// Reads and writes the checkbox directly, so the value is whatever is shown on screen at
        /// that moment.
        /// </summary>
        public bool AlwaysCheckOutUponOpeningProject
        {
            get { return checkBoxAlwaysCheckOut.Checked; }
            set { checkBoxAlwaysCheckOut.Checked = value; }
        }

        /// <summary>
        /// Each interface member returns a constant: validation, refresh, show and save always
        /// report success, no refresh button is shown, and nothing is refreshed on load.
        /// </summary>
        public bool Validate() { return true; }
        public bool Refresh() { return true; }
        public bool Show() { return true; }
        public bool Save() { return true; }
        public bool ShowRefreshButton { get { return false; } }
        public bool RefreshOnLoad { get { return false; } }
    }
}
