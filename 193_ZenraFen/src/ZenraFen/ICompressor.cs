/*
 * Defines compression of a string or an XML node into a string, plus reverse decompression, each
 * reporting success as a bool.
 */
using System.Xml;

namespace ZenraFen
{
    public interface ICompressor
    {
        bool Compress(string input, out string output);

        bool Compress(XmlNode input, out string output);

        bool Decompress(string input, out string output);
    }
}
