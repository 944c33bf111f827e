/*
 * Splits a string into tokens on a set of delimiter characters (iph80h), resolves a host name to
 * one IP address (iph80i), converts between strings and bytes through iph80dj (iph80e), and
 * appends strings into a StringBuilder (iph80g). In the tokenizer, c() looks ahead and caches the
 * next token start in nextPosition, and b() reuses that cache, so calling c() before b() does not
 * repeat the delimiter skip.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using nsoftware.IPWorksSSH;
using System.IO.Compression;

namespace nsoftware.core.j2cs {
    internal class iph80h : iph80f
    {
        private int position = 0;
        private int nextPosition = -1;
        private int length;
        private string text;
        private string delimiters;
        private bool returnDelimiters;
        private bool delimitersChanged = false;
        /// <summary>
        /// Highest delimiter code, used as a fast reject: with delimiters " ," it is ',' (44), so
        /// 'a' (97) counts as a token character without calling IndexOf.
        /// </summary>
        private char maxDelimiter;
        private void setMaxDelimiter() {
            if (delimiters == null) maxDelimiter = '\0';
            else
            {
                char max = '\0';
                for (int j = 0;j < delimiters.Length;j++)
                {
                    char k = delimiters[j];
                    if (max < k) max = k;
                }
                maxDelimiter = max;
            }
        }
        internal iph80h(string text, string delimiters, bool returnDelimiters) {
            this.text = text;
            length = text.Length;
            this.delimiters = delimiters;
            this.returnDelimiters = returnDelimiters;
            setMaxDelimiter();
        }
        internal iph80h(string text, string delimiters) : this(text, delimiters, false) {
        }

        /// <summary>
        /// Returns the first index at or after start that is not a delimiter; when returnDelimiters
        /// is true the loop never runs and start comes back unchanged, so delimiters stay to be
        /// returned as tokens.
        /// </summary>
        private int skipDelimiters(int start) {
            if (delimiters == null) throw new NullReferenceException();
            int i = start;
            while (!returnDelimiters && i < length)
            {
                char j = text[i];
                if (j > maxDelimiter || delimiters.IndexOf(j) < 0) break;
                i++;
            }
            return i;
        }
        /// <summary>
        /// Returns the index just past the token at start. With returnDelimiters true, text "a,b"
        /// and delimiter ',' give "a", "," and "b": at index 1 the loop stops at once, start equals
        /// i, and the delimiter becomes a one-character token. b() has already checked start &lt;
        /// length, so text[i] is in range.
        /// </summary>
        private int scanToken(int start) {
            int i = start;
            while (i < length)
            {
                char j = text[i];
                if (j <= maxDelimiter && delimiters.IndexOf(j) >= 0) break;
                i++;
            }
            if (returnDelimiters && start == i)
            {
                char j = text[i];
                if (j <= maxDelimiter && delimiters.IndexOf(j) >= 0)
                    i++;
            }
            return i;
        }

        internal bool c()
        {
            nextPosition = skipDelimiters(position);
            return nextPosition < length;
        }

        internal string b() {
            // nextPosition is cleared afterwards, so a later c() must scan again.
            position = nextPosition >= 0 && !delimitersChanged ? nextPosition : skipDelimiters(position);
            delimitersChanged = false;
            nextPosition = -1;
            // With no token left, for example text "  " with delimiter ' ', a plain Exception is
            // thrown.
            if (position >= length) throw new Exception();
            int i = position;
            position = scanToken(position);
            return text.Substring(i, position - i);
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80l : Exception
    {
        internal iph80l() : base("Host unknown.") {
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80i
    {
        internal static IPAddress a(string host) {
            string str = host.Length > 0 ? host : Dns.GetHostName();
            return resolve(str, false);
        }
        private static IPAddress resolve(string host, bool preferIPv6)
        {
            try
            {
                return IPAddress.Parse(host);
            }
            catch (Exception)
            {
            }
            // A literal IP string has already returned from Parse; otherwise DNS is used,
            // returning the first address of the preferred family (IPv4, since a(string) passes
            // false), else the first address of any family, and throwing iph80l on an empty list.
            IPHostEntry entry = Dns.Resolve(host);
            if (entry.AddressList.Length > 0)
            {
                IPAddress[] addresses = entry.AddressList;
                for (int i = 0; i < addresses.Length; i++)
                {
                    IPAddress address = addresses[i];
                    if (address.AddressFamily == (preferIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
                    {
                        return address;
                    }
                }
                return entry.AddressList[0];
            }
            else
                throw new iph80l();
        }
        internal static IPAddress a()
        {
            return a("");
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80e
    {
        public static byte[] a(string text)
        {
            return iph80dj.d(text);
        }
        public static string a(byte[] data)
        {
            return iph80dj.b(data);
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80g
    {
        private StringBuilder buffer;

        /// <summary>
        /// Default capacity is 2048 characters; a(string) returns the same builder so appends can
        /// chain.
        /// </summary>
        internal iph80g() : this(2048) {
        }
        internal iph80g(int capacity) {
            buffer = new StringBuilder(capacity);
        }

        public virtual iph80g a(string text)
        {
            buffer.Append(text);
            return this;
        }
        public string a()
        {
            return buffer.ToString();
        }
    }
}
