/*
 * Tracks a graph node's edges in three lists: connected incoming, connected outgoing, and
 * disconnected edges in either direction. The node keeps these lists consistent as edges connect
 * or disconnect, and as the node is inserted into, removed from or discarded by its owner. The
 * edge-list mutators (Add/Remove*Edge and onEdgeBecomesConnected/Disconnected) each ignore edges
 * whose isPathEdge differs from the node's isPathNode. The lifecycle hooks onInsert, onRemove and
 * onDiscard reconnect, disconnect or dispose edges, and they fire a PrinoVanChangeEvent when the
 * graph firing events allows it. Query methods build new lists that join the connected lists with
 * intergraph edges held by the graph manager. The lists are created in resetMembersToDefault, so
 * that must run before any edge method.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using com.soldetro.common;
using com.soldetro.graph.events;
using com.soldetro.util;

namespace com.soldetro.graph
{
	[Serializable]
	[IKVM.Attributes.SourceFileAttribute(null)]
	public class TSNode : PrinoVanMember
	{
		/// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;): calling it runs the static constructor.</summary>
		public static void __n3f1040d18b54b1c2cd1e4b5e() { }

		/// <summary>
		/// Starting capacity of each of the three edge lists created in resetMembersToDefault; the
		/// static constructor sets it to 3.
		/// </summary>
		private static int InitialEdgeListCapacity;

		/// <summary>
		/// Connected edges whose target is this node. inEdges returns this list itself, not a copy,
		/// so callers see later changes.
		/// </summary>
		internal List InEdgeList;
		/// <summary>
		/// Connected edges whose source is this node, returned as the live list by outEdges.
		/// </summary>
		internal List OutEdgeList;
		/// <summary>
		/// Edges touching this node that are not connected, from either end. A single entry serves
		/// both directions, and callers tell them apart by comparing getSourceNode or getTargetNode
		/// with this.
		/// </summary>
		internal List DisconnectedEdgeList;
		/// <summary>
		/// Traversal mark. It is copied by copy and set back to false by resetMembersToDefault.
		/// </summary>
		internal bool Visited;
		/// <summary>
		/// Cell holding this node in a TSDLList. clone clears it so a copy never claims the
		/// original's position.
		/// </summary>
		internal TSDListCell ListCell;

		/// <summary>
		/// IN_EDGES, OUT_EDGES and IN_AND_OUT_EDGES select direction. CONNECTED_EDGES,
		/// DISCONNECTED_EDGES and ALL_EDGES act as bit flags in buildInEdges and buildOutEdges: bit
		/// 1 means connected, bit 2 means disconnected, and 3 means both.
		/// </summary>
		public const int IN_EDGES = 1;
		public const int OUT_EDGES = 2;
		public const int IN_AND_OUT_EDGES = 3;
		public const int CONNECTED_EDGES = 1;
		public const int DISCONNECTED_EDGES = 2;
		public const int ALL_EDGES = 3;
		/// <summary>
		/// Matches the value getType returns for a plain node.
		/// </summary>
		public const int TYPE = 0;
		private const long SerialVersionUID = 8504188445093774307L;

		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void InitializeStatics3() {}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int degree()
		{
			// Counts connected edges only. A node with 2 in, 1 out and 4 disconnected edges has
			// degree 3.
			return inDegree() + outDegree();
		}

		public virtual List inEdges()
		{
			return InEdgeList;
		}

		public virtual List outEdges()
		{
			return OutEdgeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setName(object obj)
		{
			object name;
			name = getName();
			// TSSystem.equals compares old and new names, so setting an equal name changes nothing
			// and fires nothing.
			if (!TSSystem.equals(name, obj))
			{
				base.setName(obj);
				PrinoVan ownerGraph = getOwnerGraph();
				// Path nodes never fire the rename event. The event carries the old name and the
				// name read back after base.setName.
				if (!isPathNode() && (ownerGraph != null) && ownerGraph.isFiringEvents())
					ownerGraph.fireEvent(new PrinoVanChangeEvent(1024L, new PrinoVanChangeEventData(this, name, getName())));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PrinoVan getOwnerGraph()
		{
			// Climbs owner links until a PrinoVan is reached. Returns null if the chain ends first.
			if (owner is PrinoVan)
			{
				return (PrinoVan) owner;
			}
			if (owner != null)
			{
				return owner.getOwnerGraph();
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int inDegree()
		{
			return InEdgeList.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int outDegree()
		{
			return OutEdgeList.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator outAndInEdgeIterator()
		{
			return new OutAndInEdgeIterator(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge outEdge()
		{
			TSEdge result;
			// Returns the first connected out edge in list order, or null when there is none.
			if (outDegree() == 0)
				return null;
			result = (TSEdge)outEdges().get(0);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge inEdge()
		{
			TSEdge result;
			// Same as outEdge, but for the incoming list.
			if (inDegree() == 0)
				return null;
			result = (TSEdge)inEdges().get(0);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal TSNode()
		{
			GC.KeepAlive(this);
		}

		internal virtual void SetListCell(TSDListCell cell)
		{
			ListCell = cell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual long assignIDs(PrinoVanObjectTable tsgot, long l)
		{
			// With a non-negative l the node is stored under l and l+1 is returned, so the caller
			// can number the next object. With a negative l the node keeps its getID key and l
			// comes back unchanged. For example, l=5 stores under 5 and returns 6, while l=-1
			// stores under getID() and returns -1.
			if (l >= 0L)
				tsgot.put(l++, this);
			else
				tsgot.put(getID(), this);
			return l;
		}

		internal virtual TSDListCell GetListCell()
		{
			return ListCell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object clone(bool b)
		{
			int flag;
			flag = b ? 1 : 0;
			TSNode tsn = (TSNode)base.clone(flag != 0);
			// The clone gets no list cell, so it is not linked into the original's list.
			tsn.SetListCell((TSDListCell)null);
			return tsn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void copy(object obj, bool b)
		{
			int flag;
			flag = b ? 1 : 0;
			base.copy(obj, flag != 0);
			TSNode tsn = (TSNode)obj;
			// Copies only Visited at this level. The edge lists are not copied here.
			Visited = tsn.Visited;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void createMapping(Map m1, Map m2)
		{
			// A TSNode utility object is taken as this node's counterpart, and PrinoVan.map
			// records the pair in both maps. Any other utility object adds nothing.
			if (getUtilityObject() is TSNode)
			{
				TSNode counterpart = (TSNode)getUtilityObject();
				PrinoVan.map(this, counterpart, m1, m2);
			}
		}

		public virtual int getType()
		{
			return 0;
		}

		public virtual bool isVisited()
		{
			return Visited;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onDiscard(PrinoVanObject tsgo)
		{
			// Disposes disconnected edges before the event and before base.onDiscard. The event
			// reports the former owner as the old value and null as the new one.
			DisposeDisconnectedEdges();
			if (tsgo is PrinoVan)
			{
				PrinoVan tsg = (PrinoVan)tsgo;
				if (tsg.isFiringEvents())
					tsg.fireEvent(new PrinoVanChangeEvent(128L, new PrinoVanChangeEventData(this, tsgo, null)));
			}
			base.onDiscard(tsgo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onInsert(PrinoVanObject tsgo)
		{
			// Base insertion runs first, so the new owner is in place before disconnected edges
			// try to attach to it.
			base.onInsert(tsgo);
			// Reconnects disconnected edges that are intergraph edges or that isAttachableTo
			// reports as attachable to the new owner.
			ConnectDisconnectedEdges(tsgo);
			if (tsgo is PrinoVan)
			{
				PrinoVan tsg = (PrinoVan)tsgo;
				PrinoVanManager tsgm = tsg.getOwnerGraphManager();
				PrinoVan tsg1 = getChildGraph();
				// This step runs only when the node has a child graph and the target graph has a
				// graph manager. The child graph and all its descendants are then moved into that
				// manager.
				if ((tsgm != null) && (tsg1 != null))
				{
					// Descendants are collected first and the child graph is appended last, so the
					// list is descendants, then the child graph.
					ObjectLinkedList graphList = new ObjectLinkedList();
					tsg1.buildAllChildGraphList(graphList);
					graphList.add(tsg1);
					Iterator i = graphList.iterator();

					while (i.hasNext())
					{
						PrinoVan tsg2 = (PrinoVan)i.next();
						// A graph is moved when it belongs to a different manager or is not owned.
						// If it is owned, it is removed from its current owner, cast to
						// PrinoVanManager, before being inserted into the new manager.
						if ((tsg2.getOwnerGraphManager() != tsgm) || !tsg2.isOwned())
						{
							if ((tsg2.getOwner() != null) && tsg2.isOwned())
							{
								PrinoVanManager tsgm1 = (PrinoVanManager)tsg2.getOwner();
								tsgm1.remove(tsg2);
							}
							tsgm.insert(tsg2);
						}
					}

				}
				// The insertion event has null as the old value and the new owner as the new
				// value.
				if (tsg.isFiringEvents())
					tsg.fireEvent(new PrinoVanChangeEvent(2L, new PrinoVanChangeEventData(this, null, tsgo)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onRemove(PrinoVanObject tsgo)
		{
			// All edges are disconnected before base.onRemove runs, so connected edges move out of
			// the in and out lists while the node still sees its owner.
			DisconnectAllEdges();
			if (tsgo is PrinoVan)
			{
				PrinoVan tsg = (PrinoVan)tsgo;
				if (tsg.isFiringEvents())
					tsg.fireEvent(new PrinoVanChangeEvent(16L, new PrinoVanChangeEventData(this, tsgo, null)));
			}
			base.onRemove(tsgo);
		}

		public virtual void setVisited(bool b)
		{
			int flag = b ? 1 : 0;
			// Writes the field only when the value actually changes.
			if (Visited != (flag != 0))
				Visited = flag != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRoot()
		{
			// Only connected incoming edges count, so a node whose incoming edges are all
			// disconnected is still a root.
			return inDegree() == 0;
		}

		public virtual List disconnectedEdges()
		{
			return DisconnectedEdgeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddInEdge(TSEdge edge)
		{
			// A connected edge is appended to InEdgeList. A disconnected one goes to
			// DisconnectedEdgeList unless it is already there.
			if (edge.isPathEdge() == isPathNode())
			{
				if (edge.isConnected())
					InEdgeList.add(edge);
				else if (!DisconnectedEdgeList.contains(edge))
					DisconnectedEdgeList.add(edge);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void AddOutEdge(TSEdge edge)
		{
			if (edge.isPathEdge() == isPathNode())
			{
				if (edge.isConnected())
					OutEdgeList.add(edge);
				else if (!DisconnectedEdgeList.contains(edge))
					DisconnectedEdgeList.add(edge);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RemoveInEdge(TSEdge edge)
		{
			if (edge.isPathEdge() == isPathNode())
			{
				// Removal from DisconnectedEdgeList is skipped when this node is also the edge's
				// source.
				if (edge.isConnected())
					InEdgeList.remove(edge);
				else if (edge.getSourceNode() != this)
					DisconnectedEdgeList.remove(edge);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void RemoveOutEdge(TSEdge edge)
		{
			if (edge.isPathEdge() == isPathNode())
			{
				// Removal from DisconnectedEdgeList is skipped when this node is also the edge's
				// target.
				if (edge.isConnected())
					OutEdgeList.remove(edge);
				else if (edge.getTargetNode() != this)
					DisconnectedEdgeList.remove(edge);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeBecomesConnected(TSEdge tse)
		{
			if (tse.isPathEdge() == isPathNode())
			{
				// Moves the edge from the disconnected list into the out list, the in list, or
				// both. A self-loop whose source and target are both this node ends up in both.
				DisconnectedEdgeList.remove(tse);
				if (tse.getSourceNode() == this)
				{
					OutEdgeList.add(tse);
				}
				if (tse.getTargetNode() == this)
				{
					InEdgeList.add(tse);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onEdgeBecomesDisconnected(TSEdge tse)
		{
			if (tse.isPathEdge() == isPathNode())
			{
				// Reverses onEdgeBecomesConnected and appends the edge to the disconnected list
				// once, whichever ends matched.
				if (tse.getSourceNode() == this)
				{
					OutEdgeList.remove(tse);
				}
				if (tse.getTargetNode() == this)
				{
					InEdgeList.remove(tse);
				}
				DisconnectedEdgeList.add(tse);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void FindRelatives(int relation, List firstList, List secondList, long filter, bool flag)
		{
			int flagValue = flag ? 1 : 0;
			// Cast assumes the owner is a PrinoVan when not null.
			PrinoVan tsg = (PrinoVan)getOwner();
			if (tsg != null)
			{
				if ((firstList != null) || (secondList != null))
				{
					// relation arrives as findType(1), findType(2) or findType(3) from
					// findChildren, findParents or findNeighbors. TSFindChildParent does the
					// search and fills the given lists.
					TSFindChildParent tsfcp = new TSFindChildParent(this, firstList, secondList, filter, relation, flagValue != 0);
					tsfcp.run();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void ConnectDisconnectedEdges(PrinoVanObject target)
		{
			if (!DisconnectedEdgeList.isEmpty())
			{
				// Iterating a snapshot keeps the loop valid if connect changes
				// DisconnectedEdgeList, as onEdgeBecomesConnected does.
				TSVector tsv = new TSVector(DisconnectedEdgeList);
				Iterator i = tsv.iterator();

				while (i.hasNext())
				{
					TSEdge tse = (TSEdge)i.next();
					// Intergraph edges are always connected. Other edges connect only when they
					// can attach to the given object.
					if (tse.isIntergraphEdge() || tse.isAttachableTo(target))
						tse.connect();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildInAndOutEdges()
		{
			return buildInAndOutEdges(3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildInAndOutEdges(int i)
		{
			TSDLList result = new TSDLList();
			result.addAll(buildInEdges(i));
			result.addAll(buildOutEdges(i));
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildInEdges(int i)
		{
			// Decodes i as bit flags. For example, i=3 gives connected and intergraph edges, i=1
			// gives connected edges only, and i=2 gives intergraph edges only. i=0 sets neither
			// flag, so both conditions hold and it behaves like 3.
			int disconnected = (i & 2) == 0 ? 0 : 1;
			int connected = (i & 1) == 0 ? 0 : 1;
			TSDLList tsdl;
			if ((connected != 0) || (disconnected == 0))
				tsdl = new TSDLList(inEdges());
			else
				tsdl = new TSDLList();
			// The manager is looked up even when only connected edges are requested.
			PrinoVanManager tsgm = getOwnerGraph().getOwnerGraphManager();
			if ((disconnected != 0) || (connected == 0))
			{
				if ((tsgm != null) && (tsgm.queryIntergraph() != null))
				{
					List list = tsgm.intergraphEdges();
					if (!list.isEmpty())
					{
						Iterator edgeIterator = list.iterator();

						while (edgeIterator.hasNext())
						{
							TSEdge tse = (TSEdge)edgeIterator.next();
							// Adds every intergraph edge in the manager whose target is this node.
							if (tse.getTargetNode() == this)
							{
								tsdl.add(tse);
							}
						}
					}
				}
			}
			return tsdl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildIncidentIntergraphEdgeList(bool includeDirect, bool includeAnchored, bool includeHidden, bool includeNested, bool includeMeta)
		{
			int direct = includeDirect ? 1 : 0;
			int meta = includeMeta ? 1 : 0;
			int anchored = includeAnchored ? 1 : 0;
			int hidden = includeHidden ? 1 : 0;
			int nested = includeNested ? 1 : 0;
			ObjectLinkedList result = new ObjectLinkedList();
			// Edges come from one of three sources: the owner graph's manager, else the child
			// graph's manager, else the node's own disconnected list.
			if (getOwnerGraph() != null)
			{
				PrinoVanManager tsgm = getOwnerGraph().getOwnerGraphManager();
				if ((tsgm != null) && (tsgm.queryIntergraph() != null))
				{
					if (!tsgm.intergraphEdges().isEmpty())
					{
						Iterator i = tsgm.intergraphEdges().iterator();

						while (i.hasNext())
						{
							TSEdge tse = (TSEdge)i.next();
							// Invalid edges are skipped before any other test.
							if (!tse.isValid())
								continue;
							// Meta edges are kept only when includeMeta is set.
							if ((meta != 0) || !tse.isMetaEdge())
							{
								TSNode tsn = tse.getSourceNode();
								TSNode tsn1 = tse.getTargetNode();
								int sourceIsThis = tsn == this ? 1 : 0;
								int targetIsThis = tsn1 == this ? 1 : 0;
								// IsAncestorOf marks endpoints that are nested under this node.
								// These checks matter only when neither end is this node.
								int sourceNested = IsAncestorOf(tsn) ? 1 : 0;
								int targetNested = IsAncestorOf(tsn1) ? 1 : 0;
								// Edges touching this node count only when includeDirect is set. An edge
								// is taken if viewable, or under an anchor graph with includeAnchored set,
								// or when includeAnchored and includeHidden are both set.
								if ((sourceIsThis != 0) || (targetIsThis != 0))
								{
									if (direct != 0)
									{
										if (tse.isViewable())
										{
											result.add(tse);
										}
										else if (tse.isUnderAnchorGraph() && (anchored != 0))
										{
											result.add(tse);
										}
										else if ((anchored != 0) && (hidden != 0))
										{
											result.add(tse);
										}
									}
								}
								else if ((sourceNested != 0) || (targetNested != 0))
								{
									// When both ends are nested, the edge also needs
									// includeNested. With one nested end it is tested without
									// includeNested. For example, a viewable edge from a nested
									// node to an outside node is kept even when includeNested is
									// false.
									if ((sourceNested != 0) && (targetNested != 0))
									{
										if (nested != 0)
										{
											if (tse.isViewable())
											{
												result.add(tse);
											}
											else if (tse.isUnderAnchorGraph() && (anchored != 0))
											{
												result.add(tse);
											}
											else if ((anchored != 0) && (hidden != 0))
											{
												result.add(tse);
											}
										}
									}
									else if (tse.isViewable())
									{
										result.add(tse);
									}
									else if (tse.isUnderAnchorGraph() && (anchored != 0))
									{
										result.add(tse);
									}
									else if ((anchored != 0) && (hidden != 0))
									{
										result.add(tse);
									}
								}

							}
						}

					}
				}
			}
			else if (getChildGraph() != null)
			{
				// A node with no owner graph but a child graph uses the child graph's manager. The
				// same direct and nested filtering then applies.
				PrinoVanManager tsgm = getChildGraph().getOwnerGraphManager();
				if ((tsgm != null) && (tsgm.queryIntergraph() != null))
				{
					if (!tsgm.intergraphEdges().isEmpty())
					{
						Iterator i = tsgm.intergraphEdges().iterator();

						while (i.hasNext())
						{
							TSEdge tse = (TSEdge)i.next();
							if (!tse.isValid())
								continue;
							if ((meta != 0) || !tse.isMetaEdge())
							{
								TSNode tsn = tse.getSourceNode();
								TSNode tsn1 = tse.getTargetNode();
								int sourceIsThis = tsn == this ? 1 : 0;
								int targetIsThis = tsn1 == this ? 1 : 0;
								int sourceNested = IsAncestorOf(tsn) ? 1 : 0;
								int targetNested = IsAncestorOf(tsn1) ? 1 : 0;
								if ((sourceIsThis != 0) || (targetIsThis != 0))
								{
									if (direct != 0)
									{
										if (tse.isViewable())
										{
											result.add(tse);
										}
										else if (tse.isUnderAnchorGraph() && (anchored != 0))
										{
											result.add(tse);
										}
										else if ((anchored != 0) && (hidden != 0))
										{
											result.add(tse);
										}
									}
								}
								else if ((sourceNested != 0) || (targetNested != 0))
								{
									if ((sourceNested != 0) && (targetNested != 0))
									{
										if (nested != 0)
										{
											if (tse.isViewable())
											{
												result.add(tse);
											}
											else if (tse.isUnderAnchorGraph() && (anchored != 0))
											{
												result.add(tse);
											}
											else if ((anchored != 0) && (hidden != 0))
											{
												result.add(tse);
											}
										}
									}
									else if (tse.isViewable())
									{
										result.add(tse);
									}
									else if (tse.isUnderAnchorGraph() && (anchored != 0))
									{
										result.add(tse);
									}
									else if ((anchored != 0) && (hidden != 0))
									{
										result.add(tse);
									}
								}
							}
						}

					}
				}
			}
			else
			{
				// No owner or child graph: only direct edges can exist, so nothing is returned
				// unless includeDirect is set.
				if (direct != 0)
				{
					// Scans the node's disconnected list with the same meta, viewable, anchor and
					// hidden tests. There is no isValid check or nesting test in this branch.
					Iterator i = DisconnectedEdgeList.iterator();
					while (i.hasNext())
					{
						TSEdge tse = (TSEdge)i.next();
						if ((meta != 0) || !tse.isMetaEdge())
						{
							if (tse.isViewable())
							{
								result.add(tse);
							}
							else if (tse.isUnderAnchorGraph() && (anchored != 0))
							{
								result.add(tse);
							}
							else if ((anchored != 0) && (hidden != 0))
							{
								result.add(tse);
							}
						}
					}

				}
				return result;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildOutEdges(int i)
		{
			// Same bit decoding as buildInEdges. Here the intergraph edges added are those whose
			// source is this node.
			int disconnected = (i & 2) == 0 ? 0 : 1;
			int connected = (i & 1) == 0 ? 0 : 1;
			TSDLList tsdl;
			if ((connected != 0) || (disconnected == 0))
				tsdl = new TSDLList(outEdges());
			else
				tsdl = new TSDLList();
			PrinoVanManager tsgm = getOwnerGraph().getOwnerGraphManager();
			if ((disconnected != 0) || (connected == 0))
			{
				if ((tsgm != null) && (tsgm.queryIntergraph() != null))
				{
					List list = tsgm.intergraphEdges();
					if (!list.isEmpty())
					{
						Iterator edgeIterator = list.iterator();

						while (edgeIterator.hasNext())
						{
							TSEdge tse = (TSEdge)edgeIterator.next();
							if (tse.getSourceNode() == this)
							{
								tsdl.add(tse);
							}
						}
					}
				}
			}
			return tsdl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void DisposeDisconnectedEdges()
		{
			// The null check lets this run from finalize or onDiscard even if the list was never
			// created.
			if (DisconnectedEdgeList != null)
			{
				// Disposes from a snapshot, so changes dispose makes to DisconnectedEdgeList
				// cannot disturb the loop.
				TSVector tsv = new TSVector(DisconnectedEdgeList);
				Iterator i = tsv.iterator();

				while (i.hasNext())
				{
					TSEdge tse = (TSEdge)i.next();
					tse.dispose();
				}

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void DisconnectAllEdges()
		{
			// Intergraph disconnected edges are handled first, then connected in edges, then
			// connected out edges.
			PruneDisconnectedEdges();
			DisconnectInEdges();
			DisconnectOutEdges();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void DisconnectInEdges()
		{
			// Iterates a copy, since disconnect can move the edge out of InEdgeList through
			// onEdgeBecomesDisconnected.
			ObjectLinkedList edges = new ObjectLinkedList(InEdgeList);
			Iterator i = edges.iterator();

			while (i.hasNext())
			{
				TSEdge tse = (TSEdge)i.next();
				tse.disconnect();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findChildren(List l1, List l2, long l3, bool b)
		{
			int flag = b ? 1 : 0;
			if (getOwnerGraph() != null)
			{
				if ((l1 != null) || (l2 != null))
				{
					// findType is virtual and here returns its argument, so relation 1 reaches
					// FindRelatives unchanged unless a subclass overrides it.
					FindRelatives(findType(1), l1, l2, l3, flag != 0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findNeighbors(List l1, List l2, long l3, bool b)
		{
			int flag = b ? 1 : 0;
			if ((l1 != null) || (l2 != null))
			{
				if (getOwnerGraph() != null)
				{
					// Passes relation 3. This checks the lists before the owner graph, the reverse
					// of findChildren, with the same outcome.
					FindRelatives(findType(3), l1, l2, l3, flag != 0);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findParents(List l1, List l2, long l3, bool b)
		{
			int flag = b ? 1 : 0;
			if (getOwnerGraph() != null)
			{
				if ((l1 != null) || (l2 != null))
				{
					// Passes relation 2 through findType.
					FindRelatives(findType(2), l1, l2, l3, flag != 0);
				}
			}
		}

		public virtual int findType(int i)
		{
			return i;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void DisconnectOutEdges()
		{
			ObjectLinkedList edges = new ObjectLinkedList(OutEdgeList);
			Iterator i = edges.iterator();

			while (i.hasNext())
			{
				TSEdge tse = (TSEdge)i.next();
				tse.disconnect();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void PruneDisconnectedEdges()
		{
			if (DisconnectedEdgeList.size() > 0)
			{
				// Entries are removed from the snapshot only, so non-intergraph edges stay in
				// DisconnectedEdgeList untouched. Only the intergraph edges left in the snapshot
				// get disconnect called.
				TSVector tsv = new TSVector(DisconnectedEdgeList);
				Iterator i = tsv.iterator();

				while (i.hasNext())
				{
					TSEdge tse = (TSEdge)i.next();
					if (tse.isIntergraphEdge() == false)
						i.remove();
				}

				i = tsv.iterator();

				while (i.hasNext())
				{
					TSEdge tse = (TSEdge)i.next();
					tse.disconnect();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator inAndOutEdgeIterator()
		{
			return new InAndOutEdgeIterator(this);
		}

		public virtual bool isPathNode()
		{
			// Base nodes are not path nodes, so every edge-list mutator here accepts only edges
			// whose isPathEdge is false.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void resetMembersToDefault()
		{
			base.resetMembersToDefault();
			// Replaces the lists with new empty ones of capacity InitialEdgeListCapacity. The
			// edges in the old lists are not notified.
			InEdgeList = new TSArrayList(InitialEdgeListCapacity);
			OutEdgeList = new TSArrayList(InitialEdgeListCapacity);
			DisconnectedEdgeList = new TSArrayList(InitialEdgeListCapacity);
			Visited = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getAttributeString()
		{
			string str = base.getAttributeString();
			// Sizes the builder to the base text plus 64 characters, or to 64 when the base text
			// is null, then appends the three degree lines.
			StringBuilder sb = new StringBuilder(str == null ? 64 : str.Length + 64);
			sb.append(str);
			sb.append(TSSystem.eol);
			sb.append("\tindegree = ");
			sb.append(inDegree());
			sb.append(TSSystem.eol);
			sb.append("\toutdegree = ");
			sb.append(outDegree());
			sb.append(TSSystem.eol);
			sb.append("\tdisconnecteddegree = ");
			sb.append(DisconnectedEdgeList.size());
			return sb.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List buildIncidentIntergraphEdgeList(bool includeDirect, bool includeAnchored, bool includeNested, bool includeMeta)
		{
			// includeAnchored is passed twice, so anchored and hidden are always equal in this overload.
			return buildIncidentIntergraphEdgeList(
				includeDirect, 
				includeAnchored, 
				includeAnchored, 
				includeNested, 
				includeMeta);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildInEdges()
		{
			return buildInEdges(3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List buildOutEdges()
		{
			return buildOutEdges(3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getAllIncidentEdges()
		{
			// Collects intergraph edges touching this node by walking the manager's list cell by
			// cell. This casts the list to TSDLList.
			PrinoVanManager tsgm = getOwnerGraphManager();
			object obj;
			if (tsgm.numberOfIntergraphEdges() > 0)
			{
				obj = new TSArrayList();
				TSDListCell cell = ((TSDLList)tsgm.intergraphEdges()).firstCell();

				while (cell != null)
				{
					TSEdge tse = (TSEdge)cell.getObject();
					if ((tse.getSourceNode() == this) || (tse.getTargetNode() == this))
					{
						((TSArrayList)obj).add(tse);
					}
					cell = cell.getNext();
				}

			}
			else
			{
				// With no intergraph edges, a shared empty list stands in, so nothing extra is
				// allocated.
				obj = Collections.EMPTY_LIST;
			}
			// Capacity is the exact total. For example, 2 in, 1 out and 1 matching intergraph edge
			// gives 4. The order is in edges, then out edges, then intergraph edges.
			TSArrayList arraylist = new TSArrayList(degree() + ((List)obj).size());
			arraylist.addAll(inEdges());
			arraylist.addAll(outEdges());
			arraylist.addAll((Collection)obj);
			return arraylist;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List buildInOutEdges()
		{
			return buildInAndOutEdges();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual List buildInOutEdges(int i)
		{
			return buildInAndOutEdges(i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findChildren(List l1, List l2, long l3)
		{
			findChildren(l1, l2, l3, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findParents(List l1, List l2, long l3)
		{
			findParents(l1, l2, l3, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void findNeighbors(List l1, List l2, long l3)
		{
			findNeighbors(l1, l2, l3, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setChildGraph(PrinoVan tsg)
		{
			// The old child graph is read before base.setChildGraph so the event can report both
			// values.
			PrinoVan oldChildGraph = getChildGraph();
			base.setChildGraph(tsg);
			long eventType;
			// Event type 32768 is used when the child graph is cleared and 8192 when one is set.
			// Nothing fires if the child graph did not change.
			if (getChildGraph() == null)
			{
				eventType = 32768L;
			}
			else
			{
				eventType = 8192L;
			}
			PrinoVan ownerGraph = getOwnerGraph();
			if ((ownerGraph != null) && ownerGraph.isFiringEvents() && (oldChildGraph != getChildGraph()))
			{
				ownerGraph.fireEvent(new PrinoVanChangeEvent(eventType, new PrinoVanChangeEventData(this, oldChildGraph, getChildGraph())));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		protected internal override void finalize()
		{
			// Only an unowned node disposes its disconnected edges when finalized.
			if (!isOwned())
			{
				DisposeDisconnectedEdges();
			}
			base.finalize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dispose()
		{
			// An owned node is discarded through its owner, cast to PrinoVan. An unowned node that
			// is not yet discarded runs onDiscard directly with its owner, which may be null.
			if (isOwned())
			{
				((PrinoVan)getOwner()).discard(this);
			}
			else if (!isDiscarded())
			{
				onDiscard(getOwner());
			}
		}

		internal virtual void OnPeerNodeChanged(TSNode tsn)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSNode adjacentNode()
		{
			// Prefers the target of the first out edge, then the source of the first in edge. A
			// self-loop returns this node, and a node with no connected edges returns null.
			if (outDegree() > 0)
			{
				return outEdge().getTargetNode();
			}
			if (inDegree() > 0)
			{
				return inEdge().getSourceNode();
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge disconnectedInEdge()
		{
			TSEdge tse = null;
			Iterator i = disconnectedEdges().iterator();

			// tse is reset to null for edges that do not target this node, so the loop stops at
			// the first edge that does, or returns null.
			while (i.hasNext() && (tse == null))
			{
				tse = (TSEdge)i.next();
				if (tse.getTargetNode() != this)
				{
					tse = null;
				}
			}

			return tse;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual TSEdge disconnectedOutEdge()
		{
			TSEdge tse = null;
			Iterator i = disconnectedEdges().iterator();

			// Same search as disconnectedInEdge, matching on the source node instead.
			while (i.hasNext() && (tse == null))
			{
				tse = (TSEdge)i.next();
				if (tse.getSourceNode() != this)
				{
					tse = null;
				}
			}

			return tse;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void markIncidentEdgesTraversed(bool b, int direction, int edgeKind)
		{
			int flag = b ? 1 : 0;
			// direction picks in (1), out (2) or both (3) and edgeKind picks connected (1), disconnected
			// (2) or all (3), matching the constants above. Other values mark nothing.
			int markIn = (direction == IN_EDGES) || (direction == IN_AND_OUT_EDGES) ? 1 : 0;
			int markOut = (direction == OUT_EDGES) || (direction == IN_AND_OUT_EDGES) ? 1 : 0;
			if ((edgeKind == CONNECTED_EDGES) || (edgeKind == ALL_EDGES))
			{
				if (markIn != 0)
				{
					Iterator i = InEdgeList.iterator();
					while (i.hasNext())
					{
						((TSEdge)i.next()).setTraversed(flag != 0);
					}
				}
				if (markOut != 0)
				{
					Iterator it = OutEdgeList.iterator();

					while (it.hasNext())
					{
						((TSEdge)it.next()).setTraversed(flag != 0);
					}
				}
			}
			if ((edgeKind == DISCONNECTED_EDGES) || (edgeKind == ALL_EDGES))
			{
				Iterator it = DisconnectedEdgeList.iterator();
				while (it.hasNext())
				{
					TSEdge tse = (TSEdge)it.next();
					// The two ends of a disconnected edge are checked separately, so an edge is
					// marked when its matching end fits the requested direction.
					if ((tse.getTargetNode() == this) && (markIn != 0))
					{
						tse.setTraversed(flag != 0);
					}
					if (tse.getSourceNode() == this)
					{
						if (markOut != 0)
						{
							tse.setTraversed(flag != 0);
						}
					}
				}

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public virtual Iterator inOutEdgeIterator()
		{
			return inAndOutEdgeIterator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator adjacentNodeIterator()
		{
			return new AdjacentNodeIterator(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setAttribute(string str, object obj)
		{
			// The old value comes from base.getAttributeValue. An equal new value leaves the
			// attribute unchanged and fires no event.
			object oldValue = base.getAttributeValue(str);
			if (!TSSystem.equals(oldValue, obj))
			{
				base.setAttribute(str, obj);
				PrinoVan tsg = getOwnerGraph();
				if ((tsg != null) && tsg.isFiringEvents())
				{
					// The event carries name-value pairs for the old and new value under the same
					// attribute name.
					tsg.fireEvent(new PrinoVanChangeEvent(262144L, new PrinoVanChangeEventData(this, new TSNameValuePair(str, oldValue), new TSNameValuePair(str, obj))));
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object removeAttribute(string str)
		{
			PrinoVan tsg = getOwnerGraph();
			// While events fire, removal is reported only when a non-null value was removed. The
			// removed value goes in the old pair and null in the new pair.
			if ((tsg != null) && tsg.isFiringEvents())
			{
				object obj = base.removeAttribute(str);
				if (obj != null)
				{
					tsg.fireEvent(new PrinoVanChangeEvent(262144L, new PrinoVanChangeEventData(this, new TSNameValuePair(str, obj), new TSNameValuePair(str, null))));
				}
				return obj;
			}
			return base.removeAttribute(str);
		}

		public override string getTypeObjectKey()
		{
			return "node";
		}

		static TSNode()
		{
			// Base member statics are set up before this class's edge-list capacity is assigned.
			PrinoVanMember.InitializeMemberStatics();
			InitialEdgeListCapacity = 3;
		}

		[IKVM.Attributes.HideFromJavaAttribute]
		protected TSNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
