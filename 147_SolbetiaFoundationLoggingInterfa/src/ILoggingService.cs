using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines a loging service.
    /// </summary>
    public interface ILoggingService
    {
        /// <summary>
        /// Sets the minimum severity level for log entries.
        /// </summary>
        /// <param name="category">The log category.</param>
        /// <param name="minSeverityLevel">The minimum <see cref="Solbetia.Foundation.Logging.Interfaces.LoggingSeverityLevel" /> of the <paramref name="category" /></param>
        void SetSeverityLevel(string category, LoggingSeverityLevel minSeverityLevel);

        /// <summary>
        /// Sets the minimum logging severity level for log entries.
        /// </summary>
        /// <param name="minSeverityLevel">The minimum <see cref="Solbetia.Foundation.Logging.Interfaces.LoggingSeverityLevel" /> to all log entries.</param>
        void SetSeverityLevel(LoggingSeverityLevel minSeverityLevel);

        /// <summary>
        /// Sets a value indicating whether if logging is enabled or not.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [isEnabled].</param>
        void EnableLogging(bool isEnabled);

        /// <summary>
        /// Determines whether logging is enabled or not.
        /// </summary>
        bool IsLoggingEnabled();

        #region Synchronous methods

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void Write(object message,
                      bool addStackTrace = false,
                      bool addManagedSecurityInfo = false,
                      bool addUnmanagedSecurityInfo = false,
                      bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void Write(object message,
                      string category,
                      LogPriorityLevel priority,
                      LogSeverityLevel severity,
                      bool addStackTrace = false,
                      bool addManagedSecurityInfo = false,
                      bool addUnmanagedSecurityInfo = false,
                      bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void Write(object message,
                      Guid? activity,
                      string category,
                      LogPriorityLevel priority,
                      LogSeverityLevel severity,
                      string title = "",
                      bool addStackTrace = false,
                      bool addManagedSecurityInfo = false,
                      bool addUnmanagedSecurityInfo = false,
                      bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void Write(object message,
                      int eventId,
                      Guid? activity,
                      string category,
                      LogPriorityLevel priority,
                      LogSeverityLevel severity,
                      string title = "",
                      bool addStackTrace = false,
                      bool addManagedSecurityInfo = false,
                      bool addUnmanagedSecurityInfo = false,
                      bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="extraProperties">The extra properies.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void Write(object message,
                      int eventId,
                      Guid? activity,
                      ICollection<string> categories,
                      LogPriorityLevel priority,
                      LogSeverityLevel severity,
                      string title = "",
                      Dictionary<string, object> extraProperties = default(Dictionary<string, object>),
                      bool addStackTrace = false,
                      bool addManagedSecurityInfo = false,
                      bool addUnmanagedSecurityInfo = false,
                      bool addComPlusInfo = false);

        #endregion

        #region Asynchronous methods

        /// <summary>
        /// Logs a message asynchronously.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void WriteAsync(object message,
                            bool addStackTrace = false,
                            bool addManagedSecurityInfo = false,
                            bool addUnmanagedSecurityInfo = false,
                            bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message asynchronously.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void WriteAsync(object message,
                            string category,
                            LogPriorityLevel priority,
                            LogSeverityLevel severity,
                            bool addStackTrace = false,
                            bool addManagedSecurityInfo = false,
                            bool addUnmanagedSecurityInfo = false,
                            bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message asynchronously.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void WriteAsync(object message,
                            Guid? activity,
                            string category,
                            LogPriorityLevel priority,
                            LogSeverityLevel severity,
                            string title = "",
                            bool addStackTrace = false,
                            bool addManagedSecurityInfo = false,
                            bool addUnmanagedSecurityInfo = false,
                            bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message asynchronously.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="category">The log category.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void WriteAsync(object message,
                            int eventId,
                            Guid? activity,
                            string category,
                            LogPriorityLevel priority,
                            LogSeverityLevel severity,
                            string title = "",
                            bool addStackTrace = false,
                            bool addManagedSecurityInfo = false,
                            bool addUnmanagedSecurityInfo = false,
                            bool addComPlusInfo = false);

        /// <summary>
        /// Logs a message asynchronously.
        /// </summary>
        /// <param name="message">The log message.</param>
        /// <param name="eventId">The event id.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="priority">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /></param>
        /// <param name="severity">The log <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /></param>
        /// <param name="title">The title.</param>
        /// <param name="extraProperties">The extra properies.</param>
        /// <param name="addStackTrace">if set to <c>true</c> [add stack trace].</param>
        /// <param name="addManagedSecurityInfo">if set to <c>true</c> [add managed security info](AppDomain.CurrentDomain.GetData("DataDirectory")).</param>
        /// <param name="addUnmanagedSecurityInfo">if set to <c>true</c> [add unmanaged security info](WindowsPrincipal.GetCurrent()).</param>
        /// <param name="addComPlusInfo">if set to <c>true</c> [add COM Plus info](System.ContextUtil).</param>
        void WriteAsync(object message,
                            int eventId,
                            Guid? activity,
                            ICollection<string> categories,
                            LogPriorityLevel priority,
                            LogSeverityLevel severity,
                            string title = "",
                            Dictionary<string, object> extraProperties = default(Dictionary<string, object>),
                            bool addStackTrace = false,
                            bool addManagedSecurityInfo = false,
                            bool addUnmanagedSecurityInfo = false,
                            bool addComPlusInfo = false);

        #endregion

        /// <summary>
        /// Returns a context that logs the named block's duration when disposed; meant to be used
        /// in a using block.
        /// </summary>
        MeasurmentContext MeasureExecution(string executionBlockName);
        
        /// <summary>
        /// Same as the other overload, but the entry takes the given priority, severity and
        /// category.
        /// </summary>
        MeasurmentContext MeasureExecution(string executionBlockName, LogPriorityLevel priority, LogSeverityLevel severity, string category);
    }
}
