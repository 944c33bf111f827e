/*
 * Reads endpoint URLs and a timeout from an XML file stored under db\files\common next to the
 * executing assembly. GetEndPoint finds the first element named for the requested endpoint kind
 * anywhere in the document and returns its url attribute. GetTimeOut reads a timeOut element under
 * the root. Missing files, elements or values turn into a false result or the -1 default, not
 * thrown exceptions.
 */
using DravoVex.Client.interfaces;
using static RenveRix.common.Consts;
using JalreTix;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace DravoVex.Client.classes
{
    public class DravoVexXmlHelper : IDravoVexXmlHelper
    {
        /// <summary>
        /// Minus one millisecond is the value HttpClient treats as an infinite timeout.
        /// </summary>
        private const int DEFAULT_TIMEOUT = -1;
        public bool GetEndPoint(string xmlPath, DravoVexConsts.EndPointItem endPointName, ref string endPointUrl, ref string errMsg, ref ReturnCode rc)
        {
            // Preset so that every false return carries ErrorUnknown.
            rc = ReturnCode.ErrorUnknown;

            try
            {
                if (string.IsNullOrEmpty(xmlPath))
                {
                    rc = ReturnCode.ErrorUnknown;
                    return false;
                }

                // Example: with the assembly in C:\app and an xmlPath of dx.xml, the file read is
                // C:\app\db\files\common\dx.xml.
                string fullXmlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\db\\files\\common\\" + xmlPath;
                if (!File.Exists(fullXmlPath))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("File " + fullXmlPath + " not exist");
                    rc = ReturnCode.ErrorUnknown;
                    return false;
                }

                string matchTagName = DravoVexConsts.DravoVexXml.GetEndPointTagName(endPointName);
                // Descendants searches every depth. The file is loaded once here, but the
                // selection runs again for each ToList below.
                var urls = from ex in XDocument.Load(fullXmlPath).Descendants(matchTagName)
                           select new
                           {
                               // An element without the url attribute throws
                               // NullReferenceException here, which is reported as ErrorUnknown.
                               Value = ex.Attribute(DravoVexConsts.DravoVexXml.UrlAttributeName).Value
                           };

                if (urls == null || urls.ToList().Count == 0)
                {
                    rc = ReturnCode.ErrorUnknown;
                    return false;
                }

                // With several matching elements, the first in document order wins.
                endPointUrl = urls.ToList()[0].Value;
                ElterixLogger.Instance.DefaultLogger.WriteInfo("URL: " + endPointUrl);

                return true;
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message);
                rc = ReturnCode.ErrorUnknown;
                return false;
            }
        }

        /// <summary>
        /// Returns the integer text of the root's timeOut child, e.g. 30000. A non-number, a
        /// missing element or file, or an empty name gives -1.
        /// </summary>
        public int GetTimeOut(string xmlPath)
        {
            int timeOut = DEFAULT_TIMEOUT;
            try
            {
                if (string.IsNullOrEmpty(xmlPath))
                {
                    return timeOut;
                }

                string fullXmlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\db\\files\\common\\" + xmlPath;
                XmlDocument doc = new XmlDocument();
                doc.Load(fullXmlPath);

                if (!int.TryParse(doc.DocumentElement.SelectSingleNode("timeOut").InnerText, out timeOut))
                    timeOut = DEFAULT_TIMEOUT;
                return timeOut;
            }
            catch (Exception)
            {
                return timeOut;
            }
        }
    }
}
