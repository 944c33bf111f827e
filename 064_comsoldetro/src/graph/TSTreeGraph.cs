/*
 * A graph whose nodes form a forest joined by TSTreeEdge links. checkInvariants starts at each
 * root, walks the out-edges recursively and marks every node it reaches, then clears all visited
 * flags. copy empties the current topology before it copies.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using System;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;

namespace com.soldetro.graph
{
	[SourceFile(null)]
	[Serializable]
	public class TSTreeGraph : PrinoVan
	{
		private const long serialVersionUID = 1559446702841209672L;

		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Collects the nodes whose isRoot is true into a new list, which is empty for an empty
		/// graph.
		/// </summary>
		internal virtual List GetRootNodes()
		{
			TSDList roots = new TSDList();
			Iterator iterator = nodes().iterator();
			while (iterator.hasNext())
			{
				TSNode node = (TSNode)iterator.next();
				if (node.isRoot())
				{
					roots.add(node);
				}
			}
			return roots;
		}

		/// <summary>
		/// Marks tsn and every node below it as visited; the recursion is as deep as the tree.
		/// </summary>
		public virtual void checkTreeInvariant(TSNode tsn)
		{
			tsn.setVisited(true);
			Iterator iterator = tsn.outEdges().iterator();
			while (iterator.hasNext())
			{
				TSEdge edge = (TSEdge)iterator.next();
				checkTreeInvariant(edge.getTargetNode());
			}
		}

		public TSTreeGraph()
		{
			GC.KeepAlive(this);
		}

		[Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void finalize()
		{
			base.finalize();
		}

		public override void copy(object obj, bool b)
		{
			// Emptied first so the copied nodes and edges do not mix with the existing ones.
			emptyTopology();
			base.copy(obj, b);
		}

		protected internal override TSEdge newEdge(int i)
		{
			return new TSTreeEdge();
		}

		public override void checkInvariants()
		{
			Iterator iterator = GetRootNodes().iterator();
			while (iterator.hasNext())
			{
				checkTreeInvariant((TSNode)iterator.next());
			}
			// Resets the flags so later traversals that use them start from false.
			setAllNodesVisited(false);
		}

		[HideFromJava]
		static TSTreeGraph()
		{
			PrinoVan.InitializeStatics2();
		}

		[HideFromJava]
		protected TSTreeGraph(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
