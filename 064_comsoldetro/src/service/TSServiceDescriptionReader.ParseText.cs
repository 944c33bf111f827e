using org.w3c.dom;

namespace com.soldetro.service
{
	public partial class TSServiceDescriptionReader
	{
		/// <summary>
		/// The description text of an element of the description document: its CDATA section, or
		/// else its own text, trimmed; an element without text gives "".
		/// </summary>
		private static string parseText(Element element)
		{
			return com.soldetro.util.preference.TSPreferenceDescriptionHeaderReader.ElementText(element);
		}
	}
}
