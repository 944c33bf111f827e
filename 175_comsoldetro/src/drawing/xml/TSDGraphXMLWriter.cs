/*
 * Writes a drawing graph into XML on top of the base graph writer. After the base content it adds
 * a "margins" element with proportional margins fixed at zero and constant margins from the
 * graph's tailor. writeNodes and writeEdges also write the contents of the graph's hide graph
 * whenever it has hidden items, so hidden nodes and edges land in the same element as visible
 * ones. Nodes and edges are written by the drawing writers from the factory overrides.
 */
namespace com.soldetro.drawing.xml
{
	using com.soldetro.drawing;
	using com.soldetro.drawing.complexity;
	using com.soldetro.graph;
	using com.soldetro.graph.xml;
	using com.soldetro.util.xml;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;
	using java.io;
	using java.util;
	using org.w3c.dom;

	/// <summary>
	/// Writer for the drawing component's TSDGraph class.
	/// </summary>
	public class TSDGraphXMLWriter : PrinoVanXMLWriter
	{
		/// <summary>
		/// The proportional sides are always 0.0. The constant sides come from the tailor's
		/// original margins when the parent is an expanded TSDNode, and from its current margins in
		/// every other case, including a null parent.
		/// </summary>
		private void createMarginsFolder(Element eGraph)
		{
			Element eMargins = TSXMLUtilities.createElement("margins", eGraph);

			TSDGraph tsdGraph = (TSDGraph)getGraph();
			PrinoVanTailor tailor = tsdGraph.getTailor();

			// Proportional margins
			Element eProportionalMargins = TSXMLUtilities.createElement("proportional", eMargins);
			TSXMLUtilities.writeDoubleAttribute("left", 0.0D, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("right", 0.0D, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("top", 0.0D, eProportionalMargins);
			TSXMLUtilities.writeDoubleAttribute("bottom", 0.0D, eProportionalMargins);

			// Constant margins
			Element eConstantMargins = TSXMLUtilities.createElement("constant", eMargins);

			// Write only if the parent is expanded (for dynamic folders).
			if (null != tsdGraph.getParent() && tsdGraph.getParent() is TSDNode && tsdGraph.getParent().isExpanded())
			{
				TSXMLUtilities.writeDoubleAttribute("left", tailor.getOriginalLeftMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("right", tailor.getOriginalRightMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("top", tailor.getOriginalTopMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("bottom", tailor.getOriginalBottomMargin(), eConstantMargins);
			}
			else
			{
				TSXMLUtilities.writeDoubleAttribute("left", tailor.getLeftMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("right", tailor.getRightMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("top", tailor.getTopMargin(), eConstantMargins);
				TSXMLUtilities.writeDoubleAttribute("bottom", tailor.getBottomMargin(), eConstantMargins);
			}
		}

		/// <summary>
		/// The base writes list l first; then, if the graph has hidden edges, the hide graph's
		/// edges and disconnected edges go into the same element e.
		/// </summary>
		protected internal override void writeEdges(Element e, PrinoVan tsg, List l)
		{
			base.writeEdges(e, tsg, l);

			TSDGraph tsdGraph;
			if (tsg is TSDGraph)
			{

				tsdGraph = (TSDGraph)tsg;

				if (TSHidingManager.hasHiddenEdges(tsdGraph))
				{

					TSDGraph hideGraph = tsdGraph.hideGraph();
					// These calls re-enter this override with the hide graph, so a hide graph that
					// itself has hidden edges is walked as well.
					writeEdges(e, hideGraph, hideGraph.edges());
					writeEdges(e, hideGraph, hideGraph.disconnectedEdges());
				}
			}
		}

		/// <summary>
		/// Same pattern as writeEdges: visible nodes first, then the hide graph's nodes,
		/// recursively through this override.
		/// </summary>
		protected internal override void writeNodes(Element e, PrinoVan tsg)
		{
			base.writeNodes(e, tsg);

			TSDGraph tsdGraph;
			if (tsg is TSDGraph)
			{

				tsdGraph = (TSDGraph)tsg;

				if (TSHidingManager.hasHiddenNodes(tsdGraph))
				{

					writeNodes(e, tsdGraph.hideGraph());
				}
			}
		}

		public TSDGraphXMLWriter()
		{
		}

		public TSDGraphXMLWriter(Writer w) : base(w)
		{
		}

		public TSDGraphXMLWriter(File f) : base(f)
		{
		}

		public TSDGraphXMLWriter(string str) : base(str)
		{
		}

		protected internal override TSNodeXMLWriter newNodeXMLWriter()
		{
			return new TSDNodeXMLWriter();
		}

		protected internal override TSEdgeXMLWriter newEdgeXMLWriter()
		{
			return new TSDEdgeXMLWriter();
		}

		/// <summary>
		/// Margins are appended after the base content and only when the graph is a TSDGraph.
		/// </summary>
		public override void populateDOMElement(Element e)
		{
			base.populateDOMElement(e);
			if (getGraph() is TSDGraph)
			{
				createMarginsFolder(e);
			}
		}
	}

}
