using Solbetia.Foundation.Catalog.Services.Common;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// An identifier object for a content spec that is being queried.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ContentSpecID
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSpecID"/> class.
        /// </summary>
        /// <param name="originalSpecID">The original catalog API spec ID.</param>
        public ContentSpecID(SpecTypeIdentifier originalSpecID)
        {
            // The identifier is kept as given, and null is allowed.
            this.OriginalSpecID = originalSpecID;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the original catalog API Spec ID.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SpecTypeIdentifier OriginalSpecID
        {
            get;
            set;
        }

        #endregion
    }
}
