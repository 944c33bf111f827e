/*
 * Configures and runs graph layouts on the TS graph types. HierarchicalLayoutInputFactory reads
 * tailor values into a HierarchicalLayoutSettings object. HierarchicalLayout positions nodes in
 * one of three ways: a nested ContactNodeLayout followed by a search over rotations, a grid, or
 * constraint-solver compaction. It then clips edges. StraightEdgeLayout runs a RadialLayout and
 * straightens edges. ContactNodeLayout drives its nested ContactNodeCollector through a shared
 * LayoutConstraintSettings object, copying fixed flags, edge weights and contact nodes across a
 * GraphCopyMap. Each layout casts GetInput to a specific settings type in ApplyLayout, so the
 * matching input must be supplied before it runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
namespace com.soldetro.common
{
	/// <summary>
	/// Holds the options for a hierarchical layout, filled by
	/// HierarchicalLayoutInputFactory.CreateSettings. Both constructors set the same defaults:
	/// variable level spacing on, level alignment 0, level direction 3, mode 2, directed, node
	/// sizes not kept, backward edge mode 0.
	/// </summary>
	[SourceFile(null)]
	public class HierarchicalLayoutSettings : LayoutSettings2
	{
		private NodeSpacingModel spacingModel;

		private bool variableLevelSpacing;

		private int levelAlignment;

		private int levelDirection;

		private int mode;

		private bool directed;

		private bool keepNodeSizes;

		private int backwardEdgeMode;

		private bool performLabeling;

		/// <summary>
		/// Created only by the graph constructor. After the parameterless constructor this stays
		/// null, and so does edgeProperties, so AddNodeProperties and AddEdgeProperties need an
		/// instance built with a graph.
		/// </summary>
		private Map nodeProperties;

		private Map edgeProperties;

		private Map constraints;

		/// <summary>
		/// Stores the caller's map reference as is. GetConstraints returns that same object, so
		/// later changes the caller makes to it are seen here. The field is null until this is
		/// called.
		/// </summary>
		public virtual void SetConstraints(Map m)
		{
			constraints = m;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HierarchicalLayoutSettings()
		{
			variableLevelSpacing = true;
			levelAlignment = 0;
			levelDirection = 3;
			mode = 2;
			directed = true;
			keepNodeSizes = false;
			backwardEdgeMode = 0;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Passes the graph and constraint manager to LayoutSettings2 and creates the two property
		/// maps, which start empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HierarchicalLayoutSettings(TSDGraph tsdg, TSConstraintManager tscm)
			: base(tsdg, tscm)
		{
			variableLevelSpacing = true;
			levelAlignment = 0;
			levelDirection = 3;
			mode = 2;
			directed = true;
			keepNodeSizes = false;
			backwardEdgeMode = 0;
			nodeProperties = new TSHashMap();
			edgeProperties = new TSHashMap();
			GC.KeepAlive(this);
		}

		public virtual void SetSpacing(NodeSpacingModel spacing)
		{
			spacingModel = spacing;
		}

		internal virtual NodeSpacingModel GetSpacing()
		{
			return spacingModel;
		}

		public virtual void SetVariableLevelSpacing(bool value)
		{
			int num = (value ? 1 : 0);
			variableLevelSpacing = num != 0;
		}

		internal virtual bool IsVariableLevelSpacing()
		{
			return variableLevelSpacing;
		}

		public virtual void SetLevelAlignment(int value)
		{
			levelAlignment = value;
		}

		internal virtual int GetLevelAlignment()
		{
			return levelAlignment;
		}

		public virtual void SetLevelDirection(int value)
		{
			levelDirection = value;
		}

		internal virtual int GetLevelDirection()
		{
			return levelDirection;
		}

		public virtual void SetMode(int value)
		{
			mode = value;
		}

		internal virtual int GetMode()
		{
			return mode;
		}

		public virtual bool IsDirected()
		{
			return directed;
		}

		public virtual void SetDirected(bool value)
		{
			int num = (value ? 1 : 0);
			directed = num != 0;
		}

		public virtual void SetKeepNodeSizes(bool value)
		{
			int num = (value ? 1 : 0);
			keepNodeSizes = num != 0;
		}

		internal virtual bool IsKeepNodeSizes()
		{
			return keepNodeSizes;
		}

		public virtual int GetBackwardEdgeMode()
		{
			return backwardEdgeMode;
		}

		public virtual void SetBackwardEdgeMode(int value)
		{
			backwardEdgeMode = value;
		}

		public virtual bool IsPerformLabeling()
		{
			return performLabeling;
		}

		public virtual void SetPerformLabeling(bool value)
		{
			int num = (value ? 1 : 0);
			performLabeling = num != 0;
		}

		/// <summary>
		/// Merges rather than replaces. Each entry of m is put into nodeProperties, overwriting a
		/// value under the same key, and keys absent from m are kept. For example, with {a=1, b=2}
		/// stored, adding {b=5, c=3} leaves {a=1, b=5, c=3}. m must not be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddNodeProperties(Map m)
		{
			Iterator iterator = m.keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object key = iterator.next();
				object value = m.@get(key);
				nodeProperties.put(key, value);
			}
		}

		/// <summary>
		/// Returns the stored map itself, so changes made through the returned map change these
		/// settings.
		/// </summary>
		public virtual Map GetNodeProperties()
		{
			return nodeProperties;
		}

		/// <summary>
		/// Same merge rule as AddNodeProperties, applied to edgeProperties: keys in m overwrite,
		/// other stored keys stay.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddEdgeProperties(Map m)
		{
			Iterator iterator = m.keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				object key = iterator.next();
				object value = m.@get(key);
				edgeProperties.put(key, value);
			}
		}

		public virtual Map GetEdgeProperties()
		{
			return edgeProperties;
		}

		public virtual Map GetConstraints()
		{
			return constraints;
		}
	}
	/// <summary>
	/// Layout step that places nodes with a nested RadialLayout run on the same parameters. It then
	/// fits nodes within margins, straightens every edge, and records node groups and labels in the
	/// radial layout's output table.
	/// </summary>
	[SourceFile(null)]
	public class StraightEdgeLayout : OrthogonalConnectorRouter
	{
		private const int MinimumMargin = 12;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StraightEdgeLayout()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			// The input must be a LayoutParameters instance; any other input makes this cast
			// throw.
			LayoutParameters parameters = (LayoutParameters)this.GetInput();
			TSDGraph gTSDGraph = this.GetGraph();
			// Connectors and bends are removed before the nested layout moves nodes, because edges
			// are rebuilt as straight lines further down.
			TSCommonGraphLayoutHelper.discardEdgeConnectors(gTSDGraph, this.GetObstacles());
			TSCommonGraphLayoutHelper.discardAllBends(gTSDGraph);
			RadialLayout radialLayout = new RadialLayout();
			radialLayout.Initialize(parameters);
			radialLayout.Run();
			// The radial layout's output table becomes this layout's output, and the lists set
			// below are written into that same table, so callers read them from GetOutput.
			NodeValueTable valueTable = (NodeValueTable)radialLayout.GetOutput();
			this.SetOutput(valueTable);
			// Each margin is raised to at least 12. A bottom margin of 5 becomes 12, while a top
			// margin of 20 stays 20. The four weights are passed through unchanged.
			this.ArrangeNodesAroundBounds(java.lang.Math.max(parameters.BottomMargin(), 12d), java.lang.Math.max(parameters.TopMargin(), 12d), parameters.LeftWeight(), parameters.RightWeight(), parameters.BottomWeight(), parameters.TopWeight());
			TSCommonGraphLayoutHelper.makeStraightEdges(gTSDGraph, 5d, this.GetObstacles(), true);
			valueTable.SetTertiaryList(parameters.NodeGroupC());
			valueTable.SetQuaternaryList(parameters.NodeGroupD());
			valueTable.SetPrimaryList(parameters.NodeGroupA());
			valueTable.SetSecondaryList(parameters.NodeGroupB());
			// Collections.EMPTY_LIST cannot be modified, so addAll is only called on the list
			// returned by buildNodeLabels, never on this default.
			List sizeLabeledNodesAndEdges = Collections.EMPTY_LIST;
			if (parameters.AllowsRotation())
			{
				sizeLabeledNodesAndEdges = gTSDGraph.buildNodeLabels();
				sizeLabeledNodesAndEdges.addAll(gTSDGraph.buildEdgeLabels());
			}
			valueTable.SetAuxiliaryList(sizeLabeledNodesAndEdges);
			// Bounds are recomputed last, after every node and edge move above.
			gTSDGraph.updateBounds();
		}
	}
	/// <summary>
	/// Builds HierarchicalLayoutSettings from service input. General settings are applied first,
	/// then the layout objects are collected, then the tailor values are copied in.
	/// </summary>
	[SourceFile(null)]
	public class HierarchicalLayoutInputFactory : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LayoutSettings2 CreateSettings(TSServiceInputData tssid, TSDGraph tsdg, TSConstraintManager tscm)
		{
			HierarchicalLayoutSettings settings = new HierarchicalLayoutSettings(tsdg, tscm);
			GeneralLayoutConfigurer.ApplyGeneralLayoutSettings(tssid, tsdg, settings);
			TSHierarchicalLayoutInputTailor tSHierarchicalLayoutInputTailor = new TSHierarchicalLayoutInputTailor(tssid, tsdg);
			TSLabelingInputTailor tSLabelingInputTailor = new TSLabelingInputTailor(tssid);
			HierarchicalLayoutInputFactory.CollectLayoutObjects(tSHierarchicalLayoutInputTailor, tsdg, settings);
			// Orthogonal routing decides two things below: which edge spacing values go into the
			// NodeSpacingModel, and which mode is set.
			int orthogonalRouting = tSHierarchicalLayoutInputTailor.getOrthogonalRouting() ? 1 : 0;
			if (orthogonalRouting != 0)
			{
				// Constant node spacings and edge spacings are halved, while the proportional
				// spacings pass through unchanged. A constant horizontal spacing of 20 is stored
				// as 10. With orthogonal routing, the separate horizontal and vertical edge
				// spacings are used.
				settings.SetSpacing(new NodeSpacingModel(tSHierarchicalLayoutInputTailor.getProportionalHorizontalSpacingBetweenNodes(), tSHierarchicalLayoutInputTailor.getProportionalVerticalSpacingBetweenNodes(), tSHierarchicalLayoutInputTailor.getConstantHorizontalSpacingBetweenNodes() / 2d, tSHierarchicalLayoutInputTailor.getConstantVerticalSpacingBetweenNodes() / 2d, tSHierarchicalLayoutInputTailor.getHorizontalSpacingBetweenEdges() / 2d, tSHierarchicalLayoutInputTailor.getVerticalSpacingBetweenEdges() / 2d));
			}
			else
			{
				// Without orthogonal routing, the single getEdgeSpacing value, halved, is used for
				// both the horizontal and the vertical edge spacing.
				settings.SetSpacing(new NodeSpacingModel(tSHierarchicalLayoutInputTailor.getProportionalHorizontalSpacingBetweenNodes(), tSHierarchicalLayoutInputTailor.getProportionalVerticalSpacingBetweenNodes(), tSHierarchicalLayoutInputTailor.getConstantHorizontalSpacingBetweenNodes() / 2d, tSHierarchicalLayoutInputTailor.getConstantVerticalSpacingBetweenNodes() / 2d, tSHierarchicalLayoutInputTailor.getEdgeSpacing() / 2d, tSHierarchicalLayoutInputTailor.getEdgeSpacing() / 2d));
			}
			settings.SetVariableLevelSpacing(tSHierarchicalLayoutInputTailor.getVariableLevelSpacing());
			// Directed is the inverse of the tailor's undirected flag.
			settings.SetDirected((tSHierarchicalLayoutInputTailor.getUndirected() ? 0 : 1) != 0);
			settings.SetKeepNodeSizes(tSHierarchicalLayoutInputTailor.getKeepNodeSizes());
			settings.SetLevelAlignment(tSHierarchicalLayoutInputTailor.getLevelAlignment());
			settings.SetLevelDirection(tSHierarchicalLayoutInputTailor.getLevelDirection());
			settings.PassCount(tSHierarchicalLayoutInputTailor.getQuality());
			settings.SetBackwardEdgeMode(tSHierarchicalLayoutInputTailor.getBackwardEdgeMode());
			settings.SetPerformLabeling(tSLabelingInputTailor.getPerformLabeling());
			// Mode 1 for orthogonal routing, otherwise 2, which is also the constructor default.
			if (orthogonalRouting != 0)
			{
				settings.SetMode(1);
			}
			else
			{
				settings.SetMode(2);
			}
			return settings;
		}

		/// <summary>
		/// Collects every node and edge the tailor does not report as embedded, with lists
		/// pre-sized to the graph's counts. Nodes go to SourceNodes and edges to TargetNodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CollectLayoutObjects(TSHierarchicalLayoutInputTailor tslit, TSDGraph tsdg, HierarchicalLayoutSettings settings)
		{
			TSArrayList layoutNodes = new TSArrayList(tsdg.numberOfNodes());
			TSArrayList layoutEdges = new TSArrayList(tsdg.numberOfEdges());
			Iterator iterator = tsdg.nodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDNode tSDNode = (TSDNode)iterator.next();
				if (tslit.getEmbedded(tSDNode))
				{
					continue;
				}
				layoutNodes.add(tSDNode);
			}
			iterator = tsdg.edges().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSDEdge tSDEdge = (TSDEdge)iterator.next();
				if (tslit.getEmbedded(tSDEdge))
				{
					continue;
				}
				layoutEdges.add(tSDEdge);
			}
			settings.SourceNodes(layoutNodes);
			settings.TargetNodes(layoutEdges);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HierarchicalLayoutInputFactory()
		{
		}
	}
	/// <summary>
	/// Layout that positions the graph's nodes without routing edges. ApplyLayout picks an initial
	/// placement, then either compacts it with constraint solvers or replaces it with a sorted
	/// grid, and finally clips edges to the obstacles.
	/// </summary>
	[SourceFile(null)]
	public class HierarchicalLayout : OrthogonalConnectorRouter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HierarchicalLayout()
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Lays nodes out in columns of equal-sized cells starting at center (0, 0). Each cell is
		/// as wide as the widest node plus horizontalGap and as tall as the tallest node plus
		/// verticalGap. Every node's center is set, so earlier positions only matter through the
		/// sort order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceNodesInGrid(double horizontalGap, double verticalGap, bool sortNodes)
		{
			int sort = (sortNodes ? 1 : 0);
			double maxWidth = 0;
			double maxHeight = 0;
			Iterator iterator = this.GetGraph().nodes().iterator();
			while (iterator.hasNext())
			{
				TSDNode tSDNode = (TSDNode)iterator.next();
				maxWidth = java.lang.Math.max(maxWidth, tSDNode.getLocalWidth());
				maxHeight = java.lang.Math.max(maxHeight, tSDNode.getLocalHeight());
			}
			// Column length is the square root of the node count, truncated. With 10 nodes, sqrt
			// gives 3.16, which truncates to 3, giving columns of 3, 3, 3 and 1. With 3 nodes it
			// gives 1, so the nodes form a single row.
			int columnSize = ByteCodeHelper.d2i(java.lang.Math.sqrt(this.GetGraph().numberOfNodes()));
			TSArrayList tSArrayList = new TSArrayList(this.GetGraph().nodes());
			CenterYComparer3 yComparer = new CenterYComparer3(this);
			CenterXComparer4 xComparer = new CenterXComparer4(this);
			maxWidth = maxWidth + horizontalGap;
			maxHeight = maxHeight + verticalGap;
			double x = 0;
			while (true)
			{
				if (tSArrayList.size() <= 0)
				{
					break;
				}
				// When sorting, the remaining nodes are re-sorted with xComparer before each
				// column is taken, and the taken column is sorted with yComparer before placement.
				if (sort != 0)
				{
					TSSort.sort(tSArrayList, xComparer);
				}
				// The subList view is copied into its own list because nodes are removed from
				// tSArrayList inside the loop, and changing a list structurally invalidates its
				// subList views.
				TSArrayList column = new TSArrayList(tSArrayList.subList(0, java.lang.Math.min(columnSize, tSArrayList.size())));
				if (sort != 0)
				{
					TSSort.sort(column, yComparer);
				}
				double y = 0;
				Iterator iterator1 = column.iterator();
				while (true)
				{
					if (!iterator1.hasNext())
					{
						break;
					}
					TSGNode tSGNode = (TSGNode)iterator1.next();
					tSGNode.setCenter(x, y);
					y = y + maxHeight;
					tSArrayList.remove(tSGNode);
				}
				x = x + maxWidth;
			}
		}

		/// <summary>
		/// Compacts the current placement. CompactNodes runs first, then a second pair of solver
		/// passes adds column constraints. The horizontal pass uses constraint dimension 1, and the
		/// vertical pass uses dimension 0 with the two gaps swapped for ConstrainColumns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompactLayout(double horizontalGap, double verticalGap, bool compactEdges, bool separateColumns)
		{
			int compact = (compactEdges ? 1 : 0);
			int separate = (separateColumns ? 1 : 0);
			TSDGraph gTSDGraph = this.GetGraph();
			this.CompactNodes((compact != 0 ? true : false), gTSDGraph, horizontalGap, verticalGap);
			ConstraintSolver3 horizontalSolver = new ConstraintSolver3(gTSDGraph.numberOfNodes());
			ConstraintSolver3 verticalSolver = new ConstraintSolver3(gTSDGraph.numberOfNodes());
			LayoutOptionsInput options = (LayoutOptionsInput)this.GetInput();
			options.ConstraintManager().setFulfilled(true);
			LayoutConstraintHelper.EnforceConstraints(horizontalSolver, options.ConstraintManager(), 1);
			this.ConstrainColumns(horizontalSolver, horizontalGap, verticalGap, (separate != 0 ? true : false));
			LayoutConstraintHelper.AlignNodeCentersX(horizontalSolver, gTSDGraph.nodes());
			// The vertical pass runs between the two TransposeAll calls, which is why it reuses
			// AlignNodeCentersX. The second call pairs with the first, so nodes end in their
			// normal orientation.
			NodeTransposer transposer = new NodeTransposer(gTSDGraph.nodes());
			transposer.TransposeAll();
			LayoutConstraintHelper.ApplyLayoutPass(verticalSolver, gTSDGraph.nodes(), horizontalGap, verticalGap / 2d);
			LayoutConstraintHelper.EnforceConstraints(verticalSolver, options.ConstraintManager(), 0);
			this.ConstrainColumns(verticalSolver, verticalGap, horizontalGap, (separate != 0 ? true : false));
			LayoutConstraintHelper.AlignNodeCentersX(verticalSolver, gTSDGraph.nodes());
			transposer.TransposeAll();
		}

		/// <summary>
		/// Adds column constraints to solver. The columns come from NodeColumnBuilder run over the
		/// current graph. Consecutive columns are either separated pairwise or handled by one
		/// ApplyLayoutPass over all nodes. The first nodes of consecutive columns are then kept gap
		/// apart, and each column gets a directional constraint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConstrainColumns(ConstraintSolver3 solver, double gap, double crossGap, bool separateColumns)
		{
			int separate = (separateColumns ? 1 : 0);
			TSDGraph gTSDGraph = this.GetGraph();
			SpacingOptions spacingOptions = new SpacingOptions(gTSDGraph);
			ColumnList columns = new ColumnList();
			NodeColumnBuilder columnBuilder = new NodeColumnBuilder();
			columnBuilder.Initialize(spacingOptions);
			columnBuilder.SetOutput(columns);
			columnBuilder.Run();
			List rankList = columns.GetColumns();
			List list = null;
			// HasSeparationConflict is called for each neighbouring pair of columns (first and
			// second, second and third, and so on); the loop carries the previous column forward.
			if (separate != 0)
			{
				Iterator iterator = rankList.iterator();
				while (iterator.hasNext())
				{
					List previousList = list;
					list = (List)iterator.next();
					if (previousList != null)
					{
						LayoutConstraintHelper.HasSeparationConflict(solver, previousList, list, gap, false);
					}
				}
			}
			else
			{
				LayoutConstraintHelper.ApplyLayoutPass(solver, gTSDGraph.nodes(), crossGap, gap / 2d);
			}
			// Only the first node of each column, get(0), is chained to the first node of the next
			// column with spacing gap.
			TSGNode tSGNode = null;
			Iterator iterator1 = rankList.iterator();
			while (iterator1.hasNext())
			{
				List rankNodes = (List)iterator1.next();
				TSGNode previousNode = tSGNode;
				tSGNode = (TSGNode)rankNodes.@get(0);
				if (previousNode != null)
				{
					LayoutConstraintHelper.HasSpacingConflict(solver, previousNode, tSGNode, gap);
				}
				LayoutConstraintHelper.HasDirectionalConflict(solver, rankNodes, 0, 0);
			}
			// Fresh objects act as keys for two extra variables. Every node of the first column is
			// placed at or after start, and every node of the last column at or before end. This
			// assumes at least one column and no empty first column.
			ValueWrapper start = solver.GetOrCreateVariable(new java.lang.Object());
			ValueWrapper end = solver.GetOrCreateVariable(new java.lang.Object());
			List firstRank = (List)rankList.@get(0);
			List lastRank = (List)rankList.@get(rankList.size() - 1);
			Iterator iterator2 = firstRank.iterator();
			while (iterator2.hasNext())
			{
				tSGNode = (TSGNode)iterator2.next();
				solver.TryAddSeparation(start, solver.GetOrCreateVariable(tSGNode), 0d);
			}
			iterator2 = lastRank.iterator();
			while (iterator2.hasNext())
			{
				tSGNode = (TSGNode)iterator2.next();
				solver.TryAddSeparation(solver.GetOrCreateVariable(tSGNode), end, 0d);
			}
			solver.ComputeSlack(start, end);
			// A third variable is fixed at 0, and slack is computed from start to it, giving the
			// solve a fixed reference point.
			ValueWrapper anchor = solver.GetOrCreateVariable(new java.lang.Object());
			solver.TryAddFixedBound(anchor, 0d);
			solver.ComputeSlack(start, anchor);
		}

		/// <summary>
		/// Tries a series of rotation angles about the graph's center and keeps the one whose
		/// bounding box has the smallest area. The unrotated area is the starting best.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RotateToMinimizeArea(TSDGraph graph)
		{
			GraphRotator rotator = new GraphRotator();
			RotationState rotationState = new RotationState(graph);
			rotator.Initialize(rotationState);
			graph.updateBounds();
			// The center is read once, before any trial, so every trial rotates about the same
			// point.
			TSConstPoint localCenter = graph.getLocalCenter();
			rotationState.SetCenter(localCenter);
			double bestAngle = 0;
			double smallestArea = this.ComputeArea(graph);
			double angle = 0;
			// Angles run from 0 up to but not including 6.283185307179586, in steps of
			// 0.39269908169872414.
			while (angle < 6.283185307179586)
			{
				rotationState.SetAngle(angle);
				rotator.Run();
				graph.updateBounds();
				double area = this.ComputeArea(graph);
				// The comparison is strict, so on equal areas the earlier angle wins. If no trial
				// is smaller than the starting area, bestAngle stays 0.
				if (area < smallestArea)
				{
					bestAngle = angle;
					smallestArea = area;
				}
				// After each measurement, the rotator runs again with the negated angle before the
				// next trial angle is set.
				rotationState.SetAngle(-angle);
				rotator.Run();
				angle = angle + 0.39269908169872414;
			}
			// The chosen angle is applied once more after the loop, and bounds are refreshed for
			// later steps.
			rotationState.SetAngle(bestAngle);
			rotator.Run();
			graph.updateBounds();
		}

		/// <summary>
		/// Two solver passes over node positions: horizontal with constraint dimension 1, then
		/// vertical with dimension 0 between the TransposeAll calls. Each pass clamps node centers
		/// and aligns them. When includeEdges is set, each pass first adds the layout pass and edge
		/// constraints, with the gaps swapped for the vertical pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CompactNodes(bool includeEdges, TSDGraph graph, double horizontalGap, double verticalGap)
		{
			int withEdges = (includeEdges ? 1 : 0);
			ConstraintSolver3 horizontalSolver = new ConstraintSolver3(graph.numberOfNodes());
			ConstraintSolver3 verticalSolver = new ConstraintSolver3(graph.numberOfNodes());
			LayoutOptionsInput options = (LayoutOptionsInput)this.GetInput();
			options.ConstraintManager().setFulfilled(true);
			LayoutConstraintHelper.EnforceConstraints(horizontalSolver, options.ConstraintManager(), 1);
			if (withEdges != 0)
			{
				LayoutConstraintHelper.ApplyLayoutPass(horizontalSolver, graph.nodes(), horizontalGap, verticalGap / 2d);
				ConstraintSolver3 edgeSolver = horizontalSolver;
				LayoutConstraintHelper.ApplyEdgeConstraints(edgeSolver, new TSArrayList(graph.edges()), true);
			}
			LayoutConstraintHelper.ClampNodeCenters(horizontalSolver, graph.nodes());
			LayoutConstraintHelper.AlignNodeCentersX(horizontalSolver, graph.nodes());
			NodeTransposer transposer = new NodeTransposer(graph.nodes());
			transposer.TransposeAll();
			LayoutConstraintHelper.EnforceConstraints(verticalSolver, options.ConstraintManager(), 0);
			if (withEdges != 0)
			{
				LayoutConstraintHelper.ApplyLayoutPass(verticalSolver, graph.nodes(), verticalGap, horizontalGap / 2d);
				ConstraintSolver3 edgeSolver2 = verticalSolver;
				LayoutConstraintHelper.ApplyEdgeConstraints(edgeSolver2, new TSArrayList(graph.edges()), true);
			}
			LayoutConstraintHelper.ClampNodeCenters(verticalSolver, graph.nodes());
			LayoutConstraintHelper.AlignNodeCentersX(verticalSolver, graph.nodes());
			transposer.TransposeAll();
		}

		/// <summary>
		/// Reads the graph's stored width and height, so callers run updateBounds first, as
		/// RotateToMinimizeArea does before each measurement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ComputeArea(TSDGraph graph)
		{
			return graph.getLocalWidth() * graph.getLocalHeight();
		}

		/// <summary>
		/// Initial placement depends on two flags. With preserved edge routes and no seed, a
		/// ContactNodeLayout runs with the obstacles fixed and the result is rotated to minimize
		/// area. Without preserved routes and without a seed, nodes start in an unsorted grid. With
		/// a seed, nodes keep their current positions either way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			TSDGraph gTSDGraph = this.GetGraph();
			TSCommonGraphLayoutHelper.discardAllBends(this.GetGraph());
			TSCommonGraphLayoutHelper.discardEdgeConnectors(this.GetGraph(), this.GetObstacles());
			LayoutOptionsInput options = (LayoutOptionsInput)this.GetInput();
			if (options.GetPreserveEdgeRoutes())
			{
				if (!options.UseSeed())
				{
					ContactNodeLayout contactLayout = new ContactNodeLayout();
					LayoutConstraintSettings constraintSettings = new LayoutConstraintSettings();
					constraintSettings.Graph(gTSDGraph);
					constraintSettings.UseSeed(false);
					constraintSettings.FixedNodes(this.GetObstacles());
					contactLayout.Initialize(constraintSettings);
					contactLayout.Run();
					this.RotateToMinimizeArea(gTSDGraph);
				}
			}
			else if (!options.UseSeed())
			{
				this.PlaceNodesInGrid(options.GetHorizontalSpacing(), options.GetVerticalSpacing(), false);
			}
			// When node order is not kept, the sorted grid replaces every position. The placement
			// above then only affects the order of the sort.
			if (options.GetKeepNodeOrder())
			{
				this.CompactLayout(options.GetHorizontalSpacing(), options.GetVerticalSpacing(), options.GetUseCompactSpacing(), options.GetAllowCrossing());
			}
			else
			{
				this.PlaceNodesInGrid(options.GetHorizontalSpacing(), options.GetVerticalSpacing(), true);
			}
			// Edges are clipped last, after nodes reach their final positions.
			TSCommonGraphLayoutHelper.clipEdges(this.GetGraph(), this.GetObstacles());
		}
	}
	/// <summary>
	/// Layout that positions nodes under constraints built for contact node groups. It drives a
	/// nested ContactNodeCollector whose primary step is StraightEdgeLayoutStep and secondary step
	/// is ConstraintAnchorLayout, then fits nodes within margins, straightens edges and reports
	/// labels in a LayoutResult.
	/// </summary>
	[SourceFile(null)]
	public class ContactNodeLayout : OrthogonalConnectorRouter
	{
		/// <summary>
		/// Set from settings.SourceNodes at the start of ApplyLayout.
		/// </summary>
		internal List ConstrainedNodes;

		/// <summary>
		/// Read by ContactNodeCollector.PrepareLayout to choose SourceNodes. It is replaced only
		/// when the input uses a seed; otherwise it keeps its current contents, which is an empty
		/// set on a new instance.
		/// </summary>
		internal Set ContactNodeSet = new NodeSet();

		private const int MinimumMargin = 12;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContactNodeLayout()
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyLayout()
		{
			LayoutConstraintSettings settings = (LayoutConstraintSettings)this.GetInput();
			TSDGraph gTSDGraph = this.GetGraph();
			// Constraints for the four node groups and the four side weights are added to the
			// constraint manager before anything moves.
			TSCommonGraphLayoutHelper.addConstraintsForContactNodes(gTSDGraph, this.GetConstraintManager(), settings.NodeGroupA(), settings.NodeGroupB(), settings.NodeGroupC(), settings.NodeGroupD(), settings.LeftWeight(), settings.RightWeight(), settings.BottomWeight(), settings.TopWeight(), null, null, null);
			// Read before the nested runs and written back by settings.ExtraNodes(blockedEdges)
			// afterward, so whatever ExtraNodes holds once collector.Run returns is replaced by
			// this value.
			Set blockedEdges = settings.ExtraNodes();
			TSCommonGraphLayoutHelper.discardEdgeConnectors(gTSDGraph, this.GetObstacles());
			TSCommonGraphLayoutHelper.discardAllBends(gTSDGraph);
			StraightEdgeLayoutStep straightStep = new StraightEdgeLayoutStep();
			straightStep.Initialize(settings);
			ConstraintAnchorLayout anchorLayout = new ConstraintAnchorLayout();
			LayoutOptions2 layoutOptions = new LayoutOptions2(gTSDGraph.numberOfNodes());
			this.ConstrainedNodes = settings.SourceNodes();
			// With a seed, the constrained nodes become the contact set and Smoothing decides
			// whether the anchor layout is enabled. Without one, the anchor layout is always
			// enabled, and it uses a seed only if at least one of the four node groups is
			// non-empty.
			if (settings.UseSeed())
			{
				this.ContactNodeSet = new NodeSet(this.ConstrainedNodes);
				layoutOptions.UseSeed(true);
				layoutOptions.SetEnabled(settings.Smoothing());
			}
			else
			{
				layoutOptions.UseSeed((!settings.NodeGroupA().isEmpty() || !settings.NodeGroupB().isEmpty() || !settings.NodeGroupC().isEmpty() || !settings.NodeGroupD().isEmpty() ? 1 : 0) != 0);
				layoutOptions.SetEnabled(true);
			}
			// When not rotated, GetNodeSpacing becomes the edge spacing and node spacing is 0.
			// When rotated, the settings' own EdgeSpacing and NodeSpacing are used.
			if (!settings.Rotated())
			{
				layoutOptions.EdgeSpacing(settings.GetNodeSpacing());
				layoutOptions.NodeSpacing(0d);
			}
			else
			{
				layoutOptions.EdgeSpacing(settings.EdgeSpacing());
				layoutOptions.NodeSpacing(settings.NodeSpacing());
			}
			// Balanced settings use MaxDistance for the border and MinDistance for edge spacing;
			// otherwise EdgeSpacing and NodeSpacing fill those two slots.
			if (!settings.Balanced())
			{
				layoutOptions.SetBorderSpacing(settings.EdgeSpacing());
				layoutOptions.SetEdgeSpacing(settings.NodeSpacing());
			}
			else
			{
				layoutOptions.SetBorderSpacing(settings.MaxDistance());
				layoutOptions.SetEdgeSpacing(settings.MinDistance());
			}
			layoutOptions.Balanced(settings.Balanced());
			layoutOptions.Padding(settings.Padding());
			anchorLayout.Initialize(layoutOptions);
			ContactNodeCollector collector = new ContactNodeCollector(this, settings);
			ConstraintLayoutOptions constraintOptions = new ConstraintLayoutOptions(this.GetGraph(), settings.ConstraintManager());
			constraintOptions.FixedNodes(this.GetObstacles());
			// The collector's seed flag comes from this layout's IsEnabled, not from the settings.
			constraintOptions.UseSeed(this.IsEnabled());
			constraintOptions.SetHasConstraints(true);
			constraintOptions.SetPrimaryLayout(straightStep);
			constraintOptions.SetSecondaryLayout(anchorLayout);
			constraintOptions.Options(settings.Options());
			collector.Initialize(constraintOptions);
			collector.Run();
			settings.ExtraNodes(blockedEdges);
			this.ArrangeNodesAroundBounds(java.lang.Math.max(settings.BottomMargin(), 12d), java.lang.Math.max(settings.TopMargin(), 12d), settings.LeftWeight(), settings.RightWeight(), settings.BottomWeight(), settings.TopWeight());
			// Obstacles and the saved ExtraNodes together form the object set passed to
			// makeStraightEdges.
			NodeSet straightEdgeObjects = new NodeSet(this.GetObstacles());
			straightEdgeObjects.addAll(blockedEdges);
			TSCommonGraphLayoutHelper.makeStraightEdges(gTSDGraph, 5d, straightEdgeObjects, true);
			// Labels are built only when the settings retain them; otherwise the result carries
			// the immutable empty list.
			List sizeLabeledNodesAndEdges = Collections.EMPTY_LIST;
			if (settings.IsRetainLabels())
			{
				sizeLabeledNodesAndEdges = gTSDGraph.buildNodeLabels();
				sizeLabeledNodesAndEdges.addAll(gTSDGraph.buildEdgeLabels());
			}
			LayoutResult result = new LayoutResult();
			result.SetAuxiliaryList(sizeLabeledNodesAndEdges);
			this.SetOutput(result);
			gTSDGraph.updateBounds();
		}

		/// <summary>
		/// Nested constraint layout that, before laying out, copies per-node and per-edge data from
		/// the owner's settings onto the graph it receives.
		/// </summary>
		[SourceFile(null)]
		[InnerClass(null, Modifiers.Protected)]
		public class ContactNodeCollector : ConstraintLayout
		{
			internal LayoutConstraintSettings LayoutSettings;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ContactNodeLayout Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal ContactNodeCollector(ContactNodeLayout owner, LayoutConstraintSettings settings)
			{
				this.Owner = owner;
				this.LayoutSettings = settings;
				GC.KeepAlive(this);
			}

			/// <summary>
			/// Every node of tsdg whose mapped copy is a fixed node is marked fixed too. Flags are
			/// only added here, never cleared.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void PrepareLayout(TSDGraph tsdg, GraphCopyMap copyMap)
			{
				Iterator iterator = tsdg.nodes().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSDNode tSDNode = (TSDNode)iterator.next();
					if (!this.LayoutSettings.IsFixedNode((TSDNode)copyMap.GetNodeCopy(tSDNode)))
					{
						continue;
					}
					this.LayoutSettings.SetFixedNode(tSDNode, true);
				}
				// Every edge of tsdg gets an explicit weight equal to its mapped copy's weight.
				// Copies with no stored weight give 1, so each such edge is stored with weight 1.
				iterator = tsdg.edges().iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TSDEdge tSDEdge = (TSDEdge)iterator.next();
					TSDEdge edgeCopy = (TSDEdge)copyMap.GetEdgeCopy(tSDEdge);
					this.LayoutSettings.SetEdgeWeight(tSDEdge, this.LayoutSettings.GetEdgeWeight3(edgeCopy));
				}
				// SourceNodes is replaced by the nodes of tsdg whose mapped copy is in the owner's
				// ContactNodeSet. An empty set therefore yields an empty list.
				NodeList arrayList = new NodeList();
				Iterator iterator1 = tsdg.nodes().iterator();
				while (iterator1.hasNext())
				{
					TSDNode originalNode = (TSDNode)iterator1.next();
					TSDNode nodeCopy = (TSDNode)copyMap.GetNodeCopy(originalNode);
					if (!this.Owner.ContactNodeSet.contains(nodeCopy))
					{
						continue;
					}
					arrayList.add(originalNode);
				}
				this.LayoutSettings.SourceNodes(arrayList);
			}
		}
	}
	/// <summary>
	/// Settings for ContactNodeLayout and ContactNodeCollector: spacing, scale, style flags,
	/// per-edge weights, and sets of fixed and reference nodes.
	/// </summary>
	[SourceFile(null)]
	public class LayoutConstraintSettings : LayoutSettings2
	{
		internal List FixedNodeList;

		internal Map NodeValues;

		private double nodeSpacing = 10;

		private int edgeStyle = 1;

		private double factor = 1;

		/// <summary>
		/// Edge-to-weight map with boxed doubles. Edges without an entry read as weight 1 through
		/// GetEdgeWeight3.
		/// </summary>
		private Map edgeWeights;

		private Set fixedNodes;

		private Set referenceNodes;

		private bool contactAlignment = true;

		private double nodeScale = 1;

		private bool centerNodes = false;

		private bool retainLabels = true;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutConstraintSettings()
			: this(null, null)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Accepts a null graph, which is what the parameterless constructor passes; the weight map
		/// is then created with default capacity instead of one sized to the edge count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutConstraintSettings(TSDGraph tsdg, TSConstraintManager tscm)
			: base(tsdg, tscm)
		{
			if (tsdg != null)
			{
				edgeWeights = new TSHashMap(tsdg.numberOfEdges());
			}
			else
			{
				edgeWeights = new TSHashMap();
			}
			fixedNodes = new NodeSet();
			referenceNodes = new NodeSet();
			GC.KeepAlive(this);
		}

		public virtual void SetNodeSpacing(double d)
		{
			nodeSpacing = d;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetEdgeWeight(TSDEdge tsde, double d)
		{
			edgeWeights.put(tsde, new java.lang.Double(d));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFixedNode(TSDNode tsdn, bool b)
		{
			int num = (b ? 1 : 0);
			if (num == 0)
			{
				fixedNodes.remove(tsdn);
			}
			else
			{
				fixedNodes.add(tsdn);
			}
		}

		public virtual void SetNodeScale(double d)
		{
			nodeScale = d;
		}

		/// <summary>
		/// Switches the graph while keeping existing weights: a non-empty edgeWeights map survives
		/// the change. Only a null or empty map is recreated, sized to the new graph's edge count
		/// when the graph actually changed and non-null, otherwise with default capacity.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Graph(TSDGraph tsdg)
		{
			TSDGraph gTSDGraph = this.Graph();
			base.Graph(tsdg);
			if (tsdg != null && gTSDGraph != tsdg && (edgeWeights == null || edgeWeights.isEmpty()))
			{
				edgeWeights = new TSHashMap(tsdg.numberOfEdges());
			}
			else if (edgeWeights == null || edgeWeights.isEmpty())
			{
				edgeWeights = new TSHashMap();
			}
		}

		public virtual void SetContactAlignment(bool b)
		{
			int num = (b ? 1 : 0);
			contactAlignment = num != 0;
		}

		public virtual void SetFactor(double d)
		{
			factor = d;
		}

		public virtual void SetEdgeStyle(int i)
		{
			edgeStyle = i;
		}

		public virtual void SetRetainLabels(bool b)
		{
			int num = (b ? 1 : 0);
			retainLabels = num != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsFixedNode(TSDNode tsdn)
		{
			return this.fixedNodes.contains(tsdn);
		}

		public virtual double GetNodeSpacing()
		{
			return nodeSpacing;
		}

		/// <summary>
		/// True only when the reference set is non-empty and contains the node; an empty set makes
		/// every node non-reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool IsReferenceNode(TSDNode node)
		{
			return (this.referenceNodes.isEmpty() || !this.referenceNodes.contains(node) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetReferenceNode(TSDNode tsdn, bool b)
		{
			int num = (b ? 1 : 0);
			if (num == 0)
			{
				referenceNodes.remove(tsdn);
			}
			else
			{
				referenceNodes.add(tsdn);
			}
		}

		/// <summary>
		/// Returns the stored weight, or 1 when the edge has no entry, so unset edges weigh 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double GetEdgeWeight3(TSDEdge tsde)
		{
			java.lang.Double weight = (java.lang.Double)edgeWeights.@get(tsde);
			if (weight != null)
			{
				return weight.doubleValue();
			}
			return 1;
		}

		public virtual double GetNodeScale()
		{
			return nodeScale;
		}

		public virtual double GetFactor()
		{
			return factor;
		}

		public virtual int GetEdgeStyle()
		{
			return edgeStyle;
		}

		public virtual bool IsContactAlignment()
		{
			return contactAlignment;
		}

		public virtual bool IsCenterNodes()
		{
			return centerNodes;
		}

		public virtual bool IsRetainLabels()
		{
			return retainLabels;
		}

		public virtual void SetCenterNodes(bool b)
		{
			int num = (b ? 1 : 0);
			centerNodes = num != 0;
		}

		/// <summary>
		/// Clears only the edge weights before the base reset; fixed and reference node sets are
		/// left as they are.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void ResetState()
		{
			if (edgeWeights != null)
			{
				edgeWeights.clear();
			}
			base.ResetState();
		}
	}
	/// <summary>
	/// Map from node to integer index, stored as boxed Integer values.
	/// </summary>
	[SourceFile(null)]
	public class NodeIndexMap : ListContainer
	{
		private Map nodeIndices;

		public virtual Map GetNodeIndices()
		{
			return nodeIndices;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeIndexMap(int i)
		{
			nodeIndices = new TSHashMap(i);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns -1 for a node with no index, so valid stored indexes should not be negative if
		/// callers rely on -1 to mean absent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeIndex(TSNode tsn)
		{
			object obj = nodeIndices.@get(tsn);
			if (obj == null)
			{
				return -1;
			}
			return ((java.lang.Integer)obj).intValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetNodeIndex(TSNode tsn, int i)
		{
			nodeIndices.put(tsn, new java.lang.Integer(i));
		}

		/// <summary>
		/// Replaces the map reference itself. Values in m must be java.lang.Integer, or
		/// GetNodeIndex fails its cast.
		/// </summary>
		public virtual void SetNodeIndices(Map m)
		{
			nodeIndices = m;
		}

		/// <summary>
		/// Starts with a map of initial capacity 16.
		/// </summary>
		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeIndexMap()
			: this(16)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Clears the index map if one is set, tolerating a null map installed through
		/// SetNodeIndices, then resets the base state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void ResetState()
		{
			if (nodeIndices != null)
			{
				nodeIndices.clear();
			}
			base.ResetState();
		}
	}
}
