/*
 * Configures an SSH port-forwarding tunnel. It stores the SSH server address, the remote target
 * host and port, credentials, certificates, an authentication mode and the algorithm lists. ai
 * builds one iph80ai for each socket it receives, and each iph80ai reads these settings through
 * the getters while it is constructed, so later changes affect only connections created
 * afterwards. Event callbacks go to an iph80bk component when one was supplied and are dropped
 * otherwise.
 */
namespace nsoftware.core {
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    using nsoftware.core.j2cs;
    using BigInteger = nsoftware.core.j2cs.iph80ba;
    internal class iph80cp : iph80bc {
        /// <summary>
        /// The getters i, n, a, l and d join these arrays with commas in array order. For example,
        /// i returns "diffie-hellman-group14-sha1,diffie-hellman-group1-sha1".
        /// </summary>
        private string[] kexAlgorithms = new string[] {iph80bb.b, iph80bb.c};

        private string[] hostKeyAlgorithms = new string[] {iph80bb.m, iph80bb.n};

        private string[] encryptionAlgorithms = new string[] {iph80bb.d, iph80bb.e, iph80bb.f, iph80bb.g};

        /// <summary>
        /// The -96 variants are listed alongside the full ones; iph80ah.a matches all four by
        /// prefix.
        /// </summary>
        private string[] macAlgorithms = new string[] {iph80bb.j, iph80bb.i, iph80bb.k, iph80bb.l};

        /// <summary>
        /// Only "none" is offered for compression unless a(string) replaces the list.
        /// </summary>
        private string[] compressionAlgorithms = new string[] {iph80bb.a};

        private iph80f localCert = null;

        private iph80f remoteCert = null;

        private string user = iph80q.ho;

        private string password = iph80q.ho;

        private string sshHost = iph80q.ho;

        /// <summary>
        /// Defaults to the standard SSH port, 22.
        /// </summary>
        private int sshPort = 22;

        private string remoteHost = iph80q.ho;

        private int remotePort = 0;

        private int authMode = 2;

        private iph80bk events = null;

        public iph80cp(object component, object context) : base(component, context) {
            if (component is iph80bk) {
                events = (iph80bk)component;
            }
            f(iph80q.b);
        }

        public string j() {
            return sshHost;
        }

        public int g() {
            return sshPort;
        }

        public string o() {
            return remoteHost;
        }

        public int c() {
            return remotePort;
        }

        public iph80f h() {
            return remoteCert;
        }

        public int f() {
            return authMode;
        }

        public iph80f k() {
            return localCert;
        }

        public string d() {
            return iph80dj.a(",", compressionAlgorithms);
        }

        public string a() {
            return iph80dj.a(",", encryptionAlgorithms);
        }

        public string i() {
            return iph80dj.a(",", kexAlgorithms);
        }

        public string l() {
            return iph80dj.a(",", macAlgorithms);
        }

        public string n() {
            return iph80dj.a(",", hostKeyAlgorithms);
        }

        public string b() {
            return user;
        }

        public string q() {
            return password;
        }

        public void c(string host) {
            sshHost = host;
        }

        public void c(int port) {
            sshPort = port;
        }

        public void d(string host) {
            remoteHost = host;
        }

        public void a(int port) {
            remotePort = port;
        }

        public void b(iph80f cert) {
            remoteCert = cert;
        }

        public void b(int mode) {
            authMode = mode;
        }

        public void a(iph80f cert) {
            localCert = cert;
        }

        /// <summary>
        /// a and b replace the compression and encryption lists from a comma-separated string. Only
        /// connections created afterwards see the new list.
        /// </summary>
        public void a(string list) {
            compressionAlgorithms = iph80dj.a(list, ",", true);
        }

        public void b(string list) {
            encryptionAlgorithms = iph80dj.a(list, ",", true);
        }

        public void f(string value) {
            user = value;
        }

        public void e(string value) {
            password = value;
        }

        /* factory method to return appropriately configured channel instance */
        protected internal override iph80ch ai(System.Net.Sockets.Socket socket, object state) {
            // Each socket gets its own iph80ai, and so its own SSH session and channel; n sockets
            // mean n sessions.
            return new iph80ai(this, socket, state);
        }

        protected internal override void aj(string id, int code, string text) {
            if (events != null) {
                events.a(id, code, text);
            }
        }

        /// <summary>
        /// The flags array is passed by reference, so any value the handler writes into it is
        /// visible to the caller.
        /// </summary>
        protected internal override void ak(string id, int code, bool[] flags) {
            if (events != null) {
                events.a(id, code, flags);
            }
        }

        /// <summary>
        /// Called by iph80ai.bm with each block of local data before that block is written to the
        /// channel.
        /// </summary>
        protected internal void a(string id, byte[] data, bool flag) {
            if (events != null) {
                events.a(id, data, flag);
            }
        }

        protected internal override void al(string id, int code, string text) {
            if (events != null) {
                events.b(id, code, text);
            }
        }

        protected internal override void am(string id, int code, string text) {
            if (events != null) {
                events.c(id, code, text);
            }
        }

        /// <summary>
        /// Reached from iph80dm.bv with that connection's id.
        /// </summary>
        public void a(string id, string text) {
            if (events != null) {
                events.a(id, text);
            }
        }

        /// <summary>
        /// Reached from iph80dm.bw. The accept array is passed on unchanged, so a handler's
        /// assignment reaches the original caller.
        /// </summary>
        public void a(string id, byte[] hostKey, string fingerprint, string algorithm, bool[] accept) {
            if (events != null) {
                events.a(id, hostKey, fingerprint, algorithm, accept);
            }
        }
    }
}
