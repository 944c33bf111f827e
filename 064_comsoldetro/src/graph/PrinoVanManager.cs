/*
 * Keeps an ordered list of PrinoVan objects, at most one intergraph PrinoVan for edges whose
 * endpoints sit in different PrinoVans of this manager, and a lazily built child graph forest. The
 * forest is told of each insert, remove and discard. Edges enter through addEdge or insert, which
 * send them either to the PrinoVan that holds both endpoints or to the intergraph. Copying links
 * each source object to its duplicate through its utility object, then DuplicateFrom follows those
 * links to rebuild topology and child graph links, and the links are cleared afterward. Batch
 * processing either silences the event manager or fires start and end change events around a run
 * of edits.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.common;
using com.soldetro.graph.events;
using com.soldetro.util;
using java.util;

namespace com.soldetro.graph
{
    [Serializable]
    public class PrinoVanManager : PrinoVanObject
    {
    	/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
    	public static void __n3f1040d18b54b1c2cd1e4b5e() { }

        /// <summary>
        /// Built by newEventManager in resetMembersToDefault, which also registers this manager
        /// with it as a discardable event source.
        /// </summary>
        internal TSEventManager eventManager;
        /// <summary>
        /// Set and cleared through setBatchProcessingInternal by startBatchProcessing and
        /// endBatchProcessing, and read by isBatchProcessing.
        /// </summary>
        protected internal bool batchProcessing;
        /// <summary>
        /// Holds only owned, non-intergraph PrinoVans. Each entry keeps its own list cell
        /// (SetListCell), so remove can unlink it without searching the list.
        /// </summary>
        private TSDLList graphList;
        /// <summary>
        /// Stays null until intergraph() first needs it. queryIntergraph reads it without creating
        /// it, so the read-only methods below never create an intergraph.
        /// </summary>
        private PrinoVan intergraphVar;
        /// <summary>
        /// Created on first use by getChildGraphForest and dropped again by resetNullifableMembers.
        /// </summary>
        private TSChildGraphForest childGraphForest;
        /// <summary>
        /// Records that startBatchProcessing turned events off, so that endBatchProcessing turns
        /// them back on instead of firing the end event.
        /// </summary>
        private bool batchProcessingDisabledEvents;
        /// <summary>
        /// Created in resetMembersToDefault and recreated by getLabelsToUpdate if it is null.
        /// </summary>
        protected internal Set labelsToUpdate;
        protected internal Set nodesToUpdate;
        private const long serialVersionUID = 5892306274947732881L;
        /// <summary>
        /// Same bit value that SetTopologyFlag and HasTopologyFlag write as the literal 16.
        /// </summary>
        internal const int DiscardableFlag = 16;
        public const int NORMAL_EDGES = 1;
        public const int INTERGRAPH_EDGES = 2;

        /// <summary>
        /// Has no body. Because the class declares a static constructor, any call to this method
        /// first runs that constructor, which calls PrinoVanObject.InitializeStatics.
        /// </summary>
        public static void EnsureInitialized()
        {
        }

        /// <summary>
        /// Acts only on a non-null PrinoVan owned by this manager that is not the intergraph; any
        /// other argument is ignored. Topology is emptied first, then the PrinoVan is unlinked with
        /// events silenced, then onDiscard runs, then the forest is told.
        /// </summary>
        public virtual void discard(PrinoVan tsg)
        {
            if (tsg != null && tsg.getOwnerGraphManager() == this && !tsg.isIntergraph())
            {
                tsg.emptyTopology();
                // The previous firing state is saved and restored rather than forced back on, so a
                // discard made while events are already off leaves them off.
                bool firing = getEventManager().isFiringEvents();
                getEventManager().setFireEvents(false);
                // Only owned entries sit in graphList, so only those need unlinking. remove also
                // notifies the forest through actOnRemoveGraph before actOnDiscardGraph runs
                // below.
                if (tsg.isOwned())
                {
                    remove(tsg);
                }
                getEventManager().setFireEvents(firing);
                tsg.onDiscard(this);
                getChildGraphForest().actOnDiscardGraph(tsg);
                checkInvariants();
            }
        }

        /// <summary>
        /// Lazily builds the forest through the overridable newChildGraphForest factory and marks
        /// it as owned by this manager, so later calls return the same instance.
        /// </summary>
        public virtual TSChildGraphForest getChildGraphForest()
        {
            if (childGraphForest == null)
            {
                childGraphForest = newChildGraphForest();
                childGraphForest.setOwner(this);
                childGraphForest.setOwned(true);
            }
            return childGraphForest;
        }

        public virtual TSEventManager getEventManager()
        {
            return eventManager;
        }

        /// <summary>
        /// Returns the intergraph's disconnected edge list when an intergraph exists. Otherwise it
        /// returns the shared immutable empty list, which callers must not modify.
        /// </summary>
        public virtual List intergraphEdges()
        {
            if (queryIntergraph() != null)
            {
                return queryIntergraph().disconnectedEdges();
            }
            else
            {
                return Collections.EMPTY_LIST;
            }
        }

        /// <summary>
        /// addEdge calls this overload when flags is nonzero and the new edge must go through
        /// insert(edge, node, node), not through a PrinoVan's own addEdge.
        /// </summary>
        protected internal virtual TSEdge newEdge(int flags)
        {
            return new TSEdge();
        }

        public virtual PrinoVan queryIntergraph()
        {
            return intergraphVar;
        }

        /// <summary>
        /// Returns the same PrinoVan on success and null when canInsert rejects it. The list cell
        /// is stored before onInsert runs, and the forest is told only after both invariant checks.
        /// </summary>
        public virtual PrinoVan insert(PrinoVan tsg)
        {
            if (canInsert(tsg))
            {
                tsg.SetListCell(this.graphList.appendObject(tsg));
                tsg.onInsert(this);
                tsg.checkInvariants();
                checkInvariants();
                getChildGraphForest().actOnInsertGraph(tsg);
            }
            else
            {
                tsg = null;
            }
            return tsg;
        }

        /// <summary>
        /// Uses the same guard as discard and returns null when it fails. The forest is notified
        /// while the PrinoVan is still listed; its cell is then unlinked and cleared to null before
        /// onRemove runs.
        /// </summary>
        public virtual PrinoVan remove(PrinoVan tsg)
        {
            if (tsg != null && tsg.getOwnerGraphManager() == this && !tsg.isIntergraph())
            {
                getChildGraphForest().actOnRemoveGraph(tsg);
                this.graphList.removeCell(tsg.GetListCell());
                tsg.SetListCell((TSDListCell)null);
                tsg.onRemove(this);
                tsg.checkInvariants();
                checkInvariants();
            }
            else
            {
                tsg = null;
            }
            return tsg;
        }

        /// <summary>
        /// Returns 0 when no intergraph exists, without creating one.
        /// </summary>
        public virtual int numberOfIntergraphEdges()
        {
            PrinoVan tsg = queryIntergraph();
            if (tsg == null)
            {
                return 0;
            }
            else
            {
                return tsg.numberOfDisconnectedEdges();
            }
        }

        /// <summary>
        /// Counts the PrinoVans on the chain from graph upward, where each step goes from the
        /// PrinoVan's parent member, if that member is owned, to that member's transform graph. A
        /// PrinoVan with no parent gives 1; one whose owned parent's transform graph has no parent
        /// gives 2; null gives 0.
        /// </summary>
        private int intergraphDepth(PrinoVan graph)
        {
            int depth = 0;
            PrinoVan current = graph;
            while (current != null)
            {
                depth++;
                if (current.getParent() != null && current.getParent().isOwned())
                {
                    current = current.getParent().getTransformGraph();
                }
                else
                {
                    current = null;
                }
            }
            return depth;
        }

        /// <summary>
        /// Runs with each source object's utility object already pointing at its duplicate, or
        /// null. List entries are duplicated before the intergraph, so their duplicates already
        /// exist and are recorded when the intergraph is copied. The child graph forest pass runs
        /// both before and after the intergraph copy.
        /// </summary>
        internal virtual void DuplicateFrom(PrinoVanManager tsgm, bool keepIDs, Map graphObjectMap, Map graphMemberMap)
        {
            Iterator iterator = tsgm.graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                this.duplicateGraph(graph, keepIDs);
            }
            this.duplicateChildGraphForest(tsgm);
            if (tsgm.queryIntergraph() != null)
            {
                this.duplicateGraph(tsgm.queryIntergraph(), keepIDs);
            }
            this.duplicateChildGraphForest(tsgm);
            if (graphObjectMap != null || graphMemberMap != null)
            {
                tsgm.CreateMappings(graphObjectMap, graphMemberMap);
            }
            // Empty here; subclasses can use this hook to copy more state once all topology
            // exists.
            postTopologyDuplicate(tsgm);
            // Clears the source-to-duplicate links on the source and on all its PrinoVans,
            // intergraph included.
            tsgm.nullifyUtilityObject();
        }

        /// <summary>
        /// Walks the intergraph first, when one exists, and then the list entries.
        /// </summary>
        internal virtual void CreateMappings(Map graphObjectMap, Map graphMemberMap)
        {
            Iterator iterator = graphs(true).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                graph.createMapping(graphObjectMap, graphMemberMap);
            }
        }

        /// <summary>
        /// Returns null when either node is null, lacks an owner graph, or belongs to another
        /// manager. When both nodes share one non-intergraph PrinoVan, that PrinoVan creates the
        /// edge. Otherwise a new edge is inserted through insert(edge, node, node), which puts it
        /// in the intergraph. A flags value of 0 selects the overloads without flags.
        /// </summary>
        public virtual TSEdge addEdge(int flags, TSNode tsn1, TSNode tsn2)
        {
            TSEdge edge = null;
            if (tsn1 != null && tsn2 != null)
            {
                PrinoVan sourceGraph = tsn1.getOwnerGraph();
                PrinoVan targetGraph = tsn2.getOwnerGraph();
                if (sourceGraph != null && targetGraph != null && sourceGraph.getOwnerGraphManager() == this && targetGraph.getOwnerGraphManager() == this)
                {
                    // When both endpoints sit in the intergraph itself, this test fails. insert
                    // then sees equal owner graphs and adds the edge straight to the intergraph.
                    if (sourceGraph == targetGraph && !sourceGraph.isIntergraph())
                    {
                        if (flags == 0)
                        {
                            edge = sourceGraph.addEdge(tsn1, tsn2);
                        }
                        else
                        {
                            edge = sourceGraph.addEdge(flags, tsn1, tsn2);
                        }
                    }
                    else
                    {
                        if (flags == 0)
                        {
                            edge = newEdge();
                        }
                        else
                        {
                            edge = newEdge(flags);
                        }
                        edge.setSourceNode(tsn1);
                        edge.setTargetNode(tsn2);
                        insert(edge, tsn1, tsn2);
                    }
                    checkInvariants();
                }
            }
            return edge;
        }

        /// <summary>
        /// Collects from the intergraph first, when it exists, then from each list entry, and joins
        /// the results into one new list.
        /// </summary>
        public virtual List buildEdges(int flags)
        {
            TSDLList edges = new TSDLList();
            Iterator iterator = graphs(true).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                edges.addAll(graph.buildEdges(flags));
            }
            return edges;
        }

        /// <summary>
        /// -17 equals ~16, so the else branch clears only that bit. For example, flags 48 becomes
        /// 48 &amp; -17 = 32.
        /// </summary>
        internal override void SetTopologyFlag(bool value)
        {
            if (value)
            {
                this.flags |= 16;
            }
            else
            {
                this.flags &= -17;
            }
        }

        /// <summary>
        /// Accepts only a non-null PrinoVan that has no owner, is not an intergraph, and has the
        /// same levelNumber as this manager.
        /// </summary>
        public virtual bool canInsert(PrinoVan tsg)
        {
            if (tsg != null && !tsg.isOwned() && tsg.levelNumber() == levelNumber() && !tsg.isIntergraph())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the list entries and then the intergraph. queryIntergraph is used so that the
        /// check never creates an intergraph.
        /// </summary>
        public override void checkInvariants()
        {
            base.checkInvariants();
            TSDListCell cell = this.graphList.firstCell();
            while (cell != null)
            {
                PrinoVan graph = (PrinoVan)cell.getObject();
                graph.checkInvariants();
                cell = cell.getNext();
            }
            if (queryIntergraph() != null)
            {
                queryIntergraph().checkInvariants();
            }
        }

        /// <summary>
        /// obj must be a PrinoVanManager, or the cast throws. While duplication runs, the source's
        /// utility object points at this manager. The finally block clears that link and checks
        /// invariants even if DuplicateFrom throws.
        /// </summary>
        public virtual void copy(object obj, bool keepIDs, Map graphObjectMap, Map graphMemberMap)
        {
            PrinoVanManager source = (PrinoVanManager)obj;
            if (!keepIDs)
            {
                initGraphObject();
            }
            copy(source, keepIDs);
            try
            {
                source.setUtilityObject(this);
                this.DuplicateFrom(source, keepIDs, graphObjectMap, graphMemberMap);
            }
            finally
            {
                source.setUtilityObject(null);
                checkInvariants();
            }
        }

        /// <summary>
        /// Walks the source manager's forest edges. Each copy is made by looking up duplicates
        /// through utility objects, so the PrinoVans must already be duplicated.
        /// </summary>
        public virtual void duplicateChildGraphForest(PrinoVanManager tsgm)
        {
            Iterator iterator = tsgm.getChildGraphForest().edges().iterator();
            while (iterator.hasNext())
            {
                duplicateChildGraphForestEdge((TSChildGraphForestEdge)iterator.next());
            }
        }

        /// <summary>
        /// Sets the child graph only when the member has a recorded copy that has no child graph
        /// yet. The second pass in DuplicateFrom therefore leaves links set by the first pass
        /// unchanged.
        /// </summary>
        protected internal virtual void duplicateChildGraphForestEdge(TSChildGraphForestEdge tscgfe)
        {
            PrinoVanMember member = tscgfe.getGraphMember();
            PrinoVan childGraph = member.getChildGraph();
            PrinoVanMember memberCopy = (PrinoVanMember)member.getUtilityObject();
            if (memberCopy != null && memberCopy.getChildGraph() == null)
            {
                PrinoVan childGraphCopy = (PrinoVan)childGraph.getUtilityObject();
                memberCopy.setChildGraph(childGraphCopy);
            }
        }

        /// <summary>
        /// The source intergraph is copied into this manager's intergraph, which is created if
        /// needed, and recorded as its duplicate. Any other PrinoVan reuses its recorded duplicate
        /// or gets one from getDuplicateClonedGraph, and it is inserted if it is unowned. With
        /// keepIDs true, neither duplicateTopology nor copy runs here.
        /// </summary>
        protected internal virtual PrinoVan duplicateGraph(PrinoVan tsg, bool keepIDs)
        {
            PrinoVan duplicate;
            if (tsg.isIntergraph())
            {
                duplicate = intergraph();
                duplicate.copy(tsg, keepIDs, null, null, false, true);
                tsg.setUtilityObject(duplicate);
            }
            else
            {
                duplicate = (PrinoVan)tsg.getUtilityObject();
                if (duplicate == null)
                {
                    duplicate = getDuplicateClonedGraph(tsg, keepIDs);
                }
                // insert returns null when canInsert rejects the duplicate. In that case the first
                // duplicateTopology call, with the flag pair true,false, is skipped.
                if (!duplicate.isOwned() && insert(duplicate) != null && !keepIDs)
                {
                    duplicate.duplicateTopology(tsg, keepIDs, true, false);
                }
            }
            // The second duplicateTopology call runs with the flag pair reversed, false,true. For
            // list entries it runs only when the duplicate ended up owned by this manager.
            if (duplicate.getOwnerGraphManager() == this && !keepIDs)
            {
                duplicate.duplicateTopology(tsg, keepIDs, false, true);
                duplicate.copy(tsg, keepIDs);
            }
            return duplicate;
        }

        /// <summary>
        /// Coalescing is switched on for the whole teardown and then restored to its earlier value.
        /// The intergraph is emptied and detached before the list entries are discarded, and the
        /// forest is emptied last.
        /// </summary>
        public override void emptyTopology()
        {
            bool coalesce = getEventManager().isCoalesce();
            getEventManager().setCoalesce(true);
            if (queryIntergraph() != null)
            {
                queryIntergraph().emptyTopology();
                this.intergraphVar.setOwned(false);
                this.intergraphVar = null;
            }
            PrinoVan graph;
            // Takes the first entry again on each pass because discard unlinks it from graphList.
            while ((graph = firstGraph()) != null)
            {
                discard(graph);
            }
            getChildGraphForest().emptyTopology();
            getEventManager().setCoalesce(coalesce);
        }

        public virtual PrinoVan firstGraph()
        {
            TSDListCell cell = this.graphList.firstCell();
            return cell == null ? null : (PrinoVan)cell.getObject();
        }

        /// <summary>
        /// Returns null when either argument is null and the argument itself when both are equal.
        /// Otherwise the deeper chain is first climbed until both are at the same depth. Then both
        /// climb one step at a time until they meet. Example: depths 3 and 1 mean tsg1 climbs 2
        /// steps first. If both reach the top without meeting, both become null and null is
        /// returned.
        /// </summary>
        public virtual PrinoVan getCommonOwnerGraph(PrinoVan tsg1, PrinoVan tsg2)
        {
            if (tsg1 == null || tsg2 == null)
            {
                return null;
            }
            if (tsg1 == tsg2)
            {
                return tsg1;
            }
            int depth1 = intergraphDepth(tsg1);
            int depth2 = intergraphDepth(tsg2);
            int minDepth = java.lang.Math.min(depth1, depth2);
            PrinoVan graph1 = tsg1;
            PrinoVan graph2 = tsg2;
            for (int i = 0; i < depth1 - minDepth; i++)
            {
                graph1 = graph1.getParent().getTransformGraph();
            }
            for (int i = 0; i < depth2 - minDepth; i++)
            {
                graph2 = graph2.getParent().getTransformGraph();
            }
            while (graph1 != graph2)
            {
                if (graph1.getParent() != null && graph1.getParent().isOwned())
                {
                    graph1 = graph1.getParent().getTransformGraph();
                }
                else
                {
                    graph1 = null;
                }
                if (graph2.getParent() != null && graph2.getParent().isOwned())
                {
                    graph2 = graph2.getParent().getTransformGraph();
                }
                else
                {
                    graph2 = null;
                }
            }
            return graph1;
        }

        /// <summary>
        /// Returns null for a null argument. A recorded duplicate is reused. Otherwise the method
        /// clones with IDs when keepIDs is true, or builds a fresh PrinoVan from tsg.getType(), and
        /// records it so later calls for the same source return the same object.
        /// </summary>
        public virtual PrinoVan getDuplicateClonedGraph(PrinoVan tsg, bool keepIDs)
        {
            PrinoVan duplicate;
            if (tsg != null)
            {
                if (tsg.getUtilityObject() != null)
                {
                    duplicate = (PrinoVan)tsg.getUtilityObject();
                }
                else
                {
                    duplicate = keepIDs ? (PrinoVan)tsg.clone(true) : newGraph(tsg.getType());
                    tsg.setUtilityObject(duplicate);
                }
            }
            else
            {
                duplicate = null;
            }
            return duplicate;
        }

        /// <summary>
        /// Returns null unless this manager's owner is a PrinoVan. getTransformGraph depends on
        /// this.
        /// </summary>
        public override PrinoVan getOwnerGraph()
        {
            if (!(this.owner is PrinoVan))
            {
                return null;
            }
            else
            {
                return base.getOwnerGraph();
            }
        }

        /// <summary>
        /// Builds a new TSVector rather than returning graphList itself, with room for one extra
        /// slot for the intergraph. When requested, the intergraph is placed first, before the list
        /// entries.
        /// </summary>
        public virtual List graphs(bool includeIntergraph)
        {
            TSVector result = new TSVector(this.graphList.size() + (includeIntergraph ? 1 : 0));
            if (includeIntergraph && queryIntergraph() != null)
            {
                result.add(queryIntergraph());
            }
            result.addAll(this.graphList);
            return result;
        }

        /// <summary>
        /// Does nothing when the edge is null or already owned, when either node is null or has no
        /// owner graph, or when either owner graph belongs to another manager. Endpoints are set
        /// before insertion. Endpoints in different PrinoVans send the edge to the intergraph,
        /// which is created here on first need.
        /// </summary>
        public virtual void insert(TSEdge tse, TSNode tsn1, TSNode tsn2)
        {
            if (tse != null && tsn1 != null && tsn2 != null && !tse.isOwned())
            {
                PrinoVan sourceGraph = tsn1.getOwnerGraph();
                PrinoVan targetGraph = tsn2.getOwnerGraph();
                if (sourceGraph != null && targetGraph != null)
                {
                    if (sourceGraph.getOwnerGraphManager() == this && targetGraph.getOwnerGraphManager() == this)
                    {
                        tse.setSourceNode(tsn1);
                        tse.setTargetNode(tsn2);
                        if (sourceGraph != targetGraph)
                        {
                            intergraph().insert(tse);
                            checkInvariants();
                        }
                        else
                        {
                            sourceGraph.insert(tse);
                            checkInvariants();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the intergraph on first call and marks it owned by this manager and flagged as
        /// intergraph. That flag is what makes canInsert, contains, remove and discard reject it.
        /// </summary>
        public virtual PrinoVan intergraph()
        {
            if (intergraphVar == null)
            {
                intergraphVar = newIntergraph();
                intergraphVar.setOwner(this);
                intergraphVar.setOwned(true);
                intergraphVar.setIntergraph(true);
            }
            return intergraphVar;
        }

        protected internal virtual bool isBatchProcessingDisabledEvents()
        {
            return this.batchProcessingDisabledEvents;
        }

        protected internal virtual TSChildGraphForest newChildGraphForest()
        {
            return new TSChildGraphForest();
        }

        protected internal virtual TSEdge newEdge()
        {
            return new TSEdge();
        }

        public virtual TSEventManager newEventManager()
        {
            return new TSEventManager();
        }

        protected internal virtual PrinoVan newGraph()
        {
            return new PrinoVan();
        }

        protected internal virtual PrinoVan newGraph(int flags)
        {
            return new PrinoVan();
        }

        protected internal virtual PrinoVan newIntergraph()
        {
            return new PrinoVan();
        }

        /// <summary>
        /// Clears the utility object on this manager, on each list entry and on the intergraph.
        /// </summary>
        public override void nullifyUtilityObject()
        {
            base.nullifyUtilityObject();
            Iterator iterator = this.graphList.iterator();
            while (iterator.hasNext())
            {
                ((PrinoVan)iterator.next()).nullifyUtilityObject();
            }
            if (queryIntergraph() != null)
            {
                queryIntergraph().nullifyUtilityObject();
            }
        }

        public virtual int numberOfGraphs()
        {
            return this.graphList.size();
        }

        /// <summary>
        /// Counts each PrinoVan itself plus that PrinoVan's own objects. Example: two entries
        /// holding 3 and 4 objects, with no intergraph, give 2 + 3 + 4 = 9.
        /// </summary>
        public virtual int numberOfObjects(bool includeIntergraph)
        {
            List graphList = graphs(includeIntergraph);
            int count = graphList.size();
            Iterator iterator = graphList.iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                count += graph.numberOfObjects();
            }
            return count;
        }

        protected internal virtual void postTopologyDuplicate(PrinoVanManager tsgm)
        {
        }

        protected internal virtual void setBatchProcessingDisabledEvents(bool value)
        {
            this.batchProcessingDisabledEvents = value;
        }

        protected internal virtual void setBatchProcessingInternal(bool value)
        {
            this.batchProcessing = value;
        }

        public PrinoVanManager()
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Dropping these makes the next intergraph() or getChildGraphForest() call build fresh
        /// instances.
        /// </summary>
        protected internal override void resetNullifableMembers()
        {
            base.resetNullifableMembers();
            this.intergraphVar = null;
            this.childGraphForest = null;
        }

        /// <summary>
        /// Replaces the update sets and the graph list with empty ones, clears the topology bit,
        /// and creates and registers a new event manager. Any listeners on an earlier event manager
        /// are not carried over.
        /// </summary>
        protected internal override void resetMembersToDefault()
        {
            base.resetMembersToDefault();
            setBatchProcessingDisabledEvents(false);
            this.nodesToUpdate = new ObjectHashSet();
            this.labelsToUpdate = new ObjectHashSet();
            this.graphList = new TSDLList();
            SetTopologyFlag(false);
            this.eventManager = newEventManager();
            this.eventManager.registerDiscardableEventSource(this);
        }

        public override object getParentEventSource()
        {
            return null;
        }

        /// <summary>
        /// Invariants are checked before teardown. The discarded flag makes a second call skip
        /// emptyTopology.
        /// </summary>
        public virtual void dispose()
        {
            checkInvariants();
            if (!isDiscarded())
            {
                emptyTopology();
                SetDiscarded(true);
            }
        }

        /// <summary>
        /// Clones through the base class with true, then copies this manager into the result with
        /// keepIDs true and no maps.
        /// </summary>
        public override object clone(bool keepIDs)
        {
            PrinoVanManager result = (PrinoVanManager)base.clone(true);
            result.copy(this, true, null, null);
            return result;
        }

        /// <summary>
        /// Not called anywhere in this class; intergraph() uses the parameterless overload.
        /// </summary>
        protected internal virtual PrinoVan newIntergraph(int flags)
        {
            return new PrinoVan();
        }

        public virtual PrinoVan addGraph()
        {
            return insert(newGraph());
        }

        public virtual PrinoVan addGraph(int flags)
        {
            PrinoVan graph = newGraph(flags);
            return insert(graph);
        }

        public virtual TSEdge addEdge(TSNode tsn1, TSNode tsn2)
        {
            return addEdge(0, tsn1, tsn2);
        }

        public virtual void insert(TSEdge tse)
        {
            insert(tse, tse.getSourceNode(), tse.getTargetNode());
        }

        /// <summary>
        /// Acts only on an owned edge whose owner PrinoVan belongs to this manager, and delegates
        /// the work to that PrinoVan.
        /// </summary>
        public virtual void discard(TSEdge tse)
        {
            if (tse != null && tse.isOwned() && tse.getOwnerGraph().getOwnerGraphManager() == this)
            {
                tse.getOwnerGraph().discard(tse);
                checkInvariants();
            }
        }

        /// <summary>
        /// Returns null, without acting, under the same conditions that make discard ignore an
        /// edge.
        /// </summary>
        public virtual TSEdge remove(TSEdge tse)
        {
            if (tse != null && tse.isOwned() && tse.getOwnerGraph().getOwnerGraphManager() == this)
            {
                tse.getOwnerGraph().remove(tse);
                checkInvariants();
            }
            else
            {
                tse = null;
            }
            return tse;
        }

        /// <summary>
        /// Returns null unless both endpoints exist and are owned. Otherwise it compares the
        /// endpoints' owner PrinoVans through the depth-based overload.
        /// </summary>
        public virtual PrinoVan getCommonOwnerGraph(TSEdge tse)
        {
            TSNode sourceNode = tse.getSourceNode();
            TSNode targetNode = tse.getTargetNode();
            if (sourceNode != null && sourceNode.isOwned() && targetNode != null && targetNode.isOwned())
            {
                return getCommonOwnerGraph(sourceNode.getOwnerGraph(), targetNode.getOwnerGraph());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// First records every transform graph on tsgm1's chain upward. Then it climbs from tsgm2
        /// until its transform graph is among those records. Example: tsgm1 in G1, whose owned
        /// parent sits in G0, and tsgm2 in G0, gives records G1 and G0, so G0 is returned. Null
        /// results when either chain runs out.
        /// </summary>
        public virtual PrinoVan getCommonOwnerGraph(PrinoVanMember tsgm1, PrinoVanMember tsgm2)
        {
            if (tsgm1 == null || !tsgm1.isOwned() || tsgm2 == null || !tsgm2.isOwned())
            {
                return null;
            }
            PrinoVanMember member = tsgm1;
            TSDList ancestors = new TSDList();
            PrinoVan graph;
            do
            {
                graph = member.getTransformGraph();
                if (graph == null)
                {
                    break;
                }
                ancestors.add(graph);
                member = graph.getParent();
            }
            while (member != null && member.isOwned());
            member = tsgm2;
            while (member != null && member.isOwned() && !ancestors.contains(member.getTransformGraph()))
            {
                graph = member.getTransformGraph();
                if (graph != null)
                {
                    member = graph.getParent();
                }
                else
                {
                    return null;
                }
            }
            if (member == null || !member.isOwned())
            {
                return null;
            }
            return member.getTransformGraph();
        }

        /// <summary>
        /// Returns null for an empty list; the intergraph is never returned.
        /// </summary>
        public virtual PrinoVan lastGraph()
        {
            TSDListCell cell = this.graphList.lastCell();
            return cell == null ? null : (PrinoVan)cell.getObject();
        }

        /// <summary>
        /// Stops at the first object found in use, checking this manager, then the list entries,
        /// then the intergraph.
        /// </summary>
        public override bool utilityObjectInUse()
        {
            bool inUse = base.utilityObjectInUse();
            Iterator iterator = this.graphList.iterator();
            while (!inUse && iterator.hasNext())
            {
                inUse = ((PrinoVan)iterator.next()).utilityObjectInUse();
            }
            if (!inUse && queryIntergraph() != null)
            {
                inUse = queryIntergraph().utilityObjectInUse();
            }
            return inUse;
        }

        public override void setAllMarked(bool value)
        {
            base.setAllMarked(value);
            Iterator iterator = this.graphList.iterator();
            while (iterator.hasNext())
            {
                ((PrinoVan)iterator.next()).setAllMarked(value);
            }
            if (queryIntergraph() != null)
            {
                queryIntergraph().setAllMarked(value);
            }
        }

        /// <summary>
        /// Checks the list entries before the intergraph and returns at the first hit.
        /// </summary>
        public virtual bool hasMarkedObject()
        {
            Iterator iterator = this.graphList.iterator();
            while (iterator.hasNext())
            {
                if (((PrinoVan)iterator.next()).hasMarkedObject())
                {
                    return true;
                }
            }
            if (queryIntergraph() != null && queryIntergraph().hasMarkedObject())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skips the intergraph, whereas setAllEdgesTraversed and hasTraversedEdges below include
        /// it.
        /// </summary>
        public virtual void setAllNodesVisited(bool value)
        {
            Iterator iterator = graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                graph.setAllNodesVisited(value);
            }
        }

        public virtual bool hasVisitedNodes()
        {
            Iterator iterator = graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                if (graph.hasVisitedNodes())
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void setAllEdgesTraversed(bool value)
        {
            Iterator iterator = graphs(true).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                graph.setAllEdgesTraversed(value);
            }
        }

        public virtual bool hasTraversedEdges()
        {
            Iterator iterator = graphs(true).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                if (graph.hasTraversedEdges())
                {
                    return true;
                }
            }
            return false;
        }

        public override bool userObjectInUse()
        {
            bool inUse = base.userObjectInUse();
            Iterator iterator = this.graphList.iterator();
            while (!inUse && iterator.hasNext())
            {
                inUse = ((PrinoVan)iterator.next()).userObjectInUse();
            }
            if (!inUse && queryIntergraph() != null)
            {
                inUse = queryIntergraph().userObjectInUse();
            }
            return inUse;
        }

        /// <summary>
        /// Clears the user object on this manager, on each list entry and on the intergraph.
        /// </summary>
        public override void nullifyUserObject()
        {
            base.nullifyUserObject();
            Iterator iterator = this.graphList.iterator();
            while (iterator.hasNext())
            {
                ((PrinoVan)iterator.next()).nullifyUserObject();
            }
            if (queryIntergraph() != null)
            {
                queryIntergraph().nullifyUserObject();
            }
        }

        /// <summary>
        /// False for the intergraph, for unowned PrinoVans and for PrinoVans of another manager.
        /// </summary>
        public virtual bool contains(PrinoVan tsg)
        {
            if (tsg != null && tsg.isOwned() && tsg.getOwnerGraphManager() == this && !tsg.isIntergraph())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A nonnegative nextID numbers objects in order: with nextID 10, this manager takes 10 and
        /// 11 is passed to the first entry, and so on. A negative nextID stores this manager under
        /// its existing ID and passes the negative value down. The returned value is the next
        /// unused number.
        /// </summary>
        public virtual long assignIDs(PrinoVanObjectTable idTable, long nextID)
        {
            if (nextID >= 0L)
            {
                idTable.put(nextID++, this);
            }
            else
            {
                idTable.put(getID(), this);
            }
            Iterator iterator = graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                nextID = graph.assignIDs(idTable, nextID);
            }
            if (queryIntergraph() != null)
            {
                nextID = queryIntergraph().assignIDs(idTable, nextID);
            }
            return nextID;
        }

        /// <summary>
        /// Returns the live list itself, not a copy as graphs does.
        /// </summary>
        protected internal virtual List reachableGraphList()
        {
            return this.graphList;
        }

        protected internal virtual List reachableIntergraphEdgeList()
        {
            if (queryIntergraph() != null)
            {
                return queryIntergraph().disconnectedEdges();
            }
            else
            {
                return Collections.EMPTY_LIST;
            }
        }

        public virtual bool isBatchProcessing()
        {
            return this.batchProcessing;
        }

        /// <summary>
        /// With disableEvents, firing is switched off and that fact is recorded for
        /// endBatchProcessing. Otherwise a start event is fired, but only while events are firing.
        /// </summary>
        public virtual void startBatchProcessing(bool disableEvents)
        {
            setBatchProcessingInternal(true);
            if (disableEvents)
            {
                setBatchProcessingDisabledEvents(true);
                getEventManager().setFireEvents(false);
            }
            else if (getEventManager().isFiringEvents())
            {
                TSEventManager manager = getEventManager();
                // Runs the event class's static constructor before the event object is built.
                PrinoVanChangeEvent.EnsureInitialized();
                manager.fireEvent(new PrinoVanChangeEvent(1048576L, new PrinoVanChangeEventData(this, null, null)));
            }
        }

        /// <summary>
        /// If startBatchProcessing disabled events, firing is set to true rather than to its state
        /// before the batch, and no end event is fired. Otherwise an end event is fired while
        /// events are firing.
        /// </summary>
        public virtual void endBatchProcessing()
        {
            setBatchProcessingInternal(false);
            if (isBatchProcessingDisabledEvents())
            {
                getEventManager().setFireEvents(true);
                setBatchProcessingDisabledEvents(false);
            }
            else if (getEventManager().isFiringEvents())
            {
                TSEventManager manager = getEventManager();
                PrinoVanChangeEvent.EnsureInitialized();
                manager.fireEvent(new PrinoVanChangeEvent(2097152L, new PrinoVanChangeEventData(this, null, null)));
            }
        }

        /// <summary>
        /// Recreates the set if it is null, so callers never receive null.
        /// </summary>
        public virtual Set getNodesToUpdate()
        {
            if (this.nodesToUpdate == null)
            {
                this.nodesToUpdate = new ObjectHashSet();
            }
            return this.nodesToUpdate;
        }

        public virtual Set getLabelsToUpdate()
        {
            if (this.labelsToUpdate == null)
            {
                this.labelsToUpdate = new ObjectHashSet();
            }
            return this.labelsToUpdate;
        }

        public virtual List graphs()
        {
            return graphs(false);
        }

        public virtual TSDLList getGraphSet()
        {
            return this.graphList;
        }

        public virtual List buildEdges()
        {
            return buildEdges(0);
        }

        /// <summary>
        /// Counts only the list entries. Edges held in the intergraph are left out here but
        /// included by numberOfDisconnectedEdges below.
        /// </summary>
        public virtual int numberOfEdges()
        {
            int count = 0;
            Iterator iterator = graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                count += graph.numberOfEdges();
            }
            return count;
        }

        public virtual int numberOfNodes()
        {
            int count = 0;
            Iterator iterator = graphs(false).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                count += graph.numberOfNodes();
            }
            return count;
        }

        public virtual int numberOfDisconnectedEdges()
        {
            int count = 0;
            Iterator iterator = graphs(true).iterator();
            while (iterator.hasNext())
            {
                PrinoVan graph = (PrinoVan)iterator.next();
                count += graph.numberOfDisconnectedEdges();
            }
            return count;
        }

        /// <summary>
        /// Reads the same bit that SetTopologyFlag sets or clears.
        /// </summary>
        internal override bool HasTopologyFlag()
        {
            if ((this.flags & 16) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public override string getTypeObjectKey()
        {
            return "graphManager";
        }

        public virtual int numberOfObjects()
        {
            return numberOfObjects(true);
        }

        /// <summary>
        /// True when there are no entries or when every entry holds zero objects. The intergraph is
        /// not consulted.
        /// </summary>
        public virtual bool isEmpty()
        {
            if (numberOfGraphs() > 0)
            {
                Iterator iterator = graphs(false).iterator();
                while (iterator.hasNext())
                {
                    PrinoVan graph = (PrinoVan)iterator.next();
                    if (graph.numberOfObjects() > 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Null unless this manager is owned by a PrinoVan; see getOwnerGraph.
        /// </summary>
        public override PrinoVan getTransformGraph()
        {
            return getOwnerGraph();
        }

        static PrinoVanManager()
        {
            PrinoVanObject.InitializeStatics();
        }

        /// <summary>
        /// Deserialization constructor; all field restoration is left to the base class.
        /// </summary>
        protected PrinoVanManager(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
