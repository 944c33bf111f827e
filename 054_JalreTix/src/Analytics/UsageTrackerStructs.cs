/*
 * Plain data records that each carry one tracked item from UsageTracker to the sessions manager.
 * Every record except EventInfo derives from TrackStructBase, so each carries an int TimeStamp
 * that UsageTracker fills from IUtils.GetTimeStamp().
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace JalreTix.Analytics
{
    [ExcludeFromCodeCoverage]
    public class UsageTrackerStructs
    {
       
        public class TrackStructBase
        {
            /// <summary>
            /// For TrackEventPeriodInfo this is taken when the event stops, so it marks the end of
            /// the measured period rather than its start.
            /// </summary>
            public int TimeStamp;
            public TrackStructBase(int timeStamp)
            {
                TimeStamp = timeStamp;
            }
        }
        /// <summary>
        /// Holds an event between TrackEventStart and TrackEventStop, keyed by the returned id. It
        /// needs no TimeStamp because only Start is used, subtracted from GetNow() when the event
        /// stops.
        /// </summary>
        public class EventInfo
        {
            public DateTime Start;
            public string Name;
            public string Category;
        }
        public class TrackEventInfo : TrackStructBase
        {
            public string Category;
            public string Name;
            public TrackEventInfo(string category, string name, int timeStamp)
                : base(timeStamp)
            {
                Category = category;
                Name = name;
            }
        }

        public class TrackEventValueInfo : TrackStructBase
        {
            public string Category;
            public string Name;
            public string Value;
            public TrackEventValueInfo(string category, string name, string value, int timeStamp)
                : base(timeStamp)
            {
                Category = category;
                Name = name;
                Value = value;
            }
        }

        public class TrackCustomDataInfo : TrackStructBase
        {
            public string Name;
            public string Value;
            /// <summary>
            /// The constructor does not set Destination, so it stays at the enum default None
            /// (value 0) until a caller assigns it.
            /// </summary>
            public Consts.Analytics.ApplicationDestination Destination;
            public TrackCustomDataInfo(string name, string value, int timeStamp)
                : base(timeStamp)
            {
                Name = name;
                Value = value;
            }
        }

        public class TrackEventPeriodInfo : TrackStructBase
        {
            public string Category;
            public string Name;
            /// <summary>
            /// Whole seconds, truncated: UsageTracker casts TimeSpan.TotalSeconds to int, so an
            /// event lasting 12.9 seconds is stored as 12.
            /// </summary>
            public int Seconds;
            public bool Success;
            public TrackEventPeriodInfo(string category, string name, int seconds, bool success, int timeStamp)
                : base(timeStamp)
            {
                Category = category;
                Name = name;
                Seconds = seconds;
                Success = success;
            }
        }

        public class TrackLogInfo : TrackStructBase
        {
            public string Message;
            public TrackLogInfo(string message, int timeStamp)
                : base(timeStamp)
            {
                Message = message;
            }
        }
        /// <summary>
        /// Unlike the other records, this one exposes its data as settable properties rather than
        /// public fields; the constructor fills all four.
        /// </summary>
        public class TrackExceptionInfo : TrackStructBase
        {
            public TrackExceptionInfo(string message, string stack, string source, string targetSite, int timeStamp)
                : base(timeStamp)
            {
                Message = message;
                StackTrace = stack;
                Source = source;
                TargetSite = targetSite;
            }
            public string Message { get; set; }
            public string StackTrace { get; set; }
            public string Source { get; set; }
            public string TargetSite { get; set; }
        }
    }
}
