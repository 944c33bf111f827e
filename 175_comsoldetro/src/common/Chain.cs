/*
 * Holds an ordered run of OrientedSegment nodes that starts from the node given to the
 * constructor. It also keeps the NodeGroup objects the chain belongs to, a pending collection,
 * ClusterEdge connections keyed by other chains, and a map from groups to owning chains. Groups
 * and owners are kept apart: AddGroup and RemoveGroup touch only the group collection, while
 * SetOwner, SetOwners and RemoveOwners touch only the owner map, so callers must keep the two in
 * step.
 */
using System.Runtime.CompilerServices;

using TSNoDuplicateList = com.soldetro.util.TSNoDuplicateList;
using TSHashMap = com.soldetro.util.TSHashMap;
using java.io;

namespace com.soldetro.common
{
public class Chain : java.lang.Object {
	internal EdgeList NodeSequence;

	internal java.util.Collection Groups;

	internal java.util.Collection Pending;

	internal java.util.Map Connections;

	private java.util.Map owners;

	/// <summary>
	/// Returns true as soon as any group of the smaller chain is found among the other chain's
	/// groups, so two chains sharing one group give true. When this chain has more groups, the call
	/// is repeated from the other side. Equal sizes never swap, so the recursion goes at most one
	/// level deep. Empty group collections give false.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public bool IsSubsetOf(Chain other) {
		int found = 0;
		if (Groups.size() > other.Groups.size()) {
			found = other.IsSubsetOf(this) ? 1 : 0;
		} else {
			java.util.Iterator it = Groups.iterator();
			while (it.hasNext() && found == 0) {
				found = other.Groups.contains(it.next()) ? 1 : 0;
			}
		}
		return found != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public OrientedSegment GetLastNode() {
		return (OrientedSegment) NodeSequence.getLast();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal Chain(OrientedSegment first) {
		Groups = (java.util.Collection) (new TSNoDuplicateList());
		NodeSequence = (EdgeList) (new NodeList());
		Pending = (java.util.Collection) (new TSNoDuplicateList());
		Connections = (java.util.Map) (new TSHashMap());
		owners = (java.util.Map) (new TSHashMap());
		NodeSequence.addFirst(first);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public int NodeCount() {
		return NodeSequence.size();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public OrientedSegment GetFirstNode() {
		return (OrientedSegment) NodeSequence.getFirst();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool AddGroup(NodeGroup group) {
		return Groups.add(group);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool RemoveGroup(NodeGroup group) {
		return Groups.remove(group);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void RemoveOwners(java.util.Collection groups) {
		java.util.Iterator it = groups.iterator();
		while (it.hasNext()) {
			owners.remove(it.next());
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void SetOwners(java.util.Collection groups, Chain owner) {
		java.util.Iterator it = groups.iterator();
		while (it.hasNext()) {
			NodeGroup group = (NodeGroup) it.next();
			owners.put(group, owner);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void SetOwner(NodeGroup group, Chain owner) {
		owners.put(group, owner);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public java.util.Iterator GetGroupIterator(Chain other) {
		return other.Groups.iterator();
	}

	/// <summary>
	/// Walks the given iterator and returns the owner this chain recorded for the first element
	/// that has one, or null when none does. The iterator is left advanced past that element.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public Chain FindOwner(java.util.Iterator it) {
		while (it.hasNext()) {
			Chain owner = (Chain) owners.get(it.next());
			if (owner != null) {
				return owner;
			}
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public bool HasTerminalEnd() {
		return GetLastNode().IsXDominant();
	}

	virtual public java.util.Collection GetPending() {
		return Pending;
	}

	virtual public java.util.List GetNodeSequence() {
		return NodeSequence;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public ClusterEdge GetConnection(Chain other) {
		return (ClusterEdge) Connections.get(other);
	}
}
}
