/*
 * Base for XML-backed elements: subclasses fill themselves from a DOM Element, and each element
 * keeps a settable tag name, initially the literal "tagName", plus a link to its parent element.
 */
using System;
using System.Runtime.CompilerServices;
using org.w3c.dom;

namespace com.soldetro.common
{
	public abstract class XmlElementBase : java.lang.Object
	{
		internal XmlElementBase parent;
		internal string tagName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmlElementBase()
		{
			this.tagName = "tagName";
		}

		public abstract void ReadFromElement(Element element);

		public virtual string GetTagName()
		{
			return this.tagName;
		}

		protected internal virtual void SetTagName(string str)
		{
			this.tagName = str;
		}

		public virtual XmlElementBase GetParent()
		{
			return this.parent;
		}

		public virtual void SetParent(XmlElementBase element)
		{
			this.parent = element;
		}
	}
}
