/*
 * Byte-backed compression choice; the default zero value is None, meaning no compression.
 */
namespace DravoVex.Public.Tokens {
    public enum CompressionType : byte {
        None = 0,
        Zip = 1
    }
}
