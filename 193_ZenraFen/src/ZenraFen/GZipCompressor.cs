using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
namespace ZenraFen
{
    /// <summary>
    /// A GZIP implementation of the compressor.
    /// The compressed part is represent using base64.
    /// </summary>
    public class GZipCompressor : ICompressor
    {
        // The read chunk size.
        private const int BUFFER_SIZE = 100;


        public GZipCompressor()
        {     
        }

        #region ICompressor Members

        /// <summary>
        /// Compress the given input with GZIP.
        /// The output string is a base64 format.
        /// </summary>
        public bool Compress(string input, out string output)
        {
            output = "";

            // Converts to byte array.
            byte[] buffer = Encoding.UTF8.GetBytes(input);

            // A memory stream to hold the comrpessed buffer.
            using (MemoryStream msCompressed = new MemoryStream())
            {
                // Compress to the memory stream.
                using (GZipStream zipStream = new GZipStream(msCompressed,
                    CompressionMode.Compress, true))
                {
                    // The output is read only after this using block ends: disposing writes the
                    // final block and the GZIP trailer, and the leaveOpen argument keeps
                    // msCompressed usable.
                    zipStream.Write(buffer, 0, buffer.Length);
                }

                // Represent using base64 coding.
                output = Convert.ToBase64String(msCompressed.ToArray());
            }

            return true;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <returns>Nothing, an exception is thrown.</returns>
        public bool Compress(XmlNode xn, out string output)
        {
            // This overload always throws; only the string overload compresses.
            throw new Exception("This method is not supported");
        }

        /// <summary>
        /// Decompress the given GZIP string.
        /// The given string is in base64 format.
        /// </summary>
        public bool Decompress(string input, out string output)
        {
            output = "";

            // The input is expected to be the base64 text that Compress produces.
            Base64Decoder base64 = new Base64Decoder(input.ToCharArray());
            byte[] buff = base64.GetDecoded();

            // A memory stream to hold the compressed buffer.
            MemoryStream msCopared = new MemoryStream(buff);
            GZipStream zipDecode = new GZipStream(msCopared, CompressionMode.Decompress);

            // The output grows with the data actually extracted, so the size
            // stored in the GZIP trailer is not relied on.
            MemoryStream msDecompressed = new MemoryStream();
            // Chunks are 100 bytes; a smaller buffer only means more reads, not different output.
            byte[] chunk = new byte[BUFFER_SIZE];
            int readBytes = 0;

            // Extract.
            while (true)
            {
                readBytes = zipDecode.Read(chunk, 0, BUFFER_SIZE);

                // Read returns 0 only at the end of the stream, which ends the loop.
                if (readBytes == 0)
                    break;

                msDecompressed.Write(chunk, 0, readBytes);
            }

            zipDecode.Close();
            zipDecode.Dispose();

            // Decode.
            output = Encoding.UTF8.GetString(msDecompressed.GetBuffer(), 0, (int)msDecompressed.Length);

            msDecompressed.Close();
            msDecompressed.Dispose();

            msCopared.Close();
            msCopared.Dispose();

            return true;
        }

        #endregion

        
    }
}
