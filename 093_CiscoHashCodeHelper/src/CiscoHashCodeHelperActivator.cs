using System;


namespace CiscoHashCodeHelper {
    using CiscoHashCodeHelper.Utils;
    // Delegate declaration.
    public delegate void LoadHashCodeCompletedEventHandler(object sender, LoadCompleteEventArgs e);
    /// <summary>
    /// Raised while a load is still running, so the caller can report partial progress.
    /// </summary>
    public delegate void LoadHashInProgressEventHandler(object sender, LoadInProgressEventArgs e);
}
