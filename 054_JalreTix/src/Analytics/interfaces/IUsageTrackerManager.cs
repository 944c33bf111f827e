/*
 * Contract for querying usage tracking and switching it on or off.
 */
namespace JalreTix.Analytics.interfaces
{
    public interface IUsageTrackerManager
    {
        bool IsUsageTrackerEnabled();
        void EnableUsageTracker();
        void DisableUsageTracker();
    }
}
