namespace NnetRevisionControl.CustomControls.Misc
{
	/// <summary>
	/// The revisions filter a predicate control holds: a TopPredicate (newest N rows) or a DatePredicate (a date range).
	/// </summary>
	public interface ITopOrDatePredicate
	{
	}
}
