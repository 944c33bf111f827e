/*
 * Holds a row-count limit, which is 10 by default or the passed value. It prints as text such as
 * "Top 10 rows."
 */
using System;

namespace NnetRevisionControl.CustomControls.Misc
{
	public class TopPredicate : ITopOrDatePredicate
	{
		private Int32 _top;

		public TopPredicate()
		{
			_top = 10;
		}

		public TopPredicate(Int32 val)
		{
			_top = val;
		}

		public Int32 Top
		{
			get { return _top; }
			set { _top = value; }
		}
		public override string ToString()
		{
			return "Top " + _top.ToString() + " rows.";
		}
	}
}
