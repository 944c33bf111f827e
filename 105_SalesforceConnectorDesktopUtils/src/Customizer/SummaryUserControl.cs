/*
 * Shows the last wizard step, a read-only summary of the settings gathered on earlier screens. The
 * caller pushes text into the labels through the string properties. It also tells the control to
 * copy the object list and attachments from the static FormCustomizer screens. Nothing here is
 * validated or saved.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using RenveRix.common;
using static RenveRix.common.Consts.CustomizerBase;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// Last step of the Salesforce settings wizard: what the generated XML will hold.
    /// </summary>
    public class SummaryUserControl : ScreenBaseUserControl, IUserControl
    {
        private readonly string _sysXmlPath;
        private readonly FormCustomizer _customizer;
        private readonly Label _labelEnvironment = new Label(), _labelLanding = new Label(), _labelStorages = new Label(),
            _labelMaxFileSize = new Label(), _labelLineItems = new Label();
        private readonly ListBox _listObjects = new ListBox { Name = "listBoxObjects" };
        private readonly AttachmentsSummaryUserControl _attachments = new AttachmentsSummaryUserControl { Name = "attachmentsSummary" };

        public SummaryUserControl(string sysXmlPath, FormCustomizer customizer)
        {
            _sysXmlPath = sysXmlPath;
            _customizer = customizer;
            // Caption row i sits at y 40 + 22i. The fifth row, Line items, lands at y 128, above
            // the object list at y 160.
            Initialize("Summary", "(Step 5 of 5)");
            string[] captions = { "Environment:", "Landing page:", "Storages:", "Max file size:", "Line items:" };
            Label[] values = { _labelEnvironment, _labelLanding, _labelStorages, _labelMaxFileSize, _labelLineItems };
            for (int i = 0; i < values.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(12, 40 + 22 * i), AutoSize = true });
                values[i].Location = new Point(130, 40 + 22 * i);
                values[i].AutoSize = true;
                Controls.Add(values[i]);
            }
            _listObjects.SetBounds(12, 160, 200, 90);
            _attachments.SetBounds(12, 260, 600, 100);
            _attachments.Initialize(true, false, null);
            Controls.Add(_listObjects);
            Controls.Add(_attachments);
        }

        public string SalesforceEnvironment { get { return _labelEnvironment.Text; } set { _labelEnvironment.Text = value; } }
        public string LandingWebPage { get { return _labelLanding.Text; } set { _labelLanding.Text = value; } }
        public string Storages { get { return _labelStorages.Text; } set { _labelStorages.Text = value; } }
        public string MaxFileSize { get { return _labelMaxFileSize.Text; } set { _labelMaxFileSize.Text = value; } }

        /// <summary>
        /// Lists the objects chosen on the synchronized-attributes screen
        /// </summary>
        public void PopulateListObjects()
        {
            // The list is cleared first, so repeated calls rebuild it instead of appending
            // duplicates. It reads FormCustomizer.SyncAttributesScreen, which must be set before
            // this runs.
            _listObjects.Items.Clear();
            foreach (string item in FormCustomizer.SyncAttributesScreen.SelectedSfObjects)
                _listObjects.Items.Add(item);
        }

        public void UpdateAttachments()
        {
            // Hands the attachments screen's current list to the embedded summary control.
            _attachments.UpdateAttachments(FormCustomizer.AttachmentsScreen.Attachments);
        }

        public void SetLineItemsSyncMode(Consts.ShowMode mode)
        {
            // Shows the name of the given Consts.ShowMode member.
            _labelLineItems.Text = mode.ToString();
        }

        /// <summary>
        /// Every IUserControl member succeeds at once, because this step holds nothing to check or
        /// store.
        /// </summary>
        public bool Validate() { return true; }
        public bool Refresh() { return true; }
        public bool Show() { return true; }
        public bool Save() { return true; }
        public bool ShowRefreshButton { get { return false; } }
        public bool RefreshOnLoad { get { return false; } }
    }
}
