/*
 * Looks up a product ID by name in the library database opened from the connection string. It
 * returns 0 when the name is empty, when the query yields no table, or when no row matches.
 */
using Solbetia.DX.DAL.Utils;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solbetia.WpfControls.Utils
{
    public class AnalyzerUtils
    {
        public static int GetDeviceProductId(string libraryConnectionString, string productName)
        {
            if (string.IsNullOrEmpty(productName)) return 0;
            var productNames = new List<string> { productName };
            var productId = 0;
            using (var library = LibraryDbAccess.GetLibrary(libraryConnectionString))
            {
                var dt = library.Query_GetProductId(productNames);
                if (dt == null) return 0;

                dt.AsEnumerable().ToList().ForEach(row =>
                {
                    // Apostrophes are stripped before comparing, so a name passed quoted for the
                    // query, such as 'AB12', matches a row named AB12. If several rows match, the
                    // last one's ID wins.
                    if (productName.Replace("'", string.Empty).Equals(row.Field<string>("PRODUCT_Name")))
                        productId = row.Field<int>("PRODUCT_ID");
                });
            }
            return productId;
        }
    }
}
