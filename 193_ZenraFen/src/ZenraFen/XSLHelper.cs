/*
 * Applies an XSLT stylesheet, loaded from a file, to an XML string and returns the result or
 * writes it to a file. TransformToFile and Transform1 both delegate to Transform; they return true
 * only when it completes, because its exceptions propagate. The stylesheet is loaded and compiled
 * again on every call.
 */
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
namespace ZenraFen
{
    public class XSLHelper
    {
        public static bool TransformToFile(string xslFile, string xmlStr, string htmlFile)
        {
            var htmlStr = Transform(xslFile, xmlStr);
            // Encoding.UTF8 makes WriteAllText start the file with a byte order mark.
            File.WriteAllText(htmlFile, htmlStr, Encoding.UTF8);
            return true;
        }
        public static bool Transform1(string xslFile, string xmlStr, ref string res)
        {
            res = Transform(xslFile, xmlStr);
            return true;
        }

        public static string Transform(string xslFile, string xmlStr)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xslFile);
            using (StringReader sr = new StringReader(xmlStr))
            {
                XPathDocument xdoc = new XPathDocument(sr);
                using (var htmlOutput = new StringWriter())
                {
                    var settings = xslt.OutputSettings.Clone();
                    // Keeps the stylesheet's own output settings, but writes URI attributes in
                    // HTML output without percent-escaping them.
                    settings.DoNotEscapeUriAttributes = true;
                    using (XmlWriter writer = XmlWriter.Create(htmlOutput, settings))
                    {
                        xslt.Transform(xdoc, null, writer, null);
                        return htmlOutput.ToString();
                    }
                }
            }
        }
    }
}
