/*
 * A data object attached to a graph that stores an integer cost per edge plus one source node and
 * one sink node. Costs live in CostEdgeInfo wrappers made by CreateEdgeWrapper and found again
 * through GetWrapper, so the edge value getter and setter cast that wrapper and read or write its
 * Cost. Every Has* override returns true, telling the base class that edge values, a source and a
 * sink are all supported. GetDataName adds the two nodes' text to the base description.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    public class FlowNodeRange : AbstractGraphObject
    {
      private TSNode sourceNode;
      private TSNode sinkNode;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public FlowNodeRange(PrinoVan tsg)
        : base(tsg)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal override EdgeHolderBase CreateEdgeWrapper(TSEdge edge)
      {
        // Each edge gets a wrapper bound to this object, and the cost accessors below depend on it
        // being a CostEdgeInfo.
        return new CostEdgeInfo(edge, this);
      }

      internal override bool HasEdgeValue()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal override int GetEdgeValue(TSEdge tse)
      {
        // The cast assumes the edge's wrapper was created by CreateEdgeWrapper above.
        return ((CostEdgeInfo)this.GetWrapper(tse)).Cost;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal override void SetEdgeValue(TSEdge tse, int i)
      {
        ((CostEdgeInfo)this.GetWrapper(tse)).Cost = i;
      }

      internal override bool HasSourceNode()
      {
        return true;
      }

      internal override TSNode GetSourceNode()
      {
        return this.sourceNode;
      }

      internal override void SetSourceNode(TSNode tsn)
      {
        // The node is not checked here, so any node or null is accepted.
        this.sourceNode = tsn;
      }

      internal override bool HasSinkNode()
      {
        return true;
      }

      internal override TSNode GetSinkNode()
      {
        return this.sinkNode;
      }

      internal override void SetSinkNode(TSNode tsn)
      {
        this.sinkNode = tsn;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  protected internal override string GetDataName()
      {
        // A missing source or sink prints as empty text rather than failing.
        string sourceText;
        if (this.sourceNode != null)
          sourceText = this.sourceNode.getText();
        else
          sourceText = "";
        string sinkText;
        if (this.sinkNode != null)
          sinkText = this.sinkNode.getText();
        else
          sinkText = "";
        string baseName = base.GetDataName();
        // The capacity is only an estimate (base text, both node texts, two line ends and 20 for
        // the labels); the builder grows if that is too small.
        global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(baseName) + global::java.lang.String.instancehelper_length(sourceText) + global::java.lang.String.instancehelper_length(sinkText) + global::java.lang.String.instancehelper_length(TSSystem.eol) * 2 + 20);
        stringBuilder.append(baseName);
        stringBuilder.append(TSSystem.eol);
        // The result is the base text, a line end, a tab with "source node = " and its text, then
        // a line end and a tab with "sink node = " and its text.
        stringBuilder.append("\tsource node = ");
        stringBuilder.append(sourceText);
        stringBuilder.append(TSSystem.eol);
        stringBuilder.append("\tsink node = ");
        stringBuilder.append(sinkText);
        return stringBuilder.toString();
      }
	}
}
