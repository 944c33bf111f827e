/*
 * Writes an edge into an XML element named "edge", mirroring the edge reader. setEdge supplies the
 * TSEdge, and populateDOMElement writes its name and then its attributes. Attributes go through a
 * nested TSAttributeXMLWriter, which an overridable factory creates in the constructor and which
 * is linked to this writer as its parent.
 */
namespace com.soldetro.graph.xml
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSEdgeXMLWriter : global::com.soldetro.util.xml.TSXMLWriter
	{
		public virtual global::com.soldetro.graph.xml.TSAttributeXMLWriter getAttributeWriter()
		{
			return attributeWriter;
		}
		
		public virtual global::com.soldetro.graph.TSEdge getEdge()
		{
			return @object;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.graph.xml.TSAttributeXMLWriter newAttributeXMLWriter()
		{
			return new global::com.soldetro.graph.xml.TSAttributeXMLWriter();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setAttributeWriter(global::com.soldetro.graph.xml.TSAttributeXMLWriter tsaxmlw)
		{
			attributeWriter = tsaxmlw;
			// Setting the parent is what distinguishes this setter from a plain field assignment.
			attributeWriter.setParent(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSEdgeXMLWriter()
		{
			setTagName("edge");
			setAttributeWriter(newAttributeXMLWriter());
		}
		
		private global::com.soldetro.graph.TSEdge @object;
		
		public virtual void  setEdge(global::com.soldetro.graph.TSEdge tse)
		{
			@object = tse;
		}
		
		internal global::com.soldetro.graph.xml.TSAttributeXMLWriter attributeWriter;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void  populateDOMElement(global::org.w3c.dom.Element e)
		{
			// The edge is fetched once and passed to both helpers, so the name and the attributes
			// come from the same object. setEdge must have been called first.
			global::com.soldetro.graph.TSEdge tSEdge = getEdge();
			global::com.soldetro.graph.xml.TSXMLHelper.writeName(tSEdge, e, this);
			global::com.soldetro.graph.xml.TSXMLHelper.writeAttributes(tSEdge, getAttributeWriter(), e, this);
		}
	}
}
