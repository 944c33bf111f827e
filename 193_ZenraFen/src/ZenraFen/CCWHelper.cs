/*
 * Writes a country name and code into an XML file named by COUNTRY_INFO_FILE_NAME under a base
 * folder, building the document node by node with XmlDocument.
 */
using System.Xml;

namespace ZenraFen
{
    class CCWHelper
    {
        public const string COUNTRY_INFO_FILE_NAME = "CountryInfo.xml";
        public static bool SetCountryInfoValues(string countryName, string countryCode)
        {
            string appPath = @""; 

            // With no base folder path, nothing is built or saved, and false tells the caller the
            // values were not stored.
            if (string.IsNullOrEmpty(appPath)) return false;

            XmlDocument doc = new XmlDocument();
            // The declaration is appended before the root element so that it heads the saved file.
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(docNode);

            XmlNode productsNode = doc.CreateElement("CountryInfo");
            doc.AppendChild(productsNode);

            XmlNode countryNameNode = doc.CreateElement("Name");

            countryNameNode.AppendChild(doc.CreateTextNode(countryName));
            productsNode.AppendChild(countryNameNode);

            XmlNode countryCodeNode = doc.CreateElement("Code");

            countryCodeNode.AppendChild(doc.CreateTextNode(countryCode));
            productsNode.AppendChild(countryCodeNode);

            // The file name is joined by plain concatenation, so the base path must already end
            // with a separator.
            doc.Save(appPath + COUNTRY_INFO_FILE_NAME);

            return true;
        }

    }
}
