using System;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.util;
using java.util;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace com.soldetro.dotnet
{
	/// <summary>
	///  A constraint that applies to a list of nodes.
	///  </summary>
	[Serializable]
	[SourceFile(null), Implements(new string[] {
	"com.soldetro.service.TSHasNodeListConstraint"
	})]
	public class NodeListConstraint : com.soldetro.service.TSConstraint, com.soldetro.service.TSHasNodeListConstraint
	{
		/// <summary>
		///  Returns the type of this constraint.
		///  </summary>
		///  <returns>
		///  The type of this constraint.
		///  </returns>
		public virtual int GetMode()
		{
			// Holds whatever was last passed to SetMode; a new constraint starts at 0, which
			// checkValidity treats as invalid until a mode of 1, 2 or 3 is set.
			return type;
		}

		/// <summary>
		///  Returns the nodes that are constrained by this constraint.
		///  </summary>
		///  <returns>
		///  A list of constrained nodes.
		///  </returns>
		public virtual List getNodeList()
		{
			return nodeList;
		}

		/// <summary>
		///  The constructor.
		///  </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeListConstraint()
			: base()
		{
			this.type = 0;
			// The list starts empty rather than null, so addNode, containsNode and isEmpty work at
			// once; SetNodeList can later replace it, including with null.
			this.nodeList = new TSArrayList();
		}

		/// <summary>
		///  Set the type of this constraint.
		///  </summary>
		///  <param name="i">
		///  The type of this constraint.
		///  </param>
		public virtual void SetMode(int i)
		{
			type = i;
		}

		/// <summary>
		///  The node is discarded.
		///  </summary>
		///  <param name="tsn">
		///  The node being discarded.
		///  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeDiscarded(TSNode tsn)
		{
			// Removes only the first occurrence, so a node added twice stays in the list once
			// after one call.
			nodeList.remove(tsn);
		}

		/// <summary>
		///  Returns true if the node list contains the given
		///  node, or false otherwise.
		///  </summary>
		///  <param name="tsn">
		///  The TSNode being checked for.
		///  </param>
		///  <returns>
		///  True if the node list contains the given node,
		///  or false otherwise.
		///  </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool containsNode(TSNode tsn)
		{
			return nodeList.contains(tsn);
		}

		/// <summary>
		///  Set the list of nodes owned by this constraint.
		///  @param l The node list.
		///  </summary>
		public virtual void SetNodeList(List l)
		{
			// The given list is stored as is, not copied, so later changes by the caller show up
			// in this constraint.
			nodeList = l;
		}

		/// <summary>
		///  Add a node to the nodes owned by this constraint.
		///  @param tsn The node added.
		///  </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNode(TSNode tsn)
		{
			nodeList.add(tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addNode(int i, TSNode tsn)
		{
			// Inserts at position i; the list itself rejects an index below 0 or above its current
			// size.
			nodeList.add(i, tsn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool BelongsToGraph(PrinoVan tsg)
		{
			// Only modes 1, 2 and 3 are checked against the graph; any other mode counts as
			// belonging to every graph.
			if (type == 1 || type == 2 || type == 3)
			{
				Iterator it;
				if (nodeList == null)
				{
					// A null list holds no nodes that could be in another graph, so it passes
					// here, although checkValidity rejects it.
					return true;
				}
				for (it = nodeList.iterator(); it.hasNext(); )
				{
					TSNode tsn = (TSNode)it.next();
					// Every node must be owned and owned by exactly tsg; one stray node makes the
					// whole constraint fail.
					if (!tsn.isOwned() || tsn.getOwnerGraph() != tsg)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		///  Indicates whether the constraint is defined properly with valid data.
		///  </summary>
		///  <returns>
		///  True if the constraint is defined properly with valid data.
		///  </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool checkValidity()
		{
			bool flag = true;
			// Modes other than 1, 2 and 3 are always invalid, whatever the list holds.
			if (type == 1 || type == 2 || type == 3)
			{
				Iterator it;
				if (nodeList == null)
				{
					flag = false;
				}
				else
				{
					// The first owned node fixes the graph that all later nodes must share; an
					// empty list stays valid.
					PrinoVan graph = null;
					for (it = nodeList.iterator(); it.hasNext(); )
					{
						TSNode tsn = (TSNode)it.next();
						// The loop keeps going after a failure, and graph then follows the failing
						// node, but flag never returns to true.
						if (!tsn.isOwned() || graph != null && tsn.getOwnerGraph() != graph)
						{
							flag = false;
						}
						else
						{
							graph = tsn.getOwnerGraph();
						}
					}
				}
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		///  Remove a node from the nodes owned by this constraint.
		///  @param tsn The node removed.
		///  </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeNode(TSNode tsn)
		{
			// Removing a node and having it discarded do the same thing here, so a change to one
			// should be made to both.
			onNodeDiscarded(tsn);
		}

		/// <summary>
		///  Returns true if this node list constraint is deemed empty,
		///  false otherwise.
		///  </summary>
		///  <returns>
		///  True if this node list constraint is deemed empty,
		///  false otherwise.
		///  </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			// Throws if the list was set to null through SetNodeList.
			return nodeList.isEmpty();
		}

		/// <summary>
		///  This method is called when a node in the node list
		///  is removed.
		///  </summary>
		///  <param name="tsn">
		///  The node removed.
		///  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeRemoved(TSNode tsn)
		{
			nodeList.remove(tsn);
		}

		/// <summary>
		///  Process a node inserted into a node list.
		///  </summary>
		///  <param name="tsn">
		///  The node that has just been inserted into a node list.
		///  </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void onNodeInserted(TSNode tsn)
		{
			// Duplicates are not checked, so inserting a node already in the list stores it twice.
			nodeList.add(tsn);
		}

		/// <summary>
		///  Returns a clone of this constraint.  The clone will not reference
		///  the nodes of the original constraint.
		///  </summary>
		///  <returns>
		///  A clone of this constraint.
		///  </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override TSConstraint cloneWithAttributes()
		{
			// Only priority and mode are copied; the clone starts with an empty list of its own.
			NodeListConstraint tsalignmentconstraint = new NodeListConstraint();
			tsalignmentconstraint.setPriority(getPriority());
			tsalignmentconstraint.SetMode(GetMode());
			return tsalignmentconstraint;
		}

		/// <summary>
		///  Creates a new type instance by deserializing an instance from a stream.
		///  </summary>
		///  <param name="info"> The information and data needed to serialize the type instance.
		///  </param>
		///  <param name="context"> Description of the source and destination of a given serialized stream.
		///  </param>
		[HideFromJava]
		protected NodeListConstraint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		private int type;

		private List nodeList;

		// Keeps the serialized form of this class compatible across builds; changing it breaks
		// reading existing streams.
		private const long serialVersionUID = 4800555291528724895L;
	}
}
