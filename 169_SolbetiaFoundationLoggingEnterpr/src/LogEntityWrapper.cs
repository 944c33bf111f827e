/*
 * Presents an Enterprise Library LogEntry through the ILog interface. Most properties read and
 * write the wrapped entry directly, converting types where they differ, so changes through the
 * wrapper change the entry itself.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Solbetia.Foundation.Logging.Interfaces;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary
{
   internal class LogEntityWrapper : ILog
   {
      private LogEntry _logEntry;

      public LogEntityWrapper(LogEntry logEntry)
      {
         _logEntry = logEntry;
      }

      public Object Message
      {
         get { return _logEntry.Message; }
         // A null is ignored and keeps the old message; any other object is stored as its ToString
         // text, so the getter then returns a string.
         set
         {
            if (value != null)
            {
               _logEntry.Message = value.ToString();
            }
         }
      }

      public int EventID
      {
         get { return _logEntry.EventId; }
         set { _logEntry.EventId = value; }
      }

      public Guid? ActivityID
      {
         // Never returns null; the setter ignores null and keeps the current id.
         get { return new Guid?(_logEntry.ActivityId); }
         set
         {
            if (value.HasValue)
            {
               _logEntry.ActivityId = value.Value;
            }
         }
      }

      public LogPriorityLevel Priority
      {
         // Plain integer cast, so a priority with no named LogPriorityLevel member passes through
         // unchanged, e.g. 7 reads as (LogPriorityLevel)7.
         get { return (LogPriorityLevel)_logEntry.Priority; }
         set { _logEntry.Priority = (int)value; }
      }

      public LogSeverityLevel Severity
      {
         // Both directions go through Converter and throw ArgumentException for unmapped
         // severities.
         get { return Converter.TraceEventTypeToSeverity(_logEntry.Severity); }
         set { _logEntry.Severity = Converter.SeverityToTraceEventType(value); }
      }

      public Dictionary<string, object> ExtraProperties
      {
         // The cast requires the entry's ExtendedProperties to actually be a Dictionary<string,
         // object>; another IDictionary implementation raises InvalidCastException.
         get { return (Dictionary<string, object>)_logEntry.ExtendedProperties; }
         set { _logEntry.ExtendedProperties = value; }
      }

      /// <summary>
      /// These four flags live only on the wrapper and are not copied to the LogEntry, so they are
      /// lost once the wrapper is discarded.
      /// </summary>
      public bool AddStackTrace { get; set; }

      public bool AddManagedSecurityInfo { get; set; }

      public bool AddUnmanagedSecurityInfo { get; set; }

      public bool AddComPlusInfo { get; set; }

      public ICollection<string> Categories
      {
         get { return _logEntry.Categories; }
         set { _logEntry.Categories = value; }
      }

      public String Title
      {
         get { return _logEntry.Title; }
         set { _logEntry.Title = value; }
      }
   }
}
