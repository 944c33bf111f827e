/*
 * Reads one drawing graph from XML. When the target is a TSDGraph, constant values under an
 * optional "margins" element are set on the graph's tailor before the base reader processes the
 * rest. The factory overrides make the base reader create drawing-level node and edge readers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.util;
using com.soldetro.util.xml;

using org.w3c.dom;

using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.drawing.xml
{
	
	[Serializable]
    [SourceFile(null)]
    public class TSDGraphXMLReader : PrinoVanXMLReader
	{
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphXMLReader()
            : base()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphXMLReader(java.io.Reader r)
            : base(r)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphXMLReader(java.io.File f)
            : base(f)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphXMLReader(string str)
            : base(str)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSDGraphXMLReader(java.net.URL url)
            : base(url)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSEdgeXMLReader newEdgeXMLReader()
		{
			return new TSDEdgeXMLReader();
		}

        /// <summary>
        /// Nodes read for this graph use the drawing node reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override TSNodeXMLReader newNodeXMLReader()
		{
			return new TSDNodeXMLReader();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws("com.soldetro.util.xml.TSObjectNotFoundException")]
        public override void processDOMElement(Element element)
		{
			if (getGraph() is TSDGraph)
			{
				TSDGraph tSDGraph = (TSDGraph) getGraph();
				PrinoVanTailor tailor = tSDGraph.getTailor();
				Element element2 = base.findElement(element, "margins");
				if (element2 != null)
				{
					// Only the "constant" child is read here. A missing margins or constant
					// element leaves the tailor's margins unchanged, and in every case the base
					// reader still processes the element.
					Element element3 = base.findElement(element2, "constant");
					if (element3 != null)
					{
						tailor.setLeftMargin(TSXMLUtilities.parseDoubleAttribute("left", element3));
						tailor.setRightMargin(TSXMLUtilities.parseDoubleAttribute("right", element3));
						tailor.setTopMargin(TSXMLUtilities.parseDoubleAttribute("top", element3));
						tailor.setBottomMargin(TSXMLUtilities.parseDoubleAttribute("bottom", element3));
					}
				}
				base.processDOMElement(element);
			}
			else
			{
				base.processDOMElement(element);
			}
		}

        [IKVM.Attributes.HideFromJavaAttribute]
        protected TSDGraphXMLReader(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
		{
		}
	}
}
