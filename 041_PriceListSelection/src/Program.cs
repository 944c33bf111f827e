/*
 * Opens the price list selection form with fixed sample paths and no vendor filter.
 */
using System;

namespace PriceListSelection
{
    class Program
    {
        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // Win: Dev
            var dbFilePath = @"C:\Users\sampleuser\AppData\Roaming\Solbetia\DesignXpert\ExternalDB\report.mdb";
            var xmlFilePath = @"C:\Users\sampleuser\AppData\Roaming\Solbetia\DesignXpert\\PriceList\pl.xml";

            GuiManager.Instance.Activate(dbFilePath, xmlFilePath, null);
        }
    }
}
