// Stands in for SnmpSharpNet (BER encoding used by its packets): ASN.1 BER tag/length/value reading and writing.
using System;
using System.Collections.Generic;
using System.IO;

namespace SnmpSharpNet
{
    internal static class Ber
    {
        public const byte Integer = 0x02, OctetStr = 0x04, NullTag = 0x05, ObjectId = 0x06, Sequence = 0x30;

        public static byte[] Tlv(byte tag, byte[] value)
        {
            var ms = new MemoryStream();
            ms.WriteByte(tag);
            WriteLength(ms, value.Length);
            ms.Write(value, 0, value.Length);
            return ms.ToArray();
        }

        public static byte[] Seq(byte tag, params byte[][] parts)
        {
            var ms = new MemoryStream();
            foreach (var p in parts) ms.Write(p, 0, p.Length);
            return Tlv(tag, ms.ToArray());
        }

        private static void WriteLength(Stream s, int len)
        {
            if (len < 0x80) { s.WriteByte((byte)len); return; }
            var bytes = new List<byte>();
            while (len > 0) { bytes.Insert(0, (byte)(len & 0xFF)); len >>= 8; }
            s.WriteByte((byte)(0x80 | bytes.Count));
            foreach (var b in bytes) s.WriteByte(b);
        }

        public static byte[] Int(long v)
        {
            var bytes = new List<byte>();
            do { bytes.Insert(0, (byte)(v & 0xFF)); v >>= 8; }
            while (!((v == 0 && (bytes[0] & 0x80) == 0) || (v == -1 && (bytes[0] & 0x80) != 0)));
            return Tlv(Integer, bytes.ToArray());
        }

        public static byte[] UInt(byte tag, ulong v)
        {
            var bytes = new List<byte>();
            do { bytes.Insert(0, (byte)(v & 0xFF)); v >>= 8; } while (v != 0);
            if ((bytes[0] & 0x80) != 0) bytes.Insert(0, 0);
            return Tlv(tag, bytes.ToArray());
        }

        /// <summary>Reads one TLV at pos; returns the tag, sets value start and length, moves pos past it.</summary>
        public static byte Read(byte[] buf, ref int pos, out int start, out int len)
        {
            if (pos >= buf.Length) throw new SnmpException("Truncated BER data.");
            byte tag = buf[pos++];
            int l = buf[pos++];
            if ((l & 0x80) != 0)
            {
                int n = l & 0x7F; l = 0;
                for (int i = 0; i < n; i++) l = (l << 8) | buf[pos++];
            }
            if (l < 0 || pos + l > buf.Length) throw new SnmpException("Invalid BER length.");
            start = pos; len = l; pos += l;
            return tag;
        }

        public static byte[] Slice(byte[] buf, int start, int len)
        {
            var r = new byte[len];
            Array.Copy(buf, start, r, 0, len);
            return r;
        }

        public static long ReadInt(byte[] buf, ref int pos)
        {
            int s, l;
            if (Read(buf, ref pos, out s, out l) != Integer) throw new SnmpException("INTEGER expected.");
            return ToSigned(buf, s, l);
        }

        public static byte[] ReadOctets(byte[] buf, ref int pos)
        {
            int s, l;
            if (Read(buf, ref pos, out s, out l) != OctetStr) throw new SnmpException("OCTET STRING expected.");
            return Slice(buf, s, l);
        }

        public static long ToSigned(byte[] buf, int s, int l)
        {
            long v = l > 0 && (buf[s] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < l; i++) v = (v << 8) | buf[s + i];
            return v;
        }

        public static ulong ToUnsigned(byte[] buf, int s, int l)
        {
            ulong v = 0;
            for (int i = 0; i < l; i++) v = (v << 8) | buf[s + i];
            return v;
        }
    }
}
