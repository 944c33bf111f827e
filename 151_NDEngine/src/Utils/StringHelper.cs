/*
 * String extension helpers for splitting command lines on unquoted whitespace, stripping control
 * and high-range characters, and matching with * wildcards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NDEngine.Utils
{
    public static class StringHelper
    {

        /// <summary>
        /// Removes one pair of quotes only when both ends carry the quote character: "ab" wrapped
        /// in quotes becomes ab, while a lone quote, or text quoted on one side only, is returned
        /// unchanged.
        /// </summary>
        public static string TrimMatchingQuotes(this string input, char quote)
        {
            if ((input.Length >= 2) &&
                (input[0] == quote) && (input[input.Length - 1] == quote))
                return input.Substring(1, input.Length - 2);
            return input;
        }

        /// <summary>
        /// Lazily yields the text between characters for which controller returns true, and always
        /// ends with the tail after the last separator. Adjacent separators give empty pieces, so
        /// "a  b" split on spaces yields "a", "", "b".
        /// </summary>
        public static IEnumerable<string> Split(this string str, Func<char, bool> controller)
        {
            int nextPiece = 0;

            for (int c = 0; c < str.Length; c++)
            {
                if (controller(str[c]))
                {
                    yield return str.Substring(nextPiece, c - nextPiece);
                    nextPiece = c + 1;
                }
            }

            yield return str.Substring(nextPiece);
        }

        public static IEnumerable<string> SplitCommandLine(string commandLine)
        {
            bool inQuotes = false;

            // The predicate flips inQuotes at each double quote, so spaces and tabs inside quotes
            // do not split. For the input a "b c" d this yields a, b c and d once empty pieces are
            // dropped and the outer quotes are trimmed.
            return commandLine.Split(c =>
                                     {
                                         if (c == '\"')
                                             inQuotes = !inQuotes;

                                         return !inQuotes && (c == ' ' || c == '\t');
                                     })
                              .Select(arg => arg.Trim())
                              .Where(arg => !string.IsNullOrEmpty(arg))
                              .Select(arg => arg.TrimMatchingQuotes('\"'));
        }

        public static string ToText(this IEnumerable<char> source)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in source)
            {
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Holds codes 1 to 31 except newline, carriage return and tab, plus 128 to 255; char 0 and
        /// every code above 255 are not in the set.
        /// </summary>
        private static HashSet<int> _avoidedChars = null;
        static StringHelper()
        {
            _avoidedChars = new HashSet<int>();
            for (int i = 1; i < 32; i++)
            {
                if (i != '\n' && i != '\r' && i != '\t')
                    _avoidedChars.Add(i);
            }
            for (int i = 128; i < 256; i++)
            {
                _avoidedChars.Add(i);
            }
        }

        /// <summary>
        /// Drops each character found in _avoidedChars, so "a\tb" is unchanged while "é" (code 233)
        /// is removed.
        /// </summary>
        public static string FixForDX(this string str)
        {
            var s =
            str
                .Where(c => !_avoidedChars.Contains(c))
                .ToText();

            return s;

        }

        /// <summary>
        /// Case-sensitive full-string match in which * stands for any run of characters: "abc"
        /// matches "a*" but "xabc" does not. A null or empty value on either side gives false.
        /// </summary>
        public static bool ContainsLike(this string source, string like)
        {
            if (String.IsNullOrEmpty(source))
            {
                return false;
            }
            if (String.IsNullOrEmpty(like))
            {
                return false;
            }

            return System.Text.RegularExpressions.Regex.IsMatch(source, WildCardToRegular(like));
        }

        /// <summary>
        /// Regex.Escape turns * into \*, which is then widened to .*; every other character, ?
        /// included, stays literal.
        /// </summary>
        private static String WildCardToRegular(String value)
        {
            return "^" + System.Text.RegularExpressions.Regex.Escape(value).Replace("\\*", ".*") + "$";
        }
    }
}
