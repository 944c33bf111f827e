/*
 * Shows one labelled discount value and exposes the label text and the value, which is held with
 * two decimal places and read or written as a float.
 */
using System.Windows.Forms;

namespace Solbetia.NnetUI.Apply_Discounts
{
	public partial class DiscountField : UserControl
	{
		// constructor
		public DiscountField()
		{
			InitializeComponent	();
		}
		// properties
		public string	InstanceName
		{
			get { return ctrlLabel.Text; }
			set { ctrlLabel.Text = value; }
		}
		public float	Discount
		{
			get { return (float)numericUpDown1.Value; }
			set { numericUpDown1.Value = (decimal)value; }
		}
	}
}
