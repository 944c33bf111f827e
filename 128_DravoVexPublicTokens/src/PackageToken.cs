namespace DravoVex.Public.Tokens {
    /// <summary>
    /// Token for get info on a Store Package.
    /// </summary>
    public class PackageToken : PackageManifestToken {
        /// <summary>
        /// Base64 encoded package in specified encoding.
        /// </summary>
        public string EncodedContent { get; set; }
    }
}
