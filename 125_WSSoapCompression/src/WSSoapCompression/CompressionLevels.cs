namespace WSSoapCompression {
    /// <summary>
    /// Enumeration for available Compression levels
    /// </summary>
    public enum CompressionLevels {
        /// <summary>
        /// No compression
        /// </summary>
        None = 0,
        /// <summary>
        /// Low compression
        /// </summary>
        Low = 3,
        /// <summary>
        /// Medium compression
        /// </summary>
        Medium = 6,
        /// <summary>
        /// High compression
        /// </summary>
        High = 9
    }
}
