using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A helper class that is passed by a client wrapper to the engine.
    /// The client wrapper may intend to change an AssetSpec for an Asset
    /// and should ideally pass a List of this type to the engine's Add/Remove functions.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ContentSpecInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSpecInfo"/> class.
        /// </summary>
        /// <param name="originalSpecInfo">The original spec info.</param>
        public ContentSpecInfo(object originalSpecInfo)
        {
            // Any object is accepted, and null is allowed; the engine decides how to read it.
            this.OriginalSpecInfo = originalSpecInfo;
        }

        #endregion

        #region Properties
       
        /// <summary>
        /// Gets the original catalog API spec info.
        /// </summary>
        /// <value>The original spec info.</value>
        public object OriginalSpecInfo
        {
            get;
            set;
        }
        #endregion
    }
}
