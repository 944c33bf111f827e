/*
 * Writes a node's name and attributes into a DOM element tagged "node", mirroring TSNodeXMLReader.
 * The constructor sets the tag name and installs an attribute writer from the overridable factory,
 * and setAttributeWriter makes this writer that writer's parent. setNode must be called before
 * populateDOMElement, which writes the name and then the attributes through TSXMLHelper.
 */
using com.soldetro.util;
using com.soldetro.util.xml;
using IKVM.Attributes;
using org.w3c.dom;
using System.Runtime.CompilerServices;

namespace com.soldetro.graph.xml
{
	[SourceFile((string)null)]
	public class TSNodeXMLWriter : com.soldetro.util.xml.TSXMLWriter
	{
		private TSNode node;

		internal TSAttributeXMLWriter attributeWriter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeXMLWriter()
		{
			this.setTagName(PrinoVanXMLTagConstants.NODE);
			// A subclass's newAttributeXMLWriter override runs here, before that subclass's
			// constructor body.
			this.setAttributeWriter(this.newAttributeXMLWriter());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void populateDOMElement(Element e)
		{
			TSXMLHelper.writeName(this.getNode(), e, this);
			TSXMLHelper.writeAttributes(this.getNode(), this.getAttributeWriter(), e, this);
		}

		public virtual void setNode(TSNode tsn)
		{
			this.node = tsn;
		}

		public virtual TSAttributeXMLWriter getAttributeWriter()
		{
			return this.attributeWriter;
		}

		public virtual TSNode getNode()
		{
			return this.node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSAttributeXMLWriter newAttributeXMLWriter()
		{
			return new TSAttributeXMLWriter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAttributeWriter(TSAttributeXMLWriter tsaxmlw)
		{
			this.attributeWriter = tsaxmlw;
			// A null writer throws here, after the field has already been replaced.
			this.attributeWriter.setParent(this);
		}
	}
}
