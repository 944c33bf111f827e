// Stand-in for Aspose.Cells: a workbook loaded from a CSV file (LoadOptions with LoadFormat.Csv: one sheet named after
// the file, numbers read as numbers), and a workbook saved as Excel 97-2003, which ClosedXML cannot write: the file
// takes the Open XML workbook under the name given, as the Excel stand-in (stubs/Excel) reads it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum LoadFormat { Auto, Csv, Xlsx }

    public class LoadOptions
    {
        public LoadOptions() : this(LoadFormat.Auto) { }
        public LoadOptions(LoadFormat loadFormat) { LoadFormat = loadFormat; }
        public LoadFormat LoadFormat { get; }
    }

    public partial class Workbook
    {
        public Workbook(string fileName, LoadOptions options)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Could not find file.", fileName);
            // Only LoadFormat.Csv reads the file as text here; Auto or null always opens it as
            // Open XML through ClosedXML, whereas Aspose.Cells detects the file's format itself.
            if (options == null || options.LoadFormat != LoadFormat.Csv)
                Book = new XLWorkbook(fileName);
            else
            {
                Book = new XLWorkbook();
                IXLWorksheet sheet = Book.AddWorksheet(Path.GetFileNameWithoutExtension(fileName));
                int row = 1;
                foreach (List<string> fields in ReadCsv(File.ReadAllText(fileName)))
                {
                    for (int c = 0; c < fields.Count; c++)
                    {
                        double number;
                        if (double.TryParse(fields[c], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            sheet.Cell(row, c + 1).Value = number;
                        else
                            sheet.Cell(row, c + 1).Value = fields[c];
                    }
                    row++;
                }
            }
            FileName = fileName;
            Worksheets = new WorksheetCollection(this);
        }

        // Comma-separated lines; a quoted field may hold commas, line breaks and doubled quotes.
        private static IEnumerable<List<string>> ReadCsv(string text)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch != '"') field.Append(ch);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { fields.Add(field.ToString()); field.Clear(); }
                else if (ch == '\n' || ch == '\r')
                {
                    if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    fields.Add(field.ToString()); field.Clear();
                    yield return fields;
                    fields = new List<string>();
                }
                else field.Append(ch);
            }
            if (field.Length > 0 || fields.Count > 0) { fields.Add(field.ToString()); yield return fields; }
        }

        /// <summary>
        /// The bytes are always Open XML whatever name or format is asked for, unlike Aspose.Cells,
        /// which writes the binary .xls format for Excel 97-2003.
        /// </summary>
        private void SaveAsOpenXml(string fileName)
        {
            foreach (Worksheet sheet in Worksheets.Sheets) sheet.Validations.Apply();
            using (var stream = new MemoryStream())
            {
                Book.SaveAs(stream);
                File.WriteAllBytes(fileName, stream.ToArray());
            }
        }
    }
}
