using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.graph;
using com.soldetro.util;

namespace com.soldetro.common
{
    /// <summary>
    /// Graph data for flow algorithms: an integer cost for each edge, plus a source and a sink
    /// node.
    /// </summary>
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
        // Every edge gets a cost wrapper, which GetEdgeValue and SetEdgeValue then read and write.
        return new CostEdgeInfo(edge, this);
      }

      internal override bool HasEdgeValue()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal override int GetEdgeValue(TSEdge tse)
      {
        // Casts to CostEdgeInfo, so the edge must have been wrapped by this object.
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
        // A missing source or sink shows up as an empty text, not as "null".
        string str1;
        if (this.sourceNode != null)
          str1 = this.sourceNode.getText();
        else
          str1 = "";
        string str2;
        if (this.sinkNode != null)
          str2 = this.sinkNode.getText();
        else
          str2 = "";
        string str3 = base.GetDataName();
        // The capacity estimate adds 20 for the two label strings; this only sizes the buffer and
        // does not limit it.
        global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(str3) + global::java.lang.String.instancehelper_length(str1) + global::java.lang.String.instancehelper_length(str2) + global::java.lang.String.instancehelper_length(TSSystem.eol) * 2 + 20);
        stringBuilder.append(str3);
        stringBuilder.append(TSSystem.eol);
        stringBuilder.append("\tsource node = ");
        stringBuilder.append(str1);
        stringBuilder.append(TSSystem.eol);
        stringBuilder.append("\tsink node = ");
        stringBuilder.append(str2);
        return stringBuilder.toString();
      }
	}
}
