/*
 * Indexes the descendant elements of an XML element by slash-separated name paths and can write
 * copies of them under a new element. FromElement reads the id and parent attributes and walks the
 * tree, storing each element under a path such as a or a/b; WriteElements creates a new element
 * carrying those ids and recreates each stored element beneath it, finding its parent by path.
 * GetAttributeValues joins an element's attribute values into one string that MatchesAttributes
 * compares and ElementCounter uses as a key.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using com.soldetro.util.xml;
using org.w3c.dom;

namespace com.soldetro.common
{
	public class XmlElementIndex : System.Object
	{
		private const string Separator = "|";

		private string parentId;

		private TSOrderedHashtable elements;

		/// <summary>
		/// Built on the first MatchesAttributes call and never rebuilt, so elements added after
		/// that are missing from it.
		/// </summary>
		private java.util.Map attributeCache;

		private string id;

		private java.util.List elementList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetAttributeValues(Element e)
		{
			// With no attributes the result is just the separator; one attribute gives its bare
			// value, e.g. x; two give the values wrapped in separators, e.g. |x|y|, in
			// NamedNodeMap order.
			string text = "|";
			if (e.hasAttributes())
			{
				NamedNodeMap namedNodeMap = e.getAttributes();
				if (namedNodeMap.getLength() == 1)
				{
					Attr attr = (Attr)namedNodeMap.item(0);
					text = attr.getValue();
				}
				else
				{
					int i = 0;
					while (i < namedNodeMap.getLength())
					{
						Attr attr2 = (Attr)namedNodeMap.item(i);
						text = text + new System.Text.StringBuilder().Append(attr2.getValue()).Append("|").ToString();
						i++;
					}
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlElementIndex()
		{
			elements = new TSOrderedHashtable();
			parentId = null;
			id = null;
			attributeCache = null;
			elementList = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddElement(string str, Element e)
		{
			elements.put(str, e);
		}

		public virtual void SetElementList(java.util.List l)
		{
			elementList = l;
		}

		public virtual void SetId(string str)
		{
			id = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool MatchesAttributes(string str, Element e)
		{
			bool rc = false;
			if (attributeCache == null)
			{
				BuildAttributeCache();
			}
			// A path missing from the cache yields false rather than an error.
			string text = (string)attributeCache.get(str);
			if (text != null)
			{
				string value = XmlElementIndex.GetAttributeValues(e);
				rc = string.Equals(text, value);
			}
			return rc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element GetElement(string str)
		{
			return (Element)elements.get(str);
		}

		public virtual java.util.List GetElementList()
		{
			return elementList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void WriteElements(Element e, string str)
		{
			Element element = TSXMLUtilities.createElement(str, e);
			element.setAttribute("id", GetId());
			if (GetParentId() != null)
			{
				element.setAttribute("parent", GetParentId());
			}
			java.util.Iterator iterator = elements.keyIterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				Element element2 = (Element)elements.get(text);
				// A key given to AddElement with a suffix after a bar has only the part before the
				// bar used as its path.
				int barIndex = text.IndexOf('|');
				if (barIndex > 0)
				{
					text = text.Substring(0, barIndex);
				}
				int slashIndex = text.IndexOf('/');
				Element newParent = element;
				// Walks down from the new element one segment at a time, so for a/b/c the copy
				// goes under b found inside a; the last segment is dropped because the copy takes
				// the stored element's own node name. A parent must already have been written;
				// FromElement adds each element before its descendants.
				while (slashIndex > 0)
				{
					string segment = text.Substring(0, slashIndex);
					newParent = TSXMLUtilities.findElement(newParent, segment);
					text = text.Substring(slashIndex + 1);
					slashIndex = text.IndexOf('/');
				}
				Element element3 = TSXMLUtilities.createElement(element2.getNodeName(), newParent);
				NamedNodeMap attributes = element2.getAttributes();
				// Only attributes are copied; child elements get their own entries in the table.
				for (int i = 0; i < attributes.getLength(); i++)
				{
					Attr attr = (Attr)attributes.item(i);
					element3.setAttribute(attr.getName(), attr.getValue());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsEmpty()
		{
			return elements.isEmpty();
		}

		public virtual string GetParentId()
		{
			return parentId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static XmlElementIndex FromElement(Element e)
		{
			XmlElementIndex index = new XmlElementIndex();
			index.SetId(e.getAttribute("id"));
			index.SetParentId(e.getAttribute("parent"));
			// The empty prefix makes direct children's keys plain names such as a.
			index.CollectChildElements(e, "");
			return index;
		}

		public virtual string GetId()
		{
			return id;
		}

		public virtual void SetParentId(string str)
		{
			parentId = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CollectChildElements(Element parent, string prefix)
		{
			org.w3c.dom.NodeList childNodes = parent.getChildNodes();
			for (int nodeIndex = 0; nodeIndex < childNodes.getLength(); nodeIndex++)
			{
				Node node = childNodes.item(nodeIndex);
				if (node is Element)
				{
					string text = node.getNodeName();
					string path = prefix + text;
					AddElement(path, (Element)node);
					// Each element is added before its descendants, which get its path plus a
					// slash as their prefix.
					CollectChildElements((Element)node, new System.Text.StringBuilder().Append(path).Append("/").ToString());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildAttributeCache()
		{
			attributeCache = new SerializableHashtable();
			java.util.Iterator iterator = elements.keyIterator();
			while (iterator.hasNext())
			{
				string key = (string)iterator.next();
				Element e = (Element)elements.get(key);
				// Caches the attribute string of each element by its path so MatchesAttributes
				// only computes it for the element passed in.
				attributeCache.put(key, GetAttributeValues(e));
			}
		}
	}
}
