/*
 * Shared helpers for byte arrays, text encodings, hex, Base64 and PEM data, string joining and
 * splitting, and big-endian integer packing. Most array helpers treat null as empty and clamp
 * offsets rather than throw, while charset conversions wrap encoding failures in
 * InternalException. Encode and Decode run data through iph80aw with a numeric format and return
 * an empty array when that throws InternalException. The PEM helpers use format 1, the format that
 * Base64Encode and Base64Decode pass.
 */
namespace nsoftware.core
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using nsoftware.core.j2cs;

    internal class Utils
    {
        internal static byte[] EmptyBytes = new byte[0];
        internal static string EmptyString = "";
        internal static byte[] CrLfBytes = new byte[] { 13, 10 };
        internal static string CrLf = "\r\n";
        internal static byte[] SpaceBytes = new byte[] { 32 };
        internal static byte[] TabBytes = new byte[] { 9 };
        internal static string UsAscii = "US-ASCII";
        internal static string Utf8 = "UTF8";
        internal static string Latin1 = "ISO-8859-1";
        internal static string Iso2022Jp = "ISO-2022-JP";
        internal static string ShiftJis = "SJIS";
        /// <summary>
        /// An empty name means the platform default wherever Encoding.Default is chosen for it, as
        /// in GetBytes and in CharsetSettings.
        /// </summary>
        internal static string DefaultCharset = EmptyString;
        internal static string AutoCharset = EmptyString;
        internal static byte[] CertificateBegin = Utils.GetLatin1Bytes("-----BEGIN CERTIFICATE-----");
        internal static byte[] CertificateEnd = Utils.GetLatin1Bytes("-----END CERTIFICATE-----");

        public static string NotNull(string text)
        {
            return text == null ? EmptyString : text;
        }

        public static byte[] NotNull(byte[] data)
        {
            return data == null ? EmptyBytes : data;
        }

        public static byte[] CopyOf(byte[] data)
        {
            // Null gives the shared empty array rather than a new one.
            return data == null ? EmptyBytes : Utils.CopyUnchecked(data, 0, data.Length);
        }

        public static byte[] CopyOfRange(byte[] data, int offset, int length)
        {
            if (data == null)
            {
                return EmptyBytes;
            }
            // Offset and length are clamped into the array instead of throwing. For a 10-byte
            // array, offset 8 with length 5 gives the last 2 bytes, and offset -3 becomes 0.
            if (offset < 0)
            {
                offset = 0;
            }
            else if (offset > data.Length)
            {
                offset = data.Length;
            }
            if (length < 0)
            {
                length = 0;
            }
            if (offset + length > data.Length)
            {
                length = data.Length - offset;
            }
            return Utils.CopyUnchecked(data, offset, length);
        }

        private static byte[] CopyUnchecked(byte[] data, int offset, int length)
        {
            byte[] result = new byte[length];
            SystemUtil.ArrayCopy(data, offset, result, 0, length);
            return result;
        }

        internal static byte[] Base64Decode(byte[] data)
        {
            return Utils.Decode(1, data);
        }

        internal static byte[] Base64Encode(byte[] data)
        {
            return Utils.Base64Encode(data, 0, data.Length);
        }

        internal static byte[] Base64Encode(byte[] data, int offset, int length)
        {
            return Utils.Encode(1, data, offset, length);
        }

        internal static byte[] Decode(int format, byte[] data)
        {
            return Utils.Decode(format, data, 0, data.Length);
        }

        internal static byte[] Decode(int format, byte[] data, int offset, int length)
        {
            iph80aw coder = new iph80aw(null, new Object());
            coder.b(data, offset, length);
            coder.e(format);
            try
            {
                coder.n();
            }
            catch (InternalException)
            {
                // Any InternalException while decoding yields an empty array, so bad input and
                // empty input give the same result.
                return EmptyBytes;
            }
            return coder.ah();
        }

        internal static string EncodeString(int format, string text)
        {
            return Utils.GetDefaultString(Utils.Encode(format, Utils.GetDefaultBytes(text)));
        }

        internal static byte[] Encode(int format, byte[] data)
        {
            return Utils.Encode(format, data, 0, data.Length);
        }

        internal static byte[] Encode(int format, byte[] data, int offset, int length)
        {
            iph80aw coder = new iph80aw(null, new Object());
            coder.a(data, offset, length);
            coder.e(format);
            try
            {
                coder.v();
            }
            catch (InternalException)
            {
                return EmptyBytes;
            }
            return coder.l();
        }

        internal static int ReadInt(byte[] data, int offset, int length)
        {
            // Big-endian over at most 4 bytes and cut short at the array end: bytes 01 02 03 with
            // length 3 give 0x010203 = 66051.
            if (length > 4)
            {
                length = 4;
            }
            if (offset + length > data.Length)
            {
                length = data.Length - offset;
            }
            int result = 0;
            for (int i = offset; i < offset + length; i++)
            {
                result = (result << 8) | (data[i] & 0xff);
            }
            return result;
        }

        internal static string ToHexByte(int value)
        {
            try
            {
                string hex = Utils.ToHex(value).ToUpper();
                // Keeps two hex digits: 10 gives "0A" and 255 gives "FF". Values above 255 keep
                // the leading digits, so 300 ("12C") gives "12".
                return hex.Length > 2 ? Utils.Substring(hex, 0, 2) : (hex.Length < 2 ? ("0" + hex) : hex);
            }
            catch (Exception)
            {
                throw new InternalException(202, "Invalid argument.");
            }
        }

        internal static string ToHexString(byte[] data)
        {
            return Utils.ToHexString(data, " ");
        }

        internal static string ToHexString(byte[] data, string separator)
        {
            if (data == null)
            {
                return EmptyString;
            }
            iph80g result = new iph80g();
            // Example: bytes 0A FF with the default separator give "0A FF", with no separator
            // after the last byte.
            for (int i = 0; i < data.Length; i++)
            {
                result.a(Utils.ToHexByte(data[i]));
                if (i < data.Length - 1)
                {
                    result.a(separator);
                }
            }
            return result.a();
        }

        public static byte[] DecodeCertificate(byte[] data)
        {
            return Utils.DecodePem(data, "CERTIFICATE");
        }

        internal static byte[] EncodePem(byte[] data, string label)
        {
            if (data == null || data.Length == 0)
            {
                return EmptyBytes;
            }
            byte[] header = Utils.GetLatin1Bytes("-----BEGIN " + label.ToUpper() + "-----\r\n");
            byte[] footer = Utils.GetLatin1Bytes("-----END " + label.ToUpper() + "-----");
            // Only data with a byte above 127 is Base64-encoded. Text that is already ASCII, such
            // as existing Base64, is wrapped as it is.
            if (Utils.IsBinary(data))
            {
                data = Utils.Base64Encode(data);
            }
            byte[] lineBreak = iph80af.c(data, CrLfBytes) ? EmptyBytes : CrLfBytes;
            return new iph80af().d(header).d(data).d(lineBreak).d(footer).c();
        }

        internal static bool IsBinary(byte[] data)
        {
            // Only the first 5000 bytes are checked, so a high byte further in is not seen. Empty
            // data counts as text.
            int limit = data.Length < 5000 ? data.Length : 5000;
            for (int i = 0; i < limit; i++)
            {
                if (data[i] > 127)
                {
                    return true;
                }
            }
            return false;
        }

        internal static byte[] DecodePem(byte[] data, string label)
        {
            if (data == null || data.Length == 0) return EmptyBytes;
            byte[] header = Utils.GetLatin1Bytes("-----BEGIN " + label.ToUpper() + "-----");
            byte[] footer = Utils.GetLatin1Bytes("-----END " + label.ToUpper() + "-----");
            iph80af buffer = new iph80af();
            buffer.a(data);
            int start = buffer.c(header);
            // Without a header, the bytes are taken as a string for iph80o. When its b() check
            // passes, the content read through iph80m replaces data before the header is searched
            // for again.
            if (start == -1)
            {
                iph80o file = new iph80o(Utils.GetDefaultString(data));
                if (file.b())
                {
                    try
                    {
                        iph80m input = new iph80m(file);
                        data = new byte[(int) file.c()];
                        int read = 0;
                        int total = 0;
                        // Reads until Read returns 0 or less, filling the array sized from
                        // file.c().
                        while ((read = input.Read(data, total, data.Length - total)) > 0)
                        {
                            total += read;
                        }
                        input.Close();
                        buffer.a(data);
                    }
                    catch (IOException)
                    {
                        return EmptyBytes;
                    }
                }
                start = buffer.c(header);
            }
            // With no header at all, the whole input is taken as the body, so bare Base64 or raw
            // binary also decodes.
            if (start >= 0)
            {
                start += header.Length;
            }
            else
            {
                start = 0;
            }
            int end = buffer.b(footer, start);
            // A missing footer extends the body to the end of the data.
            if (end < start) end = data.Length;
            data = Utils.CopyOfRange(data, start, end - start);
            // Binary bodies are returned as they are; text bodies are Base64-decoded.
            return Utils.IsBinary(data) ? data : Utils.Base64Decode(data);
        }

        internal static bool CertificatesEqual(byte[] first, byte[] second)
        {
            return iph80af.a(Utils.DecodeCertificate(first), Utils.DecodeCertificate(second));
        }

        public static int PaddedLength(int length, int blockSize)
        {
            // Always adds at least one byte: 13 with block 8 gives 16, and 16 gives 24. A
            // blockSize of 0 throws DivideByZeroException.
            return length + (blockSize - (length % blockSize));
        }

        public static string Join(string separator, string[] parts)
        {
            return Utils.Join(separator, parts, 0, parts != null ? parts.Length : 0);
        }

        public static string Join(string separator, string[] parts, int start, int limit)
        {
            if (parts == null) return EmptyString;
            // Here limit is a count taken from start, turned into an end index for the loop.
            limit = start + Math.Min(limit, parts.Length - start);
            // Example: parts {a,b,c} with start 1 and limit 5 give an end of 3 and, with ",", the
            // text "b,c".
            int first = start;
            iph80g result = new iph80g();
            for (; start < limit; start++)
            {
                if (start != first) result.a(separator);
                result.a(parts[start]);
            }
            return result.a();
        }

        public static string[] Split(string text, string delimiters, bool trim)
        {
            // Null text gives an empty array. Tokens come from iph80h with the given delimiters
            // and are trimmed only when trim is true.
            if (text == null) return new String[0];
            iph80n parts = new iph80n();
            iph80h tokens = new iph80h(text, delimiters);
            while (tokens.c())
            {
                string token = tokens.b();
                if (trim) token = token.Trim();
                parts.Add(token);
            }
            return (string[]) parts.ToArray(typeof (string));
        }

        public static string[] Split(string text, string delimiters)
        {
            return Utils.Split(text, delimiters, false);
        }

        public static int IndexOf(Object[] items, Object item)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Equals is called on item, so item must not be null; null entries in items are
                // fine.
                if (item.Equals(items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        public static bool Contains(Object[] items, Object item)
        {
            return Utils.IndexOf(items, item) >= 0;
        }

        public static string Substring(string text, int begin)
        {
            return text.Substring(begin);
        }

        public static string Substring(string text, int begin, int end)
        {
            // End is an exclusive index, not a length, so Substring("abcdef", 1, 3) is "bc".
            return text.Substring(begin, end - begin);
        }

        public static bool EqualsIgnoreCase(string first, string second)
        {
            // Compares case-insensitively with the current culture; two nulls count as equal.
            return (string.Compare(first, second, true) == 0);
        }

        internal static string GetString(byte[] data, int offset, int length, string charset)
        {
            try
            {
                // A null or empty charset decodes as ASCII here, unlike GetBytes. An unknown name
                // throws, and the error is wrapped with code 700.
                Encoding encoding = charset == null || charset.Length == 0 ? Encoding.ASCII : Encoding.GetEncoding(charset);
                return encoding.GetString(data, offset, length);
            }
            catch (Exception e)
            {
                throw new InternalException(e);
            }
        }

        internal static string GetString(byte[] data, string charset)
        {
            return Utils.GetString(data, 0, data.Length, charset);
        }

        internal static string GetDefaultString(byte[] data)
        {
            return Encoding.Default.GetString(data, 0, data.Length);
        }

        internal static string GetDefaultString(byte[] data, int offset, int length)
        {
            return Encoding.Default.GetString(data, offset, length);
        }

        internal static string GetLatin1String(byte[] data)
        {
            return Utils.GetLatin1String(data, 0, data.Length);
        }

        internal static string GetLatin1String(byte[] data, int offset, int length)
        {
            // On Windows CE, ASCII is used in place of Latin-1.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return Encoding.ASCII.GetString(data, offset, length);
            }
            return Utils.GetString(data, offset, length, Latin1);
        }

        internal static byte[] GetBytes(string text, string charset)
        {
            try
            {
                if (charset == null || charset.Length == 0)
                {
                    return Encoding.Default.GetBytes(text);
                }
                return Encoding.GetEncoding(charset).GetBytes(text);
            }
            catch (Exception e)
            {
                throw new InternalException(e);
            }
        }

        internal static byte[] GetDefaultBytes(string text)
        {
            return Encoding.Default.GetBytes(text);
        }

        internal static byte[] GetLatin1Bytes(string text)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return Encoding.ASCII.GetBytes(text);
            }
            return Utils.GetBytes(text, Latin1);
        }

        internal static string ToHex(int value)
        {
            return value.ToString("X");
        }

        internal static long ParseHex(string text)
        {
            return long.Parse(text, NumberStyles.HexNumber);
        }

        internal static char[] ToNullTerminatedChars(string text)
        {
            // Appends one '\0', so "ab" becomes a, b and '\0'.
            return (text + "\0").ToCharArray();
        }

        public static int ReadInt(byte[] data, int offset)
        {
            return Utils.ReadInt(data, offset, 4);
        }

        public static long ReadLong(byte[] data, int offset, int length)
        {
            long result = 0;
            // Big-endian with no bounds clamp; past 8 bytes, the earliest bytes are shifted out.
            for (; length > 0; length--) result = (result << 8) | (data[offset++] & 0xff);
            return result;
        }

        public static byte[] ToBytes(int value)
        {
            // Example: 258 gives 00 00 01 02.
            return Utils.ToBytes((long) value, 4);
        }

        public static byte[] ToBytes(long value, int length)
        {
            byte[] result = new byte[length];
            Utils.WriteLong(value, result, 0, length);
            return result;
        }

        public static void WriteInt(int value, byte[] data, int offset)
        {
            Utils.WriteLong((long) value, data, offset, 4);
        }

        public static void WriteLong(long value, byte[] data, int offset, int length)
        {
            // Fills from the last position backwards, with the lowest byte last. A length under 8
            // drops the high bytes, and a negative value fills extra positions with FF.
            for (int i = (offset + length) - 1; i >= offset; i--, value >>= 8)
            {
                data[i] = (byte) (value & 0xff);
            }
        }

        public static string JoinWith(string[] parts, string separator)
        {
            iph80g result = new iph80g();
            // Builds the same text as Join by appending the separator to every part except the
            // last.
            for (int i = 0; i < parts.Length; i++) result.a(parts[i] + (i < parts.Length - 1 ? separator : ""));
            return result.a();
        }
    }
}
