/*
 * Holds a date-range filter. The default constructor sets it to run from one month before today to
 * today, both at midnight, and it prints as "From x to y" using short dates.
 */
using System;

namespace NnetRevisionControl.CustomControls.Misc
{
	public class DatePredicate : ITopOrDatePredicate
	{
		private DateTime _from;
		private DateTime _to;

		public DatePredicate()
		{
			DateTime now = DateTime.Now;
			now = now.AddMonths(-1);
			this.From = now.Date;
			now = DateTime.Now;
			this.To = now.Date;
		}
		public DateTime To
		{
			get { return _to; }
			set { _to = value; }
		}
		public DateTime From
		{
			get { return _from; }
			set { _from = value; }
		}
		public override string ToString()
		{
			return string.Format("From {0} to {1}", this.From.ToShortDateString(), this.To.ToShortDateString());
		}
	}
}
