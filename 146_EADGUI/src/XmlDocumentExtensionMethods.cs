/*
 * Adds an extension that writes a trimmed attribute onto an XML node, doing nothing when the value
 * is null or blank.
 */
using System;
using System.Linq;
using System.Xml;

namespace EADGUI
{
	public static class XmlDocumentExtensionMethods
	{
		public static void CreateAttribute(this XmlNode node, String name, Object value)
		{
			string strVal = (value == null) ? "" : value.ToString().Trim();
			if (String.IsNullOrEmpty(strVal))
				return;

			XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
			attribute.Value = strVal;
			node.Attributes.Append(attribute);
		}
	}
}
