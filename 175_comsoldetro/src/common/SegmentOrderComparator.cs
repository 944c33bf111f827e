/*
 * Holds four comparators that order layout objects, a holder for an attribute map, and two static
 * helpers that fill layout settings from service input. Each comparator casts its arguments to one
 * layout type and compares a coordinate, slot, rank or position, and the two port and span
 * comparators break ties on the owner's side. CreateOrthogonalLayoutSettings builds a
 * SpacingSettings and first runs ApplyGeneralLayoutSettings on it, so the orthogonal values it
 * sets afterwards are applied after the general ones. ApplyGeneralLayoutSettings copies component
 * spacing values, collects connectors and assigns attachment sides to every edge, owned intergraph
 * edges included.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.drawing;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;

namespace com.soldetro.common
{
  internal sealed class SegmentOrderComparator : global::java.lang.Object, global::java.util.Comparator
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal SegmentOrderComparator()
    {
    }

    /// <summary>
    /// Orders ports by coordinate, then by slot; for example coordinates 10.0 and 12.0 give -1, and
    /// equal coordinates with slots 2 and 1 give 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int compare(object a, object b)
    {
      // Returning 0 for the same reference skips the casts and the recursive low-port step below.
      if (a == b)
      {
        return 0;
      }
      LayoutNode2.NodePort first = (LayoutNode2.NodePort)a;
      
      LayoutNode2.NodePort second = (LayoutNode2.NodePort)b;
      
      double firstCoordinate = (double)first.GetCoordinate();
      
      double secondCoordinate = (double)second.GetCoordinate();
      
      int firstSlot = first.GetSlot();
      
      int secondSlot = second.GetSlot();
      if (firstCoordinate < secondCoordinate)
      {
        return -1;
      }
      if (firstCoordinate > secondCoordinate)
      {
        return 1;
      }
      if (firstSlot < secondSlot)
      {
        return -1;
      }
      if (firstSlot > secondSlot)
      {
        return 1;
      }
      // When both ports have side 1, the result is the negated comparison of their owners' low
      // ports, so those ports sort in reverse of their low ports' order.
      if (first.side == 1 && second.side == 1)
      {
        LayoutNode2.NodePort firstLowPort = first.owner.lowPort;
        
        LayoutNode2.NodePort secondLowPort = second.owner.lowPort;
        return -this.compare(firstLowPort, secondLowPort);
      }
      // The last tie-break puts the port whose owner has the larger side value later; fully equal
      // ports compare as 0.
      if (first.owner.side > second.owner.side)
      {
        return 1;
      }
      if (first.owner.side < second.owner.side)
      {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Delegates to java.lang.Object equality, which compares references unless a subclass
    /// overrides it.
    /// </summary>
    bool global::java.util.Comparator.equals(object obj)
    {
      return global::java.lang.Object.instancehelper_equals(this, obj);
    }
  }

  internal sealed class RankOrderComparator : global::java.lang.Object, global::java.util.Comparator
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal RankOrderComparator()
    {
    }

    /// <summary>
    /// Orders spans by rank, then places the span whose owner has the larger side later; equal
    /// ranks and sides give 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int compare(object a, object b)
    {
      if (a == b)
      {
        return 0;
      }
      LayoutNode2.NodeSpan first = (LayoutNode2.NodeSpan)a;
      
      LayoutNode2.NodeSpan second = (LayoutNode2.NodeSpan)b;
      
      int firstRank = first.GetRank();
      
      int secondRank = second.GetRank();
      if (firstRank < secondRank)
      {
        return -1;
      }
      if (firstRank > secondRank)
      {
        return 1;
      }
      if (first.owner.side > second.owner.side)
      {
        return 1;
      }
      if (first.owner.side < second.owner.side)
      {
        return -1;
      }
      return 0;
    }

    bool global::java.util.Comparator.equals(object obj)
    {
      return global::java.lang.Object.instancehelper_equals(this, obj);
    }
  }

  internal sealed class GapComparator : global::java.lang.Object, global::java.util.Comparator
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal GapComparator()
    {
    }

    /// <summary>
    /// Orders blocks by ascending position; equal positions give 0.
    /// </summary>
    public int compare(object a, object b)
    {
      BlockLayout.Block first = (BlockLayout.Block)a;
      
      BlockLayout.Block second = (BlockLayout.Block)b;
      if (first.position > second.position)
      {
        return 1;
      }
      if (first.position < second.position)
      {
        return -1;
      }
      return 0;
    }

    bool global::java.util.Comparator.equals(object obj)
    {
      return global::java.lang.Object.instancehelper_equals(this, obj);
    }
  }

  internal sealed class NodeIndexComparator : global::java.lang.Object, global::java.util.Comparator
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal NodeIndexComparator()
    {
    }

    /// <summary>
    /// Orders blocks by the rank of each block's minBound, so blocks whose minBound ranks match
    /// compare as 0 even when other fields differ.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int compare(object a, object b)
    {
      BlockLayout.Block first = (BlockLayout.Block)a;
      
      BlockLayout.Block second = (BlockLayout.Block)b;
      
      int firstIndex = first.minBound.GetRank();
      
      int secondIndex = second.minBound.GetRank();
      if (firstIndex < secondIndex)
      {
        return -1;
      }
      if (firstIndex > secondIndex)
      {
        return 1;
      }
      return 0;
    }

    bool global::java.util.Comparator.equals(object obj)
    {
      return global::java.lang.Object.instancehelper_equals(this, obj);
    }
  }

  /// <summary>
  /// Keeps a map reference: SetAttributeMap stores the given map, and GetAttributeMap returns that
  /// same reference, or null if none was set.
  /// </summary>
  public class AttributeMapHolder : GraphReference
  {
    public virtual global::java.util.Map GetAttributeMap()
    {
      return this.attributeMap;
    }

    internal virtual void SetAttributeMap(global::java.util.Map m)
    {
      this.attributeMap = m;
    }

    private global::java.util.Map attributeMap;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public AttributeMapHolder()
    {
      GC.KeepAlive(this);
    }
  }

  public class OrthogonalLayoutFactory : global::java.lang.Object
  {
    /// <summary>
    /// Builds the list of nodes for which getEmbedded is false, presized to the graph's node count,
    /// and passes it to SourceNodes; if every node is embedded the list is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CollectSourceNodes(TSOrthogonalLayoutInputTailor tso, TSDGraph graph, SpacingSettings settings)
    {
      TSArrayList nodeList = new TSArrayList(graph.numberOfNodes());
      for (global::java.util.Iterator iterator = graph.nodes().iterator(); iterator.hasNext(); )
      {
        TSDNode node = (TSDNode)iterator.next();
        
        if (!tso.getEmbedded(node))
        {
          ((global::java.util.List)nodeList).add(node);
        }
      }
      settings.SourceNodes((global::java.util.List)nodeList);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OrthogonalLayoutFactory()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LayoutSettings2 CreateOrthogonalLayoutSettings(TSServiceInputData tssid, TSDGraph tsdg, TSConstraintManager tscm)
    {
      SpacingSettings settings = new SpacingSettings(tsdg, tscm);
      
      // General settings are applied before the orthogonal ones below.
      GeneralLayoutConfigurer.ApplyGeneralLayoutSettings(tssid, tsdg, settings);
      
      TSOrthogonalLayoutInputTailor tso = new TSOrthogonalLayoutInputTailor(tssid, tsdg);
      
      CollectSourceNodes(tso, tsdg, settings);
      
      // The spacing values are halved before they are stored; a spacing of 20 gives a minimum of
      // 10.
      settings.SetMinWidth(tso.getHorizontalSpacingBetweenNodes() / (double)2.0f);
      settings.SetMinHeight(tso.getVerticalSpacingBetweenNodes() / (double)2.0f);
      settings.SetVerticalGap(tso.getHorizontalSpacingBetweenEdges() / (double)2.0f);
      settings.SetHorizontalGap(tso.getVerticalSpacingBetweenEdges() / (double)2.0f);
      settings.SetAllowResize(tso.getKeepNodeSizes());
      settings.SetPadding(tso.getStrictDrawingFitting());
      settings.SetUseFixedSpacing(tso.getStrictIncremental());
      // The pass count comes straight from the quality value.
      settings.PassCount(tso.getQuality());
      
      SynoFenInputTailor tsl = new SynoFenInputTailor(tssid);
      // Compact mode follows the comb-labeling option only when labeling is enabled; otherwise it
      // is forced to false.
      if (tsl.getPerformLabeling())
      {
        settings.SetCompact(tso.getUseCombLabeling());
      }
      else
      {
        settings.SetCompact(false);
      }
      return settings;
    }
  }

  public class GeneralLayoutConfigurer : global::java.lang.Object
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ApplyGeneralLayoutSettings(TSServiceInputData tssid, TSDGraph tsdg, LayoutSettings2 settings)
    {
      TSGeneralLayoutInputTailor tsg = new TSGeneralLayoutInputTailor(tssid, tsdg);
      
      // Constant spacings are halved and proportional spacings are passed unchanged; a constant
      // spacing of 30 becomes 15.
      settings.EdgeSpacing(tsg.getComponentConstantSpacing() / (double)2.0f);
      settings.NodeSpacing(tsg.getComponentProportionalSpacing());
      settings.MaxDistance(tsg.getDisconnectedNodeConstantSpacing() / (double)2.0f);
      settings.MinDistance(tsg.getDisconnectedNodeProportionalSpacing());
      settings.Smoothing(tsg.getCompactComponentsInIncremental());
      settings.Balanced(tsg.getDetectDisconnectedNodes());
      settings.Rotated(tsg.getDetectComponents());
      
      // The set starts with capacity 16 and holds only connectors for which getMovable is true; it
      // is then passed to FixedNodes.
      NodeSet movableConnectors = new NodeSet(16);
      for (global::java.util.Iterator iterator = tsdg.nodes().iterator(); iterator.hasNext(); )
      {
        TSDNode node = (TSDNode)iterator.next();
        
        for (global::java.util.Iterator connectorIterator = node.connectors().iterator(); connectorIterator.hasNext(); )
        {
          TSConnector connector = (TSConnector)connectorIterator.next();
          if (tsg.getMovable(connector))
          {
            ((global::java.util.Set)movableConnectors).add(connector);
          }
        }
      }
      settings.FixedNodes((global::java.util.Set)movableConnectors);
      
      // Combines the graph's own edges with the owned intergraph edges so that both get attachment
      // sides.
      TSArrayList list = new TSArrayList((global::java.util.Collection)tsdg.edges());
      ((global::java.util.List)list).addAll((global::java.util.Collection)TSCommonGraphLayoutHelper.getOwnedIntergraphEdges(tsdg));
      for (global::java.util.Iterator edgeIterator = ((global::java.util.List)list).iterator(); edgeIterator.hasNext(); )
      {
        TSDEdge edge = (TSDEdge)edgeIterator.next();
        // The source attachment sides go in as the edge weight and the target attachment sides as
        // the edge cost.
        settings.SetEdgeWeight(edge, TSCommonGraphLayoutHelper.getSourceAttachmentSides(tssid, edge));
        settings.SetEdgeCost(edge, TSCommonGraphLayoutHelper.getTargetAttachmentSides(tssid, edge));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GeneralLayoutConfigurer()
    {
    }
  }
}
