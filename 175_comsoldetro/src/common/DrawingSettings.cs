/*
 * Holds drawing options: an entries list that stays null until set, an active flag starting false,
 * a scale starting at 1.0, and per-graph LayoutConstraintSettings kept in a hash map keyed by the
 * graph object.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public class DrawingSettings : GraphObjectBase
	{
		private java.util.List entries;

		private bool isActive;

		private java.util.Map styles;

		private double scale;

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public DrawingSettings()
		{
			entries = null;
			isActive = false;
			styles = new com.soldetro.util.TSHashMap();
			scale = 1.0;
		}

		public virtual java.util.List GetEntries()
		{
			return entries;
		}

		public virtual void SetEntries(java.util.List l)
		{
			entries = l;
		}

		public virtual bool GetIsActive()
		{
			return isActive;
		}

		public virtual void SetIsActive(bool b)
		{
			isActive = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual void SetStyle(com.soldetro.drawing.TSDGraph tsdg, LayoutConstraintSettings e)
		{
			styles.put(tsdg, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public virtual LayoutConstraintSettings GetStyle(com.soldetro.drawing.TSDGraph tsdg)
		{
			return (LayoutConstraintSettings)styles.get(tsdg);
		}

		public virtual double GetScale()
		{
			return scale;
		}

		public virtual void SetScale(double d)
		{
			scale = d;
		}
	}
}
