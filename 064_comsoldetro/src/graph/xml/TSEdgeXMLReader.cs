/*
 * Reads an edge from an XML element named "edge". The caller supplies the target TSEdge with
 * setEdge, and processDOMElement then fills in its name and its attributes. Attributes go through
 * a nested TSAttributeXMLReader, which an overridable factory creates during construction and
 * which is linked back to this reader as its parent.
 */
using System;

namespace com.soldetro.graph.xml
{
	[Serializable]
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSEdgeXMLReader : global::com.soldetro.util.xml.TSXMLReader
	{
		public virtual global::com.soldetro.graph.xml.TSAttributeXMLReader getAttributeReader()
		{
			return attributeReader;
		}
		
		public virtual global::com.soldetro.graph.TSEdge getEdge()
		{
			return @object;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual global::com.soldetro.graph.xml.TSAttributeXMLReader newAttributeXMLReader()
		{
			return new global::com.soldetro.graph.xml.TSAttributeXMLReader();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  setAttributeReader(global::com.soldetro.graph.xml.TSAttributeXMLReader tsaxmlr)
		{
			attributeReader = tsaxmlr;
			// Setting the parent here is what ties a replacement attribute reader to this edge
			// reader, so assigning the field directly would skip that link.
			attributeReader.setParent(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSEdgeXMLReader()
		{
			setTagName("edge");
			setAttributeReader(newAttributeXMLReader());
		}
		
		private global::com.soldetro.graph.TSEdge @object;
		
		public virtual void  setEdge(global::com.soldetro.graph.TSEdge tse)
		{
			@object = tse;
		}
		
		internal global::com.soldetro.graph.xml.TSAttributeXMLReader attributeReader;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]{"com.soldetro.util.xml.TSObjectNotFoundException"})]
		public override void  processDOMElement(global::org.w3c.dom.Element e)
		{
			// An edge must have been given through setEdge first. The name is parsed before the
			// attributes, and both go into that same edge.
			global::com.soldetro.graph.xml.TSXMLHelper.parseName(getEdge(), e, this);
			global::com.soldetro.graph.xml.TSXMLHelper.parseAttributes(getEdge(), getAttributeReader(), e, this);
		}
		
		private const long serialVersionUID = -7117021602015304432L;
		
		[global::IKVM.Attributes.HideFromJava]
		protected TSEdgeXMLReader(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
