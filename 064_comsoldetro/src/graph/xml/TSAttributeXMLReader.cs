/*
 * Holds the name, value and index of one attribute element. processDOMElement fills all three from
 * a DOM element, and the caller then reads them back through the getters. One instance can be
 * reused across many elements. When an element has no index attribute, index keeps whatever value
 * it already had. The value gets its type from TSXMLHelper.parseAttributeValue.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.graph.xml
{

	[Serializable]
	public class TSAttributeXMLReader : com.soldetro.util.xml.TSXMLReader
	{

		private string name;
		private object value;
		private int index;
		private const long serialVersionUID = 7973837491398977048L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAttributeXMLReader()
		{
			name = "";
			value = null;
			// -1 means no index. TSXMLHelper.parseAttributes treats it as out of range, so the
			// name is appended at the end of its name list.
			index = -1;

			setTagName("attribute");
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual object getValue()
		{
			return value;
		}

		public virtual void setValue(object value)
		{
			this.value = value;
		}

		public virtual int getIndex()
		{
			return index;
		}

		public virtual void setIndex(int index)
		{
			this.index = index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void parseNameAndIndex(org.w3c.dom.Element elem)
		{
			name = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("name", elem);
			if (elem.hasAttribute("index"))
			{
				index = com.soldetro.util.xml.TSXMLUtilities.parseIntAttribute("index", elem);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void processDOMElement(org.w3c.dom.Element elem)
		{
			parseNameAndIndex(elem);
			// The name has to be parsed first, because parseAttributeValue returns null when the
			// name is null.
			value = TSXMLHelper.parseAttributeValue(name, elem);
		}

		protected TSAttributeXMLReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

	}

}
