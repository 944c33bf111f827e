// Stand-in for Enterprise Library 5 Logging: log sources, the log writer and its structure, and the
// coordinator that keeps writes apart from changes to the structure.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Instrumentation;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>A named set of trace listeners with a minimum level; entries below it are dropped.</summary>
    public class LogSource
    {
        // Named as in Enterprise Library: callers change the level through reflection.
        private SourceLevels level;

        public LogSource(string name, IEnumerable<TraceListener> traceListeners, SourceLevels level)
            : this(name, traceListeners, level, true)
        {
        }

        public LogSource(string name, IEnumerable<TraceListener> traceListeners, SourceLevels level, bool autoFlush)
        {
            Name = name;
            Listeners = new List<TraceListener>(traceListeners);
            this.level = level;
            AutoFlush = autoFlush;
        }

        public string Name { get; private set; }

        public List<TraceListener> Listeners { get; private set; }

        public SourceLevels Level
        {
            get { return level; }
        }

        public bool AutoFlush { get; set; }

        public void TraceData(TraceEventType eventType, int id, LogEntry logEntry)
        {
            // A level lets an event type through when they share a bit: Warning (Critical, Error,
            // Warning) passes Error and drops Information.
            if (((int)level & (int)eventType) == 0)
                return;

            var cache = new TraceEventCache();
            foreach (var listener in Listeners)
            {
                if (listener.IsThreadSafe)
                    Trace(listener, cache, eventType, id, logEntry);
                else
                    lock (listener)
                        Trace(listener, cache, eventType, id, logEntry);
            }
        }

        private void Trace(TraceListener listener, TraceEventCache cache, TraceEventType eventType, int id, LogEntry logEntry)
        {
            listener.TraceData(cache, Name, eventType, id, logEntry);
            if (AutoFlush)
                listener.Flush();
        }
    }

    public class LogWriterStructureHolder
    {
        /// <summary>
        /// This stub accepts logWarningsWhenNoCategoriesMatch and revertImpersonation but does not
        /// keep them. Enterprise Library's structure holder exposes both as properties.
        /// </summary>
        public LogWriterStructureHolder(IEnumerable<ILogFilter> filters, IDictionary<string, LogSource> traceSources,
            LogSource allEventsTraceSource, LogSource notProcessedTraceSource, LogSource errorsTraceSource,
            string defaultCategory, bool tracingEnabled, bool logWarningsWhenNoCategoriesMatch, bool revertImpersonation)
        {
            Filters = filters;
            TraceSources = traceSources;
            AllEventsTraceSource = allEventsTraceSource;
            NotProcessedTraceSource = notProcessedTraceSource;
            ErrorsTraceSource = errorsTraceSource;
            DefaultCategory = defaultCategory;
            TracingEnabled = tracingEnabled;
        }

        public IEnumerable<ILogFilter> Filters { get; private set; }
        public IDictionary<string, LogSource> TraceSources { get; private set; }
        public LogSource AllEventsTraceSource { get; private set; }
        public LogSource NotProcessedTraceSource { get; private set; }
        public LogSource ErrorsTraceSource { get; private set; }
        public string DefaultCategory { get; private set; }
        public bool TracingEnabled { get; private set; }
    }

    public abstract class LogWriter
    {
        public abstract IDictionary<string, LogSource> TraceSources { get; }

        public abstract void Write(LogEntry log);

        public abstract bool IsLoggingEnabled();

        public abstract T GetFilter<T>() where T : class, ILogFilter;
    }

    /// <summary>
    /// Sends an entry that all filters let through to the sources of its categories and to the
    /// 'all events' source (or, when no category matched and there is none, to the 'not processed'
    /// source). A source that fails is reported to the errors source.
    /// </summary>
    public class LogWriterImpl : LogWriter
    {
        // Field names as in Enterprise Library: callers read them through reflection.
        private LogWriterStructureHolder structureHolder;
        private ILoggingUpdateCoordinator updateCoordinator;
        private LogFilterHelper filter;
        private readonly ILoggingInstrumentationProvider instrumentationProvider;

        public LogWriterImpl(LogWriterStructureHolder structureHolder, ILoggingInstrumentationProvider instrumentationProvider,
            ILoggingUpdateCoordinator updateCoordinator)
        {
            if (structureHolder == null) throw new ArgumentNullException("structureHolder");
            this.structureHolder = structureHolder;
            this.instrumentationProvider = instrumentationProvider;
            this.updateCoordinator = updateCoordinator;
            filter = new LogFilterHelper(structureHolder.Filters);
        }

        public override IDictionary<string, LogSource> TraceSources
        {
            get { return structureHolder.TraceSources; }
        }

        public override bool IsLoggingEnabled()
        {
            var enabledFilter = filter.GetFilter<LogEnabledFilter>();
            return enabledFilter == null || enabledFilter.Enabled;
        }

        public override T GetFilter<T>()
        {
            return filter.GetFilter<T>();
        }

        public override void Write(LogEntry log)
        {
            updateCoordinator.ExecuteReadOperation(() =>
            {
                if (filter.CheckFilters(log))
                    ProcessLog(log);
            });
        }

        private void ProcessLog(LogEntry log)
        {
            var sources = new List<LogSource>();
            var missing = false;
            foreach (var category in log.Categories)
            {
                LogSource source;
                if (structureHolder.TraceSources.TryGetValue(category, out source))
                    sources.Add(source);
                else
                    missing = true;
            }
            // Unlike Enterprise Library, this stub writes no warning to the errors source when a
            // category has no source of its own, whatever logWarningsWhenNoCategoriesMatch was set
            // to.
            if (IsValid(structureHolder.AllEventsTraceSource))
                sources.Add(structureHolder.AllEventsTraceSource);
            else if (missing && IsValid(structureHolder.NotProcessedTraceSource))
                sources.Add(structureHolder.NotProcessedTraceSource);

            foreach (var source in sources)
            {
                try
                {
                    source.TraceData(log.Severity, log.EventId, log);
                }
                catch (Exception ex)
                {
                    ReportFailure(source, ex);
                }
            }
        }

        private void ReportFailure(LogSource source, Exception exception)
        {
            try
            {
                var report = new LogEntry
                {
                    Severity = TraceEventType.Error,
                    Message = "Tracing to LogSource '" + source.Name + "' failed: " + exception,
                    EventId = 6352
                };
                structureHolder.ErrorsTraceSource.TraceData(report.Severity, report.EventId, report);
            }
            catch (Exception ex)
            {
                if (instrumentationProvider != null)
                    instrumentationProvider.FireFailureLoggingErrorEvent("Failure while reporting a tracing error.", ex);
            }
        }

        private static bool IsValid(LogSource source)
        {
            return source != null && source.Listeners.Count > 0;
        }
    }

    public interface ILoggingUpdateCoordinator
    {
        void ExecuteReadOperation(Action action);

        void ExecuteWriteOperation(Action action);
    }

    /// <summary>Many writes run at once; a change to the logging structure waits for them and runs alone.</summary>
    public class LoggingUpdateCoordinator : ILoggingUpdateCoordinator
    {
        private readonly ReaderWriterLockSlim structureLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// This stub ignores the change source, so nothing here reacts to configuration changes.
        /// Enterprise Library's coordinator subscribes to it so that it can rebuild the logging
        /// structure.
        /// </summary>
        public LoggingUpdateCoordinator(IConfigurationChangeEventSource configurationChangeEventSource)
        {
        }

        public void ExecuteReadOperation(Action action)
        {
            structureLock.EnterReadLock();
            try { action(); }
            finally { structureLock.ExitReadLock(); }
        }

        public void ExecuteWriteOperation(Action action)
        {
            structureLock.EnterWriteLock();
            try { action(); }
            finally { structureLock.ExitWriteLock(); }
        }
    }
}
