/*
 * Reads a connectorLabel element into a connector label. The base reader fills in the name,
 * attributes and size, and then the label offsets are read from the same element. New labels are
 * created by the connector that owns them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro.drawing;
using com.soldetro.util.xml;
using com.soldetro.drawing.geometry.shared;
using com.soldetro.util;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.drawing.xml;
using java.io;

namespace com.soldetro.drawing.xml
{

	[Serializable]
	[SourceFile(null)]
	public class TSConnectorLabelXMLReader : TSLabelXMLReader
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConnectorLabel getConnectorLabel()
		{
			// The cast throws if the current label was set to anything other than a
			// TSConnectorLabel.
			return (TSConnectorLabel)base.getLabel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSConnectorLabelXMLReader()
			: base()
		{
			setTagName("connectorLabel");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override TSLabel addLabel(PrinoVanObject tsgo)
		{
			// The owner must be a TSConnector, or the cast throws.
			return ((TSConnector)tsgo).addLabel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
		public override void processDOMElement(org.w3c.dom.Element e)
		{
			base.processDOMElement(e);
			// Offsets are read only after the base processing has completed without throwing.
			TSDXMLHelper.ReadLabelOffsets(getConnectorLabel(), e, (TSXMLReader)this);
		}

		[HideFromJava]
		protected TSConnectorLabelXMLReader(SerializationInfo value0, StreamingContext value1)
			: base(value0, value1)
		{
		}
	}

}
