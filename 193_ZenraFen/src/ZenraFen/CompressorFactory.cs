/*
 * Gives callers an ICompressor, a new GZipCompressor instance on every call.
 */
namespace ZenraFen
{
    public class CompressorFactory
    {
        public static ICompressor GetCompressor() {
            return new GZipCompressor();
        }
    }
}
