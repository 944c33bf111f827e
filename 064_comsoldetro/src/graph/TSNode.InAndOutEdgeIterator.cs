/*
 * Walks all edges touching a node, every in-edge before any out-edge, using iterators taken from
 * both edge lists when this iterator is created. Unlike the adjacent-node iterator, it returns the
 * edges themselves, and it does not support removal.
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
  [EnclosingMethod("com.soldetro.graph.TSNode", "inAndOutEdgeIterator", "()Ljava.util.Iterator;")]
  internal class InAndOutEdgeIterator : Object, Iterator
  {
    internal Iterator inEdgeIterator;
    internal Iterator outEdgeIterator;
    [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
    internal TSNode node;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal InAndOutEdgeIterator(TSNode node)
    {
      this.node = node;
      this.inEdgeIterator = this.node.inEdges().iterator();
      this.outEdgeIterator = this.node.outEdges().iterator();
    }

    // Falls through to the out-edge iterator once the in-edges are exhausted, so past the end the
    // out-edge iterator's own behavior applies.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual object next() => !this.inEdgeIterator.hasNext() ? this.outEdgeIterator.next() : this.inEdgeIterator.next();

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
