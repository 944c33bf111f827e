/*
 * Iterates the nodes adjacent to a node: first the source node of each in-edge, then the target
 * node of each out-edge. Both edge iterators are taken once, at construction. A neighbor joined by
 * several edges is returned once per edge, and removal is not supported.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph
{
  [SourceFile(null)]
  [InnerClass(null, 0)]
  [Implements(new string[] {"java.util.Iterator"})]
  [EnclosingMethod("com.soldetro.graph.TSNode", "adjacentNodeIterator", "()Ljava.util.Iterator;")]
  internal class AdjacentNodeIterator : Object, Iterator
  {
    internal Iterator inEdgeIterator;
    internal Iterator outEdgeIterator;
    [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
    internal TSNode node;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal AdjacentNodeIterator(TSNode node)
    {
      this.node = node;
      this.inEdgeIterator = this.node.inEdges().iterator();
      this.outEdgeIterator = this.node.outEdges().iterator();
    }

    // Once the in-edges are used up, the call goes to the out-edge iterator, so calling past the
    // end behaves as that iterator does.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object next() => !this.inEdgeIterator.hasNext() ? (object) ((TSEdge) this.outEdgeIterator.next()).getTargetNode() : (object) ((TSEdge) this.inEdgeIterator.next()).getSourceNode();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool hasNext()
    {
      return this.inEdgeIterator.hasNext() || this.outEdgeIterator.hasNext();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void remove()
    {
      throw new UnsupportedOperationException();
    }
  }
}
