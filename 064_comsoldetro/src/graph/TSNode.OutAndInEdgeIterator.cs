/*
 * Walks all edges touching a node, out-edges first and then in-edges, the reverse of
 * InAndOutEdgeIterator's order. Both edge iterators are taken at construction, and removal is not
 * supported.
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
  [EnclosingMethod("com.soldetro.graph.TSNode", "outAndInEdgeIterator", "()Ljava.util.Iterator;")]
  internal class OutAndInEdgeIterator : Object, Iterator
  {
    internal Iterator inEdgeIterator;
    internal Iterator outEdgeIterator;
    [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
    internal TSNode node;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal OutAndInEdgeIterator(TSNode node)
    {
      this.node = node;
      this.inEdgeIterator = this.node.inEdges().iterator();
      this.outEdgeIterator = this.node.outEdges().iterator();
    }

    // Checks the out-edge side first. Past the end, the call lands on the in-edge iterator, whose
    // own behavior then applies.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object next() => this.outEdgeIterator.hasNext() ? this.outEdgeIterator.next() : this.inEdgeIterator.next();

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
