/*
 * Reads pricing configuration from the application's infolog XML and from the include files that
 * the infolog lists under customizedMenus. The main infolog is loaded once, while every include
 * file is read from disk again on each call. GetVendorPriceListXmlPath searches the OnlineVendor
 * entries under OnlinePricing across all include files for one vendor's price-list path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DxAPI;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    public class InfologHelper
    {
        /// <summary>
        /// Loaded once, when the type is initialized; if the infolog cannot be read, the first use
        /// of any member of this class fails.
        /// </summary>
        private static XDocument defaultInfolog = XDocument.Load(Application.ActiveApplication.InfologPath);
        public static string GetVendorPriceListXmlPath(int vendorId)
        {
            foreach (var item in GetElementFromIncludeFiles("OnlineVendor", "OnlinePricing"))
            {
                // Returns the path of the first entry whose id matches, and an empty string when
                // none does; an id attribute that is missing or not an integer throws here.
                if (int.Parse(item.Attribute("id").Value) == vendorId)
                {
                    return item.Attribute("path").Value;
                }
            }
            return string.Empty;
        }

        public static List<XElement> GetElementFromIncludeFiles(string elementName, string parentElementName)
        {
            List<XElement> elements = new List<XElement>();

            List<XElement> includeFiles = GetElements("includeFile", "customizedMenus");
            if (includeFiles == null)
            {
                return elements;
            }
            for (int i = 0; i < includeFiles.Count; i++)
            {
                // Include file names are resolved against the parent of the favorites folder.
                // Files that do not exist are skipped without notice, and files without the parent
                // element add nothing.
                if (File.Exists(Application.ActiveApplication.FavoritesFolderPath + "..\\" + includeFiles[i].Attribute("fileName").Value))
                {
                    XDocument includeFileContent = XDocument.Load(Application.ActiveApplication.FavoritesFolderPath + "..\\" + includeFiles[i].Attribute("fileName").Value);
                    List<XElement> tempElements = GetElements(elementName, parentElementName, includeFileContent);
                    if (tempElements != null)
                    {
                        elements.AddRange(tempElements);
                    }
                }
            }
            return elements;
        }
        public static List<XElement> GetElements(string elementName, string parentElementName)
        {
            // Returns null rather than an empty list when the parent element is absent, so callers
            // must check for null.
            if (defaultInfolog.Root.Element(parentElementName) != null)
            {
                return defaultInfolog.Root.Element(parentElementName).Elements(elementName).ToList();
            }
            return null;
        }

        public static List<XElement> GetElements(string elementName, string parentElementName, XDocument infolog)
        {
            if (infolog.Root.Element(parentElementName) != null)
            {
                return infolog.Root.Element(parentElementName).Elements(elementName).ToList();
            }
            return null;
        }
    }
}
