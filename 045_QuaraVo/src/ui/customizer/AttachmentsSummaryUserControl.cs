/*
 * Fills a read-only grid with one row per attachment and passes a row's report path to a
 * caller-supplied delegate when that row's metadata button is clicked. Initialize sets which
 * optional columns show and stores the delegate, and UpdateAttachments replaces all rows. Until
 * Initialize is called the delegate is null, so metadata clicks do nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static RenveRix.common.Consts.CustomizerBase;

namespace QuaraVo.ui.customizer
{
    /// <summary>
    /// Read-only list of the report attachments on a customizer's summary screen; the metadata
    /// button of a row opens that report's metadata through the given delegate.
    /// </summary>
    public class AttachmentsSummaryUserControl : UserControl
    {
        public delegate void ShowMetadataDelegate(string fileName);

        private readonly DataGridView dataGridViewAttachments = new DataGridView();
        private ShowMetadataDelegate _showMetadata;

        public AttachmentsSummaryUserControl()
        {
            dataGridViewAttachments.Name = "dataGridViewAttachments";
            dataGridViewAttachments.Dock = DockStyle.Fill;
            dataGridViewAttachments.ReadOnly = true;
            dataGridViewAttachments.AllowUserToAddRows = false;
            dataGridViewAttachments.AllowUserToDeleteRows = false;
            dataGridViewAttachments.RowHeadersVisible = false;
            dataGridViewAttachments.BackgroundColor = SystemColors.Window;
            dataGridViewAttachments.Columns.Add("ReportPath", "Report");
            dataGridViewAttachments.Columns.Add("ReportOutputName", "Output name");
            dataGridViewAttachments.Columns.Add("Description", "Description");
            dataGridViewAttachments.Columns.Add("Storage", "Storage");
            dataGridViewAttachments.Columns.Add("Mode", "Mode");
            // UseColumnTextForButtonValue shows "..." on every row's button; the name "Metadata"
            // is what Initialize and the click handler look the column up by.
            dataGridViewAttachments.Columns.Add(new DataGridViewButtonColumn { Name = "Metadata", HeaderText = "Metadata", Text = "...", UseColumnTextForButtonValue = true });
            dataGridViewAttachments.CellContentClick += (s, e) =>
            {
                // Header clicks arrive with RowIndex -1 and are skipped; the value passed comes
                // from the ReportPath cell and is null when that cell holds no string.
                if (e.RowIndex >= 0 && dataGridViewAttachments.Columns[e.ColumnIndex].Name == "Metadata" && _showMetadata != null)
                    _showMetadata(dataGridViewAttachments.Rows[e.RowIndex].Cells["ReportPath"].Value as string);
            };
            Controls.Add(dataGridViewAttachments);
        }

        public void Initialize(bool showStorageColumn, bool showMetadataColumn, ShowMetadataDelegate showMetadata)
        {
            dataGridViewAttachments.Columns["Storage"].Visible = showStorageColumn;
            dataGridViewAttachments.Columns["Metadata"].Visible = showMetadataColumn;
            _showMetadata = showMetadata;
        }

        public void UpdateAttachments(List<AttachmentItem> attachments)
        {
            // Clearing first means each call replaces the rows rather than appending, and a null
            // list leaves the grid empty.
            dataGridViewAttachments.Rows.Clear();
            foreach (AttachmentItem item in attachments ?? new List<AttachmentItem>())
                dataGridViewAttachments.Rows.Add(item.ReportPath, item.ReportOutputName, item.Description, item.Storage, item.Mode.ToString());
        }
    }
}
