/*
 * Mutable record of four side values, a span, a scale, a flag and an item list that the
 * constructor creates with capacity 2.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
	public class LayoutMetrics : java.lang.Object
	{
		public LayoutMetrics()
		{
			Items = new TSArrayList(2);
		}

		internal double Left;

		internal double Top;

		internal double Right;

		internal java.util.List Items;

		internal double Bottom;

		internal double Span;

		internal bool Flagged;

		internal double Scale;
	}
}
