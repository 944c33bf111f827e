using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace PriceListSelectionDataAccess
{
    /// <summary>
    /// A user price list in a workbook: Sheet1, whose first row names the columns CatalogNumber,
    /// UserCataLogNumber, UserDescription and UserPrice.
    /// </summary>
    internal static class ExcelPriceSheet
    {
        private static readonly string[] Columns = { "CatalogNumber", "UserCataLogNumber", "UserDescription", "UserPrice" };

        /// <summary>
        /// The distinct rows that have a catalog number, each with the given vendor, Discountable flag
        /// and PL_ID. Cells are read as text (numbers in invariant form).
        /// </summary>
        internal static DbDataReader Read(string excelPath, string vendor, bool discountable, int plId)
        {
            DataTable table = new DataTable("Sheet1$");
            foreach (string column in Columns)
                table.Columns.Add(column, typeof(string));
            table.Columns.Add("Vendor", typeof(string));
            table.Columns.Add("Discountable", typeof(bool));
            table.Columns.Add("PL_ID", typeof(int));

            using (XLWorkbook workbook = new XLWorkbook(excelPath))
            {
                IXLWorksheet sheet = workbook.Worksheet("Sheet1");
                IXLRow header = sheet.FirstRowUsed();
                int[] cells = Columns.Select(name => header.CellsUsed().First(c => string.Equals(c.GetString().Trim(), name, System.StringComparison.OrdinalIgnoreCase)).Address.ColumnNumber).ToArray();
                foreach (IXLRow row in sheet.RowsUsed().Where(r => r.RowNumber() > header.RowNumber()))
                {
                    object[] values = cells.Select(c => (object)Text(row.Cell(c)) ?? System.DBNull.Value).Concat(new object[] { vendor, discountable, plId }).ToArray();
                    if (string.IsNullOrEmpty(values[0] as string))
                        continue;
                    if (!table.Rows.Cast<DataRow>().Any(r => r.ItemArray.SequenceEqual(values)))
                        table.Rows.Add(values);
                }
            }
            return table.CreateDataReader();
        }

        private static string Text(IXLCell cell)
        {
            if (cell.IsEmpty())
                return null;
            return cell.Value.IsNumber ? cell.Value.GetNumber().ToString(CultureInfo.InvariantCulture) : cell.GetString();
        }
    }
}
