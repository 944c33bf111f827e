/*
 * Writes a node label to a DOM element under the nodeLabel tag: the base writer fills in the
 * common label data, then TSDXMLHelper adds the label offsets, in the same order
 * TSNodeLabelXMLReader reads them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;

namespace com.soldetro.drawing.xml
{
	[SourceFile("TSNodeLabelXMLWriter.java")]
	public class TSNodeLabelXMLWriter : TSLabelXMLWriter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSNodeLabelXMLWriter()
		{
			setTagName("nodeLabel");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNodeLabel getNodeLabel()
		{
			return (TSNodeLabel)getLabel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void populateDOMElement(Element e)
		{
			base.populateDOMElement(e);
			TSDXMLHelper.WriteLabelOffsets((TSRectangularObjectLabel)getNodeLabel(), e);
		}
	}
}
