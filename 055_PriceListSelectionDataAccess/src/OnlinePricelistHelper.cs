using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace PriceListSelectionDataAccess
{
    #region Inernal Class DynamicPricelistHelper
    /// <summary>
    /// Vendor keys are ids as decimal strings, so a lookup uses vendorId.ToString().
    /// </summary>
    internal class DynamicPricelistHelper : OnlinePricelistHelper
    {
        private Dictionary<string, string> _vendorsList = new Dictionary<string, string>();

        internal Dictionary<string, string> DynamicVendorsList
        {
            get { return _vendorsList; }
        }

        internal override bool isRelevantVendor(int vendorId)
        {
            return DynamicVendorsList.ContainsKey(vendorId.ToString());
        }

        internal override void Init()
        {
            // The dictionary is filled by ref and may be replaced, so read it through
            // DynamicVendorsList rather than keeping a reference.
            DxAPI.Application.OnlinePricingVendorsList(ref _vendorsList);
        }
    }
    #endregion

    #region Abstract Class OnlinePricelistHelper
    internal abstract class OnlinePricelistHelper
    {
        protected Dictionary<int, string> _xmlHeaderPricelist = new Dictionary<int, string>();

        internal OnlinePricelistHelper()
        {
            // Init is called from the base constructor, before any derived constructor body runs.
            // Derived field initializers have already run, so _vendorsList exists by then.
            Init();
        }

        //Instantiates the bonline pricing parameters
        internal abstract void Init();

        //Idicates if the vendor is one of the vendors that rely on "online pricing"
        internal abstract bool isRelevantVendor(int vendorId);

        /// <summary>
        /// The dictionary which contains the headers of each pricelist
        /// </summary>
        internal Dictionary<int, string> XmlHeaderPriceList
        {
            get { return _xmlHeaderPricelist; }
        }

        /// <summary>
        /// Loads the Cisco setting file - this file holds the translation accros pricelist_id and a catalog path
        /// </summary>
        /// <param name="filePath">The path of the Cisco setting file</param>
        internal bool LoadFile(string filePath)
        {
            //Safety
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return false;

            using (XmlTextReader reader = new XmlTextReader(filePath))
            {
                // A null resolver keeps external DTD and entity references in the file from being
                // resolved.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    //Checks that it finds the start node and it has attributes
                    if (reader.Name == DbResource.HEADER_XML_NODE_NAME && reader.HasAttributes)
                    {
                        int catelogId;
                        bool res;
                        string catalogPath = null;

                        //Moving into the attribute "catalog_id"
                        if (reader.MoveToAttribute(DbResource.XML_ATTRIBUTE_ID))
                        {
                            //Loading the "catalog_id"
                            res = int.TryParse(reader.Value, out catelogId);

                            //Next node
                            if (reader.Read())
                            {
                                 // After the id attribute, Read moves to the next node, normally
                                 // the element text, which is stored as the catalog path.
                                 catalogPath = reader.Value;

                                 //Adding the value attached to the catalog_id
                                 if (res && _xmlHeaderPricelist.ContainsKey(catelogId) == false)
                                 {
                                     _xmlHeaderPricelist.Add(catelogId, catalogPath);
                                 }
                             }
                        }
                    }
                }
            reader.Close();
            }
            // Returns true once the file has been read, even if nothing was added. It returns
            // false only for an empty path or a missing file. Malformed XML throws.
            return true;
        }

        /// <summary>
        /// Checks whether the pricelist of an online-priced vendor is found in the loaded setting file
        /// </summary>
        /// <param name="vendorId">Id of the vendor</param>
        /// <param name="pricelistId">Id pricelist</param>
        internal bool HeadersValidation(int vendorId, int pricelistId)
        {
            //Not relevant vendor for "online pricing" === !INFOLOG
            if (!isRelevantVendor(vendorId))
                return true;
            
            //Validation
            if (XmlHeaderPriceList == null || XmlHeaderPriceList.Keys == null)
                return false;

            // Vendors outside online pricing always pass. Relevant vendors pass only when LoadFile
            // loaded that pricelist id.
            return XmlHeaderPriceList.ContainsKey(pricelistId);
        }
    }
    #endregion
}
