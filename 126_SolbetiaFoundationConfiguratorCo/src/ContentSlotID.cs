using System;
using Solbetia.Foundation.Catalog.Services.Common;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// An identifier object for a content slot that gets queried.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ContentSlotID
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSlotID" /> class.
        /// </summary>
        /// <param name="originalSlotID">The original catalog API slot ID.</param>
        public ContentSlotID(ExtensionPointIdentifier originalSlotID)
        {
            this.OriginalSlotID = originalSlotID;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSlotID"/> class.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="slotIndex">Index of the slot.</param>
        public ContentSlotID(ConfigurationComponent component, short slotIndex)
        {
            // The component must not be null and must have a catalog identifier, or this throws
            // NullReferenceException.
            this.OriginalSlotID = new ExtensionPointIdentifier(component.CatalogID.OriginalID, slotIndex);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the original catalog slot identifier.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ExtensionPointIdentifier OriginalSlotID
        {
            get;
            set;
        }

        #endregion
    }
}
