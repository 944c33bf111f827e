/*
 * Reads a node's name and attributes from a DOM element tagged "node". The constructor sets that
 * tag name and creates an attribute reader through the overridable factory, and setAttributeReader
 * links that reader back to this one as its parent. Callers must call setNode before
 * processDOMElement, which fills the held node through TSXMLHelper, name first and then
 * attributes.
 */
using com.soldetro.util;
using com.soldetro.util.xml;
using IKVM.Attributes;
using org.w3c.dom;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.graph.xml
{
	[Serializable]
	[SourceFile((string)null)]
	public class TSNodeXMLReader : com.soldetro.util.xml.TSXMLReader
	{
		internal TSAttributeXMLReader attributeReader;

		private TSNode node;

		private const long serialVersionUID = -2162978760086075369L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeXMLReader()
		{
			this.setTagName(PrinoVanXMLTagConstants.NODE);
			// Subclasses can override newAttributeXMLReader to supply another attribute reader; it
			// is called here, before any subclass constructor body has run.
			this.setAttributeReader(this.newAttributeXMLReader());
		}

		/// <summary>
		/// Declared to throw TSObjectNotFoundException; because the name is parsed first, a failure
		/// there leaves the attributes unread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
		public override void processDOMElement(Element e)
		{
			TSXMLHelper.parseName(this.getNode(), e, this);
			TSXMLHelper.parseAttributes(this.getNode(), this.getAttributeReader(), e, this);
		}

		public virtual void setNode(TSNode tsn)
		{
			this.node = tsn;
		}

		public virtual TSAttributeXMLReader getAttributeReader()
		{
			return this.attributeReader;
		}

		public virtual TSNode getNode()
		{
			return this.node;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual TSAttributeXMLReader newAttributeXMLReader()
		{
			return new TSAttributeXMLReader();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAttributeReader(TSAttributeXMLReader tsaxmlr)
		{
			this.attributeReader = tsaxmlr;
			// A null argument throws NullReferenceException here, after the field has already been
			// replaced.
			this.attributeReader.setParent(this);
		}

		[HideFromJava]
		protected TSNodeXMLReader(SerializationInfo e, StreamingContext f)
			: base(e, f)
		{
		}
	}
}
