// Stand-in for java.util.regex (Pattern, Matcher) over System.Text.RegularExpressions.
using System.Text.RegularExpressions;

namespace java.util.regex
{
    public sealed class Pattern : java.lang.Object
    {
        /// <summary>
        /// UNIX_LINES and UNICODE_CASE are accepted but ignored by this stub, unlike Java, where
        /// they change line endings and case folding.
        /// </summary>
        public const int UNIX_LINES = 1, CASE_INSENSITIVE = 2, COMMENTS = 4, MULTILINE = 8, LITERAL = 16, DOTALL = 32, UNICODE_CASE = 64;
        private readonly string source;
        private readonly int flags0;
        internal readonly Regex regex;
        private Pattern(string p, int flags)
        {
            source = p; flags0 = flags;
            var o = RegexOptions.CultureInvariant;
            if ((flags & CASE_INSENSITIVE) != 0) o |= RegexOptions.IgnoreCase;
            if ((flags & MULTILINE) != 0) o |= RegexOptions.Multiline;
            if ((flags & DOTALL) != 0) o |= RegexOptions.Singleline;
            if ((flags & COMMENTS) != 0) o |= RegexOptions.IgnorePatternWhitespace;
            try { regex = new Regex((flags & LITERAL) != 0 ? Regex.Escape(p) : p, o); }
            catch (System.ArgumentException x) { throw new PatternSyntaxException(x.Message, p, -1); }
        }
        public static Pattern compile(string p) => new Pattern(p, 0);
        public static Pattern compile(string p, int flags) => new Pattern(p, flags);
        public static bool matches(string p, java.lang.CharSequence input) => compile(p).matcher(input).matches();
        public static string quote(string s) => Regex.Escape(s);
        public Matcher matcher(java.lang.CharSequence input) => new Matcher(this, input.ToString());
        public string pattern() => source;
        public int flags() => flags0;
        public string[] split(java.lang.CharSequence input) => java.lang.String.instancehelper_split(input.ToString(), source);
        public override string toString() => source;
    }

    public sealed class Matcher : java.lang.Object
    {
        private readonly Pattern pattern0;
        private readonly string input;
        private Match match;
        private int from;
        internal Matcher(Pattern p, string input) { pattern0 = p; this.input = input; }
        public bool matches()
        {
            Match m = new Regex("\\A(?:" + pattern0.regex + ")\\z", pattern0.regex.Options).Match(input);
            match = m.Success ? m : null;
            return m.Success;
        }
        public bool lookingAt()
        {
            Match m = new Regex("\\A(?:" + pattern0.regex + ")", pattern0.regex.Options).Match(input);
            match = m.Success ? m : null;
            return m.Success;
        }
        public bool find()
        {
            if (from > input.Length) { match = null; return false; }
            Match m = pattern0.regex.Match(input, from);
            if (!m.Success) { match = null; from = input.Length + 1; return false; }
            match = m; from = m.Length == 0 ? m.Index + 1 : m.Index + m.Length;
            return true;
        }
        /// <summary>
        /// A start beyond the input gives false here, where Java throws IndexOutOfBoundsException.
        /// </summary>
        public bool find(int start) { reset(); from = start; return find(); }
        private Match Current => match ?? throw new java.lang.IllegalStateException("No match found");
        public string group() => Current.Value;
        /// <summary>
        /// An invalid group number gives null here, because .NET returns an unmatched group, while
        /// Java throws IndexOutOfBoundsException.
        /// </summary>
        public string group(int i) { Group g = Current.Groups[i]; return g.Success ? g.Value : null; }
        public int groupCount() => pattern0.regex.GetGroupNumbers().Length - 1;
        public int start() => Current.Index;
        public int end() => Current.Index + Current.Length;
        public Matcher reset() { match = null; from = 0; return this; }
        public string replaceAll(string replacement) => pattern0.regex.Replace(input, JavaReplacement(replacement));
        public string replaceFirst(string replacement) => pattern0.regex.Replace(input, JavaReplacement(replacement), 1);
        private static string JavaReplacement(string r)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < r.Length; i++)
            {
                char c = r[i];
                if (c == '\\' && i + 1 < r.Length) { char n = r[++i]; sb.Append(n == '$' ? "$$" : n.ToString()); }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }

    [System.Serializable]
    public class PatternSyntaxException : java.lang.IllegalArgumentException
    {
        public PatternSyntaxException(string desc, string regex, int index) : base(desc + " near index " + index + "\n" + regex) { }
    }
}
