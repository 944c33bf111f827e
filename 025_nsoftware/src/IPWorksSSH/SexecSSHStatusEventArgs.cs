/*
 * Passes one status Message to event handlers, read-only to them, set only inside this assembly.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
    public class SexecSSHStatusEventArgs : EventArgs {
        public string Message { get { return _Message; } }
        internal string _Message = null;

        public SexecSSHStatusEventArgs() {
        }
    }
}
