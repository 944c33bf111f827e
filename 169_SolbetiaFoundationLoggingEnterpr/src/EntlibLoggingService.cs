/*
 * Writes log entries through an Enterprise Library LogWriter. On construction the writer is taken
 * from the "loggingConfiguration" section if one exists; otherwise it is built by hand with a
 * single "General" source and one trace listener, chosen by the exact type of an initialization
 * object. Every public Write and WriteAsync overload narrows through the WriteInternal chain to
 * one method that builds a LogEntry, adds optional context data, and then writes it at once or
 * queues it for a background worker. Filter registration, severity changes and setup reach
 * non-public LogWriter fields by reflection, and changes go through the writer's update
 * coordinator. The async path shares a concurrent queue and a lock-guarded flag between callers
 * and the worker.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.Diagnostics.Eventing.Reader;
using System.Messaging;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Logging.Database;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;
using Microsoft.Practices.EnterpriseLibrary.Logging.ExtraInformation;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.Instrumentation;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Solbetia.Foundation.Logging.Interfaces;
using Solbetia.Foundation.Logging.Interfaces.InitializationObjects;
using LoggingException = Solbetia.Foundation.Logging.Interfaces.LoggingException;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary {
    /// <summary>
    /// Holds one LogWriter and its update coordinator per instance, fixed at construction; all
    /// later calls use that pair.
    /// </summary>
    public class EntlibLoggingService : ILoggingService {

        #region Constructors

        /// <summary>
        /// Falls back to a flat file named log.txt, with a dashed separator line as header and an
        /// empty footer. This applies only when no configuration section is found.
        /// </summary>
        public EntlibLoggingService()
            : this(new FlatFileConfigurationSet("log.txt", "----------------------------------------------------------------------------------------", ""), null) { }
        /// <summary>
        /// Same flat-file fallback as the default constructor, but also appends the given filters
        /// to the writer's filter list.
        /// </summary>
        public EntlibLoggingService(ICollection<IFilter> customFilters)
            : this(new FlatFileConfigurationSet("log.txt", "----------------------------------------------------------------------------------------", ""), customFilters) { }
        public EntlibLoggingService(object initializationObject)
            : this(initializationObject, null) { }
     
        /// <summary>
        /// The configuration file always wins, so initializationObject is ignored whenever the
        /// section exists. If the section is missing and the object is null, InitializeFromObject
        /// throws ArgumentNullException.
        /// </summary>
        public EntlibLoggingService(object initializationObject, ICollection<IFilter> customFilters) {
            if (!InitializeFromFile())
                InitializeFromObject(initializationObject);

            // A null or empty filter collection skips registration. Otherwise each IFilter is
            // wrapped in a FilterWrapper so the writer can evaluate it as an ILogFilter.
            if (_logger != null && customFilters != null && customFilters.Count > 0) {
                var filtersCollection = new List<ILogFilter>();

                foreach (var filter in customFilters)
                    filtersCollection.Add(new FilterWrapper(filter));

                RegisterFilters(filtersCollection);
            }
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Section name looked up by InitializeFromFile in both web and non-web configuration.
        /// </summary>
        private const string LoggingSectionName = "loggingConfiguration";

        //Default template
        private const string DefaultTemplate = "Timestamp: {timestamp}{newline}" + 
                                               "Message: {message}{newline}" +
                                               "Category: {category}{newline}" + 
                                               "Priority: {priority}{newline}" + 
                                               "EventId: {eventid}{newline}" + 
                                               "Severity: {severity}{newline}" + 
                                               "Title: {title}{newline}" + 
                                               "Activity ID: {property(ActivityId)}{newline}" + 
                                               "Machine: {localMachine}{newline}" + 
                                               "App Domain: {localAppDomain}{newline}" + 
                                               "ProcessId: {localProcessId}{newline}" + 
                                               "Process Name: {localProcessName}{newline}" + 
                                               "Thread Name: {threadName}{newline}" + 
                                               "Win32 ThreadId:{win32ThreadId}{newline}" + 
                                               "Extended Properties: {dictionary({key} - {value})}";

        //Main logger
        private LogWriter _logger;

        //Coordinator for thread-safe access
        private ILoggingUpdateCoordinator _updateCoordinator;

        //Providers for additional information
        private readonly Lazy<DebugInformationProvider> _debugProvider = new Lazy<DebugInformationProvider>();
        /// <summary>
        /// These providers, and the debug provider above, are built only on first use. A service
        /// that never asks for that context never creates them.
        /// </summary>
        private readonly Lazy<ManagedSecurityContextInformationProvider> _managedSecurityProvider = new Lazy<ManagedSecurityContextInformationProvider>();
        private readonly Lazy<UnmanagedSecurityContextInformationProvider> _unmanagedSecurityProviedr = new Lazy<UnmanagedSecurityContextInformationProvider>();
        private readonly Lazy<ComPlusInformationProvider> _comProvider = new Lazy<ComPlusInformationProvider>();
        #endregion

        #region Private utility methods
        /// <summary>
        /// One shared list, handed to every entry written with a null category.
        /// </summary>
        private readonly List<string> EmptyCategories = new List<string>();

        #region Logging
        /// <summary>
        /// Defaults for the shortest overloads: category "General", priority BelowNormal, severity
        /// Information.
        /// </summary>
        private void WriteInternal(object message, bool isAsync, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, "General", LogPriorityLevel.BelowNormal, LogSeverityLevel.Information, isAsync, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Adds no activity id and an empty title.
        /// </summary>
        private void WriteInternal(object message, string category, LogPriorityLevel priority, LogSeverityLevel severity, bool isAsync, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, null, category, priority, severity, isAsync, string.Empty, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Uses event id 0.
        /// </summary>
        private void WriteInternal(object message, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, bool isAsync, string title = "", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, 0, activity, category, priority, severity, isAsync, title, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Turns the single category into a one-element array: "Orders" becomes ["Orders"]. A null
        /// category becomes the shared empty list rather than a list holding null.
        /// </summary>
        private void WriteInternal(object message, int eventId, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, bool isAsync, string title = "", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            ICollection<string> categories = null;

            if (category != null) categories = new string[] { category };
            else categories = EmptyCategories;

            WriteInternal(message, eventId, activity, categories, priority, severity, isAsync, title, null, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Core write path. A null message throws before anything else. The enabled check comes
        /// before the entry and context data are built, so a disabled logger never calls the
        /// context providers. The message is stored through ToString, so any object is accepted.
        /// </summary>
        private void WriteInternal(object message, int eventId, Guid? activity, ICollection<string> categories, LogPriorityLevel priority, LogSeverityLevel severity, bool isAsync, string title = "", Dictionary<string, object> extraProperties = null, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            //Validate parameters
            if (message == null)
                throw new ArgumentNullException("Message cannot be null.");

            //Return if logging target is disabled
            if (!IsLoggingEnabled()) {
                // Disabled logging drops the entry silently. This happens on the caller's thread
                // even for async calls, so nothing is queued.
                return;
            }

            //Stuff all data that we probably require inside
            LogEntry entry = new LogEntry();

            //Populate data
            entry.Message = message.ToString();
            // Without an activity the entry keeps LogEntry's own default ActivityId.
            if (activity.HasValue)
                entry.ActivityId = activity.Value;
            entry.Categories = categories;
            // Priority is stored as the enum's integer value.
            entry.Priority = (int)priority;
            entry.Title = title;
            entry.EventId = eventId;
            // Converter maps the service's severity to the TraceEventType that LogEntry expects.
            entry.Severity = Converter.SeverityToTraceEventType(severity);

            // A caller-supplied dictionary is used as-is, not copied. Context data is added into
            // the caller's own instance, and that instance becomes the entry's ExtendedProperties.
            Dictionary<string, object> actualExtraProperties = null;
            if (extraProperties != null) 
                actualExtraProperties = extraProperties;
            else 
                actualExtraProperties = new Dictionary<string, object>();

            // Adds nothing unless at least one of the four context flags is true.
            FillContextData(actualExtraProperties, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);

            entry.ExtendedProperties = actualExtraProperties;

            // The sync path writes on the caller's thread. The async path enqueues the finished
            // entry, and AsyncLogMessageInternal writes it later.
            if (isAsync) {
                AsyncLogMessage(entry);
            }
            else {
                _logger.Write(entry);
            }

        }
        #endregion

        #region Pipe-stuffs & initialization
        /// <summary>
        /// An empty or null category targets the all-events source; any other name must be a key in
        /// TraceSources or a LoggingException is thrown. The level is changed by setting the
        /// source's non-public "level" field inside the coordinator's ExecuteWriteOperation, the
        /// same route RegisterFilters uses. When validateAllEventsCategory is false and no
        /// all-events source exists, the method does nothing.
        /// </summary>
        private void SetSeverityLevel(string category, LoggingSeverityLevel minSeverityLevel, bool validateAllEventsCategory) {
            LogSource logSource = null;

            if (String.IsNullOrEmpty(category)) {
                //Access to the reference of 'all events' category is
                //buried the under layers, so I use reflection to get it
                var fi = _logger.GetType().GetField("structureHolder", BindingFlags.Instance | BindingFlags.NonPublic);
                // Reads the writer's non-public structure holder, which exposes
                // AllEventsTraceSource.
                LogWriterStructureHolder structureHolder = (LogWriterStructureHolder)fi.GetValue(_logger);

                logSource = structureHolder.AllEventsTraceSource;

                // With validation on, a missing source or one without listeners is an error. With
                // validation off, an existing source without listeners still gets its level set.
                if (validateAllEventsCategory && (logSource == null || logSource.Listeners.Count == 0)) {
                    throw new ArgumentException("The category was not specified, but 'all events' category was not defined or does not have any defined listeners.");
                }
            }
            else {
                // Lookup is by exact key in the writer's TraceSources dictionary.
                if (!_logger.TraceSources.TryGetValue(category, out logSource))
                    throw new LoggingException(string.Format("Specified category [{0}] is not exist.", category));
            }

            if (logSource != null) {
                // Resolved from the runtime type of the source, so it depends on LogSource keeping
                // a private field named "level".
                FieldInfo levelFieldInfo = logSource.GetType().GetField("level", BindingFlags.Instance | BindingFlags.NonPublic);
                _updateCoordinator.ExecuteWriteOperation(
                       () => levelFieldInfo.SetValue(logSource, Converter.SeverityToSourceLevel(minSeverityLevel))
                );
            }
        }

        /// <summary>
        /// Returns true only when the section exists. In that case the LogWriter comes from the
        /// Enterprise Library container, and its own update coordinator is read from a private
        /// field so later changes use the writer's coordinator. Returns false when the section is
        /// absent, and the constructor then builds from the object.
        /// </summary>
        private bool InitializeFromFile() {
            object section = null;

            try {
                // Inside a web request the section is read through WebConfigurationManager;
                // outside one, through ConfigurationManager.
                if (HttpContext.Current == null)//use non-web
                    section = ConfigurationManager.GetSection(LoggingSectionName);
                else
                    section = System.Web.Configuration.WebConfigurationManager.GetSection(LoggingSectionName);  //use web

                if (section != null) {
                    // The container builds the writer from the same configuration that was just
                    // found.
                    _logger = EnterpriseLibraryContainer.Current.GetInstance<LogWriter>();
                    var fi = _logger.GetType().GetField("updateCoordinator", BindingFlags.Instance | BindingFlags.NonPublic);
                    _updateCoordinator = (ILoggingUpdateCoordinator)fi.GetValue(_logger);

                    return true;
                }
            }
            catch (ConfigurationErrorsException ex) {
                // Only configuration errors are wrapped; other exceptions pass through unchanged.
                throw new LoggingException("The provided configuration file is invalid. Refer to inner exception for more details.", ex);
            }
            // Reached when the section is null, meaning it is not defined.
            return false;
        }

        /// <summary>
        /// Matches the object's exact runtime type with Equals on Type, so a subclass of a listed
        /// type does not match its base type's branch and ends in the unsupported-type exception.
        /// Each branch builds a source named "General" at SourceLevels.All with one listener. All
        /// listeners except the XML one format with DefaultTemplate. Any exception, including the
        /// unsupported-type one, is rethrown as a LoggingException with the original as inner
        /// exception.
        /// </summary>
        private void InitializeFromObject(object initializationObject) {
            if (initializationObject == null)
                throw new ArgumentNullException("initializationObject");

            LogSource logSource = null;

            try {
                // Plain flat file: file name, header and footer come from the set.
                if (Equals(initializationObject.GetType(), typeof(FlatFileConfigurationSet))) {
                    var set = (FlatFileConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new FlatFileTraceListener(set.FileName,
                                                              set.Header,
                                                              set.Footer, 
                                                              new TextFormatter(DefaultTemplate))
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else if (Equals(initializationObject.GetType(), typeof(RollingFlatFileConfigurationSet))) {
                    // Rolling file: the roll size and maximum roll count come from the set, and
                    // the archive timestamp pattern is fixed to "yyyy-MM-dd". RollInterval.None
                    // turns off time-based rolling, so only size triggers a roll. RollBehavior is
                    // cast to RollFileExistsBehavior, so its values must line up with that enum.
                    var set = (RollingFlatFileConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new RollingFlatFileTraceListener(((FlatFileConfigurationSet)set).FileName,
                                                              ((FlatFileConfigurationSet)set).Header,
                                                              ((FlatFileConfigurationSet)set).Footer, 
                                                              new TextFormatter(DefaultTemplate),
                                                              set.RollSize,
                                                              "yyyy-MM-dd", //set default here
                                                              (RollFileExistsBehavior)set.RollBehavior,
                                                              RollInterval.None,
                                                              set.MaxRolls)
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else if (Equals(initializationObject.GetType(), typeof(EventLogConfigurationSet))) {
                    // Windows event log: source name, log name and machine come from the set.
                    var set = (EventLogConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new FormattedEventLogTraceListener(set.SourceName, 
                                                                       set.LogName,
                                                                       set.Machine,
                                                                       new TextFormatter(DefaultTemplate))
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else if (Equals(initializationObject.GetType(), typeof(MsmqConfigurationSet))) {
                    // Message queue listener with a fixed listener name. It sends without a
                    // transaction (MessageQueueTransactionType.None). The remaining message
                    // options come straight from the set.
                    var set = (MsmqConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new MsmqTraceListener("SolbetiaMqmqLogger", 
                                                          set.QueuePath,
                                                          new TextFormatter(DefaultTemplate),
                                                          set.Priority,
                                                          set.IsRecoverable,
                                                          set.TimeToReachQueue,
                                                          set.TimeToBeReceived,
                                                          set.UseAuthentication,
                                                          set.UseDeadLetterQueue,
                                                          set.UseEncryption,
                                                          MessageQueueTransactionType.None)
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else if (Equals(initializationObject.GetType(), typeof(DBConfigurationSet))) {
                    // Database listener on a SqlDatabase opened from the set's connection string.
                    // It writes through the set's stored procedures for the entry and its
                    // categories.
                    var set = (DBConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new FormattedDatabaseTraceListener(
                                                new SqlDatabase(set.ConnectionString),
                                                set.WriteLogStoredProcedure,
                                                set.AddCategoryStoredProcedure,
                                                new TextFormatter(DefaultTemplate))
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else if (Equals(initializationObject.GetType(), typeof(XmlConfigurationSet))) {
                    // The XML listener takes only the file name from the set and no text
                    // formatter, so DefaultTemplate is not applied to XML output.
                    var set = (XmlConfigurationSet)initializationObject;
                    logSource = new LogSource("General",
                                new List<TraceListener>() { 
                                    new XmlTraceListener(((FlatFileConfigurationSet)set).FileName)
                                }, 
                                System.Diagnostics.SourceLevels.All);
                }
                else
                    throw new LoggingException("Provided initialization object is not supported by current logging service.");

                // Starts with no filters. EnableLogging and the custom-filter constructor add to
                // this list later through RegisterFilters.
                List<ILogFilter> filterCollection = new List<ILogFilter>(0);
                // Errors raised while logging go to a default-constructed formatted event log
                // listener.
                LogSource failingLogSource = new LogSource("General",
                        new List<TraceListener>() { 
                            new FormattedEventLogTraceListener()
                        }, 
                        System.Diagnostics.SourceLevels.All);

                // Arguments in order: filters, named sources, all-events source, not-processed
                // source, errors source, default category, then the tracing, no-match-warning and
                // impersonation flags. The named-source dictionary is empty and the built source
                // is the all-events source. Every entry therefore reaches the listener whatever
                // its categories, and SetSeverityLevel(null, ...) is the only way to change its
                // level.
                LogWriterStructureHolder holder = new LogWriterStructureHolder(
                    filterCollection,
                    new Dictionary<string, LogSource>(),
                    logSource,
                    null,
                    failingLogSource,
                    "General",
                    false, false, false
                );

                // The coordinator is kept in a field and also handed to the writer. Later
                // reflection-based changes then run through the same coordinator the writer uses.
                _updateCoordinator = new LoggingUpdateCoordinator(new ConfigurationChangeEventSourceImpl());
                // Instrumentation is created with both counters and event logging off.
                _logger = new LogWriterImpl(holder,
                                            new LoggingInstrumentationProvider(false, false, string.Empty),
                                            _updateCoordinator);
            }
            catch (Exception ex) {
                // Also wraps the unsupported-type LoggingException thrown above, so callers see it
                // as the inner exception.
                throw new LoggingException("Provided initialization object is invalid. Refer to inner exception for more details.", ex);
            }
        }

        /// <summary>
        /// Each selected provider adds its own keys into storage, in a fixed order: debug, managed
        /// security, unmanaged security, COM+.
        /// </summary>
        private void FillContextData(Dictionary<string, object> storage, bool addStackTrace, bool addManagedSecurityInfo, bool addUnmanagedSecurityInfo, bool addComPlusInfo) {
            //Nothing needs to be done, if none of the parameters are set to 'true'
            if (!(addStackTrace || addManagedSecurityInfo || addUnmanagedSecurityInfo || addComPlusInfo))
                return;

            // The debug provider supplies stack trace information.
            if (addStackTrace) _debugProvider.Value.PopulateDictionary(storage);
            if (addManagedSecurityInfo) _managedSecurityProvider.Value.PopulateDictionary(storage);
            if (addUnmanagedSecurityInfo) _unmanagedSecurityProviedr.Value.PopulateDictionary(storage);
            if (addComPlusInfo) _comProvider.Value.PopulateDictionary(storage);
        }

        /// <summary>
        /// Reads the writer's private "filter" helper and its private "filters" list. It copies the
        /// existing filters into a new list, appends the new ones after them, and swaps the whole
        /// list in through the coordinator. The old list object is never modified, only replaced.
        /// Existing filters keep their place ahead of the added ones.
        /// </summary>
        private void RegisterFilters(ICollection<ILogFilter> filters) {
            var fi = _logger.GetType().GetField("filter", BindingFlags.Instance | BindingFlags.NonPublic);
            var filter = (LogFilterHelper)fi.GetValue(_logger);

            var filtersFieldInfo = filter.GetType().GetField("filters", BindingFlags.Instance | BindingFlags.NonPublic);

            IEnumerable<ILogFilter> currentFilters = (IEnumerable<ILogFilter>)filtersFieldInfo.GetValue(filter);
            var newFiltersCollection = new List<ILogFilter>();

            // No duplicate check: registering the same filter twice adds it twice.
            newFiltersCollection.AddRange(currentFilters);
            foreach (var targetFilter in filters) {
                newFiltersCollection.Add(targetFilter);
            }

            //Set new collection
            _updateCoordinator.ExecuteWriteOperation(
                () => filtersFieldInfo.SetValue(filter, newFiltersCollection)
            );
        }
        #endregion
        #endregion

        #region ILoggingService implementation
        #region Sync logging methods
        /// <summary>
        /// Synchronous overloads: each passes isAsync false, so the listener write finishes, or
        /// throws, before the call returns.
        /// </summary>
        public void Write(object message, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, false, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void Write(object message, string category, LogPriorityLevel priority, LogSeverityLevel severity, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, category, priority, severity, false, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void Write(object message, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, string title = "", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, activity, category, priority, severity, false, title, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void Write(object message, int eventId, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, string title = "", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, eventId, activity, category, priority, severity, false, title, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Any extraProperties dictionary passed here receives the requested context entries in
        /// place.
        /// </summary>
        public void Write(object message, int eventId, Guid? activity, ICollection<string> categories, LogPriorityLevel priority, LogSeverityLevel severity, string title = "", Dictionary<string, object> extraProperties = null, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, eventId, activity, categories, priority, severity, false, title, extraProperties, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        #endregion

        #region Async logging methods
        /// <summary>
        /// Asynchronous overloads: the null check, the enabled check and entry building run on the
        /// caller's thread. Only the listener write is deferred to a background task, so write
        /// errors happen there rather than in the caller.
        /// </summary>
        public void WriteAsync(object message, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, true, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void WriteAsync(object message, string category, LogPriorityLevel priority, LogSeverityLevel severity, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, category, priority, severity, true, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void WriteAsync(object message, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, string title="", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, activity, category, priority, severity, true, title, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        public void WriteAsync(object message, int eventId, Guid? activity, string category, LogPriorityLevel priority, LogSeverityLevel severity, string title="", bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, eventId, activity, category, priority, severity, true, title, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        /// <summary>
        /// Same as the sync overload with categories, except the finished entry is queued.
        /// </summary>
        public void WriteAsync(object message, int eventId, Guid? activity, ICollection<string> categories, LogPriorityLevel priority, LogSeverityLevel severity, string title = "", Dictionary<string, object> extraProperties = null, bool addStackTrace = false, bool addManagedSecurityInfo = false, bool addUnmanagedSecurityInfo = false, bool addComPlusInfo = false) {
            WriteInternal(message, eventId, activity, categories, priority, severity, true, title, extraProperties, addStackTrace, addManagedSecurityInfo, addUnmanagedSecurityInfo, addComPlusInfo);
        }
        #endregion

        /// <summary>
        /// Public form validates: a null or empty category requires an all-events source that has
        /// at least one listener.
        /// </summary>
        public void SetSeverityLevel(string category, LoggingSeverityLevel minSeverityLevel) {
            SetSeverityLevel(category, minSeverityLevel, true);
        }
        /// <summary>
        /// Sets every named source, then the all-events source without validation. With a
        /// hand-built writer TraceSources is empty, so only the final call acts and sets the
        /// "General" all-events source. With a configured writer, each named category is set, plus
        /// all-events when it is defined.
        /// </summary>
        public void SetSeverityLevel(LoggingSeverityLevel minSeverityLevel) {
            foreach (var existingCategory in _logger.TraceSources.Keys) {
                SetSeverityLevel(existingCategory, minSeverityLevel);
            }

            //if nothing has beed defined yet:
            SetSeverityLevel(null, minSeverityLevel, false);
        }

        /// <summary>
        /// Answers from the writer's current filters, which include the LogEnabledFilter that
        /// EnableLogging manages.
        /// </summary>
        public bool IsLoggingEnabled() {
            return _logger.IsLoggingEnabled();
        }

        /// <summary>
        /// The first call registers a LogEnabledFilter named "EnabledFilter" with the given state.
        /// Later calls, or a filter of that type already in configuration, just flip the existing
        /// filter's Enabled flag instead of adding another.
        /// </summary>
        public void EnableLogging(bool isEnabled) {
            var filter = _logger.GetFilter<LogEnabledFilter>();
            if (filter == null) {
                filter = new LogEnabledFilter("EnabledFilter", isEnabled);
                RegisterFilters(new List<ILogFilter>() { filter });
            }
            else {
                filter.Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Each call returns a new context bound to this service and the block name.
        /// </summary>
        public MeasurmentContext MeasureExecution(string executionBlockName) {
            return new MeasurmentContext(this, executionBlockName);
        }
        /// <summary>
        /// Same as above, with priority, severity and category also passed to the context.
        /// </summary>
        public MeasurmentContext MeasureExecution(string executionBlockName, LogPriorityLevel priority, LogSeverityLevel severity, string category) {
            return new MeasurmentContext(this, executionBlockName, priority, severity, category);
        }
        #endregion

        #region Async logging support

        /// <summary>
        /// Shared between all callers of the async overloads and the worker task. Entries leave it
        /// in enqueue order.
        /// </summary>
        private ConcurrentQueue<LogEntry> _queue = new ConcurrentQueue<LogEntry>();
        /// <summary>
        /// Read and written under _taskLock. It is true from the moment a worker is scheduled until
        /// that worker clears it after finding the queue empty.
        /// </summary>
        private volatile bool taskIsRunning;
        /// <summary>
        /// Guards only the flag and the restart decision, never the listener writes.
        /// </summary>
        private readonly object _taskLock = new object();
        /// <summary>
        /// The entry is enqueued before the lock is taken. A worker that is already running
        /// therefore finds it, either in its drain loop or in its final recheck.
        /// </summary>
        private void AsyncLogMessage(LogEntry logEntry) {
            _queue.Enqueue(logEntry);

            // The flag is read and set under _taskLock, so only one worker is started at a time.
            // The worker rechecks the queue under the same lock when it clears the flag, so an
            // entry enqueued during that step is still written.
            lock (_taskLock) {
                if (!taskIsRunning) {
                    taskIsRunning = true;
                    // StartNew with the default scheduler runs the worker on a thread-pool thread.
                    Task.Factory.StartNew(() => {
                        AsyncLogMessageInternal();
                    });
                }
            }
        }

        /// <summary>
        /// Drains the queue on one thread, writing entries in order and skipping nulls. When the
        /// queue looks empty it clears the flag under the lock and checks the queue again. Example:
        /// the worker exits its loop; a caller enqueues, gets the lock first, sees the flag still
        /// true and starts nothing; the worker then gets the lock, clears the flag, finds the entry
        /// and starts a new task for it.
        /// </summary>
        private void AsyncLogMessageInternal() {
            while (!_queue.IsEmpty) {
                LogEntry log;
                // A failed TryDequeue just loops back to the emptiness check.
                if (_queue.TryDequeue(out log)) {
                    if (log != null) {
                        _logger.Write(log);
                    }
                }
            }

            // Clearing the flag and rechecking happen under the same lock callers use. No entry
            // can be left queued with no worker scheduled.
            lock (_taskLock) {
                taskIsRunning = false;
                if (!_queue.IsEmpty) {
                    taskIsRunning = true;
                    Task.Factory.StartNew(() => {
                        AsyncLogMessageInternal();
                    });
                }
            }
        }
        #endregion
    }
}
