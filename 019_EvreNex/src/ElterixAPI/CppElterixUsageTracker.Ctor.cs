using JalreTix.Analytics.interfaces;

namespace ElterixAPI
{
    public partial class CppElterixUsageTracker
    {
        public CppElterixUsageTracker()
        {
        }

        /// <summary>
        /// Forwards to the given tracker; a null tracker turns every call into a no-op.
        /// </summary>
        public CppElterixUsageTracker(IUsageTracker usageTracker)
        {
            this.usageTracker = usageTracker;
        }
    }
}
