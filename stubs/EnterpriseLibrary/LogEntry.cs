// Stand-in for Enterprise Library 5 Logging: LogEntry, the message and the context it was written in.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            Message = string.Empty;
            Title = string.Empty;
            Categories = new List<string>(0);
            Priority = -1;
            Severity = TraceEventType.Information;
            ExtendedProperties = new Dictionary<string, object>();
            TimeStamp = DateTime.UtcNow;
            ActivityId = Trace.CorrelationManager.ActivityId;

            // Context of the writing process and thread, taken when the entry is made.
            MachineName = Environment.MachineName;
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            using (var process = Process.GetCurrentProcess())
            {
                ProcessId = process.Id.ToString();
                // Only the bare name, without folder or extension, is kept here; Enterprise
                // Library's LogEntry takes the full path of the process's executable file.
                ProcessName = process.ProcessName;
            }
            ManagedThreadName = Thread.CurrentThread.Name;
#pragma warning disable 618
            Win32ThreadId = AppDomain.GetCurrentThreadId().ToString();
#pragma warning restore 618
        }

        public string Message { get; set; }
        public string Title { get; set; }
        public ICollection<string> Categories { get; set; }
        public int Priority { get; set; }
        public int EventId { get; set; }
        public TraceEventType Severity { get; set; }
        public Guid ActivityId { get; set; }
        public Guid? RelatedActivityId { get; set; }
        public IDictionary<string, object> ExtendedProperties { get; set; }
        public DateTime TimeStamp { get; set; }
        public string MachineName { get; set; }
        public string AppDomainName { get; set; }
        public string ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string ManagedThreadName { get; set; }
        public string Win32ThreadId { get; set; }

        /// <summary>The entry in the text formatter's default template.</summary>
        public override string ToString()
        {
            return new TextFormatter().Format(this);
        }
    }
}
