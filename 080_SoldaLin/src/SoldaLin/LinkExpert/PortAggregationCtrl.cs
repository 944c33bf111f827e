/*
 * Shows an aggregation check box, which starts indeterminate, and a group drop-down. Both change
 * handlers are empty, so user edits trigger no code here.
 */
using System;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public partial class PortAggregationCtrl : UserControl
    {
        /// <summary>
        /// PortAggregationCtrl ctor
        /// </summary>
        public PortAggregationCtrl()
        {
            InitializeComponent();
        }
        private void comboBoxAggregGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxAggregation_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
