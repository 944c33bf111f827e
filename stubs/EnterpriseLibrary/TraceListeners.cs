// Stand-in for Enterprise Library 5 Logging.TraceListeners: flat file, rolling flat file, event log,
// message queue and XML listeners, each writing formatted entries where the real one does.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Messaging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollFileExistsBehavior
    {
        Overwrite,
        Increment
    }

    public enum RollInterval
    {
        /// <summary>
        /// This stub has only None, and the rolling listener ignores its rollInterval argument, so
        /// files roll by size alone. Enterprise Library also offers time intervals such as Minute,
        /// Hour, Day, Week, Month, Year and Midnight, and rolls on them.
        /// </summary>
        None
    }

    internal static class ListenerFiles
    {
        /// <summary>Expands environment variables, roots a relative name at the application folder and makes its folder.</summary>
        internal static string Root(string fileName)
        {
            var path = Environment.ExpandEnvironmentVariables(fileName);
            if (!Path.IsPathRooted(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            return path;
        }

        internal static string Text(object data, ILogFormatter formatter)
        {
            var entry = data as LogEntry;
            return entry != null && formatter != null ? formatter.Format(entry) : Convert.ToString(data);
        }
    }

    /// <summary>Appends each entry, formatted and framed by the header and footer lines, to a text file.</summary>
    public class FlatFileTraceListener : TextWriterTraceListener
    {
        private readonly string header;
        private readonly string footer;

        public FlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter)
            : base(ListenerFiles.Root(fileName))
        {
            FileName = ListenerFiles.Root(fileName);
            this.header = header;
            this.footer = footer;
            Formatter = formatter;
        }

        public string FileName { get; private set; }

        public ILogFormatter Formatter { get; set; }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
                return;
            if (!string.IsNullOrEmpty(header))
                WriteLine(header);
            WriteLine(ListenerFiles.Text(data, Formatter));
            if (!string.IsNullOrEmpty(footer))
                WriteLine(footer);
        }
    }

    /// <summary>
    /// A flat file that, once it has reached rollSizeKB, is moved aside as name.timestamp.ext (Overwrite)
    /// or name.timestamp.N.ext (Increment) before the next entry; only the newest maxArchivedFiles
    /// archives are kept when that is above 0.
    /// </summary>
    public class RollingFlatFileTraceListener : FlatFileTraceListener
    {
        private readonly int rollSizeKB;
        private readonly string timeStampPattern;
        private readonly RollFileExistsBehavior rollFileExistsBehavior;
        private readonly int maxArchivedFiles;

        public RollingFlatFileTraceListener(string fileName, string header, string footer, ILogFormatter formatter,
            int rollSizeKB, string timeStampPattern, RollFileExistsBehavior rollFileExistsBehavior,
            RollInterval rollInterval, int maxArchivedFiles)
            : base(fileName, header, footer, formatter)
        {
            this.rollSizeKB = rollSizeKB;
            this.timeStampPattern = timeStampPattern;
            this.rollFileExistsBehavior = rollFileExistsBehavior;
            this.maxArchivedFiles = maxArchivedFiles;
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            Flush();
            if (rollSizeKB > 0 && File.Exists(FileName) && new FileInfo(FileName).Length >= rollSizeKB * 1024L)
                Roll();
            base.TraceData(eventCache, source, eventType, id, data);
        }

        private void Roll()
        {
            Close();
            var folder = Path.GetDirectoryName(FileName);
            var name = Path.GetFileNameWithoutExtension(FileName);
            var extension = Path.GetExtension(FileName);
            var stamp = DateTime.Now.ToString(timeStampPattern ?? string.Empty);
            string archive;
            if (rollFileExistsBehavior == RollFileExistsBehavior.Overwrite)
            {
                archive = Path.Combine(folder, name + "." + stamp + extension);
                File.Delete(archive);
            }
            else
            {
                var n = 1;
                do archive = Path.Combine(folder, name + "." + stamp + "." + n++ + extension);
                while (File.Exists(archive));
            }
            File.Move(FileName, archive);

            if (maxArchivedFiles > 0)
                foreach (var old in Directory.GetFiles(folder, name + ".*" + extension)
                             .Where(f => f != FileName).OrderByDescending(File.GetLastWriteTimeUtc).Skip(maxArchivedFiles))
                    File.Delete(old);
        }
    }

    /// <summary>Writes formatted entries to the Windows event log through System.Diagnostics.</summary>
    public class FormattedEventLogTraceListener : TraceListener
    {
        private readonly EventLogTraceListener inner;

        public FormattedEventLogTraceListener()
            : this(new EventLogTraceListener(), null)
        {
        }

        public FormattedEventLogTraceListener(string source, string log, string machineName, ILogFormatter formatter)
            : this(new EventLogTraceListener(new EventLog(log, machineName, source)), formatter)
        {
        }

        private FormattedEventLogTraceListener(EventLogTraceListener inner, ILogFormatter formatter)
        {
            this.inner = inner;
            Formatter = formatter;
        }

        public ILogFormatter Formatter { get; set; }

        /// <summary>
        /// This listener never checks its Filter property and passes every entry on. Enterprise
        /// Library's formatted listeners skip entries that their Filter rejects.
        /// </summary>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            inner.TraceData(eventCache, source, eventType, id, ListenerFiles.Text(data, Formatter));
        }

        public override void Write(string message)
        {
            inner.Write(message);
        }

        public override void WriteLine(string message)
        {
            inner.WriteLine(message);
        }
    }

    /// <summary>Sends each formatted entry as a message, labelled with its title, to a message queue.</summary>
    public class MsmqTraceListener : TraceListener
    {
        private readonly string queuePath;
        private readonly MessagePriority messagePriority;
        private readonly bool recoverable;
        private readonly TimeSpan timeToReachQueue;
        private readonly TimeSpan timeToBeReceived;
        private readonly bool useAuthentication;
        private readonly bool useDeadLetterQueue;
        private readonly bool useEncryption;
        private readonly MessageQueueTransactionType transactionType;

        public MsmqTraceListener(string name, string queuePath, ILogFormatter formatter, MessagePriority messagePriority,
            bool recoverable, TimeSpan timeToReachQueue, TimeSpan timeToBeReceived, bool useAuthentication,
            bool useDeadLetterQueue, bool useEncryption, MessageQueueTransactionType transactionType)
            : base(name)
        {
            this.queuePath = queuePath;
            Formatter = formatter;
            this.messagePriority = messagePriority;
            this.recoverable = recoverable;
            this.timeToReachQueue = timeToReachQueue;
            this.timeToBeReceived = timeToBeReceived;
            this.useAuthentication = useAuthentication;
            this.useDeadLetterQueue = useDeadLetterQueue;
            this.useEncryption = useEncryption;
            this.transactionType = transactionType;
        }

        public ILogFormatter Formatter { get; set; }

        /// <summary>
        /// As with the event log listener, this stub never consults Filter, while Enterprise
        /// Library skips entries that the Filter rejects.
        /// </summary>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            var entry = data as LogEntry;
            Send(ListenerFiles.Text(data, Formatter), entry != null ? entry.Title : string.Empty);
        }

        public override void Write(string message)
        {
            Send(message, string.Empty);
        }

        public override void WriteLine(string message)
        {
            Send(message, string.Empty);
        }

        private void Send(string body, string label)
        {
            using (var queue = new MessageQueue(queuePath))
            using (var message = new Message(body))
            {
                message.Label = label ?? string.Empty;
                message.Priority = messagePriority;
                message.Recoverable = recoverable;
                message.TimeToReachQueue = timeToReachQueue;
                message.TimeToBeReceived = timeToBeReceived;
                message.UseAuthentication = useAuthentication;
                message.UseDeadLetterQueue = useDeadLetterQueue;
                message.UseEncryption = useEncryption;
                queue.Send(message, transactionType);
            }
        }
    }

    /// <summary>Writes entries as E2E trace events to an XML file through System.Diagnostics.</summary>
    public class XmlTraceListener : XmlWriterTraceListener
    {
        public XmlTraceListener(string filename)
            : base(ListenerFiles.Root(filename))
        {
        }
    }
}
