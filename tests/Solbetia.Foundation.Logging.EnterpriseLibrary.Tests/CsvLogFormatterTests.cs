/*
 * Checks that CsvLogFormatter emits a header line and a data line whose columns match one for one,
 * including a column for an extended property. A small CSV splitter in the test reads both lines
 * back so quoted fields are compared unescaped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Solbetia.Foundation.Logging.EnterpriseLibrary.CustomFormatters;
using Xunit;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary.Tests
{
    public class CsvLogFormatterTests
    {
        /// <summary>The fields of one CSV line: commas inside quotes stay in the field, "" is one quote.</summary>
        private static List<string> Fields(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                // Inside quotes, a doubled quote is one literal quote: append it and skip the
                // second, so "a""b" yields a"b.
                if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                else if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            // The last field has no trailing comma, so it is added after the loop; an empty line
            // yields one empty field.
            fields.Add(field.ToString());
            return fields;
        }

        [Fact]
        public void EachRowHasTheHeadersColumnsAndKeepsQuotesInItsFields()
        {
            var formatter = new CsvLogFormatter(new NameValueCollection());
            var entry = new LogEntry { Message = "order \"17\" saved", Title = "Orders" };
            entry.ExtendedProperties["OrderId"] = 17;

            // The header and the row are separated by Environment.NewLine.
            string[] lines = formatter.Format(entry).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            List<string> header = Fields(lines[0]), row = Fields(lines[1]);
            // Equal counts show that the commas and quotes in the message did not split the row.
            Assert.Equal(header.Count, row.Count);
            // Header names are trimmed because the header separates them with ", ".
            Assert.Equal("order \"17\" saved", row[header.FindIndex(h => h.Trim() == "Message")]);
            Assert.Equal("Orders", row[header.FindIndex(h => h.Trim() == "Title")]);
            Assert.Equal("17", row[header.IndexOf("OrderId")]);
        }
    }
}
