/*
 * Public tracking surface implemented by UsageTracker. Methods without a sessionId forward to
 * their sessionId overloads, using the default session opened at initialization. StartSession
 * opens extra sessions, and callers then pass those ids explicitly.
 */
using JalreTix;
using System;

namespace JalreTix.Analytics.interfaces
{
    public interface IUsageTracker
    {
        void Stop();
        void TrackEvent(string EventCategory, string EventName);
        void TrackEventValue(string EventCategory, string EventName, string EventValue);
        void TrackException(Exception ApplicationException);
        void TrackException(string message, string stacktrace, string source, string targetSite);

        void TrackLog(string Message);
        void TrackCustomData(string CustomDataName, string CustomDataValue);

        /// <summary>
        /// Returns an id to hand back to TrackEventStop; UsageTracker returns an empty string if
        /// recording the start fails.
        /// </summary>
        string TrackEventStart(string EventCategory, string EventName);
        void TrackEventStop(string EventCategory, string EventName, string eventId, bool success);

        string StartSession();
        void Stop(string sessionId);
        void TrackEvent(string sessionId, string EventCategory, string EventName);
        void TrackEventValue(string sessionId, string EventCategory, string EventName, string EventValue);
        void TrackException(string sessionId, Exception ApplicationException);
        void TrackException(string sessionId, string message, string stacktrace, string source, string targetSite);
        void TrackLog(string sessionId, string Message);
        void TrackCustomData(string sessionId, string CustomDataName, string CustomDataValue);

        string TrackEventStart(string sessionId, string EventCategory, string EventName);
        void TrackEventStop(string sessionId, string EventCategory, string EventName, string eventId, bool success);
        /// <summary>
        /// Has no sessionId overload; UsageTracker always records it in the default session.
        /// </summary>
        void TrackOneTimeEvent(string eventCategory, string eventName);
        

        void GetParticipationState(out Consts.Analytics.ParticipationState state, out bool isForced);
        void SetParticipationState(Consts.Analytics.ParticipationState state);
        /// <summary>
        /// UsageTracker returns false only for the Off state, so None still counts as enabled here,
        /// although the Track methods act only on Anonymous or Expose.
        /// </summary>
        bool IsUsageTrackerEnabled();
        
        void StartSendingUsageTrackingData();
        void StopSendingUsageTrackingData();
    }
}
