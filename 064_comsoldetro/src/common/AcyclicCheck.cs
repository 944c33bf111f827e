using System.Runtime.CompilerServices;
using com.soldetro.graph;
using com.soldetro.util;
using java.lang;

namespace com.soldetro.common
{
	/// <summary>
	/// Holds the result of an acyclicity check: whether the graph is acyclic, the
	/// visited nodes in order, and a number stored with each node.
	/// </summary>
	public class AcyclicCheck : DescribedBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AcyclicCheck(int capacity)
		{
			// Capacity presizes both the node number map and the visited node list.
			Initialize(capacity);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(int capacity)
		{
			nodeNumbers = new com.soldetro.util.TSHashMap(capacity);
			nodeList = new com.soldetro.util.TSArrayList(capacity);
			// A graph counts as acyclic until the check calls SetAcyclic with false.
			acyclic = true;
		}

		/// <summary>
		/// Default Constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AcyclicCheck()
			: this(16)
		{
		}

		/// <summary>
		/// Returns whether the checked graph is acyclic.
		/// </summary>
		public virtual bool IsAcyclic() => acyclic;

		/// <summary>
		/// Returns the number stored with the given node, or 0 if there is none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetNodeNumber(TSNode tsn)
		{
			// Looks the node up by the map's key equality; an unrecorded node yields null.
			java.lang.Integer integer = (java.lang.Integer)nodeNumbers.@get((object)tsn);
			if (integer != null)
			{
				return integer.intValue();
			}
			// A missing node also returns 0, so a stored 0 cannot be told apart from no entry.
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void SetNodeNumber(TSNode node, int id)
		{
			// Setting a number again for the same node replaces the earlier one.
			nodeNumbers.put(node, new java.lang.Integer(id));
		}

		/// <summary>
		/// Sets whether or not the checked graph is acyclic.
		/// </summary>
		internal virtual void SetAcyclic(bool unaffected)
		{
			int num = (unaffected ? 1 : 0);
			acyclic = num != 0;
		}

		/// <summary>
		/// Returns the list of nodes held by this result.
		/// </summary>
		public virtual java.util.List GetNodeList() => nodeList;

		/// <summary>
		/// Resets the class to its initial state so that it can be reused.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void Reset()
		{
			// Restores the starting acyclic state and empties both collections so that a later
			// check starts clean.
			acyclic = true;
			nodeList.clear();
			nodeNumbers.clear();
		}

		/// <exclude/>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string GetDataName()
		{
			// A null node list is reported as zero nodes.
			int num;
			if (nodeList != null)
			{
				num = nodeList.size();
			}
			else
			{
				num = 0;
			}
			return new StringBuilder().append("\tnode list has ").append(num).append(" nodes")
				.append(com.soldetro.util.TSSystem.eol)
				.append("\tacyclic = ")
				.append(acyclic)
				.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ReleaseResources()
		{
			// Only the number map is cleared here; the node list is left for the base class and
			// callers.
			if (nodeNumbers != null)
			{
				nodeNumbers.clear();
			}
			base.ReleaseResources();
		}

		private java.util.List nodeList;

		private bool acyclic;

		private java.util.Map nodeNumbers;
	}
}
