/*
 * Declares a visitor callback that is handed one TSConstSegment at a time.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
public interface ISegmentVisitor
{
    void Visit(TSConstSegment tscs);
}
}
