/*
 * Holds one attribute's name, value and index, each set through a setter, and writes them as
 * attributes of a given DOM element. The "attribute" tag name is set at construction.
 * TSXMLHelper.writeAttributes reuses one instance and sets these fields again before each
 * populateDOMElement call.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.graph.xml
{
	public class TSAttributeXMLWriter : com.soldetro.util.xml.TSXMLWriter
	{

		private com.soldetro.util.TSAttributedObject tsao;
		private string name;
		private object value;
		private int index;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSAttributeXMLWriter()
		{
			tsao = null;
			name = "";
			value = null;
			index = -1;

			setTagName("attribute");
		}

		public virtual com.soldetro.util.TSAttributedObject getAttributedObject()
		{
			return tsao;
		}

		public virtual void setAttributedObject(com.soldetro.util.TSAttributedObject tsao)
		{
			this.tsao = tsao;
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
		public override void populateDOMElement(org.w3c.dom.Element elem)
		{
			com.soldetro.util.xml.TSXMLUtilities.writeStringAttribute("name", name, elem);
			// writeAttributeValue throws a RuntimeException for unsupported value types. The name
			// is already written by then, so writeAttributes removes the whole element when that
			// happens.
			TSXMLHelper.writeAttributeValue(value, elem);
			com.soldetro.util.xml.TSXMLUtilities.writeIntAttribute("index", index, elem);
		}
	}

}
