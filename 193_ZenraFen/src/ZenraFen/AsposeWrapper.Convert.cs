using System;
using System.IO;
using Aspose.Cells;
using JalreTix;

namespace ZenraFen
{
    /// <summary>
    /// File conversions the import and the custom report wizard ask for: a CSV file into an Excel
    /// workbook (134 ObteTor), an Excel 97-2003 template into the Open XML template format (133).
    /// </summary>
    public partial class AsposeWrapper
    {
        /// <summary>Writes the CSV file's rows as an Excel 97-2003 workbook; false when it cannot be read or written.</summary>
        public static bool ConvertCsvToExcel(string csvFilePath, string excelFilePath)
        {
            try
            {
                SetLicense();
                var wb = new Workbook(csvFilePath, new LoadOptions(LoadFormat.Csv));
                wb.Save(excelFilePath, SaveFormat.Excel97To2003);
                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger?.WriteError(ex);
                return false;
            }
        }

        /// <summary>Saves the .xlt template beside it as .xltx and points the path at the new file.</summary>
        public static void ConvertXltToXltx(ref string templatePath)
        {
            SetLicense();
            string xltxPath = Path.ChangeExtension(templatePath, ".xltx");
            new Workbook(templatePath).Save(xltxPath, SaveFormat.Xltx);
            templatePath = xltxPath;
        }
    }
}
