namespace NZlib.Zip {
    /// <summary>
    /// Defines the contents of the method field in zip headers.
    /// </summary>
    public enum CompressionMethod {
        /// <summary>
        /// The file is stored (no compression)
        /// </summary>
        Stored = 0,
        /// <summary>
        /// The file is Deflated
        /// </summary>
        Deflated = 8,
    }
}
