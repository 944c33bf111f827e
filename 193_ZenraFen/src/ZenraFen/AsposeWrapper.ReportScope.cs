using System;
using System.IO;
using JalreTix;

namespace ZenraFen
{
    /// <summary>
    /// The report scope dialog's (097) helpers: whether a BOM template has a summary sheet, and the
    /// temp folder its drawing previews are written to.
    /// </summary>
    public partial class AsposeWrapper
    {
        /// <summary>
        /// summary is 1 when the template workbook holds a summary sheet (a sheet whose name holds
        /// "Summary"), else 0; also 0 when there is no template or it can't be read.
        /// </summary>
        public static void IsTemplateSupportsSummaryTab(string templatePath, ref int summary)
        {
            summary = 0;
            if (string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
                return;
            try
            {
                foreach (Aspose.Cells.Worksheet sheet in new Aspose.Cells.Workbook(templatePath).Worksheets)
                {
                    if (sheet.Name != null && sheet.Name.IndexOf("Summary", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        summary = 1;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger?.WriteError("Template not read: " + ex.Message);
            }
        }

        /// <summary>The folder under the user's temp folder where drawing preview images are written; made when missing.</summary>
        public static string GetDrawingImagesTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "DrawingImages");
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
