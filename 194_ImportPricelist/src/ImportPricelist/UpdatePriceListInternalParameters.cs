/*
 * Carries the inputs of one user price list import into the background task and its success flag
 * back out to the caller.
 */
namespace ImportPricelist
{
    public class UpdatePriceListInternalParameters
    {
        /// <summary>
        /// Starts as the header-read result, is overwritten by the worker with the CSV and database
        /// outcome, and is forced to false if the task faults.
        /// </summary>
        public bool Result;
        public string XmlFilePath;
        public string DefaultVendorName;
        public int DefaultVendorId;
        public int DefaultPlId;

        public UpdatePriceListInternalParameters()
        {

        }

        public UpdatePriceListInternalParameters(bool result, string xmlFilePath, string defaultVendorName, int defaultVendorId, int defaultPlId)
        {
            this.Result = result;
            this.XmlFilePath = xmlFilePath;
            this.DefaultVendorName = defaultVendorName;
            this.DefaultVendorId = defaultVendorId;
            this.DefaultPlId = defaultPlId;
        }
    }
}
