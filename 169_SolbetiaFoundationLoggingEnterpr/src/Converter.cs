/*
 * Translates between this library's own severity enums and the System.Diagnostics types
 * SourceLevels and TraceEventType that Enterprise Library uses, in both directions. Each pair of
 * methods is an exact inverse over the values it names, and any other value throws
 * ArgumentException instead of falling back to a default.
 */
using System;
using System.Diagnostics;
using Solbetia.Foundation.Logging.Interfaces;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary
{
   internal static class Converter
   {
      /// <summary>
      /// SourceLevels is a flags enum, so SourceLevels.Warning also admits Error and Critical
      /// events; the mapping is one named value to one named value.
      /// </summary>
      public static SourceLevels SeverityToSourceLevel(LoggingSeverityLevel severityLevel)
      {
         switch(severityLevel)
         {
            case LoggingSeverityLevel.All: return SourceLevels.All;
            case LoggingSeverityLevel.Error: return SourceLevels.Error;
            case LoggingSeverityLevel.Information: return SourceLevels.Information;
            case LoggingSeverityLevel.Warning: return SourceLevels.Warning;
            case LoggingSeverityLevel.Off: return SourceLevels.Off;
            default: throw new ArgumentException("Specified severity level mapping is missing");
         }
      }

      /// <summary>
      /// Only exact matches map, so a combined or other value such as SourceLevels.Verbose or
      /// Critical reaches the default case and throws.
      /// </summary>
      public static LoggingSeverityLevel SourceLevelToSeverity(SourceLevels sourceLevel)
      {
         switch(sourceLevel)
         {
            case SourceLevels.All: return LoggingSeverityLevel.All;           
            case SourceLevels.Error: return LoggingSeverityLevel.Error;
            case SourceLevels.Information: return LoggingSeverityLevel.Information;
            case SourceLevels.Warning: return LoggingSeverityLevel.Warning;
            case SourceLevels.Off: return LoggingSeverityLevel.Off;
            default: throw new ArgumentException("Specified severity level mapping is missing");
         }
      }

      /// <summary>
      /// Per-entry severity has just three members here, unlike the five filter levels above.
      /// </summary>
      public static TraceEventType SeverityToTraceEventType(LogSeverityLevel severityLevel)
      {
         switch (severityLevel)
         {
            case LogSeverityLevel.Error: return TraceEventType.Error;
            case LogSeverityLevel.Information: return TraceEventType.Information;
            case LogSeverityLevel.Warning: return TraceEventType.Warning;
            default: throw new ArgumentException("Specified severity level mapping is missing");
         }
      }

      /// <summary>
      /// An entry whose TraceEventType is Critical, Verbose, Start or any other unlisted value
      /// throws, which makes reading such an entry's severity fail.
      /// </summary>
      public static LogSeverityLevel TraceEventTypeToSeverity(TraceEventType sourceLevel)
      {
         switch (sourceLevel)
         {
            case TraceEventType.Error: return LogSeverityLevel.Error;
            case TraceEventType.Information: return LogSeverityLevel.Information;
            case TraceEventType.Warning: return LogSeverityLevel.Warning;
            default: throw new ArgumentException("Specified severity level mapping is missing");
         }
      }
   }
}
