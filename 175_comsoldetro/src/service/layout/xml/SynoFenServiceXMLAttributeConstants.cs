/*
 * Holds the string values that layout constraint XML attributes take: x and y coordinates, four
 * flow directions, two orientations and five alignments.
 */
using System;

using IKVM.Runtime;
using com.soldetro.util;

namespace com.soldetro.service.layout.xml
{
public class SynoFenServiceXMLAttributeConstants : java.lang.Object
{
  // Base layout constraint attributes.
  public const String X  = "x";
  public const String Y = "y";
  
  //Direction constraint attributes.
  public const String DIRECTION_LEFT_TO_RIGHT = "leftToRight";
  public const String DIRECTION_RIGHT_TO_LEFT = "rightToLeft";
  public const String DIRECTION_TOP_TO_BOTTOM = "topToBottom";
  public const String DIRECTION_BOTTOM_TO_TOP = "bottomToTop";
  
  //Alignment constraint attributes.
  public const String ORIENTATION_VERTICAL = "vertical";
  public const String ORIENTATION_HORIZONTAL = "horizontal";
  public const String ALIGNMENT_LEFT = "left";
  public const String ALIGNMENT_RIGHT = "right";
  public const String ALIGNMENT_TOP = "top";
  public const String ALIGNMENT_BOTTOM = "bottom";
  public const String ALIGNMENT_CENTER = "center";
}
}
