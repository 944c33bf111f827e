/*
 * Yields the path nodes lying between a drawing edge's source edge and its target edge, in order
 * from the source side. It starts at the source edge's target node and, on each call to next,
 * moves to the target of that node's out edge. It stops once that out edge is the target edge, or
 * when a node has no out edge.
 */
namespace com.soldetro.drawing
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.util.Iterator" })]
	internal class TSPathNodeIterator : global::java.lang.Object, global::java.util.Iterator
	{
		internal TSPNode NextNode;
		internal TSDEdge PathEdge;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPathNodeIterator(TSDEdge edge)
		{
			Initialize(edge);
		}

		public virtual bool hasNext()
		{
			return ((object)NextNode == null) ? false : true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void Initialize(TSDEdge edge)
		{
			// With one path edge or none there are no intermediate path nodes, so the iteration is
			// empty.
			if ((object)edge == null || edge.numberOfPathEdges() <= 1)
			{
				NextNode = null;
			}
			else
			{
				// Example: source edge e1 to p1, then e2 to p2, then target edge e3. Iteration
				// starts at p1; p1's out edge e2 is not the target, so the next node is p2; p2's
				// out edge is e3, so iteration ends after p2.
				com.soldetro.graph.TSNode firstNode = edge.getSourceEdge().getTargetNode();
				if (firstNode is TSPNode)
				{
					NextNode = (TSPNode)firstNode;
				}
				else
				{
					NextNode = null;
				}
			}
			this.PathEdge = edge;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPathNodeIterator()
			: this(default(TSDEdge))
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object next()
		{
			if (!hasNext())
			{
				throw new global::java.util.NoSuchElementException();
			}
			TSPNode result = NextNode;
			if (NextNode.hasOutEdge())
			{
				TSPEdge outEdge = NextNode.getOutEdge();
				if ((object)outEdge != (object)PathEdge.getTargetEdge())
				{
					// Edges before the target edge are expected to end at path nodes, as this cast
					// requires.
					NextNode = (TSPNode)outEdge.getTargetNode();
				}
				else
				{
					NextNode = null;
				}
			}
			else
			{
				NextNode = null;
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void remove()
		{
			string message = "Operation not supported";
			throw new global::java.lang.RuntimeException(message);
		}
	}
}
