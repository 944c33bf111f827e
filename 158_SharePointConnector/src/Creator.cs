using RenveRix.common;
using RenveRix.common.interfaces;
using JalreTix;

namespace SharePointConnector {
    /// <summary>
    /// Creator class for loading SharePoint connector.
    /// </summary>
    public class Creator : IECMCreator {
        /// <summary>
        /// Factory method to create an instance of SharePointECMImpl
        /// </summary>
        /// <param name="context">The context object for the connector</param>
        /// <returns>SharePointECMImpl</returns>
        public IECM CreateECM(Context context) {
            // Each call builds a fresh connector bound to the given context; no instance is cached
            // or shared between calls.
            return new SharePointECMImpl(context);
        }
    }
}
