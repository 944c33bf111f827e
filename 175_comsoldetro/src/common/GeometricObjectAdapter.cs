/*
 * Wraps a geometric object in the base wrapper and adds no behavior of its own.
 */
using com.soldetro.drawing;

namespace com.soldetro.common
{
    public class GeometricObjectAdapter : GeometricWrapper
    {
		internal GeometricObjectAdapter(TSGeometricObject tsgeometricObject)
			: base(tsgeometricObject)
		{
		}
    }
}
