using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ELTERIXExtension.String
{
    public static class ElterixExtensions
    {
        /// <summary>
        /// Converts string to CSV safe version
        /// Escape '"' with double '"' and enclosing the field in '"' 
        /// </summary>
        public static string ToCSV(this string input)
        {
            // Each quote is doubled and the field is then wrapped, so a"b becomes "a""b" and a
            // separator inside stays in the field.
            var res = input.Replace("\"","\"\"");
            return "\"" + res + "\"";
        }

        /// <summary>
        /// Converts CSV safe field into original value
        /// Removes double '"' with single '"' and '"' from start/end of the field
        /// </summary>
        public static string FromCSV(this string input)
        {
            // A field written by ToCSV always has an even quote count, because every inner quote
            // is doubled and one pair is added. An odd count throws.
            if ( input.Count(ch => ch.Equals('"')) % 2 != 0)
            {
                throw new ArgumentException("input parameter is not in CSV legal format", input);
            }
            
            var res = input;
            // Outer quotes are stripped only when both ends have one. The two-character field ""
            // gives an empty string.
            if (res.StartsWith("\"") &&
                res.EndsWith("\""))
            {
                 res = res.Substring(1, res.Length - 2);
            }

            res = res.Replace("\"\"", "\"");
            return res;
        }

        /// <summary>
        /// Creates CSV safe line from array of strings
        /// </summary>
        /// <param name="separator">CSV separator to use</param>
        /// <returns>CSV safe line string</returns>
        public static string ToCSVLine(this string[] input, char separator = ',')
        {
            // A quote separator could not be told apart from the escaping quotes.
            if (separator.Equals('"'))
            {
                throw new ArgumentException("ElterixExtensions.FromCSVLine() received illegal separator parameter", separator.ToString());
            }

            var lst = new List<string>(input.Length);
            foreach (var item in input)
            {
                lst.Add(item.ToCSV());
            }

            return string.Join(separator.ToString(), lst);
        }

        /// <summary>
        /// Parses CSV line into array of strings
        /// Handles CSV escapes and line separators
        /// </summary>
        /// <param name="separator">CSV separator to use</param>
        /// <returns>array of strings</returns>
        public static string[] FromCSVLine(this string input, char separator = ',')
        {
            if (separator.Equals('"'))
            {
                throw new ArgumentException("ElterixExtensions.FromCSVLine() received illegal separator parameter", separator.ToString());
            }

            // An empty input still yields one empty field, because the last field is always added.
            bool inQuotes = false;
            var resLst = new List<string>();
            var sb = new StringBuilder();

            // A separator splits only outside quotes. A doubled quote toggles twice and leaves the
            // state unchanged. Quotes stay in the buffer so FromCSV can unescape them.
            foreach (var ch in input)
            {
                //Add to results
                if (ch.Equals(separator) && !inQuotes)
                {
                    resLst.Add(sb.ToString().FromCSV());
                    sb.Clear();
                    continue;
                }

                if (ch.Equals('"'))
                {
                    inQuotes = !inQuotes;
                }

                //build current field
                sb.Append(ch);
            }
            //Add last field
            resLst.Add(sb.ToString().FromCSV());
            sb.Clear();

            return resLst.ToArray<string>();
        }
    }
}
