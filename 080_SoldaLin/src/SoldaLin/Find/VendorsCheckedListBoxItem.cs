/*
 * List item that carries an integer vendor ID beside its text and checked state; every constructor
 * sets ID.
 */
using ZenviNo;

namespace SoldaLin.Find
{
	public class VendorsCheckedListBoxItem : ElterixCheckedListboxItem
	{
		public VendorsCheckedListBoxItem(int nId)
		{
			this.ID = nId;
		}

		public VendorsCheckedListBoxItem(string text, int nId)
			: base(text)
		{
			this.ID = nId;
		}

		public VendorsCheckedListBoxItem(string text, bool bChecked, int nId)
			: base(text, bChecked)
		{
			this.ID = nId;
		}

		public int ID { get; private set; }
	}
}
