/*
 * Collects layout shapes, connector paths and their segments, together with equality, inequality
 * and bound rules between segments. Each new rule is filed in a list for the operation name on top
 * of a stack, and Accept pushes and pops that name around a layout option. The All* methods join
 * these per-operation lists into one list. TryAddNode and TryAddEdge register shapes and paths by
 * climbing their owner chains, and a set of root shapes forms the tree that BuildPathMap walks to
 * assign path segments to the roots they cross. AddConstraint and MergeGroups join segments into
 * shared groups, while link sets and marked pairs record the pairs that CanAddPair refuses;
 * structural changes clear upToDate, and EnsureUpdated calls Recompute only when that flag is down
 * and auto-update is on.
 */
namespace com.soldetro.common
{
    using System.Runtime.CompilerServices;

    using global::com.soldetro.drawing;
    using global::com.soldetro.drawing.geometry;
    using global::com.soldetro.graph;
    using global::com.soldetro.util;
    using global::java.lang;
    using global::java.util;

    [global::IKVM.Attributes.SourceFile(null)]
    public partial class ConstraintSystem : global::java.lang.Object
    {
    	/// <summary>Runs a layout option on this system; the rules it adds are kept under its name.</summary>
    	public bool Accept(ILayoutOption option)
    	{
    	    // Pushing before Supports is called means every rule the option adds through the Add*
    	    // methods lands in lists keyed by the option's name.
    	    PushOperation(option.GetName());
    	    try
    	    {
    	        return option.Supports(this);
    	    }
    	    finally
    	    {
    	        // The pop sits in finally so the stack is unwound even when Supports throws.
    	        // Otherwise later rules would keep being filed under this option's name.
    	        PopOperation();
    	    }
    	}

    	/// <summary>Keeps the second segment at or after the first.</summary>
    	public void AddOrdering(OrientedSegment first, OrientedSegment second) { AddLowerBound(first, second, 0.0); }


        /// <summary>
        /// Maps a segment to the segment sets registered for it by RegisterLinks. CanAddPair
        /// refuses a pair when the second segment is in any of the first segment's sets. Entries
        /// are created lazily by GetLinkSets.
        /// </summary>
        private Map linkSets;

        /// <summary>
        /// Cleared by every structural change. EnsureUpdated recomputes only while this is false.
        /// </summary>
        private bool upToDate;
        /// <summary>
        /// While false, EnsureUpdated never recomputes, so queries keep seeing the state as it was
        /// before the last change.
        /// </summary>
        private bool autoUpdate;

        /// <summary>
        /// Name under which new rules are filed. It is "Default operation" whenever the stack is
        /// empty.
        /// </summary>
        private string currentOperation;

        /// <summary>
        /// Stack of operation names. While it is non-empty, its last entry equals currentOperation.
        /// </summary>
        private EdgeList operationStack;

        private EdgeSpacingCalculator context;

        /// <summary>
        /// Tolerance starts at 0.01 and scale at 1.0. Both are read and written only through their
        /// accessors here.
        /// </summary>
        private double tolerance;
        private double scale;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private bool reservedA;

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private bool reservedB;

        /// <summary>
        /// Segments added by PinVertex, returned as the live set by PinnedVertices.
        /// </summary>
        private Set pinnedVertices;

        /// <summary>
        /// Operation name mapped to its inequality list. Every list created for this map is also
        /// appended to allInequalityLists, which AllInequalities and ComputeCost read.
        /// </summary>
        internal Map inequalitiesByOperation;

        internal List allInequalityLists;

        /// <summary>
        /// Operation name mapped to its bound list (offsets, ranges and cross constraints),
        /// mirrored in allBoundLists for AllBounds.
        /// </summary>
        internal Map boundsByOperation;

        internal List allBoundLists;

        /// <summary>
        /// Operation name mapped to its equality list, mirrored in allEqualityLists, which
        /// AllConstraints flattens.
        /// </summary>
        internal Map equalitiesByOperation;

        internal List allEqualityLists;

        internal List spareLists;

        /// <summary>
        /// SortedGroup instances added by AddComponent and trimmed by RemoveFromGroups.
        /// </summary>
        internal List components;

        /// <summary>
        /// Union structure over the items of every added component. AreLinked asks it whether two
        /// segments fall in the same group.
        /// </summary>
        internal NodeGrouper disjointSets;

        /// <summary>
        /// nodes holds vertices and edges together in registration order. vertices and edges below
        /// hold the same items split by kind.
        /// </summary>
        internal List nodes;
        internal List vertices;

        internal List edges;

        /// <summary>
        /// Segments registered as anchors, coming from GetOrCreateConstraint, AddPoints or the
        /// children of added nodes. pointSet mirrors this list for the membership test in
        /// ContainsAnchor.
        /// </summary>
        internal List points;
        /// <summary>
        /// Cache from key to EditableSegment, used by GetOrCreateConstraint.
        /// </summary>
        internal Map constraintsByKey;
        internal Set pointSet;
        /// <summary>
        /// Maps a payload to the registered shape or path. ContainsItem searches its values, while
        /// HasNode and FindNode use its keys.
        /// </summary>
        internal Map nodesByKey;
        /// <summary>
        /// rootSet gives fast membership for ResolveRoot and IsRootNode. roots holds the same
        /// shapes in insertion order for BuildAdjacency and ComputeCost.
        /// </summary>
        internal Set rootSet;
        internal List roots;

        /// <summary>
        /// Top of the owner tree. TryAddNode stops climbing here, and ComputeBounds leaves it out.
        /// </summary>
        internal RectangularShape root;

        /// <summary>
        /// Level keys in first-seen order, each mapped in levelMap to the segments that reference
        /// it. Both are rebuilt by RebuildLevelMap.
        /// </summary>
        internal List levels;

        internal Map levelMap;
        /// <summary>
        /// Nodes registered with asAdded. These stay out of nodes and vertices.
        /// </summary>
        internal List addedNodes;

        /// <summary>
        /// Groups created by AddConstraint and MergeGroups. A group absorbed into a larger one is
        /// removed from this set.
        /// </summary>
        private Set extraGroups;

        /// <summary>
        /// First non-X-dominant segment passed to AddConstraint. Later segments of that kind join
        /// its group.
        /// </summary>
        private EditableSegment fixedSegment;

        /// <summary>
        /// Plays the same role as fixedSegment, but for X-dominant segments.
        /// </summary>
        private EditableSegment fixedXDominantSegment;

        /// <summary>
        /// Pairs blocked by MarkPair. CanAddPair checks these before the link sets.
        /// </summary>
        private Set markedPairs;

        public virtual EdgeSpacingCalculator Context()
        {
            return context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool TryAddNode(RectangularShape node, bool asRoot, bool asAdded)
        {
            // A shape already stored as a value is left alone, and the method returns false.
            if (!ContainsItem(node))
            {
                // The owner is registered first, so ancestors enter before their children. The
                // climb ends at the root or at the first owner already present.
                if (node != root)
                {
                    TryAddNode(node.GetOwner(), false, false);
                }

                upToDate = false;

                // An added node contributes its child segments as anchors (points and pointSet)
                // instead of joining vertices and nodes.
                if (asAdded)
                {
                    addedNodes.add(node);
                    points.addAll(node.GetChildren());
                    pointSet.addAll(node.GetChildren());
                }
                else
                {
                    vertices.add(node);
                    nodes.add(node);
                }

                // Shapes are indexed by payload, so FindNode and HasNode look them up by that key
                // rather than by the shape itself.
                nodesByKey.put(node.Payload, node);

                if (asRoot)
                {
                    rootSet.add(node);
                    roots.add(node);
                }

                upToDate = false;
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddComponent(SortedGroup group, bool check)
        {
            if (check)
            {
                var coordinate = double.NaN;

                var iterator = group.GetItems().iterator();

                while (iterator.hasNext())
                {
                    var segment = (OrientedSegment)iterator.next();

                    if (double.IsNaN(coordinate))
                    {
                        coordinate = segment.GetCrossCoord();
                    }
                }
            }

            // The group's items are also merged in disjointSets, which is what AreLinked consults.
            components.add(group);
            disjointSets.AddAll(group.GetItems());
            upToDate = false;
        }

        public virtual void SetAutoUpdate(bool value)
        {
            autoUpdate = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PathShape FindNode(object key)
        {
            // The map lookup yields null when no node has this payload.
            return (PathShape)nodesByKey.get(key);
        }

        public List Nodes()
        {
            return nodes;
        }

        public List Edges()
        {
            return edges;
        }

        public List Vertices()
        {
            return vertices;
        }

        public virtual bool IsAutoUpdate()
        {
            return autoUpdate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool EnsureUpdated()
        {
            var updated = 0;

            // Both conditions are required. With autoUpdate off, a stale system stays stale until
            // the flag is turned back on.
            if (!upToDate && autoUpdate)
            {
                Recompute();
                updated = 1;
            }

            // The return value tells callers whether Recompute ran during this call.
            return updated != 0;
        }

        public virtual void Invalidate()
        {
            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddConstraint(EditableSegment segment)
        {
            // X-dominant segments and all other segments have separate anchors, so the two kinds
            // never end up in one group.
            var anchor = fixedSegment;

            if (segment.IsXDominant())
            {
                anchor = fixedXDominantSegment;
            }

            // The first segment of each kind becomes that kind's anchor and gets no group yet.
            if (anchor == null)
            {
                if (segment.IsXDominant())
                {
                    fixedXDominantSegment = segment;
                }
                else
                {
                    fixedSegment = segment;
                }
            }
            else
            {
                NodeGroup2 group;

                // When the anchor has no group, it joins the segment's group if there is one.
                // Otherwise both go into a fresh two-member group that is registered in
                // ExtraGroups.
                if (anchor.GetGroup() == null)
                {
                    if (segment.GetGroup() != null)
                    {
                        segment.GetGroup().AddMember(anchor);
                    }
                    else
                    {
                        group = new NodeGroup2();
                        group.AddMember(segment);
                        group.AddMember(anchor);
                        ExtraGroups().add(group);
                    }
                }
                else if (segment.GetGroup() == null)
                {
                    anchor.GetGroup().AddMember(segment);
                }
                else if (anchor.GetGroup() != segment.GetGroup())
                {
                    group = anchor.GetGroup();
                    var other = segment.GetGroup();

                    // The groups are swapped so the smaller one is merged into the larger. For
                    // example, with groups of 2 and 5 members, the 5-member group absorbs the
                    // other, and the absorbed group is dropped from ExtraGroups.
                    if (group.GetMemberCount() < other.GetMemberCount())
                    {
                        var swap = group;
                        group = other;
                        other = swap;
                    }

                    group.MergeFrom(other);
                    ExtraGroups().remove(other);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddInequality(OrientedSegment first, OrientedSegment second, double d1, double d2)
        {
            // Unchecked variant: it prints no warning about negative distances and registers no
            // pair.
            AddInequalityChecked(first, second, d1, d2, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddInequalityChecked(OrientedSegment first, OrientedSegment second, double d1, double d2, bool check)
        {
            // The upper limit is raised to at least d1, so the range is never inverted. For
            // example, d1=5 and d2=3 store the range 5..5.
            var upper = global::java.lang.Math.max(d2, d1);
            CurrentInequalities().add(new BoundedSpanEdge(first, second, d1, upper));

            if (check)
            {
                // A negative minimum only prints a diagnostic at level 2. The rule is still kept.
                if (d1 < 0)
                {
                    TSSystem.println("Break point: Inequality Distance shouldn't be negative", 2);
                }

                // Only checked inequalities are passed on to RegisterInequalityPair.
                RegisterInequalityPair(first, second);
            }

            // The system is marked stale only when the current orders already break the new rule.
            // Otherwise the existing orders still satisfy it.
            if (first.GetOrder() > second.GetOrder())
            {
                upToDate = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PartitionConstraints(List l)
        {
            // A list of zero or one segment forms no group. Every element must be an
            // EditableSegment because of the cast below.
            if (l.size() > 1)
            {
                var others = new TSArrayList();
                var xDominant = new TSArrayList();

                var iterator = l.iterator();

                while (iterator.hasNext())
                {
                    var segment = (EditableSegment)iterator.next();

                    if (segment.IsXDominant())
                    {
                        xDominant.add(segment);
                    }
                    else
                    {
                        others.add(segment);
                    }
                }

                // Each kind is merged on its own, and only when at least two segments of that kind
                // are present. This matches the split used by AddConstraint.
                if (xDominant.size() > 1)
                {
                    MergeGroups(xDominant);
                }

                if (others.size() > 1)
                {
                    MergeGroups(others);
                }
            }
        }

        public double Tolerance()
        {
            return tolerance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EditableSegment GetOrCreateConstraint(object key)
        {
            // Segments are cached per key, so repeated calls with the same key return the same
            // segment.
            var segment = (EditableSegment)constraintsByKey.get(key);

            if (segment == null)
            {
                // A new segment is registered as an anchor in both points and pointSet, so
                // ContainsAnchor is true for it.
                segment = new EditableSegment();
                points.add(segment);
                constraintsByKey.put(key, segment);
                pointSet.add(segment);
            }

            return segment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CheckBoundaries()
        {
            var iterator = AllConstraints().iterator();

            while (iterator.hasNext())
            {
                var pair = (EndpointPair)iterator.next();

                var source = pair.GetSource();
                var target = pair.GetTarget();

                if (source.GetCrossCoord() == target.GetCrossCoord())
                {
                    if (source.GetEndpointPair() != null)
                    {
                        if (target.GetEndpointPair() == null)
                        {
                            continue;
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ComputeLevels()
        {
            var iterator = levels.iterator();

            while (iterator.hasNext())
            {
                var level = (OrientedSegment)iterator.next();

                var list = GetLevelSegments(level);

                var listIterator = list.iterator();

                while (listIterator.hasNext())
                {
                    var segment = (OrientedSegment)listIterator.next();

                    var order = segment.GetOrder();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List CurrentInequalities()
        {
            // The current operation is resolved on every call, so each rule goes to whichever
            // operation is current at that moment.
            return GetInequalities(currentOperation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List CurrentEqualities()
        {
            return GetEqualities(currentOperation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List CurrentBounds()
        {
            return GetBounds(currentOperation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List CollectAlignedEqualities()
        {
            // Collects equality pairs whose two endpoints are both outside pointSet and whose
            // cross coordinates compare equal with ==. Every equality entry is cast to
            // EndpointPair3.
            var result = new TSArrayList();

            var iterator = AllConstraints().iterator();

            while (iterator.hasNext())
            {
                var pair = (EndpointPair3)iterator.next();

                var source = pair.GetSource();
                var target = pair.GetTarget();

                if (!ContainsAnchor(pair.GetSource()) && !ContainsAnchor(pair.GetTarget()) && source.GetCrossCoord() == target.GetCrossCoord())
                {
                    result.add(pair);
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string PopOperation()
        {
            // Returns the name being left. removeLast is called unconditionally, so this call must
            // follow a matching PushOperation.
            var previous = currentOperation;

            operationStack.removeLast();

            // An empty stack falls back to the default name, so rules added outside any option
            // still have a list.
            if (operationStack.isEmpty())
            {
                currentOperation = "Default operation";
            }
            else
            {
                currentOperation = (string)operationStack.getLast();
            }

            return previous;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ContainsAnchor(OrientedSegment segment)
        {
            return pointSet.contains(segment);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ContainsItem(ShapeElement element)
        {
            // This checks map values rather than keys, so the test walks the stored entries.
            return nodesByKey.containsValue(element);
        }

        /// <summary>
        /// Assigns each child segment of the path to the root shapes it passes through, or returns
        /// null when the segments cannot be matched to a route. The first phase builds a
        /// step-by-step walk through the root tree from the start port's root to the end port's
        /// root. The second phase sweeps the segments along that walk, and the third turns the
        /// result into a map from segment to owner list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Map BuildPathMap(RoutedPath path, bool expand)
        {
            // The walk is anchored at the path's representative root. Marking it visited makes
            // every ancestor climb stop there.
            var pathRoot = GetRepresentative(path);
            var chain = new TSArrayList();

            // chain lists, in order, the roots the walk must visit: the start port's root,
            // optional bend points, then the end port's root.
            chain.add(ResolveRoot(path.GetStartPort().GetEndpointPair()));

            if (expand)
            {
                var iterator = path.GetPointList().iterator();

                while (iterator.hasNext())
                {
                    var shape = (RectangularShape)iterator.next();

                    var resolved = ResolveRoot(shape);

                    // A point that is itself a root is entered and left again, so its parent
                    // representative is listed before and after it. For example, point P under Q
                    // gives Q, P, Q.
                    if (resolved == shape)
                    {
                        chain.add(GetRepresentative(resolved));
                        chain.add(resolved);
                        chain.add(GetRepresentative(resolved));
                    }
                    else
                    {
                        chain.add(resolved);
                    }
                }
            }

            chain.add(ResolveRoot(path.GetEndPort().GetEndpointPair()));

            var route = new NodeList();
            var visited = new NodeSet();
            visited.add(pathRoot);

            var chainIterator = chain.iterator();

            var current = (RectangularShape)chainIterator.next();

            route.addLast(current);

            var ancestor = current;

            // Marks the ancestors of the first shape up to the representative. From here on,
            // visited holds the ancestor line of current plus pathRoot.
            while (!visited.contains(ancestor))
            {
                visited.add(ancestor);
                ancestor = GetRepresentative(ancestor);
            }

            while (chainIterator.hasNext())
            {
                var next = (RectangularShape)chainIterator.next();

                var descent = new NodeList();

                var common = next;

                // Climbs from next until it meets a visited shape, which is the lowest common
                // ancestor with current. descent receives the unvisited shapes in top-down order.
                while (!visited.contains(common))
                {
                    descent.addFirst(common);
                    visited.add(common);
                    common = GetRepresentative(common);
                }

                // Steps current up to that ancestor one level at a time, unmarking each shape it
                // leaves and appending every step to the route. For example, root R with children
                // A and B and chain A, B gives the route A, R, B.
                while (current != common)
                {
                    visited.remove(current);
                    current = GetRepresentative(current);
                    route.addLast(current);
                }

                // Then the walk steps down into next along descent, marking those shapes visited.
                route.addAll(descent);

                visited.addAll(descent);

                current = next;
            }

            var segments = path.GetChildren().iterator();

            // Second phase: current is the shape being walked, and following is the next route
            // step. Each pending list collects the segments seen while inside current.
            current = (RectangularShape)route.removeFirst();

            RectangularShape following = null;

            if (!route.isEmpty())
            {
                following = (RectangularShape)route.getFirst();
                route.removeFirst();
            }

            var entered = new NodeSet(2);
            var left = new NodeSet(2);

            var shapes = new NodeList();
            var segmentLists = new NodeList();
            var pending = new NodeList();

            var feasible = true;

            while (segments.hasNext() && feasible)
            {
                var segment = (EditableSegment)segments.next();

                left.clear();
                entered.clear();

                pending.add(segment);

                // advance stays 1 while the segment can move the walk one step, either by entering
                // following (a child of current) or by leaving current for its parent.
                var advance = current != null ? 1 : 0;

                while (advance != 0 && (current.OverlapsInsideEnclosure(segment) && !left.contains(current) || following != null && following.OverlapsOutsideEnclosure(segment) && !left.contains(following)))
                {
                    advance = 0;

                    // Following is entered when it is a child of current and the segment overlaps
                    // its outside enclosure.
                    if (following != null && following.GetOwner() != null && current == GetRepresentative(following) && following.OverlapsOutsideEnclosure(segment) && !left.contains(following))
                    {
                        entered.add(current);
                        advance = 1;
                    }
                    else if (current.OverlapsInsideEnclosure(segment) && current.GetOwner() != null)
                    {
                        // Leaving current marks it as left, so this segment cannot leave it twice.
                        var parent = GetRepresentative(current);

                        left.add(current);

                        // When the parent is the next route step, leaving counts as a normal
                        // advance.
                        if (following == parent)
                        {
                            advance = 1;
                        }
                        else if (entered.contains(parent))
                        {
                            // If this same segment entered the parent earlier, the walk went in
                            // and out again. Those steps are undone by pushing shapes back onto
                            // the route and returning their segments to pending.
                            while (current != parent)
                            {
                                entered.remove(current);
                                route.addFirst(following);
                                following = current;

                                var lastSegments = (EdgeList)segmentLists.removeLast();

                                // The last entry of each restored list is the segment re-added
                                // when advancing. It is dropped so that segment is not counted
                                // twice.
                                lastSegments.removeLast();

                                while (!lastSegments.isEmpty())
                                {
                                    pending.addFirst(lastSegments.removeLast());
                                }

                                current = (RectangularShape)shapes.removeLast();
                            }

                            advance = 0;
                        }
                    }

                    if (advance != 0)
                    {
                        // On advance, the finished shape and its segment list are stored, and the
                        // new pending list starts with the same segment. A segment that crosses a
                        // boundary therefore belongs to both shapes.
                        shapes.addLast(current);
                        segmentLists.addLast(pending);

                        current = following;

                        pending = new NodeList();

                        pending.add(segment);

                        if (!route.isEmpty())
                        {
                            following = (RectangularShape)route.getFirst();
                            route.removeFirst();
                        }
                        else
                        {
                            following = null;
                        }
                    }
                }
            }

            shapes.addLast(current);

            segmentLists.addLast(pending);

            // Unused route steps mean the segments never reached the end port's root, so no map is
            // produced.
            if (following != null)
            {
                feasible = false;
            }

            TSHashMap result = null;

            if (feasible)
            {
                result = new TSHashMap(path.GetChildren().size());

                var shapeIterator = shapes.iterator();
                var listIterator = segmentLists.iterator();

                current = (RectangularShape)shapeIterator.next();

                var list = (List)listIterator.next();

                segments = list.iterator();

                var childIterator = path.GetChildren().iterator();

                while (childIterator.hasNext())
                {
                    var child = (OrientedSegment)childIterator.next();
                    // Each child consumes one entry of the current shape's list. The lists and the
                    // children are in the same order.
                    segments.next();

                    var owners = new NodeList();
                    result.put(child, owners);
                    owners.addLast(current);

                    // When a shape's list is used up, the segment continues into the next shape.
                    // The loop moves on, adds that shape as another owner and consumes its first
                    // entry, which is the same segment.
                    while (!segments.hasNext() && current != null)
                    {
                        if (shapeIterator.hasNext())
                        {
                            current = (RectangularShape)shapeIterator.next();
                            list = (List)listIterator.next();
                            segments = list.iterator();

                            owners.addLast(current);

                            segments.next();
                        }
                        else
                        {
                            current = null;
                        }
                    }
                }
            }

            // A null result signals an unmatched route, and GetNeighborMap then retries.
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RectangularShape GetRepresentative(PathShape shape)
        {
            RectangularShape result;

            // For a root, the representative is the nearest root strictly above it. For any other
            // shape, it is the nearest root at or above the shape. For example, root A inside root
            // R maps to R, while a shape owned by A maps to A.
            if (IsRootNode(shape))
            {
                result = ResolveRoot(shape.GetOwner());
            }
            else
            {
                result = ResolveRoot(shape);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List FilterByOrientation(List rules, Orientation orientation)
        {
            // Returns a new list and leaves the input unchanged.
            var result = new TSArrayList();

            var iterator = rules.iterator();

            while (iterator.hasNext())
            {
                var rule = (OrientationRule)iterator.next();

                if (rule.GetOrientation() == orientation)
                {
                    result.add(rule);
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List CollectSortedConstraints(bool includeXDominant, bool includeFlipped)
        {
            var result = new TSArrayList();

            var iterator = Nodes().iterator();
            while (iterator.hasNext())
            {
                var node = (PathShape)iterator.next();

                var childIterator = node.GetChildren().iterator();

                while (childIterator.hasNext())
                {
                    var segment = (EditableSegment)childIterator.next();

                    // A segment is taken when it is X-dominant and includeXDominant is set, or
                    // when it is flipped and includeFlipped is set.
                    if ((segment.IsXDominant() && includeXDominant) || (segment.IsFlipped() && includeFlipped))
                    {
                        result.add(segment);
                    }
                }
            }

            // EnsureUpdated runs before sorting, so any pending Recompute happens before the
            // comparator reads the segments.
            EnsureUpdated();

            TSSort.sort(result, OrientedSegment.StartComparer);

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsOrderViolated(RectangularShape shape)
        {
            // Returns true only when the first side's order is below the third side's and the
            // fourth side's order is below the second side's. Equal orders give false.
            return (((shape.GetFirstSide().GetOrder() >= shape.GetThirdSide().GetOrder() || shape.GetFourthSide().GetOrder() >= shape.GetSecondSide().GetOrder()) ? 0 : 1) != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Map GetNeighborMap(RoutedPath path)
        {
            // Tries first with bend points expanded, then without them, then falls back.
            var map = BuildPathMap(path, true);

            if (map == null)
            {
                map = BuildPathMap(path, false);

                if (map == null)
                {
                    // As a last resort, every child segment maps to the same one-element list
                    // holding the path's own root. That list object is shared by all entries.
                    var fallback = new TSHashMap(2);

                    var owners = new TSArrayList();
                    owners.add(ResolveRoot(path));

                    var iterator = path.GetChildren().iterator();

                    while (iterator.hasNext())
                    {
                        fallback.put(iterator.next(), owners);
                    }

                    map = fallback;
                }
            }

            return map;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RectangularShape ResolveRoot(PathShape shape)
        {
            // Walks owners until it reaches a shape in rootSet. A shape that is itself a root is
            // returned as is, and null comes back when the chain ends without a root.
            while (shape != null)
            {
                if (rootSet.contains(shape))
                {
                    break;
                }
                shape = shape.GetOwner();
            }
            return (RectangularShape)shape;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool IsFeasible(RoutedPath path)
        {
            var feasible = 1;

            var iterator = path.GetChildren().iterator();

            while (iterator.hasNext())
            {
                var segment = (OrientedSegment)iterator.next();

                // The bitwise and keeps a false once it is set, so every child must have a start
                // order below its end order. A path with no children counts as feasible.
                feasible &= segment.GetStartOrder() < segment.GetEndOrder() ? 1 : 0;
            }

            path.GetFirstChild();
            path.GetStartPort();
            path.GetLastChild();
            path.GetEndPort();

            return (feasible != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRootNode(PathShape shape)
        {
            return rootSet.contains(shape);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MergeGroups(List list)
        {
            // seen keeps each group only once in groups, preserving first-seen order.
            var groups = new TSArrayList();
            var seen = new NodeSet();

            var iterator = list.iterator();

            NodeGroup2 largest = null;

            while (iterator.hasNext())
            {
                var segment = (EditableSegment)iterator.next();

                if (segment.GetGroup() != null)
                {
                    if (!seen.contains(segment.GetGroup()))
                    {
                        seen.add(segment.GetGroup());
                        groups.add(segment.GetGroup());
                    }

                    // The largest group is chosen by member count. On a tie, the first group found
                    // wins.
                    if (largest == null || largest.GetMemberCount() < segment.GetGroup().GetMemberCount())
                    {
                        largest = segment.GetGroup();
                    }
                }
            }

            // When no member has a group, a single new group holds the whole list.
            if (largest == null)
            {
                var group = new NodeGroup2();
                group.AddMembers(list);
                extraGroups.add(group);
            }
            else
            {
                iterator = groups.iterator();

                while (iterator.hasNext())
                {
                    var group = (NodeGroup2)iterator.next();

                    // All other groups are merged into the largest and dropped from extraGroups,
                    // then members without a group are added. For example, groups of 3 and 1 plus
                    // one ungrouped segment end up as one group of 5.
                    if (group != largest)
                    {
                        largest.MergeFrom(group);
                        extraGroups.remove(group);
                    }
                }

                iterator = list.iterator();

                while (iterator.hasNext())
                {
                    var segment = (EditableSegment)iterator.next();

                    if (segment.GetGroup() == null)
                    {
                        largest.AddMember(segment);
                    }
                }

                // The temporary collections are emptied. Only largest keeps the merged members.
                seen.clear();
                groups.clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List GetLinkSets(OrientedSegment segment)
        {
            // The list is created on first request and stored, so RegisterLinks can keep appending
            // to it.
            var list = (List)linkSets.get(segment);

            if (list == null)
            {
                list = new TSArrayList(1);
                linkSets.put(segment, list);
            }

            return list;
        }

        public List Components()
        {
            return components;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List GetInequalities(string operation)
        {
            // A list is created on first request and recorded in allInequalityLists. Asking for an
            // unknown operation therefore registers an empty list.
            var list = (List)inequalitiesByOperation.get(operation);

            if (list == null)
            {
                list = new TSArrayList();
                allInequalityLists.add(list);
                inequalitiesByOperation.put(operation, list);
            }

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List GetEqualities(string operation)
        {
            // Works like GetInequalities. New lists are also recorded in allEqualityLists for
            // AllConstraints.
            var list = (List)equalitiesByOperation.get(operation);

            if (list == null)
            {
                list = new TSArrayList();
                allEqualityLists.add(list);
                equalitiesByOperation.put(operation, list);
            }

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private List GetBounds(string operation)
        {
            // Works like GetInequalities. New lists are also recorded in allBoundLists for
            // AllBounds.
            var list = (List)boundsByOperation.get(operation);

            if (list == null)
            {
                list = new TSArrayList();
                boundsByOperation.put(operation, list);
                allBoundLists.add(list);
            }

            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private void PushOperation(string operation)
        {
            // The name becomes current at once and is pushed, so PopOperation can return to the
            // previous name.
            currentOperation = operation;
            operationStack.addLast(currentOperation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List AllConstraints()
        {
            // Returns only the equality rules, concatenated over the lists in the order they were
            // created. The result is a new list.
            var result = new TSArrayList();

            var iterator = allEqualityLists.iterator();

            while (iterator.hasNext())
            {
                result.addAll((List)iterator.next());
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List AllInequalities()
        {
            // Returns a new list each call, so changing it does not touch the stored rules.
            var result = new TSArrayList();

            var iterator = allInequalityLists.iterator();

            while (iterator.hasNext())
            {
                result.addAll((List)iterator.next());
            }

            return result;
        }

        public Set ExtraGroups()
        {
            // Returns the live set, so a caller's changes affect the stored groups.
            return extraGroups;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RebuildLevelMap()
        {
            // Gathers X-dominant and flipped segments in start order, so each level's members keep
            // that order.
            var list = CollectSortedConstraints(true, true);

            levels.clear();
            levelMap.clear();

            var iterator = list.iterator();

            while (iterator.hasNext())
            {
                var segment = (OrientedSegment)iterator.next();

                // Only connector segments that report coons take part. A segment is filed under
                // both its source coon and its target coon, so it may appear in two levels.
                if (segment.GetEndpointPair().IsConnector() && segment.HasCoons())
                {
                    var sourceCoon = segment.GetSCoon();

                    var targetCoon = segment.GetTCoon();

                    if (sourceCoon != null)
                    {
                        var members = (List)levelMap.get(sourceCoon);

                        // levels receives each key once, when that key's member list is created,
                        // preserving first-seen order.
                        if (members == null)
                        {
                            members = new TSArrayList(2);
                            levels.add(sourceCoon);
                            levelMap.put(sourceCoon, members);
                        }

                        members.add(segment);
                    }

                    if (targetCoon != null)
                    {
                        var members = (List)levelMap.get(targetCoon);

                        if (members == null)
                        {
                            members = new TSArrayList(2);
                            levels.add(targetCoon);
                            levelMap.put(targetCoon, members);
                        }

                        members.add(segment);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RefreshVertices()
        {
            // Every registered vertex recomputes its depth. Added nodes are not in this list and
            // are skipped.
            var iterator = vertices.iterator();

            while (iterator.hasNext())
            {
                var shape = (RectangularShape)iterator.next();

                shape.UpdateDepth();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConstraintSystem(EdgeSpacingCalculator calculator)
        {
            reservedA = false;
            reservedB = false;
            context = calculator;
            // These counters are static, so building a new system restarts the numbering for every
            // segment and shape element created afterwards.
            OrientedSegment.InstanceCounter = 0;
            ShapeElement.NextId = 0;
            var graph = context.GetLayout().Graph();
            // Map sizes come from the layout graph: one slot per node and per edge, plus one.
            var capacity = graph.numberOfNodes() + graph.numberOfEdges() + 1;
            nodesByKey = new TSHashMap(capacity);
            levelMap = new TSHashMap(graph.numberOfNodes());
            constraintsByKey = new TSHashMap();
            inequalitiesByOperation = new TSHashMap();
            equalitiesByOperation = new TSHashMap();
            boundsByOperation = new TSHashMap();
            linkSets = new TSHashMap();
            root = null;
            roots = new TSArrayList(5);
            points = new TSArrayList();
            vertices = new TSArrayList();
            edges = new TSArrayList();
            nodes = new TSArrayList();
            allBoundLists = new TSArrayList();
            allEqualityLists = new TSArrayList();
            spareLists = new TSArrayList();
            components = new TSArrayList();
            allInequalityLists = new TSArrayList();
            levels = new TSArrayList();
            addedNodes = new TSArrayList();
            disjointSets = new NodeGrouper(capacity);
            rootSet = new NodeSet(5);
            markedPairs = new NodeSet();
            pinnedVertices = new NodeSet();
            pointSet = new NodeSet();
            extraGroups = new NodeSet();
            operationStack = new NodeList();
            // Rules added before any Accept are filed under this name.
            currentOperation = "Default operation";
            tolerance = 0.01;
            scale = 1.0;
            // A fresh system counts as up to date and recomputes automatically once something
            // changes.
            autoUpdate = true;
            upToDate = true;
            fixedSegment = null;
            fixedXDominantSegment = null;
            global::System.GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetRoot(RectangularShape shape)
        {
            // root is set before TryAddNode, so the owner recursion stops at this shape, and the
            // shape is also registered as a root.
            root = shape;
            TryAddNode(shape, true, false);
        }

        public virtual RectangularShape Root()
        {
            return root;
        }

        public List AddedNodes()
        {
            return addedNodes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasNode(object key)
        {
            // Looks up by payload key, unlike ContainsItem, which searches for the stored shape.
            return nodesByKey.containsKey(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool AreLinked(OrientedSegment first, OrientedSegment second)
        {
            return disjointSets.AreSameGroup(first, second);
        }

        public void SetTolerance(double d)
        {
            tolerance = d;
        }

        public virtual double Scale()
        {
            return scale;
        }

        public virtual void SetScale(double d)
        {
            scale = d;
        }

        public virtual List Points()
        {
            return points;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CanAddPair(OrientedSegment first, OrientedSegment second)
        {
            // A pair blocked by MarkPair is refused without checking the link sets.
            var allowed = markedPairs.contains(new UnorderedPair(first, second)) ? 0 : 1;
            if (allowed != 0)
            {
                var list = (List)linkSets.get(first);

                if (list != null && !list.isEmpty())
                {
                    var iterator = list.iterator();

                    // Any link set of first that contains second refuses the pair. The loop stops
                    // at the first hit.
                    while (iterator.hasNext() && allowed != 0)
                    {
                        allowed &= ((Set)iterator.next()).contains(second) ? 0 : 1;
                    }
                }
            }

            return (allowed != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void MarkPair(OrientedSegment first, OrientedSegment second)
        {
            markedPairs.add(new UnorderedPair(first, second));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RegisterLinks(Collection c1, Collection c2, Collection c3)
        {
            // The arguments are copied into new sets, so later changes to the caller's collections
            // do not alter the stored link sets.
            var firstSet = new NodeSet(c1);
            var secondSet = new NodeSet(c2);
            var thirdSet = new NodeSet(c3);

            // Each segment of the first collection is linked to the second set. With a in c1, b in
            // c2 and c in c3, CanAddPair(a, b) is false while CanAddPair(a, c) stays true.
            var iterator = firstSet.iterator();

            while (iterator.hasNext())
            {
                var segment = (OrientedSegment)iterator.next();

                var list = GetLinkSets(segment);

                list.add(secondSet);
            }

            // Each segment of the second collection is linked to all three sets. As a result,
            // CanAddPair(b, a), (b, c) and (b, b2) for any b2 in c2 are all false.
            iterator = secondSet.iterator();

            while (iterator.hasNext())
            {
                var segment = (OrientedSegment)iterator.next();

                var list = GetLinkSets(segment);

                list.add(firstSet);
                list.add(thirdSet);
                list.add(secondSet);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsFixed(OrientedSegment segment)
        {
            var anchor = fixedSegment;

            if (segment.IsXDominant())
            {
                anchor = fixedXDominantSegment;
            }

            var anchored = 0;

            if (anchor != null)
            {
                // True when the segment is the anchor of its kind, or shares the anchor's group
                // and that group is not null. While no anchor exists yet, the result is false.
                anchored |= (anchor != segment && (segment.GetGroup() == null || anchor.GetGroup() != segment.GetGroup())) ? 0 : 1;
            }

            return (anchored != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SharesGroup(OrientedSegment first, OrientedSegment second)
        {
            // Two segments without a group never count as sharing one.
            return ((first.GetGroup() != null && first.GetGroup() == second.GetGroup()) ? 1 : 0) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool TryAddEdge(RoutedPath path)
        {
            if (!ContainsItem(path))
            {
                // The owner chain is registered as vertices first, as in TryAddNode.
                TryAddNode(path.GetOwner(), false, false);

                upToDate = false;

                // Paths join edges and nodes but never vertices.
                edges.add(path);
                nodes.add(path);

                nodesByKey.put(path.Payload, path);

                upToDate = false;

                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool TryAddVertex(RectangularShape shape, bool asRoot)
        {
            return TryAddNode(shape, asRoot, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoveNode(PathShape shape)
        {
            // nodesByKey and rootSet still hold the shape, so ContainsItem, FindNode and
            // IsRootNode still see it, and a later TryAddNode for it returns false.
            nodes.remove(shape);
            vertices.remove(shape);
            edges.remove(shape);
        }

        public List RootNodes()
        {
            return roots;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ClearEqualities(string str)
        {
            // GetEqualities creates the list if it is absent, so clearing an unknown operation
            // leaves an empty list behind.
            var list = GetEqualities(str);

            list.clear();

            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearInequalities(string str)
        {
            var list = GetInequalities(str);

            list.clear();

            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResolveHorizontal(string str)
        {
            var list = GetInequalities(str);

            // Only horizontal inequalities are kept. The stored list is cleared and refilled
            // rather than replaced, because allInequalityLists refers to this same object.
            var kept = FilterByOrientation(list, Orientation.Horizontal);

            list.clear();
            list.addAll(kept);

            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResolveVertical(string str)
        {
            var list = GetInequalities(str);

            // Only vertical inequalities are kept, using the same in-place refill as
            // ResolveHorizontal.
            var kept = FilterByOrientation(list, Orientation.Vertical);

            list.clear();
            list.addAll(kept);

            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearBounds(string str)
        {
            var list = GetBounds(str);

            // Unlike ClearEqualities and ClearInequalities, this method and PruneVertical and
            // PruneHorizontal leave upToDate untouched.
            list.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PruneVertical(string str)
        {
            var list = GetBounds(str);

            // Keeps only the vertical bound rules, refilling the stored list in place.
            var kept = FilterByOrientation(list, Orientation.Vertical);

            list.clear();
            list.addAll(kept);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PruneHorizontal(string str)
        {
            var list = GetBounds(str);

            var kept = FilterByOrientation(list, Orientation.Horizontal);

            list.clear();
            list.addAll(kept);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveFromGroups(List l)
        {
            // Emptied groups are collected and removed after the loop, so Components is not
            // modified while it is being iterated.
            var emptyGroups = new TSArrayList();

            var iterator = Components().iterator();

            while (iterator.hasNext())
            {
                var group = (SortedGroup)iterator.next();

                group.GetItems().removeAll(l);

                if (group.GetItems().size() == 0)
                {
                    emptyGroups.add(group);
                }
            }

            Components().removeAll(emptyGroups);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLowerBound(OrientedSegment first, OrientedSegment second, double d)
        {
            // Stores a rule with only a lower distance. The stale flag is set only when the
            // current orders already break the new rule.
            CurrentInequalities().add(new BoundedSpanEdge(first, second, d));

            if (upToDate && first.GetOrder() > second.GetOrder())
            {
                upToDate = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSpacing(double d1, EditableSegment segment, double d2)
        {
            // Spacing rules go to the inequality lists. Neither this method nor AddSpacingFor
            // marks the system stale.
            CurrentInequalities().add(new SideOffsetEdge(d1, segment, d2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSpacingFor(EditableSegment segment, double d1, double d2)
        {
            CurrentInequalities().add(new SideOffsetEdge(segment, d1, d2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddBound(EditableSegment segment, double d1, double d2)
        {
            // Bound rules go to the bound lists, which AllBounds reads. None of the bound adders
            // here marks the system stale.
            CurrentBounds().add(new PairOffsetEdge(segment, d1, d2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddOffset(OrientedSegment first, OrientedSegment second, double d1, double d2)
        {
            CurrentBounds().add(new RangeOffsetEdge(first, second, d1, d2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFixedOffset(OrientedSegment first, OrientedSegment second, double d)
        {
            CurrentBounds().add(new SingleOffsetEdge(first, second, d));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCrossConstraint(OrientedSegment first, OrientedSegment second, OrientedSegment third, OrientedSegment fourth, double d)
        {
            CurrentBounds().add(new DistanceConstraint(first, second, third, fourth, d));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List AllBounds()
        {
            var result = new TSArrayList();

            var iterator = allBoundLists.iterator();

            while (iterator.hasNext())
            {
                result.addAll((List)iterator.next());
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddPairConstraint(OrientedSegment first, OrientedSegment second)
        {
            // The two segments are grouped through PartitionConstraints, so they join only when
            // both are of the same kind, X-dominant or not. Both must be EditableSegment
            // instances.
            var pair = new TSArrayList(2);
            pair.add(first);
            pair.add(second);

            PartitionConstraints(pair);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Map BuildAdjacency()
        {
            // Brings the system up to date first, if auto-update allows, before reading any
            // segments.
            EnsureUpdated();

            // Every root gets its own segment list plus a set that keeps path segments from being
            // listed twice.
            var segmentsByRoot = new TSHashMap(rootSet.size());

            var seenByRoot = new TSHashMap(rootSet.size());

            var iterator = roots.iterator();

            while (iterator.hasNext())
            {
                var rootShape = (RectangularShape)iterator.next();

                segmentsByRoot.put(rootShape, new TSArrayList());

                seenByRoot.put(rootShape, new NodeSet());
            }

            iterator = Nodes().iterator();

            while (iterator.hasNext())
            {
                var node = (PathShape)iterator.next();

                var owner = ResolveRoot(node);

                // A shape's side segments go to its root's list. A shape that is itself a root and
                // has an owner also gives them to its parent representative's list.
                if (node.IsPolygon())
                {
                    var list = (List)segmentsByRoot.get(owner);

                    list.addAll(node.GetChildren());

                    if (IsRootNode(node) && node.GetOwner() != null)
                    {
                        var parent = GetRepresentative(node);

                        list = (List)segmentsByRoot.get(parent);

                        list.addAll(node.GetChildren());
                    }
                }
                else
                {
                    // Path segments go to every root the neighbor map assigns them to, once per
                    // root.
                    var path = (RoutedPath)node;

                    var map = GetNeighborMap(path);

                    var childIterator = path.GetChildren().iterator();

                    while (childIterator.hasNext())
                    {
                        var segment = (EditableSegment)childIterator.next();

                        var owners = (List)map.get(segment);

                        var ownerIterator = owners.iterator();

                        while (ownerIterator.hasNext())
                        {
                            var shape = (RectangularShape)ownerIterator.next();

                            var segments = (List)segmentsByRoot.get(shape);

                            var seen = (Set)seenByRoot.get(shape);

                            if (!seen.contains(segment))
                            {
                                segments.add(segment);
                                seen.add(segment);
                            }
                        }
                    }
                }
            }

            return segmentsByRoot;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TSRect ComputeBounds()
        {
            TSRect bounds;

            // With fewer than two vertices, where the root counts as one, the result is an empty
            // rectangle at the origin.
            if (vertices.size() < 2)
            {
                bounds = new TSRect(0.0, 0.0, 0.0, 0.0);
            }
            else
            {
                var point = new TSPoint();
                bounds = new TSRect(0.0, 0.0, 0.0, 0.0);

                // The bounds start inverted at infinity, so the first merge sets all four sides.
                bounds.setLeft(double.PositiveInfinity);
                bounds.setBottom(double.PositiveInfinity);
                bounds.setRight(double.NegativeInfinity);
                bounds.setTop(double.NegativeInfinity);

                var iterator = vertices.iterator();

                while (iterator.hasNext())
                {
                    var shape = (RectangularShape)iterator.next();

                    if (shape != root)
                    {
                        var left = shape.GetFirstSideCoordinate();
                        var right = shape.GetThirdSideCoordinate();
                        var bottom = shape.GetFourthSideCoordinate();
                        var top = shape.GetSecondSideCoordinate();

                        // TBox shapes are widened by their margin on each side.
                        if (shape is TBox)
                        {
                            var box = (TBox)shape;

                            left -= box.GetLeftMargin();
                            right += box.GetRightMargin();
                            bottom -= box.GetBottomMargin();
                            top += box.GetTopMargin();
                        }

                        bounds.merge(left, bottom, right, top);
                    }
                }

                var edgeIterator = Edges().iterator();

                while (edgeIterator.hasNext())
                {
                    var path = (RoutedPath)edgeIterator.next();

                    if (path is OrthogonalEdgeRouter2)
                    {
                        var list = path.GetChildren();

                        var listIterator = list.iterator();

                        while (listIterator.hasNext())
                        {
                            var segment = (OrientedSegment)listIterator.next();

                            var x1 = segment.GetBoundMaxX();
                            var x2 = segment.GetBoundMinX();
                            var y1 = segment.GetBoundMinY();
                            var y2 = segment.GetBoundMaxY();

                            // Segment bounds are relative. Horizontal segments add the start
                            // coordinate to x and the cross coordinate to y, and vertical segments
                            // do the reverse.
                            if (segment.GetOrientationNode() == Orientation.Horizontal)
                            {
                                x1 += segment.GetStartCoord();
                                x2 += segment.GetStartCoord();
                                y1 += segment.GetCrossCoord();
                                y2 += segment.GetCrossCoord();
                            }
                            else
                            {
                                x1 += segment.GetCrossCoord();
                                x2 += segment.GetCrossCoord();
                                y1 += segment.GetStartCoord();
                                y2 += segment.GetStartCoord();
                            }

                            bounds.merge(x1, y1, x2, y2);
                        }
                    }
                }

                iterator = edges.iterator();

                while (iterator.hasNext())
                {
                    var router = iterator.next() as OrthogonalEdgeRouter2;

                    if (router == null)
                    {
                        continue;
                    }

                    var childIterator = router.GetChildren().iterator();

                    while (childIterator.hasNext())
                    {
                        var segment = (OrientedSegment)childIterator.next();

                        // point is reused. It is filled with the segment's start point to offset
                        // the bounds, then overwritten with the end point, which is merged as a
                        // single point.
                        segment.SetStartPoint(point);

                        bounds.merge(point.getX() + segment.GetBoundMinX(), point.getY() + segment.GetBoundMinY(),
                            point.getX() + segment.GetBoundMaxX(), point.getY() + segment.GetBoundMaxY());

                        segment.SetEndPoint(point);

                        bounds.merge(point);
                    }
                }
            }

            return bounds;
        }

        public virtual void MarkDirty()
        {
            upToDate = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List SortedGroups()
        {
            // Pending changes are recomputed first. The live levels list is returned.
            EnsureUpdated();

            return levels;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual double ComputeCost()
        {
            // Every term is multiplied by a running counter that grows as items are visited, so
            // the result depends on order as well as content. Example: a node with id 3 and one
            // child segment with id 4, cross coordinate 9 and order 2 gives 3*0, then 4*1*3 = 12,
            // then with the counter at 2 adds 2*2 = 4, for a total of 16.
            var counter = 0;

            var cost = 0.0;

            var iterator = nodes.iterator();

            while (iterator.hasNext())
            {
                var node = (PathShape)iterator.next();

                cost += node.GetId() * counter;
                counter++;

                var childIterator = node.GetChildren().iterator();

                while (childIterator.hasNext())
                {
                    var segment = (OrientedSegment)childIterator.next();

                    // Coordinates, tolerances and limits with a magnitude of 10000 or more are
                    // skipped rather than added.
                    if (global::java.lang.Math.abs(segment.GetCrossCoord()) < 10000d)
                    {
                        cost += segment.GetId() * counter * global::java.lang.Math.sqrt(global::java.lang.Math.abs(segment.GetCrossCoord()));
                    }

                    counter++;
                    cost += segment.GetOrder() * counter;
                }
            }

            iterator = allInequalityLists.iterator();

            while (iterator.hasNext())
            {
                var list = (List)iterator.next();

                var listIterator = list.iterator();

                while (listIterator.hasNext())
                {
                    var rule = (OrientationRule)listIterator.next();

                    // Span inequalities add both endpoint ids plus their tolerance and limit.
                    // Context rules add their context id, and any other rule adds a counter-based
                    // weight that is doubled when vertical.
                    if (rule is BoundedSpanEdge)
                    {
                        var span = (BoundedSpanEdge)rule;

                        cost += span.GetSource().GetId() * counter;
                        counter++;
                        cost += span.GetTarget().GetId() * counter;

                        if (global::java.lang.Math.abs(span.GetTolerance()) < 10000d)
                        {
                            cost += span.GetTolerance() * counter;
                        }

                        if (global::java.lang.Math.abs(span.GetLimit()) < 10000d)
                        {
                            cost += span.GetLimit() * counter;
                        }
                    }
                    else if (rule is ContextRule)
                    {
                        var contextRule = (ContextRule)rule;

                        cost += contextRule.GetContext().GetId() * counter;
                        counter++;
                    }
                    else if (rule.GetOrientation() == Orientation.Vertical)
                    {
                        cost += counter * 2;
                    }
                    else
                    {
                        cost += counter;
                    }

                    counter++;
                }
            }

            iterator = allBoundLists.iterator();

            while (iterator.hasNext())
            {
                var list = (List)iterator.next();

                var iterator4 = list.iterator();

                while (iterator4.hasNext())
                {
                    var rule = (OrientationRule)iterator4.next();

                    // Bound rules are weighted the same way, taking endpoint ids from
                    // EndpointPair3 rules.
                    if (rule is EndpointPair3)
                    {
                        var pair = (EndpointPair3)rule;

                        cost += pair.GetSource().GetId() * counter;
                        counter++;
                        cost += pair.GetTarget().GetId() * counter;
                    }
                    else if (rule is ContextRule)
                    {
                        var contextRule = (ContextRule)rule;

                        cost += contextRule.GetContext().GetId() * counter;
                        counter++;
                    }
                    else if (rule.GetOrientation() == Orientation.Vertical)
                    {
                        cost += counter * 2;
                    }
                    else
                    {
                        cost += counter;
                    }

                    counter++;
                }
            }

            // Last come the equality endpoints, then the root ids, each advancing the counter.
            iterator = AllConstraints().iterator();

            while (iterator.hasNext())
            {
                var pair = (EndpointPair)iterator.next();

                cost += pair.GetSource().GetId() * counter;
                counter++;
                cost += pair.GetTarget().GetId() * counter;
                counter++;
            }

            iterator = roots.iterator();
            while (iterator.hasNext())
            {
                var rootShape = (RectangularShape)iterator.next();

                cost += rootShape.GetId() * counter;
                counter++;
            }

            return cost;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void VisitAll()
        {
            var iterator = vertices.iterator();

            while (iterator.hasNext())
            {
                var shape = (RectangularShape)iterator.next();
            }

            iterator = edges.iterator();

            while (iterator.hasNext())
            {
                var path = (RoutedPath)iterator.next();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void BuildGraph()
        {
            // Builds a graph with one node per distinct endpoint of the equality rules and one
            // edge per rule.
            var graph = new PrinoVan();

            var mapping = new TSHashMap();

            var iterator = AllConstraints().iterator();

            while (iterator.hasNext())
            {
                var constraint = iterator.next();

                var source = ((EndpointPair3)constraint).GetSource();
                var target = ((EndpointPair3)constraint).GetTarget();

                TSNode sourceNode;

                if (mapping.containsKey(source))
                {
                    sourceNode = (TSNode)mapping.get(source);
                }
                else
                {
                    sourceNode = graph.addNode();
                    sourceNode.setUserObject(source);
                    mapping.put(source, sourceNode);
                    // One map stores both directions, endpoint to node and node to endpoint, as
                    // well as edge to rule.
                    mapping.put(sourceNode, source);
                }

                TSNode targetNode;

                if (mapping.containsKey(target))
                {
                    targetNode = (TSNode)mapping.get(target);
                }
                else
                {
                    targetNode = graph.addNode();
                    targetNode.setUserObject(target);
                    mapping.put(target, targetNode);
                    mapping.put(targetNode, target);
                }

                if (sourceNode != null)
                {
                    if (targetNode != null)
                    {
                        var edge = graph.addEdge(sourceNode, targetNode);

                        mapping.put(edge, constraint);
                    }
                }
            }

            // Strongly connected components are computed over that graph, and the groups are read
            // from the finder's output.
            var finder = new StronglyConnectedComponents();

            var holder = new GraphHolder2();

            holder.SetGraph(graph);
            finder.Initialize(holder);

            finder.RunStep();

            var groupMap = (GroupIndexMap)finder.GetOutput();

            var groupIterator = groupMap.GetGroups().iterator();

            while (groupIterator.hasNext())
            {
                var list = (List)groupIterator.next();

                if (list.size() > 1)
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Solve(bool check)
        {
            var valid = 1;
            var list = nodes;

            var iterator = list.iterator();

            // When requested, the boundary check runs before the node sweep.
            if (check)
            {
                CheckBoundaries();
            }

            if (iterator.hasNext())
            {
                // The sweep stops at the first node that fails. Paths are tested with IsFeasible
                // and shapes with IsOrderViolated, and a system with no nodes gives true.
                while (valid != 0 && iterator.hasNext())
                {
                    var element = (ShapeElement)iterator.next();

                    if (element.IsConnector())
                    {
                        valid = IsFeasible((RoutedPath)element) ? 1 : 0;
                    }
                    else
                    {
                        valid = IsOrderViolated((RectangularShape)element) ? 1 : 0;
                    }
                }
            }

            return (valid != 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InspectInequalities()
        {
            var list = AllInequalities();

            var iterator = list.iterator();

            while (iterator.hasNext())
            {
                var rule = (OrientationRule)iterator.next();

                if (rule is SideOffsetEdge)
                {
                    var sideOffset = (SideOffsetEdge)rule;
                }
                else if (rule is BoundedSpanEdge)
                {
                    var span = (BoundedSpanEdge)rule;
                }
            }
        }

        public virtual Set PinnedVertices()
        {
            return pinnedVertices;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PinVertex(OrientedSegment segment)
        {
            pinnedVertices.add(segment);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddPoints(List l)
        {
            // The segments become anchors in both the ordered list and the lookup set, so
            // ContainsAnchor agrees with Points.
            points.addAll(l);
            pointSet.addAll(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[]
        {
            "java.lang.Throwable"
        })]
        protected internal virtual void ClearCaches()
        {
            // Only the lookup maps are cleared. The flat lists, such as nodes, points and the
            // all*Lists, are left as they are.
            nodesByKey.clear();
            levelMap.clear();
            constraintsByKey.clear();
            inequalitiesByOperation.clear();
            equalitiesByOperation.clear();
            boundsByOperation.clear();
            linkSets.clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[]
        {
            "java.lang.Throwable"
        })]
        protected internal override void finalize()
        {
            base.finalize();
        }
    }
}
