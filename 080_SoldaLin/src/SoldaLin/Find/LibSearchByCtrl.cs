/*
 * Holds the part number, name and description check boxes for a library search; any toggle raises
 * CheckStateChanged with this control as sender.
 */
using System;
using System.Windows.Forms;

namespace SoldaLin.Find
{
    public partial class LibSearchByCtrl : UserControl
    {
        public LibSearchByCtrl()
        {
            InitializeComponent();
        }

        private void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if(CheckStateChanged != null)
                CheckStateChanged(this, new EventArgs());
        }

        public event LibSearchByCheckStateChangedEventHandler CheckStateChanged;
    }
}
