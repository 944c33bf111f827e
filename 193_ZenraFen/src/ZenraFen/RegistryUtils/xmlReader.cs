using System.IO;
using System.Xml;

namespace ZenraFen.RegistryUtils
{
    /// <summary>
    /// Reads the registry XML file written by xmlWriter.
    /// </summary>
    class xmlReader
    {
        //
        //Function: open
        //
        //Purpose:
        //  Loads the file and returns its root element
        //
        public XmlElement open(string strPath)
        {
            var doc = new XmlDocument { XmlResolver = null };
            using (FileStream stream = File.OpenRead(strPath))
                doc.Load(stream);
            return doc.DocumentElement;
        }
    }
}
