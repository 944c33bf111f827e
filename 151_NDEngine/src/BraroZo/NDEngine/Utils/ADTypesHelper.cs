/*
 * Reads AD_TYPES_DATA_TABLE.xml from the MIBs map directory once, in the static constructor, into
 * a map keyed by TypeIndex, and answers lookups from it. If the file does not exist, the map stays
 * null and every lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace BraroZo.NDEngine.Utils
{
    public class ADTypeNode
    {
        public string Type { get; set; }
        public string Description { get; set; }
    }
    public class ADTypesHelper
    {
        private static Dictionary<string, ADTypeNode> s_NodesMap;

        static ADTypesHelper()
        {
            string filePath = Path.Combine(global::NDEngine.Utils.GeneralUtils.GetMIBSMAPDirectoryPath(),
                                           "AD_TYPES_DATA_TABLE.xml");
            if (File.Exists(filePath))
            {
                s_NodesMap = XDocument.Load(filePath)
                                ?.Descendants("AD_TYPES_DATA_TABLE")
                              ?.GroupBy(cur => cur.Element("TypeIndex")?.Value)
                              ?.Where(cur=>cur.Key != null)
                              ?.ToDictionary(cur=>cur.Key, cur=>cur?.Select(cur1=>new ADTypeNode {
                                        Description = cur1.Element("Description")?.Value,
                                        Type = cur1.Element("Lan_x002F_Wan")?.Value
                                    })?.FirstOrDefault());
            }
        }
        public static ADTypeNode GetDTypeNode(string key)
        {
            ADTypeNode retVal = null;
            s_NodesMap?.TryGetValue(key, out retVal);
            return retVal;
        }
    }
}
