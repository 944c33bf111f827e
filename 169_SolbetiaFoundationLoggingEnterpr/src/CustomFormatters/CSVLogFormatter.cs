/*
 * Turns Enterprise Library log entries into CSV text, one row of quoted fields per call, with a
 * header row added before the first row. The extended-property columns are fixed from the keys of
 * the first entry formatted. Later rows emit values only for those keys, in that order, and drop
 * any other keys. The header flag and key list are instance state, so each formatter instance
 * writes its header once.
 */
using System.Linq;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using System.Collections.Specialized;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary.CustomFormatters
{
    [ConfigurationElementType(typeof(CustomFormatterData))]
    public class CsvLogFormatter : LogFormatter
    {
        private NameValueCollection Attributes;
        private bool _isHeaderCreated;
        /// <summary>
        /// Stays empty until the first entry with extended properties is formatted. After that it
        /// sets the extended columns for every row.
        /// </summary>
        private string[] _extendedKeys = new string[0];
        public CsvLogFormatter(NameValueCollection attributes)
        {
            Attributes = attributes;
        }
        public override string Format(LogEntry log)
        {
            var result = new StringBuilder();
            var csvItem = string.Empty;
            if (!_isHeaderCreated)
            {
                result.Append("ActivityId, AppDomainName, Categories, EventId, Severity, MachineName, ManagedThreadName, Message, Priority, ProcessId, RelatedActivityId, TimeStamp, Title, Win32ThreadId");
                if (log.ExtendedProperties != null)
                {
                    // The keys are captured from the same dictionary that the next loop walks, so
                    // header names and this row's values line up.
                    _extendedKeys = log.ExtendedProperties.Keys.ToArray();
                    foreach (var key in log.ExtendedProperties.Keys)
                    {
                        result.Append(",");
                        result.Append(key);
                    }
                }
                // Only the header line gets a line break here. The data row is returned without a
                // trailing newline.
                result.AppendLine();
                _isHeaderCreated = true;
            }

            AppendNormalizedString(result, log.ActivityId);
            result.Append(",");
            AppendNormalizedString(result, log.AppDomainName);
            result.Append(",");
            if (log.Categories != null && log.Categories.Count > 0)
            {
                // The index starts at -1, so after each increment it holds the zero-based
                // position, and no comma follows the last category. For example,
                // {"General","Audit"} becomes General,Audit, which the quoting keeps as one CSV
                // field.
                var index = -1;
                foreach (var category in log.Categories)
                {
                    csvItem += category;
                    index++;
                    if (index < log.Categories.Count - 1)
                    {
                        csvItem += ",";
                    }
                }
            }
            AppendNormalizedString(result, csvItem);
            result.Append(",");
            AppendNormalizedString(result, log.EventId);
            result.Append(",");
            AppendNormalizedString(result, log.Severity);
            result.Append(",");
            AppendNormalizedString(result, log.MachineName);
            result.Append(",");
            AppendNormalizedString(result, log.ManagedThreadName);
            result.Append(",");
            AppendNormalizedString(result, log.Message);
            result.Append(",");
            AppendNormalizedString(result, log.Priority);
            result.Append(",");
            AppendNormalizedString(result, log.ProcessId);
            result.Append(",");
            AppendNormalizedString(result, log.RelatedActivityId);
            result.Append(",");
            AppendNormalizedString(result, log.TimeStamp);
            result.Append(",");
            AppendNormalizedString(result, log.Title);
            result.Append(",");
            AppendNormalizedString(result, log.Win32ThreadId);
            // When a later entry lacks a captured key, TryGetValue leaves the value null, and the
            // row gets an empty quoted field "".
            foreach (var key in _extendedKeys)
            {
                object extendedValue = null;
                if (log.ExtendedProperties != null)
                {
                    log.ExtendedProperties.TryGetValue(key, out extendedValue);
                }
                result.Append(",");
                AppendNormalizedString(result, extendedValue);
            }


            return result.ToString();
        }

        private void AppendNormalizedString(StringBuilder builder, object value)
        {
            var tempValue = value != null ? value.ToString() : string.Empty;
            // Embedded quotes are doubled inside surrounding quotes, so He said "hi" becomes "He
            // said ""hi""". A null value becomes "".
            builder.Append(string.Format("\"{0}\"", tempValue.Replace("\"", "\"\"")));
        }
    }
}
