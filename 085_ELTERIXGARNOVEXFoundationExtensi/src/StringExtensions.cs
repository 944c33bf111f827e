/*
 * Interprets attribute texts as check-box states.
 */
namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class StringExtensions
    {
        public const string Yes = "Yes";
        public const string YES = "YES";
        public const string No = "No";
        public const string NO = "NO";
        public const string Blank = "BLANK";
        public const string Optional = "OPTIONAL";

        /// <summary>
        /// Only the exact texts "1", "Yes" and "YES" count as checked. "yes", " Yes", null and
        /// whitespace all give false.
        /// </summary>
        public static bool IsChecked(this string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;

            if (value == "1" || value == Yes || value == YES)
            {
                return true;
            }

            return false;
        }
    }
}
