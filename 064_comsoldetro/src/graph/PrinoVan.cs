/*
 * Keeps one graph's members in three doubly linked lists (nodes, connected edges and disconnected
 * edges) and keeps them in step with the owning manager's child graph forest and event manager.
 * Members enter through insert, which appends them to a list and stores the returned cell on the
 * member so remove can unlink it directly. Edges move between the connected and disconnected lists
 * through onEdgeBecomesConnected and onEdgeBecomesDisconnected. Discarding pauses event firing
 * around the removal, then calls the member's onDiscard and tells the forest. Copying uses each
 * source member's utility object as a source-to-clone map, and the forest is walked to collect
 * nested child graphs and the intergraph edges that touch them.
 */
using System;
using System.Runtime.Serialization;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.soldetro;
using com.soldetro.common;
using com.soldetro.graph;
using com.soldetro.graph.events;
using com.soldetro.licensing;
using com.soldetro.util;
using com.soldetro.util.events;
using java.util;

namespace com.soldetro.graph {


    /// <summary>
    /// Graph that also acts as a child event source; its parent event source is the owning graph
    /// manager.
    /// </summary>
    [Serializable]
[Implements(new string[] {"com.soldetro.util.events.TSChildEventSource"})]
    [SourceFile(null)]
public class PrinoVan : com.soldetro.graph.PrinoVanObject, com.soldetro.util.events.TSChildEventSource
{
	/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
	public static void __n3f1040d18b54b1c2cd1e4b5e() { }

    // Runs the base class's static initialisation before any member of this type is used.
    [HideFromJava]
static PrinoVan() {
PrinoVanObject.InitializeStatics();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Runtime.CompilerServices.SpecialName]
    public static void InitializeStatics2() {}


    // Node of the manager's child graph forest that stands for this graph; getParent and both
    // child-list builders navigate from it, and resetNullifableMembers sets it back to null.
    private com.soldetro.graph.TSChildGraphForestNode childGraphForestNode;

// Connected edges; edges(), contains(TSEdge) and onEdgeBecomesConnected use this list.
public java.util.List edgeSet;

// Disconnected edges. insert(TSEdge) appends new edges here, and for an intergraph buildEdges and
// the traversal helpers read this list instead of edgeSet.
public java.util.List freeSet;

// Cell that holds this graph inside an owner's list, set through SetListCell.
internal com.soldetro.util.TSDListCell listCell;

// Nodes in insertion order; transfer and the visited-flag helpers walk its cells directly.
public java.util.List nodeSet;

    private const long serialVersionUID = -4031881882145388581L;

    // Bit within the inherited flags word that marks an intergraph; setIntergraph clears it with
    // -17, its bitwise complement.
    internal const int IntergraphFlag = 16;

    public const int TYPE = 0;

public PrinoVan()
{
GC.KeepAlive(this);
}

// Endpoints are set before insert, so the edge already knows its nodes when its onInsert runs.
public virtual TSEdge addEdge(TSNode tsn1, TSNode tsn2)
{
TSEdge tse = newEdge();
tse.setSourceNode(tsn1);
tse.setTargetNode(tsn2);
insert(tse);
return tse;
}

public virtual TSNode addNode()
{
TSNode tsn = newNode();
insert(tsn);
return tsn;
}

public virtual java.util.List edges()
{
return edgeSet;
}

// The cell returned by appendObject is kept on the edge so remove can unlink it without searching;
// onInsert runs only after the edge is listed.
public virtual void insert(TSEdge tse)
{
tse.SetListCell(((com.soldetro.util.TSDLList)freeSet).appendObject(tse));
tse.onInsert(this);
}

// The forest is told after the node is listed and its onInsert has run; a graph without a manager
// updates no forest.
public virtual void insert(TSNode tsn)
{
tsn.SetListCell(((com.soldetro.util.TSDLList)nodeSet).appendObject(tsn));
tsn.onInsert(this);
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null)
{
var tscgf = tsgm.getChildGraphForest();
tscgf.actOnInsertGraphMember(tsn);
}
}

public virtual java.util.List nodes()
{
return nodeSet;
}

// onRemove runs while the edge still holds its cell; afterwards the cell is unlinked from freeSet
// and the edge's reference is cleared, so contains(TSEdge) then returns false.
public virtual void remove(TSEdge tse)
{
tse.onRemove(this);
tse.GetListCell();
((com.soldetro.util.TSDLList)freeSet).removeCell(tse.GetListCell());
tse.SetListCell(null);
}

// Reverse order of insert: the forest is told first, while the node is still a member, then the
// cell is unlinked, onRemove runs and the cell reference is cleared.
public virtual void remove(TSNode tsn)
{
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null)
{
var tscgf = tsgm.getChildGraphForest();
tscgf.actOnRemoveGraphMember(tsn);
}
com.soldetro.util.TSDListCell tsdlc1 = tsn.GetListCell();
((com.soldetro.util.TSDLList)nodeSet).removeCell(tsdlc1);
tsn.onRemove(this);
tsn.SetListCell(null);
}

// Does nothing once the node is discarded. Event firing is switched off on the event manager only
// around remove, and the previous setting is restored before onDiscard; an unowned node skips the
// removal but is still discarded.
public virtual void discard(TSNode tsn)
{
if (!tsn.isDiscarded())
{
bool bFiringEvents = isFiringEvents();
setFireEvents(false);
if (tsn.isOwned())
{
remove(tsn);
}
setFireEvents(bFiringEvents);
tsn.onDiscard(this);
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null)
{
var tscgf = tsgm.getChildGraphForest();
tscgf.actOnDiscardGraphMember(tsn);
}
}
}

public virtual int numberOfNodes()
{
return nodeSet.size();
}

public virtual int numberOfEdges()
{
return edgeSet.size();
}

// Same sequence as discard(TSNode): firing is paused only for remove, restored, then onDiscard
// runs and the forest is told.
public virtual void discard(TSEdge tse)
{
if (!tse.isDiscarded())
{
bool bFiringEvents = isFiringEvents();
setFireEvents(false);
if (tse.isOwned())
this. remove(tse);
    setFireEvents(bFiringEvents);
tse.onDiscard(this);
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null)
{
var tscgf = tsgm.getChildGraphForest();
tscgf.actOnDiscardGraphMember(tse);
}
}
}

// Counts this graph plus, recursively, every child graph hung on a node or a connected edge;
// disconnected edges are not visited. Example: two nodes, one owning a child graph that has one
// nested child graph of its own, gives 1 + (1 + 1) = 3.
public virtual int numberOfGraphs()
{
int n = 1;
if (numberOfNodes() > 0)
{
java.util.Iterator iter1 = nodes().iterator();
do
{
if (!((java.util.Iterator)iter1).hasNext())
break;
TSNode tsn = (TSNode)((java.util.Iterator)iter1).next();
PrinoVan tsg = tsn.getChildGraph();
if (tsg != null)
{
n += tsg.numberOfGraphs();
		}
} while (true);
	}
if (numberOfEdges() > 0)
{
java.util.Iterator iter2 = edges().iterator();
while (true)
{
if (!((java.util.Iterator)iter2).hasNext())
break;
TSEdge tse = (TSEdge)((java.util.Iterator)iter2).next();
PrinoVan tsg = tse.getChildGraph();
if (tsg != null)
{
n += tsg.numberOfGraphs();
}
}
}
return n;
}

// Returns the owner cast to a manager, or null when the graph has no owner.
public override PrinoVanManager getOwnerGraphManager()
{
return (PrinoVanManager)(object)owner;
}

// Clones one source edge into this graph. Endpoints are redirected to the clones held in the
// nodes' utility objects, falling back to the original node when none exists. A clone that is
// already owned is left alone, and the clone is inserted only when its level number equals both
// endpoints'. The source's disconnected state is applied before the attributes are copied.
internal virtual void CloneEdgeInto(TSEdge tse, bool bCloneUserObject)
{
int bFlag = (bCloneUserObject) ? 1 : 0;
TSEdge tseClone = getClonedEdge(tse, bFlag != 0);
if (tseClone != null && !tseClone.isOwned())
{
TSNode tsnClonedSource;
if (tse.getSourceNode().getUtilityObject() != null)
{
tsnClonedSource = (TSNode)tse.getSourceNode().getUtilityObject();
}
else
{
tsnClonedSource = tse.getSourceNode();
}
TSNode tsnClonedTarget;
if (tse.getTargetNode().getUtilityObject() != null)
{
tsnClonedTarget = (TSNode)tse.getTargetNode().getUtilityObject();
}
else
{
tsnClonedTarget = tse.getTargetNode();
}
if (tseClone.levelNumber() == tsnClonedSource.levelNumber() &&
tseClone.levelNumber() == tsnClonedTarget.levelNumber())
{
tseClone.setSourceNode(tsnClonedSource);
tseClone.setTargetNode(tsnClonedTarget);
insert(tseClone);
if (!tse.isConnected())
{
tseClone.disconnect();
}
tseClone.copy(tse, bFlag != 0);
}
}
}

// Clones come from getClonedNode, so a node cloned earlier is reused; clones already owned are
// skipped, which keeps the same clone from being inserted twice. insert comes before copy.
internal virtual void CopyNodesFrom(PrinoVan tsg, bool bCloneUserObject)
{
int bFlag = (bCloneUserObject) ? 1 : 0;
java.util.Iterator iter = tsg.nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSNode tsnOld = (TSNode)((java.util.Iterator)iter).next();
TSNode tsnNew = getClonedNode(tsnOld, bFlag != 0);
if (tsnNew != null)
{
if (!tsnNew.isOwned())
{
insert(tsnNew);
tsnNew.copy(tsnOld, bFlag != 0);
}
}
}
}

// Connected edges first, then disconnected ones, both through CloneEdgeInto; node clones must
// already sit in the utility objects for endpoints to be redirected.
internal virtual void CopyEdgesFrom(PrinoVan tsg, bool bCloneUserObject)
{
int bFlag = (bCloneUserObject) ? 1 : 0;
java.util.Iterator iter = tsg.edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
this. CloneEdgeInto((TSEdge)((java.util.Iterator)iter).next(), bFlag != 0);
}
iter = tsg.disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
this. CloneEdgeInto((TSEdge)((java.util.Iterator)iter).next(), bFlag != 0);
}
}

// Collects the manager's intergraph edges that have an endpoint owned by this graph or by any
// graph nested below it. Returns an empty list when there is no manager or no intergraph.
public virtual java.util.List buildAllAffectedIntergraphEdgeList()
{
com.soldetro.util.TSDLList tsdl = new com.soldetro.util.TSDLList();
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null && tsgm.queryIntergraph() != null)
{
ObjectLinkedList l = new ObjectLinkedList();
// buildAllChildGraphList leaves this graph out, so it is appended here.
buildAllChildGraphList(l);
((java.util.List)l).add(this);
java.util.Iterator iter = tsgm.intergraphEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
PrinoVan tsgParent1 = (PrinoVan)tse.getSourceNode().getOwner();
PrinoVan tsgParent2 = (PrinoVan)tse.getTargetNode().getOwner();
// One endpoint inside the set is enough, so edges with their other end in an outside graph are
// included too.
if (((java.util.List)l).contains(tsgParent1) || ((java.util.List)l).contains(tsgParent2))
{
((java.util.List)tsdl).add(tse);
			}
	}
}
return tsdl;
}

// Breadth-first walk of the child graph forest from this graph's forest node, appending each
// visited graph to l and finally dropping l's first element. Example: with l empty and forest root
// A with children B and C, where B has child D, l becomes A, B, C, D and then B, C, D. A null list
// or a missing forest node leaves l unchanged.
public virtual void buildAllChildGraphList(java.util.List l)
{
if (l != null)
{
com.soldetro.graph.TSChildGraphForestNode tscgfn1 = getChildGraphForestNode();
if (tscgfn1 != null)
{
ObjectLinkedList tsq = new ObjectLinkedList();
((java.util.List)tsq).add(tscgfn1);
do
{
if (((java.util.List)tsq).isEmpty())
break;
// Taking from index 0 while appending at the end makes the list a FIFO queue, which gives
// breadth-first order.
tscgfn1 = (TSChildGraphForestNode)((java.util.List)tsq).remove(0);
java.util.Iterator iter = tscgfn1.outEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSChildGraphForestEdge tscgfe = (TSChildGraphForestEdge)((java.util.Iterator)iter).next();
((java.util.List)tsq).add(tscgfe.getTargetNode());
}
((java.util.List)l).add(tscgfn1.getGraph());
} while (true);
	((java.util.List)l).remove(0);
}
}
}

// An intergraph filters its disconnected list, any other graph its connected list. Type 0 returns
// a copy of the whole list; otherwise bit 1 keeps edges that are not intergraph edges, bit 2 keeps
// intergraph edges, and a type with neither bit keeps every edge. Example: type 1 gives only
// ordinary edges, type 3 gives both kinds.
public virtual java.util.List buildEdges(int type)
{
java.util.List outList;
if (isIntergraph())
{
outList = freeSet;
}
else
{
outList = edgeSet;
}
if (type == 0)
{
return new com.soldetro.util.TSArrayList(outList);
}
com.soldetro.util.TSDLList tsdl = new com.soldetro.util.TSDLList();
java.util.Iterator iter = outList.iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
if ((type & 2) == 0 && (type & 1) == 0)
{
((java.util.List)tsdl).add(tse);
}
else if ((type & 1) != 0 && !tse.isIntergraphEdge())
{
((java.util.List)tsdl).add(tse);
}
else if ((type & 2) != 0 && tse.isIntergraphEdge())
{
((java.util.List)tsdl).add(tse);
}
}
return tsdl;
}

// Copies obj into this graph. b1 selects a deep copy; a shallow copy first reinitialises this
// graph unless it is hidden or an intergraph. b2 turns on node copying and b3 edge copying; when
// either map is given, source-to-clone pairs go into m1 and clone-to-source pairs into m2.
public virtual void copy(object obj, bool b1, java.util.Map m1, java.util.Map m2, bool b2, bool b3)
{
int bDeep = (b1) ? 1 : 0;
bool bTopology = b2;
bool bCkMap = b3;
PrinoVan tsg = (PrinoVan)obj;
if (bDeep == 0)
{
if (!isHideGraph())
{
if (!isIntergraph())
{
initGraphObject();
}
}
}
// Storing clones in utility objects is switched on for the copy, because getClonedNode,
// getClonedEdge and createMapping find clones there; the previous static setting is put back at
// the end.
bool bStore = PrinoVanObject.isStoreCloneInUtilityObject();
if (!bStore)
{
PrinoVanObject.setStoreCloneInUtilityObject(true);
}
((PrinoVanObject)this).copy(tsg, bDeep != 0);
duplicateTopology(tsg, bDeep != 0, bTopology, bCkMap);
if (m1 != null || m2 != null)
{
// Called on the source, whose members' utility objects now point at their clones.
tsg.createMapping(m1, m2);
}
PrinoVanObject.setStoreCloneInUtilityObject(bStore);
}

// Pairs this graph with its clone when the utility object holds a graph, then has every node,
// connected edge and disconnected edge add its own pairs.
protected internal virtual void createMapping(java.util.Map m1, java.util.Map m2)
{
java.util.Iterator iter = nodes().iterator();
if (getUtilityObject() is PrinoVan)
{
PrinoVan tsg2 = (PrinoVan)getUtilityObject();
map(this, tsg2, m1, m2);
}
while (((java.util.Iterator)iter).hasNext())
{
TSNode tsn = (TSNode)((java.util.Iterator)iter).next();
tsn.createMapping(m1, m2);
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
tse.createMapping(m1, m2);
}
iter = disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
tse.createMapping(m1, m2);
}
}

public virtual java.util.List disconnectedEdges()
{
return freeSet;
}

// Nodes are copied before edges so CloneEdgeInto can find the endpoint clones.
protected internal virtual void duplicateTopology(PrinoVan tsg, bool bDeep, bool bAddNodes, bool bAddEdges)
{
int bFlag = (bDeep) ? 1 : 0;
if (bAddNodes != false)
{
this. CopyNodesFrom(tsg, bFlag != 0);
}
if (bAddEdges != false)
this.    CopyEdgesFrom(tsg, 0 != bFlag);
}

public virtual bool fireEvent(TSEvent tse)
{
return (fireEvent(tse, false));
}

// Returns true when no event manager is reachable; otherwise whatever the manager returns.
public virtual bool fireEvent(TSEvent tse, bool bGlobalOnly)
{
int bFlag = (bGlobalOnly) ? 1 : 0;
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
return tsem == null || tsem.fireEvent(tse, bFlag != 0);
}

public virtual TSChildGraphForestNode getChildGraphForestNode()
{
return childGraphForestNode;
}

// Memoised through the utility object: an existing value is returned as the clone. Otherwise a
// full clone is made when user objects are cloned, else a fresh edge from the manager, or from
// this graph when there is no manager, and the result is stored on the source. A null edge gives
// null.
public virtual TSEdge getClonedEdge(TSEdge tse, bool bCloneUserObject)
{
int bFlag = (bCloneUserObject) ? 1 : 0;
TSEdge tseClone;
if (tse != null)
{
if (tse.getUtilityObject() != null)
{
tseClone = (TSEdge)tse.getUtilityObject();
}
else
{
if (bFlag != 0)
{
tseClone = (TSEdge)tse.clone(true);
}
else if (getOwnerGraphManager() != null)
{
tseClone = getOwnerGraphManager().newEdge(tse.getType());
}
else
{
tseClone = newEdge(tse.getType());
}
tse.setUtilityObject(tseClone);
}
}
else
{
tseClone = null;
}
return tseClone;
}

// Same memoising as getClonedEdge, except that a fresh node always comes from this graph's
// newNode.
public virtual TSNode getClonedNode(TSNode tsn, bool bCloneUserObject)
{
int bFlag = (bCloneUserObject) ? 1 : 0;
TSNode tsnClone;
if (tsn != null)
{
if (tsn.getUtilityObject() != null)
{
tsnClone = (TSNode)tsn.getUtilityObject();
}
else
{
if (bFlag != 0)
{
tsnClone = (TSNode)tsn.clone(true);
}
else
{
tsnClone = newNode(tsn.getType());
}
tsn.setUtilityObject(tsnClone);
}
}
else
{
tsnClone = null;
}
return tsnClone;
}

// Finds a directed edge from tsn1 to tsn2 by scanning the shorter list: tsn1's out edges, or
// tsn2's in edges when the degrees tie or tsn2's is smaller. Example: out degree 2 against in
// degree 5 scans two edges. Returns the first match, or null.
public virtual TSEdge getEdge(TSNode tsn1, TSNode tsn2)
{
TSEdge returnEdge = null;
int i;
TSEdge tse1;
if (tsn1.outDegree() < tsn2.inDegree())
{
for (i = 0; i < tsn1.outDegree(); ++i)
{
tse1 = (TSEdge)tsn1.outEdges().get(i);
if (tse1.getTargetNode() == tsn2)
{
returnEdge = tse1;
break;
}
}
}
else
{
for (i = 0; i < tsn2.inDegree(); ++i)
{
tse1 = (TSEdge)tsn2.inEdges().get(i);
if (tse1.getSourceNode() == tsn1)
{
returnEdge = tse1;
break;
}
}
}
return returnEdge;
}

// Only a manager owner supplies an event manager; any other owner, or none, gives null, so the
// event helpers fall back to their defaults.
public virtual com.soldetro.graph.events.TSEventManager getEventManager()
{
return (!(owner is PrinoVanManager)) ? null : ((PrinoVanManager)owner).getEventManager();
}

// Climbs the ownership chain until a graph owner is found; null when the chain ends without one.
public override PrinoVan getOwnerGraph()
{
if (owner is PrinoVan)
{
return (PrinoVan)owner;
}
return owner != null ? owner.getOwnerGraph() : null;
}

// The parent is the graph member on the forest edge that enters this graph's forest node; a forest
// root or a graph outside the forest has none.
public virtual PrinoVanMember getParent()
{
if (getChildGraphForestNode() != null)
{
TSChildGraphForestEdge component =
    (TSChildGraphForestEdge)getChildGraphForestNode().inEdge();
return component == null ? null : component.getGraphMember();
}
return (PrinoVanMember)null;
}

// tsn1 to tsn2 is tried first, so that direction wins when both edges exist.
public virtual TSEdge getUndirectedEdge(TSNode tsn1, TSNode tsn2)
{
TSEdge returnEdge = getEdge(tsn1, tsn2);
if (returnEdge != null)
{
return returnEdge;
}
else
{
return getEdge(tsn2, tsn1);
}
}

public virtual bool isCoalesce()
{
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
return tsem != null && tsem.isCoalesce();
}

public virtual bool isFiringEvents()
{
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
return tsem != null && tsem.isFiringEvents();
}

public virtual bool isHideGraph()
{
return false;
}

public virtual bool isIntergraph()
{
return (flags & IntergraphFlag) != 0;
}

// Either map may be null and is then skipped; m1 is keyed by the first object, m2 by the second.
public static void map(PrinoVanObject tsgo1, PrinoVanObject tsgo2, java.util.Map m1, java.util.Map m2)
{
if (m1 != null)
{
m1.put(tsgo1, tsgo2);
}
if (m2 != null)
{
m2.put(tsgo2, tsgo1);
}
}

// Factory hooks used by addEdge, addNode and the clone helpers; the type argument is not used
// here.
protected internal virtual TSEdge newEdge()
{
return new TSEdge();
}

protected internal virtual TSEdge newEdge(int type)
{
return new TSEdge();
}

protected internal virtual TSNode newNode()
{
return new TSNode();
}

protected internal virtual TSNode newNode(int type)
{
return new TSNode();
}

// Clears utility objects on this graph and on every node, connected edge and disconnected edge,
// which drops the source-to-clone links left by copy.
public override void nullifyUtilityObject()
{
base.nullifyUtilityObject();
java.util.Iterator iter = nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
((PrinoVanObject)((java.util.Iterator)iter).next()).nullifyUtilityObject();
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
((PrinoVanObject)((java.util.Iterator)iter).next()).nullifyUtilityObject();
}
iter = disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
((PrinoVanObject)((java.util.Iterator)iter).next()).nullifyUtilityObject();
}
}

public virtual int numberOfDisconnectedEdges()
{
return freeSet.size();
}

// Marks the graph discarded and fires event 64 with the discarding object as its old value.
protected internal override void onDiscard(PrinoVanObject tsgo)
{
SetDiscarded(true);
fireEvent(new PrinoVanChangeEvent(64L, new PrinoVanChangeEventData(this, tsgo, null)));
}

public virtual void setCoalesce(bool b)
{
int bFlag = (b) ? 1 : 0;
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
if (tsem != null)
{
tsem.setCoalesce(bFlag != 0);
	}
}

public virtual void setFireEvents(bool b)
{
int bFlag = (b) ? 1 : 0;
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
if (tsem != null)
{
tsem.setFireEvents(bFlag != 0);
	}
}

protected internal override void resetNullifableMembers()
{
base.resetNullifableMembers();
this.childGraphForestNode = null;
this.listCell = null;
}

// After the base reset and the license check, three new empty lists replace any existing ones.
protected internal override void resetMembersToDefault()
{
base.resetMembersToDefault();
TSILicenseManager.checkLicenseException(TSInternalFeatures.BASE);
edgeSet = new com.soldetro.util.TSDLList();
nodeSet = new com.soldetro.util.TSDLList();
freeSet = new com.soldetro.util.TSDLList();
}

public override object getParentEventSource()
{
return getOwnerGraphManager();
}

// Forwards to the module registered under str; with no event manager or no such module it returns
// true.
public virtual bool fireModuleEvent(object obj1, object obj2, object obj3, string str)
{
com.soldetro.graph.events.TSEventManager tsem = getEventManager();
if (tsem != null)
{
TSEventModule tsem_ = tsem.getModule(str);
if (tsem_ != null)
{
return tsem_.fireEvent(obj1, obj2, obj3);
		}
}
return true;
}

public virtual TSEdge addEdge(int type, TSNode tsn1, TSNode tsn2)
{
TSEdge tse = newEdge(type);
tse.setSourceNode(tsn1);
tse.setTargetNode(tsn2);
insert(tse);
return tse;
}

public virtual TSNode addNode(int type)
{
TSNode tsn = newNode(type);
insert(tsn);
return tsn;
}

// A node counts only when this graph owns it and its cell lives in nodeSet, so a removed node with
// a cleared cell does not.
public virtual bool contains(TSNode tsn)
{
return ( (tsn.getOwner() == this &&
           ( tsn.GetListCell() != null &&
             (object)tsn.GetListCell().getOwnerList() ==
             (object)nodeSet) != false) );
}

// Only connected edges count, since the cell must lie in edgeSet; a disconnected edge of this
// graph returns false.
public virtual bool contains(TSEdge tse)
{
return ( (tse.getOwner() == this &&
           ( tse.GetListCell() != null &&
             (object)tse.GetListCell().getOwnerList() ==
             (object)edgeSet) != false) );
}

public virtual bool hasEdge(TSNode tsn1, TSNode tsn2)
{
return (getEdge(tsn1, tsn2) != null);
}

public virtual bool hasUndirectedEdge(TSNode tsn1, TSNode tsn2)
{
return (getUndirectedEdge(tsn1, tsn2) != null);
}

// Discards every member while coalescing events. Intergraph edges touching this graph or its
// nested graphs are discarded first through the intergraph graph, then connected edges, nodes and
// the remaining disconnected edges.
public override void emptyTopology()
{
int iIsCoalesce = isCoalesce() ? 1 : 0;
setCoalesce(true);
try
{
if (getOwnerGraphManager() != null)
{
PrinoVan tsgIntergraph = getOwnerGraphManager().queryIntergraph();
if (tsgIntergraph != null)
{
java.util.List l = buildAllAffectedIntergraphEdgeList();
if (l != null)
{
java.util.Iterator iter = l.iterator();
while (((java.util.Iterator)iter).hasNext())
{
tsgIntergraph.discard((TSEdge)((java.util.Iterator)iter).next());
}
}
}
}
// Each list is copied before iterating because discard unlinks members from the live list.
TSVector v = new TSVector(edges());
java.util.Iterator iter1 = ((java.util.List)v).iterator();
while (((java.util.Iterator)iter1).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter1).next();
discard(tse);
}
v = new TSVector(nodes());
java.util.Iterator iter2 = ((java.util.List)v).iterator();
while (((java.util.Iterator)iter2).hasNext())
{
TSNode tsn = (TSNode)((java.util.Iterator)iter2).next();
discard(tsn);
}
v = new TSVector(disconnectedEdges());
java.util.Iterator iter3 = ((java.util.List)v).iterator();
while (((java.util.Iterator)iter3).hasNext())
{
TSEdge tse1 = (TSEdge)((java.util.Iterator)iter3).next();
// Disconnected edges that are no longer owned at this point are skipped.
if (tse1.isOwned())
{
discard(tse1);
}
}
}
catch (System.Exception ex)
{
// Exceptions that map to a Java RuntimeException reinitialise the graph before being rethrown;
// others are rethrown as they are. The finally block restores the earlier coalesce setting in both
// cases.
java.lang.RuntimeException rte = ByteCodeHelper.MapException<java.lang.RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
if (rte == null)
{
throw;
}
initGraphObject();
throw;
}
finally
{
	setCoalesce ( iIsCoalesce != 0 );
}
}

// Counts only this graph's own members, not those inside child graphs.
public virtual int numberOfObjects()
{
return numberOfNodes() + numberOfEdges() + numberOfDisconnectedEdges();
}

// Event 1 is fired only when firing is on and a member was actually passed.
protected internal override void onInsert(PrinoVanObject tsgo)
{
base.onInsert(tsgo);
if (tsgo != null)
{
if (isFiringEvents())
{
fireEvent(new PrinoVanChangeEvent(1L, new PrinoVanChangeEventData(this, null, tsgo)));
}
}
}

// Event 8 is fired before the base handler runs, and only when the graph has a manager.
protected internal override void onRemove(PrinoVanObject tsgo)
{
PrinoVanManager tsgm = getOwnerGraphManager();
if (tsgm != null)
{
fireEvent(new PrinoVanChangeEvent(8L, new PrinoVanChangeEventData(this, tsgo, null)));
}
base.onRemove(tsgo);
}

// Event 512 carries the old and new name and fires only when firing is on and the name really
// changed.
public override void setName(object obj)
{
object objOldName = getName();
base.setName(obj);
if (isFiringEvents() && !com.soldetro.util.TSSystem.equals(objOldName, obj))
{
fireEvent(new PrinoVanChangeEvent(512L,
    new PrinoVanChangeEventData(this, objOldName, getName())));
}
}

public virtual void setAllNodesVisited(bool b)
{
int bFlag = (b) ? 1 : 0;
TSDListCell dlc = ((com.soldetro.util.TSDLList)nodeSet).firstCell();
while (dlc != null)
{
((TSNode)dlc.getObject()).setVisited(bFlag != 0);
dlc = dlc.getNext();
}
}

public virtual bool hasVisitedNodes()
{
TSDListCell dlc = ((com.soldetro.util.TSDLList)nodeSet).firstCell();
while (dlc != null)
{
TSNode tsn = (TSNode)dlc.getObject();
if (tsn.isVisited())
{
return true;
}
dlc = dlc.getNext();
}
return false;
}

// Uses the same list choice as buildEdges: the disconnected list for an intergraph, the connected
// list otherwise.
public virtual void setAllEdgesTraversed(bool b)
{
int bFlag = (b) ? 1 : 0;
if (isIntergraph())
{
TSDListCell dlc = ((com.soldetro.util.TSDLList)freeSet).firstCell();
while (dlc != null)
{
((TSEdge)dlc.getObject()).setTraversed(bFlag != 0);
dlc = dlc.getNext();
}
}
else
{
TSDListCell dlc = ((com.soldetro.util.TSDLList)edgeSet).firstCell();
while (dlc != null)
{
((TSEdge)dlc.getObject()).setTraversed(bFlag != 0);
dlc = dlc.getNext();
}
}
}

// Same list choice as setAllEdgesTraversed; returns at the first traversed edge.
public virtual bool hasTraversedEdges()
{
if (isIntergraph())
{
TSDListCell dlc = ((com.soldetro.util.TSDLList)freeSet).firstCell();
while (dlc != null)
{
TSEdge tse = (TSEdge)dlc.getObject();
if (tse.isTraversed())
{
return true;
}
dlc = dlc.getNext();
}
}
else
{
TSDListCell dlc = ((com.soldetro.util.TSDLList)edgeSet).firstCell();
while (dlc != null)
{
TSEdge tse = (TSEdge)dlc.getObject();
if (tse.isTraversed())
{
return true;
}
dlc = dlc.getNext();
}
}
return false;
}

// Moves every node and edge of tsg into this graph, nodes first. Edge lists are copied before any
// move; nodes are taken by rereading tsg's first cell each pass, since remove unlinks it, so the
// loop ends when tsg has no nodes. Each edge goes back in through insert, which appends it to this
// graph's disconnected list.
public virtual void transfer(PrinoVan tsg)
{
TSVector tsve = new TSVector(tsg.edges());
TSVector tsvd = new TSVector(tsg.disconnectedEdges());
TSDListCell dlc;
while ((dlc = ((com.soldetro.util.TSDLList)tsg.nodeSet).firstCell()) != null)
{
TSNode tsn = (TSNode)dlc.getObject();
tsg.remove(tsn);
insert(tsn);
	}
java.util.Iterator it1 = ((java.util.List)tsve).iterator();
while (((java.util.Iterator)it1).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)it1).next();
tsg.remove(tse);
insert(tse);
}
it1 = ((java.util.List)tsvd).iterator();
while (((java.util.Iterator)it1).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)it1).next();
tsg.remove(tse);
insert(tse);
}
}

// Only direct children, one level down the forest, are appended to l.
public virtual void buildChildGraphList(java.util.List l)
{
if (l != null)
{
com.soldetro.graph.TSChildGraphForestNode tscgfn = getChildGraphForestNode();
if (tscgfn != null)
{
java.util.Iterator iter = tscgfn.outEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSChildGraphForestEdge tscgfe = (TSChildGraphForestEdge)((java.util.Iterator)iter).next();
com.soldetro.graph.PrinoVan tsg =
    ((TSChildGraphForestNode)tscgfe.getTargetNode()).getGraph();
((java.util.List)l).add(tsg);
}
}
}
}

// Collects edges from tsn1 to tsn2, and when bDirected is false also those from tsn2 to tsn1. The
// reverse pass is skipped for a self loop, which the out-edge pass has already found and would
// otherwise be added twice.
public virtual java.util.List buildEdgeList(TSNode tsn1, TSNode tsn2, bool bDirected)
{
int bFlag = (bDirected) ? 1 : 0;
ObjectLinkedList l = new ObjectLinkedList();
java.util.Iterator iter = tsn1.outEdges().iterator();
TSEdge tseCur;
while (((java.util.Iterator)iter).hasNext())
{
tseCur = (TSEdge)((java.util.Iterator)iter).next();
if (tseCur.getTargetNode() == tsn2)
{
((java.util.List)l).add(tseCur);
}
}
if (bFlag == 0 && tsn1 != tsn2)
{
iter = tsn1.inEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
tseCur = (TSEdge)((java.util.Iterator)iter).next();
if (tseCur.getSourceNode() == tsn2)
{
((java.util.List)l).add(tseCur);
}
}
}
return l;
}

public virtual java.util.List buildEdges()
{
return buildEdges(0);
}

// Event 131072 fires whenever the value really changes, carrying old and new name/value pairs; the
// firing flag is not checked here.
public override void setAttribute(string str, object obj)
{
object oldObj = base.getAttributeValue(str);
base.setAttribute(str, obj);
if (!com.soldetro.util.TSSystem.equals(oldObj, obj))
{
fireEvent(new PrinoVanChangeEvent(131072L,
    new PrinoVanChangeEventData(this, new TSNameValuePair(str, oldObj),
        new TSNameValuePair(str, obj))));
}
}

// With firing off the attribute is removed silently; a null returned value fires nothing either.
public override object removeAttribute(string str)
{
if (isFiringEvents())
{
object objToReturn = base.removeAttribute(str);
if (objToReturn != null)
{
fireEvent(new PrinoVanChangeEvent(131072L,
    new PrinoVanChangeEventData(this, new TSNameValuePair(str, objToReturn),
        new TSNameValuePair(str, null))));
}
return objToReturn;
}
else
{
return base.removeAttribute(str);
	}
}

// The clone gets a deep copy of nodes and edges. When b is false the source's utility objects are
// cleared afterwards, dropping the links to the clones; when true they stay set.
public override object clone(bool b)
{
int bFlag = (b) ? 1 : 0;
PrinoVan tsgClone = (PrinoVan)base.clone(bFlag != 0);
tsgClone.copy(this, true, (java.util.Map)null, null, true, true);
if (bFlag == 0)
{
nullifyUtilityObject();
	}
return tsgClone;
}

// Capacity is the base text length plus 64, or 64 when there is no base text.
protected internal override string getAttributeString()
{
string attr = base.getAttributeString();
java.lang.StringBuilder sb = new java.lang.StringBuilder(attr == null ? 64 : attr.Length + 64);
sb.append(attr);
sb.append(com.soldetro.util.TSSystem.eol);
sb.append("\tnodes = ");
sb.append(numberOfNodes());
sb.append(com.soldetro.util.TSSystem.eol);
sb.append("\tedges = ");
sb.append(numberOfEdges());
sb.append(com.soldetro.util.TSSystem.eol);
sb.append("\tdisconnected edges = ");
sb.append(freeSet.size());
return sb.toString();
}

public virtual bool isChildGraph()
{
return ( (( getParent () ) != null) );
}

// Unlinks the edge's cell from edgeSet, appends it to freeSet and stores the returned cell; a
// child graph under the edge is reported to the forest as removed.
protected internal virtual void onEdgeBecomesDisconnected(TSEdge tse)
{
TSDListCell tsdlc1 = tse.GetListCell();
tsdlc1.getOwnerList ();
((com.soldetro.util.TSDLList)edgeSet).removeCell(tsdlc1);
tse.SetListCell(((com.soldetro.util.TSDLList)freeSet).appendCell(tsdlc1));
if (tse.hasChildGraph() && getOwnerGraphManager() != null)
{
getOwnerGraphManager().getChildGraphForest().actOnRemoveGraphMember(tse);
}
}

// Reverse of onEdgeBecomesDisconnected: the cell goes from freeSet to edgeSet and a child graph is
// reported as inserted.
protected internal virtual void onEdgeBecomesConnected(TSEdge tse)
{
TSDListCell tsdlc1 = tse.GetListCell();
((com.soldetro.util.TSDLList)freeSet).removeCell(tsdlc1);
tse.SetListCell(((com.soldetro.util.TSDLList)edgeSet).appendCell(tsdlc1));
if (tse.hasChildGraph() && getOwnerGraphManager() != null)
{
getOwnerGraphManager().getChildGraphForest().actOnInsertGraphMember(tse);
}
}

// Clears each of the three lists that exists.
[Throws(new string[] {"java.lang.Throwable"})]
protected internal virtual void tsFinalize()
{
if (nodeSet != null)
{
nodeSet.clear();
}
if (edgeSet != null)
{
edgeSet.clear();
}
if (freeSet != null)
{
freeSet.clear();
}
}

// An owned graph is discarded through its manager; an unowned one that is not yet discarded runs
// onDiscard directly.
public virtual void dispose()
{
if (isOwned())
{
getOwnerGraphManager().discard(this);
}
else if (!isDiscarded())
{
onDiscard(getOwner());
}
}

// With curID zero or above, this graph is stored under curID and the next value is handed on, then
// nodes, connected edges and disconnected edges assign theirs in turn. Example: curID 10 stores
// the graph under 10 and passes 11 to the first node. A negative curID keeps existing IDs. Returns
// the value left after all members.
public virtual long assignIDs(PrinoVanObjectTable tsgot, long curID)
{
if (curID >= 0L)
{
tsgot.put(curID++, this);
}
else
{
tsgot.put(getID(), this);
}
java.util.Iterator iter = nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSNode tsn = (TSNode)((java.util.Iterator)iter).next();
curID = tsn.assignIDs(tsgot, curID);
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
curID = tse.assignIDs(tsgot, curID);
}
iter = disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
curID = tse.assignIDs(tsgot, curID);
}
return curID;
}

public override void setAllMarked(bool b)
{
int bFlag = (b) ? 1 : 0;
base.setAllMarked(bFlag != 0);
java.util.Iterator iter = nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSNode tsn = (TSNode)((java.util.Iterator)iter).next();
tsn.setAllMarked(bFlag != 0);
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
tse.setAllMarked(bFlag != 0);
}
iter = disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
tse.setAllMarked(bFlag != 0);
}
}

// Checks this graph, then nodes, connected edges and disconnected edges, returning at the first
// marked one.
public virtual bool hasMarkedObject()
{
if (isMarked())
{
return true;
}
java.util.Iterator iter = nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSNode tsn = (TSNode)((java.util.Iterator)iter).next();
if (tsn.hasMarkedObject())
{
return true;
}
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
if (tse.hasMarkedObject())
{
return true;
}
}
iter = disconnectedEdges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
TSEdge tse = (TSEdge)((java.util.Iterator)iter).next();
if (tse.hasMarkedObject())
{
return true;
}
}
return false;
}

// Stops at the first node or connected edge reporting use; disconnected edges are not checked.
public override bool userObjectInUse()
{
int ifUsed = base.userObjectInUse() ? 1 : 0;
java.util.Iterator iter = nodes().iterator();
while (ifUsed == 0 && ((java.util.Iterator)iter).hasNext())
{
ifUsed = ((TSNode)((java.util.Iterator)iter).next()).userObjectInUse() ? 1 : 0;
}
iter = edges().iterator();
while (ifUsed == 0 && ((java.util.Iterator)iter).hasNext())
{
ifUsed = ((TSEdge)((java.util.Iterator)iter).next()).userObjectInUse() ? 1 : 0;
}
return ifUsed != 0;
}

public override void nullifyUserObject()
{
base.nullifyUserObject();
java.util.Iterator iter = nodes().iterator();
while (((java.util.Iterator)iter).hasNext())
{
((TSNode)((java.util.Iterator)iter).next()).nullifyUserObject();
}
iter = edges().iterator();
while (((java.util.Iterator)iter).hasNext())
{
((TSEdge)((java.util.Iterator)iter).next()).nullifyUserObject();
}
}

// Same walk as userObjectInUse, asking about utility objects instead.
public override bool utilityObjectInUse()
{
int ifUsed = base.utilityObjectInUse() ? 1 : 0;
java.util.Iterator iter = nodes().iterator();
while (ifUsed == 0 && ((java.util.Iterator)iter).hasNext())
{
ifUsed = ((TSNode)((java.util.Iterator)iter).next()).utilityObjectInUse() ? 1 : 0;
}
iter = edges().iterator();
while (ifUsed == 0 && ((java.util.Iterator)iter).hasNext())
{
ifUsed = ((TSEdge)((java.util.Iterator)iter).next()).utilityObjectInUse() ? 1 : 0;
}
return ifUsed != 0;
}

internal virtual void SetListCell(TSDListCell tsdlc)
{
listCell = tsdlc;
}

internal virtual TSDListCell GetListCell()
{
return listCell;
}

// Climbs from the parent member to its owner graph's parent, level by level, and returns true once
// any ancestor member is an edge; node parents keep the climb going.
public virtual bool isNestedWithinEdge()
{
for (PrinoVanMember parent = getParent();
     parent != null;
     parent = parent.getOwnerGraph() != null ? parent.getOwnerGraph().getParent() : null)
{
	if ( parent is TSEdge )
	{
		return true;
	}
}
return false;
}

protected internal virtual void setIntergraph(bool b)
{
int bFlag = (b) ? 1 : 0;
if (bFlag != 0)
{
	flags |= IntergraphFlag;
}
else
{
	flags &= -17;
}
}

// Matches the TYPE constant, 0.
public virtual int getType()
{
return 0;
}

public virtual void setChildGraphForestNode(TSChildGraphForestNode tscgfn)
{
childGraphForestNode = tscgfn;
}

public override string getTypeObjectKey()
{
return "graph";
}

// Transforms are taken from the graph that owns this one.
public override PrinoVan getTransformGraph()
{
return getOwnerGraph();
}

// Deserialisation constructor; all state is restored by the base.
[HideFromJava]
protected PrinoVan(SerializationInfo info, StreamingContext context) : base (info, context)
{
}
    }
}
