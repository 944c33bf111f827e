// Stand-in for Enterprise Library 5 Logging.Formatters: the formatter contract and the template
// text formatter.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    public abstract class LogFormatter : ILogFormatter
    {
        public abstract string Format(LogEntry log);
    }

    /// <summary>
    /// Fills a template's tokens from the entry: {message}, {title}, {category}, {priority}, {eventid},
    /// {severity}, {timestamp}, {property(Name)} (a property of the entry), {localMachine},
    /// {localAppDomain}, {localProcessId}, {localProcessName}, {threadName}, {win32ThreadId},
    /// {newline}, {tab} and {dictionary(...)} (the inner template once per extended property, with
    /// {key} and {value}). Unknown tokens stay as they are.
    /// </summary>
    public class TextFormatter : LogFormatter
    {
        private const string DefaultTemplate =
            "Timestamp: {timestamp}{newline}Message: {message}{newline}Category: {category}{newline}" +
            "Priority: {priority}{newline}EventId: {eventid}{newline}Severity: {severity}{newline}Title:{title}{newline}" +
            "Machine: {localMachine}{newline}App Domain: {localAppDomain}{newline}ProcessId: {localProcessId}{newline}" +
            "Process Name: {localProcessName}{newline}Thread Name: {threadName}{newline}Win32 ThreadId:{win32ThreadId}{newline}" +
            "Extended Properties: {dictionary({key} - {value}{newline})}";

        private static readonly Regex DictionaryToken = new Regex(@"\{dictionary\((.*?)\)\}", RegexOptions.Singleline);
        private static readonly Regex Token = new Regex(@"\{(\w+)(?:\((\w+)\))?\}");

        public TextFormatter() : this(DefaultTemplate)
        {
        }

        public TextFormatter(string template)
        {
            Template = string.IsNullOrEmpty(template) ? DefaultTemplate : template;
        }

        public string Template { get; private set; }

        public override string Format(LogEntry log)
        {
            var text = DictionaryToken.Replace(Template, m =>
            {
                var sb = new StringBuilder();
                if (log.ExtendedProperties != null)
                    foreach (var pair in log.ExtendedProperties)
                        sb.Append(m.Groups[1].Value.Replace("{key}", pair.Key).Replace("{value}", Convert.ToString(pair.Value, CultureInfo.CurrentCulture)));
                return sb.ToString();
            });
            return Token.Replace(text, m => Value(log, m.Groups[1].Value, m.Groups[2].Value) ?? m.Value);
        }

        private static string Value(LogEntry log, string token, string argument)
        {
            switch (token)
            {
                case "message": return log.Message ?? string.Empty;
                case "title": return log.Title ?? string.Empty;
                case "category": return log.Categories == null ? string.Empty : string.Join(", ", log.Categories);
                case "priority": return log.Priority.ToString(CultureInfo.CurrentCulture);
                case "eventid": return log.EventId.ToString(CultureInfo.CurrentCulture);
                case "severity": return log.Severity.ToString();
                // {timestamp} takes no argument in this stub: with one, it is written just like
                // the plain token. Enterprise Library uses the argument as a date format.
                case "timestamp": return log.TimeStamp.ToString(CultureInfo.CurrentCulture);
                case "localMachine": return Environment.MachineName;
                case "localAppDomain": return AppDomain.CurrentDomain.FriendlyName;
                case "localProcessId": using (var p = Process.GetCurrentProcess()) return p.Id.ToString(CultureInfo.CurrentCulture);
                case "localProcessName": using (var p = Process.GetCurrentProcess()) return p.ProcessName;
                case "threadName": return log.ManagedThreadName ?? string.Empty;
                case "win32ThreadId": return log.Win32ThreadId ?? string.Empty;
                case "newline": return Environment.NewLine;
                case "tab": return "\t";
                case "property":
                    var property = typeof(LogEntry).GetProperty(argument, BindingFlags.Public | BindingFlags.Instance);
                    return property == null ? null : Convert.ToString(property.GetValue(log, null), CultureInfo.CurrentCulture);
                default: return null;
            }
        }
    }
}
