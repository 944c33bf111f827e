using System;


namespace CiscoHashCodeHelper {
    using CiscoHashCodeHelper.Interfaces;
    // Delegate declaration.
    public delegate void LoadHashCodeCompletedEventHandler(object sender, LoadCompleteEventArgs e);
    /// <summary>
    /// Raised while a load is still running, so the caller can report partial progress.
    /// </summary>
    public delegate void LoadHashInProgressEventHandler(object sender, LoadInProgressEventArgs e);

    /// <summary>
    /// Entry of the reference-code helper: the host's callers take their helper from here.
    /// </summary>
    public static class CiscoHashCodeHelperActivator
    {
        public static ICiscoHashCodeHelperActivator CreateInstance()
        {
            return new CiscoReferenceCodeHelperManager();
        }
    }
}
