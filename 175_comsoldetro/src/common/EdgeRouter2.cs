/*
 * Routes a set of requested edges through a constraint system as a layout option. Requests and
 * per-key weights are supplied first. Supports then builds a routing edge for each request, runs
 * the default operation, settings and ordering steps on the system, and gives each node its
 * coordinate from the saved weights. RouteBundles hands the edges to an EdgeBundler and applies
 * the resulting routers, and ResetLabels applies them again after placing marked labels. Without
 * requests, only the default operation runs.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace com.soldetro.common
{
	
	[Implements(new string[] { "com.soldetro.common.ILayoutOption" })]
	public sealed class EdgeRouter2 : global::java.lang.Object, global::com.soldetro.common.ILayoutOption
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureTypeInitialized()
		{
		}
		
		/// <summary>Initializes a new instance of the <see cref="EdgeRouter2"/> class.</summary>
		/// <param name="tsbu">The endpoint clipper.</param>
		/// <param name="tsblo">The route cache.</param>
		/// <param name="flexiblePlacement">The flexible-placement flag passed on to the default operation.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeRouter2(EdgeEndpointClipper tsbu, EdgeRouteCache tsblo, bool flexiblePlacement)
		{
			// constraintSystem stays null until Supports sets it, so CreateRoutingEdge and
			// FindRoutingObject may only run after that.
			this.cache = tsblo;
			this.routingEdges = new global::com.soldetro.common.NodeList();
			this.flexiblePlacement = flexiblePlacement;
			this.constraintSystem = null;
			this.clipper = tsbu;
			this.requests = new global::com.soldetro.util.TSArrayList();
			// The weight map is sized to the main graph's edge count.
			this.edgeWeights = new global::com.soldetro.util.TSHashMap(tsblo.Graph().numberOfEdges());
		}
		
		/// <summary>Saves the weight for the specified key.</summary>
		/// <param name="key">The key.</param>
		/// <param name="weight">The weight.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEdgeWeight(object key, double weight)
		{
			// Weights are stored as java Double, and a repeated key replaces the earlier weight.
			this.edgeWeights.put(key, new global::java.lang.Double(weight));
		}
		
		/// <summary>Adds the routing requests.</summary>
		/// <param name="list">The requests.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddRequests(global::java.util.List list)
		{
			this.requests.addAll(list);
		}
		
		/// <summary>Creates the routing edge for the specified request.</summary>
		/// <param name="tsblo">The request.</param>
		/// <returns>The routing edge.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::com.soldetro.common.RoutingEdge CreateRoutingEdge(global::com.soldetro.common.EdgeRoutingParams tsblo)
		{
			// Any existing path nodes on the edge are discarded before its routing edge is built.
			tsblo.edge.discardAllPathNodes();
			global::com.soldetro.drawing.TSDGraph transformGraph = (global::com.soldetro.drawing.TSDGraph)((global::com.soldetro.drawing.TSGEdge)tsblo.edge).getTransformGraph();
			// The box found for the edge's transform graph is passed to the routing edge together
			// with its container path.
			global::com.soldetro.common.TBox box = (global::com.soldetro.common.TBox)this.constraintSystem.FindNode(transformGraph);
			global::com.soldetro.common.RoutingEdge routingEdge = new global::com.soldetro.common.RoutingEdge(tsblo, box, (global::java.util.List)this.BuildPathForEdge(tsblo.edge));
			this.routingEdges.add(routingEdge);
			return routingEdge;
		}
		
		/// <summary>Gets the containers the specified edge passes through.</summary>
		/// <param name="tsde">The edge.</param>
		/// <returns>The list of containers.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::com.soldetro.common.EdgeList BuildPathForEdge(global::com.soldetro.drawing.TSDEdge tsde)
		{
			global::com.soldetro.common.NodeList path = new global::com.soldetro.common.NodeList();
			// The path starts at the box of the source connector, or of the source node when the
			// edge has no connector.
			global::com.soldetro.graph.PrinoVanObject endpoint = tsde.getSourceConnector();
			if (endpoint == null)
			{
				endpoint = tsde.getSourceNode();
			}
			global::com.soldetro.common.TBox box = this.FindRoutingObject(endpoint);
			path.add(box);
			// The clipper's list gives the intermediate nodes in order. A node with a nested graph
			// is looked up by that graph instead, and a null list yields a two-entry path.
			global::java.util.List list = this.clipper.GetEdgeConnectors(tsde);
			if (list != null)
			{
				global::java.util.Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.drawing.TSDNode node = (global::com.soldetro.drawing.TSDNode)iterator.next();
					global::com.soldetro.drawing.TSDGraph nestedGraph = global::com.soldetro.drawing.complexity.TSNestingManager.getNestedGraph(node);
					global::com.soldetro.graph.PrinoVanObject prinoVanObject = node;
					if (nestedGraph != null)
					{
						prinoVanObject = nestedGraph;
					}
					box = this.FindRoutingObject(prinoVanObject);
					path.add(box);
				}
			}
			endpoint = tsde.getTargetConnector();
			if (endpoint == null)
			{
				endpoint = tsde.getTargetNode();
			}
			box = this.FindRoutingObject(endpoint);
			path.add(box);
			// Any entry can be null when FindRoutingObject finds no box.
			return path;
		}
		
		/// <summary>Gets the routing box for the specified graph object or its nearest container.</summary>
		/// <param name="tsgo">The graph object.</param>
		/// <returns>The routing box.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::com.soldetro.common.TBox FindRoutingObject(global::com.soldetro.graph.PrinoVanObject tsgo)
		{
			// Climbs toward the root until an object has a box in the system: from a connector to
			// its owner node, from a graph to the node it is nested in, and from a node to its
			// owner graph. Example: a connector on a node without a box resolves to the box of the
			// node's owner graph, if that graph has one.
			global::com.soldetro.common.TBox box = null;
			while (tsgo != null && box == null)
			{
				// The object itself is checked before climbing, so the nearest match wins. The
				// loop ends once box is set, even though tsgo has moved one step further.
				if (this.constraintSystem.HasNode(tsgo))
				{
					box = (global::com.soldetro.common.TBox)this.constraintSystem.FindNode(tsgo);
				}
				if (tsgo is global::com.soldetro.drawing.TSConnector)
				{
					tsgo = tsgo.getOwner();
					continue;
				}
				if (tsgo is global::com.soldetro.drawing.TSDGraph)
				{
					tsgo = global::com.soldetro.drawing.complexity.TSNestingManager.nestedWithinNode((global::com.soldetro.drawing.TSDGraph)tsgo);
					continue;
				}
				if (!(tsgo is global::com.soldetro.drawing.TSDNode))
				{
					continue;
				}
				tsgo = tsgo.getOwnerGraph();
			}
			// Null when the chain ends without a match.
			return box;
		}
		
		/// <summary>Returns the weight saved for the key, or -1 if there is none.</summary>
		/// <param name="key">The key.</param>
		/// <returns>The weight.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetEdgeWeight(object key)
		{
			object weight = this.edgeWeights.get(key);
			if (weight != null)
			{
				return ((global::java.lang.Double)weight).doubleValue();
			}
			// -1 marks a missing weight, and Supports passes it to SetCoordinate unchanged for
			// nodes without one.
			return -1;
		}
		
		/// <summary>Writes the message at debug level 3.</summary>
		/// <param name="str">The message.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LogDebug(string str)
		{
			if (EdgeRouter2.debugEnabled)
			{
				global::com.soldetro.util.TSSystem.println(str, 3);
			}
		}
		
		/// <summary>Bundles and routes the edges.</summary>
		/// <returns>The list of routers.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::java.util.List RouteBundles()
		{
			global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
			// Routing edges are sorted before being added to the bundler, so the bundler receives
			// them in that order.
			global::com.soldetro.util.TSSort.sort(this.routingEdges);
			global::com.soldetro.common.EdgeBundler bundler = new global::com.soldetro.common.EdgeBundler(this.constraintSystem);
			bundler.SetIterationLimit(this.cache.PassCount());
			((global::com.soldetro.common.BundleStage)bundler).AddRange(this.routingEdges);
			// The cache's bundle setting turns on forced splitting.
			bundler.SetForceSplit(this.cache.HasBundles());
			bundler.AddEdges((global::java.util.Collection)this.cache.GetBundleConstraints());
			global::com.soldetro.common.MarginFrameNode root = (global::com.soldetro.common.MarginFrameNode)this.constraintSystem.Root();
			int margin = this.cache.GetMode();
			// A root whose Status is not 0 replaces the cache mode with a fixed margin of 15.
			if (((global::com.soldetro.common.PathShape)root).Status != 0)
			{
				margin = 15;
			}
			bundler.SetMargin(margin);
			global::java.util.List list = bundler.Execute();
			// This counter makes the interrupt helper run once per 500 routers. It reaches 0 after
			// 500 iterations, the check runs on the 501st, and the count restarts at 500.
			int untilCheck = 500;
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.common.OrthogonalEdgeRouter2 router = (global::com.soldetro.common.OrthogonalEdgeRouter2)iterator.next();
				// Each router's path is offered to the system and applied as soon as the loop
				// reaches it.
				this.constraintSystem.TryAddEdge((global::com.soldetro.common.RoutedPath)router);
				router.Apply(this.constraintSystem);
				if (untilCheck == 0)
				{
					global::com.soldetro.util.TSServiceInterruptHelper.isInterrupted();
					untilCheck = 500;
				}
				untilCheck--;
			}
			// The second pass applies every router again once all paths are in the system.
			iterator = list.iterator();
			while (iterator.hasNext())
			{
				((global::com.soldetro.common.OrthogonalEdgeRouter2)iterator.next()).Apply(this.constraintSystem);
			}
			// Bundle results are merged into the system before the bundler is reset.
			this.constraintSystem.Accept((global::com.soldetro.common.ILayoutOption)(new global::com.soldetro.common.BundleIntegrationStep(bundler.GetResults())));
			bundler.Reset();
			return list;
		}
		
		/// <summary>Resets the marked labels of each edge.</summary>
		/// <param name="list">The list of routers.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetLabels(global::java.util.List list)
		{
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::com.soldetro.common.OrthogonalEdgeRouter2 router = (global::com.soldetro.common.OrthogonalEdgeRouter2)iterator.next();
				global::java.util.Iterator labelIterator = router.GetEdge().labels().iterator();
				while (labelIterator.hasNext())
				{
					global::com.soldetro.drawing.TSEdgeLabel label = (global::com.soldetro.drawing.TSEdgeLabel)labelIterator.next();
					// Only labels marked in the cache are repositioned.
					if (!((global::com.soldetro.common.LayoutSettings4)this.cache).IsLabelMarked((global::com.soldetro.drawing.TSLabel)label))
					{
						continue;
					}
					router.PositionLabel(label);
				}
				// Each router is applied again after its labels move, whether or not any were
				// marked.
				router.Apply(this.constraintSystem);
			}
		}
		
		/// <summary>Gets the name of the operation.</summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return "Edge routing";
		}
		
		/// <summary>Routes the requested edges in the specified constraint system.</summary>
		/// <param name="system">The constraint system.</param>
		/// <returns>False if a requested edge is already in the system; otherwise true.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Supports(global::com.soldetro.common.ConstraintSystem system)
		{
			// The system is stored first because every later step, CreateRoutingEdge included,
			// reads it.
			this.constraintSystem = system;
			if (!this.requests.isEmpty())
			{
				global::java.util.Iterator iterator = this.requests.iterator();
				while (iterator.hasNext())
				{
					global::com.soldetro.common.EdgeRoutingParams request = (global::com.soldetro.common.EdgeRoutingParams)iterator.next();
					// A request whose edge already has a node ends the call with false. Routing
					// edges built for earlier requests stay in routingEdges.
					if (this.constraintSystem.HasNode(request.edge))
					{
						return false;
					}
					this.CreateRoutingEdge(request);
				}
				// This edge-to-routing-edge map is handed to the default operation so it can find
				// each routed edge.
				global::com.soldetro.util.TSHashMap routingByEdge = new global::com.soldetro.util.TSHashMap(this.routingEdges.size());
				global::java.util.Iterator iterator1 = this.routingEdges.iterator();
				while (iterator1.hasNext())
				{
					global::com.soldetro.common.RoutingEdge routingEdge = (global::com.soldetro.common.RoutingEdge)iterator1.next();
					routingByEdge.put(routingEdge.GetEdge(), routingEdge);
				}
				this.constraintSystem.Accept((global::com.soldetro.common.ILayoutOption)(new global::com.soldetro.common.DefaultOperation2(this.cache, routingByEdge, this.clipper, this.flexiblePlacement)));
				// Every vertex receives the cache settings after the default operation has run.
				iterator1 = system.Vertices().iterator();
				while (iterator1.hasNext())
				{
					((global::com.soldetro.common.TBox)iterator1.next()).Accept(this.cache.GetSettings());
				}
				this.constraintSystem.Accept((global::com.soldetro.common.ILayoutOption)(new global::com.soldetro.common.OrderingStep()));
				this.LogDebug("Initializing diagram..");
				iterator1 = this.constraintSystem.Nodes().iterator();
				while (iterator1.hasNext())
				{
					global::com.soldetro.common.PathShape shape = (global::com.soldetro.common.PathShape)iterator1.next();
					// A node whose payload has no saved weight gets -1.
					shape.SetCoordinate(this.GetEdgeWeight(shape.Payload), this.cache.GetSettings());
				}
				// Each routing edge is extended by 5 before bundling.
				iterator1 = this.routingEdges.iterator();
				while (iterator1.hasNext())
				{
					((global::com.soldetro.common.RoutingEdge)iterator1.next()).ExtendBy(5d);
				}
				global::java.util.List list = this.RouteBundles();
				this.ResetLabels(list);
			}
			else
			{
				// With no requests, only the default operation runs, with an empty map, and the
				// call still returns true.
				this.constraintSystem.Accept((global::com.soldetro.common.ILayoutOption)(new global::com.soldetro.common.DefaultOperation2(this.cache, new global::com.soldetro.util.TSHashMap(), this.clipper, this.flexiblePlacement)));
			}
			return true;
		}

		static EdgeRouter2()
		{
			// The debug flag is read once when the type initializes, so later changes to the debug
			// level do not affect LogDebug.
			EdgeRouter2.debugEnabled = global::com.soldetro.util.TSSystem.isDebugLevelOn(3);
		}

		/// <summary>
		/// The routing edges.
		/// </summary>
		private global::com.soldetro.common.EdgeList routingEdges;

		/// <summary>
		/// The routing requests.
		/// </summary>
		private global::java.util.List requests;

		/// <summary>
		/// The saved weights by key.
		/// </summary>
		private global::java.util.Map edgeWeights;

		/// <summary>
		/// The constraint system being routed.
		/// </summary>
		private global::com.soldetro.common.ConstraintSystem constraintSystem;

		/// <summary>
		/// The endpoint clipper.
		/// </summary>
		private global::com.soldetro.common.EdgeEndpointClipper clipper;

		/// <summary>
		/// The route cache.
		/// </summary>
		private global::com.soldetro.common.EdgeRouteCache cache;

		/// <summary>
		/// Whether debug level 3 is on.
		/// </summary>
		private static bool debugEnabled;

		/// <summary>
		/// The flexible-placement flag passed on to the default operation.
		/// </summary>
		private bool flexiblePlacement;
	}
}
