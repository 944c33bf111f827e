/*
 * Carries a server's host key, its fingerprint and key algorithm to event handlers, which may set
 * Accept to true; Accept starts false.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
    public class SexecSSHServerAuthenticationEventArgs : EventArgs {
        public byte[] HostKeyB { get { return _HostKeyB; } }
        internal byte[] _HostKeyB = null;

        /// <summary>
        /// Recomputed from HostKeyB through iph80e.a on every read, so nothing is cached.
        /// </summary>
        public string HostKey { get { return nsoftware.core.j2cs.iph80e.a(HostKeyB); } }

        public string Fingerprint { get { return _Fingerprint; } }
        internal string _Fingerprint = null;

        public string KeyAlgorithm { get { return _KeyAlgorithm; } }
        internal string _KeyAlgorithm = null;

        public bool Accept { get { return _Accept; } set { _Accept = value; } }
        internal bool _Accept = false;

        public SexecSSHServerAuthenticationEventArgs() {
        }
    }
}
