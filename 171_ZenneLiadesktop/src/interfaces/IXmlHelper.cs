/*
 * Declares loading an XmlDocument from a file path or string, and saving one to a file.
 */
using System.Xml;

namespace ZenneLia.desktop.interfaces
{
    public interface IXmlHelper
    {
        void Load(string xmlFilePath, ref XmlDocument xDoc);

        void LoadXml(string xml, ref XmlDocument xDoc);

        void Save(string xmlFilePath, ref XmlDocument xDoc);
    }
}
