/*
 * Shows the price list selection form modally and turns its result into a success flag, through
 * one lazily created instance reached via Instance. Activate builds a new FrmPriceList on each
 * call from the report database path, price list XML path and optional vendor list.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PriceListSelection
{
    internal interface IGuiManager
    {
        bool Activate(string reportMdbPath, string pricelistXmlPath, List<int> singleVendors);
    }

    internal class GuiManager : IGuiManager
    {
        private static GuiManager _me;
        private static readonly object Lock = new object();

        private GuiManager()
        {
        }

        public static GuiManager Instance
        {
            get
            {
                // The null check sits inside the lock so that concurrent first calls create only
                // one instance.
                lock (Lock)
                {
                    if (_me == null)
                        _me = new GuiManager();

                    return _me;
                }
            }
        }

        internal DialogResult ShowMessageBox(string errorMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(errorMessage, GuiResource.MESSAGE_CAPTION, buttons, icon);
        }

        public bool Activate(string reportMdbPath, string pricelistXmlPath, List<int> singleVendors)
        {
            var frmPlSelection = new FrmPriceList(reportMdbPath, pricelistXmlPath, singleVendors);
            DialogResult dialogResult = frmPlSelection.ShowDialog();

            switch (dialogResult)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    return true;

                // Cancel, No, Abort and any other dialog result count as failure.
                default:
                    return false;
            }
        }

        internal void Close(Form form)
        {
            form.Dispose();
        }
    }
}
