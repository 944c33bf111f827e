using org.w3c.dom;

namespace com.soldetro.util.preference
{
	public partial class TSPreferenceDescriptionHeaderReader
	{
		/// <summary>
		/// The description text of an element of the description file: its CDATA section, or else
		/// its own text, trimmed; an element without text gives "".
		/// </summary>
		protected internal static string GetDescriptionText(Element element)
		{
			return ElementText(element);
		}

		internal static string ElementText(Element element)
		{
			CDATASection cdata = com.soldetro.util.xml.TSXMLUtilities.findCDATASection(element);
			if (cdata != null)
			{
				return java.lang.String.instancehelper_trim(cdata.getData());
			}
			java.lang.StringBuilder text = new java.lang.StringBuilder();
			NodeList children = element.getChildNodes();
			for (int i = 0; i < children.getLength(); i++)
			{
				if (children.item(i) is Text)
				{
					text.append(((Text)children.item(i)).getData());
				}
			}
			return java.lang.String.instancehelper_trim(text.toString());
		}
	}
}
