/*
 * Walks the chain of path edges that make up a drawing edge, starting at its source edge and
 * following each path node's out edge until the drawing edge's target edge has been returned.
 * Initialize sets the start point, next advances along the chain, and remove is not supported.
 */
namespace com.soldetro.drawing
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.util.Iterator" })]
	internal class TSPathEdgeIterator : global::java.lang.Object, global::java.util.Iterator
	{
		// The edge that next will return; null means the iteration is over.
		internal TSPEdge NextEdge;
		internal TSDEdge PathEdge;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSPathEdgeIterator(TSDEdge edge)
		{
			Initialize(edge);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool hasNext()
		{
			// Reports an edge whenever next would still return one, whether or not it is valid.
			return ((object)NextEdge == null) ? false : true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object next()
		{
			if ((object)NextEdge == null)
			{
				throw new global::java.util.NoSuchElementException();
			}
			TSPEdge result = NextEdge;
			// Iteration ends once the target edge is returned, even if its target node has further
			// out edges.
			if ((object)NextEdge == (object)PathEdge.getTargetEdge())
			{
				NextEdge = null;
			}
			else if (NextEdge.getTargetNode() is TSPNode)
			{
				NextEdge = ((TSPNode)NextEdge.getTargetNode()).getOutEdge();
			}
			else
			{
				// If the chain reaches a node that is not a path node before the target edge,
				// iteration stops there.
				NextEdge = null;
			}
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void Initialize(TSDEdge edge)
		{
			this.PathEdge = edge;
			// A null drawing edge gives an empty iteration.
			if ((object)edge != null)
			{
				NextEdge = edge.getSourceEdge();
			}
			else
			{
				NextEdge = null;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void remove()
		{
			string message = "Operation not supported";
			throw new global::java.lang.RuntimeException(message);
		}

		// Builds an iterator with no drawing edge, so hasNext is false from the start.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal TSPathEdgeIterator()
			: this(default(TSDEdge))
		{
		}
	}
}
