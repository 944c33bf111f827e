/*
 * Finds a chain of edges from a start node to a finish node by running a breadth-first traversal
 * and walking its parent edges back. GetStatus checks the owner, the parent owner and both
 * endpoints. Prepare resets the SearchResult, and Compute fills it using a temporary
 * TraversalGraph and NodeLabelTable, which it clears before returning.
 */
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.util;
namespace com.soldetro.common
{
	public class ShortestPathAlgorithm : GraphProcessor
	{
		public ShortestPathAlgorithm()
		{
			TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
		}
		
		protected internal override int Compute()
		{
			UndirectedSearchState tstopologicalsortoperatordata = (UndirectedSearchState) GetOwner();
			SearchResult tstopologicalsortoperatorresult = (SearchResult) GetParentOwner();
			
			PrinoVan prinovan = tstopologicalsortoperatordata.GetGraph();
			
			BreadthFirstTraversal tsdfsoperator = new BreadthFirstTraversal();
			
			TraversalGraph tsbfsoperatorconfigurebase;
			tsbfsoperatorconfigurebase = new TraversalGraph(prinovan);
			
			NodeLabelTable tstopologicalsortoperatornodeinfo = new NodeLabelTable(prinovan.numberOfNodes());
			tsbfsoperatorconfigurebase.CopyAttributesFrom((AbstractGraphObject) tstopologicalsortoperatordata);
			tsdfsoperator.SetOwner(tsbfsoperatorconfigurebase);
			tsdfsoperator.SetParentOwner(tstopologicalsortoperatornodeinfo);
			tsdfsoperator.Run();
			
			TSNode startNode = tstopologicalsortoperatordata.GetStartNode();
			
			TSNode current = tstopologicalsortoperatordata.GetFinishNode();
			
			// A nonzero stored value for the finish node counts as reached; 0, including no entry
			// at all, counts as unreachable.
			if (tstopologicalsortoperatornodeinfo.GetNodeIndex(current) != 0)
			{
				tstopologicalsortoperatorresult.SetFound(true);
				
				TSDList tsdlist = new TSDList();
				// Each step moves to whichever endpoint is not the current node, so edges are
				// followed regardless of their direction. Every node on the chain needs a parent
				// edge until startNode is reached. Example S-e1-A-e2-F: from F the loop collects
				// e2 and moves to A, then collects e1 and reaches S.
				while (current != startNode)
				{
					TSEdge parentEdge = tstopologicalsortoperatornodeinfo.GetParentEdge(current);
					
					((java.util.List) tsdlist).add(parentEdge);
					
					if (parentEdge.getSourceNode() == current)
					{
						current = parentEdge.getTargetNode();
					}
					else
					{
						current = parentEdge.getSourceNode();
					}
				}
				
				// Edges were gathered finish-to-start, so reversing [e2, e1] gives [e1, e2] in
				// start-to-finish order.
				java.util.Collections.reverse(tsdlist);
				
				tstopologicalsortoperatorresult.GetNodeList().addAll(tsdlist);
			}
			else
			{
				tstopologicalsortoperatorresult.SetFound(false);
				// When the finish node is unreachable, the nodes listed in the table are copied
				// into the result's edge list.
				tstopologicalsortoperatorresult.GetEdgeList().addAll(tstopologicalsortoperatornodeinfo.NodeList());
			}
			
			tsbfsoperatorconfigurebase.Clear();
			tstopologicalsortoperatornodeinfo.Clear();
			
			return 0;
		}
		
		
		/// <summary>
		/// Null checks come first so the later casts and calls never dereference a missing owner or
		/// endpoint. Returns 1, 3, 8, 5, 9 or 6 for the first check that fails, and 0 when all
		/// pass.
		/// </summary>
		protected internal override int GetStatus()
		{
			AlgorithmData tsconfigurationbase = GetOwner();
			
			AlgorithmData tsconfigurationbase1 = GetParentOwner();
			
			if (tsconfigurationbase == null)
			{
				return 1;
			}
			if (tsconfigurationbase1 == null)
			{
				return 3;
			}
			if (((UndirectedSearchState) tsconfigurationbase).GetStartNode() == null)
			{
				return 8;
			}
			if (((UndirectedSearchState) tsconfigurationbase).GetStartNode().getOwnerGraph() != ((UndirectedSearchState) tsconfigurationbase).GetGraph() || !((UndirectedSearchState) tsconfigurationbase).GetStartNode().isOwned())
			{
				return 5;
			}
			if (((UndirectedSearchState) tsconfigurationbase).GetFinishNode() == null)
			{
				return 9;
			}
			if (((UndirectedSearchState) tsconfigurationbase).GetFinishNode().getOwnerGraph() != ((UndirectedSearchState) tsconfigurationbase).GetGraph() || !((UndirectedSearchState) tsconfigurationbase).GetFinishNode().isOwned())
			{
				return 6;
			}
			return 0;
		}
		
		protected internal override void Prepare()
		{
			SearchResult tstopologicalsortoperatorresult = (SearchResult) GetParentOwner();
			
			tstopologicalsortoperatorresult.SetFound(false);
			tstopologicalsortoperatorresult.GetNodeList().clear();
			tstopologicalsortoperatorresult.GetEdgeList().clear();
		}
		
		protected internal override void Finish()
		{
		}
	}
}
