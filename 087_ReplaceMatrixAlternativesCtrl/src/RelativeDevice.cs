/*
 * One alternative product for the list: catalog number, product ID, Rebate, Dap, and an optional
 * icon with its path.
 */
using System.Drawing;

namespace ReplaceMatrixAlternativesCtrl
{
    public class RelativeDevice
    {
        public string CatalogNum { get; set; }
        public long ProductID { get; set; }
        public double Rebate { get; set; }

        public double Dap { get; set; }
        public System.Drawing.Image Icon { get; set; }

        public string IconPath { get; set; }
    }
}
