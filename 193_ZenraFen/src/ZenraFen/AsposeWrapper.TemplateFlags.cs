using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalreTix;

namespace ZenraFen
{
    /// <summary>The report template flags the host asks for (065 GetReportTemplateFlags).</summary>
    public partial class AsposeWrapper
    {
        /// <summary>
        /// Each flag the map names takes the value of the template cell defined under that name; a flag the
        /// template does not name keeps its value. Nothing changes when the template is missing or unreadable.
        /// </summary>
        public static void GetReportTempalteFlags(string templatePath, Dictionary<string, string> flags)
        {
            if (flags == null || flags.Count == 0 || string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
                return;
            try
            {
                Aspose.Cells.NameCollection names = new Aspose.Cells.Workbook(templatePath).Worksheets.Names;
                foreach (string flag in flags.Keys.ToList())
                {
                    Aspose.Cells.Range range = names[flag]?.GetRange();
                    if (range != null)
                        flags[flag] = range.Worksheet.Cells[range.FirstRow, range.FirstColumn].StringValue;
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger?.WriteError("Template not read: " + ex.Message);
            }
        }
    }
}
