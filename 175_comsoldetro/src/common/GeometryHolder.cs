/*
 * A GeometricWrapper whose constructor is internal, so it can be created only within the assembly.
 */
using System.Runtime.CompilerServices;
using com.soldetro.drawing;

namespace com.soldetro.common
{
	public class GeometryHolder : GeometricWrapper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal GeometryHolder(TSGeometricObject geometricObject)
			: base(geometricObject)
		{
		}
	}
}
