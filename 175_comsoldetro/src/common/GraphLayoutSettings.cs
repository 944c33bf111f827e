using System;
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Holds node-range settings for a graph: a node list, minimum, maximum and an enabled flag.
	/// </summary>
	public class GraphLayoutSettings : GraphReference
	{
		public virtual void SetMaximum(int value)
		{
			maximum = value;
		}

		public virtual void SetNodeList(List value)
		{
			nodeList = value;
		}

		public virtual void SetEnabled(bool b)
		{
			enabled = b;
		}

		public virtual void SetMinimum(int value)
		{
			minimum = value;
		}

		public virtual List GetNodeList()
		{
			return nodeList;
		}

		public virtual bool IsEnabled()
		{
			return enabled;
		}

		/// <summary>
		/// With a null nodeList, minimum 1 and maximum 1073741823, the range is unrestricted;
		/// enabled is not reset and stays false.
		/// </summary>
		private void ResetDefaults()
		{
			nodeList = null;
			minimum = 1;
			maximum = 1073741823;
		}

		public virtual int GetMinimum()
		{
			return minimum;
		}

		public virtual int GetMaximum()
		{
			return maximum;
		}

		[Obsolete]
		public virtual bool IsEnabledLegacy()
		{
			return IsEnabled();
		}

		private List nodeList;

		private int minimum;

		private int maximum;

		private bool enabled;

		public GraphLayoutSettings(TSDGraph tsdg)
		{
			SetGraph(tsdg);
			// The graph is set first, and the defaults are applied afterwards.
			ResetDefaults();
		}
	}
}
