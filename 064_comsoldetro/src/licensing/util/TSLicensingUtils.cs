/*
 * Replaces every literal, ordinal occurrence of str2 in str1 with str3. Null str1 returns null, a
 * null or empty str2 leaves str1 unchanged, and a null str3 deletes the matches.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Object=java.lang.Object;
using StringBuilder=java.lang.StringBuilder;

namespace com.soldetro.licensing.util
{
    [SourceFile((string)null)]
    public class TSLicensingUtils : Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string replace(string str1, string str2, string str3)
        {
            if (str1 == null)
            {
                return (string) null;
            }
            var str4 = str1;
            if (str2 == null || str2.Length == 0)
            {
                return str4;
            }
            if (str3 == null)
            {
                str3 = "";
            }
            var length1 = str3.Length;
            var length2 = str2.Length;
            // The search resumes after the inserted text, so that text is never rescanned:
            // replacing "-" with "--" in "a-b" gives "a--b" and ends.
            for (var index = 0; (index = str4.IndexOf(str2, index, System.StringComparison.Ordinal)) != -1; index += length1)
            {
                str4 = new StringBuilder().append(str4.Substring(0, index)).append(str3).append(str4.Substring(index + length2)).toString();
            }
            return str4;
        }
    }
}
