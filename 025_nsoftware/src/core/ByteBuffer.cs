/*
 * A growable byte array with a separate count of used bytes. Set replaces the backing array,
 * Append writes after the used bytes and first grows the array when needed, and ToArray returns
 * only the used part. Static helpers compare arrays, test suffixes and search for a byte pattern.
 * The instance IndexOf runs that search over the used bytes only.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{

    internal class ByteBuffer
    {
        internal ByteBuffer()
        {
            data = new byte[256];
            resetCapacity = -1;
        }

        /// <summary>
        /// Only the used length is zeroed; the old bytes stay in the array and are overwritten by
        /// later appends. The array is replaced only when a reset capacity other than -1 has been
        /// set.
        /// </summary>
        internal void Reset()
        {
            length = 0;
            if (resetCapacity != -1 && data.Length != resetCapacity)
            {
                data = new byte[resetCapacity];
            }
        }

        internal ByteBuffer Set(byte[] source, int offset, int count)
        {
            // The backing array comes from iph80dj.g, and length becomes count, so only the first
            // count bytes are treated as content.
            data = iph80dj.g(source, offset, count);
            length = count;
            return this;
        }

        internal ByteBuffer Set(byte[] source, int count)
        {
            return Set(source, 0, count);
        }

        internal ByteBuffer Set(byte[] source)
        {
            return Set(source, source.Length);
        }

        internal ByteBuffer Put(byte[] source)
        {
            // On an empty buffer, Put replaces the array with the source instead of appending to
            // it.
            return length == 0 ? Set(source) : Append(source);
        }

        internal ByteBuffer Append(byte[] source)
        {
            return Append(source, 0, source.Length);
        }

        /// <summary>
        /// The third argument is an end index, not a count: Append(src, 2, 5) adds the three bytes
        /// at positions 2, 3 and 4. A null source leaves the buffer unchanged.
        /// </summary>
        internal ByteBuffer Append(byte[] source, int start, int end)
        {
            if (source != null)
            {
                int num = (end - start);
                // Growth must happen before the write, since the write goes into data starting at
                // the current length.
                EnsureCapacity(num);
                iph80k.a(source, start, data, length, num);
                length += num;
            }
            return this;
        }

        private void EnsureCapacity(int extra)
        {
            int num = (length + extra);
            if (data.Length < num)
            {
                // Grows to the required size plus a quarter, so repeated appends do not reallocate
                // every time. For example, length 250 plus 20 extra needs 270 bytes, which exceeds
                // 256, so the new array holds 270 + 67 = 337.
                byte[] grown = new byte[(num + (num / 4))];
                iph80k.a(data, 0, grown, 0, length);
                data = grown;
                if (collectOnGrow)
                {
                    System.GC.Collect();
                }
            }
        }

        internal static bool EndsWith(byte[] source, byte[] suffix)
        {
            if (source.Length < suffix.Length)
            {
                return false;
            }
            // Walks backward from the last byte of both arrays. Source {1,2,3} with suffix {2,3}
            // compares 3 with 3, then 2 with 2, and returns true. An empty suffix always matches.
            for (int i = 1; i <= suffix.Length; i++)
            {
                if (source[(source.Length - i)] != suffix[(suffix.Length - i)])
                {
                    return false;
                }
            }
            return true;
        }

        internal static int IndexOf(byte[] source, byte[] pattern, int start, int end)
        {
            // num is one past the last index where a match can start. With end = 5 and a 2-byte
            // pattern, num = 4, so starts 0 to 3 are tried. An empty pattern, or one longer than
            // the range, returns -1.
            int num = ((end - pattern.Length) + 1);
            if (pattern.Length == 0 || num < 0)
            {
                return -1;
            }
            byte first = pattern[0];
            for (int i = start; i < num; i++)
            {
                if (source[i] == first)
                {
                    int j = 1;
                    int k = 0;
                    // k becomes 1 at the first mismatching byte, which ends the loop. It stays 0
                    // when every pattern byte matched, including a one-byte pattern where the loop
                    // never runs.
                    while (j < pattern.Length && (k = (source[(i + j)] == pattern[j] ? 0 : 1)) == 0)
                    {
                        j++;
                    }
                    if (k == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        internal static int IndexOf(byte[] source, byte[] pattern)
        {
            return IndexOf(source, pattern, 0, source.Length);
        }

        internal int IndexOf(byte[] pattern, int start)
        {
            // Searches only up to length, so stale bytes beyond the content are never matched.
            return IndexOf(data, pattern, start, length);
        }

        internal int IndexOf(byte[] pattern)
        {
            return (IndexOf(pattern, 0));
        }

        internal byte[] ToArray()
        {
            byte[] dest = new byte[length];
            iph80k.a(data, 0, dest, 0, length);
            return dest;
        }

        internal int GetLength()
        {
            return length;
        }

        /// <summary>
        /// Two null arrays compare as unequal here, as does null against any array.
        /// </summary>
        internal static bool AreEqual(byte[] first, byte[] second)
        {
            if (first == null || second == null || first.Length != second.Length)
            {
                return false;
            }

            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }
            return true;
        }

        private byte[] data;
        private int length;
        private int resetCapacity;
        private string encodingName = System.Text.Encoding.Default.WebName;
        private bool collectOnGrow = false;
    }
}
