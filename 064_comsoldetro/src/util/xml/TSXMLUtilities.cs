namespace com.soldetro.util.xml
{
	
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	
	using TSList = com.soldetro.common.ObjectLinkedList;
	
	/// <summary> This class contains XML utility methods.</summary>
	[SourceFile(null)]
	public class TSXMLUtilities:java.lang.Object
	{
	    /// <summary> Find the element with matching name (non-recursive).</summary>
		/// <param name="e">element within which to find an element with a matching name.
		/// </param>
		/// <param name="str">element name to match against.
		/// </param>
		/// <returns> the Element in element e with the element name.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.w3c.dom.Element findElement(org.w3c.dom.Element e, System.String str)
		{
			org.w3c.dom.NodeList node = e.getChildNodes();
			
			for (int i = 0; i < node.getLength(); i++)
			{
				org.w3c.dom.Node item = node.item(i);
				
				// Only direct children are checked, and the first element in document order wins.
				// Text and comment nodes are skipped even when their name matches.
				if (item.getNodeType() == org.w3c.dom.Node__Fields.ELEMENT_NODE && item.getNodeName().Equals(str))
				{
					return (org.w3c.dom.Element) item;
				}
			}

			// Null means no child element has that name.
			return null;
		}
		
		/// <summary> Retrieve all of the children nodes which are named with 'str'.</summary>
		/// <param name="e">the Element to retrieve the children from.
		/// </param>
		/// <param name="str">the name to retrieve.
		/// </param>
		/// <returns> A TSList containing all of the children of 'e' with the name
		/// 'str'.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static java.util.List getChildrenByName(System.String str, org.w3c.dom.Element e)
		{
			// The result keeps document order and may be empty, but never null.
			TSList tslist = new TSList();
			
			org.w3c.dom.NodeList node = e.getChildNodes();
			
			for (int i = 0; i < node.getLength(); i++)
			{
				org.w3c.dom.Node item = node.item(i);
				
				if (item is org.w3c.dom.Element && item.getNodeName().Equals(str))
				{
					tslist.add(item);
				}
			}
			
			return tslist;
		}
		
		/// <summary> Read string value</summary>
		/// <param name="e">the Element to retrieve the Attribute from.
		/// </param>
		/// <param name="str">the name to retrieve from from the Attribute
		/// </param>
		/// <returns> A string value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static System.String parseStringAttribute(System.String str, org.w3c.dom.Element e)
		{
			System.String s = null;
			
			// A null element gives null instead of throwing.
			if (e != null)
			{
				s = e.getAttribute(str);
				// A missing attribute comes back from DOM as an empty string. It is mapped to
				// null, so an empty value and a missing one look the same.
				if (s.Equals(""))
				{
					s = null;
				}
			}
			return s;
		}
		
		/// <summary> Create an element with name str, as child to element e</summary>
		/// <param name="e">the parent Element to create name for.
		/// </param>
		/// <param name="str">the name of the element.
		/// </param>
		/// <returns> A new child element e with name str.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.w3c.dom.Element createElement(System.String str, org.w3c.dom.Element e)
		{
			org.w3c.dom.Document owner = e.getOwnerDocument();
			
			org.w3c.dom.Element element = owner.createElement(str);
			
			// The new element is appended after any existing children.
			e.appendChild(element);
			
			return element;
		}
		
		/// <summary> Read integer value</summary>
		/// <param name="e">the Element to retrieve the Attribute from.
		/// </param>
		/// <param name="str">the name to retrieve from from the Attribute
		/// </param>
		/// <returns> A integer value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int parseIntAttribute(System.String str, org.w3c.dom.Element e)
		{
			int i = 0;
			
			try
			{
				// A missing attribute parses an empty string, which throws, so it produces the
				// warning and 0.
				i = java.lang.Integer.parseInt(e.getAttribute(str));
			}
			catch (System.Exception exception)
			{
				// Only Java exceptions are handled here; anything else is rethrown.
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(exception, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					throw ;
				
				// Bad input is never fatal; the caller gets the default value and a warning at
				// level 2.
				com.soldetro.util.TSSystem.println("Warning: the value of "  + str+ " attribute in the "  + e.getTagName()+ " element is invalid, reading as 0", 2);
			}
			
			return i;
		}
		
		/// <summary> Write integer value</summary>
		/// <param name="e">the Element to write the Attribute to.
		/// </param>
		/// <param name="str">the name of the Attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeIntAttribute(System.String str, int i, org.w3c.dom.Element e)
		{
			writeStringAttribute(str, System.Convert.ToString(i), e);
		}
		
		/// <summary> Write string value</summary>
		/// <param name="e">the Element to write the Attribute to.
		/// </param>
		/// <param name="name">the name of the Attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeStringAttribute(System.String name, System.String value, org.w3c.dom.Element e)
		{
			e.setAttribute(name, value);
		}
		
		
		/// <summary> Find the element as an absolute path</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static org.w3c.dom.Element findElementByPath(org.w3c.dom.Element e, System.String str)
		{
			if (str.StartsWith("/", System.StringComparison.Ordinal))
			{
				int i = str.Substring(1).IndexOf('/');
				
				if (i != - 1)
				{
					System.String s1 = str.Substring(1, i);
					
					org.w3c.dom.Element element = findElement(e, s1);

					// The rest of the path is looked up below that child: "/a/b" finds b under a,
					// and a missing child gives null.
					if (element == null)
						return null;
					System.String rest = str.Substring(i + 1);
					return (rest.IndexOf('/', 1) == - 1) ? findElement(element, rest.Substring(1)) : findElementByPath(element, rest);
				}
				else
				{
					return e.getOwnerDocument().getDocumentElement();
				}
			}
			else
			{
				return findElement(e, str);
			}
			
			return null;
		}
		
		/// <summary> Read Boolean value</summary>
		/// <param name="e">the Element to retrieve the Attribute from.
		/// </param>
		/// <param name="str">the name to retrieve from from the Attribute
		/// </param>
		/// <returns> A boolean value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool parseBooleanAttribute(System.String str, org.w3c.dom.Element e)
		{
			int i = 0;
			
			try
			{
				// Boolean.valueOf does not throw. Any text other than "true" in any letter case,
				// including a missing attribute, reads as false without a warning.
				if (java.lang.Boolean.valueOf(e.getAttribute(str)).booleanValue())
					i = 1;
			}
			catch (System.Exception exception)
			{
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(exception, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					throw ;
				
				com.soldetro.util.TSSystem.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as false", 2);
			}
			
			return i != 0;
		}
		
		/// <summary> Read double value</summary>
		/// <param name="e">the Element to retrieve the Attribute from.
		/// </param>
		/// <param name="str">the name to retrieve from from the Attribute
		/// </param>
		/// <returns> A double value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double parseDoubleAttribute(System.String str, org.w3c.dom.Element e)
		{
			// Missing or unparsable text falls back to 0.0 after a warning.
			double d = (double) (0.0F);
			
			try
			{
				d = java.lang.Double.parseDouble(e.getAttribute(str));
			}
			catch (System.Exception exception)
			{
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(exception, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					throw ;
				
				com.soldetro.util.TSSystem.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as 0.0", 2);
			}
			
			return d;
		}
		
		/// <summary> Read long value</summary>
		/// <param name="e">the Element to retrieve the Attribute from.
		/// </param>
		/// <param name="str">the name to retrieve from from the Attribute
		/// </param>
		/// <returns> A long value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long parseLongAttribute(System.String str, org.w3c.dom.Element e)
		{
			long l = 0;
			
			try
			{
				// Values outside the long range also fail to parse and produce the warning and 0.
				l = java.lang.Long.parseLong(e.getAttribute(str));
			}
			catch (System.Exception exception)
			{
				if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(exception, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
					throw ;
				
				com.soldetro.util.TSSystem.println("Warning: the value of " + str + " attribute in the " + e.getTagName() + " element is invalid, reading as 0", 2);
			}
			
			return l;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSXMLUtilities()
		{
		}
		/// <summary> Create a CDATSection with the given data, with the parent node e</summary>
        /// <param name="e">the parent Element to create the CDATA section.</param>
        /// <param name="str">the data for the CDATA section.</param>
        /// <returns> A CDATA section with given data.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.w3c.dom.CDATASection createCDATASection(System.String str, org.w3c.dom.Element e)
		{
			org.w3c.dom.CDATASection cDATASection = e.getOwnerDocument().createCDATASection(str);
			
			e.appendChild(cDATASection);
			
			return cDATASection;
		}
		
		/// <summary> Write long value</summary>
		/// <param name="e">the Element to write the Attribute to.
		/// </param>
		/// <param name="str">the name of the Attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeLongAttribute(System.String str, long l, org.w3c.dom.Element e)
		{
			writeStringAttribute(str, System.Convert.ToString(l), e);
		}
		
		/// <summary> Write double value</summary>
		/// <param name="e">the Element to write the Attribute to.
		/// </param>
		/// <param name="str">the name of the Attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeDoubleAttribute(System.String str, double d, org.w3c.dom.Element e)
		{
			// The Java formatting is used so the text round-trips through Double.parseDouble in
			// parseDoubleAttribute.
			writeStringAttribute(str, java.lang.String.valueOf(d), e);
		}
		
		/// <summary> Write Boolean value</summary>
		/// <param name="e">the Element to write the Attribute to.
		/// </param>
		/// <param name="str">the name of the Attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeBooleanAttribute(System.String str, bool b, org.w3c.dom.Element e)
		{
			int i = b?1:0;
			// Writes "true" or "false", which parseBooleanAttribute reads back.
			writeStringAttribute(str, java.lang.String.valueOf(i != 0), e);
		}
		
		/// <summary> Write 'value' attribute</summary>
		/// <param name="e">the Element to write the attribute to.
		/// </param>
		/// <param name="str">the value to write to the attribute.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void  writeValue(System.String str, org.w3c.dom.Element e)
		{
			// The parse*Value helpers below read this same "value" attribute.
			writeStringAttribute("value", str, e);
		}
		
		/// <summary> Parse String 'value' attribute</summary>
		/// <param name="e">the Element to retrieve from.
		/// </param>
		/// <returns> A string representing the value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static System.String parseStringValue(org.w3c.dom.Element e)
		{
			return parseStringAttribute("value", e);
		}
		
		/// <summary> Parse double 'value' attribute</summary>
		/// <param name="e">the Element to retrieve from.
		/// </param>
		/// <returns> A string representing the value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static double parseDoubleValue(org.w3c.dom.Element e)
		{
			return parseDoubleAttribute("value", e);
		}
		
		/// <summary> Parse Boolean 'value' attribute</summary>
		/// <param name="e">the Element to retrieve from.
		/// </param>
		/// <returns> A string representing the value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool parseBooleanValue(org.w3c.dom.Element e)
		{
			return parseBooleanAttribute("value", e);
		}
		
		/// <summary> Parse Integer 'value' attribute</summary>
		/// <param name="e">the Element to retrieve from.
		/// </param>
		/// <returns> A integer representing the value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int parseIntValue(org.w3c.dom.Element e)
		{
			return parseIntAttribute("value", e);
		}
		
		/// <summary> Parse Long 'value' attribute</summary>
		/// <param name="e">the Element to retrieve from.
		/// </param>
		/// <returns> A long representing the value
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static long parseLongValue(org.w3c.dom.Element e)
		{
			return parseLongAttribute("value", e);
		}
		
		/// <summary> Find a node that matches str, trying to match the absolute path by walking the entire path</summary>
		/// <param name="d">the document to search in
		/// </param>
		/// <param name="str">the element to find
		/// </param>
		/// <returns> The Element or null if not found
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.w3c.dom.Element findElementByAbsolutePath(org.w3c.dom.Document d, System.String str)
		{
			// The search starts at the root element of the document.
			return findElementByPath(d.getDocumentElement(), str);
		}
		
		/// <summary> Scan the child nodes for the first CDATA section</summary>
		/// <param name="e">the node whose children to scan.
		/// </param>
		/// <returns> The first CDATA section found, or null if none found.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.w3c.dom.CDATASection findCDATASection(org.w3c.dom.Element e)
		{
			org.w3c.dom.NodeList nodeList = e.getChildNodes();
			
			for (int i = 0; i < nodeList.getLength(); i++)
			{
				org.w3c.dom.Node node = nodeList.item(i);
				
				// Only direct children are scanned, and the first CDATA section in document order
				// is returned.
				if (node is org.w3c.dom.CDATASection)
				{
					return (org.w3c.dom.CDATASection) node;
				}
			}
			
			return null;
		}
	}
}
