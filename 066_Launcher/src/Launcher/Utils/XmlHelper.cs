/*
 * Reads one attribute value from an XML file or from a document that is already loaded, and
 * returns null instead of throwing when the file is missing or any step fails. The path overload
 * checks that the file exists, loads it, and passes the document to the XDocument overload. That
 * overload searches the whole tree and returns the value from the first matching element. Results
 * and failures are written to the class logger.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using log4net;

namespace Launcher.Utils
{
    public static class XmlHelper
    {
        // 用來取得 logger 的
        private static readonly ILog _log =
        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public const string XML_ELEMENT_FILES_DATA_INFO = "Files";
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public static string ExtractValueFromXMLFile(string configFile, string element, string attribute)
        {
            if (File.Exists(configFile) == false)
            {
                _log.ErrorFormat("File:{0} is not exist.", configFile);
                return null;
            }
            try
            {
                // DTDs are parsed but there is no resolver, so external DTD files and entities are
                // not fetched.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(configFile, settings))
                {
                    XDocument xDoc = XDocument.Load(reader);
                    // The using block closes the file once the document has been fully built and
                    // searched.
                    return ExtractValueFromXMLFile(xDoc, element, attribute);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Get value from xml file:{0}, element:{1}, attribute:{2}, failed. Exception:{3}.",
                    configFile, element, attribute, ex);
                return null;
            }
        }

        public static string ExtractValueFromXMLFile(XDocument xDoc, string element, string attribute)
        {
            try
            {
                // Elements are scanned in document order and the first one named element that has
                // attribute wins. For example, with two Files elements carrying Version="1" and
                // Version="2", this returns "1". If nothing matches, FirstOrDefault gives null.
                var value = xDoc.Descendants(element).Where(node => node.HasAttributes && node.Attribute(attribute) != null)
                    .Select(node => node.Attribute(attribute).Value).FirstOrDefault();
                // This is logged even when no element matched and value is null.
                _log.InfoFormat("Return value:{0} , element:{1}, attribute:{2}.", value, element, attribute);
                return value;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Get value from xml element:{0}, attribute:{1}, failed. Exception:{2}.",
                    element, attribute, ex);
                // Any failure, such as a null document, is reported as null, which looks the same
                // to the caller as finding no match.
                return null;
            }
        }
    }
}
