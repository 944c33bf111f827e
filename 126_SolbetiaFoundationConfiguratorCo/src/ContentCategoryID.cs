using Solbetia.Foundation.Catalog.Services.Common;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// An identifier class for content category.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ContentCategoryID : ContentItemID
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentCategoryID"/> class.
        /// </summary>
        /// <param name="originalCategoryID">The original catalog API ID.</param>
        public ContentCategoryID(Foundation.Catalog.Services.Common.CatalogItemIdentifier originalCategoryID)
            : base(originalCategoryID)
        {

        }

        #endregion
    }
}
