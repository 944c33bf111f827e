// Stand-in for java.text: Format, NumberFormat, DecimalFormat, DateFormat, SimpleDateFormat, MessageFormat,
// FieldPosition, ParsePosition and ParseException, formatting through .NET culture data.
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
    [Serializable]
    public abstract class Format : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        public string format(object o) => format(o, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.lang.StringBuffer format(object o, java.lang.StringBuffer to, FieldPosition pos);
        public abstract object parseObject(string s, ParsePosition pos);
        public virtual object parseObject(string s)
        {
            var pos = new ParsePosition(0);
            object r = parseObject(s, pos);
            if (pos.getIndex() == 0) throw new ParseException("Format.parseObject(String) failed", pos.getErrorIndex());
            return r;
        }
        public override object clone() => MemberwiseClone();
    }

    /// <summary>
    /// The format methods never set these indices in this stub, while Java fills them for the
    /// requested field.
    /// </summary>
    public class FieldPosition : java.lang.Object
    {
        private readonly int field;
        private int begin, end;
        public FieldPosition(int field) { this.field = field; }
        public int getField() => field;
        public int getBeginIndex() => begin;
        public int getEndIndex() => end;
        public void setBeginIndex(int i) { begin = i; }
        public void setEndIndex(int i) { end = i; }
    }

    public class ParsePosition : java.lang.Object
    {
        private int index, errorIndex = -1;
        public ParsePosition(int index) { this.index = index; }
        public int getIndex() => index;
        public void setIndex(int i) { index = i; }
        public int getErrorIndex() => errorIndex;
        public void setErrorIndex(int i) { errorIndex = i; }
    }

    [Serializable]
    public class ParseException : java.lang.Exception
    {
        private readonly int errorOffset;
        public ParseException(string m, int errorOffset) : base(m) { this.errorOffset = errorOffset; }
        public int getErrorOffset() => errorOffset;
    }

    [Serializable]
    public abstract class NumberFormat : Format
    {
        public const int INTEGER_FIELD = 0, FRACTION_FIELD = 1;
        protected internal CultureInfo culture = CultureInfo.InvariantCulture;
        protected internal int minFraction, maxFraction = 3, minInteger = 1;
        protected internal bool grouping = true, integerOnly;

        public static NumberFormat getInstance() => getNumberInstance(java.util.Locale.getDefault());
        public static NumberFormat getInstance(java.util.Locale l) => getNumberInstance(l);
        public static NumberFormat getNumberInstance() => getNumberInstance(java.util.Locale.getDefault());
        public static NumberFormat getNumberInstance(java.util.Locale l) => new DecimalFormat("#,##0.###", new DecimalFormatSymbols(l));
        public static NumberFormat getIntegerInstance() => new DecimalFormat("#,##0") { integerOnly = true };
        public static java.util.Locale[] getAvailableLocales() => java.util.Locale.getAvailableLocales();

        public string format(double d) => format(d, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public string format(long l) => format(l, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.lang.StringBuffer format(double d, java.lang.StringBuffer to, FieldPosition pos);
        public abstract java.lang.StringBuffer format(long l, java.lang.StringBuffer to, FieldPosition pos);
        public override java.lang.StringBuffer format(object o, java.lang.StringBuffer to, FieldPosition pos)
        {
            switch (o)
            {
                case java.lang.Long _: case java.lang.Integer _: case java.lang.Short _: case java.lang.Byte _:
                    return format(((java.lang.Number)o).longValue(), to, pos);
                case java.lang.Number n: return format(n.doubleValue(), to, pos);
                default: throw new java.lang.IllegalArgumentException("Cannot format given Object as a Number");
            }
        }
        public abstract java.lang.Number parse(string s, ParsePosition pos);
        public virtual java.lang.Number parse(string s)
        {
            var pos = new ParsePosition(0);
            java.lang.Number r = parse(s, pos);
            if (pos.getIndex() == 0) throw new ParseException("Unparseable number: \"" + s + "\"", pos.getErrorIndex());
            return r;
        }
        public override object parseObject(string s, ParsePosition pos) => parse(s, pos);
        public virtual void setMaximumFractionDigits(int n) { maxFraction = Math.Max(0, n); if (minFraction > maxFraction) minFraction = maxFraction; }
        public virtual void setMinimumFractionDigits(int n) { minFraction = Math.Max(0, n); if (maxFraction < minFraction) maxFraction = minFraction; }
        public virtual void setMinimumIntegerDigits(int n) { minInteger = Math.Max(0, n); }
        public virtual int getMaximumFractionDigits() => maxFraction;
        public virtual int getMinimumFractionDigits() => minFraction;
        public virtual void setGroupingUsed(bool g) { grouping = g; }
        public virtual bool isGroupingUsed() => grouping;
        public virtual void setParseIntegerOnly(bool v) { integerOnly = v; }
        public virtual bool isParseIntegerOnly() => integerOnly;
    }

    [Serializable]
    public class DecimalFormatSymbols : java.lang.Object, java.lang.Cloneable.__Interface
    {
        internal readonly CultureInfo culture;
        public DecimalFormatSymbols() : this(java.util.Locale.getDefault()) { }
        public DecimalFormatSymbols(java.util.Locale l) { culture = l.ToCulture(); }
        public char getDecimalSeparator() => culture.NumberFormat.NumberDecimalSeparator[0];
        public char getGroupingSeparator() => culture.NumberFormat.NumberGroupSeparator.Length > 0 ? culture.NumberFormat.NumberGroupSeparator[0] : ',';
    }

    /// <summary>java.text.DecimalFormat for patterns of 0 # , . E and %: digits, grouping, fraction limits, exponent.</summary>
    [Serializable]
    public class DecimalFormat : NumberFormat
    {
        private string pattern;
        private bool percent;
        private int minExponent;
        public DecimalFormat() : this("#,##0.###") { }
        public DecimalFormat(string pattern) : this(pattern, new DecimalFormatSymbols()) { }
        public DecimalFormat(string pattern, DecimalFormatSymbols symbols) { culture = symbols.culture; applyPattern(pattern); }
        public virtual void applyPattern(string p)
        {
            pattern = p;
            // Only the text before ';' is read, and literal prefix or suffix text other than % is
            // dropped from the output, unlike Java, which uses a negative subpattern and keeps
            // literal affixes.
            string body = p.Split(';')[0];
            percent = body.IndexOf('%') >= 0;
            int e = body.IndexOf('E');
            minExponent = e >= 0 ? body.Length - e - 1 : 0;
            string mant = e >= 0 ? body.Substring(0, e) : body;
            int dot = mant.IndexOf('.');
            string intPart = dot >= 0 ? mant.Substring(0, dot) : mant;
            string frac = dot >= 0 ? mant.Substring(dot + 1) : "";
            grouping = intPart.IndexOf(',') >= 0;
            minInteger = intPart.Length - intPart.Replace("0", "").Length;
            minFraction = frac.Length - frac.Replace("0", "").Length;
            maxFraction = frac.Length - frac.Replace("0", "").Replace("#", "").Length;
        }
        public virtual string toPattern() => pattern;
        private string Net()
        {
            var sb = new StringBuilder();
            // Grouping here follows the culture's group sizes, and the comma positions in the
            // pattern are not read, unlike Java, which groups by the digit count after the last
            // comma, so #,#### groups by four.
            sb.Append(grouping ? "#,#" : "");
            sb.Append(new string('0', Math.Max(1, minInteger)));
            if (maxFraction > 0) sb.Append('.').Append(new string('0', minFraction)).Append(new string('#', maxFraction - minFraction));
            if (minExponent > 0) sb.Append("E0").Append(new string('0', minExponent - 1));
            return sb.ToString();
        }
        public override java.lang.StringBuffer format(double d, java.lang.StringBuffer to, FieldPosition pos)
        {
            if (double.IsNaN(d)) return to.append("\uFFFD");
            if (double.IsInfinity(d)) return to.append(d < 0 ? "-\u221E" : "\u221E");
            if (percent) d *= 100;
            string s = Math.Round(d, Math.Min(15, maxFraction), MidpointRounding.ToEven).ToString(Net(), culture);
            if (minExponent > 0) s = s.Replace("E+", "E");
            return to.append(s + (percent ? "%" : ""));
        }
        public override java.lang.StringBuffer format(long l, java.lang.StringBuffer to, FieldPosition pos)
            => percent || minExponent > 0 ? format((double)l, to, pos) : to.append(l.ToString(Net(), culture));
        public override java.lang.Number parse(string s, ParsePosition pos)
        {
            int start = pos.getIndex(), i = start;
            var nf = culture.NumberFormat;
            var sb = new StringBuilder();
            // A leading '+' is accepted here, while Java's default pattern has no '+' prefix and
            // fails to parse it.
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) sb.Append(s[i++]);
            bool seenDot = false, digits = false;
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (char.IsDigit(c)) { sb.Append(c); digits = true; }
                else if (grouping && nf.NumberGroupSeparator.IndexOf(c) >= 0 && !seenDot) { }
                else if (!integerOnly && !seenDot && nf.NumberDecimalSeparator.IndexOf(c) >= 0) { sb.Append('.'); seenDot = true; }
                else if ((c == 'E' || c == 'e') && digits && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-'))
                {
                    sb.Append('E'); i++;
                    if (s[i] == '-') sb.Append(s[i++]);
                    while (i < s.Length && char.IsDigit(s[i])) sb.Append(s[i++]);
                    break;
                }
                else break;
            }
            if (!digits) { pos.setErrorIndex(start); return null; }
            pos.setIndex(i);
            double d = double.Parse(sb.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture);
            if (percent) d /= 100;
            if (d == Math.Floor(d) && Math.Abs(d) < long.MaxValue && !(d == 0 && sb.ToString().StartsWith("-"))) return java.lang.Long.valueOf((long)d);
            return java.lang.Double.valueOf(d);
        }
    }

    [Serializable]
    public abstract class DateFormat : Format
    {
        public const int FULL = 0, LONG = 1, MEDIUM = 2, SHORT = 3, DEFAULT = 2;
        protected internal bool lenient = true;
        public static DateFormat getDateInstance() => getDateInstance(MEDIUM, java.util.Locale.getDefault());
        public static DateFormat getDateInstance(int style) => getDateInstance(style, java.util.Locale.getDefault());
        public static DateFormat getDateInstance(int style, java.util.Locale l) => new SimpleDateFormat(DatePattern(style), l);
        public static DateFormat getTimeInstance(int style, java.util.Locale l) => new SimpleDateFormat(TimePattern(style), l);
        public static DateFormat getDateTimeInstance() => getDateTimeInstance(MEDIUM, MEDIUM, java.util.Locale.getDefault());
        public static DateFormat getDateTimeInstance(int d, int t) => getDateTimeInstance(d, t, java.util.Locale.getDefault());
        public static DateFormat getDateTimeInstance(int d, int t, java.util.Locale l) => new SimpleDateFormat(DatePattern(d) + " " + TimePattern(t), l);
        /// <summary>
        /// These are fixed US-style patterns for every locale, unlike Java, which takes them from
        /// the locale's data; only month and day names follow the culture.
        /// </summary>
        private static string DatePattern(int style) => style == SHORT ? "M/d/yy" : style == MEDIUM ? "MMM d, yyyy" : style == LONG ? "MMMM d, yyyy" : "EEEE, MMMM d, yyyy";
        private static string TimePattern(int style) => style == SHORT ? "h:mm a" : style == MEDIUM ? "h:mm:ss a" : "h:mm:ss a z";
        public string format(java.util.Date d) => format(d, new java.lang.StringBuffer(), new FieldPosition(0)).toString();
        public abstract java.lang.StringBuffer format(java.util.Date d, java.lang.StringBuffer to, FieldPosition pos);
        public override java.lang.StringBuffer format(object o, java.lang.StringBuffer to, FieldPosition pos)
        {
            if (o is java.util.Date d) return format(d, to, pos);
            if (o is java.lang.Number n) return format(new java.util.Date(n.longValue()), to, pos);
            throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
        }
        public abstract java.util.Date parse(string s, ParsePosition pos);
        public virtual java.util.Date parse(string s)
        {
            var pos = new ParsePosition(0);
            java.util.Date r = parse(s, pos);
            if (pos.getIndex() == 0) throw new ParseException("Unparseable date: \"" + s + "\"", pos.getErrorIndex());
            return r;
        }
        public override object parseObject(string s, ParsePosition pos) => parse(s, pos);
        public virtual void setLenient(bool l) { lenient = l; }
        public virtual bool isLenient() => lenient;
    }

    /// <summary>java.text.SimpleDateFormat: Java date patterns turned into .NET custom formats.</summary>
    [Serializable]
    public class SimpleDateFormat : DateFormat
    {
        private string pattern, net;
        private readonly CultureInfo culture;
        public SimpleDateFormat() : this("M/d/yy h:mm a") { }
        public SimpleDateFormat(string pattern) : this(pattern, java.util.Locale.getDefault()) { }
        public SimpleDateFormat(string pattern, java.util.Locale l) { culture = l.ToCulture(); applyPattern(pattern); }
        public virtual void applyPattern(string p) { pattern = p ?? throw new java.lang.NullPointerException(); net = ToNet(p); }
        public virtual string toPattern() => pattern;
        private static string ToNet(string p)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                int n = 1; while (i + n < p.Length && p[i + n] == c) n++;
                if (c == '\'')
                {
                    int end = p.IndexOf('\'', i + 1);
                    if (end == i + 1) { sb.Append("\\'"); i++; continue; }
                    if (end < 0) end = p.Length;
                    foreach (char q in p.Substring(i + 1, end - i - 1)) sb.Append('\\').Append(q);
                    i = end; continue;
                }
                string run = new string(c, n);
                switch (c)
                {
                    case 'y': sb.Append(n == 2 ? "yy" : "yyyy"); break;
                    case 'M': case 'd': case 'H': case 'h': case 'm': case 's': sb.Append(run); break;
                    // Java's S counts milliseconds, so S for 5 ms prints 5, while .NET f prints
                    // fractions of a second, 0 in tenths; only SSS agrees.
                    case 'S': sb.Append(new string('f', Math.Min(n, 7))); break;
                    case 'E': sb.Append(n >= 4 ? "dddd" : "ddd"); break;
                    case 'a': sb.Append("tt"); break;
                    // Both give a .NET offset such as -08:00 here, while Java's z gives a zone
                    // name such as PST and Z gives -0800.
                    case 'z': case 'Z': sb.Append("zzz"); break;
                    case 'k': sb.Append(n >= 2 ? "HH" : "H"); break;
                    case 'K': sb.Append(n >= 2 ? "hh" : "h"); break;
                    default:
                        if (char.IsLetter(c)) sb.Append(run);
                        else foreach (char q in run) sb.Append('\\').Append(q);
                        break;
                }
                i += n - 1;
            }
            return sb.ToString();
        }
        public override java.lang.StringBuffer format(java.util.Date d, java.lang.StringBuffer to, FieldPosition pos) => to.append(d.ToLocal().ToString(net, culture));
        public override java.util.Date parse(string s, ParsePosition pos)
        {
            string rest = s.Substring(pos.getIndex());
            // The rest of the text must match the whole pattern here, and on success the index
            // jumps to the end, whereas Java parses only as far as the date goes and leaves
            // trailing text. Lenient here means falling back to free-form parsing, not Java's
            // rolling over of out-of-range fields.
            if (DateTime.TryParseExact(rest, net, culture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal, out DateTime t)
                || lenient && DateTime.TryParse(rest, culture, DateTimeStyles.AssumeLocal, out t))
            {
                pos.setIndex(s.Length);
                return java.util.Date.FromDateTime(t);
            }
            pos.setErrorIndex(pos.getIndex());
            return null;
        }
    }

    /// <summary>java.text.MessageFormat: {n} and {n,number}/{n,date} placeholders, '' and quoted text.</summary>
    public class MessageFormat : Format
    {
        private readonly string pattern;
        public MessageFormat(string pattern) { this.pattern = pattern; }
        public static string format(string pattern, params object[] args) => new MessageFormat(pattern).format((object)args);
        public override java.lang.StringBuffer format(object o, java.lang.StringBuffer to, FieldPosition pos)
        {
            object[] args = o as object[] ?? new[] { o };
            var sb = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '\'')
                {
                    if (i + 1 < pattern.Length && pattern[i + 1] == '\'') { sb.Append('\''); i++; continue; }
                    int end = pattern.IndexOf('\'', i + 1);
                    if (end < 0) end = pattern.Length;
                    sb.Append(pattern, i + 1, end - i - 1); i = end; continue;
                }
                if (c != '{') { sb.Append(c); continue; }
                int close = pattern.IndexOf('}', i);
                // Only the argument number is read; a format type or style after it, such as
                // number,#.## or date,short, is ignored here, while Java applies it.
                string[] spec = pattern.Substring(i + 1, close - i - 1).Split(',');
                int n = int.Parse(spec[0].Trim(), CultureInfo.InvariantCulture);
                object a = n < args.Length ? args[n] : null;
                if (n >= args.Length) sb.Append('{').Append(n).Append('}');
                else if (a is java.util.Date d) sb.Append(DateFormat.getDateTimeInstance(DateFormat.SHORT, DateFormat.SHORT).format(d));
                else if (a is java.lang.Number num) sb.Append(NumberFormat.getInstance().format(num));
                else sb.Append(java.lang.String.valueOf(a));
                i = close;
            }
            return to.append(sb.ToString());
        }
        /// <summary>
        /// Java's MessageFormat can parse text back into arguments, but this stub always throws.
        /// </summary>
        public override object parseObject(string s, ParsePosition pos) => throw new java.lang.UnsupportedOperationException();
    }
}
