/*
 * Wraps gzip from the Java zip library as a byte-array transform. EncodeBytes compresses a whole
 * array into an in-memory gzip stream, and DecodeBytes inflates such a stream back into an array.
 * Each call builds its own streams, so no state is kept between calls.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
    [Implements(new string[] { "com.soldetro.common.IByteTransform" })]
    [SourceFile(null)]
    public class GzipCompressor : java.lang.Object, IByteTransform
    {

        private const int BufferSize = 1024;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GzipCompressor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public virtual byte[] EncodeBytes(byte[] data)
        {
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            java.util.zip.GZIPOutputStream gzip = new java.util.zip.GZIPOutputStream((java.io.OutputStream)new java.io.BufferedOutputStream((java.io.OutputStream)output));

            ((java.io.FilterOutputStream)gzip).write(data);
            // finish writes the gzip trailer, and close then flushes the BufferedOutputStream.
            // Without both, output would lack its final bytes and toByteArray would return a
            // truncated stream.
            gzip.finish();
            ((java.util.zip.DeflaterOutputStream)gzip).close();
            output.close();

            // Reading after close works because a ByteArrayOutputStream keeps its contents once it
            // is closed.
            return output.toByteArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public virtual byte[] DecodeBytes(byte[] data)
        {
            java.io.ByteArrayInputStream input = new java.io.ByteArrayInputStream(data);
            // The GZIPInputStream constructor reads the gzip header at once, so input that is not
            // gzip fails here with an IOException.
            java.util.zip.GZIPInputStream gzip = new java.util.zip.GZIPInputStream((java.io.InputStream)new java.io.BufferedInputStream((java.io.InputStream)input));
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream(1024);
            byte[] buffer = new byte[1024];

            int count;
            while (true)
            {
                // read returns -1 at end of stream, and each chunk holds up to 1024 bytes. For
                // example, 2500 inflated bytes arrive as 1024, 1024 and then 452.
                if ((count = ((java.io.FilterInputStream)gzip).read(buffer)) <= 0) break;

                output.write(buffer, 0, count);
            }
            output.close();

            byte[] result = output.toByteArray();
            gzip.close();

            return result;
        }
    }
}
