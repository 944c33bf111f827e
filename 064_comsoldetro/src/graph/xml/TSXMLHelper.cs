/*
 * Static helpers that move attribute lists, names, IDs and type codes between graph objects and
 * DOM elements. An attribute value travels as a "type" and "value" pair of strings:
 * writeAttributeValue builds the pair from a boxed Java value, and parseAttributeValue rebuilds
 * the value from it. parseAttributes reads the element's own "attributes" child and then the
 * template registry's, orders names by their stored index, and only then copies them to the target
 * object. Names are stored as the text of a "name" child, with newlines written as "&#10;".
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.graph.xml
{

	public class TSXMLHelper : com.soldetro.util.xml.TSXMLUtilities
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object parseAttributeValue(string attrName, org.w3c.dom.Element elem)
		{
			object res = null;
			string type = parseStringAttribute("type", elem);
			string value = parseStringAttribute("value", elem);
			string typeLower = null;

			// With a null attrName, nothing is converted and the result is null.
			if (attrName != null)
			{
				// A type that is missing, empty or "string" in any case keeps the text as it is.
				// If the parsed value is null but the element still has a value attribute, the
				// result is an empty string rather than null.
				if (type == null || type.Length == 0 || string.CompareOrdinal(type.ToLower(System.Globalization.CultureInfo.InvariantCulture), "string") == 0)
				{
					if (value != null)
					{
						res = value;
					}
					else if (elem.hasAttribute("value"))
					{
						res = "";
					}
				}
				else if (value != null)
				{
					typeLower = type.ToLower(System.Globalization.CultureInfo.InvariantCulture);
					// Example: type "Integer" with value "42" matches "integer" after lowercasing
					// and becomes a java.lang.Integer of 42. An unknown type such as "float"
					// throws, and parseAttributes catches that and prints a warning.
					if (string.CompareOrdinal(typeLower, "boolean") == 0)
					{
						res = java.lang.Boolean.valueOf(value);
					}
					else if (string.CompareOrdinal(typeLower, "double") == 0)
					{
						res = new java.lang.Double((java.lang.Double.valueOf(value).doubleValue()));
					}
					else if (string.CompareOrdinal(typeLower, "integer") == 0)
					{
						res = new java.lang.Integer(value);
					}
					else if (string.CompareOrdinal(typeLower, "long") == 0)
					{
						res = new java.lang.Long(value);
					}
					else if (string.CompareOrdinal(typeLower, "byte") == 0)
					{
						res = new java.lang.Byte(value);
					}
					else
					{
						throw new java.lang.RuntimeException("Attribute " + attrName + " of type " + type + " could not be read.");
					}
				}
			}

			return res;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeAttributeValue(object obj, org.w3c.dom.Element elem)
		{
			// The type written is the short class name: "java.lang.Integer" becomes "Integer".
			// This matches parseAttributeValue's case-insensitive compare when the file is read
			// back. A string gives "String", which is read back as text.
			string typeName = java.lang.Object.instancehelper_getClass(obj).getName();
			int i = typeName.LastIndexOf('.');
			if (i > -1)
			{
				typeName = typeName.Substring(i + 1);
			}
			// Only these six value types can be written. Any other type throws before either
			// attribute is written.
			if (obj is java.lang.Boolean || obj is java.lang.Byte || obj is java.lang.Integer || obj is java.lang.Long || obj is java.lang.Double || obj is string)
			{
				writeStringAttribute("type", typeName, elem);
				writeStringAttribute("value", (obj.ToString()), elem);
			}
			else
			{
				throw new java.lang.RuntimeException("Could not write out attribute of type " + typeName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void parseAttributes(com.soldetro.util.TSAttributedObject tsao, TSAttributeXMLReader tsaxmlr, org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLReader tsxmlr)
		{
			// Values are first gathered in a scratch object and a name list. This lets the
			// element's own attributes and the template attributes be merged and ordered before
			// tsao is touched.
			com.soldetro.util.TSConcreteAttributedObject attObj = new com.soldetro.util.TSConcreteAttributedObject();
			com.soldetro.util.TSArrayList attNameArr = new com.soldetro.util.TSArrayList();

			// Attributes
			parseAttributes(attObj, attNameArr, tsaxmlr, com.soldetro.util.xml.TSXMLUtilities.findElement(elem, "attributes"));

			// Template <Attributes> element

			com.soldetro.common.TemplateRegistry tr = tsxmlr.getTemplateReader();
			if (tr != null)
			{
				// Template attributes are read after the element's own attributes, into the same
				// scratch object and name list.
				parseAttributes(attObj, attNameArr, tsaxmlr, tr.ResolveElement(elem, "attributes"));
			}

			java.util.Iterator it = attNameArr.iterator();
			while (it.hasNext())
			{
				string attName = (string)it.next();
				// Empty names are placeholders left for gaps in the index, so they are skipped.
				if (attName != null && attName.Length > 0)
				{
					tsao.setAttribute(attName, attObj.getAttributeValue(attName));
				}
			}
		}

		public static void parseName(PrinoVanObject tsgo, org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLReader tsxmlr)
		{
			// Name
			if (tsxmlr.findElement(elem, "name") != null)
			{
				// The name is set only when a "name" element is found, directly or through the
				// template. Otherwise the object's existing name is left as it is.
				tsgo.setName(parseName(elem, tsxmlr));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeAttributes(com.soldetro.util.TSAttributedObject tsao, TSAttributeXMLWriter tsaxmlw, org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLWriter tsxmlw)
		{
			java.util.List attNames = tsao.getAttributeNames();
			if (attNames != null && !attNames.isEmpty())
			{
				// index counts only the attributes that were written. It goes up only after
				// populateDOMElement succeeds, so for names a, b and c where b fails, a gets index
				// 0 and c gets index 1.
				int index = 0;
				org.w3c.dom.Element attsElem = com.soldetro.util.xml.TSXMLUtilities.createElement("attributes", elem);
				java.util.Iterator it = attNames.iterator();
				while (it.hasNext())
				{
					string attName = (string)it.next();
					object attValue = tsao.getAttributeValue(attName);
					if (attName != null && attValue != null)
					{
						org.w3c.dom.Element attElem = com.soldetro.util.xml.TSXMLUtilities.createElement("attribute", attsElem);
						tsaxmlw.setAttributedObject(tsao);
						tsaxmlw.setName(attName);
						tsaxmlw.setValue(attValue);
						tsaxmlw.setIndex(index);
						try
						{
							tsaxmlw.populateDOMElement(attElem);
							index++;
						}
						catch (java.lang.RuntimeException)
						{
							// The half-written element is removed and a warning is printed, so one
							// bad value does not stop the remaining attributes.
							attsElem.removeChild(attElem);
							com.soldetro.util.TSSystem.println("Warning: attribute " + attName + " could not be written to XML.", 2);
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeName(PrinoVanObject tsgo, org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLWriter tsxmlw)
		{
			// Name
			bool write = true;

			// A null name is skipped when the writer has no parent. For PrinoVanXMLWriter it is
			// skipped unless the parent is a PrinoVanManagerXMLWriter, and for node and edge
			// writers unless the grandparent is one. For other writer types it is written. The
			// text actually written comes from getText.
			if (tsgo.getName() == null)
			{
				if (tsxmlw.getParent() == null)
				{
					write = false;
				}
				else if (tsxmlw is PrinoVanXMLWriter)
				{
					if (!(tsxmlw.getParent() is PrinoVanManagerXMLWriter))
					{
						write = false;
					}
				}
				else if ((tsxmlw is TSNodeXMLWriter || tsxmlw is TSEdgeXMLWriter))
				{
					if (!(tsxmlw.getParent().getParent() is PrinoVanManagerXMLWriter))
					{
						write = false;
					}
				}
			}

			if (write)
			{
				writeName(tsgo.getText(), elem, tsxmlw);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string parseID(org.w3c.dom.Element elem)
		{
			return parseStringAttribute("id", elem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int parseType(org.w3c.dom.Element elem, int defaultType)
		{
			// An empty or non-numeric type falls back to defaultType. For example, "3" gives 3 and
			// "abc" gives defaultType.
			string type = elem.getAttribute("type");
			if (type != null && !java.lang.String.instancehelper_equals("", type))
			{
				try
				{
					return java.lang.Integer.parseInt(type);
				}
				catch (java.lang.Exception)
				{
				}
			}
			return defaultType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeID(string id, org.w3c.dom.Element elem)
		{
			if (id != null)
			{
				writeStringAttribute("id", id, elem);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void parseAttributes(com.soldetro.util.TSAttributedObject tsao, java.util.List attNameList, TSAttributeXMLReader tsaxmlr, org.w3c.dom.Element elem)
		{
			// Names are ordered by their index. Trace with an empty list and indices 2, 0, 1 for
			// c, a, b: c pads the list to ["", "", c], a fills slot 0, and b fills slot 1, giving
			// [a, b, c]. A slot already taken by another name makes the new name go to the end.
			if (elem != null && elem.hasChildNodes())
			{
				org.w3c.dom.NodeList attList = elem.getChildNodes();
				// maxIndex caps the padding at the current list size plus the number of child
				// nodes. A larger index is appended without any placeholders.
				int maxIndex = attNameList.size() + attList.getLength();
				for (int i = 0; i < attList.getLength(); i++)
				{
					org.w3c.dom.Node attNode = attList.item(i);
					if (attNode is org.w3c.dom.Element)
					{
						org.w3c.dom.Element attElem = (org.w3c.dom.Element) attNode;
						try
						{
							tsaxmlr.processDOMElement(attElem);
							object value = tsaxmlr.getValue();
							string name = tsaxmlr.getName();
							int index = tsaxmlr.getIndex();
							// Entries with a null name or value are neither set nor ordered.
							if (name != null && value != null)
							{
								tsao.setAttribute(name, value);
								if (index > -1 && index < attNameList.size())
								{
									if (java.lang.Object.instancehelper_equals(attNameList.get(index), ""))
									{
										attNameList.remove(index);
										attNameList.add(index, name);
									}
									else
									{
										attNameList.add(name);
									}
								}
								else
								{

									if (index <= maxIndex)
									{
										while (index > attNameList.size())
										{
											attNameList.add("");
										}
									}
									attNameList.add(name);
								}
							}
						}
						catch (java.lang.RuntimeException)
						{
							// A RuntimeException from one attribute becomes a warning, naming the
							// attribute when it has a name, and the loop goes on with the next
							// child.
							string attName = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("name", attElem);
							if (attName == null || attName.Length == 0)
							{
								com.soldetro.util.TSSystem.println("Warning: unnamed attribute could not be read from XML.", 2);
							}
							else
							{
								com.soldetro.util.TSSystem.println("Warning: attribute " + attName + " could not be read from XML.", 2);
							}
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string parseName(org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLReader tsxmlr)
		{
			string name = null;
			org.w3c.dom.Element nameElem = tsxmlr.findElement(elem, "name");
			if (nameElem != null)
			{
				// "&#10;" is turned back into a newline, undoing writeName. A null text with a
				// value attribute present gives "", so an empty name stays different from no name.
				name = com.soldetro.util.TSSystem.replace(com.soldetro.util.xml.TSXMLUtilities.parseStringValue(nameElem), "&#10;", "\n");
				if (name == null && nameElem.hasAttribute("value"))
				{
					name = "";
				}
			}

			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void writeName(string name, org.w3c.dom.Element elem, com.soldetro.util.xml.TSXMLWriter tsxmlw)
		{
			org.w3c.dom.Element nameElem = com.soldetro.util.xml.TSXMLUtilities.createElement("name", elem);
			// A null name still produces an empty name element.
			if (name != null)
			{
				com.soldetro.util.xml.TSXMLUtilities.writeValue(com.soldetro.util.TSSystem.replace(name, "\n", "&#10;"), nameElem);
			}
		}
	}

}
