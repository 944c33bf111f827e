/*
 * Holds one path endpoint as an immutable record: the element it touches, an integer side code and
 * a distance vector. PathChain and RouteGroup read these fields directly.
 */
namespace com.soldetro.common
{
	
	public sealed class EndpointRef:java.lang.Object
	{
		internal readonly DistanceVector Flow;
		internal readonly int Side;
		internal readonly TBox Element;
		
		public EndpointRef(TBox d, int i, DistanceVector e)
		{
			Side = i;
			this.Element = d;
            Flow = e;
		}
		
		public int GetSide()
		{
			return Side;
		}
		
		public TBox GetElement()
		{
			return this.Element;
		}
	}
}
