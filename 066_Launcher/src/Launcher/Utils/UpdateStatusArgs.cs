/*
 * Event data pairing an update status message with its UpdateResult.
 */
using System;

namespace Launcher.Utils
{
    public class UpdateStatusArgs : EventArgs
    {
        public string Status { get; set; }

        public UpdateResult Result { get; set; }
    }
}
