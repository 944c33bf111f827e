// Stand-in for SevenZipSharp's option enums (SevenZip namespace): only the values the callers name.
namespace SevenZip
{
    public enum CompressionLevel { None, Fast, Low, Normal, High, Ultra }

    public enum CompressionMethod { Copy, Deflate, Deflate64, BZip2, Lzma, Lzma2, Ppmd, Default }

    public enum OutArchiveFormat { SevenZip, Zip, GZip, BZip2, Tar, XZ }

    public enum CompressionMode { Create, Append }

    public enum ZipEncryptionMethod { ZipCrypto, Aes128, Aes192, Aes256 }
}
