/*
 * Holds the XML element names used to read and write layout constraints. It covers property tags
 * such as location, distance and alignment, tags that refer to nodes and edges singly or in lists,
 * and one tag per constraint kind. Circular layout constraints form a separate group at the end.
 * All values are compile-time constants, so code in other assemblies that uses them keeps the
 * value it was built with until it is recompiled.
 */
using System;

using IKVM.Runtime;
using com.soldetro.util;

namespace com.soldetro.service.layout.xml
{
public class SynoFenServiceXMLTagConstants : java.lang.Object
{
  //  Layout constraint tags.
  public const String STYLE = "layoutStyle";
  public const String LOCATION = "location";
  public const String ORIENTATION = "orientation";

  public const String DISTANCE = "distance";
  public const String DIRECTION = "direction";
  public const String SPACING = "spacing";
  public const String ALIGNMENT = "alignment";
  public const String RADIUS = "radius";
  public const String EDGEREF = "edgeref";
  public const String EDGE_LIST = "edgeList";

  public const String POINT_FIXED_REGION_CONSTRAINT = 
      "pointFixedRegionConstraint";
  public const String ALIGNMENT_CONSTRAINT = "alignmentConstraint";
  public const String SEPARATION_CONSTRAINT = "separationConstraint";
  public const String SEQUENCE_CONSTRAINT = "sequenceConstraint";
  public const String BUNDLE_CONSTRAINT = "bundleConstraint";
  public const String EDGE_ROUTE_CONSTRAINT = "edgeRouteConstraint";
  public const String SEPARATE_GROUP_CONSTRAINT =
      "separateGroupConstraint";
  public const String OPEN_GROUP_CONSTRAINT = "openGroupConstraint";
  public const String CIRCLE_FIXED_REGION_CONSTRAINT =
      "circleFixedRegionConstraint";
  public const String CLOSED_GROUP_CONSTRAINT = "closedGroupConstraint";
  public const String BAND_FLOATABLE_REGION_CONSTRAINT =
      "bandFloatableRegionConstraint";
  public const String TYPE = "type";
  /// <summary>
  /// NODEREF and EDGEREF are tags for single references, while NODE_LIST, EDGE_LIST and the FIRST
  /// and SECOND node list tags are list tags; FIRST and SECOND keep two node lists apart within one
  /// element.
  /// </summary>
  public const String NODEREF = "noderef";
  public const String NODE_LIST = "nodeList";
  public const String FIRST_NODE_LIST = "firstNodeList";
  public const String SECOND_NODE_LIST = "secondNodeList";
  public const String GROUP_CONSTRAINT = "groupConstraint";
  
  // Circular layout constraints.
  public const String EXACT_LOCATION_CONSTRAINT = "exactLocationConstraint";
  public const String NODE_VIA_CONSTRAINT = "nodeViaConstraint";
  public const String DIFFERENT_CLUSTERS_CONSTRAINT = 
      "differentClustersConstraint";
  public const String SAME_CLUSTER_CONSTRAINT = "sameClusterConstraint";
  public const String CIRCULAR_RANGE_CONSTRAINT = "circularRangeConstraint";
  public const String COMPLETE_CLUSTER_CONSTRAINT = "completeClusterConstraint";
  public const String WITHIN_RANGE_CONSTRAINT = "withinRangeConstraint";


}

}
