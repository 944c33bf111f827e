using System;

namespace DravoVex.Public.Tokens {
    /// <summary>
    /// Byte-backed with implicit values Package = 0, Version = 1, Asset = 2; the default is
    /// Package, so reordering changes stored and sent values.
    /// </summary>
    public enum ResourceType : byte {
        /// <summary>
        /// Package resource related requests are shared across instances 
        /// and can be modified or deleted by other than owner.
        /// </summary>
        Package,
        /// <summary>
        /// Version resource related requests are private when the server instance 
        /// does not wait for commit. An attempt to modify or delete resource (without 
        /// the version committed ) is denied.
        /// </summary>
        Version,
        /// <summary>
        /// Asset resource related reques is always private: Assets are not committed,
        /// and return to the owner instance, are generated only by the owner instance
        /// and are destroyed after commit.
        /// </summary>
        Asset
    }
}
