using com.soldetro.graph;
using Iterator = java.util.Iterator;
using TSConstraintManager = com.soldetro.service.TSConstraintManager;
using TSDEdge = com.soldetro.drawing.TSDEdge;
using TSDNode = com.soldetro.drawing.TSDNode;
using TSCircleFixedRegionConstraint = com.soldetro.service.layout.TSCircleFixedRegionConstraint;
using TSHasSingleNodeConstraint = com.soldetro.service.TSHasSingleNodeConstraint;
using SynoFenConstraint = com.soldetro.service.layout.SynoFenConstraint;
using SynoFenConstraints = com.soldetro.service.layout.SynoFenConstraints;
using TSNode = com.soldetro.graph.TSNode;

namespace com.soldetro.common
{
	/// <summary>
	/// A layout that links nodes sharing layout constraints through
	/// virtual nodes before laying out the graph by components.
	/// </summary>
	public class ConstraintLayout : OrthogonalConnectorRouter
	{
		private com.soldetro.graph.PrinoVan graph;
		private java.util.Map nodeMap;


		/// <summary>
		/// Accepts every constraint by default; subclasses override this to keep some constraints
		/// out of the linking graph.
		/// </summary>
		protected internal virtual bool AcceptsConstraint(com.soldetro.service.layout.SynoFenConstraint tslc)
		{
			return true;
		}


		/// <summary>
		/// Creates the graph in the layout information object based on
		/// the nodes in the surrounding drawing.
		/// </summary>
		protected internal virtual void BuildGraph()
		{
			ConstraintLayoutOptions tsdtreelayoutinfo = (ConstraintLayoutOptions)GetInput();

			graph = new com.soldetro.graph.PrinoVan();
			// The map holds two entries per node, one in each direction, so it is sized at twice
			// the node count.
			nodeMap = (java.util.Map) new com.soldetro.util.TSHashMap(GetGraph().numberOfNodes() * 2);

			Iterator iter = GetGraph().nodes().iterator();


			while (iter.hasNext())
			{
				TSDNode tsdnode = (TSDNode) iter.next();
				TSNode tsnode = graph.addNode();

				// Put info into maps
				nodeMap.put(tsdnode, tsnode);
				// The reverse entry lets AttachVirtualRoot and ApplyLayout map helper-graph nodes
				// back to drawing nodes.
				nodeMap.put(tsnode, tsdnode);
			}

			// Introduce a virtual node
			if (tsdtreelayoutinfo.HasConstraints())
			{
				// One shared node joins every node touched by a single-node or circle-region
				// constraint, so they end up in one component.
				TSNode virtualNode = graph.addNode();

				// incident to all nodes that are affected by a constraint
				if (tsdtreelayoutinfo.ConstraintManager() != null)
				{
					Iterator constraints = tsdtreelayoutinfo.ConstraintManager().getConstraints().iterator();
					while (constraints.hasNext())
					{
						SynoFenConstraint constraint = (SynoFenConstraint)constraints.next();
						// Local constraints are skipped and never link nodes across components.
						if (!constraint.isLocal() && AcceptsConstraint(constraint))
						{
							// for each constraint, add a new node and connect to the new node
							if (constraint is TSHasSingleNodeConstraint)
							{
								TSDNode node = (TSDNode) ((TSHasSingleNodeConstraint) constraint).getNode();
								TSNode tsnode = (TSNode) nodeMap.get(node);
								// Nodes missing from the map are skipped instead of getting an
								// edge.
								if (tsnode != null)
								{
									graph.addEdge(virtualNode, tsnode);
								}
							}
							else if (constraint is TSCircleFixedRegionConstraint)
							{
								// Add an edge to each node in the region.
								java.util.List l = ((TSCircleFixedRegionConstraint)constraint).getNodeList();

								Iterator iterator = l.iterator();
								while (iterator.hasNext())
								{
									TSDNode node = (TSDNode)iterator.next();
									TSNode tsnode = (TSNode)nodeMap.get(node);
									if (tsnode != null) graph.addEdge(virtualNode, tsnode);
								}
							}
							else
							{
								java.util.List nodeLists = SynoFenConstraints.buildAllNodeLists(constraint);
								// Each remaining constraint gets its own helper node, so only the
								// nodes of that constraint are joined together.
								TSNode auxNode = graph.addNode();

								// This reuses iter; the outer node loop has already finished, so
								// nothing is lost.
								iter = nodeLists.iterator();
								while (iter.hasNext())
								{
									TSDNode node = (TSDNode) iter.next();
									TSNode tsnode = (TSNode) nodeMap.get(node);
									if (tsnode != null)
									{
										graph.addEdge(auxNode, tsnode);
									}
								}
							}
						}
					}
				}
			}

			// Runs after the constraint links so the root also sees the helper nodes and can join
			// them.
			AttachVirtualRoot();
		}


		private void AttachVirtualRoot()
		{
			ConstraintLayoutOptions info = (ConstraintLayoutOptions)GetInput();

			// If desired, add a virtual node to the graph
			// and attach every connected node to that virtual node.
			if (!info.Rotated())
			{
				TSNode virtualNode = graph.addNode();

				// Connected Virtual Node -- Connect the virtual node to all 
				// nodes.
				Iterator iterator = graph.nodes().iterator();
				while (iterator.hasNext())
				{
					TSNode tsnode = (TSNode) iterator.next();
					TSDNode node = (TSDNode) nodeMap.get(tsnode);
					// Skipped so the root never gets an edge to itself.
					if (tsnode != virtualNode)
					{
						// Helper nodes have no drawing node and are linked only if they have
						// edges; when Balanced is false, every node is linked, even isolated ones.
						if(node != null && node.degree() > 0 || (tsnode.degree() > 0 || !info.Balanced()))
						{
							graph.addEdge(virtualNode, tsnode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lays out the graph by components and updates the bounds
		/// of the drawing.
		/// </summary>
		protected internal override void ApplyLayout()
		{
			ConstraintLayoutOptions info = (ConstraintLayoutOptions)GetInput();

			TSConstraintManager tscm = info.ConstraintManager();
			LayoutStep step = new LayoutStep();
			DrawingGraphContainer container = new DrawingGraphContainer();
			step.Initialize(container);
			step.SetOutput(new ResultItemList());

			NodeGroupingLayout grouping = new NodeGroupingLayout();
			NodeValueLayout nodeValues = new NodeValueLayout(GetGraph().numberOfNodes());
			nodeValues.SetLayoutAlgorithm(step);
			grouping.Initialize(nodeValues);
			grouping.SetOutput(new GroupResult());

			// The helper graph must exist before the cluster pass, and nodeMap must be filled
			// before the component indices are read below.
			BuildGraph();

			ClusterLayoutPass pass = new ClusterLayoutPass();
			GraphWrapper wrapper = new GraphWrapper(graph);
			CollectorStage collector = new CollectorStage();
			pass.SetSource(wrapper);
			pass.SetSink(collector);
			pass.Run();

			Iterator iter = GetGraph().nodes().iterator();
			while (iter.hasNext())
			{
				TSDNode node = (TSDNode) iter.next();
				// Each drawing node gets the component index of its helper node, which is how
				// nodes sharing constraints are grouped.
				nodeValues.SetNodeValue(node, new java.lang.Integer(collector.GetNodeValue((TSNode) nodeMap.get(node))));
			}

			LayoutDelegate layoutDelegate = new LayoutDelegate(this);
			LayoutSettings settings = new LayoutSettings(GetGraph(), tscm);
			NodeBinding binding = new NodeBinding();

			settings.SetCompactMode(false);
			settings.FixedNodes(GetObstacles());
			settings.ExtraNodes(info.ExtraNodes());
			settings.SetLayoutAlgorithm(grouping);
			settings.SetInputGraph(info.GetPrimaryLayout());
			settings.SetOutputGraph(info.GetSecondaryLayout());
			settings.SetIncremental(false);
			settings.UseSeed(info.UseSeed());
			// Rotated is set from the initialized flag, not from info.Rotated.
			settings.Rotated(!info.IsInitialized());
			settings.Router(info.Router());
			settings.Options(info.Options());
			settings.Offset(info.Offset());
			settings.Scale(info.Scale());

			iter = GetGraph().edges().iterator();
			while (iter.hasNext())
			{
				TSDEdge edge = (TSDEdge) iter.next();

				settings.SetEdgeWeight(edge, info.GetEdgeWeight(edge));
				settings.SetEdgeCost(edge, info.GetEdgeCost(edge));
			}


			layoutDelegate.Initialize(settings);
			layoutDelegate.SetOutput(binding);
			layoutDelegate.Run();

			// Bounds are refreshed only after the delegate has moved the nodes.
			GetGraph().updateBounds();
		}


		protected internal virtual void PrepareLayout(com.soldetro.drawing.TSDGraph tsdg, GraphCopyMap h)
		{
		}


		protected internal virtual void PrepareLayoutWithOptions(com.soldetro.drawing.TSDGraph tsdg, GraphCopyMap h, GraphObjectBase o)
		{
		}


		/// <summary>
		/// Clean-up method that frees up all fields/members.
		/// </summary>
		protected internal override void ReleaseResources()
		{
			// nodeMap stays null until BuildGraph runs, so release must allow for that.
			if (nodeMap != null)
			{
				nodeMap.clear();
			}

			base.ReleaseResources();
		}
	}

}
