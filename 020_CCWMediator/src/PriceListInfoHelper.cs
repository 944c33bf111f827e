/*
 * Maps price list IDs to names. The map is read once from an XML file under the executing
 * assembly's directory, when the class is first used, and the single instance is shared through
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace CCWMediator
{
    using System.Reflection;
    using System.Xml.Linq;

    public  class PriceListInfoHelper
    {
        static PriceListInfoHelper s_instance = new PriceListInfoHelper(LoadMap());

        public static PriceListInfoHelper Instance
        {
            get
            {
                return s_instance;
            }
        }

        static Dictionary<string, string> LoadMap()
        {
            try
            {
                // The file path is fixed relative to the assembly folder. Any exception while
                // loading the file or reading its elements is traced and leaves the map null.
                XDocument loaded =
                    XDocument.Load(
                        new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName+ @"\db\files\CISCO\Common\CISCO_VS_PRICELISTS.xml");
                if (loaded != null)
                {
                    Dictionary<string, string> instance = new Dictionary<string, string>();
                    // Price_x0020_Lists elements are matched at any depth of the document.
                    IEnumerable<XElement> all = loaded.Descendants("Price_x0020_Lists").Select(elem => elem);
                    if (all != null)
                    {
                        foreach (XElement current in all)
                        {
                            string plId = current.Element("PRICE_LIST_ID").Value;
                            string plName = current.Element("PRICE_LIST_NAME").Value;
                            // Each matched element supplies one ID and name pair. A repeated ID
                            // keeps the last name read.
                            instance[plId] = plName;
                        }

                        return instance;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e);
            }

            return null;
        }

        Dictionary<string, string> map = null;
        private PriceListInfoHelper(Dictionary<string, string> inMap)
        {
            this.map = inMap;
        }

        public string GetPriceListName(string plID)
        {
            // A null map, left by a failed load, makes every lookup return an empty string, the
            // same as an unknown ID.
            if (map == null)
            {
                return string.Empty;
            }

            string retVal = string.Empty;
            if (this.map.TryGetValue(plID, out retVal))
            {
                return retVal;
            }

            return string.Empty;
        }
    }
}
