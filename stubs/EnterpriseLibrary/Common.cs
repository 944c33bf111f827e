// Stand-in for Enterprise Library 5 Common: the container entry, the configuration attribute and the
// change-event source that the logging block's callers name.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>Marks which configuration element describes a custom provider; only decorates.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }

    /// <summary>
    /// Entry to objects built from the application's Enterprise Library configuration sections.
    /// This stand-in reads no such sections, so it has nothing to build and says so.
    /// </summary>
    public sealed class EnterpriseLibraryContainer
    {
        private static readonly EnterpriseLibraryContainer current = new EnterpriseLibraryContainer();

        public static EnterpriseLibraryContainer Current
        {
            get { return current; }
        }

        public T GetInstance<T>()
        {
            throw new InvalidOperationException(
                "The Enterprise Library stand-in builds no " + typeof(T).Name + " from configuration sections; build it in code.");
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel
{
    public interface IConfigurationChangeEventSource
    {
    }

    /// <summary>Source of configuration change events; nothing here changes configuration at run time.</summary>
    public class ConfigurationChangeEventSourceImpl : IConfigurationChangeEventSource
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>Configuration element of a custom formatter; named by the formatter's attribute only.</summary>
    public class CustomFormatterData
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Instrumentation
{
    public interface ILoggingInstrumentationProvider
    {
        void FireFailureLoggingErrorEvent(string message, Exception exception);
    }

    /// <summary>
    /// Reports failures of the logging stack itself. Performance counters are not kept; with event
    /// logging on, a failure goes to System.Diagnostics.Trace.
    /// </summary>
    public class LoggingInstrumentationProvider : ILoggingInstrumentationProvider
    {
        private readonly bool eventLoggingEnabled;
        private readonly string applicationInstanceName;

        public LoggingInstrumentationProvider(bool performanceCountersEnabled, bool eventLoggingEnabled, string applicationInstanceName)
        {
            this.eventLoggingEnabled = eventLoggingEnabled;
            this.applicationInstanceName = applicationInstanceName;
        }

        public void FireFailureLoggingErrorEvent(string message, Exception exception)
        {
            if (eventLoggingEnabled)
                System.Diagnostics.Trace.TraceError("{0}: {1} {2}", applicationInstanceName, message, exception);
        }
    }
}
