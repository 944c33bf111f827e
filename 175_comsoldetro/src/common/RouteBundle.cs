/*
 * Models one route bundle: a sequence of path cursors between a start and an end port group,
 * shared by one or more path chains whose endpoints line up with those cursors. The constructor
 * builds the cursors from a chain and attaches it; Attach, AttachReversed and MergeFrom add
 * further chains and merge their flows and profiles. For layout, Accept or a BundleChain routes
 * the cursors into connected slots. The solver's result comes back through Reattach, which sets
 * port directions, clusters and MiddleRanges, and Emit then turns those ranges into graph edges.
 * Reverse flips the whole bundle in place.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing.geometry;
using IKVM.Attributes;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public sealed partial class RouteBundle : LayoutModel
	{
		/// <summary>
		/// Wraps the side of the start element that lies clockwise from the port's scale as a range
		/// whose two limits are that same segment. Right and Down are replaced by their opposites
		/// before the range is built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange BuildStartWire()
		{
			OrientedSegment segment = ((RectangularShape)StartPort().GetElement()).GetSegmentForEdge(StartPort().GetScale().Clockwise());
			Direction direction = StartPort().GetScale().Clockwise();
			if (direction == Direction.Right || direction == Direction.Down)
			{
				direction = direction.Opposite();
			}
			return new SpacedRange(new LimitRange(direction, segment, segment));
		}

		/// <summary>
		/// Mirror of BuildStartWire for the end port.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange BuildEndWire()
		{
			OrientedSegment segment = ((RectangularShape)EndPort().GetElement()).GetSegmentForEdge(EndPort().GetScale().Clockwise());
			Direction direction = EndPort().GetScale().Clockwise();
			if (direction == Direction.Right || direction == Direction.Down)
			{
				direction = direction.Opposite();
			}
			return new SpacedRange(new LimitRange(direction, segment, segment));
		}

		/// <summary>
		/// Counts positions 0 to LastIndex-1 at which at least one chain's flag is false. Example:
		/// 4 cursors check positions 0, 1 and 2. With no chains every position counts as set,
		/// giving 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int CountUnmatchedSlots()
		{
			int count = 0;
			int index = 0;
			while (true)
			{
				if (index >= LastIndex())
				{
					break;
				}
				if (!IsFlagSetInAll(index))
				{
					count++;
				}
				index++;
			}
			return count;
		}

		/// <summary>
		/// Starts as set and stops at the first chain whose flag at index is false; an empty Chains
		/// list yields true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsFlagSetInAll(int index)
		{
			int allSet = 1;
			java.util.Iterator iterator = Chains.iterator();
			while (true)
			{
				if (!iterator.hasNext() || allSet == 0)
				{
					break;
				}
				PathChain chain = (PathChain)iterator.next();
				allSet = (((java.lang.Boolean)chain.Flags.get(index)).booleanValue() ? 1 : 0);
			}
			return allSet != 0;
		}

		/// <summary>
		/// Consumes the solver's ranges: the first and last become the end ranges, and the rest, in
		/// order, become new MiddleRanges. A single range serves as both ends, and at least one
		/// range is needed. A slot index of 1 flips the stored port direction, which StartSide and
		/// EndSide undo later. When one range serves both ends and the ports land in different
		/// clusters, the cluster with more members absorbs the other; on equal counts the end
		/// cluster absorbs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reattach(EdgeList ranges)
		{
			LimitRange first = (LimitRange)ranges.removeFirst();
			LimitRange last = (LimitRange)(ranges.size() > 0 ? ranges.removeLast() : ((object)first));
			MiddleRanges = new NodeList();
			while (true)
			{
				if (((java.util.List)ranges).isEmpty())
				{
					break;
				}
				SpacedRange range = new SpacedRange((LimitRange)ranges.removeFirst());
				MiddleRanges.addLast(range);
			}
			Direction startDirection = first.GetDirection();
			Direction endDirection = last.GetDirection();
			if (FirstSlot().GetIndex() == 1)
			{
				startDirection = startDirection.Opposite();
			}
			if (LastSlot().GetIndex() == 1)
			{
				endDirection = endDirection.Opposite();
			}
			StartPort().SetScale(startDirection);
			EndPort().SetScale(endDirection);
			RouteCluster startCluster = StartPort().GetOrCreateCluster(first);
			RouteCluster endCluster = EndPort().GetOrCreateCluster(last);
			if (first == last && startCluster != endCluster)
			{
				if (startCluster.GetMemberCount() > endCluster.GetMemberCount())
				{
					startCluster.AbsorbCluster(endCluster);
				}
				else
				{
					endCluster.AbsorbCluster(startCluster);
				}
			}
		}

		/// <summary>
		/// Builds one slot per cursor after the first, because the caller's previous slot takes the
		/// place of the first cursor, and links each slot to the one before through ConnectEdges.
		/// The returned list therefore ends with the slot of the last cursor. Needs at least one
		/// chain, whose first element styles every slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EdgeList RouteSlots(LayoutSlot previous, FlowRouter router, bool includeNodeBounds)
		{
			int includeBounds = (includeNodeBounds ? 1 : 0);
			NodeList result = new NodeList();
			TBox box = FirstConnectionEnd();
			java.util.Iterator iterator = Cursors.iterator();
			iterator.next();
			int index = 0;
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PathCursor cursor = (PathCursor)iterator.next();
				LayoutSlot slot = cursor.BuildResult(router);
				// Index 0 here belongs to the second cursor, so flags are read one position behind
				// the cursor. A position not flagged in every chain deactivates its slot when node
				// bounds are included.
				if (includeBounds != 0 && !IsFlagSetInAll(index))
				{
					slot.SetActive(false);
				}
				slot.SetStyle((RectangularShape)box);
				// A visible element other than the two port elements that has an owner gets its
				// own bounds, slightly enlarged; otherwise the bounds come from the router's
				// profile.
				if (box.IsVisible() && box != GetStartPort() && box != GetEndPort() && box.GetOwner2() != null)
				{
					slot.Bounds = ((MarginFrameNode)box).Inflate(0.1);
				}
				else
				{
					// The profile obtained by swapping in a fresh one is swapped straight back in,
					// and its values are then read.
					RouteProfile profile = new RouteProfile();
					RouteProfile swapped = router.SwapLayout(profile);
					router.SwapLayout(swapped);
					if (swapped.Enabled)
					{
						// Each side takes the outer of the two ports' coordinates and pushes it
						// further by a weight. The third and second sides take the larger value
						// plus Weights[1] and Weights[0], and the first and fourth sides take the
						// smaller value minus Weights[3] and Weights[2]. Example: third
						// coordinates 10 and 20 with Weights[1] of 5 give 25.
						double thirdSide = (GetStartPort().GetThirdSideCoordinate() > GetEndPort().GetThirdSideCoordinate() ? (double)(GetStartPort().GetThirdSideCoordinate() + swapped.Weights[1]) : (double)(GetEndPort().GetThirdSideCoordinate() + swapped.Weights[1]));
						double firstSide = (GetStartPort().GetFirstSideCoordinate() < GetEndPort().GetFirstSideCoordinate() ? (double)(GetStartPort().GetFirstSideCoordinate() - swapped.Weights[3]) : (double)(GetEndPort().GetFirstSideCoordinate() - swapped.Weights[3]));
						double secondSide = (GetStartPort().GetSecondSideCoordinate() > GetEndPort().GetSecondSideCoordinate() ? (double)(GetStartPort().GetSecondSideCoordinate() + swapped.Weights[0]) : (double)(GetEndPort().GetSecondSideCoordinate() + swapped.Weights[0]));
						double fourthSide = (GetStartPort().GetFourthSideCoordinate() < GetEndPort().GetFourthSideCoordinate() ? (double)(GetStartPort().GetFourthSideCoordinate() - swapped.Weights[2]) : (double)(GetEndPort().GetFourthSideCoordinate() - swapped.Weights[2]));
						slot.Bounds = new TSConstRect(firstSide, fourthSide, thirdSide, secondSide);
					}
					else
					{
						slot.Bounds = null;
					}
				}
				router.ConnectEdges(previous, slot);
				((EdgeList)result).addLast(slot);
				previous = slot;
				index++;
			}
			return result;
		}

		/// <summary>
		/// Cursors and chain endpoints must pair up one to one in order, each pair passing
		/// PathCursor.Matches. Any group the chain names before or after must be this bundle's
		/// start or end port object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesConnection(PathChain chain)
		{
			int matches = ((Cursors.size() == chain.Endpoints.size()) ? 1 : 0);
			if (matches != 0)
			{
				java.util.Iterator endpoints = chain.Endpoints.iterator();
				java.util.Iterator cursors = Cursors.iterator();
				while (cursors.hasNext())
				{
					EndpointRef endpoint = (EndpointRef)endpoints.next();
					PathCursor cursor = (PathCursor)cursors.next();
					matches &= (cursor.Matches(endpoint) ? 1 : 0);
				}
			}
			if (chain.GetPreviousGroup() != null)
			{
				matches &= (((object)StartPort() == (object)chain.GetPreviousGroup()) ? 1 : 0);
			}
			if (chain.GetNextGroup() != null)
			{
				matches &= (((object)EndPort() == (object)chain.GetNextGroup()) ? 1 : 0);
			}
			return matches != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MergeProfile(RouteProfile profile)
		{
			Shape.MergeFrom(profile);
		}

		/// <summary>
		/// Each new bundle takes the current static counter as VersionId and advances it, numbering
		/// bundles 0, 1, 2 in creation order. MiddleRanges stays null until Reattach runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(EdgeList cursors)
		{
			Cursors = cursors;
			StartLimits = new com.soldetro.util.TSArrayList();
			EndLimits = new com.soldetro.util.TSArrayList();
			FirstSlot().Render(this, true);
			LastSlot().Render(this, false);
			Shape = new RouteProfile();
			Chains = new com.soldetro.util.TSArrayList();
			MiddleRanges = null;
			VersionId = VersionCounter;
			VersionCounter++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutSlot FindStartLane(FlowRouter router)
		{
			return FirstSlot().BuildResult(router);
		}

		/// <summary>
		/// Works like MatchesConnection but walks the endpoints from the end using
		/// MatchesWithIndex. The chain's next group must be the start port, and its previous group
		/// the end port.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesReversedConnection(PathChain chain)
		{
			int matches = ((Cursors.size() == chain.Endpoints.size()) ? 1 : 0);
			if (matches != 0)
			{
				java.util.ListIterator endpoints = ((java.util.List)chain.Endpoints).listIterator(chain.Endpoints.size());
				java.util.Iterator cursors = Cursors.iterator();
				while (cursors.hasNext())
				{
					EndpointRef endpoint = (EndpointRef)endpoints.previous();
					PathCursor cursor = (PathCursor)cursors.next();
					matches &= (cursor.MatchesWithIndex(endpoint) ? 1 : 0);
				}
			}
			if (chain.GetNextGroup() != null)
			{
				matches &= (((object)StartPort() == (object)chain.GetNextGroup()) ? 1 : 0);
			}
			if (chain.GetPreviousGroup() != null)
			{
				matches &= (((object)EndPort() == (object)chain.GetPreviousGroup()) ? 1 : 0);
			}
			return matches != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetStartPort()
		{
			return StartPort().GetElement();
		}

		/// <summary>
		/// A chain that does not match is ignored. A matching one is marked as not reversed and
		/// gets this bundle as listener. Each endpoint's flow is merged into the paired cursor's
		/// route, and the chain's profile is merged into Shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Attach(PathChain chain)
		{
			if (MatchesConnection(chain))
			{
				chain.Reversed = false;
				chain.SetListener(this);
				java.util.Iterator endpoints = chain.Endpoints.iterator();
				java.util.Iterator cursors = Cursors.iterator();
				while (cursors.hasNext())
				{
					PathCursor cursor = (PathCursor)cursors.next();
					EndpointRef endpoint = (EndpointRef)endpoints.next();
					cursor.GetRoute().MergeFlow(endpoint.Flow);
				}
				Chains.add(chain);
				MergeProfile(chain.GetEdgeRef().GetOwner());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TBox GetEndPort()
		{
			return EndPort().GetElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathCursor FirstSlot()
		{
			return (PathCursor)Cursors.getFirst();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PathCursor LastSlot()
		{
			return (PathCursor)Cursors.getLast();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteGroup StartPort()
		{
			return FirstSlot().GetRoute();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteGroup EndPort()
		{
			return LastSlot().GetRoute();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List StartConnections()
		{
			return FirstSlot().GetSecondaryList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List EndConnections()
		{
			return LastSlot().GetPrimaryList();
		}

		/// <summary>
		/// Undoes the flip that Reattach applies when the slot index is 1, so after Reattach it
		/// returns the first range's direction unless the scale is changed in between.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Direction StartSide()
		{
			Direction side = StartPort().GetScale();
			if (FirstSlot().GetIndex() == 1)
			{
				side = side.Opposite();
			}
			return side;
		}

		/// <summary>
		/// Same rule as StartSide, applied to the last slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Direction EndSide()
		{
			Direction side = EndPort().GetScale();
			if (LastSlot().GetIndex() == 1)
			{
				side = side.Opposite();
			}
			return side;
		}

		/// <summary>
		/// Element of the first attached chain; at least one chain must be attached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TBox FirstConnectionEnd()
		{
			return ((PathChain)Chains.get(0)).GetElement();
		}

		/// <summary>
		/// Cursor count minus one, which is the number of positions CountUnmatchedSlots checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int LastIndex()
		{
			return Cursors.size() - 1;
		}

		/// <summary>
		/// Builds one cursor per endpoint. The first endpoint is tied to startGroup and the last to
		/// endGroup when those are given, and the rest wrap the endpoint itself. Endpoints are
		/// compared by reference, and with a single endpoint and both groups given, startGroup
		/// wins. The chain is then attached only if it matches these cursors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RouteBundle(RouteGroup startGroup, RouteGroup endGroup, PathChain chain)
		{
			NodeList cursors = new NodeList();
			java.util.Iterator iterator = chain.Endpoints.iterator();
			while (iterator.hasNext())
			{
				EndpointRef endpoint = (EndpointRef)iterator.next();
				PathCursor cursor = (((object)endpoint != chain.Endpoints.getFirst() || startGroup == null) ? (((object)endpoint != chain.Endpoints.getLast() || endGroup == null) ? new PathCursor(endpoint) : new PathCursor(endGroup, endpoint.Side)) : new PathCursor(startGroup, endpoint.Side));
				((EdgeList)cursors).addLast(cursor);
				GC.KeepAlive(this);
			}
			Initialize((EdgeList)cursors);
			Attach(chain);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Like Attach, but pairs the cursors with endpoints taken from the chain's end and marks
		/// the chain reversed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AttachReversed(PathChain chain)
		{
			if (MatchesReversedConnection(chain))
			{
				chain.Reversed = true;
				chain.SetListener(this);
				java.util.ListIterator endpoints = ((java.util.List)chain.Endpoints).listIterator(chain.Endpoints.size());
				java.util.Iterator cursors = Cursors.iterator();
				while (cursors.hasNext())
				{
					PathCursor cursor = (PathCursor)cursors.next();
					EndpointRef endpoint = (EndpointRef)endpoints.previous();
					cursor.GetRoute().MergeFlow(endpoint.Flow);
				}
				Chains.add(chain);
				MergeProfile(chain.GetEdgeRef().GetOwner());
			}
		}

		public void SetFlipped(bool flipped)
		{
			int value = (flipped ? 1 : 0);
			Flipped = value != 0;
		}

		public bool IsFlipped()
		{
			return Flipped;
		}

		/// <summary>
		/// Depth of the first chain's element; CompareTo and BundleChain rank bundles by it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetOrder()
		{
			return FirstConnectionEnd().GetDepth();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List StartLanes()
		{
			return FirstSlot().GetPrimaryList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public java.util.List EndLanes()
		{
			return LastSlot().GetSecondaryList();
		}

		public sealed override RouteProfile GetOwner()
		{
			return Shape;
		}

		public java.util.List Connections()
		{
			return Chains;
		}

		public java.util.List Wires()
		{
			return MiddleRanges;
		}

		public int Version()
		{
			return VersionId;
		}

		/// <summary>
		/// Each end is checked separately, so a bundle whose two ends both use oldGroup is rewired
		/// at both. A cursor is re-rendered only when its replacement succeeded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReplacePort(RouteGroup oldGroup, RouteGroup newGroup)
		{
			if ((object)StartPort() == oldGroup)
			{
				int replaced = (FirstSlot().TryReplaceRoute(newGroup) ? 1 : 0);
				if (replaced != 0)
				{
					FirstSlot().Render(this, true);
				}
			}
			if ((object)EndPort() != oldGroup)
			{
				return;
			}
			int replacedEnd = (LastSlot().TryReplaceRoute(newGroup) ? 1 : 0);
			if (replacedEnd != 0)
			{
				LastSlot().Render(this, false);
			}
		}

		/// <summary>
		/// Reverses the cursor order and flips each cursor's index, then toggles every chain's
		/// Reversed flag. When Reattach has set MiddleRanges, they are also reversed and each one
		/// is flipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reverse()
		{
			NodeList reversed = new NodeList();
			java.util.Iterator iterator = Cursors.iterator();
			while (iterator.hasNext())
			{
				PathCursor cursor = (PathCursor)iterator.next();
				cursor.FlipIndex();
				((EdgeList)reversed).addFirst(cursor);
			}
			Cursors = reversed;
			iterator = Chains.iterator();
			while (iterator.hasNext())
			{
				PathChain chain = (PathChain)iterator.next();
				chain.Reversed = !chain.Reversed;
			}
			if (MiddleRanges != null)
			{
				NodeList ranges = new NodeList();
				while (true)
				{
					if (((java.util.List)MiddleRanges).isEmpty())
					{
						break;
					}
					SpacedRange range = (SpacedRange)MiddleRanges.removeFirst();
					range.Flip();
					((EdgeList)ranges).addFirst(range);
				}
				MiddleRanges = ranges;
			}
		}

		/// <summary>
		/// Pairs this bundle's cursors with the other's from the front. Routes must match and
		/// indices must be equal, and the loop stops at the first mismatch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesForward(RouteBundle other)
		{
			int matches = 1;
			java.util.Iterator iterator = Cursors.iterator();
			java.util.Iterator otherIterator = other.Cursors.iterator();
			while (true)
			{
				if (!iterator.hasNext() || matches == 0)
				{
					break;
				}
				PathCursor cursor = (PathCursor)iterator.next();
				PathCursor otherCursor = (PathCursor)otherIterator.next();
				matches &= (cursor.GetRoute().MatchesGroup(otherCursor.GetRoute()) ? 1 : 0);
				matches &= ((cursor.GetIndex() == otherCursor.GetIndex()) ? 1 : 0);
			}
			return matches != 0;
		}

		/// <summary>
		/// Pairs this bundle's cursors with the other's from the back. Each index is compared with
		/// the other cursor's index passed through LayoutMath.SwapBits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool MatchesBackward(RouteBundle other)
		{
			int matches = 1;
			java.util.Iterator iterator = Cursors.iterator();
			java.util.ListIterator otherIterator = ((java.util.List)other.Cursors).listIterator(other.Cursors.size());
			while (true)
			{
				if (!iterator.hasNext() || matches == 0)
				{
					break;
				}
				PathCursor cursor = (PathCursor)iterator.next();
				PathCursor otherCursor = (PathCursor)otherIterator.previous();
				matches &= (cursor.GetRoute().MatchesGroup(otherCursor.GetRoute()) ? 1 : 0);
				matches &= ((cursor.GetIndex() == LayoutMath.SwapBits(otherCursor.GetIndex())) ? 1 : 0);
			}
			return matches != 0;
		}

		/// <summary>
		/// Takes over the other bundle: flows are merged cursor by cursor, ports are merged, and
		/// its chains move here with their profiles. The other bundle is removed from its own end
		/// connection lists before its cursors are cleared, because those lists are reached through
		/// its first and last cursors. Afterwards it holds no chains or cursors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MergeFrom(RouteBundle other)
		{
			java.util.Iterator iterator = Cursors.iterator();
			java.util.Iterator otherIterator = other.Cursors.iterator();
			while (iterator.hasNext())
			{
				PathCursor cursor = (PathCursor)iterator.next();
				PathCursor otherCursor = (PathCursor)otherIterator.next();
				cursor.GetRoute().MergeFlow(otherCursor.GetRoute().GetFlow());
			}
			StartPort().MergeFrom(other.StartPort());
			EndPort().MergeFrom(other.EndPort());
			java.util.Iterator chains = other.Chains.iterator();
			while (chains.hasNext())
			{
				PathChain chain = (PathChain)chains.next();
				chain.SetListener(this);
				Chains.add(chain);
				MergeProfile(chain.GetEdgeRef().GetOwner());
			}
			other.StartConnections().remove(other);
			other.EndConnections().remove(other);
			other.Chains.clear();
			((java.util.List)other.Cursors).clear();
		}

		/// <summary>
		/// Caches the count that Order returns and BundleChain's ratio reads; the cache is stale
		/// until this is called again.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RecountUnmatched()
		{
			UnmatchedCount = CountUnmatchedSlots();
		}

		/// <summary>
		/// An active element contributes constraints for its four sides and for its owner node, and
		/// the node is added as a listener. A locked element is only added as a listener, and any
		/// other element adds nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CollectShapes(ConstraintSystem system)
		{
			java.util.Iterator iterator = Cursors.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				PathCursor cursor = (PathCursor)iterator.next();
				if (cursor.GetRoute().GetElement().IsActive())
				{
					ConnectorBounds2 connector = (ConnectorBounds2)cursor.GetRoute().GetElement();
					ExpandableNodeBounds node = (ExpandableNodeBounds)cursor.GetRoute().GetElement().GetOwner2();
					Shape.AddConstraints((java.util.Collection)system.GetOrCreateConstraint((OrientedSegment)connector.GetSecondSide()));
					Shape.AddConstraints((java.util.Collection)system.GetOrCreateConstraint((OrientedSegment)connector.GetFirstSide()));
					Shape.AddConstraints((java.util.Collection)system.GetOrCreateConstraint((OrientedSegment)connector.GetFourthSide()));
					Shape.AddConstraints((java.util.Collection)system.GetOrCreateConstraint((OrientedSegment)connector.GetThirdSide()));
					Shape.AddConstraint((PathShape)node);
					Shape.AddListener((RectangularShape)node);
				}
				else if (cursor.GetRoute().GetElement().IsLocked())
				{
					ExpandableNodeBounds lockedNode = (ExpandableNodeBounds)cursor.GetRoute().GetElement();
					Shape.AddListener((RectangularShape)lockedNode);
				}
			}
		}

		internal int Order()
		{
			return UnmatchedCount;
		}

		/// <summary>
		/// Routes this bundle alone with node bounds and records its start and end slot under
		/// itself for Apply.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Accept(FlowRouter router)
		{
			LayoutSlot startSlot = FindStartLane(router);
			EdgeList slots = RouteSlots(startSlot, router, true);
			LayoutSlot endSlot = (LayoutSlot)slots.getLast();
			PrimaryByKey.clear();
			SecondaryByKey.clear();
			PrimaryByKey.put(this, startSlot);
			SecondaryByKey.put(this, endSlot);
			ByElement.put(endSlot, EndPort());
			ByElement.put(startSlot, StartPort());
			router.AddForward(startSlot);
			router.AddBackward(endSlot);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void Apply(SpacingSolver solver)
		{
			Reattach(solver.BuildSegmentPath(GetPrimary(this), GetSecondary(this)));
		}

		/// <summary>
		/// A new range built from the start cluster, carrying a copy of StartLimits.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange CloneStartWire()
		{
			SpacedRange range = new SpacedRange(StartPort().GetCluster());
			range.Limits.addAll((java.util.Collection)StartLimits);
			return range;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacedRange CloneEndWire()
		{
			SpacedRange range = new SpacedRange(EndPort().GetCluster());
			range.Limits.addAll((java.util.Collection)EndLimits);
			return range;
		}

		/// <summary>
		/// Needs MiddleRanges from Reattach. Walks the start wire, the start cluster, each middle
		/// range, the end cluster and the end wire, adding one edge per consecutive triple with the
		/// middle item at its centre. The direction comes from startSide, then from each middle
		/// range, then from endSide, and a non-positive direction swaps the outer two. The end
		/// cluster step is skipped when the last middle range already is the end cluster. Example:
		/// one middle range M gives (start wire, start cluster, M), (start cluster, M, end cluster)
		/// and (M, end cluster, end wire).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Emit(LayoutGraph graph)
		{
			RouteCluster startCluster = StartPort().GetCluster();
			RouteCluster endCluster = EndPort().GetCluster();
			Direction startSide = StartSide();
			Direction endSide = EndSide();
			SpacedRange previous = BuildStartWire();
			SpacedRange current = startCluster;
			Direction direction = startSide;
			graph.GetVertex(current);
			java.util.Iterator iterator = MiddleRanges.iterator();
			while (iterator.hasNext())
			{
				SpacedRange next = (SpacedRange)iterator.next();
				Direction nextDirection = next.Direction;
				if (previous != null)
				{
					if (direction.IsPositive())
					{
						graph.AddEdge(previous, current, next, Priority);
					}
					else
					{
						graph.AddEdge(next, current, previous, Priority);
					}
				}
				previous = current;
				current = next;
				direction = nextDirection;
			}
			if (current != endCluster)
			{
				SpacedRange next = endCluster;
				if (previous != null && previous != next)
				{
					if (direction.IsPositive())
					{
						graph.AddEdge(previous, current, next, Priority);
					}
					else
					{
						graph.AddEdge(next, current, previous, Priority);
					}
				}
				previous = current;
				current = next;
				direction = endSide;
			}
			SpacedRange endWire = BuildEndWire();
			if (previous != null && previous != endWire)
			{
				if (direction.IsPositive())
				{
					graph.AddEdge(previous, current, endWire, Priority);
				}
				else
				{
					graph.AddEdge(endWire, current, previous, Priority);
				}
			}
		}

		/// <summary>
		/// A bundle whose first chain element is shallower sorts first. At equal depth the bundle
		/// with more chains sorts first, and otherwise the result is 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override int CompareTo(object obj)
		{
			RouteBundle other = (RouteBundle)obj;
			int result = 0;
			if (FirstConnectionEnd().GetDepth() < other.FirstConnectionEnd().GetDepth())
			{
				result = -1;
			}
			else if (FirstConnectionEnd().GetDepth() > other.FirstConnectionEnd().GetDepth())
			{
				result = 1;
			}
			else if (Chains.size() < other.Chains.size())
			{
				result = 1;
			}
			else if (Chains.size() > other.Chains.size())
			{
				result = -1;
			}
			return result;
		}

		static RouteBundle()
		{
			VersionCounter = 0;
		}
	}
}
