/*
 * Holds one pooled search state for a rotated sweep over ports. Each state has a facing (Layer 0
 * to 3), a cross range [MinCoordinate, MaxCoordinate] bounded by two ports, sweep, cross and pivot
 * positions, and a label state that accumulates cost. ResetToRegion starts a root state and
 * ProcessEndpoint advances it across endpoints. Duplicate, SpawnPositive and SpawnNegative derive
 * child states, the spawns turning to the next or previous facing. ComputeCost fills Cost, whose
 * MinX and then Sequence order states in CompareTo. Children and queue entries are counted, and
 * Release moves a state to the queue's free list once both counts reach zero.
 */
using System;
using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	public sealed class SweepSegment2 : global::java.lang.Object
	{
		/// <summary>
		/// Called by children through SetParent (+1) and DetachParent (-1). A state is released
		/// only when it has no children left and the queue no longer holds it (UseCount 0).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int AdjustActiveCount(int delta)
		{
			this.activeCount += delta;
			if (this.activeCount == 0 && this.UseCount == 0)
			{
				this.Release();
			}
			return this.activeCount;
		}

		/// <summary>
		/// Moves the state onto endpoint and tightens its bounds. A boundary endpoint is a pivot:
		/// the label state either steps into a slot of its region or takes a fixed cost, infinite
		/// when the endpoint's segment pair is the region's style. A non-boundary endpoint only
		/// advances the sweep.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ProcessEndpoint(Port endpoint)
		{
			if (endpoint != null)
			{
				this.Current = endpoint;
				// Root states have no Parent, so ResetToRegion's first call skips the
				// primary-network neighbors.
				if (this.Parent != null && endpoint.PrimaryNetwork != null)
				{
					Port lower = endpoint.PrimaryNetwork.GetLeftNeighborEdge(endpoint.orientation, false);
					Port upper = endpoint.PrimaryNetwork.GetRightNeighborEdge(endpoint.orientation, false);
					this.UpdateBoundaries(lower, upper);
				}
				if (endpoint.HasBoundary())
				{
					Port lower = endpoint.FindAnyOpposite();
					Port upper = endpoint.FindAnyAdjacent();
					this.NarrowBoundaries(lower, upper);
					this.Advance(endpoint, true);
					// The region is captured before TryEnterRegion, because a successful step can
					// leave the label state with no context. EnterRegion then still gets the
					// region that was just left.
					LayoutSlot region = this.labelState.Context;
					// TryEnterRegion reads labelState.Context without a null check, so the state
					// must have a region at this point.
					if (this.TryEnterRegion(endpoint))
					{
						if (this.labelState.Context == null)
						{
							this.EnterRegion(endpoint, region);
						}
					}
					else
					{
						EditableSegment segment = (EditableSegment)endpoint.GetAttribute();
						if ((object)segment.GetEndpointPair() == (object)this.GetRegion().GetStyle())
						{
							this.labelState.AddAccumulated(double.PositiveInfinity);
						}
						else
						{
							double coordinate = (double)segment.GetEndpointPair().GetCoordinate(endpoint.GetDegree());
							this.labelState.AddAccumulated(coordinate);
						}
					}
				}
				else
				{
					this.Advance(endpoint, false);
				}
				// Only while a region is still current are the secondary-network neighbors folded
				// in and the width cost refreshed.
				if (this.labelState.Context != null)
				{
					if (this.Current.SecondaryNetwork != null)
					{
						Port lower = this.Current.SecondaryNetwork.GetLeftNeighborEdge(this.Current.orientation, true);
						Port upper = this.Current.SecondaryNetwork.GetRightNeighborEdge(this.Current.orientation, true);
						this.UpdateBoundaries(lower, upper);
					}
					this.RefreshBounds();
				}
			}
		}

		/// <summary>
		/// Reinitializes a pooled instance as a root state (branchSign 0) facing
		/// endpoint.orientation, with an unbounded cross range and the sweep and pivot at
		/// endpoint.y2. The endpoint and region are kept as the anchor until EnterRegion folds
		/// their spacing in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ResetToRegion(Port endpoint, LayoutSlot region)
		{
			region.GetNode();
			endpoint.GetAttribute();
			this.branchSign = 0;
			this.Direction = 0;
			this.MinCoordinate = double.NegativeInfinity;
			this.MaxCoordinate = double.PositiveInfinity;
			this.crossPosition = double.PositiveInfinity;
			this.leftLimit = double.NegativeInfinity;
			this.rightLimit = double.PositiveInfinity;
			this.UseCount = 0;
			this.activeCount = 0;
			this.Current = null;
			this.Source = null;
			this.LeftBoundary = null;
			this.RightBoundary = null;
			this.LowerBound = null;
			this.UpperBound = null;
			this.Layer = endpoint.orientation;
			this.Current = endpoint;
			this.sweepPosition = (double)endpoint.y2;
			this.pivotPosition = (double)endpoint.y2;
			this.PivotEndpoint = endpoint;
			this.labelState.Initialize(region);
			this.Anchor = endpoint;
			this.AnchorRegion = region;
			// Runs last, so the first endpoint is processed with every field already reset.
			this.ProcessEndpoint(endpoint);
		}

		/// <summary>
		/// Tightens the cross range first, then keeps the lowest-weight left and right neighbor
		/// edges. leftLimit is stored negated, matching the MinCoordinate convention, and
		/// RefreshBounds measures free width from these limits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void UpdateBoundaries(Port lower, Port upper)
		{
			this.TightenBounds(lower, upper);
			if (lower != null)
			{
				// A marker segment is replaced by the router's half-edge head on the side beside
				// the facing. For Layer 0 the lower side uses index 3 and the upper uses index 1;
				// for Layer 2 they are 1 and 3.
				if (this.IsMarkerSegment(lower.GetAttribute()))
				{
					Port[] sides = this.GetRouter().Context.halfEdgeHeads;
					lower = sides[(this.Layer + 3) % 4];
				}
				if (this.LeftBoundary == null || this.LeftBoundary.Weight > lower.Weight)
				{
					this.LeftBoundary = lower;
					this.leftLimit = -(double)lower.y2;
				}
			}
			if (upper != null)
			{
				if (this.IsMarkerSegment(upper.GetAttribute()))
				{
					Port[] sides = this.GetRouter().Context.halfEdgeHeads;
					upper = sides[(this.Layer + 1) % 4];
				}
				if (this.RightBoundary == null || this.RightBoundary.Weight > upper.Weight)
				{
					this.RightBoundary = upper;
					this.rightLimit = (double)upper.y2;
				}
			}
		}

		/// <summary>
		/// Copies the geometry, bounds and label state into a fresh pooled instance with the same
		/// facing. Counts, Current and Direction are reset, and the copy's Parent is this state,
		/// which raises this state's activeCount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SweepSegment2 Duplicate()
		{
			SweepSegment2 copy = this.queue.Acquire();
			copy.UseCount = 0;
			copy.activeCount = 0;
			copy.Current = null;
			copy.Source = this.Source;
			copy.labelState.CopyStateFrom(this.labelState);
			copy.sweepPosition = this.sweepPosition;
			copy.crossPosition = this.crossPosition;
			copy.pivotPosition = this.pivotPosition;
			copy.MinCoordinate = this.MinCoordinate;
			copy.MaxCoordinate = this.MaxCoordinate;
			copy.leftLimit = this.leftLimit;
			copy.rightLimit = this.rightLimit;
			copy.LeftBoundary = this.LeftBoundary;
			copy.RightBoundary = this.RightBoundary;
			copy.LowerBound = this.LowerBound;
			copy.UpperBound = this.UpperBound;
			copy.PivotEndpoint = this.PivotEndpoint;
			copy.branchSign = this.branchSign;
			copy.Direction = 0;
			copy.SetParent(this);
			copy.Layer = this.Layer;
			copy.Anchor = this.Anchor;
			copy.AnchorRegion = this.AnchorRegion;
			copy.Cost.Reset();
			return copy;
		}

		/// <summary>
		/// Walks the router's interval chain for this state's region group backwards from endpoint.
		/// Each interval that overlaps the cross range is claimed by this state over the part where
		/// ClipInterval finds it cheaper. That part is split off and given this state as its
		/// container. The return value is always 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int ScanIntersections(Port endpoint)
		{
			int group = -1;
			if (this.GetRegion() != null)
			{
				group = this.GetRegion().Index;
			}
			RangeNode node = endpoint.FindInterval(this.GetRouter().GetLevel(), group);
			while (node != null && node.group == group)
			{
				// The predecessor is captured before Split and MergeWithNext reshape the chain, so
				// the walk resumes from the original neighbor.
				RangeNode previous = node.previous;
				if (node.Overlaps(this.MinCoordinate, this.MaxCoordinate, (double)(-this.LowerBound.Weight), (double)this.UpperBound.Weight))
				{
					double[] bounds = this.queue.Pair;
					int clip = this.ClipInterval(node, bounds);
					if (clip == -1)
					{
						node.MergeWithNext();
					}
					else
					{
						double low = bounds[0];
						double high = bounds[1];
						int lowLimit = int.MinValue;
						int highLimit = int.MinValue;
						// Weight limits from this state's bounds go only on ends that ClipInterval
						// did not move to a crossover. Case 0 moved the high end and case 1 moved
						// the low end, so those ends keep int.MinValue.
						switch (clip)
						{
						case 2:
							lowLimit = -this.LowerBound.Weight;
							highLimit = this.UpperBound.Weight;
							break;
						case 0:
							lowLimit = -this.LowerBound.Weight;
							break;
						case 1:
							highLimit = this.UpperBound.Weight;
							break;
						}
						if (!node.StartsAtOrBefore(low, lowLimit))
						{
							node = node.Split(low, lowLimit);
						}
						if (!node.EndsAtOrAfter(high, highLimit))
						{
							node.Split(high, highLimit);
						}
						node.SetContainer(this, true);
						node.MergeWithNext();
					}
				}
				node = previous;
			}
			return 0;
		}

		/// <summary>
		/// Spawns a child turned to the next facing. The old sweep axis becomes the new cross axis,
		/// negated: the new range ends at -pivotPosition, crossPosition = -sweepPosition, and the
		/// new sweep starts at the old crossPosition. The other range end comes from the router's
		/// half-edge head beside the new facing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SweepSegment2 SpawnPositive()
		{
			SweepSegment2 branch = this.queue.Acquire();
			branch.UseCount = 0;
			branch.activeCount = 0;
			branch.Current = null;
			branch.branchSign = 1;
			branch.Direction = 1;
			branch.Source = this;
			branch.leftLimit = double.NegativeInfinity;
			branch.LeftBoundary = null;
			branch.rightLimit = double.PositiveInfinity;
			branch.RightBoundary = null;
			branch.Anchor = null;
			branch.AnchorRegion = null;
			branch.Layer = LayoutMath.NextDirection(this.Layer);
			Port[] sides = this.GetRouter().Context.halfEdgeHeads;
			branch.MinCoordinate = -(double)sides[(branch.Layer + 3) % 4].y2;
			Port[] sides2 = this.GetRouter().Context.halfEdgeHeads;
			branch.LowerBound = sides2[(branch.Layer + 3) % 4];
			branch.MaxCoordinate = -this.pivotPosition;
			branch.UpperBound = this.PivotEndpoint.Twin;
			branch.crossPosition = -this.sweepPosition;
			branch.pivotPosition = this.MinCoordinate;
			branch.PivotEndpoint = this.LowerBound.Twin;
			branch.sweepPosition = this.crossPosition;
			branch.labelState.CopyFrom(this.labelState);
			branch.SetParent(this);
			// Children carry no Anchor, so a root's pending anchor spacing is folded into the
			// child's label state here. Otherwise the child's GetTotalCost would omit it.
			if (this.branchSign == 0 && this.AnchorRegion != null)
			{
				branch.labelState.AddAccumulated(this.AnchorRegion.ComputeSpacing(this.ComputeOverlap(this.Anchor), this.Layer));
			}
			branch.Cost.Reset();
			return branch;
		}

		/// <summary>
		/// Mirror of SpawnPositive toward the previous facing. The new range starts at the old
		/// pivotPosition and ends at the router's half-edge head beside the new facing. The new
		/// sweep is -crossPosition and the new pivot is -MaxCoordinate, without negating the old
		/// sweep into the cross axis.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SweepSegment2 SpawnNegative()
		{
			SweepSegment2 branch = this.queue.Acquire();
			branch.UseCount = 0;
			branch.activeCount = 0;
			branch.Current = null;
			branch.branchSign = -1;
			branch.Direction = -1;
			branch.Source = this;
			branch.leftLimit = double.NegativeInfinity;
			branch.LeftBoundary = null;
			branch.rightLimit = double.PositiveInfinity;
			branch.RightBoundary = null;
			branch.Anchor = null;
			branch.AnchorRegion = null;
			branch.Layer = LayoutMath.PreviousDirection(this.Layer);
			branch.MinCoordinate = this.pivotPosition;
			branch.LowerBound = this.PivotEndpoint.Twin;
			Port[] sides = this.GetRouter().Context.halfEdgeHeads;
			branch.MaxCoordinate = (double)sides[(branch.Layer + 1) % 4].y2;
			Port[] sides2 = this.GetRouter().Context.halfEdgeHeads;
			branch.UpperBound = sides2[(branch.Layer + 1) % 4];
			branch.crossPosition = this.sweepPosition;
			branch.pivotPosition = -this.MaxCoordinate;
			branch.PivotEndpoint = this.UpperBound.Twin;
			branch.sweepPosition = -this.crossPosition;
			branch.SetParent(this);
			branch.labelState.CopyFrom(this.labelState);
			if (this.branchSign == 0 && this.AnchorRegion != null)
			{
				branch.labelState.AddAccumulated(this.AnchorRegion.ComputeSpacing(this.ComputeOverlap(this.Anchor), this.Layer));
			}
			branch.Cost.Reset();
			return branch;
		}

		/// <summary>
		/// Adds infinity when the range or pivot leaves the region bounds, then raises the label
		/// state's maximum by the primary cost of the narrower free width. Example: rightLimit 10,
		/// MinCoordinate -2, MaxCoordinate 5 and leftLimit -3 give min(12, 8) = 8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void RefreshBounds()
		{
			this.CheckRegionBounds();
			double value = Math.Min(this.rightLimit - this.MinCoordinate, this.MaxCoordinate - this.leftLimit);
			double primaryCost = this.GetProfile().ComputePrimaryCost(value, double.PositiveInfinity, this.Layer);
			this.labelState.UpdateMaximum(primaryCost);
		}

		/// <summary>
		/// Estimates the cost to finish from this state as the cheapest side of the current region
		/// plus the cost already accumulated. With no region only the accumulated cost counts. MinX
		/// of the result is the priority key read by CompareTo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal double ComputeCost()
		{
			LayoutSlot region = this.labelState.Context;
			if (region != null)
			{
				RouteProfile profile = region.GetSpacingModel();
				double extent = region.Extent;
				this.Cost.Reset();
				ContourSide side = region.FirstSlot;
				while (side != null)
				{
					this.AddSideCost(side, profile, extent);
					side = side.Next;
				}
			}
			else
			{
				this.Cost.ClearToZero();
			}
			this.Cost.AddX(this.GetTotalCost());
			return this.Cost.MinX;
		}

		/// <summary>
		/// The anchor term is present only on a root before EnterRegion clears Anchor. Spawned
		/// children carry it inside their label state instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetTotalCost()
		{
			double total = (double)this.labelState.Total();
			if (this.Anchor != null)
			{
				total += this.AnchorRegion.ComputeSpacing(this.ComputeOverlap(this.Anchor), this.Layer);
			}
			return total;
		}

		internal LayoutSlot GetRegion()
		{
			return this.labelState.Context;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SweepSegment2(NodeQueue queue)
		{
			this.queue = queue;
			this.labelState = new LabelState();
			this.Cost = new ExtentAccumulator();
			this.Parent = null;
		}

		/// <summary>
		/// Drops the label state contents, the source link and the cost accumulator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Clear()
		{
			this.labelState.Clear();
			this.Source = null;
			this.Cost = null;
		}

		/// <summary>
		/// Unlinks this state from the queue's live list, whose newest end is queue.Top, and pushes
		/// it on the free list at queue.FreeTop. DetachParent can release the parent in turn when
		/// this was its last child. Layer -1 marks a released state. Returns the queue's remaining
		/// count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int Release()
		{
			this.queue.TotalCount--;
			if (this.Parent != null)
			{
				this.DetachParent();
			}
			if (this.PoolNext != null)
			{
				this.PoolNext.PoolPrevious = this.PoolPrevious;
			}
			else
			{
				this.queue.Top = this.PoolPrevious;
			}
			if (this.PoolPrevious != null)
			{
				this.PoolPrevious.PoolNext = this.PoolNext;
			}
			if (this.queue.FreeTop != null)
			{
				this.queue.FreeTop.PoolNext = this;
			}
			this.PoolNext = null;
			this.PoolPrevious = this.queue.FreeTop;
			this.queue.FreeTop = this;
			this.Layer = -1;
			return this.queue.TotalCount;
		}

		/// <summary>
		/// Orders by Cost.MinX and then by Sequence, so equal costs fall back to creation order.
		/// Two distinct states compare equal only when both keys match.
		/// </summary>
		public int CompareTo(SweepSegment2 other)
		{
			int result;
			if (this == other)
			{
				result = 0;
			}
			else if (this.Cost.MinX > other.Cost.MinX)
			{
				result = 1;
			}
			else if (this.Cost.MinX < other.Cost.MinX)
			{
				result = -1;
			}
			else if (this.Sequence > other.Sequence)
			{
				result = 1;
			}
			else if (this.Sequence < other.Sequence)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Cost if the cross position moved to offset: the accumulated total plus the lateral
		/// distance priced by the parent label state. ClipInterval evaluates it on both this state
		/// and an interval's container.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double CostAt(double offset)
		{
			return this.GetTotalCost() + LabelState.CostOf(Math.Abs(offset - this.crossPosition), this.labelState.Parent);
		}

		/// <summary>
		/// Combines forward and lateral move costs into target and keeps the lower cost. The
		/// queue's shared one-slot scratch array collects each distance, so the slot is zeroed
		/// before each part.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LowerByMoveCost(double lateral, double forward, ExtentAccumulator target)
		{
			double[] distance = this.queue.Scalar;
			distance[0] = 0.0;
			double cost = this.ForwardCost(forward, distance);
			double totalDistance = distance[0];
			distance[0] = 0.0;
			cost += this.LateralCost(lateral, distance);
			totalDistance += distance[0];
			target.Lower(cost, totalDistance);
		}

		/// <summary>
		/// Prices the move along the sweep axis to position. Backward moves pay their full length.
		/// A forward move from a first-level branch (Source with no Source) is free up to the
		/// advance limit. Example: sweep 2, position 10, limit at 6 charges 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ForwardCost(double position, double[] distance)
		{
			double advance = position - this.sweepPosition;
			double result;
			if (advance > 0.0)
			{
				if (this.Source != null && this.Source.Source == null)
				{
					double value = Math.Min(this.GetAdvanceLimit().y2, position);
					if (value > this.sweepPosition)
					{
						advance = position - value;
					}
				}
				distance[0] = advance;
				result = (double)this.labelState.ComputeCost(advance);
			}
			else
			{
				distance[0] = -advance;
				result = (double)this.labelState.ComputeCost(-advance);
			}
			return result;
		}

		/// <summary>
		/// Moves the sweep forward to endpoint.y2 and charges the step to the label state. When the
		/// parent label state is top-level, the stretch up to the advance limit is skipped free of
		/// charge. Example: sweep 2, endpoint 10, limit 6 sets the sweep to 6, charges 4, then sets
		/// it to 10. Backward or zero steps leave the sweep where it is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Advance(Port endpoint, bool pivot)
		{
			if (pivot)
			{
				this.pivotPosition = (double)endpoint.y2;
				this.PivotEndpoint = endpoint;
			}
			double step = (double)(endpoint.y2 - this.sweepPosition);
			if (step > 0.0)
			{
				LabelState parentState = this.labelState.Parent;
				if (parentState != null && parentState.Parent == null)
				{
					double value = Math.Min(this.GetAdvanceLimit().y2, endpoint.y2);
					if (value > this.sweepPosition)
					{
						this.sweepPosition = value;
						step = endpoint.y2 - this.sweepPosition;
					}
				}
				this.labelState.AddStep(step, null);
				this.sweepPosition = (double)endpoint.y2;
			}
		}

		/// <summary>
		/// Clips the node to the cross range into bounds and decides which part this state should
		/// own. -1 means none, 2 the whole clipped range, 0 the part up to the cost crossover and 1
		/// the part after it. A free node (no container) is always claimed whole.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int ClipInterval(RangeNode node, double[] bounds)
		{
			double lower = Math.Max(node.lowerBound, this.MinCoordinate);
			double upper = Math.Min(node.upperBound, this.MaxCoordinate);
			int result;
			if (lower > upper)
			{
				result = -1;
			}
			else
			{
				bounds[0] = lower;
				bounds[1] = upper;
				if (node.GetContainer() == null)
				{
					result = 2;
				}
				else
				{
					double lowerCost = this.CostAt(lower);
					double upperCost = this.CostAt(upper);
					double containerLowerCost = (double)this.GetProfile().ScaleByGain(node.GetContainer().CostAt(lower));
					double containerUpperCost = (double)this.GetProfile().ScaleByGain(node.GetContainer().CostAt(upper));
					if (lowerCost >= containerLowerCost && upperCost >= containerUpperCost)
					{
						result = -1;
					}
					else if (lowerCost < containerLowerCost && upperCost <= containerUpperCost)
					{
						result = 2;
					}
					else if (lowerCost <= containerLowerCost && upperCost < containerUpperCost)
					{
						result = 2;
					}
					else
					{
						// Linear crossover of the two cost lines. Example: range 0 to 10, own
						// costs 2 and 8, container costs 4 and 6 give fraction (2-4)/(2-6) = 0.5.
						// The crossover is at 5 and result 0 keeps 0 to 5.
						double costSlope = upperCost - lowerCost;
						double containerSlope = containerUpperCost - containerLowerCost;
						double fraction = (lowerCost - containerLowerCost) / (containerSlope - costSlope);
						if (lowerCost < containerLowerCost)
						{
							double crossover = lower + fraction * (upper - lower);
							bounds[1] = (double)LayoutMath.Clamp(crossover, lower, upper);
							result = 0;
						}
						else if (lowerCost > containerLowerCost)
						{
							double crossover = lower + fraction * (upper - lower);
							bounds[0] = (double)LayoutMath.Clamp(crossover, lower, upper);
							result = 1;
						}
						else
						{
							result = 0;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Computes an optimistic cost to reach one side of the region, in this segment's rotated
		/// frame. turns counts the extra turns needed (0 to 3) when the side faces away, lies behind
		/// the pivot, or lies outside the cross range. The cost is the move cost to the nearest
		/// point plus extent*turns*Length plus the side's own extent, and it keeps the lowest value
		/// over all sides.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSideCost(ContourSide side, RouteProfile profile, double extent)
		{
			// The frame and both points are shared scratch objects from the router and queue,
			// overwritten on every call. Rotating by the relative direction expresses the side in
			// this state's frame, with x across and y along the sweep.
			OrientedPoint frame = this.GetRouter().Options;
			frame.LoadFromRoute(side);
			int layer = this.Layer;
			int relativeDirection = LayoutMath.SubtractDirection(frame.Orientation, layer);
			com.soldetro.drawing.geometry.TSPoint minPoint = this.queue.LowerPoint;
			com.soldetro.drawing.geometry.TSPoint maxPoint = this.queue.UpperPoint;
			frame.ToMinPoint(minPoint);
			frame.ToMaxPoint(maxPoint);
			LayoutMath.RotatePointBy(relativeDirection, minPoint);
			LayoutMath.RotatePointBy(relativeDirection, maxPoint);
			double minCross = Math.Min(minPoint.getX(), maxPoint.getX());
			double maxCross = Math.Max(minPoint.getX(), maxPoint.getX());
			double minSweep = Math.Min(minPoint.getY(), maxPoint.getY());
			double maxSweep = Math.Max(minPoint.getY(), maxPoint.getY());
			int turns = 0;
			double nearestCross;
			// The nearest point clamps the current cross and sweep positions into the side's box.
			// Example: crossPosition 4 against a side spanning 6 to 9 gives 6.
			if (minCross > this.crossPosition)
			{
				nearestCross = minCross;
			}
			else if (maxCross < this.crossPosition)
			{
				nearestCross = maxCross;
			}
			else
			{
				nearestCross = this.crossPosition;
			}
			double nearestSweep;
			if (minSweep > this.sweepPosition)
			{
				nearestSweep = minSweep;
			}
			else if (maxSweep < this.sweepPosition)
			{
				nearestSweep = maxSweep;
			}
			else
			{
				nearestSweep = this.sweepPosition;
			}
			// A side at a right angle costs one turn and an opposite-facing side costs two.
			if (relativeDirection == 3 || relativeDirection == 1)
			{
				turns = Math.Max(turns, 1);
			}
			else if (relativeDirection == 2)
			{
				turns = Math.Max(turns, 2);
			}
			if (maxSweep < this.pivotPosition)
			{
				turns = Math.Max(turns, 2);
				if (LayoutMath.IsVerticalAxis(relativeDirection))
				{
					turns = Math.Max(turns, 3);
				}
			}
			else
			{
				turns = Math.Max(turns, 0);
			}
			// A side beside the range needs a turn. If it also faces the same way it needs two.
			if (maxCross < this.MinCoordinate)
			{
				turns = Math.Max(turns, 1);
				if (relativeDirection == 0)
				{
					turns = Math.Max(turns, 2);
				}
			}
			else if (minCross > this.MaxCoordinate)
			{
				turns = Math.Max(turns, 1);
				if (relativeDirection == 0)
				{
					turns = Math.Max(turns, 2);
				}
			}
			else
			{
				turns = Math.Max(turns, 0);
			}
			// The previous minimum is saved before Reset and restored through Lower, so across the
			// sides loop in ComputeCost the cheapest side wins.
			double previousCostX = this.Cost.MinX;
			double previousCostY = this.Cost.MinY;
			this.Cost.Reset();
			this.LowerByMoveCost(nearestCross, nearestSweep, this.Cost);
			this.Cost.Add(extent * turns * profile.Length + side.Extent.MinX, side.Extent.MinY);
			this.Cost.Lower(previousCostX, previousCostY);
		}

		/// <summary>
		/// True when the segment carries the router's start marker or its endpoint pair's owner
		/// carries the end marker. UpdateBoundaries then replaces such edges with the router's
		/// half-edge heads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsMarkerSegment(OrientedSegment segment)
		{
			RectangularShape owner = segment.GetEndpointPair().GetOwner();
			return segment.Tag == this.queue.Host.StartMarker || (owner != null && owner.Tag == this.queue.Host.EndMarker);
		}

		/// <summary>
		/// Prices the move across to offset. Inside the range the cost is the travel from
		/// crossPosition. Outside it, travel runs to the nearer bound plus an overshoot beyond it.
		/// Example: range 0 to 10, cross 4, offset 13 give travel 6 and overshoot 3. A root (no
		/// Source) travels free and reports only the overshoot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double LateralCost(double offset, double[] distance)
		{
			double cost = 0.0;
			double overshoot = 0.0;
			double travel;
			if (offset < this.MinCoordinate)
			{
				overshoot = this.MinCoordinate - offset;
				travel = this.crossPosition - this.MinCoordinate;
			}
			else if (offset > this.MaxCoordinate)
			{
				overshoot = offset - this.MaxCoordinate;
				travel = this.MaxCoordinate - this.crossPosition;
			}
			else
			{
				travel = Math.Abs(this.crossPosition - offset);
			}
			if (this.Source != null)
			{
				cost += Math.Min(this.Source.labelState.ComputeCost(travel), this.labelState.ComputeCost(travel));
			}
			else
			{
				travel = 0.0;
			}
			cost += (double)this.labelState.ComputeCost(overshoot);
			distance[0] = overshoot + travel;
			return cost;
		}

		/// <summary>
		/// Flushes the label state into a new region. A root folds its anchor spacing in once and
		/// drops the anchor, so GetTotalCost and later spawns stop adding it. Then the spacing for
		/// the overlap at Current is added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnterRegion(Port endpoint, LayoutSlot region)
		{
			this.RefreshBounds();
			this.labelState.Flush();
			if (this.branchSign == 0)
			{
				this.labelState.AddAccumulated(this.AnchorRegion.ComputeSpacing(this.ComputeOverlap(this.Anchor), this.Layer));
				this.Anchor = null;
				this.AnchorRegion = null;
			}
			this.labelState.AddAccumulated(region.ComputeSpacing(this.ComputeOverlap(this.Current), this.Layer));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NarrowBoundaries(Port lower, Port upper)
		{
			this.TightenBounds(lower, upper);
		}

		/// <summary>
		/// parent must be non-null; its activeCount keeps it from being released while this child
		/// exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetParent(SweepSegment2 parent)
		{
			this.Parent = parent;
			this.Parent.AdjustActiveCount(1);
		}

		/// <summary>
		/// Steps into the region slot that holds the endpoint's attribute, unless the slot's edges
		/// lie wholly outside the cross range. The slot's edges are narrowed into the bounds
		/// whether or not TryStep succeeds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool TryEnterRegion(Port endpoint)
		{
			bool entered = this.labelState.Context.HasSlotFor(endpoint);
			if (entered)
			{
				ContourSide side = this.labelState.Context.FindSlot(endpoint.GetAttribute());
				Port left = side.LeftEdge;
				Port right = side.RightEdge;
				// Left and right are swapped when the side's segment runs the other way from the
				// endpoint, so they are read in the endpoint's facing.
				if ((object)side.Segment.GetOrientation().CounterClockwise() != (object)global::com.soldetro.common.Direction.FromOrdinal(endpoint.orientation))
				{
					left = side.RightEdge;
					right = side.LeftEdge;
				}
				if ((left != null && -left.Weight >= this.UpperBound.Weight) || (right != null && right.Weight <= -this.LowerBound.Weight))
				{
					entered = false;
				}
				if (entered)
				{
					entered = this.labelState.TryStep(endpoint);
					this.NarrowBoundaries(left, right);
				}
			}
			return entered;
		}

		/// <summary>
		/// A candidate replaces a bound when SmallerByWeight picks it over the current one. The
		/// lower side is stored negated (MinCoordinate = -y2). When a bound changes, crossPosition
		/// is pulled back into the range.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TightenBounds(Port lower, Port upper)
		{
			bool changed = false;
			if (lower != null)
			{
				Port smaller = Port.SmallerByWeight(this.LowerBound, lower);
				if (smaller != this.LowerBound)
				{
					this.MinCoordinate = -(double)lower.y2;
					this.LowerBound = lower;
					changed = true;
				}
			}
			if (upper != null)
			{
				Port smaller = Port.SmallerByWeight(this.UpperBound, upper);
				if (smaller != this.UpperBound)
				{
					this.MaxCoordinate = (double)upper.y2;
					this.UpperBound = upper;
					changed = true;
				}
			}
			if (changed)
			{
				// With a parent label state the pull is charged as a step priced by the parent.
				// Example: cross -5 and a new MinCoordinate 0 charge 5. Without one the position
				// is clamped free.
				if (this.labelState.Parent != null)
				{
					if (this.crossPosition < this.MinCoordinate)
					{
						this.labelState.AddStep(this.MinCoordinate - this.crossPosition, this.labelState.Parent);
						this.crossPosition = this.MinCoordinate;
					}
					if (this.crossPosition > this.MaxCoordinate)
					{
						this.labelState.AddStep(this.crossPosition - this.MaxCoordinate, this.labelState.Parent);
						this.crossPosition = this.MaxCoordinate;
					}
				}
				else
				{
					this.crossPosition = (double)LayoutMath.Clamp(this.crossPosition, this.MinCoordinate, this.MaxCoordinate);
				}
			}
		}

		/// <summary>
		/// Width of the endpoint's span [low, high] measured against the cross range from each
		/// clipped end. Example: span 0 to 10, range 4 to 20 give min(10-4, 10-0) = 6. Region
		/// ComputeSpacing takes this value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double ComputeOverlap(Port endpoint)
		{
			double low = -(double)endpoint.FindAnyOpposite().y2;
			double high = (double)endpoint.FindAnyAdjacent().y2;
			double clippedLow = Math.Max(low, this.MinCoordinate);
			double clippedHigh = Math.Min(high, this.MaxCoordinate);
			return Math.Min(high - clippedLow, clippedHigh - low);
		}

		/// <summary>
		/// Under a parent label state a branch may advance freely up to its source's bound on the
		/// side it turned from. Otherwise the limit is the pivot endpoint. Source must be set
		/// whenever branchSign is non-zero, as the spawns ensure.
		/// </summary>
		private Port GetAdvanceLimit()
		{
			LabelState parentState = this.labelState.Parent;
			Port result = this.PivotEndpoint;
			if (parentState != null)
			{
				if (this.branchSign == -1)
				{
					result = this.Source.LowerBound;
				}
				else if (this.branchSign == 1)
				{
					result = this.Source.UpperBound;
				}
			}
			return result;
		}

		/// <summary>
		/// Falls back to the parent's region, so a state with neither region nor Parent cannot be
		/// checked. Each Layer maps the region rectangle into the rotated frame. When the cross
		/// range misses it or the pivot passes its far edge, the state gets infinite cost.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckRegionBounds()
		{
			LayoutSlot region = this.GetRegion();
			if (region == null)
			{
				region = this.Parent.GetRegion();
			}
			com.soldetro.drawing.geometry.TSConstRect bounds = region.Bounds;
			if (bounds != null)
			{
				double rotatedMin = 0.0;
				double rotatedMax = 0.0;
				double rotatedPivotLimit = 0.0;
				switch (this.Layer)
				{
				case 0:
					rotatedMin = (double)bounds.getLeft();
					rotatedMax = (double)bounds.getRight();
					rotatedPivotLimit = (double)bounds.getTop();
					break;
				case 1:
					rotatedMin = -(double)bounds.getTop();
					rotatedMax = -(double)bounds.getBottom();
					rotatedPivotLimit = (double)bounds.getRight();
					break;
				case 2:
					rotatedMin = -(double)bounds.getRight();
					rotatedMax = -(double)bounds.getLeft();
					rotatedPivotLimit = -(double)bounds.getBottom();
					break;
				case 3:
					rotatedMin = (double)bounds.getBottom();
					rotatedMax = (double)bounds.getTop();
					rotatedPivotLimit = -(double)bounds.getLeft();
					break;
				}
				bool inside = this.MinCoordinate <= rotatedMax && this.MaxCoordinate >= rotatedMin && this.pivotPosition <= rotatedPivotLimit;
				if (!inside)
				{
					this.labelState.AddAccumulated(double.PositiveInfinity);
				}
			}
		}

		private RouteProfile GetProfile()
		{
			return this.queue.HostInfo;
		}

		private FlowRouter GetRouter()
		{
			return this.queue.Host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DetachParent()
		{
			this.Parent.AdjustActiveCount(-1);
			this.Parent = null;
		}

		private bool IsEnabled()
		{
			return true;
		}

		/// <summary>
		/// The queue calls this with +1 or -1. At zero the state leaves the queue and is released
		/// once no children remain. Returns activeCount, not UseCount.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int AdjustUseCount(int i)
		{
			this.UseCount += i;
			if (this.UseCount == 0)
			{
				this.queue.Remove(this);
				if (this.activeCount == 0)
				{
					this.Release();
				}
			}
			return this.activeCount;
		}

		/// <summary>
		/// Facing 0 to 3, used to index the router's half-edge heads; -1 once released.
		/// </summary>
		internal int Layer;

		/// <summary>
		/// Set only on a root, together with AnchorRegion, until EnterRegion folds its spacing in.
		/// </summary>
		public Port Anchor;

		internal LayoutSlot AnchorRegion;

		/// <summary>
		/// Lowest-weight neighbor edges seen so far; they set leftLimit and rightLimit.
		/// </summary>
		internal Port LeftBoundary;

		internal Port RightBoundary;

		/// <summary>
		/// Ports bounding the cross range; MinCoordinate is -LowerBound.y2 and MaxCoordinate is
		/// UpperBound.y2.
		/// </summary>
		public Port LowerBound;

		public Port UpperBound;

		internal Port PivotEndpoint;

		/// <summary>
		/// MinX is the priority key; other states compare against it in CompareTo.
		/// </summary>
		internal ExtentAccumulator Cost;

		public SweepSegment2 Parent;

		public Port Current;

		internal int UseCount;

		public int Direction;

		/// <summary>
		/// Tie-break for CompareTo when costs are equal.
		/// </summary>
		internal int Sequence;

		/// <summary>
		/// Links in the queue's live list or, after Release, its free list.
		/// </summary>
		internal SweepSegment2 PoolPrevious;

		internal SweepSegment2 PoolNext;

		/// <summary>
		/// Number of children whose Parent is this state.
		/// </summary>
		private int activeCount;

		private readonly NodeQueue queue;

		/// <summary>
		/// State this one was spawned from; null for a root. A Source with no Source marks a
		/// first-level branch.
		/// </summary>
		public SweepSegment2 Source;

		internal double MinCoordinate;

		internal double MaxCoordinate;

		/// <summary>
		/// 0 for a root and its duplicates, +1 or -1 for branches from SpawnPositive or
		/// SpawnNegative.
		/// </summary>
		private int branchSign;

		private double leftLimit;

		private double rightLimit;

		private readonly LabelState labelState;

		private double sweepPosition;

		private double crossPosition;

		private double pivotPosition;

		private const bool DebugEnabled = false;
	}
}
