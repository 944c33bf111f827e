using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Settings of a simple-path search: those of a path search (start, finish, direction, node
	/// and edge costs) plus edge lengths, the hop bounds, how many paths to keep per hop count and
	/// the sort criterion.
	/// </summary>
	public class SimplePathSettings : PathSearchSettings
	{
		private readonly java.util.Map edgeLengths = new TSHashMap();

		private int minHops;

		private int maxHops;

		private int pathsPerHopCount;

		private int sortCriteria;

		public SimplePathSettings(PrinoVan graph) : base(graph)
		{
		}

		public virtual void SetEdgeLength(TSEdge edge, int length)
		{
			edgeLengths.put(edge, new java.lang.Integer(length));
		}

		/// <summary>Edges never given a length count 0.</summary>
		public virtual int GetEdgeLength(TSEdge edge)
		{
			java.lang.Integer length = (java.lang.Integer)edgeLengths.get(edge);
			return length == null ? 0 : length.intValue();
		}

		public virtual void SetMinHops(int hops)
		{
			minHops = hops;
		}

		public virtual int GetMinHops()
		{
			return minHops;
		}

		/// <summary>0 or less means no upper bound.</summary>
		public virtual void SetMaxHops(int hops)
		{
			maxHops = hops;
		}

		public virtual int GetMaxHops()
		{
			return maxHops;
		}

		/// <summary>0 or less keeps every path of a hop count.</summary>
		public virtual void SetPathsPerHopCount(int count)
		{
			pathsPerHopCount = count;
		}

		public virtual int GetPathsPerHopCount()
		{
			return pathsPerHopCount;
		}

		/// <summary>
		/// 0 orders the paths by cost, 1 by length, 2 by hop count; ties go by cost, then length.
		/// </summary>
		public virtual void SetSortCriteria(int criteria)
		{
			sortCriteria = criteria;
		}

		public virtual int GetSortCriteria()
		{
			return sortCriteria;
		}

		public override void Clear()
		{
			base.Clear();
			edgeLengths.clear();
		}
	}

	/// <summary>One path found: its edges from start to finish, its cost and its length.</summary>
	public class SimplePath : java.lang.Object
	{
		private readonly java.util.List edges;

		private readonly int cost;

		private readonly int length;

		public SimplePath(java.util.List edges, int cost, int length)
		{
			this.edges = edges;
			this.cost = cost;
			this.length = length;
		}

		public virtual java.util.List GetEdges()
		{
			return edges;
		}

		public virtual int GetCost()
		{
			return cost;
		}

		public virtual int GetLength()
		{
			return length;
		}

		public virtual int GetHops()
		{
			return edges.size();
		}
	}

	/// <summary>The paths a simple-path search found, in the order the sort criterion gives.</summary>
	public class SimplePathResult : DescribedBase
	{
		private readonly java.util.List paths = new TSArrayList();

		public SimplePathResult()
		{
		}

		public virtual bool IsFound()
		{
			return !paths.isEmpty();
		}

		public virtual java.util.List GetPaths()
		{
			return paths;
		}

		public virtual int GetPathCount()
		{
			return paths.size();
		}

		public override void Clear()
		{
			base.Clear();
			paths.clear();
		}
	}

	/// <summary>
	/// Lists the simple paths (no node twice) from the start to the finish node of a
	/// SimplePathSettings whose hop count lies within the bounds. A path's cost is the sum of its
	/// edge costs and of the costs of its nodes after the start node; its length the sum of its
	/// edge lengths. Of each hop count the best paths by the sort criterion are kept.
	/// </summary>
	public class SimplePathSearch : GraphProcessor
	{
		private SimplePathSettings settings;

		private java.util.List found;

		private java.util.Set onPath;

		private java.util.List edgeStack;

		/// <summary>
		/// 0 means ready; 1 no owner, 3 no parent owner, 8 or 9 no start or finish node, 5 or 6 a
		/// start or finish node not in the searched graph.
		/// </summary>
		protected internal override int GetStatus()
		{
			if (GetOwner() == null)
			{
				return 1;
			}
			if (GetParentOwner() == null)
			{
				return 3;
			}
			SimplePathSettings owner = (SimplePathSettings)GetOwner();
			if (owner.GetStartNode() == null)
			{
				return 8;
			}
			if (owner.GetStartNode().getOwnerGraph() != owner.GetGraph())
			{
				return 5;
			}
			if (owner.GetFinishNode() == null)
			{
				return 9;
			}
			if (owner.GetFinishNode().getOwnerGraph() != owner.GetGraph())
			{
				return 6;
			}
			return 0;
		}

		protected internal override void Prepare()
		{
			((SimplePathResult)GetParentOwner()).Clear();
		}

		protected internal override int Compute()
		{
			settings = (SimplePathSettings)GetOwner();
			found = new TSArrayList();
			onPath = new ObjectHashSet();
			edgeStack = new TSArrayList();
			onPath.add(settings.GetStartNode());
			Extend(settings.GetStartNode(), 0, 0);
			SimplePathResult result = (SimplePathResult)GetParentOwner();
			java.util.Collections.sort(found, new ByCriteria(settings.GetSortCriteria()));
			java.util.Map kept = new TSHashMap();
			java.util.Iterator iterator = found.iterator();
			while (iterator.hasNext())
			{
				SimplePath path = (SimplePath)iterator.next();
				java.lang.Integer hops = new java.lang.Integer(path.GetHops());
				java.lang.Integer count = (java.lang.Integer)kept.get(hops);
				int number = count == null ? 0 : count.intValue();
				if (settings.GetPathsPerHopCount() <= 0 || number < settings.GetPathsPerHopCount())
				{
					kept.put(hops, new java.lang.Integer(number + 1));
					result.GetPaths().add(path);
				}
			}
			return 0;
		}

		protected internal override void Finish()
		{
			settings = null;
			found = null;
			onPath = null;
			edgeStack = null;
		}

		private void Extend(TSNode node, int cost, int length)
		{
			int hops = edgeStack.size();
			if (node == settings.GetFinishNode())
			{
				if (hops >= settings.GetMinHops())
				{
					found.add(new SimplePath(new TSArrayList(edgeStack), cost, length));
				}
				return;
			}
			if (settings.GetMaxHops() > 0 && hops >= settings.GetMaxHops())
			{
				return;
			}
			java.util.Iterator iterator = node.outEdges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				Step(edge, edge.getTargetNode(), cost, length);
			}
			iterator = node.inEdges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				if (settings.IsUndirected() || settings.GetEdgeFlag(edge))
				{
					Step(edge, edge.getSourceNode(), cost, length);
				}
			}
		}

		private void Step(TSEdge edge, TSNode next, int cost, int length)
		{
			if (!onPath.contains(next))
			{
				onPath.add(next);
				edgeStack.add(edge);
				Extend(next, cost + settings.GetEdgeValue(edge) + settings.GetNodeValue(next), length + settings.GetEdgeLength(edge));
				edgeStack.remove(edgeStack.size() - 1);
				onPath.remove(next);
			}
		}

		/// <summary>
		/// Orders paths by the criterion (0 cost, 1 length, 2 hop count), then by cost, length and
		/// hop count.
		/// </summary>
		private sealed class ByCriteria : java.lang.Object, java.util.Comparator
		{
			private readonly int criteria;

			internal ByCriteria(int criteria)
			{
				this.criteria = criteria;
			}

			public int compare(object first, object second)
			{
				SimplePath a = (SimplePath)first;
				SimplePath b = (SimplePath)second;
				int result = criteria == 1 ? a.GetLength().CompareTo(b.GetLength()) : criteria == 2 ? a.GetHops().CompareTo(b.GetHops()) : 0;
				if (result == 0)
				{
					result = a.GetCost().CompareTo(b.GetCost());
				}
				if (result == 0)
				{
					result = a.GetLength().CompareTo(b.GetLength());
				}
				if (result == 0)
				{
					result = a.GetHops().CompareTo(b.GetHops());
				}
				return result;
			}

			bool java.util.Comparator.equals(object other)
			{
				return java.lang.Object.instancehelper_equals(this, other);
			}
		}
	}
}
