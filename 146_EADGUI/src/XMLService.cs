/*
 * Returns the first element with the given tag name, or null when the document is null or no
 * element matches.
 */
using System.Xml;

namespace EADGUI
{
	public class XmlService
	{
		// Methods to read a xml files contents.
		public static XmlNode GetElementByTagName(XmlDocument doc, string nodeName)
		{

			if(doc == null)
				return null;
				
			XmlNodeList elementList = doc.GetElementsByTagName(nodeName);
			
			if(elementList == null)
				return null;

            if(elementList.Count == 0)
                return null;

			return elementList.Item(0);
		}
	}
}
