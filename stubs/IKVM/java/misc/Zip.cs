// Stand-in for java.util.zip GZIP and deflate streams, carried by System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
    /// <summary>java.util.zip.DeflaterOutputStream: zlib format (2-byte header, deflate data, Adler-32).</summary>
    public class DeflaterOutputStream : java.io.FilterOutputStream
    {
        /// <summary>
        /// All compressed output waits in this buffer until finish or close, so nothing reaches the
        /// wrapped stream before then, unlike Java, which writes as it deflates.
        /// </summary>
        private readonly MemoryStream raw = new MemoryStream();
        private readonly DeflateStream deflate;
        private uint a = 1, b;
        private bool finished;
        public DeflaterOutputStream(java.io.OutputStream output) : base(output) { deflate = new DeflateStream(raw, CompressionMode.Compress, true); }
        public override void write(int v) => write(new[] { (byte)v }, 0, 1);
        public override void write(byte[] buf, int off, int len)
        {
            for (int i = off; i < off + len; i++) { a = (a + buf[i]) % 65521; b = (b + a) % 65521; }
            deflate.Write(buf, off, len);
        }
        public virtual void finish()
        {
            if (finished) return;
            finished = true;
            deflate.Dispose();
            WriteTrailer(raw.ToArray(), (b << 16) | a);
        }
        protected virtual void WriteTrailer(byte[] data, uint adler)
        {
            @out.write(new byte[] { 0x78, 0x9C }, 0, 2);
            @out.write(data, 0, data.Length);
            @out.write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
        }
        /// <summary>
        /// Does nothing here, not even flush the wrapped stream, as Java's flush does.
        /// </summary>
        public override void flush() { }
        public override void close() { finish(); @out.close(); }
    }

    /// <summary>java.util.zip.GZIPOutputStream: the same deflate data in the gzip format.</summary>
    public class GZIPOutputStream : DeflaterOutputStream
    {
        private readonly MemoryStream plain = new MemoryStream();
        private bool done;
        public GZIPOutputStream(java.io.OutputStream output) : base(output) { }
        public GZIPOutputStream(java.io.OutputStream output, int size) : base(output) { }
        public override void write(byte[] buf, int off, int len) => plain.Write(buf, off, len);
        public override void finish()
        {
            if (done) return;
            done = true;
            var gz = new MemoryStream();
            using (var z = new GZipStream(gz, CompressionMode.Compress, true)) { byte[] d = plain.ToArray(); z.Write(d, 0, d.Length); }
            byte[] data = gz.ToArray();
            @out.write(data, 0, data.Length);
        }
    }

    public class InflaterInputStream : java.io.FilterInputStream
    {
        /// <summary>Reads the zlib format DeflaterOutputStream writes.</summary>
        public InflaterInputStream(java.io.InputStream input) : base(Open(input, false)) { }
        protected InflaterInputStream(java.io.InputStream input, bool gzip) : base(Open(input, gzip)) { }
        private static java.io.InputStream Open(java.io.InputStream input, bool gzip)
        {
            Stream s = java.io.JavaStreams.Of(input);
            if (gzip) return new java.io.InputStreamWrapper(new GZipStream(s, CompressionMode.Decompress));
            // The two zlib header bytes are skipped unchecked here, and the Adler-32 trailer is
            // never verified, unlike Java, which rejects a bad header.
            s.ReadByte(); s.ReadByte();
            return new java.io.InputStreamWrapper(new DeflateStream(s, CompressionMode.Decompress));
        }
    }

    public class GZIPInputStream : InflaterInputStream
    {
        public GZIPInputStream(java.io.InputStream input) : base(input, true) { }
        public GZIPInputStream(java.io.InputStream input, int size) : base(input, true) { }
    }
}

namespace java.io
{
    /// <summary>Gives the .NET stream under a Java stream (for the zip streams).</summary>
    public static class JavaStreams
    {
        public static Stream Of(InputStream i) => JavaStream.Of(i);
        public static Stream Of(OutputStream o) => JavaStream.Of(o);
    }
}
