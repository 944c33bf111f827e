/*
 * Turns text into a compact printable string and back. Text becomes UTF-8 bytes, is
 * gzip-compressed twice by one shared static GzipCompressor, and is then Base64-encoded.
 * DecodeString undoes these steps in reverse order. The charset and compressor are reached through
 * overridable getters, so a subclass can swap either one, but encoding and decoding must agree on
 * both. The static constructor fills both fields before any instance method reads them.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.common
{
    [Implements(new string[] { "com.soldetro.common.IStringCodec" })]
    [SourceFile(null)]
    public class CompressedTextCodec : java.lang.Object, IStringCodec
    {
        [Modifiers(Modifiers.Protected | Modifiers.Static | Modifiers.Final)]
        protected internal static java.nio.charset.Charset Utf8;

        // One instance is shared by every codec, so all encode and decode calls go through the
        // same transform object.
        private static IByteTransform compressor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void InitializeStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompressedTextCodec()
        {
        }

        public virtual java.nio.charset.Charset GetCharset()
        {
            return Utf8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public virtual string EncodeString(string text)
        {
            // The charset name comes from GetCharset, which also chooses the charset for the
            // matching step in DecodeString, so one override changes both sides.
            byte[] raw = java.lang.String.instancehelper_getBytes(text, GetCharset().name());
            byte[] compressedOnce = GetCompressor().EncodeBytes(raw);
            // The already compressed bytes are compressed again. DecodeString unwraps exactly two
            // layers, so changing the count here requires the same change there.
            byte[] compressedTwice = GetCompressor().EncodeBytes(compressedOnce);
            return com.soldetro.util.Base64.encodeBytes(compressedTwice);
        }

        protected internal virtual IByteTransform GetCompressor()
        {
            return compressor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.io.IOException" })]
        public virtual string DecodeString(string text)
        {
            // Base64 is removed first, then the outer gzip layer that was added by the second
            // compress call in EncodeString.
            byte[] decompressedOnce = GetCompressor().DecodeBytes(com.soldetro.util.Base64.decode(text));
            byte[] decompressedTwice = GetCompressor().DecodeBytes(decompressedOnce);
            return java.lang.String.newhelper(decompressedTwice, GetCharset().name());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunSelfTest(string[] args)
        {
            CompressedTextCodec codec = new CompressedTextCodec();
            string original = "OneTwoThreeFour";
            try
            {
                // Round-trips a fixed sample. A mismatch is printed rather than thrown, and an
                // IOException from either step has its stack trace printed.
                string encoded = codec.EncodeString(original);
                string decoded = codec.DecodeString(encoded);
                if (!java.lang.String.instancehelper_equals(original, (object)decoded))
                {
                    java.lang.System.@out.println(new java.lang.StringBuilder().append("Failed to uncompress result ").append(decoded).toString());
                }
            }
            catch (java.io.IOException exception)
            {
                java.lang.Throwable.instancehelper_printStackTrace(exception);
            }
        }

        // Runs once before the class is first used, so both fields are set before GetCharset or
        // GetCompressor can return them.
        static CompressedTextCodec()
        {
            Utf8 = java.nio.charset.Charset.forName("UTF-8");
            compressor = new GzipCompressor();
        }
    }
}
