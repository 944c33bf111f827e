/*
 * Loads service-level duration limits from an XML file into a dictionary keyed by the SERVICELEVEL
 * text, with MINDURATION and MAXDURATION parsed as integer bounds. Only durationMapping elements
 * are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace BeldeTia
{
    public class DurationRange
    {
        public int Min { get; set; }
        public int Max { get; set; }
    }

    public class DurationRangeHelper
    {
        public static Dictionary<string, DurationRange> GetDurationRange(string path = null)
        {
            if (path == null)
            {
                // With no path given, the file is looked up under db\files\CISCO\COMMON next to
                // the executing assembly.
                path = String.Format("{0}\\db\\files\\CISCO\\COMMON\\durationMapping.xml", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName);
            }
            // Any load or parse failure of the whole file returns null. A file with no
            // durationMapping elements gives an empty dictionary instead.
            try
            {
                XDocument doc = XDocument.Load(path);
                if (doc != null)
                {
                    var dic = new Dictionary<string, DurationRange>();
                    foreach (var xmlDurationItem in doc.Descendants("durationMapping"))
                    {
                        // An entry with a missing element or a non-integer bound is skipped, and a
                        // repeated service level overwrites the earlier entry.
                        try
                        {
                            DurationRange durationItem = new DurationRange
                            {
                                Min = Convert.ToInt32(xmlDurationItem.Element("MINDURATION").Value),
                                Max = Convert.ToInt32(xmlDurationItem.Element("MAXDURATION").Value)
                            };
                            dic[xmlDurationItem.Element("SERVICELEVEL").Value] = durationItem;
                        }
                        catch { }
                    }
                    return dic;
                }
            }
            catch { }
            return null;
        }
    }
}
