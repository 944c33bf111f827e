// Stand-in for java.util.Random (Java's 48-bit generator, so seeded runs give Java's numbers), Date, Locale,
// StringTokenizer, EventObject, ResourceBundle and the java.util exceptions.
using System;
using System.Globalization;

namespace java.util
{
    [Serializable]
    public class Random : java.lang.Object, java.io.Serializable.__Interface
    {
        private const long Multiplier = 0x5DEECE66DL, Addend = 0xBL, Mask = (1L << 48) - 1;
        private static long seedUniquifier = 8682522807148012L;
        private long seed;
        private double nextNextGaussian;
        private bool haveNextNextGaussian;

        /// <summary>
        /// Java scrambles its seed uniquifier by multiplying it by 181783497276652981 and xors the
        /// result with System.nanoTime; this stub adds that number instead and xors with DateTime
        /// ticks, so unseeded sequences differ from Java's, while seeded ones still match.
        /// </summary>
        public Random() : this(unchecked(System.Threading.Interlocked.Add(ref seedUniquifier, 181783497276652981L) ^ DateTime.UtcNow.Ticks)) { }
        public Random(long seed) { setSeed(seed); }
        protected Random(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this() { }
        public virtual void setSeed(long s) { lock (this) { seed = (s ^ Multiplier) & Mask; haveNextNextGaussian = false; } }
        protected internal virtual int next(int bits)
        {
            lock (this)
            {
                seed = unchecked(seed * Multiplier + Addend) & Mask;
                return (int)((ulong)seed >> (48 - bits));
            }
        }
        public virtual int nextInt() => next(32);
        public virtual int nextInt(int bound)
        {
            if (bound <= 0) throw new java.lang.IllegalArgumentException("bound must be positive");
            if ((bound & -bound) == bound) return (int)((bound * (long)next(31)) >> 31);
            int bits, val;
            do { bits = next(31); val = bits % bound; } while (bits - val + (bound - 1) < 0);
            return val;
        }
        public virtual long nextLong() => unchecked(((long)next(32) << 32) + next(32));
        public virtual bool nextBoolean() => next(1) != 0;
        public virtual float nextFloat() => next(24) / (float)(1 << 24);
        public virtual double nextDouble() => unchecked(((long)next(26) << 27) + next(27)) * (1.0 / (1L << 53));
        public virtual double nextGaussian()
        {
            lock (this)
            {
                if (haveNextNextGaussian) { haveNextNextGaussian = false; return nextNextGaussian; }
                double v1, v2, s;
                do { v1 = 2 * nextDouble() - 1; v2 = 2 * nextDouble() - 1; s = v1 * v1 + v2 * v2; } while (s >= 1 || s == 0);
                double m = System.Math.Sqrt(-2 * System.Math.Log(s) / s);
                nextNextGaussian = v2 * m; haveNextNextGaussian = true;
                return v1 * m;
            }
        }
    }

    [Serializable]
    public class Date : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface, java.lang.Comparable
    {
        private long millis;
        public Date() : this(java.lang.System.currentTimeMillis()) { }
        public Date(long millis) { this.millis = millis; }
        protected Date(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : this(0L) { }
        public virtual long getTime() => millis;
        public virtual void setTime(long t) { millis = t; }
        public virtual bool before(Date d) => millis < d.millis;
        public virtual bool after(Date d) => millis > d.millis;
        public virtual int compareTo(object o) => millis.CompareTo(((Date)o).millis);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is Date d && d.millis == millis;
        public override int hashCode() => (int)millis ^ (int)(millis >> 32);
        internal DateTime ToLocal() => new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(millis).ToLocalTime();
        internal static Date FromDateTime(DateTime t) => new Date((long)(t.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
        /// <summary>
        /// Java's Date.toString puts the time-zone abbreviation between the time and the year, as
        /// in "EEE MMM dd HH:mm:ss zzz yyyy"; this stub leaves the zone out and prints the local
        /// time with the invariant culture.
        /// </summary>
        public override string toString() => ToLocal().ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
        public override object clone() => new Date(millis);
    }

    [Serializable]
    public sealed class Locale : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
    {
        public static readonly Locale ENGLISH = new Locale("en", "");
        public static readonly Locale US = new Locale("en", "US");
        public static readonly Locale UK = new Locale("en", "GB");
        public static readonly Locale GERMAN = new Locale("de", "");
        public static readonly Locale GERMANY = new Locale("de", "DE");
        public static readonly Locale FRENCH = new Locale("fr", "");
        public static readonly Locale FRANCE = new Locale("fr", "FR");
        public static readonly Locale JAPANESE = new Locale("ja", "");
        private static Locale defaultLocale;
        private readonly string language, country, variant;

        public Locale(string language) : this(language, "", "") { }
        public Locale(string language, string country) : this(language, country, "") { }
        public Locale(string language, string country, string variant)
        {
            if (language == null || country == null || variant == null) throw new java.lang.NullPointerException();
            this.language = language.ToLowerInvariant(); this.country = country.ToUpperInvariant(); this.variant = variant;
        }
        public static Locale getDefault()
        {
            if (defaultLocale != null) return defaultLocale;
            CultureInfo c = CultureInfo.CurrentCulture;
            string[] parts = c.Name.Split('-');
            return defaultLocale = parts[0].Length == 0 ? US : new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
        }
        public static void setDefault(Locale l) { defaultLocale = l ?? throw new java.lang.NullPointerException(); }
        public static Locale[] getAvailableLocales()
        {
            var list = new System.Collections.Generic.List<Locale>();
            foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.NeutralCultures))
            {
                if (c.Name.Length == 0) continue;
                string[] p = c.Name.Split('-');
                if (p.Length <= 2) list.Add(new Locale(p[0], p.Length > 1 ? p[1] : ""));
            }
            return list.ToArray();
        }
        public string getLanguage() => language;
        public string getCountry() => country;
        public string getVariant() => variant;
        public string getISO3Language()
        {
            if (language.Length == 0) return "";
            try { return CultureInfo.GetCultureInfo(language).ThreeLetterISOLanguageName; }
            catch (CultureNotFoundException) { throw new MissingResourceException("Couldn't find 3-letter language code for " + language, "FormatData_" + toString(), "ShortLanguage"); }
        }
        public string getISO3Country()
        {
            if (country.Length == 0) return "";
            try { return new RegionInfo(country).ThreeLetterISORegionName; }
            catch (ArgumentException) { throw new MissingResourceException("Couldn't find 3-letter country code for " + country, "FormatData_" + toString(), "ShortCountry"); }
        }
        internal CultureInfo ToCulture()
        {
            try { return CultureInfo.GetCultureInfo(country.Length > 0 ? language + "-" + country : language); }
            catch (CultureNotFoundException)
            {
                try { return CultureInfo.GetCultureInfo(language); } catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }
        public string getDisplayLanguage() => language.Length == 0 ? "" : ToCulture().EnglishName.Split(' ')[0];
        public string getDisplayName() => ToCulture().EnglishName;
        /// <summary>
        /// The inLocale argument is ignored here, so the name is always the English one from .NET;
        /// Java's Locale gives the name in the language of inLocale.
        /// </summary>
        public string getDisplayName(Locale inLocale) => getDisplayName();
        public override string toString() => language + (country.Length > 0 || variant.Length > 0 ? "_" + country : "") + (variant.Length > 0 ? "_" + variant : "");
        public override bool equals(object o) => o is Locale l && l.language == language && l.country == country && l.variant == variant;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(toString());
        /// <summary>
        /// Returns this same instance, whereas Java's Locale.clone returns a new copy.
        /// </summary>
        public override object clone() => this;
    }

    public class StringTokenizer : java.lang.Object, Enumeration
    {
        private readonly string str, delimiters;
        private readonly bool returnDelims;
        private int pos;
        public StringTokenizer(string str) : this(str, " \t\n\r\f", false) { }
        public StringTokenizer(string str, string delim) : this(str, delim, false) { }
        public StringTokenizer(string str, string delim, bool returnDelims) { this.str = str ?? throw new java.lang.NullPointerException(); delimiters = delim; this.returnDelims = returnDelims; }
        private int SkipDelims(int p)
        {
            if (returnDelims) return p;
            while (p < str.Length && delimiters.IndexOf(str[p]) >= 0) p++;
            return p;
        }
        public virtual bool hasMoreTokens() => SkipDelims(pos) < str.Length;
        public virtual string nextToken()
        {
            pos = SkipDelims(pos);
            if (pos >= str.Length) throw new NoSuchElementException();
            int start = pos;
            if (returnDelims && delimiters.IndexOf(str[pos]) >= 0) return str.Substring(pos++, 1);
            while (pos < str.Length && delimiters.IndexOf(str[pos]) < 0) pos++;
            return str.Substring(start, pos - start);
        }
        public virtual int countTokens()
        {
            int n = 0, save = pos;
            try { while (hasMoreTokens()) { nextToken(); n++; } } finally { pos = save; }
            return n;
        }
        internal string[] ToArray() { var l = new System.Collections.Generic.List<string>(); while (hasMoreTokens()) l.Add(nextToken()); return l.ToArray(); }
        public virtual bool hasMoreElements() => hasMoreTokens();
        public virtual object nextElement() => nextToken();
    }

    [Serializable]
    public class EventObject : java.lang.Object, java.io.Serializable.__Interface
    {
        [NonSerialized] protected internal object source;
        public EventObject(object source)
        {
            this.source = source ?? throw new java.lang.IllegalArgumentException("null source");
        }
        public virtual object getSource() => source;
        public override string toString() => GetType().FullName + "[source=" + java.lang.String.valueOf(source) + "]";
    }

    /// <summary>java.util.ResourceBundle over Java .properties files next to the application (name with dots as
    /// folders, locale suffixes tried from the most specific).</summary>
    public abstract class ResourceBundle : java.lang.Object
    {
        protected ResourceBundle parent;
        protected ResourceBundle() { }
        protected abstract object handleGetObject(string key);
        public abstract Enumeration getKeys();
        public object getObject(string key)
        {
            for (ResourceBundle b = this; b != null; b = b.parent)
            {
                object o = b.handleGetObject(key);
                if (o != null) return o;
            }
            throw new MissingResourceException("Can't find resource for bundle " + GetType().FullName + ", key " + key, GetType().FullName, key);
        }
        public string getString(string key) => (string)getObject(key);
        public string[] getStringArray(string key) => (string[])getObject(key);
        public static ResourceBundle getBundle(string name) => getBundle(name, Locale.getDefault());
        public static ResourceBundle getBundle(string name, ikvm.@internal.CallerID caller) => getBundle(name);
        public static ResourceBundle getBundle(string name, Locale locale, ikvm.@internal.CallerID caller) => getBundle(name, locale);
        /// <summary>
        /// Java's getBundle also tries class-based bundles, falls back to the default locale's
        /// names and caches what it loads; this stub looks only for .properties files under the
        /// requested locale's names and loads fresh bundles on every call.
        /// </summary>
        public static ResourceBundle getBundle(string name, Locale locale)
        {
            string path = name.Replace('.', '/');
            string[] suffixes = { "_" + locale.getLanguage() + "_" + locale.getCountry(), "_" + locale.getLanguage(), "" };
            PropertyResourceBundle found = null, child = null;
            foreach (string s in suffixes)
            {
                if (s == "_" || s == "__") continue;
                java.io.InputStream input = java.lang.ClassLoader.getSystemClassLoader().getResourceAsStream(path + s + ".properties");
                if (input == null) continue;
                var b = new PropertyResourceBundle(input);
                input.close();
                if (found == null) found = b; else child.parent = b;
                child = b;
            }
            if (found == null) throw new MissingResourceException("Can't find bundle for base name " + name + ", locale " + locale.toString(), name + "_" + locale.toString(), "");
            return found;
        }
    }

    public class PropertyResourceBundle : ResourceBundle
    {
        private readonly Properties props = new Properties();
        public PropertyResourceBundle(java.io.InputStream input) { props.load(input); }
        protected override object handleGetObject(string key) => props.get(key);
        public override Enumeration getKeys() => props.keys();
    }

    [Serializable] public class NoSuchElementException : java.lang.RuntimeException { public NoSuchElementException() { } public NoSuchElementException(string m) : base(m) { } }
    [Serializable] public class ConcurrentModificationException : java.lang.RuntimeException { public ConcurrentModificationException() { } public ConcurrentModificationException(string m) : base(m) { } }
    [Serializable] public class EmptyStackException : java.lang.RuntimeException { public EmptyStackException() { } }
    [Serializable]
    public class MissingResourceException : java.lang.RuntimeException
    {
        private readonly string className, key;
        public MissingResourceException(string m, string className, string key) : base(m) { this.className = className; this.key = key; }
        public string getClassName() => className;
        public string getKey() => key;
    }
}
