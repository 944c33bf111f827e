namespace WSSoapCompression {
    using System;
    using System.IO;
    using System.Text;
    using System.Web.Services.Protocols;

    using NZlib.Zip;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// SOAP extension that compresses and decompresses the SOAP messages.
    /// </summary>
    public class WSCompress : SoapExtension {
        private Stream _networkStream;
        private MemoryStream _bufferedStream;
        private CompressionLevels _compressionLevel = CompressionLevels.High;

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public WSCompress() : base() { }

        /// <summary>
        /// The method is called to give the extension an opportunity to chain a custom Stream.
        /// 
        /// Pay attention: Notice that this call is made during the construction of the proxy object which means that 
        /// this call was made in a different context (in the object) than the other stages use (they are in a channel)!
        /// Therefore storing references to streams won't work between the different stages out of the box.
        /// </summary>
        /// <param name="stream">The Stream that chains</param>
        /// <returns>A Base Stream</returns>
        public override Stream ChainStream(Stream stream) {
            // The framework writes the serialized message into, or reads it from, the returned
            // buffer. The stream passed in is kept so Compress and Decompress can move the bytes
            // across.
            _networkStream = stream;
            _bufferedStream = new MemoryStream();
            return _bufferedStream;
        }

        /// <summary>
        /// The ProcessMessage method is the entry for compression and decompression
        /// </summary>
        /// <param name="message">The SOAP message of the call/response</param>
        public override void ProcessMessage(SoapMessage message) {
            switch (message.Stage) {
                case SoapMessageStage.AfterDeserialize:
                    break;
                case SoapMessageStage.AfterSerialize:
                    Compress();
                    break;
                case SoapMessageStage.BeforeDeserialize:
                    Decompress();
                    break;
                case SoapMessageStage.BeforeSerialize:
                    break;
            }
        }
        /// <summary>
        /// Compress the message with the given compression level
        /// </summary>
        private void Compress() {
            // An empty buffer writes nothing to the network stream in either branch.
            if (_compressionLevel != CompressionLevels.None && _bufferedStream.Length > 0) {
                using (MemoryStream bufferPlain = new MemoryStream()) {
                    using (ZipOutputStream zipStream = new ZipOutputStream(bufferPlain)) {
                        // The enum values are the deflate levels themselves (3, 6, 9), so High
                        // passes 9.
                        zipStream.SetLevel(Convert.ToInt32(_compressionLevel));
                        ZipEntry ze = new ZipEntry("SoapBody");
                        zipStream.PutNextEntry(ze);
                        CopyStream(_bufferedStream, zipStream);
                        zipStream.Finish();
                        // Finish must run before the buffer is read so the zip trailer is in it.
                        // GetBuffer can return more bytes than were written, so only Length bytes
                        // are encoded.
                        string plain = Convert.ToBase64String(bufferPlain.GetBuffer(), 0, (int)bufferPlain.Length);
                        zipStream.Close();
                        // Base64 text is ASCII, so UTF-8 yields one byte per character.
                        Byte[] bytesOut = Encoding.UTF8.GetBytes(plain);
                        _networkStream.Write(bytesOut, 0, bytesOut.Length);
                    }
                }
            } else if (_bufferedStream.Length > 0) {
                CopyStream(_bufferedStream, _networkStream);
            }
        }

        /// <summary>
        /// Decompresses the message
        /// </summary>
        private void Decompress() {
            // The peer must use a non-None level too, because this branch expects Base64 zip data
            // and FromBase64String throws on plain XML.
            if (_compressionLevel != CompressionLevels.None) {
                string xmlIn = string.Empty;
                using (StreamReader reader = new StreamReader(_networkStream, Encoding.UTF8)) {
                    xmlIn = reader.ReadToEnd();
                    reader.Close();
                }
                byte[] Buffer = Convert.FromBase64String(xmlIn);
                using (MemoryStream bufferPlain = new MemoryStream(Buffer)) {
                    using (ZipInputStream zipStream = new ZipInputStream(bufferPlain)) {
                        // Only the first entry is read, which is the single entry that Compress
                        // writes.
                        ZipEntry ze = zipStream.GetNextEntry();
                        int size = 1;
                        const int bufferLength = 4096;
                        byte[] buffer = new byte[bufferLength];
                        // size starts at 1 so the loop runs at least once. Read returns 0 at the
                        // end of the entry.
                        while (size > 0) {
                            size = zipStream.Read(buffer, 0, bufferLength);
                            if (size > 0)
                                _bufferedStream.Write(buffer, 0, size);
                        }
                        zipStream.Close();
                    }
                }
            } else {
                string xmlIn = string.Empty;
                using (StreamReader reader = new StreamReader(_networkStream)) {
                    xmlIn = reader.ReadToEnd();
                    reader.Close();
                }
                byte[] bytesIn = Encoding.UTF8.GetBytes(xmlIn);
                _bufferedStream.Write(bytesIn, 0, bytesIn.Length);
            }
            // Rewind the buffer so the deserializer reads the restored message from its first
            // byte.
            _bufferedStream.Position = 0;
        }

        /// <summary>
        /// Copies data from one stream into another
        /// </summary>
        /// <param name="from">Provides the source for this copy</param>
        /// <param name="to">Provides the destiation for this copy</param>
        private void CopyStream(Stream from, Stream to) {
            // The source has just been written and sits at its end, so it is rewound. A stream
            // that cannot seek is copied from its current position.
            if (from.CanSeek) from.Seek(0, SeekOrigin.Begin);
            const int bufferLength = 4096;
            Byte[] oBuffer = new Byte[bufferLength];
            while (true) {
                int count = from.Read(oBuffer, 0, oBuffer.Length);
                if (count <= 0)
                    break;
                to.Write(oBuffer, 0, count);
            }
        }

        /// <summary>
        /// The GetInitializer methods return an extension specific state that is initialized on this call and passed back to Initialize.
        /// This method is called once per SOAP cycle
        /// </summary>
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute) {
            // This throws InvalidCastException if the attribute is not a WSCompression.
            CompressionLevels initializer = ((WSCompression)attribute).CompressionLevel;
            return (initializer);
        }

        /// <summary>
        /// This version of the GetInitializer method is used in situations where the extension
        /// is configured via a config file instead of using an attribute. This method is called once per AppDomain
        /// </summary>
        public override object GetInitializer(Type type) {
            return null;
        }

        /// <summary>
        /// The Initialize method is called passing it the state returned by either GetInitializer method. 
        /// This method is called once per SOAP cycle
        /// </summary>
        /// <param name="initializer">Holds that value returned from GetInitializer</param>
        public override void Initialize(object initializer) {
            // A null initializer, such as the one from config-based setup, falls back to High.
            _compressionLevel = initializer is CompressionLevels ? (CompressionLevels)initializer : CompressionLevels.High;
        }
    }
}
