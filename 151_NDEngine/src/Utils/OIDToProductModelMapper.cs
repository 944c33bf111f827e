/*
 * Maps a device OID to a product model name using a spreadsheet under the application's
 * DB/files/NDResources folder. The static constructor reads the file once, on first use of the
 * class, into a dictionary from the first column to the whole row; lookups then read the second
 * column.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace NDEngine.Utils
{
    public static class OIDToProductModelMapper
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Filled only by the static constructor; stays empty if loading fails.
        /// </summary>
        private static Dictionary<string, DataRow> oidToDataRow = new Dictionary<string, DataRow>();

        static OIDToProductModelMapper()
        {
            try
            {
                DataTable dataTable =
                    NDExcelReader.ParseToDataTable(
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", "files", "NDResources", "OidToProductModel.xlsx"),
                        null);
                if (dataTable?.Rows != null)
                {
                    foreach (DataRow oidToSkuRow in dataTable?.Rows)
                    {
                        string oid = oidToSkuRow[0]?.ToString();
                        // Blank OIDs are skipped, and a repeated OID keeps its first row.
                        if (!String.IsNullOrEmpty(oid) && !oidToDataRow.ContainsKey(oid))
                        {
                            oidToDataRow[oid] = oidToSkuRow;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _log?.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Returns null for an unknown OID or an empty model cell; oid must not be null, because
        /// Dictionary.TryGetValue throws on a null key.
        /// </summary>
        public static string GetProductModel(string oid)
        {
            string res = null;
            DataRow dr = null;
            if (oidToDataRow.TryGetValue(oid, out dr))
            {
                res = dr[1]?.ToString();
            }
            return res;
        }        
    }
}
