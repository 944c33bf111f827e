/*
 * Reads a node label from a DOM element. It fixes the tag name to nodeLabel, creates each label on
 * a TSDNode owner, and after the base label processing adds the label offsets through
 * TSDXMLHelper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.util.xml;

namespace com.soldetro.drawing.xml
{
	[Serializable]
	[SourceFile("TSNodeLabelXMLReader.java")]
	public class TSNodeLabelXMLReader : TSLabelXMLReader
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeLabelXMLReader()
		{
			setTagName("nodeLabel");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNodeLabel getNodeLabel()
		{
			return (TSNodeLabel)getLabel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSLabel addLabel(PrinoVanObject tsgo)
		{
			// The owner must be a TSDNode; any other graph object makes this cast fail.
			return ((TSDNode)tsgo).addLabel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
		public override void processDOMElement(Element e)
		{
			base.processDOMElement(e);
			// Runs after the base call, on the label getNodeLabel returns at that point; the cast
			// means that label must also be a TSRectangularObjectLabel.
			TSDXMLHelper.ReadLabelOffsets((TSRectangularObjectLabel)getNodeLabel(), e, this);
		}

		[HideFromJava]
		protected TSNodeLabelXMLReader(SerializationInfo c, StreamingContext e)
			: base(c, e)
		{
		}
	}
}
