/*
 * Forwards usage analytics calls from callers to an IUsageTracker held in a field, doing nothing
 * when none is held. A single shared instance is created on first request and returned on every
 * later one. Each tracking call comes in two forms, one for the default session and one taking a
 * session id first; both forward their arguments unchanged. Participation states are translated
 * from the caller's enum to the analytics enum before being passed on. Exception reports carry
 * only a message and stack trace, so the file name and line number fields are sent empty.
 */
using JalreTix;
using JalreTix.Analytics.interfaces;
using AnalyticsParticipationState = JalreTix.Consts.Analytics.ParticipationState;

namespace ElterixAPI
{
    public partial class CppElterixUsageTracker : IElterixUsageTracker
    {
        /// <summary>
        /// Created lazily by IElterixUsageTracker_Instance; a fresh instance has no usageTracker,
        /// so it reports analytics as unavailable until one is set.
        /// </summary>
        private static CppElterixUsageTracker instance;

        private IUsageTracker usageTracker;

        /// <summary>
        /// Copies the other's tracker reference, so both instances then send to the same tracker;
        /// returns this for chaining.
        /// </summary>
        public CppElterixUsageTracker Assign(CppElterixUsageTracker other)
        {
            usageTracker = other.usageTracker;

            return this;
        }

        /// <summary>
        /// Every call after the first returns the same object, so state set on it, such as through
        /// Assign, is seen by all callers.
        /// </summary>
        public static IElterixUsageTracker IElterixUsageTracker_Instance()
        {
            if (instance == null)
            {
                instance = new CppElterixUsageTracker();
            }

            return instance;
        }

        /// <summary>
        /// Every forwarding method checks this first, which turns all calls into no-ops while no
        /// tracker is held.
        /// </summary>
        public bool IsElterixAnalyticsAvailable()
        {
            return usageTracker != null;
        }

        public override void SetParticipationState(ParticipationState state)
        {
            if (IsElterixAnalyticsAvailable())
            {
                // Any native state with no match below is sent as None (not chosen) rather than
                // rejected. Full participation is Expose, partial is Anonymous.
                AnalyticsParticipationState dhPS = AnalyticsParticipationState.None;

                // The checks are separate, but a state can equal only one value, so at most one
                // applies; for example Disable sets Off and skips the other two.
                if (state == ParticipationState.Enable)
                {
                    dhPS = AnalyticsParticipationState.Expose;
                }
                if (state == ParticipationState.Disable)
                {
                    dhPS = AnalyticsParticipationState.Off;
                }
                if (state == ParticipationState.Partial)
                {
                    dhPS = AnalyticsParticipationState.Anonymous;
                }

                usageTracker.SetParticipationState(dhPS);
            }
        }

        /// <summary>
        /// Returns false both when no tracker is held and when the tracker reports tracking
        /// disabled; callers can't tell these apart.
        /// </summary>
        public override bool IsUsageTrackerEnabled()
        {
            if (IsElterixAnalyticsAvailable())
            {
                return usageTracker.IsUsageTrackerEnabled();
            }
            return false;
        }

        /// <summary>
        /// Stops the default session; the overload taking a session id stops only that session.
        /// </summary>
        public override void Stop()
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.Stop();
            }
        }

        public override void TrackEvent(string EventCategory, string EventName)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEvent(EventCategory, EventName);
            }
        }

        public override void TrackEventValue(string EventCategory, string EventName, string EventValue)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEventValue(EventCategory, EventName, EventValue);
            }
        }

        public override void TrackCustomData(string CustomDataName, string CustomDataValue)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackCustomData(CustomDataName, CustomDataValue);
            }
        }

        public override void TrackLog(string message)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackLog(message);
            }
        }

        public override void TrackException(string message, string stackTrace)
        {
            if (IsElterixAnalyticsAvailable())
            {
                // Empty strings are sent for these fields because the caller supplies no file or
                // line details.
                string fileName = "";
                string lineNumber = "";

                usageTracker.TrackException(message, stackTrace, fileName, lineNumber);
            }
        }

        public override void TrackOneTimeEvent(string eventCategory, string eventName)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackOneTimeEvent(eventCategory, eventName);
            }
        }

        public override void TrackEventStop(string EventCategory, string EventName, string eventId, bool success)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEventStop(EventCategory, EventName, eventId, success);
            }
        }

        public override void Stop(string sessionId)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.Stop(sessionId);
            }
        }

        /// <summary>
        /// The session-id overloads mirror the ones above, passing the id first and every other
        /// argument unchanged.
        /// </summary>
        public override void TrackEvent(string sessionId, string EventCategory, string EventName)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEvent(sessionId, EventCategory, EventName);
            }
        }

        public override void TrackEventValue(string sessionId, string EventCategory, string EventName, string EventValue)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEventValue(sessionId, EventCategory, EventName, EventValue);
            }
        }

        public override void TrackCustomData(string sessionId, string CustomDataName, string CustomDataValue)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackCustomData(sessionId, CustomDataName, CustomDataValue);
            }
        }

        public override void TrackLog(string sessionId, string message)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackLog(sessionId, message);
            }
        }

        public override void TrackException(string sessionId, string message, string stackTrace)
        {
            if (IsElterixAnalyticsAvailable())
            {
                string fileName = "";
                string lineNumber = "";

                usageTracker.TrackException(sessionId, message, stackTrace, fileName, lineNumber);
            }
        }

        public override void TrackEventStop(string sessionId, string EventCategory, string EventName, string eventId, bool success)
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.TrackEventStop(sessionId, EventCategory, EventName, eventId, success);
            }
        }

        /// <summary>
        /// Pausing and resuming sending are forwarded as is and, like every other call here, do
        /// nothing without a tracker.
        /// </summary>
        public override void StopSendingUsageTrackingData()
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.StopSendingUsageTrackingData();
            }
        }

        public override void StartSendingUsageTrackingData()
        {
            if (IsElterixAnalyticsAvailable())
            {
                usageTracker.StartSendingUsageTrackingData();
            }
        }
    }
}
