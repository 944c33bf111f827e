/*
 * Reads BER-encoded data from a byte array, one tag-length-value element at a time. ReadHeader and
 * ReadLength decode a single-byte tag and a short, long or indefinite length at the current
 * position, and the read methods then take or skip the content. Nested elements are read by a
 * child reader from OpenChild that shares the same array. The child must be drained and closed,
 * because Close is what moves the parent's position past the nested element. HasMore looks ahead
 * by reading a header and then restoring position, length and tag.
 */
namespace nsoftware.core {
    using System;
    using System.Text;
    internal class BerReader {
        private byte[] data = ComponentBase.EmptyBytes;
        private int position = 0;
        /// <summary>
        /// skipPosition and skipCount cache where SkipTo last stopped, so forward calls to
        /// ReadElement don't rescan earlier siblings.
        /// </summary>
        private int skipPosition = 0;
        private int skipCount = 0;
        /// <summary>
        /// ReadByte stops at limit; a child of a definite-length element gets limit set to the end
        /// of that element's content.
        /// </summary>
        private int limit = 0;
        private int tag = 0;
        private int length = 0;
        private bool indefinite = false;
        /// <summary>
        /// Set from the parent's indefinite flag; when true, the element ends at a two-byte
        /// end-of-contents marker rather than at limit.
        /// </summary>
        private bool parentIndefinite = false;
        private bool endOfContents = false;
        private int level = 0;
        private BerReader parent = null;
        /// <summary>
        /// OpenChild passes the element's tag as level.
        /// </summary>
        internal BerReader(byte[] msg, int level, BerReader pc) {
            data = msg;
            this.level = level;
            parentIndefinite = pc.indefinite;
            limit = msg.Length;
            parent = pc;
        }
        internal BerReader(byte[] msg) {
            data = msg;
            limit = msg.Length;
        }
        internal int GetTag() {
            return tag;
        }
        internal bool IsAtEnd() {
            return !HasMore();
        }
        internal bool HasMore() {
            int pos = position;
            int len = length;
            int tp = tag;
            bool result;
            try {
                ReadHeader();
                // In an indefinite parent, any header that isn't end-of-contents means there is
                // more; otherwise the next element must fit within the array.
                if (endOfContents)
                    result = false;
                else if (parentIndefinite)
                    result = true;
                else
                    result = position + length - 1 < data.Length;
            } catch (iph80bd mepe) {
                // Only code 447, the out-of-data error from ReadByte or a length check, counts as
                // "no more"; other decoding errors propagate.
                if (mepe.b() != 447)
                    throw mepe;
                result = false;
            }
            // Restores the state read ahead, so the next read starts at the same header.
            position = pos;
            length = len;
            tag = tp;
            return result;
        }
        /// <summary>
        /// Replaces the buffer with a copy of the next element's content and resets position and
        /// the SkipTo cache, so later reads treat that content as the whole message.
        /// </summary>
        internal void Unwrap() {
            ReadHeader();
            if (position + length > data.Length)
                throw new iph80bd(447, "No more data.");
            byte[] newMessage = new byte[length];
            Array.Copy(data, position, newMessage, 0, length);
            data = newMessage;
            limit = length;
            skipCount = skipPosition = position = 0;
        }
        internal static string FormatOid(int[] subs) {
            StringBuilder sb = new StringBuilder();
            int ln = subs.Length;
            for (int i = 0; i < ln; i++) {
                // The mask prints each arc as an unsigned 32-bit value, so -1 appears as
                // 4294967295.
                sb.Append((long)subs[i] & 4294967295L);
                if (i < ln - 1)
                    sb.Append('.');
            }
            return sb.ToString();
        }
        internal byte[] ReadElement(int count) {
            // count is a zero-based index among the elements at this level; e.g. ReadElement(2)
            // skips two elements and returns the third one's content.
            SkipTo(count);
            return ReadContent();
        }
        internal BerReader OpenChild() {
            ReadHeader();
            // This reader's position stays just after the element's header; it moves on only when
            // the child calls Close.
            BerReader subc = new BerReader(data, tag, this);
            subc.position = position;
            // For an indefinite element the child keeps the whole-array limit and stops instead at
            // the end-of-contents marker.
            if (!indefinite)
                subc.limit = position + length;
            return subc;
        }
        /// <summary>
        /// Fails with 446 unless the child has no elements left. HasMore left position before the
        /// end-of-contents marker, so its two bytes are skipped here before the parent takes over
        /// the position.
        /// </summary>
        internal void Close() {
            bool chck = IsAtEnd();
            if (!chck)
                throw new iph80bd(446, "Error decoding.");
            if (parentIndefinite)
                position += 2;
            if (parent != null)
                parent.position = position;
        }
        internal byte[] ReadContent() {
            ReadHeader();
            if (!indefinite) {
                if (position + length > data.Length)
                    throw new iph80bd(447, "No more data.");
                byte[] frag = new byte[length];
                Array.Copy(data, position, frag, 0, length);
                position += length;
                return frag;
            } else {
                if ((tag | 32) == 0)
                    throw new iph80bd(446, "Error decoding.");
                // Rewinds over the two header bytes just read (a one-byte tag and the 0x80 length
                // byte) so OpenChild reads this element's header again and opens it as a child;
                // each nested element's content is gathered through buf.
                position -= 2;
                BerReader e = OpenChild();
                iph80af buf = new iph80af();
                while (!e.IsAtEnd())
                    buf.d(e.ReadContent());
                e.Close();
                return buf.c();
            }
        }
        internal string ReadOid() {
            return FormatOid(ReadOidArcs());
        }
        internal int[] ReadOidArcs() {
            // Slot 0 is kept free: the first encoded subidentifier holds the first two arcs and is
            // split into slots 0 and 1 after the loop.
            int idx = 1;
            int[] obj = new int[255];
            int l, c, cmax;
            int[] sids;
            ReadHeader();
            if (length == 0)
                throw new iph80bd(446, "Error decoding.");
            cmax = length;
            while (cmax > 0) {
                l = 0;
                do {
                    c = ReadByte();
                    // Rejects a subidentifier whose top seven bits are already set, since another
                    // 7-bit shift would overflow int.
                    if ((l & 4261412864L) != 0)
                        throw new iph80bd(446, "Error decoding: subidentifier too loong.");
                    // Each byte adds its low 7 bits; a set high bit means another byte follows.
                    // Example: 0x86 0x48 gives 6, then (6 << 7) + 72 = 840.
                    l = (l << 7) + (c & ~128);
                    cmax--;
                } while ((c & 128) != 0);
                // At most 254 subidentifiers fit, since slot 0 is reserved.
                if (idx == 255)
                    throw new iph80bd(446, "Error decoding: MaxObjID value (" + 255 + ") has been reached.");
                obj[idx++] = l;
            }
            sids = new int[idx];
            Array.Copy(obj, 0, sids, 0, idx);
            l = sids[1];
            // Example: a first subidentifier of 42 becomes arcs 1 and 2, so the bytes 2A 86 48
            // read as 1.2.840.
            sids[0] = l / 40;
            sids[1] = l % 40;
            return sids;
        }
        internal void ReadHeader() {
            tag = ReadByte();
            // High-tag-number form (low five bits all set) would need more tag bytes; it is
            // rejected with 305, so every tag is a single byte.
            if ((tag & 31) == 31)
                throw new iph80bd(305, "Unsupported version.");
            ReadLength();
        }
        internal void ReadLength() {
            int b = ReadByte();
            // A tag and a length byte that are both zero, ignoring bit 0x20, mark end-of-contents;
            // length and indefinite are then left unchanged.
            endOfContents = (tag & ~32) == 0 && (b & ~32) == 0;
            if (endOfContents)
                return;
            // Long form: the low seven bits give the count of length bytes, 1 to 4, read
            // big-endian; e.g. 82 01 00 gives 256. A count of 0 means indefinite length.
            if ((b & 128) > 0) {
                b = (byte)(b & ~128);
                indefinite = b == 0;
                if (indefinite)
                    return;
                if (b > 4)
                    throw new iph80bd(446, "Error decoding.");
                length = 0;
                for (int i = 0; i < b; i++)
                    length = (length << 8) | ReadByte();
            } else {
                indefinite = false;
                length = b;
            }
        }
        internal int ReadByte() {
            if (position < limit)
                return data[position++] & 0xFF;
            throw new iph80bd(447, "No more data.");
        }
        /// <summary>
        /// A count below the cached one restarts at offset 0 of the array; otherwise scanning
        /// resumes at skipPosition, and each step reads a header and jumps over its content by
        /// length.
        /// </summary>
        internal void SkipTo(int count) {
            if (count < skipCount) {
                skipCount = skipPosition = 0;
            }
            position = skipPosition;
            while (skipCount < count) {
                ReadHeader();
                position += length;
                skipCount++;
            }
            skipPosition = position;
        }
    }
}
