/*
 * Holds a single geometric object, set at construction and replaceable through SetGeometry; there
 * is no other state.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class GeometricWrapper : java.lang.Object
	{
		private TSGeometricObject geometry;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeometricWrapper(TSGeometricObject geometricObject)
		{
			geometry = geometricObject;
		}

		public virtual void SetGeometry(TSGeometricObject geometricObject)
		{
			geometry = geometricObject;
		}

		public virtual TSGeometricObject GetGeometry()
		{
			return geometry;
		}
	}
}
