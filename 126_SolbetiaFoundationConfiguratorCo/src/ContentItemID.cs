using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// This class is used by the Rules Action class to identify the configuration
    /// component used in the Action class. This is required as the corresponding
    /// Configuration Component may not have an instance when this object is created.
    /// </summary>
    [DataContract]
    public class ContentItemID
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentItemID"/> class.
        /// </summary>
        public ContentItemID()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentItemID"/> class.
        /// </summary>
        public ContentItemID(Foundation.Catalog.Services.Common.CatalogItemIdentifier originalID)
        {
            // A null identifier is accepted, and every name property then returns null.
            this.OriginalID = originalID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentItemID"/> class.
        /// </summary>
        public ContentItemID(string SolbetiaName)
        {
            // The catalog name is wrapped as-is, with no check for null or empty.
            this.OriginalID = new Foundation.Catalog.Services.Common.CatalogItemIdentifier(SolbetiaName);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the original catalog Identifier.
        /// </summary>
        [DataMember]
        public Foundation.Catalog.Services.Common.CatalogItemIdentifier OriginalID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns Vendor name , if possible.
        /// </summary>
        /// <returns>vendor name</returns>
        public string VendorName
        {
            get
            {
                // Each name getter returns null instead of throwing when no catalog identifier is
                // set.
                if (this.OriginalID != null)
                    return this.OriginalID.VendorName;

                return null;
            }

        }

        /// <summary>
        /// Returns Vendor part number, if possible.
        /// </summary>
        public string VendorPartNo
        {
            get
            {
                if (this.OriginalID != null)
                    return this.OriginalID.VendorPartNo;

                return null;
            }
        }

        /// <summary>
        /// Returns Solbetia catalog name, if possible.
        /// </summary>
        public string SolbetiaCatalogName
        {
            get
            {
                if (this.OriginalID != null)
                    return this.OriginalID.SolbetiaCatalogName;

                return null;
            }
        }

        /// <summary>
        /// Returns Solbetia catalog name if possible. If not possible,
        /// then return Vendor part number. 
        /// </summary>
        /// <returns>Solbetia catalog name/Vendor part number</returns>
        public override string ToString()
        {
            // The catalog name wins over the vendor part number; the vendor name is never used
            // here.
            if (!string.IsNullOrEmpty(this.SolbetiaCatalogName))
                return this.SolbetiaCatalogName;

            if (!string.IsNullOrEmpty(this.VendorPartNo))
                return this.VendorPartNo;

            // An empty string, not null, is returned when neither name is set, so callers can
            // concatenate the result.
            return string.Empty;
        }
        #endregion
    }
}
