/*
 * Declares a route filter that scores a pair of segments, accepts or rejects single segments, and
 * can be switched off.
 */
using IKVM.Runtime;
using com.soldetro.util;

using com.soldetro.drawing.geometry;

namespace com.soldetro.common
{
public interface IRouteFilter
{
    double Measure(ConstraintSystem constraintSystem, OrientedSegment first, OrientedSegment second);

    bool Accepts(ConstraintSystem constraintSystem, OrientedSegment segment);

    bool IsEnabled();
}

}
