namespace WSSoapCompression {
    using System;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Marks a web method whose SOAP messages are compressed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class WSCompression : SoapExtensionAttribute {
        /// <summary>
        /// Returns the Type of the SoapExtension.
        /// </summary>
        public override Type ExtensionType {
            // The framework creates a WSCompress instance for each method marked with this
            // attribute.
            get { return typeof(WSCompress); }
        }

        /// <summary>
        /// The priority of the extension.
        /// </summary>
        public override int Priority {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Gets / Sets Compression Level
        /// </summary>
        public CompressionLevels CompressionLevel {
            get { return _comrpessionLevel; }
            set { _comrpessionLevel = value; }
        }

        private int _priority = 0;
        /// <summary>
        /// The default of High matches the fallback in WSCompress.Initialize.
        /// </summary>
        private CompressionLevels _comrpessionLevel = CompressionLevels.High;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public WSCompression() : base() { }

        /// <summary>
        /// Overloaded Constructor, takes the compressions level as parameter
        /// </summary>
        /// <param name="level">gewünschte Kompression</param>
        public WSCompression(CompressionLevels level) : base() {
            // None turns off compression in both directions, so client and server must agree on
            // whether it is None.
            _comrpessionLevel = level;
        }
    }
}
