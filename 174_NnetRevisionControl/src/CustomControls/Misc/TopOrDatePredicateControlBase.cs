/*
 * Shared base for predicate editor controls. Derived controls override Value to keep it in sync
 * with their inputs.
 */
using System.Windows.Forms;

namespace NnetRevisionControl.CustomControls.Misc
{
	public class TopOrDatePredicateControlBase : UserControl
	{
		private ITopOrDatePredicate _value;

		public virtual Misc.ITopOrDatePredicate Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
