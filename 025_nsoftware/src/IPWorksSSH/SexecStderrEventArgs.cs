/*
 * Carries output bytes in TextB to handlers; Text is rebuilt from those bytes through iph80e.a
 * each time it is read.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
    public class SexecStderrEventArgs : EventArgs {
        public byte[] TextB { get { return _TextB; } }
        internal byte[] _TextB = null;

        public string Text { get { return nsoftware.core.j2cs.iph80e.a(TextB); } }

        public SexecStderrEventArgs() {
        }
    }
}
