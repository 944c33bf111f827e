// Stands in for the native host's usage-tracker interface (IElterixUsageTracker): the host tracks
// usage through the object the managed API hands it (CppElterixUsageTracker, see InitUsageTracker).
public abstract class IElterixUsageTracker
{
    /// <summary>The user's choice about taking part in usage tracking, as the host names it.</summary>
    public enum ParticipationState
    {
        Default,
        Enable,
        Disable,
        Partial
    }

    public abstract void SetParticipationState(ParticipationState state);
    public abstract bool IsUsageTrackerEnabled();
    public abstract void Stop();
    public abstract void TrackEvent(string EventCategory, string EventName);
    public abstract void TrackEventValue(string EventCategory, string EventName, string EventValue);
    public abstract void TrackCustomData(string CustomDataName, string CustomDataValue);
    public abstract void TrackLog(string message);
    public abstract void TrackException(string message, string stackTrace);
    public abstract void TrackOneTimeEvent(string eventCategory, string eventName);
    public abstract void TrackEventStop(string EventCategory, string EventName, string eventId, bool success);
    public abstract void Stop(string sessionId);
    public abstract void TrackEvent(string sessionId, string EventCategory, string EventName);
    public abstract void TrackEventValue(string sessionId, string EventCategory, string EventName, string EventValue);
    public abstract void TrackCustomData(string sessionId, string CustomDataName, string CustomDataValue);
    public abstract void TrackLog(string sessionId, string message);
    public abstract void TrackException(string sessionId, string message, string stackTrace);
    public abstract void TrackEventStop(string sessionId, string EventCategory, string EventName, string eventId, bool success);
    public abstract void StopSendingUsageTrackingData();
    public abstract void StartSendingUsageTrackingData();
}
