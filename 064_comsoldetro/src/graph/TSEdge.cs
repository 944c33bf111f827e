using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.util;

using java.util;
using java.lang;

namespace com.soldetro.graph
{
/// <summary>
/// The TSEdge class represents an edge in a PrinoVan.
/// <para>
/// An edge connects two nodes (i.e. end points) in a graph. </para>
/// </summary>
/// <seealso cref= TSNode </seealso>
/// <seealso cref= PrinoVan </seealso>
[Serializable]
public class TSEdge : PrinoVanMember
{
	/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
	public static void __n3f1040d18b54b1c2cd1e4b5e() { }

    internal TSNode SourceNode = null;
    internal TSNode TargetNode = null;
    internal bool Traversed = false;
    internal bool Connected = false;
    internal TSDListCell ListCell = null;
    
    /// <summary>
    /// The bit in the flags field indicating that the edge is an intergraph edge.
    /// </summary>
    internal const int IntergraphFlag = 16;

    private const long serialVersionUID = 8868647793923498001L;

    /// <summary>
    /// The type constant of edges.
    /// </summary>
    public const int TYPE = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnsureStaticInit()
        {
        }

    /// <summary>
    /// Returns the source node of this edge.
    /// </summary>
    /// <returns> the source node. </returns>
    /// <seealso cref= #setSourceNode(TSNode) </seealso>
    /// <seealso cref= #getTargetNode() </seealso>
    public virtual TSNode getSourceNode()
    {
        return SourceNode;
    }

    /// <summary>
    /// Returns the target node of this edge.
    /// </summary>
    /// <returns> target node.
    /// </returns>
    /// <seealso cref= #setTargetNode(TSNode) </seealso>
    /// <seealso cref= #getSourceNode() </seealso>
    public virtual TSNode getTargetNode()
    {
        return TargetNode;
    }

    /// <summary>
    /// Sets the target node for this edge.
    /// </summary>
    /// <param name="tsn">    the target node
    /// </param>
    /// <seealso cref= TSNode#getInEdges() </seealso>
    /// <seealso cref= TSNode#getOutEdges() </seealso>
    /// <seealso cref= TSNode#getInNodes() </seealso>
    /// <seealso cref= TSNode#getOutNodes() </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setTargetNode(TSNode tsn)
    {
        // Re-setting the same node is a no-op, so repeated calls neither touch the node's in-edge
        // lists nor fire an end-node change event.
        if (this.TargetNode != tsn)
        {
            // The old target is kept only so the change event can report the before and after
            // values.
            TSNode previousNode = this.TargetNode;
            if (this.TargetNode != null)
            {
                // Detach from the old node before storing the new one; the old node must drop this
                // edge from its in-edges before the field stops pointing at it.
                this.TargetNode.RemoveInEdge(this);
            }
            this.TargetNode = tsn;
            if (this.TargetNode != null)
            {
                this.TargetNode.AddInEdge(this);
            }

            // Only an edge that is already connected is re-evaluated. After the end change it
            // reconnects if both ends and the edge share one owner, otherwise it disconnects, so a
            // connected edge never keeps pointing at a node that lives elsewhere.
            if (isConnected())
            {
                if (isOwned() && isAttachableTo(getOwner()))
                {
                    // connect() returns at once while the edge is still flagged connected, so in
                    // this branch the flag and the graph's and nodes' bookkeeping stay as they
                    // were.
                    connect();
                }
                else
                {
                    disconnect();
                }
            }

            // Fired on every real change, including a change to or from null.
            fireEndNodeChangedEvent(previousNode, TargetNode);
        }
    }

    /// <summary>
    /// Gets the node at the opposite end of this edge from the specified node. </summary>
    /// <param name="tsn"> the node from which to traverse this edge </param>
    /// <returns> the node at the opposite end of this edge from <code>tsn</code> or <code>null</code> if this edge does not touch <code>tsn</code>. </returns>
    /// <seealso cref= TSNode#getInEdges() </seealso>
    /// <seealso cref= TSNode#getOutEdges() </seealso>
    /// <seealso cref= TSNode#getInNodes() </seealso>
    /// <seealso cref= TSNode#getOutNodes() </seealso>
    public virtual TSNode getOtherNode(TSNode tsn)
    {
        // The target is tested first, so for a reflexive edge, where both ends are the same node,
        // the answer is that same node. A null argument returns the source when the target is
        // null.
        if (tsn == TargetNode)
        {
            return SourceNode;
        }
        else if (tsn == SourceNode)
        {
            return TargetNode;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Sets the source node of this edge. For a directed edge, this tail of the edge. </summary>
    /// <param name="tsn"> the source node
    /// </param>
    /// <seealso cref= TSNode#getInEdges() </seealso>
    /// <seealso cref= TSNode#getOutEdges() </seealso>
    /// <seealso cref= TSNode#getInNodes() </seealso>
    /// <seealso cref= TSNode#getOutNodes() </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setSourceNode(TSNode tsn)
    {
        // Mirrors setTargetNode, but uses the node's out-edge list instead of its in-edge list.
        if (SourceNode != tsn)
        {
            TSNode previousNode = SourceNode;
            if (SourceNode != null)
            {
                SourceNode.RemoveOutEdge(this);
            }
            SourceNode = tsn;
            if (SourceNode != null)
            {
                SourceNode.AddOutEdge(this);
            }

            // The same reconnect-or-disconnect rule as for the target end keeps the connected flag
            // consistent with the new source.
            if (isConnected())
            {
                if (isOwned() && isAttachableTo(getOwner()))
                {
                    connect();
                }
                else
                {
                    disconnect();
                }
            }
            fireEndNodeChangedEvent(previousNode, SourceNode);
        }
    }

    /// <summary>
    /// Returns whether or not this edge is connected to its graph.
    /// </summary>
    public virtual bool isConnected()
    {
        return this.Connected;
    }

    /// <summary>
    /// Retrieves the graph to which this object belongs.
    /// </summary>
    /// <returns> the graph. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override PrinoVan getOwnerGraph()
    {
        // The owner can be a graph or another member; in the second case the lookup walks up the
        // owner chain until it reaches a graph, or returns null when the edge has no owner.
        if (owner is PrinoVan)
        {
            return (PrinoVan) owner;
        }
        else if (owner != null)
        {
            return owner.getOwnerGraph();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Sets the name of this edge.
    /// </summary>
    /// <param name="obj">    the name of this edge </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void setName(object obj)
    {
        object nameBefore = getName();
        // TSSystem.equals is used so that a null name on either side can be compared. An unchanged
        // name fires no event.
        if (!com.soldetro.util.TSSystem.equals(nameBefore, obj))
        {
            base.setName(obj);
            PrinoVan graph = this.getOwnerGraph();
            // The event carries the name before the change and the name as stored by the base
            // class, which is read back after it has been set.
            if (graph != null && graph.isFiringEvents())
            {
                PrinoVanChangeEvent.EnsureInitialized();
                PrinoVanChangeEventData.InitializeStatics();
                graph.fireEvent(new PrinoVanChangeEvent(2048L, new PrinoVanChangeEventData(this, nameBefore, getName())));
            }
        }
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal TSEdge()
    {
        GC.KeepAlive(this);
    }

    internal virtual TSDListCell GetListCell()
    {
        return ListCell;
    }

    internal virtual void SetListCell(TSDListCell cell)
    {
        this.ListCell = cell;
    }

        /// <summary>
        /// Assigns object IDs to this object and children objects of this object.
        /// </summary>
        /// <param name="tsgot">  the table in which <tt>PrinoVanObject</tt> objects related to this object are stored </param>
        /// <param name="l">      the ID to assign to this object. </param>
        /// <returns>   the next ID to assign. If it is less than zero, then the ID was not changed. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long assignIDs(PrinoVanObjectTable tsgot, long l)
        {
            // A non-negative id is taken from the counter, and the counter is advanced only in
            // that case. A negative id keeps the edge's existing id and returns the negative value
            // unchanged, so callers can tell that no id was assigned.
            if (l >= 0L)
            {
                tsgot.put(l++,this);
            }
            else
            {
                tsgot.put(getID(),this);
            }
            return l;
        }

    /// <summary>
    /// Copies data members of another object to this object.
    /// </summary>
    /// <param name="obj">  the object to copy
    /// </param>
    /// <seealso cref= PrinoVan#mapNode(TSNode) </seealso>
    /// <seealso cref= PrinoVan#mapEdge(TSEdge) </seealso>
    /// <seealso cref= PrinoVan#map(PrinoVan) </seealso>
    /// <seealso cref= PrinoVan#map(TSNode,TSNode) </seealso>
    /// <seealso cref= PrinoVan#map(TSEdge,TSEdge) </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void copy(object obj, bool b)
    {
        base.copy(obj, b);
        TSEdge e = (TSEdge) obj;
        TSNode n1 = e.getSourceNode();
        TSNode n2 = e.getTargetNode();
        // During a copy the utility object of each source node holds its mapped counterpart. Both
        // end nodes of the edge being copied must be non-null, or this cast chain throws.
        TSNode n3 = (TSNode) n1.getUtilityObject();
        TSNode n4 = (TSNode) n2.getUtilityObject();

        // When an end node has no mapping, the copy points at the original node itself, so the new
        // edge may share that end node with the source graph.
        if (n3 == null)
        {
            setSourceNode(n1);
        }
        else
        {
            setSourceNode(n3);
        }
        if (n4 == null)
        {
            setTargetNode(n2);
        }
        else
        {
            setTargetNode(n4);
        }
        // The traversal flag is copied, but the connected flag is not; connection comes from
        // onInsert/connect.
        Traversed = ((TSEdge) obj).Traversed;
    }

        /// <summary>
        /// Used during copying to create a mapping of the old object to the new one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void createMapping(Map m1, Map m2)
        {
            // Only a utility object that is an edge produces a mapping; any other value is
            // ignored.
            if (getUtilityObject() is TSEdge)
            {
                PrinoVan.map(this, (TSEdge) getUtilityObject(), m1, m2);
            }
        }
        
    /// <summary>
    /// Disconnects this edge from its graph and end nodes and fires a disconnect event.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void disconnect()
    {
        if (isConnected())
        {
            // The owner is captured before the flag is cleared so that the event below can name
            // the graph the edge left.
            PrinoVan g;

            // An owned edge here is assumed to be owned by a PrinoVan; the cast throws if the owner
            // is some other kind of member.
            if (isOwned())
            {
                g = (PrinoVan) getOwner();
                g.onEdgeBecomesDisconnected(this);
            }
            else
            {
                g = null;
            }

            if (SourceNode != null)
            {
                SourceNode.onEdgeBecomesDisconnected(this);
            }

            // For a reflexive edge the shared node is notified only once, matching connect().
            if (TargetNode != null && SourceNode != TargetNode)
            {
                TargetNode.onEdgeBecomesDisconnected(this);
            }

            // The flag is cleared only after the graph and the nodes have been notified, so during
            // those callbacks the edge still reports connected.
            setConnected(false);

            if (g != null)
            {
                PrinoVanChangeEvent.EnsureInitialized();
                g.fireEvent(new PrinoVanChangeEvent(32L, new PrinoVanChangeEventData(this, g, null)));
            }
        }
        else
        {
            // An edge that was never connected still fires the disconnect event when it is flagged
            // intergraph. This branch expects getOwnerGraph() to return a graph.
            if (isIntergraphEdge())
            {
                PrinoVan g = getOwnerGraph();
                PrinoVanChangeEvent.EnsureInitialized();
                g.fireEvent(new PrinoVanChangeEvent(32L, new PrinoVanChangeEventData(this, g, null)));
            }
        }
    }

    /// <summary>
    /// Retrieves the type value for this object.
    /// </summary>
    /// <returns>    TSEdge's type constant. </returns>
    public virtual int getType()
    {
        return TYPE;
    }

    /// <summary>
    /// Tells whether or not this edge is an intergraph edge.
    /// </summary>
    /// <returns>    <tt>true</tt> if this edge is an intergraph edge, <tt>false</tt> otherwise. </returns>
    public virtual bool isIntergraphEdge()
    {
        // The intergraph flag occupies bit value 16 of the shared flags field, so other flag bits
        // are left alone.
        return (flags & IntergraphFlag) != 0;
    }

    /// <summary>
    /// Gets whether or not this edge has been traversed in a graph traversal.
    /// </summary>
    /// <returns>    <tt>true</tt> if the edge has been traversed, <tt>false</tt> otherwise. </returns>
    public virtual bool isTraversed()
    {
        return Traversed;
    }

    /// <summary>
    /// This method is called when the object is discarded.
    /// </summary>
    /// <param name="tsgo">  the object containing <code>this</code> object. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void onDiscard(PrinoVanObject tsgo)
    {
        // Clear the edge's references to the nodes.
        if (tsgo is PrinoVan)
        {
            // When the owner has no graph manager, the end nodes are cleared without event
            // suppression and no discard event fires.
            PrinoVanManager gm = tsgo.getOwnerGraphManager();
            if (gm != null)
            {
                TSEventManager em = gm.getEventManager();
                // Event firing is switched off while both ends are cleared, so the two end-node
                // change events are suppressed. The previous state is then restored and a single
                // discard event is fired instead.
                int wasFiringEvents = em.isFiringEvents() ? 1 : 0;
                em.setFireEvents(false);
                setSourceNode(null);
                setTargetNode(null);
                em.setFireEvents((wasFiringEvents & 1) != 0);
                PrinoVanChangeEvent.EnsureInitialized();
                ((PrinoVan) tsgo).fireEvent(new PrinoVanChangeEvent(256L, new PrinoVanChangeEventData(this, tsgo, null)));
            }
            else
            {
                setSourceNode(null);
                setTargetNode(null);
            }
        }
        else
        {
            setSourceNode(null);
            setTargetNode(null);
        }
        // The base discard runs last, after the end-node references are gone.
        base.onDiscard(tsgo);
    }

    /// <summary>
    /// This method is called when the object is inserted.
    /// </summary>
    /// <param name="tsgo"> the object containing this object. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void onInsert(PrinoVanObject tsgo)
    {
        base.onInsert(tsgo);
        if (tsgo is PrinoVan)
        {
            PrinoVan g = (PrinoVan) tsgo;
            PrinoVanManager gm = g.getOwnerGraphManager();
            // When an edge carrying a child graph is inserted, that child graph and all of its
            // descendants are moved under this graph's manager. Graphs already owned by that same
            // manager are left where they are.
            PrinoVan childGraph = getChildGraph();
            if (gm != null && childGraph != null)
            {
                ObjectLinkedList list = new ObjectLinkedList();
                childGraph.buildAllChildGraphList(list);
                ((java.util.List) list).@add(childGraph);
                Iterator iter = ((java.util.List) list).iterator();
                while (iter.hasNext())
                {
                    PrinoVan tsg = (PrinoVan) iter.next();
                    if (tsg.getOwnerGraphManager() != gm || !tsg.isOwned())
                    {
                        // A graph still owned elsewhere is removed from its old manager before
                        // insertion, so it is never held by two managers at once. This assumes the
                        // owner of a nested graph is a PrinoVanManager.
                        if (tsg.getOwner() != null && tsg.isOwned())
                        {
                            PrinoVanManager tsgm = (PrinoVanManager) tsg.getOwner();
                            tsgm.@remove(tsg);
                        }
                        gm.insert(tsg);
                    }
                }
            }
        }
        // connect() runs after base.onInsert, which is expected to set the owner that connect()
        // then reads.
        connect();
    }

    /// <summary>
    /// This method is called when the object is being removed.
    /// </summary>
    /// <param name="tsgo"> a <code>PrinoVanObject</code> to which <code>this</code> object belongs. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void onRemove(PrinoVanObject tsgo)
    {
        // Disconnect happens before the base removal so that the graph and nodes are notified
        // while the owner is still set.
        disconnect();
        base.onRemove(tsgo);
    }

    /// <summary>
    /// Sets whether or not this edge is traversed.
    /// </summary>
    /// <param name="b">       If true, the edge is traversed. If false, the edge is un-traversed. </param>
    public virtual void setTraversed(bool b)
    {
        Traversed = b;
    }

    /// <summary>
    /// Connects this edge to its graph and end nodes and fires a <code>PrinoVanChangeEvent</code>.
    /// </summary>
    /// <seealso cref= com.soldetro.graph.events.PrinoVanChangeEvent </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void connect()
    {
        if (!isConnected())
        {
            // The owner is cast to PrinoVan without a check, so connect() must only be called while
            // the edge is owned by a graph. The intergraph flag follows the owner graph on every
            // connect attempt.
            setIntergraphEdge(((PrinoVan) owner).isIntergraph());

            // When the ends are not both in the owner graph the edge stays unconnected, but the
            // insert event below still fires.
            if (isAttachableTo(owner))
            {
                if (isOwned())
                {
                    PrinoVan g = (PrinoVan) getOwner();
                    g.onEdgeBecomesConnected(this);
                }

                if (SourceNode != null)
                {
                    SourceNode.onEdgeBecomesConnected(this);
                }

                // A reflexive edge is reported to its single node only once.
                if (TargetNode != null && SourceNode != TargetNode)
                {
                    TargetNode.onEdgeBecomesConnected(this);
                }

                setConnected(true);
            }

            // The event passes no previous graph and the owner graph as the new one.
            if (isOwned() && getOwnerGraph().isFiringEvents())
            {
                PrinoVan ownerGraph = getOwnerGraph();
                PrinoVanChangeEvent.EnsureInitialized();
                PrinoVanChangeEventData.InitializeStatics();
                ownerGraph.fireEvent(new PrinoVanChangeEvent(4L, new PrinoVanChangeEventData(this, null, getOwnerGraph())));
            }
        }
    }

    /// <summary>
    /// Fire an end node change event if appropriate.
    /// </summary>
    /// <param name="obj1"> before the change occurred. </param>
    /// <param name="obj2"> after the change occurred. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void fireEndNodeChangedEvent(object obj1, object obj2)
    {
        if (getOwnerGraphManager() == null)
        {
            return;
        }

        // The event goes to the graph that owns the source node, or the target node if the source
        // is null, or this edge itself when it has no ends. It is not necessarily the graph that
        // owns this edge.
        PrinoVanMember node = SourceNode ?? TargetNode;

        if (node == null)
        {
            node = this;
        }

        if (node != null && node.getOwner() is PrinoVan)
        {
            var g = (PrinoVan) node.getOwner();
            PrinoVanChangeEvent.EnsureInitialized();
            g.fireEvent(new PrinoVanChangeEvent(4096L, new PrinoVanChangeEventData(this, obj1, obj2)));
        }
    }

    /// <summary>
    /// Determines whether or not this edge can be attached to a specified graph, that is, this edge and both end nodes are owned by it.
    /// </summary>
    /// <param name="tsgo">    the containing object to be tested.
    /// </param>
    /// <returns>    boolean indicating whether or not this edge can be attached to an object. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual bool isAttachableTo(PrinoVanObject tsgo)
    {
        // All three owners must be the very same object as the argument. An edge whose ends lie in
        // different graphs is therefore never attachable, and this check never throws, even for
        // null ends.
        return tsgo != null && SourceNode != null && TargetNode != null && SourceNode.isOwned() && TargetNode.isOwned() && SourceNode.owner == tsgo && TargetNode.owner == tsgo && isOwned() && owner == tsgo;
    }

    /// <summary>
    /// Sets the value of the connected flag.
    /// </summary>
    /// <param name="b">    <tt>true</tt> if this edge is connected, <tt>false</tt> otherwise. </param>
    public virtual void setConnected(bool b)
    {
        this.Connected = b;
    }

    /// <summary>
    /// Sets whether or not this edge is an intergraph edge.
    /// </summary>
    /// <param name="b"> whether or not this edge is an intergraph edge. </param>
    public virtual void setIntergraphEdge(bool b)
    {
        if (b)
        {
            flags |= IntergraphFlag;
        }
        else
        {
            // Clears only the intergraph bit.
            flags &= ~IntergraphFlag;
        }
    }

    /// <summary>
    /// Resets all nullable members of this object.
    /// </summary>
    /// <seealso cref= #resetMembersToDefault() </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void resetNullifableMembers()
    {
        base.resetNullifableMembers();
        // These references are cleared without calling the node setters, so the nodes' edge lists
        // are not updated here.
        SourceNode = null;
        TargetNode = null;
        ListCell = null;
    }

    /// <summary>
    /// Resets this object to default values.
    /// </summary>
    /// <seealso cref= #resetNullifableMembers() </seealso>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override void resetMembersToDefault()
    {
        base.resetMembersToDefault();
        Connected = false;
        Traversed = false;
    }

    /// <summary>
    /// Returns whether or not this edge is a meta edge.
    /// </summary>
    /// <returns>   Whether or not this edge is a meta edge. </returns>
    public virtual bool isMetaEdge()
    {
        return false;
    }

    /// <summary>
    /// Determines whether or not this object is valid, that is, if it has owned source and target nodes.
    /// </summary>
    /// <returns> a boolean indicating whether or not the object is valid. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool isValid()
    {
        // Unlike isAttachableTo, this does not require the nodes to share an owner, or the edge to
        // be owned.
        return getSourceNode() != null && getTargetNode() != null && getSourceNode().isOwned() && getTargetNode().isOwned();
    }

    /// <summary>
    /// Sets the attribute associated with this object using a name and value.
    /// </summary>
    /// <param name="str">  the attribute name
    /// </param>
    /// <param name="obj">  the attribute value </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void setAttribute(string str, object obj)
    {
        // An unchanged value fires no event. A change fires one event even when the graph has
        // events switched off, unlike setName.
        object objBefore = base.getAttributeValue(str);
        if (!TSSystem.equals(objBefore, obj))
        {
            base.setAttribute(str, obj);
            if (getOwnerGraph() != null)
            {
                PrinoVan graph = getOwnerGraph();
                PrinoVanChangeEvent.EnsureInitialized();
                PrinoVanChangeEventData.InitializeStatics();
                graph.fireEvent(new PrinoVanChangeEvent(524288L, new PrinoVanChangeEventData(this, new TSNameValuePair(str, objBefore), new TSNameValuePair(str, obj))));
            }
        }
    }

    /// <summary>
    /// Removes an attribute from this object based on its name.
    /// </summary>
    /// <returns> the attribute removed if it exists; returns <tt>null</tt> otherwise. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override object removeAttribute(string str)
    {
        PrinoVan graph = getOwnerGraph();
        // The removed value is only looked up for the event when events are on; a missing
        // attribute, returned as null, fires nothing.
        if (graph != null && graph.isFiringEvents())
        {
            object attribute = base.removeAttribute(str);
            if (attribute != null)
            {
                PrinoVanChangeEvent.EnsureInitialized();
                PrinoVanChangeEventData.InitializeStatics();
                graph.fireEvent(new PrinoVanChangeEvent(524288L, new PrinoVanChangeEventData(this, new TSNameValuePair(str, attribute), new TSNameValuePair(str, null))));
            }
            return attribute;
        }
        else
        {
            return base.removeAttribute(str);
        }
    }

    /// <summary>
    /// Returns whether or not this edge is a path edge.
    /// </summary>
    /// <returns>   Whether or not this edge is a path edge. </returns>
    public virtual bool isPathEdge()
    {
        return false;
    }

    /// <summary>
    /// Returns whether or not this edge is reflexive, meaning it's source node and target node are identical. </summary>
    /// <returns> <tt>true</tt> if this edge is reflexive; <tt>false</tt> otherwise. </returns>
    public virtual bool isReflexive()
    {
        return SourceNode == TargetNode;
    }

    /// <summary>
    /// Re-implemented from <code>Object.finalize()</code> to release the end nodes of an unowned edge.
    /// </summary>
    /// <exception cref="Throwable">    when a superior class throws an exception. </exception>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [IKVM.Attributes.Throws(new string[] {"java.lang.Throwable"})]
    protected internal override void finalize()
    {
        // Only an unowned edge detaches from its nodes on finalization; an owned edge is left for
        // its graph to handle.
        if (!isOwned())
        {
            setSourceNode(null);
            setTargetNode(null);
        }
        base.finalize();
    }

    /// <summary>
    /// Disposes of this edge by discarding it from its owner graph, or discarding it directly if it is not owned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void dispose()
    {
        // An owned edge is discarded by its graph, which is expected to call onDiscard. An unowned
        // edge calls onDiscard directly, with a null or non-graph owner, so the plain end-clearing
        // branch runs.
        if (isOwned())
        {
            ((PrinoVan) getOwner()).discard(this);
        }
        else if (!isDiscarded())
        {
            onDiscard(getOwner());
        }
    }

    /// <summary>
    /// Concatenates and returns a <tt>String</tt> containing information about the attributes of this object.
    /// </summary>
    /// <returns>    a string describing the object's data. </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override string getAttributeString()
    {
        string s = base.getAttributeString();
        // The capacity is the base string's length plus 64 characters of room for the two end
        // lines; a null base string starts at 64.
        StringBuilder stringbuffer = new java.lang.StringBuilder((s == null)?64:java.lang.String.instancehelper_length(s) + 64);
        stringbuffer.append(s);
        if (SourceNode != null)
        {
            stringbuffer.append("\tsource = ");
            stringbuffer.append(SourceNode.getID());
            stringbuffer.append(com.soldetro.util.TSSystem.eol);
        }
        if (TargetNode != null)
        {
            stringbuffer.append("\ttarget = ");
            stringbuffer.append(TargetNode.getID());
        }
        return stringbuffer.toString();
    }

    /// <summary>
    /// Can this edge connect to the specified node?
    /// </summary>
    /// <returns>    always <tt>true</tt> for this class. </returns>
    protected internal virtual bool canConnect(TSNode tsn)
    {
        return true;
    }

    /// <summary>
    /// Gets whether or not this edge can end at a given node.
    /// </summary>
    /// <returns>    always <tt>false</tt> for this class. </returns>
    protected internal virtual bool canEnd(TSNode tsn)
    {
        return false;
    }

    internal virtual void OnRelatedEdge(TSEdge edge)
    {
    }

    /// <summary>
    /// Sets the subgraph associated with this edge and fires a change event when it changes.
    /// </summary>
    /// <param name="tsg">     sets subgraph associated with this edge. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void setChildGraph(PrinoVan tsg)
    {
        PrinoVan cg = getChildGraph();
        base.setChildGraph(tsg);
        if (getOwner() is PrinoVan)
        {
            // 16384 is fired when a child graph is set and 65536 when it is cleared. Nothing fires
            // when the child graph did not change or the edge is not owned by a graph.
            long contextFlags = 16384L;
            if (getChildGraph() == null)
            {
                contextFlags = 65536L;
            }

            if (getOwnerGraph() != null && cg != getChildGraph())
            {
                PrinoVan ownerGraph = getOwnerGraph();
                PrinoVanChangeEvent.EnsureInitialized();
                PrinoVanChangeEventData.InitializeStatics();
                ownerGraph.fireEvent(new PrinoVanChangeEvent(contextFlags, new PrinoVanChangeEventData(this, cg, getChildGraph())));
            }
        }
    }

    /// <summary>
    /// Returns the internal key used to define the type of object it represents in a description.
    /// </summary>
    /// <returns>   the key used to define the type of object in a description. </returns>
    public override string getTypeObjectKey()
    {
        return "edge";
    }

    static TSEdge()
    {
        PrinoVanMember.InitializeMemberStatics();
    }

    protected TSEdge(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
    }

}
