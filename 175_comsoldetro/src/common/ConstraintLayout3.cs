/*
 * Extends the proximity layout so that layout constraints follow the graph copies it builds. The
 * caller supplies a constraint manager, and CreateLayoutBuilder passes it through the context to
 * ConstraintNodeBuilder, which uses it to tie constrained nodes together. After
 * base.BuildClusters, MapConstraints clones each constraint onto the copied nodes and files the
 * clones by owner graph, and GetConstraintManager serves them per graph. ApplyLayout then copies
 * each clone's fulfilled flag back to its original through the original-to-clone entries stored in
 * the node map.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using java.util;

namespace com.soldetro.common
{
	public class ConstraintLayout3 : ProximityLayoutManager
	{
		/// <summary>
		/// Caller-supplied manager holding the constraints on the original nodes. When it is null,
		/// no constraints are mapped or reported back.
		/// </summary>
		private TSConstraintManager constraintManager;

		/// <summary>
		/// Maps each owner graph to a manager holding its cloned constraints. MapConstraints
		/// rebuilds it on every BuildClusters, and it is null until then.
		/// </summary>
		private Map graphConstraintManagers;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSDGraph GetOwnerGraph(TSConstraint constraint)
		{
			TSDGraph ownerGraph = null;
			List nodes = null;
			if (constraint is TSHasNodeListConstraint)
			{
				nodes = ((TSHasNodeListConstraint)(object)constraint).getNodeList();
			}
			else if (constraint is TSHasTwoNodeListsConstraint)
			{
				if (!((TSHasTwoNodeListsConstraint)(object)constraint).getFirstNodeList().isEmpty())
				{
					nodes = ((TSHasTwoNodeListsConstraint)(object)constraint).getFirstNodeList();
				}
				else
				{
					nodes = ((TSHasTwoNodeListsConstraint)(object)constraint).getSecondNodeList();
				}
			}
			else if (constraint is TSHasSingleNodeConstraint)
			{
				NodeList singleNode = new NodeList();
				((List)singleNode).add(((TSHasSingleNodeConstraint)(object)constraint).getNode());
				nodes = (List)singleNode;
			}
			if (nodes != null)
			{
				if (!nodes.isEmpty())
				{
					ownerGraph = (TSDGraph)(object)((PrinoVanObject)(TSDNode)nodes.@get(0)).getOwner();
				}
			}
			return ownerGraph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TSConstraint CloneConstraint(TSConstraint constraint)
		{
			TSConstraint copy = constraint.cloneWithAttributes();
			Iterator iterator;
			if (constraint is TSHasNodeListConstraint)
			{
				List nodeList = ((TSHasNodeListConstraint)(object)constraint).getNodeList();
				List mappedNodes = MapNodes(nodeList);
				iterator = mappedNodes.iterator();
				while (iterator.hasNext())
				{
					((TSHasNodeListConstraint)(object)copy).addNode((TSNode)iterator.next());
				}
			}
			else if (constraint is TSHasTwoNodeListsConstraint)
			{
				List firstNodes = MapNodes(((TSHasTwoNodeListsConstraint)(object)constraint).getFirstNodeList());
				List secondNodes = MapNodes(((TSHasTwoNodeListsConstraint)(object)constraint).getSecondNodeList());
				iterator = firstNodes.iterator();
				while (iterator.hasNext())
				{
					((TSHasTwoNodeListsConstraint)(object)copy).addNodeToFirstList((TSNode)iterator.next());
				}
				iterator = secondNodes.iterator();
				while (iterator.hasNext())
				{
					((TSHasTwoNodeListsConstraint)(object)copy).addNodeToSecondList((TSNode)iterator.next());
				}
			}
			else if (constraint is TSHasSingleNodeConstraint)
			{
				NodeList singleNode = new NodeList();
				((List)singleNode).add(((TSHasSingleNodeConstraint)(object)constraint).getNode());
				List mappedNodes = MapNodes((List)singleNode);
				((TSHasSingleNodeConstraint)(object)copy).setNode((TSNode)(object)mappedNodes.@get(0));
			}
			return copy;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MapConstraints()
		{
			graphConstraintManagers = new TSHashMap();
			if (constraintManager != null)
			{
				Iterator iterator = constraintManager.getConstraints().iterator();
				while (iterator.hasNext())
				{
					TSConstraint constraint = (TSConstraint)iterator.next();
					TSConstraint copy = CloneConstraint(constraint);
					// The owner is read from the clone, so constraints are grouped by the graph of
					// the copied nodes.
					TSDGraph ownerGraph = GetOwnerGraph(copy);
					// A constraint whose owner cannot be found is dropped here and gets no
					// node-map entry, so ApplyLayout leaves its fulfilled flag unchanged.
					if (copy != null && ownerGraph != null)
					{
						TSConstraintManager graphManager = (TSConstraintManager)graphConstraintManagers.@get((object)ownerGraph);
						if (graphManager == null)
						{
							// Managers are created lazily, one for each graph that has at least
							// one constraint.
							graphManager = new SynoFenConstraintManager();
							graphConstraintManagers.put(ownerGraph, graphManager);
						}
						graphManager.addConstraint(copy);
						// ApplyLayout looks up this original-to-clone entry to report fulfilment
						// back.
						GetNodeMap().put(constraint, copy);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConstraintLayout3()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ComponentGraphBuilder CreateClusterBuilder()
		{
			// This builder adds one node per constraint so that the constrained nodes are joined
			// in one component.
			return new ConstraintNodeBuilder();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override LayoutOptions6 CreateLayoutBuilder(TSDGraph tsdg)
		{
			// The context carries the constraint manager to ConstraintNodeBuilder, which reads it
			// in BuildComponents.
			ConstraintLayoutContext context = new ConstraintLayoutContext(tsdg);
			context.SetConstraintManager(constraintManager);
			return context;
		}

		public virtual void SetConstraintManager(TSConstraintManager tscm)
		{
			constraintManager = tscm;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BuildClusters()
		{
			// MapConstraints runs after the base so that the copies built there already exist when
			// the constraints are mapped.
			base.BuildClusters();
			MapConstraints();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual LabelOptions MapLabels(LabelOptions source)
		{
			LabelOptions mapped = new LabelOptions();
			List labels = GetGraph().buildNodeLabels();
			Iterator iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSNodeLabel nodeLabel = (TSNodeLabel)iterator.next();
				TSNodeLabel nodeLabelCopy = (TSNodeLabel)GetNodeMap().@get((object)nodeLabel);
				mapped.SetNodeLabelMode(nodeLabelCopy, source.GetNodeLabelKind(nodeLabel));
				mapped.SetNodeLabelKind(nodeLabelCopy, source.GetNodeLabelSide(nodeLabel));
				mapped.SetNodeLabelSide(nodeLabelCopy, source.GetNodeLabelMode(nodeLabel));
				mapped.SetLabelSelected((TSLabel)nodeLabelCopy, source.IsLabelSelected((TSLabel)nodeLabel));
			}
			labels = GetGraph().buildEdgeLabels();
			iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSEdgeLabel edgeLabel = (TSEdgeLabel)iterator.next();
				TSEdgeLabel edgeLabelCopy = (TSEdgeLabel)GetNodeMap().@get((object)edgeLabel);
				mapped.SetEdgeLabelKind(edgeLabelCopy, source.GetEdgeLabelKind(edgeLabel));
				mapped.SetEdgeLabelSide(edgeLabelCopy, source.GetEdgeLabelSide(edgeLabel));
				mapped.SetLabelSelected((TSLabel)edgeLabelCopy, source.IsLabelSelected((TSLabel)edgeLabel));
			}
			labels = GetGraph().buildConnectorLabels();
			iterator = labels.iterator();
			while (iterator.hasNext())
			{
				TSConnectorLabel connectorLabel = (TSConnectorLabel)iterator.next();
				TSConnectorLabel connectorLabelCopy = (TSConnectorLabel)GetNodeMap().@get((object)connectorLabel);
				mapped.SetConnectorLabelKind(connectorLabelCopy, source.GetConnectorLabelKind(connectorLabel));
				mapped.SetConnectorLabelSide(connectorLabelCopy, source.GetConnectorLabelSide(connectorLabel));
				mapped.SetLabelSelected((TSLabel)connectorLabelCopy, source.IsLabelSelected((TSLabel)connectorLabel));
			}
			return mapped;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSConstraintManager GetConstraintManager(TSDGraph tsdg)
		{
			// A graph without constraints gets a fresh empty manager that is not stored, so
			// repeated calls return different instances. MapConstraints must have run first,
			// because the map is null before that.
			TSConstraintManager graphManager = (TSConstraintManager)graphConstraintManagers.@get((object)tsdg);
			if (graphManager == null)
			{
				graphManager = new SynoFenConstraintManager();
			}
			return graphManager;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ApplyLayout()
		{
			// The base layout runs first so the clones' fulfilled flags reflect the finished
			// layout before they are copied back.
			base.ApplyLayout();
			if (constraintManager != null)
			{
				Iterator iterator = constraintManager.getConstraints().iterator();
				while (iterator.hasNext())
				{
					TSConstraint constraint = (TSConstraint)iterator.next();
					TSConstraint copy = (TSConstraint)GetNodeMap().@get((object)constraint);
					if (copy != null)
					{
						constraint.setFulfilled(copy.isFulfilled());
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CopyNodeValues(TSDGraph tsdg, NodeIndexMap source, NodeIndexMap target)
		{
			Iterator iterator = tsdg.nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode node = (TSDNode)iterator.next();
				TSDNode nodeCopy = (TSDNode)GetNodeMap().@get((object)node);
				target.SetNodeIndex((TSNode)nodeCopy, source.GetNodeIndex((TSNode)node));
			}
		}
	}
}
