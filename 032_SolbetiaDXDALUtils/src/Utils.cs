/*
 * Holds plain data types for SKU lookups: OriginalSku carries a name, rebate, dap and vendor, and
 * Alternate extends it with a reason and a source.
 */
using System.Data.Common;

namespace Solbetia.DX.DAL.Utils
{
    public class Utils
    {
        public Utils()
        {
        }
    }

    public class Alternate : OriginalSku
    {
        public string Reason { get; set; }
        public string Source { get; set; }
    }

    public class OriginalSku
    {
        public string Name { get; set; }
        public double Rebate { get; set; }
        public double Dap { get; set; }
        public string Vendor { get; set; }
    }
}
