/*
 * Places the labels of every graph in the registry into a constraint system, driven by Supports.
 * Supports first turns the registry's four node groups into lookup maps and collects all labels.
 * It then sorts each label into internal, external, unplaced, or linked to a label shape already
 * in the system. Internal labels get their bounds updated, and external labels go through a
 * label-layout run before becoming LabelNode shapes tied to node sides or edge segments. Last,
 * two-side groups and ordering chains are added between label shapes. The lists, labelOptions and
 * labelData are instance state that later steps read from earlier ones, so the call order in
 * Supports matters.
 */
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Acts as an ILayoutOption named "Labeling". Its Supports method does the whole placement as a
	/// side effect and then reports true.
	/// </summary>
	public class LabelPlacer3 : java.lang.Object, ILayoutOption
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeStatics() { }

		/// <summary>
		/// Rebuilt by each ClassifyLabels call. It holds labels whose owner already has a shape but
		/// the label has none, plus labels whose existing shape is fixed or too small.
		/// </summary>
		private java.util.List externalLabels;
		/// <summary>
		/// Filled by ClassifyLabels, by PlaceExternalLabels for labels the layout output left out,
		/// and by AddUnplacedLabel. PlaceUnplacedLabels lays it out later.
		/// </summary>
		private java.util.List unplacedLabels;
		/// <summary>
		/// Labels marked selected in their graph's LabelStore, and edge or kind-1 node labels where
		/// neither the owner nor the label has a shape. PlaceInternalLabels updates their bounds.
		/// </summary>
		private java.util.List internalLabels;
		private LayoutSettings4 settings;
		private GraphRegistry registry;
		/// <summary>
		/// This map and the three other group maps map each node to itself and serve only as
		/// membership sets. BuildNodeGroupMaps builds them and PlaceNodeLabel consults them, one
		/// per label index 0 to 3.
		/// </summary>
		private java.util.Map firstGroupNodes;
		private java.util.Map secondGroupNodes;
		/// <summary>
		/// Recreated on every RunLabeling call. PlaceEdgeLabel and PlaceNodeLabel read label kinds
		/// and modes from the most recent instance.
		/// </summary>
		private ExtendedLayoutOptions labelOptions;
		private java.util.Map thirdGroupNodes;
		private java.util.Map fourthGroupNodes;
		/// <summary>
		/// Every label of every registry graph, in graph order. The center save and restore around
		/// a layout run iterate over this list.
		/// </summary>
		private java.util.List graphLabels;
		/// <summary>
		/// Output of the last layout task. Gives the position, index and placed-edge list that
		/// PlaceExternalLabels, PlaceEdgeLabel and PlaceNodeLabel rely on.
		/// </summary>
		private LabelData labelData;
		/// <summary>
		/// LabelNode shapes created through AddLabelNode, reset at the start of
		/// PlaceExternalLabels. The two chain passes sort this list in place, each with its own
		/// comparator.
		/// </summary>
		private java.util.List labelNodes;
		private static java.util.Comparator sourceOrderComparator;
		private static java.util.Comparator targetOrderComparator;
		/// <summary>
		/// Factor applied to half of a label's larger dimension in ComputeLabelRadius before that
		/// result is clamped.
		/// </summary>
		public const double RadiusScale = 0.10526315789473684;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LabelPlacer3(LayoutSettings4 settings, GraphRegistry registry)
		{
			// Only the two references are stored here. All lists and maps stay null until Supports
			// runs, so the getters and AddUnplacedLabel depend on ClassifyLabels having created
			// them first.
			this.registry = registry;
			this.settings = settings;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void AddUnplacedLabel(com.soldetro.drawing.TSLabel tsl)
		{
			// Appended labels are laid out only when PlaceUnplacedLabels runs next.
			this.unplacedLabels.add((object)tsl);
		}

		public virtual java.util.List GetExternalLabels()
		{
			return this.externalLabels;
		}

		public virtual java.util.List GetInternalLabels()
		{
			return this.internalLabels;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void PlaceUnplacedLabels()
		{
			// Because restoreCenters is false, this run uses CompoundLabelLayout and leaves label
			// centers where the task puts them. Its output replaces labelData.
			this.RunLabeling(this.unplacedLabels, false, true, (java.util.List)null);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MarginFrameNode FindContainingGraph(com.soldetro.drawing.TSLabel tsl, com.soldetro.drawing.geometry.TSPoint tsp, OrthogonalEdgeRouter2 router, OrientedSegment segment, ConstraintSystem system)
		{
			java.util.Map map;
			// Per-segment lists of candidate frames come from the system's neighbor map for this
			// router.
			map = system.GetNeighborMap((RoutedPath)router);

			MarginFrameNode result;
			// The search starts at the router's owner and can only move to deeper frames.
			result = (MarginFrameNode)(object)router.GetOwner();

			java.util.List list;
			list = (java.util.List)map.get((object)segment);

			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				MarginFrameNode frame;
				frame = (MarginFrameNode)iterator.next();
				// A frame replaces the current result only if it contains the point and lies under
				// the current result. Each match therefore narrows the choice to a nested frame.
				if (((RectangularShape)frame).ContainsPoint(tsp) && result.IsAncestorOf((PathShape)frame))
				{
					result = frame;
				}
			}
			// The frame is inflated by half the system tolerance, for example 1.0 for a tolerance
			// of 2.0. It is then compared with the label in both width and height, and the search
			// climbs outward while either side is too small.
			while (result.Inflate(system.Tolerance() / 2.0).getWidth() < tsl.getWidth() || result.Inflate(system.Tolerance() / 2.0).getHeight() < tsl.getHeight())
			{
				// Running out of owners means no enclosing frame can hold the label, so the method
				// throws instead of returning a frame that is too small.
				if ((object)result.GetOwner2() == null)
				{
					string message;
					message = "Error in labeling: label bigger than root graph bounds.";
					throw new TSServiceException(message);
				}
				// Each step climbs two owner levels at once.
				result = (MarginFrameNode)(object)result.GetOwner2().GetOwner2();
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OrderAlongFirstAxis(ConstraintSystem system, LabelNode first, LabelNode second)
		{
			// Relates first's third side to second's first side with both numeric arguments zero.
			// The chain passes use this to keep labels on one segment in sequence along the first
			// axis.
			system.AddInequalityChecked((OrientedSegment)first.GetThirdSide(), (OrientedSegment)second.GetFirstSide(), 0.0, 0.0, true);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddLabelNode(ConstraintSystem system, com.soldetro.drawing.TSLabel label, double x, double y, OrientedSegment segment, MarginFrameNode frame, int side, int alignment, bool isFixed)
		{
			com.soldetro.drawing.TSDGraph tSDGraph;
			// The graph frame comes from the label's own transform graph, while the frame argument
			// can be a deeper frame chosen by the caller.
			tSDGraph = (com.soldetro.drawing.TSDGraph)(object)label.getTransformGraph();

			MarginFrameNode graphFrame;
			graphFrame = (MarginFrameNode)(object)system.FindNode((object)tSDGraph);

			LabelNode labelNode;
			// The radius comes from ComputeLabelRadius. The 0.5 and the trailing false are passed
			// unchanged for every label.
			labelNode = new LabelNode(label, x, y, frame, graphFrame, segment, ComputeLabelRadius(label), side, alignment, 0.5, isFixed, false);

			// Order of steps: add the shape to the system, register it as a listener on its
			// segment, record it for the chain passes, then apply it to the system.
			system.TryAddNode((RectangularShape)labelNode, false, false);
			segment.AddListener(labelNode);
			this.labelNodes.add((object)labelNode);
			labelNode.Apply(system);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ClassifyLabels(ConstraintSystem system, java.util.List labels)
		{
			// All three lists are replaced, so a second call discards earlier classification
			// results.
			this.externalLabels = new com.soldetro.util.TSDList();
			this.unplacedLabels = new com.soldetro.util.TSDList();
			this.internalLabels = new com.soldetro.util.TSDList();
			GraphRegistry graphRegistry;
			graphRegistry = this.registry;

			java.util.Iterator iterator;
			iterator = labels.iterator();

			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label;
				label = (com.soldetro.drawing.TSLabel)iterator.next();

				int isExternal;
				isExternal = 0;
				int isInternal;
				isInternal = 0;
				int isLinked;
				isLinked = 0;
				LabelStore store;
				store = graphRegistry.GetData((com.soldetro.drawing.TSDGraph)(object)label.getTransformGraph());
				// A selected label is internal whatever its type, and this check comes before
				// every type test.
				if ((object)store != null && store.IsLabelSelected(label))
				{
					isExternal = 0;
					isInternal = 1;
				}
				else if (label is com.soldetro.drawing.TSConnectorLabel)
				{
					isExternal = 0;
					isInternal = 0;
				}
				else if (label is com.soldetro.drawing.TSEdgeLabel)
				{
					// Owner has a shape but the label has none, so the label is external. Neither
					// has one, so it is internal. The last branch runs whenever the label already
					// has a shape.
					if ((object)system.FindNode((object)label.getOwner()) != null && (object)system.FindNode((object)label) == null)
					{
						isExternal = 1;
						isInternal = 0;
					}
					else if ((object)system.FindNode((object)label.getOwner()) == null && (object)system.FindNode((object)label) == null)
					{
						isInternal = 1;
						isExternal = 0;
					}
					else
					{
						LabelNode labelNode;
						labelNode = (LabelNode)(object)system.FindNode((object)label);
						double nodeHeight;
						nodeHeight = (double)labelNode.GetHeight();
						double nodeWidth;
						nodeWidth = (double)((RectangularShape)labelNode).GetWidth();
						double tolerance;
						tolerance = 0.1;
						// A label outgrows its shape when its size exceeds the shape's by more
						// than 0.1 in either dimension. For example, a label 20.2 high against a
						// shape 20.0 high gives 20.1 > 20.0, so it counts as outgrown, while 20.05
						// gives 19.95 and does not. An outgrown non-fixed shape is removed and the
						// label is laid out again as external.
						if (!labelNode.IsFixed() && (label.getHeight() - tolerance > nodeHeight || label.getWidth() - tolerance > nodeWidth))
						{
							isExternal = 1;
							isInternal = 0;
							system.RemoveFromGroups(labelNode.GetChildren());
							system.RemoveNode(system.FindNode((object)label));
						}
						else
						{
							// A fixed shape is kept and linked, but the label is also listed as
							// external. A non-fixed shape that fits is only linked and goes into
							// no list.
							if (labelNode.IsFixed())
							{
								isExternal = 1;
								isInternal = 0;
							}
							else
							{
								isLinked = 1;
							}
							this.LinkLabelToAnchor(labelNode, system);
						}
					}
				}
				else if (label is com.soldetro.drawing.TSNodeLabel && store.GetNodeLabelKind((com.soldetro.drawing.TSNodeLabel)label) == 1)
				{
					if ((object)system.FindNode((object)label.getOwner()) != null && (object)system.FindNode((object)label) == null)
					{
						isExternal = 1;
						isInternal = 0;
					}
					else if ((object)system.FindNode((object)label.getOwner()) == null && (object)system.FindNode((object)label) == null)
					{
						isInternal = 1;
						isExternal = 0;
					}
					else
					{
						LabelNode labelNode2;
						labelNode2 = (LabelNode)(object)system.FindNode((object)label);
						double nodeHeight2;
						nodeHeight2 = (double)labelNode2.GetHeight();
						double nodeWidth2;
						nodeWidth2 = (double)((RectangularShape)labelNode2).GetWidth();
						double tolerance2;
						tolerance2 = 0.1;
						// Unlike the edge-label case, there is no fixed test, so any outgrown
						// node-label shape is removed and the label becomes external.
						if (label.getHeight() - tolerance2 > nodeHeight2 || label.getWidth() - tolerance2 > nodeWidth2)
						{
							isExternal = 1;
							isInternal = 0;
							system.RemoveFromGroups(labelNode2.GetChildren());
							system.RemoveNode(system.FindNode((object)label));
						}
						else
						{
							isLinked = 1;
							this.LinkLabelToAnchor(labelNode2, system);
						}
					}
				}
				else
				{
					isExternal = 0;
					isInternal = 0;
				}
				// Linked labels are left out of all lists. Otherwise internal takes precedence
				// over external, and anything else becomes unplaced.
				if (isLinked == 0)
				{
					if (isInternal == 0)
					{
						if (isExternal != 0)
						{
							this.externalLabels.add((object)label);
						}
						else
						{
							this.unplacedLabels.add((object)label);
						}
					}
					else
					{
						this.internalLabels.add((object)label);
					}
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void LinkLabelToAnchor(LabelNode labelNode, ConstraintSystem system)
		{
			// Pairs each pair of opposite sides of the label shape, then pairs the attached
			// segment with the label side of the same orientation.
			system.AddPairConstraint((OrientedSegment)labelNode.GetSecondSide(), (OrientedSegment)labelNode.GetFourthSide());
			system.AddPairConstraint((OrientedSegment)labelNode.GetFirstSide(), (OrientedSegment)labelNode.GetThirdSide());
			system.AddPairConstraint(labelNode.GetAttached(), ((RectangularShape)labelNode).GetSegmentForEdge(labelNode.GetAttached().GetOrientation()));
			OrientedSegment backward;
			backward = labelNode.GetAttached().GetBackwardNeighbor();
			OrientedSegment forward;
			forward = labelNode.GetAttached().GetForwardNeighbor();
			OrientedSegment backwardSide;
			backwardSide = ((RectangularShape)labelNode).GetSegmentForEdge(backward.GetOrientation());
			OrientedSegment forwardSide;
			forwardSide = ((RectangularShape)labelNode).GetSegmentForEdge(forward.GetOrientation());
			double span;
			// Span is the cross distance between the attached segment's two neighbors, and each
			// gap is the distance from a neighbor to the matching label side. For example,
			// neighbors at 0 and 100, with sides at 30 and 60, give span 100, backwardGap 30 and
			// forwardGap 40.
			span = (double)java.lang.StrictMath.abs(backward.GetCrossCoord() - forward.GetCrossCoord());
			double backwardGap;
			backwardGap = (double)java.lang.StrictMath.abs(backwardSide.GetCrossCoord() - backward.GetCrossCoord());
			double forwardGap;
			forwardGap = (double)java.lang.StrictMath.abs(forwardSide.GetCrossCoord() - forward.GetCrossCoord());
			// The ratios are crossed: the backward pair gets forwardGap/span, 0.4 in the example,
			// and the forward pair gets backwardGap/span, 0.3.
			system.AddFixedOffset(backward, backwardSide, forwardGap / span);
			system.AddFixedOffset(forwardSide, forward, backwardGap / span);
			// Applied after the constraints so the shape reflects them in the system.
			labelNode.Apply(system);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.geometry.TSConstRect ComputeGroupBounds(SortedGroup group)
		{
			bool flag;
			// The first item's flip state sets the axis mapping for the whole group, so the group
			// must have at least one item. CollectGroupBounds only passes groups with more than
			// one.
			flag = ((OrientedSegment)group.GetItems().get(0)).IsFlipped();

			double minCross;
			minCross = double.PositiveInfinity;

			double maxCross;
			maxCross = double.NegativeInfinity;

			double minLow;
			minLow = double.PositiveInfinity;

			double maxHigh;
			maxHigh = double.NegativeInfinity;

			java.util.Iterator iterator;
			iterator = group.GetItems().iterator();

			while (iterator.hasNext())
			{
				OrientedSegment segment;
				segment = (OrientedSegment)iterator.next();

				// Cross coordinates and low/high extents are gathered separately. For example,
				// items at cross 5 and 15 spanning 0..10 and 2..12 give cross 5..15 and extent
				// 0..12.
				minCross = (double)java.lang.Math.min((double)segment.GetCrossCoord(), minCross);
				maxCross = (double)java.lang.Math.max((double)segment.GetCrossCoord(), maxCross);
				minLow = (double)java.lang.Math.min((double)segment.GetLowCoord(), minLow);
				maxHigh = (double)java.lang.Math.max((double)segment.GetHighCoord(), maxHigh);
			}
			// Unflipped groups put the cross range in the first and third constructor arguments
			// and the extent in the second and fourth. Flipped groups swap the two ranges.
			if (!flag)
			{
				com.soldetro.drawing.geometry.TSConstRect result;
				result = new com.soldetro.drawing.geometry.TSConstRect(minCross, minLow, maxCross, maxHigh);
				return result;
			}
			else
			{
				com.soldetro.drawing.geometry.TSConstRect result2;
				result2 = new com.soldetro.drawing.geometry.TSConstRect(minLow, minCross, maxHigh, maxCross);
				return result2;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceEdgeLabel(com.soldetro.drawing.TSEdgeLabel label, ConstraintSystem system)
		{
			OrthogonalEdgeRouter2 router;
			// Only edges that have a router shape in the system get an anchored, fixed label node.
			router = (OrthogonalEdgeRouter2)(object)system.FindNode((object)label.getOwner());
			if ((object)router != null)
			{
				int kind;
				kind = ((LabelStore)this.labelOptions).GetEdgeLabelKind(label);

				com.soldetro.drawing.geometry.TSConstPoint position;
				position = this.labelData.GetLabelPosition((com.soldetro.drawing.TSLabel)label);
				int index;
				index = this.labelData.GetLabelIndex((com.soldetro.drawing.TSLabel)label);
				OrientedSegment closest;
				closest = null;

				double closestDistance;
				closestDistance = double.MaxValue;

				java.util.Iterator iterator;
				iterator = router.GetChildren().iterator();

				while (iterator.hasNext())
				{
					OrientedSegment segment;
					segment = (OrientedSegment)iterator.next();

					double distance;
					// The nearest child segment wins. Because the comparison is strict, the first
					// of several equally near segments is kept.
					distance = (double)this.DistanceToSegment(position, segment);
					if (closestDistance > distance)
					{
						closestDistance = distance;
						closest = segment;
					}
				}
				com.soldetro.drawing.geometry.TSPoint center;
				// The label center becomes the layout position projected onto the chosen segment.
				center = new com.soldetro.drawing.geometry.TSPoint(this.ClampToSegment(position, closest));

				int side;
				side = 0;

				int alignment;
				alignment = 0;

				bool flag;
				flag = closest.IsFlipped();
				// The label index from labelData maps to a side value that depends on the
				// segment's flip state. Flipped: 3, 2 and 6 give 2, while 1, 0 and 7 give 1.
				// Unflipped: 1, 3 and 5 give 2, while 0, 2 and 4 give 1. Any other index leaves
				// side 0.
				if (flag)
				{
					if (index == 3 || index == 2 || index == 6)
					{
						side = 2;
					}
					else if (index == 1 || index == 0 || index == 7)
					{
						side = 1;
					}
				}
				else
				{
					switch (index)
					{
						case 1:
						case 3:
						case 5:
							side = 2;
							break;
						case 0:
						case 2:
						case 4:
							side = 1;
							break;
					}
				}
				// Edge-label kind maps to alignment: kind 0 gives 2, kind 2 gives 3, kind 1 gives
				// 1, and any other kind stays 0.
				if (kind == 0)
				{
					alignment = 2;
				}
				else if (kind == 2)
				{
					alignment = 3;
				}
				else if (kind == 1)
				{
					alignment = 1;
				}
				MarginFrameNode frame;
				// May throw when the label is larger than every enclosing frame.
				frame = FindContainingGraph((com.soldetro.drawing.TSLabel)label, center, router, closest, system);

				this.AddLabelNode(system, (com.soldetro.drawing.TSLabel)label, center.getX(), center.getY(), closest, frame, side, alignment, true);
			}
			else
			{
				// Without a router, the label gets a bare node in its graph's frame. It is not
				// recorded in labelNodes, so the chain passes never see it.
				MarginFrameNode graphFrame;
				graphFrame = (MarginFrameNode)(object)system.FindNode((object)((com.soldetro.drawing.TSLabel)label).getTransformGraph());
				LabelNode labelNode;
				labelNode = new LabelNode((com.soldetro.drawing.TSLabel)label, graphFrame);
				system.TryAddNode((RectangularShape)labelNode, false, true);
				labelNode.Apply(system);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static double ComputeLabelRadius(com.soldetro.drawing.TSLabel tsl)
		{
			double b;
			// Half the larger label dimension times RadiusScale, clamped to 0.5..4.0. A 40x10
			// label gives 20 × RadiusScale ≈ 2.105. A 100x10 label gives about 5.26, clamped to
			// 4.0. A 5x3 label gives about 0.26, raised to 0.5.
			b = java.lang.StrictMath.max(tsl.getWidth(), tsl.getHeight());
			return java.lang.StrictMath.max(0.5, java.lang.StrictMath.min(b / 2.0 * RadiusScale, 4.0));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceNodeLabel(com.soldetro.drawing.TSNodeLabel label, ConstraintSystem system)
		{
			com.soldetro.drawing.TSDNode tSDNode;
			tSDNode = (com.soldetro.drawing.TSDNode)(object)label.getOwner();

			RectangularShape nodeShape;
			nodeShape = (RectangularShape)(object)system.FindNode((object)tSDNode);

			// Labels whose node has no shape in the system are skipped silently.
			if ((object)nodeShape == null)
			{
				return;
			}

			int mode;
			mode = this.labelOptions.GetNodeLabelMode(label);

			com.soldetro.drawing.geometry.TSConstPoint position;
			position = this.labelData.GetLabelPosition((com.soldetro.drawing.TSLabel)label);
			EditableSegment side;
			side = null;
			int sideKind;
			sideKind = 0;
			int alignment;
			alignment = 0;
			// The node-label index picks the node side the label sits on and the side value passed
			// to AddLabelNode. Index 0 gives the first side with value 2, index 1 the third side
			// with value 1, index 2 the fourth side with value 2, and index 3 the second side with
			// value 1. Each index then maps the node-label mode to an alignment with its own
			// table.
			switch (this.labelData.GetNodeLabelIndex(label))
			{
				case 0:
					side = nodeShape.GetFirstSide();
					sideKind = 2;
					switch (mode)
					{
						case 2:
							alignment = 2;
							break;
						case 1:
							alignment = 1;
							break;
						case 0:
							alignment = 3;
							break;
					}
					// When the node is in the matching group, the node's opposite sides on that
					// axis are also paired: first and third for indices 0 and 1, fourth and second
					// for indices 2 and 3.
					if ((object)this.firstGroupNodes.get((object)tSDNode) != null)
					{
						system.AddPairConstraint((OrientedSegment)nodeShape.GetFirstSide(), (OrientedSegment)nodeShape.GetThirdSide());
					}
					break;
				case 1:
					side = nodeShape.GetThirdSide();
					sideKind = 1;
					switch (mode)
					{
						case 0:
							alignment = 2;
							break;
						case 1:
							alignment = 1;
							break;
						case 2:
							alignment = 3;
							break;
					}
					if ((object)this.secondGroupNodes.get((object)tSDNode) != null)
					{
						system.AddPairConstraint((OrientedSegment)nodeShape.GetFirstSide(), (OrientedSegment)nodeShape.GetThirdSide());
					}
					break;
				case 2:
					side = nodeShape.GetFourthSide();
					sideKind = 2;
					switch (mode)
					{
						case 5:
							alignment = 2;
							break;
						case 1:
							alignment = 1;
							break;
						case 4:
							alignment = 3;
							break;
					}
					if ((object)this.thirdGroupNodes.get((object)tSDNode) != null)
					{
						system.AddPairConstraint((OrientedSegment)nodeShape.GetFourthSide(), (OrientedSegment)nodeShape.GetSecondSide());
					}
					break;
				case 3:
					side = nodeShape.GetSecondSide();
					sideKind = 1;
					switch (mode)
					{
						case 4:
							alignment = 2;
							break;
						case 1:
							alignment = 1;
							break;
						case 5:
							alignment = 3;
							break;
					}
					if ((object)this.fourthGroupNodes.get((object)tSDNode) != null)
					{
						system.AddPairConstraint((OrientedSegment)nodeShape.GetFourthSide(), (OrientedSegment)nodeShape.GetSecondSide());
					}
					break;
			}
			com.soldetro.drawing.geometry.TSConstPoint center;
			center = this.ClampToSegment(position, (OrientedSegment)side);
			// The frame used is the one for the node's transform graph, not a deeper frame found
			// by FindContainingGraph as edge labels use.
			this.AddLabelNode(system, (com.soldetro.drawing.TSLabel)label, center.getX(), center.getY(), (OrientedSegment)side, (MarginFrameNode)(object)system.FindNode((object)((com.soldetro.drawing.TSGNode)tSDNode).getTransformGraph()), sideKind, alignment, true);

			LabelNode labelNode;
			// The label node is looked up again because AddLabelNode does not return it.
			labelNode = (LabelNode)(object)system.FindNode((object)label);

			bool flag;
			flag = side.IsFlipped();
			// On a flipped side, the label's first and third sides are ordered against the node's
			// third and first sides. Otherwise the fourth and second sides are ordered crosswise
			// the same way.
			if (flag)
			{
				system.AddOrdering((OrientedSegment)labelNode.GetFirstSide(), (OrientedSegment)nodeShape.GetThirdSide());
				system.AddOrdering((OrientedSegment)nodeShape.GetFirstSide(), (OrientedSegment)labelNode.GetThirdSide());
			}
			else
			{
				system.AddOrdering((OrientedSegment)labelNode.GetFourthSide(), (OrientedSegment)nodeShape.GetSecondSide());
				system.AddOrdering((OrientedSegment)nodeShape.GetFourthSide(), (OrientedSegment)labelNode.GetSecondSide());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private double DistanceToSegment(com.soldetro.drawing.geometry.TSConstPoint point, OrientedSegment segment)
		{
			double x;
			x = (double)point.getX();
			double y;
			y = (double)point.getY();
			double minX;
			minX = (double)java.lang.StrictMath.min(segment.GetConstPoint().getX(), segment.GetEndPoint().getX());
			double minY;
			minY = (double)java.lang.StrictMath.min(segment.GetConstPoint().getY(), segment.GetEndPoint().getY());
			double maxX;
			maxX = (double)java.lang.StrictMath.max(segment.GetConstPoint().getX(), segment.GetEndPoint().getX());
			double maxY;
			maxY = (double)java.lang.StrictMath.max(segment.GetConstPoint().getY(), segment.GetEndPoint().getY());

			double distance;

			// Distance is measured to the axis-aligned box spanned by the segment's two end
			// points. Any point inside or on the box is at distance 0.
			if (minX <= x && x <= maxX && minY <= y && y <= maxY)
			{
				distance = 0.0;
			}
			else if (minX <= x && x <= maxX)
			{
				// When x lies within the box's x range, only the vertical gap counts. For example,
				// box x 0..10 at y 5 and point (3, 8) give 3.
				distance = (double)java.lang.StrictMath.min(java.lang.StrictMath.abs(y - minY), java.lang.StrictMath.abs(y - maxY));
			}
			else if (minY <= y && y <= maxY)
			{
				distance = (double)java.lang.StrictMath.min(java.lang.StrictMath.abs(x - minX), java.lang.StrictMath.abs(x - maxX));
			}
			else
			{
				// Outside both ranges, the nearest corner is used. For example, point (13, 9)
				// against box x 0..10, y 5..5 gives sqrt(9 + 16) = 5.
				distance = (double)java.lang.StrictMath.sqrt(java.lang.StrictMath.min((x - minX) * (x - minX), (x - maxX) * (x - maxX)) + java.lang.StrictMath.min((y - minY) * (y - minY), (y - maxY) * (y - maxY)));
			}
			return distance;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RunLabeling(java.util.List labels, bool restoreCenters, bool enabled, java.util.List groupBounds)
		{
			java.util.Map map;
			map = new com.soldetro.util.TSHashMap();
			// With restoreCenters, every graph label's center is saved before the run and put back
			// after it. The labels keep their old places and the computed placement lives only in
			// labelData.
			if (restoreCenters)
			{
				this.SaveLabelCenters(map);
			}
			GraphRegistry graphRegistry;
			graphRegistry = this.registry;

			this.labelOptions = new ExtendedLayoutOptions();
			((GraphReference)this.labelOptions).SetGraph(this.GetGraph());
			this.labelOptions.SetItems(labels);
			this.labelOptions.SetEnabled2(enabled);
			((LabelStore)this.labelOptions).SetEnabled(graphRegistry.UseSeed());
			((LabelStore)this.labelOptions).SetLabels(groupBounds);
			this.labelOptions.SetVerbose(graphRegistry.IsFinished());
			this.labelOptions.SetVisible(false);

			LabelLayoutTask task;

			// The restore path uses a plain LabelLayoutTask. The other path uses
			// CompoundLabelLayout, with overlap allowed when the registry, viewed as
			// LayoutSettings4, reports the graph as routed.
			if (restoreCenters)
			{
				task = new LabelLayoutTask();
			}
			else
			{
				task = new CompoundLabelLayout();
				this.labelOptions.SetAllowOverlap(((LayoutSettings4)(object)graphRegistry).IsGraphRouted(this.GetGraph()));
			}
			java.util.Iterator iterator;
			iterator = graphRegistry.GetGraphOrder().iterator();

			// Data from each graph's LabelStore is copied into the options in registry graph order
			// before the task is initialized.
			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph tSDGraph;
				tSDGraph = (com.soldetro.drawing.TSDGraph)iterator.next();

				LabelStore store;
				store = graphRegistry.GetData(tSDGraph);
				((LabelStore)this.labelOptions).CopyFrom(store);
			}
			task.Initialize((GraphObjectBase)this.labelOptions);
			// A single RunStep call is made, and its output must be a LabelData.
			task.RunStep();

			this.labelData = (LabelData)(object)task.GetOutput();
			if (restoreCenters)
			{
				this.RestoreLabelCenters(map);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SaveLabelCenters(java.util.Map centers)
		{
			java.util.Iterator iterator;
			iterator = this.graphLabels.iterator();

			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label;
				label = (com.soldetro.drawing.TSLabel)iterator.next();

				// A new TSPoint is stored per label, so later center changes do not alter the
				// saved value.
				centers.put((object)label, (object)new com.soldetro.drawing.geometry.TSPoint(label.getCenter()));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void CollectFreePoints(ConstraintSystem system)
		{
			// Despite its name, this method removes segments from groups: every component item
			// that is not a child of some system node is taken out.
			java.util.List components;
			components = system.Components();

			NodeList freeSegments;
			freeSegments = new NodeList();

			NodeSet ownedSegments;
			ownedSegments = new NodeSet();

			java.util.Iterator iterator;
			iterator = system.Nodes().iterator();

			while (iterator.hasNext())
			{
				((java.util.Set)ownedSegments).addAll((java.util.Collection)((PathShape)iterator.next()).GetChildren());
			}
			iterator = components.iterator();

			while (iterator.hasNext())
			{
				SortedGroup group;
				group = (SortedGroup)iterator.next();

				java.util.List items;
				items = group.GetItems();
				java.util.Iterator iterator2;
				iterator2 = items.iterator();

				while (iterator2.hasNext())
				{
					OrientedSegment segment;
					segment = (OrientedSegment)iterator2.next();
					if (!((java.util.Set)ownedSegments).contains((object)segment))
					{
						((java.util.List)freeSegments).add((object)segment);
					}
				}
			}
			// Removal happens after the scan, so the component lists are not changed while they
			// are being iterated.
			system.RemoveFromGroups((java.util.List)freeSegments);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OrderAlongSecondAxis(ConstraintSystem system, LabelNode first, LabelNode second)
		{
			// The second-axis counterpart of OrderAlongFirstAxis. It relates first's second side
			// to second's fourth side with zero arguments.
			system.AddInequalityChecked((OrientedSegment)first.GetSecondSide(), (OrientedSegment)second.GetFourthSide(), 0.0, 0.0, true);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.geometry.TSConstPoint ClampToSegment(com.soldetro.drawing.geometry.TSConstPoint point, OrientedSegment segment)
		{
			double x;
			x = (double)point.getX();
			double y;
			y = (double)point.getY();
			double minX;
			minX = (double)java.lang.StrictMath.min(segment.GetConstPoint().getX(), segment.GetEndPoint().getX());
			double minY;
			minY = (double)java.lang.StrictMath.min(segment.GetConstPoint().getY(), segment.GetEndPoint().getY());
			double maxX;
			maxX = (double)java.lang.StrictMath.max(segment.GetConstPoint().getX(), segment.GetEndPoint().getX());
			double maxY;
			maxY = (double)java.lang.StrictMath.max(segment.GetConstPoint().getY(), segment.GetEndPoint().getY());
			double clampedY;
			double clampedX;
			// A flipped segment is treated as running along x: y is pinned to its minimum and x is
			// clamped into range. An unflipped segment pins x and clamps y. For example, flipped
			// (0,5)-(10,5) with point (12, 9) gives (10, 5).
			if (segment.IsFlipped())
			{
				clampedY = minY;
				if (x < minX)
				{
					clampedX = minX;
				}
				else if (maxX < x)
				{
					clampedX = maxX;
				}
				else
				{
					clampedX = x;
				}
			}
			else
			{
				clampedX = minX;
				if (y < minY)
				{
					clampedY = minY;
				}
				else if (maxY < y)
				{
					clampedY = maxY;
				}
				else
				{
					clampedY = y;
				}
			}
			return new com.soldetro.drawing.geometry.TSConstPoint(clampedX, clampedY);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void RestoreLabelCenters(java.util.Map centers)
		{
			java.util.Iterator iterator;
			iterator = this.graphLabels.iterator();

			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label;
				label = (com.soldetro.drawing.TSLabel)iterator.next();

				com.soldetro.drawing.geometry.TSConstPoint tSConstPoint;
				tSConstPoint = (com.soldetro.drawing.geometry.TSConstPoint)centers.get((object)label);
				// Labels without a saved center, such as ones added after the save, are left where
				// they are.
				if ((object)tSConstPoint != null)
				{
					label.setCenter(tSConstPoint);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List CollectGroupBounds(ConstraintSystem system)
		{
			java.util.List list;
			list = new com.soldetro.util.TSDList();

			java.util.Iterator iterator;
			iterator = system.Components().iterator();

			while (iterator.hasNext())
			{
				SortedGroup group;
				group = (SortedGroup)iterator.next();
				// Only components with more than one item and level 3 contribute bounds. These
				// bounds go to RunLabeling as its group-bounds list.
				if (group.GetItems().size() > 1 && group.GetLevel() == 3)
				{
					list.add((object)this.ComputeGroupBounds(group));
				}
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceInternalLabels(ConstraintSystem system)
		{
			java.util.Iterator iterator;
			iterator = this.internalLabels.iterator();

			while (iterator.hasNext())
			{
				// Internal labels get no LabelNode here. Each is handed to
				// GraphRouteBuilder.UpdateLabelBounds.
				GraphRouteBuilder.UpdateLabelBounds(system, (com.soldetro.drawing.TSLabel)iterator.next());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildNodeGroupMaps()
		{
			GraphRegistry graphRegistry;
			graphRegistry = this.registry;

			java.util.Iterator iterator;
			// A null group yields an empty map, so PlaceNodeLabel can always call get without a
			// null check on the map.
			if ((object)graphRegistry.GetThirdGroup() != null)
			{
				this.thirdGroupNodes = new com.soldetro.util.TSHashMap(graphRegistry.GetThirdGroup().size());
				iterator = graphRegistry.GetThirdGroup().iterator();

				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode node;
					node = (com.soldetro.drawing.TSDNode)iterator.next();
					this.thirdGroupNodes.put((object)node, (object)node);
				}
			}
			else
			{
				this.thirdGroupNodes = new com.soldetro.util.TSHashMap();
			}
			if ((object)graphRegistry.GetFourthGroup() != null)
			{
				this.fourthGroupNodes = new com.soldetro.util.TSHashMap(graphRegistry.GetFourthGroup().size());
				iterator = graphRegistry.GetFourthGroup().iterator();

				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode node2;
					node2 = (com.soldetro.drawing.TSDNode)iterator.next();
					this.fourthGroupNodes.put((object)node2, (object)node2);
				}
			}
			else
			{
				this.fourthGroupNodes = new com.soldetro.util.TSHashMap();
			}
			if ((object)graphRegistry.GetFirstGroup() != null)
			{
				this.firstGroupNodes = new com.soldetro.util.TSHashMap(graphRegistry.GetFirstGroup().size());
				iterator = graphRegistry.GetFirstGroup().iterator();

				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode node3;
					node3 = (com.soldetro.drawing.TSDNode)iterator.next();
					this.firstGroupNodes.put((object)node3, (object)node3);
				}
			}
			else
			{
				this.firstGroupNodes = new com.soldetro.util.TSHashMap();
			}
			if ((object)graphRegistry.GetSecondGroup() != null)
			{
				this.secondGroupNodes = new com.soldetro.util.TSHashMap(graphRegistry.GetSecondGroup().size());
				iterator = graphRegistry.GetSecondGroup().iterator();

				while (iterator.hasNext())
				{
					com.soldetro.drawing.TSDNode node4;
					node4 = (com.soldetro.drawing.TSDNode)iterator.next();
					this.secondGroupNodes.put((object)node4, (object)node4);
				}
			}
			else
			{
				this.secondGroupNodes = new com.soldetro.util.TSHashMap();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlaceExternalLabels(ConstraintSystem system)
		{
			// Reset here, so only shapes added by this pass and later AddLabelNode calls are seen
			// by the chain passes.
			this.labelNodes = new com.soldetro.util.TSDList();
			NodeExpansionOperation expansion;
			expansion = new NodeExpansionOperation(this.registry, java.util.Collections.EMPTY_SET);
			// The node expansion operation is applied to the system, with an empty set, before
			// labels are arranged.
			system.Accept((ILayoutOption)expansion);
			GraphRegistry graphRegistry;
			graphRegistry = this.registry;

			EdgeLabelArranger arranger;
			arranger = new EdgeLabelArranger();

			NodeSet arrangedLabels;
			// Labels returned by the arranger are skipped below, so they never get a second
			// LabelNode.
			arrangedLabels = new NodeSet((java.util.Collection)arranger.Arrange(system, graphRegistry.GetDirectGraphs()));

			// The layout must run before the loop, because PlaceEdgeLabel and PlaceNodeLabel read
			// positions and kinds from the labelData and labelOptions it produces.
			this.RunLabeling(this.externalLabels, true, false, this.CollectGroupBounds(system));

			NodeSet placedLabels;
			placedLabels = new NodeSet((java.util.Collection)this.labelData.GetEdgeList());

			java.util.Iterator iterator;
			iterator = this.externalLabels.iterator();

			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSLabel label;
				label = (com.soldetro.drawing.TSLabel)iterator.next();
				if (((java.util.Set)arrangedLabels).contains((object)label))
				{
					continue;
				}
				// External labels missing from the layout's edge list become unplaced. Labels that
				// are neither node nor edge labels are dropped.
				if (!((java.util.Set)placedLabels).contains((object)label))
				{
					this.unplacedLabels.add((object)label);
				}
				else if (label is com.soldetro.drawing.TSNodeLabel)
				{
					this.PlaceNodeLabel((com.soldetro.drawing.TSNodeLabel)label, system);
				}
				else if (label is com.soldetro.drawing.TSEdgeLabel)
				{
					this.PlaceEdgeLabel((com.soldetro.drawing.TSEdgeLabel)label, system);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private com.soldetro.drawing.TSDGraph GetGraph()
		{
			return this.settings.Graph();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ArrangeLabelGroups(ConstraintSystem system)
		{
			// Free segments are removed first, so the new groups are added to components that hold
			// only owned segments.
			CollectFreePoints(system);
			java.util.Iterator iterator;
			iterator = system.Nodes().iterator();

			while (iterator.hasNext())
			{
				PathShape shape;
				shape = (PathShape)iterator.next();
				// Every LabelNode in the system is covered here, including linked shapes and
				// unanchored edge-label shapes, not only those in labelNodes.
				if (shape is LabelNode)
				{
					LabelNode labelNode;
					labelNode = (LabelNode)shape;

					NodeList firstGroup;
					firstGroup = new NodeList();
					((java.util.List)firstGroup).add((object)labelNode.GetFirstSide());
					((java.util.List)firstGroup).add((object)labelNode.GetThirdSide());

					NodeList secondGroup;
					secondGroup = new NodeList();
					((java.util.List)secondGroup).add((object)labelNode.GetFourthSide());
					((java.util.List)secondGroup).add((object)labelNode.GetSecondSide());
					OrientedSegment attached;
					attached = labelNode.GetAttached();

					object orientation;
					orientation = attached.GetOrientationNode();
					// For a centered label (side 0), the attached segment is inserted between the
					// two label sides. It goes in the first/third group when vertical and in the
					// fourth/second group when horizontal.
					if (object.ReferenceEquals(orientation, Orientation.Vertical))
					{
						if (labelNode.GetSide() == 0)
						{
							((java.util.List)firstGroup).add(1, (object)attached);
						}
					}
					else if (object.ReferenceEquals(orientation, Orientation.Horizontal) && labelNode.GetSide() == 0)
					{
						((java.util.List)secondGroup).add(1, (object)attached);
					}
					system.AddComponent(new SortedGroup(firstGroup, 0, 1), false);
					system.AddComponent(new SortedGroup(secondGroup, 0, 1), false);
				}
			}
			// The system is updated before the chain passes add their inequalities.
			system.EnsureUpdated();
			this.ChainFlippedLabels(system);
			this.ChainCrossLabels(system);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private java.util.List CollectGraphLabels()
		{
			java.util.List list;
			list = new com.soldetro.util.TSDList();

			java.util.Iterator iterator;
			iterator = this.registry.GetGraphOrder().iterator();

			while (iterator.hasNext())
			{
				com.soldetro.drawing.TSDGraph tSDGraph;
				tSDGraph = (com.soldetro.drawing.TSDGraph)iterator.next();
				// Labels are concatenated in registry graph order, and that order is the one
				// classification then follows.
				list.addAll((java.util.Collection)TSCommonGraphLayoutHelper.getGraphLabels(tSDGraph));
			}
			return list;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ChainFlippedLabels(ConstraintSystem system)
		{
			LabelNode lastSideTwo;
			lastSideTwo = null;
			LabelNode lastSideOne;
			lastSideOne = null;
			LabelNode previous;
			previous = null;

			// Sorting with the source comparator lets nodes on one attached segment form
			// consecutive runs.
			com.soldetro.util.TSSort.sort(this.labelNodes, sourceOrderComparator);

			java.util.Iterator iterator;
			iterator = this.labelNodes.iterator();

			while (iterator.hasNext())
			{
				LabelNode current;
				current = (LabelNode)iterator.next();
				// Only nodes with a flipped attached segment are chained. Skipped nodes do not
				// update previous, so they do not break a run.
				if (!current.GetAttached().IsFlipped())
				{
					continue;
				}
				if ((object)previous != null && (object)previous.GetAttached() == (object)current.GetAttached())
				{
					// Side 1 and side 2 each form their own chain, and side 0 joins both. For
					// example, A(1), B(2), C(0), D(1) on one segment give A→C, B→C and C→D.
					switch (current.GetSide())
					{
						case 0:
							if ((object)lastSideOne != null)
							{
								this.OrderAlongFirstAxis(system, lastSideOne, current);
							}
							if ((object)lastSideTwo != null && (object)lastSideTwo != (object)lastSideOne)
							{
								this.OrderAlongFirstAxis(system, lastSideTwo, current);
							}
							lastSideOne = current;
							lastSideTwo = current;
							break;
						case 1:
							if ((object)lastSideOne != null)
							{
								this.OrderAlongFirstAxis(system, lastSideOne, current);
							}
							lastSideOne = current;
							break;
						case 2:
							if ((object)lastSideTwo != null)
							{
								this.OrderAlongFirstAxis(system, lastSideTwo, current);
							}
							lastSideTwo = current;
							break;
					}
				}
				else
				{
					// A new attached segment starts a fresh run. The current node seeds only the
					// chains its side belongs to.
					lastSideOne = null;
					lastSideTwo = null;
					switch (current.GetSide())
					{
						case 0:
							lastSideOne = current;
							lastSideTwo = current;
							break;
						case 1:
							lastSideOne = current;
							break;
						case 2:
							lastSideTwo = current;
							break;
					}
				}
				previous = current;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ChainCrossLabels(ConstraintSystem system)
		{
			LabelNode lastSideTwo;
			lastSideTwo = null;
			LabelNode lastSideOne;
			lastSideOne = null;
			LabelNode previous;
			previous = null;

			com.soldetro.util.TSSort.sort(this.labelNodes, targetOrderComparator);

			java.util.Iterator iterator;
			iterator = this.labelNodes.iterator();

			while (iterator.hasNext())
			{
				LabelNode current;
				current = (LabelNode)iterator.next();
				// Same chaining as ChainFlippedLabels, but over x-dominant attached segments,
				// after sorting with the target comparator, using second-axis ordering.
				if (!current.GetAttached().IsXDominant())
				{
					continue;
				}
				if ((object)previous != null && (object)previous.GetAttached() == (object)current.GetAttached())
				{
					switch (current.GetSide())
					{
						case 0:
							if ((object)lastSideOne != null)
							{
								this.OrderAlongSecondAxis(system, lastSideOne, current);
							}
							if ((object)lastSideTwo != null && (object)lastSideTwo != (object)lastSideOne)
							{
								this.OrderAlongSecondAxis(system, lastSideTwo, current);
							}
							lastSideOne = current;
							lastSideTwo = current;
							break;
						case 1:
							if ((object)lastSideOne != null)
							{
								this.OrderAlongSecondAxis(system, lastSideOne, current);
							}
							lastSideOne = current;
							break;
						case 2:
							if ((object)lastSideTwo != null)
							{
								this.OrderAlongSecondAxis(system, lastSideTwo, current);
							}
							lastSideTwo = current;
							break;
					}
				}
				else
				{
					lastSideOne = null;
					lastSideTwo = null;
					switch (current.GetSide())
					{
						case 0:
							lastSideOne = current;
							lastSideTwo = current;
							break;
						case 1:
							lastSideOne = current;
							break;
						case 2:
							lastSideTwo = current;
							break;
					}
				}
				previous = current;
			}
		}

		public virtual string GetName()
		{
			return "Labeling";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool Supports(ConstraintSystem system)
		{
			// Order matters: the group maps and label list feed classification, classification
			// fills the lists the placement steps read, and the group pass needs all label shapes
			// in place. It returns true in every case that does not throw.
			system.EnsureUpdated();
			this.BuildNodeGroupMaps();
			this.graphLabels = this.CollectGraphLabels();
			this.ClassifyLabels(system, this.graphLabels);
			this.PlaceInternalLabels(system);
			this.PlaceExternalLabels(system);
			this.ArrangeLabelGroups(system);
			return true;
		}

		static LabelPlacer3()
		{
			// Both comparators are shared by every instance and used only to sort labelNodes in
			// the chain passes.
			sourceOrderComparator = new SourceOrderComparator();
			targetOrderComparator = new TargetOrderComparator();
		}
	}
}
