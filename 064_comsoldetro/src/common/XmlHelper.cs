using System;

namespace com.soldetro.common
{

	using Element = org.w3c.dom.Element;
	using Node = org.w3c.dom.Node;
	using NodeList = org.w3c.dom.NodeList;
	using CDATASection = org.w3c.dom.CDATASection;
	using Document = org.w3c.dom.Document;

	/// <summary>
	/// A class which provides static XML/DOM manipulation utilities. </summary>
	public class XmlHelper : java.lang.Object
	{
		/// <summary>
		/// Gets the child element with the given name, returns null
		/// if it has no child element.
		/// </summary>
		public static Element FindChildElement(Element e, string str)
		{
			Element element = null;

			NodeList nodeList = e.getChildNodes();
			for (int index = 0; index < nodeList.getLength(); index++)
			{
				Node node = nodeList.item(index);

				// Node type 1 is the DOM element type; the first match in document order wins, and
				// a null is returned if none is found.
				if (node.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE && java.lang.String.instancehelper_equals(node.getNodeName(), str))
				{
					element = (Element) node;
					break;
				}
			}

			return element;
		}

		/// <summary>
		/// Sets the attribute called name to value in the given element.
		/// </summary>
		public static void SetAttribute(string name, string value, Element e)
		{

			e.setAttribute(name, value);
		}

		/// <summary>
		/// Sets the attribute str to a int value in the given element.
		/// </summary>
		public static void SetIntAttribute(string str, int i, Element e)
		{

			SetAttribute(str, java.lang.String.valueOf(i), e);
		}

		/// <summary>
		/// Sets the attribute str to a long value in the given element.
		/// </summary>
		public static void SetLongAttribute(string str, long l, Element e)
		{
			SetAttribute(str, java.lang.String.valueOf(l), e);
		}

		/// <summary>
		/// Gets the attribute value of the given element.
		/// </summary>
		public static long GetLongAttribute(string str, Element e)
		{
			long lVal = 0;
			try
			{

				// A missing attribute comes back as an empty string, which fails to parse, so
				// absent and malformed values both read as 0 with a warning.
				lVal = java.lang.Long.parseLong(e.getAttribute(str));

			}
			catch (System.Exception)
			{

				java.lang.System.@out.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as 0");

			}
			return lVal;
		}

		/// <summary>
		/// Gets the attribute value of the given element.
		/// </summary>
		public static bool GetBoolAttribute(string str, Element e)
		{
			int iResult = 0;
			try
			{

				// Boolean.valueOf is true only for "true" in any case, so "1", "yes" or a missing
				// attribute all read as false without reaching the warning.
				iResult = java.lang.Boolean.valueOf(e.getAttribute(str)).booleanValue() == true ? 1 : 0;

			}
			catch (System.Exception)
			{

				java.lang.System.@out.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as false");

			}

			return iResult != 0 ? true : false;

		}

		/// <summary>
		/// Gets the attribute value of the given element.
		/// </summary>
		public static string GetStringAttribute(string str, Element e)
		{
			string strVal = null;
			if (e != null)
			{
				strVal = e.getAttribute(str);
				// Empty and missing attributes are treated alike and both give null, and a null
				// element also gives null.
				if (java.lang.String.instancehelper_equals(strVal, ""))
				{
					strVal = null;
				}
			}
			return strVal;
		}

		/// <summary>
		/// Returns a new element with the given name in the given element.
		/// </summary>
		public static Element AddChildElement(string str, Element e)
		{
			// The new child is created in the parent's owning document and appended as its last
			// child.
			Document document = e.getOwnerDocument();
			Element element = document.createElement(str);
			e.appendChild(element);
			return element;
		}

		/// <summary>
		/// Sets the attribute str to a boolean value in the given element.
		/// </summary>
		public static void SetBoolAttribute(string str, bool b, Element e)
		{
		    int iVal = b == true ? 1 : 0;
		    // The value is written as "true" or "false", which is the form GetBoolAttribute reads
		    // back.
		    SetAttribute(str, java.lang.String.valueOf(iVal == 0 ? false : true), e);
		}

		/// <summary>
		/// Returns the element identified by path relative to the given element.
		/// </summary>
		/// <param name="parent"> An XML node element. </param>
		/// <param name="path"> A hierarchical path relative to the element <code>parent</code>. </param>
		/// <returns> The element <code>path</code> indicates if it already exists, otherwise <code>null</code>. </returns>
		private static Element ResolvePath(Element parent, string path)
		{
			Element result = null;
			if (java.lang.String.instancehelper_startsWith(path, "/"))
			{
				// The index comes from the path without its leading slash, so it is shifted by one
				// when used on the full path.
				int index = java.lang.String.instancehelper_indexOf(java.lang.String.instancehelper_substring(path, 1), "/");
				if (index != -1)
				{
					string directed = java.lang.String.instancehelper_substring(path, 1, index + 1);
					Element newParent = FindChildElement(parent, directed);
					if (newParent != null)
					{
						// The rest keeps a leading slash only while it has more than one segment.
						string rest = java.lang.String.instancehelper_substring(path, index + 2);
						result = ResolvePath(newParent, java.lang.String.instancehelper_indexOf(rest, "/") != -1 ? "/" + rest : rest);
					}
				}
				else
				{
					// A path with a single leading slash and no further slash, such as "/x",
					// resolves to the document element whatever name follows.
					result = parent.getOwnerDocument().getDocumentElement();
				}
			}
			else
			{
				// A path without a leading slash names only a direct child, so "a/b" is looked up
				// as one child literally named "a/b".
				result = FindChildElement(parent, path);
			}
			return result;
		}

		/// <summary>
		/// Gets the attribute value of the given element.
		/// </summary>
		public static double GetDoubleAttribute(string str, Element e)
		{
			double dVal = 0.0f;
			try
			{
				// Java parsing accepts forms such as "1e3" and "NaN"; anything else, or a missing
				// attribute, reads as 0.0 with a warning.
				dVal = (double) java.lang.Double.parseDouble(e.getAttribute(str));
			}
			catch (System.Exception)
			{
				java.lang.System.@out.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as 0.0");

			}

			return dVal;
		}

		/// <summary>
		/// Gets the attribute value of the given element.
		/// </summary>
		public static int GetIntAttribute(string str, Element e)
		{
			int iVal = 0;
			try
			{
				// Text outside the int range such as "3000000000" fails to parse and reads as 0,
				// as does a missing attribute.
				iVal = java.lang.Integer.parseInt(e.getAttribute(str));
			}
			catch (System.Exception)
			{
				java.lang.System.@out.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as 0");
			}

			return iVal;
		}

		/// <summary>
		/// Creates a CDATA section with the given value and adds
		/// it to the given element.
		/// </summary>
		public static CDATASection AddCDataSection(string str, Element e)
		{
			CDATASection c3p0CData = e.getOwnerDocument().createCDATASection(str);
			e.appendChild(c3p0CData);
			return c3p0CData;
		}

		/// <summary>
		/// Sets the attribute str to a double value in the given element.
		/// </summary>
		public static void SetDoubleAttribute(string str, double d, Element e)
		{

			SetAttribute(str, java.lang.String.valueOf((double) d), e);
		}

		/// <summary>
		/// Sets the value attribute of the given element.    
		/// </summary>
		public static void SetValue(string str, Element e)
		{
			SetAttribute("value", str, e);
		}

		/// <summary>
		/// Gets the value attribute of the given element.
		/// </summary>
		public static string GetValue(Element e)
		{

			return GetStringAttribute("value", e);
		}

		/// <summary>
		/// Reads the value attribute of the given element.    
		/// </summary>
		public static double GetDoubleValue(Element e)
		{

			return GetDoubleAttribute("value", e);
		}

		/// <summary>
		/// Gets the value attribute of the given element.
		/// </summary>
		public static bool GetBoolValue(Element e)
		{

			return GetBoolAttribute("value", e);
		}

		/// <summary>
		/// Gets the value attribute of the given element.
		/// </summary>
		public static int GetIntValue(Element e)
		{
			return XmlHelper.GetIntAttribute("value", e);
		}

		/// <summary>
		/// Reads the value attribute of the given element.    
		/// </summary>
		public static long GetLongValue(Element e)
		{

			return GetLongAttribute("value", e);
		}

		/// <summary>
		/// Returns the direct child CDATA node of the given element.
		/// </summary>
		/// <param name="e"> An XML node element possibly with a CDATA section as one of its child nodes. </param>
		/// <returns> The CDATA section node, if any, otherwise <code>null</code>. </returns>
		public static CDATASection GetCDataSection(Element e)
		{

			CDATASection c3p0Child = null;

			NodeList nodeList = e.getChildNodes();
			for (int index = 0; index < nodeList.getLength(); index++)
			{
				Node node = nodeList.item(index);
				// Only a direct CDATA child is returned, the first one if there are several, and
				// nested sections are not searched.
				if (node is CDATASection)
				{
					c3p0Child = (CDATASection) node;
					break;
				}
			}

			return c3p0Child;
		}

		/// <summary>
		/// Returns the element identified by the given path relative to the document element.
		/// </summary>
		public static Element FindElement(Document d, string str)
		{
			return ResolvePath(d.getDocumentElement(), str);
		}

		/// <summary>
		/// Returns a list of all child nodes with the given name.
		/// </summary>
		/// <param name="e">  Container element. </param>
		/// <param name="str"> Child name.
		/// </param>
		/// <returns> The <code>List</code> of child nodes with the given name. </returns>
		public static java.util.List GetChildElements(string str, Element e)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			NodeList nodeList = e.getChildNodes();
			for (int index = 0; index < nodeList.getLength(); index++)
			{
				Node node = nodeList.item(index);
				// Matches are kept in document order, and an element with no match gives an empty
				// list, not null.
				if (node is Element && java.lang.String.instancehelper_equals(node.getNodeName(), str))
				{
					((java.util.List) linkedList).@add(node);
				}
			}

			return linkedList;
		}
	}

}
