// Stand-in for java.lang.Number and the Java box classes (Integer, Long, Short, Byte, Double, Float, Boolean,
// Character): parsing, formatting and comparing as Java does them.
using System;
using System.Globalization;

namespace java.lang
{
    [Serializable]
    public abstract class Number : Object, java.io.Serializable.__Interface
    {
        public abstract int intValue();
        public abstract long longValue();
        public abstract float floatValue();
        public abstract double doubleValue();
        public virtual short shortValue() => (short)intValue();
        public virtual byte byteValue() => (byte)intValue();
    }

    [Serializable]
    public sealed class Integer : Number, Comparable
    {
        public const int MAX_VALUE = int.MaxValue;
        public const int MIN_VALUE = int.MinValue;
        public static readonly Class TYPE = Class.of(typeof(int));
        private static readonly Integer[] cache = BuildCache();
        private static Integer[] BuildCache() { var c = new Integer[256]; for (int i = 0; i < 256; i++) c[i] = new Integer(i - 128); return c; }
        private readonly int value;
        public Integer(int value) { this.value = value; }
        public Integer(string s) { value = parseInt(s); }
        public static Integer valueOf(int i) => i >= -128 && i <= 127 ? cache[i + 128] : new Integer(i);
        public static Integer valueOf(string s) => valueOf(parseInt(s));
        public static int parseInt(string s) => parseInt(s, 10);
        public static int parseInt(string s, int radix)
        {
            if (s == null) throw new NumberFormatException("null");
            long v = Long.ParseStrict(s, radix);
            if (v < int.MinValue || v > int.MaxValue) throw new NumberFormatException("For input string: \"" + s + "\"");
            return (int)v;
        }
        public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);
        public static string toString(int i, int radix) => Long.toString(i, radix);
        public static string toHexString(int i) => Convert.ToString(i, 16);
        public static string toBinaryString(int i) => Convert.ToString(i, 2);
        public static int compare(int a, int b) => a < b ? -1 : a == b ? 0 : 1;
        public override int intValue() => value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Integer)o).value);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Integer i && i.value == value;
        public override int hashCode() => value;
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Long : Number, Comparable
    {
        public const long MAX_VALUE = long.MaxValue;
        public const long MIN_VALUE = long.MinValue;
        public static readonly Class TYPE = Class.of(typeof(long));
        private readonly long value;
        public Long(long value) { this.value = value; }
        public Long(string s) { value = parseLong(s); }
        /// <summary>
        /// A new object is made on every call; Java's Long.valueOf caches -128 to 127, so identity
        /// comparisons of small boxed values differ.
        /// </summary>
        public static Long valueOf(long l) => new Long(l);
        public static Long valueOf(string s) => new Long(parseLong(s));
        public static long parseLong(string s) => parseLong(s, 10);
        public static long parseLong(string s, int radix)
        {
            if (s == null) throw new NumberFormatException("null");
            return ParseStrict(s, radix);
        }
        internal static long ParseStrict(string s, int radix)
        {
            int i = 0; bool neg = false;
            if (s.Length > 0 && (s[0] == '-' || s[0] == '+')) { neg = s[0] == '-'; i = 1; }
            if (i >= s.Length) throw new NumberFormatException("For input string: \"" + s + "\"");
            decimal v = 0;
            for (; i < s.Length; i++)
            {
                int d = Character.digit(s[i], radix);
                if (d < 0) throw new NumberFormatException("For input string: \"" + s + "\"");
                v = v * radix + d;
                if (v > (decimal)long.MaxValue + 1) throw new NumberFormatException("For input string: \"" + s + "\"");
            }
            if (neg) v = -v;
            if (v > long.MaxValue) throw new NumberFormatException("For input string: \"" + s + "\"");
            return (long)v;
        }
        public static string toString(long l) => l.ToString(CultureInfo.InvariantCulture);
        /// <summary>
        /// The radix is not checked: Java uses 10 for a radix outside 2 to 36, but here radix 1
        /// never ends, 0 divides by zero and anything above 36 indexes past the digit string.
        /// </summary>
        public static string toString(long l, int radix)
        {
            if (radix == 10) return toString(l);
            if (l == 0) return "0";
            bool neg = l < 0; var chars = new global::System.Text.StringBuilder();
            ulong u = neg ? (ulong)(-(l + 1)) + 1 : (ulong)l;
            while (u > 0) { chars.Insert(0, "0123456789abcdefghijklmnopqrstuvwxyz"[(int)(u % (ulong)radix)]); u /= (ulong)radix; }
            return (neg ? "-" : "") + chars;
        }
        public static string toHexString(long l) => Convert.ToString(l, 16);
        public static int compare(long a, long b) => a < b ? -1 : a == b ? 0 : 1;
        public override int intValue() => (int)value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Long)o).value);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Long l && l.value == value;
        public override int hashCode() => (int)(value ^ (long)((ulong)value >> 32));
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Short : Number, Comparable
    {
        public const short MAX_VALUE = short.MaxValue;
        public const short MIN_VALUE = short.MinValue;
        public static readonly Class TYPE = Class.of(typeof(short));
        private readonly short value;
        public Short(short value) { this.value = value; }
        public Short(string s) { value = parseShort(s); }
        public static Short valueOf(short s) => new Short(s);
        public static Short valueOf(string s) => new Short(parseShort(s));
        public static short parseShort(string s)
        {
            int v = Integer.parseInt(s);
            if (v < short.MinValue || v > short.MaxValue) throw new NumberFormatException("Value out of range. Value:\"" + s + "\" Radix:10");
            return (short)v;
        }
        public static string toString(short s) => s.ToString(CultureInfo.InvariantCulture);
        public override int intValue() => value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public override short shortValue() => value;
        public int compareTo(object o) => value - ((Short)o).value;
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Short s && s.value == value;
        public override int hashCode() => value;
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Byte : Number, Comparable
    {
        public static readonly Class TYPE = Class.of(typeof(byte));
        private readonly sbyte value;
        public Byte(byte value) { this.value = (sbyte)value; }
        public Byte(string s) { value = (sbyte)parseByte(s); }
        public static Byte valueOf(byte b) => new Byte(b);
        public static byte parseByte(string s)
        {
            int v = Integer.parseInt(s);
            if (v < sbyte.MinValue || v > sbyte.MaxValue) throw new NumberFormatException("Value out of range. Value:\"" + s + "\" Radix:10");
            return (byte)v;
        }
        public override int intValue() => value;
        public override long longValue() => value;
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public override byte byteValue() => (byte)value;
        public int compareTo(object o) => value - ((Byte)o).value;
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Byte b && b.value == value;
        public override int hashCode() => value;
        public override string toString() => value.ToString(CultureInfo.InvariantCulture);
    }

    [Serializable]
    public sealed class Double : Number, Comparable
    {
        public const double MAX_VALUE = double.MaxValue;
        public const double MIN_VALUE = double.Epsilon;
        public const double NaN = double.NaN;
        public const double POSITIVE_INFINITY = double.PositiveInfinity;
        public const double NEGATIVE_INFINITY = double.NegativeInfinity;
        public static readonly Class TYPE = Class.of(typeof(double));
        private readonly double value;
        public Double(double value) { this.value = value; }
        public Double(string s) { value = parseDouble(s); }
        public static Double valueOf(double d) => new Double(d);
        public static Double valueOf(string s) => new Double(parseDouble(s));
        public static double parseDouble(string s)
        {
            if (s == null) throw new NullPointerException();
            string t = String.instancehelper_trim(s);
            if (t.Length > 1 && "dDfF".IndexOf(t[t.Length - 1]) >= 0) t = t.Substring(0, t.Length - 1);
            if (t == "NaN") return double.NaN;
            if (t == "Infinity" || t == "+Infinity") return double.PositiveInfinity;
            if (t == "-Infinity") return double.NegativeInfinity;
            // Java's hexadecimal forms such as "0x1p3" are rejected here, since double.TryParse
            // has no hexadecimal floating-point syntax.
            if (t.Length == 0 || t.IndexOf(',') >= 0 || !double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                throw new NumberFormatException(s.Length == 0 ? "empty String" : "For input string: \"" + s + "\"");
            return d;
        }
        public static bool isNaN(double d) => double.IsNaN(d);
        public static bool isInfinite(double d) => double.IsInfinity(d);
        public bool isNaN() => double.IsNaN(value);
        public bool isInfinite() => double.IsInfinity(value);
        public static long doubleToLongBits(double d) => double.IsNaN(d) ? 0x7ff8000000000000L : BitConverter.DoubleToInt64Bits(d);
        public static long doubleToRawLongBits(double d) => BitConverter.DoubleToInt64Bits(d);
        public static double longBitsToDouble(long l) => BitConverter.Int64BitsToDouble(l);
        public static int compare(double a, double b)
        {
            if (a < b) return -1;
            if (a > b) return 1;
            long x = doubleToLongBits(a), y = doubleToLongBits(b);
            return x == y ? 0 : x < y ? -1 : 1;
        }
        public static int hashCode(double d) { long b = doubleToLongBits(d); return (int)(b ^ (long)((ulong)b >> 32)); }
        /// <summary>Java's Double.toString: shortest round-trip digits, plain between 10^-3 and 10^7, else d.dddE±n.</summary>
        public static string toString(double d) => Format(d, d.ToString("R", CultureInfo.InvariantCulture));
        internal static string Format(double d, string r)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            double a = global::System.Math.Abs(d);
            decimal dm;
            if (a >= 1e-3 && a < 1e7)
            {
                dm = decimal.Parse(r, NumberStyles.Float, CultureInfo.InvariantCulture);
                string p = dm.ToString(CultureInfo.InvariantCulture);
                return p.IndexOf('.') >= 0 ? p : p + ".0";
            }
            string digits = r.Replace("-", "");
            int ePos = digits.IndexOfAny(new[] { 'E', 'e' });
            string mant = ePos >= 0 ? digits.Substring(0, ePos) : digits;
            int exp = ePos >= 0 ? int.Parse(digits.Substring(ePos + 1), CultureInfo.InvariantCulture) : 0;
            int dot = mant.IndexOf('.');
            string allDigits = mant.Replace(".", "");
            int intLen = dot >= 0 ? dot : mant.Length;
            int lead = 0; while (lead < allDigits.Length - 1 && allDigits[lead] == '0') { lead++; }
            exp += intLen - 1 - lead;
            allDigits = allDigits.Substring(lead).TrimEnd('0');
            if (allDigits.Length == 0) allDigits = "0";
            string frac = allDigits.Length > 1 ? allDigits.Substring(1) : "0";
            return (d < 0 ? "-" : "") + allDigits[0] + "." + frac + "E" + exp.ToString(CultureInfo.InvariantCulture);
        }
        public override int intValue() => IKVM.Runtime.ByteCodeHelper.d2i(value);
        public override long longValue() => IKVM.Runtime.ByteCodeHelper.d2l(value);
        public override float floatValue() => (float)value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Double)o).value);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Double d && doubleToLongBits(d.value) == doubleToLongBits(value);
        public override int hashCode() => hashCode(value);
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Float : Number, Comparable
    {
        public const float MAX_VALUE = float.MaxValue;
        public const float MIN_VALUE = float.Epsilon;
        public const float NaN = float.NaN;
        public static readonly Class TYPE = Class.of(typeof(float));
        private readonly float value;
        public Float(float value) { this.value = value; }
        public Float(double value) { this.value = (float)value; }
        public static Float valueOf(float f) => new Float(f);
        public static Float valueOf(string s) => new Float(parseFloat(s));
        /// <summary>
        /// Parsing to double and then narrowing rounds twice, which in rare cases lands one float
        /// step away from Java's parseFloat, which rounds the decimal string directly.
        /// </summary>
        public static float parseFloat(string s) => (float)Double.parseDouble(s);
        public static bool isNaN(float f) => float.IsNaN(f);
        public static bool isInfinite(float f) => float.IsInfinity(f);
        public bool isNaN() => float.IsNaN(value);
        public bool isInfinite() => float.IsInfinity(value);
        public static int floatToIntBits(float f) => float.IsNaN(f) ? 0x7fc00000 : BitConverter.ToInt32(BitConverter.GetBytes(f), 0);
        public static int compare(float a, float b) => Double.compare(a, b);
        public static string toString(float f) => Double.Format(f, f.ToString("R", CultureInfo.InvariantCulture));
        public override int intValue() => IKVM.Runtime.ByteCodeHelper.f2i(value);
        public override long longValue() => IKVM.Runtime.ByteCodeHelper.f2l(value);
        public override float floatValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => compare(value, ((Float)o).value);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Float f && floatToIntBits(f.value) == floatToIntBits(value);
        public override int hashCode() => floatToIntBits(value);
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Boolean : Object, java.io.Serializable.__Interface, Comparable
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        public static readonly Class TYPE = Class.of(typeof(bool));
        private readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public Boolean(string s) { value = parseBoolean(s); }
        public static Boolean valueOf(bool b) => b ? TRUE : FALSE;
        public static Boolean valueOf(string s) => parseBoolean(s) ? TRUE : FALSE;
        public static bool parseBoolean(string s) => s != null && s.Equals("true", StringComparison.OrdinalIgnoreCase);
        public static string toString(bool b) => b ? "true" : "false";
        public bool booleanValue() => value;
        public int compareTo(object o) => value == ((Boolean)o).value ? 0 : value ? 1 : -1;
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Boolean b && b.value == value;
        public override int hashCode() => value ? 1231 : 1237;
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Character : Object, java.io.Serializable.__Interface, Comparable
    {
        public static readonly Class TYPE = Class.of(typeof(char));
        private readonly char value;
        public Character(char value) { this.value = value; }
        public static Character valueOf(char c) => new Character(c);
        public char charValue() => value;
        public static string toString(char c) => c.ToString();
        public static bool isLetterOrDigit(char c) => char.IsLetterOrDigit(c);
        public static bool isLetter(char c) => char.IsLetter(c);
        public static bool isDigit(char c) => char.IsDigit(c);
        /// <summary>
        /// char.IsWhiteSpace counts no-break spaces such as U+00A0 as whitespace, which Java's
        /// isWhitespace excludes.
        /// </summary>
        public static bool isWhitespace(char c) => char.IsWhiteSpace(c);
        public static bool isUpperCase(char c) => char.IsUpper(c);
        public static bool isLowerCase(char c) => char.IsLower(c);
        public static char toUpperCase(char c) => char.ToUpperInvariant(c);
        public static char toLowerCase(char c) => char.ToLowerInvariant(c);
        /// <summary>
        /// Only ASCII digits and Latin letters are read, and the radix is not range-checked; Java's
        /// digit also accepts other Unicode decimal digits and fullwidth letters, and returns -1
        /// for a radix outside 2 to 36.
        /// </summary>
        public static int digit(char c, int radix)
        {
            int d = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'z' ? c - 'a' + 10 : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
            return d < radix ? d : -1;
        }
        public int compareTo(object o) => value - ((Character)o).value;
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Character c && c.value == value;
        public override int hashCode() => value;
        public override string toString() => value.ToString();
    }
}
