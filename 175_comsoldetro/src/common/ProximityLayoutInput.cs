/*
 * Parameters for ProximityGraphLayout: the points to link and a scale, 1 by default, that link
 * distances are divided by.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class ProximityLayoutInput : GraphObjectBase
	{
		private java.util.List points;
		
		private double scale;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProximityLayoutInput()
		{
			scale = 1;
			points = new NodeList();
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Values below 0 are read as 0 by the layout, which then links almost every pair.
		/// </summary>
		public virtual void SetScale(double d)
		{
			scale = (double) d;
		}
		
		public virtual void SetPoints(java.util.List l)
		{
			points = l;
		}
		
		public virtual java.util.List GetPoints()
		{
			return points;
		}
		
		public virtual double GetScale()
		{
			return scale;
		}
	}
}
