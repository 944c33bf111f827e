/*
 * Declares a TSShape on the implementing object that can be set and read back.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.drawing.geometry;

namespace com.soldetro.drawing
{
public interface TSHasShape
{
  void setShape(TSShape tss);
  TSShape getShape();
}
}
