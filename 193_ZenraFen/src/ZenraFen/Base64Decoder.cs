using System;

namespace ZenraFen
{
    /// <summary>
    /// Decodes Base64 text given as characters (used by GZipCompressor.Decompress).
    /// </summary>
    public class Base64Decoder
    {
        private readonly char[] _source;

        public Base64Decoder(char[] input)
        {
            _source = input;
        }

        public byte[] GetDecoded()
        {
            return Convert.FromBase64CharArray(_source, 0, _source.Length);
        }
    }
}
