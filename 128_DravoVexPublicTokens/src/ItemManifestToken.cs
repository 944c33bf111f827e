namespace DravoVex.Public.Tokens {
    /// <summary>
    /// Base token for getting package and version info and manage their basic attributes.
    /// </summary>
    public class ItemManifestToken : KeyToken {
        /// <summary>
        /// Shared by package and asset manifests, so these attributes apply at both levels.
        /// </summary>
        public bool IsCompressed { get; set; }
        public string Comments { get; set; }
        public string Description { get; set; }
    }
}
