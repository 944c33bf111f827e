using System;
using System.Collections.Generic;

namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines an contract to implement a log.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Gets or sets the log message.
        /// </summary>
        object Message { get; set; }
        /// <summary>
        /// Gets or sets the log event id.
        /// </summary>
        int EventID { get; set; }
        /// <summary>
        /// Gets or sets the activity id.
        /// </summary>
        /// <value>The activity id.</value>
        Guid? ActivityID { get; set; }
        
        /// <summary>
        /// Gets or sets the log categories.
        /// </summary>
        ICollection<string> Categories { get; set; }
        /// <summary>
        /// Gets or sets the log priority level.
        /// </summary>
        LogPriorityLevel Priority { get; set; }
        /// <summary>
        /// Gets or sets the log severity.
        /// </summary>
        LogSeverityLevel Severity { get; set; }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        string Title { get; set; }
        /// <summary>
        /// Gets or sets the extra properies.
        /// </summary>
        Dictionary<string, object> ExtraProperties { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether if it must add stack trace.
        /// </summary>
        bool AddStackTrace { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether his log must add the managed runtime security context.
        /// </summary>
        bool AddManagedSecurityInfo { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether his log must add the unmanaged runtime security context.
        /// </summary>
        bool AddUnmanagedSecurityInfo { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether his log must add the COM+ context.
        /// </summary>
        bool AddComPlusInfo { get; set; }
    }
}
