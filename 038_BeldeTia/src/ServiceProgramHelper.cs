/*
 * Loads a program mapping XML file and returns a dictionary from each programMapping element's
 * GSP_PROGRAM_NAME to its GSP_PROGRAM_DESCRIPTION. It returns null when the file does not exist or
 * cannot be loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;


namespace BeldeTia
{
    /// <summary>
    /// This class serves using program mapping for harvest from live mode to dev+lab+stage mode. (DEQ#3027555)
    /// </summary>
    public class ServiceProgramHelper
    {
        public static Dictionary<string, string> GetServiceMapping(string path = null)
        {
            if (path == null)
            {
                // With no path given, the file is looked up under db\files\CISCO\COMMON next to
                // the executing assembly.
                path = $@"{new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName}\db\files\CISCO\COMMON\programMapping.xml";
            }

            if (File.Exists(path) == false)
            {
                return null;
            }

            try
            {
                XDocument document = XDocument.Load(path);
                if (document != null)
                {
                    var mapping = new Dictionary<string, string>();

                    var programMappingElements = document.Descendants("programMapping");
                    foreach (var oneProgramMapping in programMappingElements)
                    {
                        try
                        {
                            // An element missing either child throws and is skipped by the empty
                            // catch; a repeated program name keeps the last description.
                            mapping[oneProgramMapping.Element("GSP_PROGRAM_NAME").Value] = oneProgramMapping.Element("GSP_PROGRAM_DESCRIPTION").Value;
                        }
                        catch
                        {
                        }
                    }

                    return mapping;
                }
            }
            catch
            {
            }

            // Reached when loading or parsing the document throws.
            return null;
        }
    }
}
