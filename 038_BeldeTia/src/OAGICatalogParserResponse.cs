/*
 * Reads a deserialized ShowCatalog response and turns its first catalog's lines into a map from
 * item ID to related hardware product ID. Parse extracts the lines, and GetServiceToProductMapping
 * filters, groups and looks them up.
 */
using BeldeTia.CatalogAPI.Response;
using System.Collections.Generic;
using System.Linq;
using static BeldeTia.CatalogAPI.Response.CatalogResponseData;

namespace BeldeTia
{
    public class OAGICatalogParserResponse
    {
        /// <summary>
        /// A null response gives null; catalogs after the first are ignored.
        /// </summary>
        public static IEnumerable<CatalogLineType> Parse(ShowCatalogType response)
        {
            if (response == null)
            {
                return null;
            }

            return response.DataArea.Catalog.FirstOrDefault()
                .CatalogLine;
        }

        public static Dictionary<string, string> GetServiceToProductMapping(ShowCatalogType response)
        {
            var parsedData = Parse(response);
            if (parsedData == null)
                return null;

            Dictionary<string, string> result = new Dictionary<string, string>();

            // A line needs Item, ID, Classification and Extension all non-null; lines sharing an
            // item ID fall into one group.
            var grouped = parsedData.Where(cur => cur.Item != null && cur.Item.ID != null && cur.Item.Classification != null && cur.Item.Extension != null).GroupBy(cur => cur.Item.ID.Value , cur => cur);

            foreach (var currentGroup in grouped)
            {
                var firstItem = currentGroup.FirstOrDefault();
                
                if (firstItem != null)
                {
                    // Only the group's first line and its first extension with IDs are read, so
                    // two lines for A, the first holding RelatedHardwareProduct H1, give A mapped
                    // to H1.
                    var extension = firstItem.Item.Extension.FirstOrDefault(cur => cur.ID != null);
                    
                    if (extension != null)
                    {
                        var idValue = extension.ID.FirstOrDefault(cur => cur.typeCode == "RelatedHardwareProduct");
                        if(idValue != null && !string.IsNullOrEmpty(idValue.Value))
                        {
                            result[currentGroup.Key] = idValue.Value;
                        }
                    }
                }
            }

            return result;
        }

    }
}
