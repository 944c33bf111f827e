// Stand-in for java.lang.String as IKVM shows it: Java strings are global::System.String, and the Java methods are
// static instancehelper_ methods taking the string first. Also StringBuilder/StringBuffer.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace java.lang
{
    public sealed class String
    {
        private String() { }

        public static bool instancehelper_equals(string s, object o) => o is string t && string.Equals(s, t, StringComparison.Ordinal);
        public static bool instancehelper_equals(object s, object o) => instancehelper_equals((string)s, o);
        public static bool instancehelper_equalsIgnoreCase(string s, string o) => o != null && string.Equals(s, o, StringComparison.OrdinalIgnoreCase);
        public static int instancehelper_length(string s) => s.Length;
        public static char instancehelper_charAt(string s, int i)
        {
            if (i < 0 || i >= s.Length) throw new StringIndexOutOfBoundsException(i);
            return s[i];
        }
        public static int instancehelper_compareTo(string s, string o) => string.CompareOrdinal(s, o);
        public static int instancehelper_compareTo(string s, object o) => string.CompareOrdinal(s, (string)o);
        /// <summary>
        /// OrdinalIgnoreCase compares the upper-cased chars. Java compares lower-cased chars once
        /// the upper-cased ones differ, so "_" sorts after "a" in this stub and before it in Java.
        /// </summary>
        public static int instancehelper_compareToIgnoreCase(string s, string o) => string.Compare(s, o, StringComparison.OrdinalIgnoreCase);
        public static bool instancehelper_startsWith(string s, string p) => s.StartsWith(p, StringComparison.Ordinal);
        public static bool instancehelper_startsWith(string s, string p, int from) => from >= 0 && from <= s.Length && s.Substring(from).StartsWith(p, StringComparison.Ordinal);
        public static bool instancehelper_endsWith(string s, string p) => s.EndsWith(p, StringComparison.Ordinal);
        public static int instancehelper_hashCode(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }
        /// <summary>
        /// The code point is cut down to one char, so a supplementary character above 0xFFFF is not
        /// found here, while Java's indexOf(int) finds its surrogate pair.
        /// </summary>
        public static int instancehelper_indexOf(string s, int ch) => s.IndexOf((char)ch);
        public static int instancehelper_indexOf(string s, int ch, int from) => from >= s.Length ? -1 : s.IndexOf((char)ch, global::System.Math.Max(0, from));
        public static int instancehelper_indexOf(string s, string t) => s.IndexOf(t, StringComparison.Ordinal);
        public static int instancehelper_indexOf(string s, string t, int from) => from > s.Length ? (t.Length == 0 ? s.Length : -1) : s.IndexOf(t, global::System.Math.Max(0, from), StringComparison.Ordinal);
        public static int instancehelper_lastIndexOf(string s, int ch) => s.LastIndexOf((char)ch);
        public static int instancehelper_lastIndexOf(string s, int ch, int from) => from < 0 ? -1 : s.LastIndexOf((char)ch, global::System.Math.Min(from, s.Length - 1));
        public static int instancehelper_lastIndexOf(string s, string t) => s.LastIndexOf(t, StringComparison.Ordinal);
        public static int instancehelper_lastIndexOf(string s, string t, int from) => from < 0 ? -1 : s.LastIndexOf(t, global::System.Math.Min(from, s.Length - 1) + (t.Length > 0 ? t.Length - 1 : 0) >= s.Length ? s.Length - 1 : global::System.Math.Min(from, s.Length - 1) + (t.Length > 0 ? t.Length - 1 : 0), StringComparison.Ordinal);
        public static string instancehelper_substring(string s, int begin)
        {
            if (begin < 0 || begin > s.Length) throw new StringIndexOutOfBoundsException(begin);
            return s.Substring(begin);
        }
        public static string instancehelper_substring(string s, int begin, int end)
        {
            if (begin < 0 || end > s.Length || begin > end) throw new StringIndexOutOfBoundsException(end - begin);
            return s.Substring(begin, end - begin);
        }
        public static string instancehelper_trim(string s) => s.Trim(TrimChars);
        private static readonly char[] TrimChars = BuildTrimChars();
        private static char[] BuildTrimChars() { var c = new char[33]; for (int i = 0; i < 33; i++) c[i] = (char)i; return c; }
        /// <summary>
        /// The no-locale toLowerCase and toUpperCase use the invariant culture, while Java's use
        /// the default locale.
        /// </summary>
        public static string instancehelper_toLowerCase(string s) => s.ToLowerInvariant();
        public static string instancehelper_toLowerCase(string s, java.util.Locale l) => s.ToLower(l.ToCulture());
        public static string instancehelper_toUpperCase(string s) => s.ToUpperInvariant();
        public static string instancehelper_toUpperCase(string s, java.util.Locale l) => s.ToUpper(l.ToCulture());
        public static string instancehelper_toString(string s) => s;
        public static char[] instancehelper_toCharArray(string s) => s.ToCharArray();
        public static byte[] instancehelper_getBytes(string s) => Encoding.UTF8.GetBytes(s);
        public static byte[] instancehelper_getBytes(string s, string charset)
        {
            try { return Encoding.GetEncoding(charset).GetBytes(s); }
            catch (ArgumentException) { throw new java.io.UnsupportedEncodingException(charset); }
        }
        public static string instancehelper_replace(string s, char a, char b) => s.Replace(a, b);
        /// <summary>
        /// An empty target makes String.Replace throw ArgumentException. Java instead puts the
        /// replacement before each char and at the end: "ab" with "" replaced by "-" gives "-a-b-".
        /// </summary>
        public static string instancehelper_replace(string s, CharSequence a, CharSequence b) => s.Replace(a.ToString(), b.ToString());
        public static string instancehelper_replace(string s, string a, string b) => s.Replace(a, b);
        public static string instancehelper_replaceAll(string s, string regex, string replacement)
            => java.util.regex.Pattern.compile(regex).matcher(s).replaceAll(replacement);
        public static bool instancehelper_matches(string s, string regex) => java.util.regex.Pattern.matches(regex, s);
        public static string[] instancehelper_split(string s, string regex) => instancehelper_split(s, regex, 0);
        public static string[] instancehelper_split(string s, string regex, int limit)
        {
            var parts = new global::System.Collections.Generic.List<string>();
            int index = 0;
            // The pattern is parsed by .NET Regex, not by java.util.regex.Pattern as replaceAll
            // and matches are, so Java-only syntax such as a possessive quantifier like a*+ is not
            // accepted.
            for (Match m = new Regex(regex).Match(s); m.Success; m = m.NextMatch())
            {
                if (limit > 0 && parts.Count == limit - 1) break;
                if (m.Length == 0 && m.Index == 0) continue;
                parts.Add(s.Substring(index, m.Index - index));
                index = m.Index + m.Length;
            }
            if (index == 0 && parts.Count == 0) return new[] { s };
            parts.Add(s.Substring(index));
            if (limit == 0) while (parts.Count > 0 && parts[parts.Count - 1].Length == 0) parts.RemoveAt(parts.Count - 1);
            return parts.ToArray();
        }
        public static bool instancehelper_isEmpty(string s) => s.Length == 0;
        public static bool instancehelper_contains(string s, CharSequence t) => s.Contains(t.ToString());
        public static string instancehelper_concat(string s, string t) => s + t;
        public static string instancehelper_intern(string s) => string.Intern(s);

        public static string newhelper(char[] chars) => new string(chars);
        public static string newhelper(char[] chars, int offset, int count) => new string(chars, offset, count);
        public static string newhelper(byte[] bytes) => Encoding.UTF8.GetString(bytes);
        public static string newhelper(byte[] bytes, string charset)
        {
            try { return Encoding.GetEncoding(charset).GetString(bytes); }
            catch (ArgumentException) { throw new java.io.UnsupportedEncodingException(charset); }
        }

        public static string valueOf(object o) => o == null ? "null" : Object.instancehelper_toString(o);
        public static string valueOf(int i) => i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public static string valueOf(long l) => l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        public static string valueOf(double d) => Double.toString(d);
        public static string valueOf(float f) => Float.toString(f);
        public static string valueOf(bool b) => b ? "true" : "false";
        public static string valueOf(char c) => c.ToString();
        public static string valueOf(char[] c) => new string(c);
    }

    /// <summary>java.lang.AbstractStringBuilder's shared body for StringBuilder and StringBuffer.</summary>
    [Serializable]
    public abstract class AbstractStringBuilder : Object, CharSequence.__Interface
    {
        internal readonly global::System.Text.StringBuilder sb;
        /// <summary>
        /// A negative capacity becomes 0 in this stub, while Java throws
        /// NegativeArraySizeException.
        /// </summary>
        protected AbstractStringBuilder(int capacity) { sb = new global::System.Text.StringBuilder(global::System.Math.Max(capacity, 0)); }
        protected AbstractStringBuilder(string s) { sb = new global::System.Text.StringBuilder(s); }
        public int length() => sb.Length;
        public char charAt(int i)
        {
            if (i < 0 || i >= sb.Length) throw new StringIndexOutOfBoundsException(i);
            return sb[i];
        }
        public void setLength(int n)
        {
            if (n < 0) throw new StringIndexOutOfBoundsException(n);
            sb.Length = n;
        }
        public void setCharAt(int i, char c) { sb[i] = c; }
        public int indexOf(string s) => sb.ToString().IndexOf(s, StringComparison.Ordinal);
        public int lastIndexOf(string s) => sb.ToString().LastIndexOf(s, StringComparison.Ordinal);
        public string substring(int begin) => sb.ToString(begin, sb.Length - begin);
        public string substring(int begin, int end) => sb.ToString(begin, end - begin);
        public int capacity() => sb.Capacity;
        public override string toString() => sb.ToString();
    }

    [Serializable]
    public sealed class StringBuilder : AbstractStringBuilder
    {
        public StringBuilder() : base(16) { }
        public StringBuilder(int capacity) : base(capacity) { }
        public StringBuilder(string s) : base(s) { }
        public StringBuilder(CharSequence s) : base(s.ToString()) { }
        public StringBuilder append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuilder append(object o) { sb.Append(String.valueOf(o)); return this; }
        public StringBuilder append(CharSequence s) { sb.Append(String.valueOf(s.ToObject())); return this; }
        public StringBuilder append(int i) { sb.Append(String.valueOf(i)); return this; }
        public StringBuilder append(long l) { sb.Append(String.valueOf(l)); return this; }
        public StringBuilder append(double d) { sb.Append(Double.toString(d)); return this; }
        public StringBuilder append(float f) { sb.Append(Float.toString(f)); return this; }
        public StringBuilder append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public StringBuilder append(char c) { sb.Append(c); return this; }
        /// <summary>
        /// A null array appends nothing in .NET, while Java's append(char[]) throws
        /// NullPointerException.
        /// </summary>
        public StringBuilder append(char[] c) { sb.Append(c); return this; }
        public StringBuilder append(char[] c, int offset, int len) { sb.Append(c, offset, len); return this; }
        public StringBuilder insert(int i, string s) { sb.Insert(i, s ?? "null"); return this; }
        public StringBuilder insert(int i, char c) { sb.Insert(i, c); return this; }
        public StringBuilder insert(int i, object o) { sb.Insert(i, String.valueOf(o)); return this; }
        public StringBuilder insert(int i, int v) { sb.Insert(i, String.valueOf(v)); return this; }
        /// <summary>
        /// Single chars are reversed, so each surrogate pair comes out swapped; Java's reverse
        /// keeps each pair in order.
        /// </summary>
        public StringBuilder reverse() { var a = sb.ToString().ToCharArray(); Array.Reverse(a); sb.Clear().Append(a); return this; }
        public StringBuilder deleteCharAt(int i) { sb.Remove(i, 1); return this; }
        public StringBuilder delete(int start, int end) { sb.Remove(start, global::System.Math.Min(end, sb.Length) - start); return this; }
        public StringBuilder replace(int start, int end, string s) { sb.Remove(start, global::System.Math.Min(end, sb.Length) - start).Insert(start, s); return this; }
    }

    [Serializable]
    public sealed class StringBuffer : AbstractStringBuilder
    {
        /// <summary>IKVM's class-initialisation hook (__&lt;clinit&gt;); nothing to initialise here.</summary>
        public static void __n3f1040d18b54b1c2cd1e4b5e() { }
        public StringBuffer() : base(16) { }
        public StringBuffer(int capacity) : base(capacity) { }
        public StringBuffer(string s) : base(s) { }
        /// <summary>
        /// These methods lock the inner builder, not the StringBuffer itself as Java's synchronized
        /// methods do. A caller's lock on the buffer therefore does not hold them off, and the
        /// inherited reads such as length and toString take no lock.
        /// </summary>
        public StringBuffer append(string s) { lock (sb) sb.Append(s ?? "null"); return this; }
        public StringBuffer append(object o) { lock (sb) sb.Append(String.valueOf(o)); return this; }
        public StringBuffer append(int i) { lock (sb) sb.Append(String.valueOf(i)); return this; }
        public StringBuffer append(long l) { lock (sb) sb.Append(String.valueOf(l)); return this; }
        public StringBuffer append(double d) { lock (sb) sb.Append(Double.toString(d)); return this; }
        public StringBuffer append(float f) { lock (sb) sb.Append(Float.toString(f)); return this; }
        public StringBuffer append(bool b) { lock (sb) sb.Append(b ? "true" : "false"); return this; }
        public StringBuffer append(char c) { lock (sb) sb.Append(c); return this; }
        public StringBuffer append(char[] c) { lock (sb) sb.Append(c); return this; }
        public StringBuffer append(char[] c, int offset, int len) { lock (sb) sb.Append(c, offset, len); return this; }
        public StringBuffer insert(int i, string s) { lock (sb) sb.Insert(i, s ?? "null"); return this; }
        public StringBuffer insert(int i, char c) { lock (sb) sb.Insert(i, c); return this; }
        public StringBuffer reverse() { lock (sb) { var a = sb.ToString().ToCharArray(); Array.Reverse(a); sb.Clear().Append(a); } return this; }
        public StringBuffer deleteCharAt(int i) { lock (sb) sb.Remove(i, 1); return this; }
        public StringBuffer delete(int start, int end) { lock (sb) sb.Remove(start, global::System.Math.Min(end, sb.Length) - start); return this; }
        public StringBuffer replace(int start, int end, string s) { lock (sb) sb.Remove(start, global::System.Math.Min(end, sb.Length) - start).Insert(start, s); return this; }
    }
}
