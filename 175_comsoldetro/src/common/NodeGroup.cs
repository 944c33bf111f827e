/*
 * Holds the chains of one group, along with a capacity fixed at construction and an index that
 * stays 0 until SetIndex is called. Adding a chain here does not add this group to the chain's own
 * Groups, and AddChain returns whatever the list's add reports.
 */
using System;
using System.Runtime.CompilerServices;

using java.io;
using Object = System.Object;

using TSNoDuplicateList = com.soldetro.util.TSNoDuplicateList;

namespace com.soldetro.common
{
public class NodeGroup : java.lang.Object {
	private int capacity;

	private int index;

	private java.util.List chains;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal NodeGroup(int i) {
		chains = (java.util.List) (new TSNoDuplicateList());

		capacity = i;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public bool AddChain(Chain chain) {
		return chains.add(chain);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public void RemoveChain(Chain chain) {
		chains.remove(chain);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public java.util.List GetChains() {
		return chains;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public int ChainCount() {
		return chains.size();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public int GetIndex() {
		return index;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual public void SetIndex(int i) {
		index = i;
	}

	/// <summary>
	/// There is no setter, so the capacity keeps the constructor's value. It is readable only from
	/// subclasses and this assembly.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	virtual protected internal int GetCapacity() {
		return capacity;
	}
}
}
