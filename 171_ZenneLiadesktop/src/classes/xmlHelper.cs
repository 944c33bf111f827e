/*
 * Wraps XmlDocument loading and saving. Load and LoadXml create a document when the ref argument
 * is null and hand the new one back through it. Save needs an existing document.
 */
using ZenneLia.desktop.interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace ZenneLia.desktop.classes
{
  [ExcludeFromCodeCoverage]
    public class XmlHelper : IXmlHelper
    {
        public void Load(string xmlFilePath, ref XmlDocument xDoc)
        {
            if (xDoc == null)
                xDoc = new XmlDocument();
            xDoc.Load(xmlFilePath);
        }

        public void Save(string xmlFilePath, ref XmlDocument xDoc)
        {
            xDoc.Save(xmlFilePath);
        }

        public void LoadXml(string xml, ref XmlDocument xDoc)
        {
            if (xDoc == null)
                xDoc = new XmlDocument();
            xDoc.LoadXml(xml);
        }
    }
}
