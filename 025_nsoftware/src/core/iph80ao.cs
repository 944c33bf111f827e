namespace nsoftware.core {
    using System;
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    /// <summary>
    /// Window sizes are counts of bytes the peer may still send (local) or that we may still send
    /// (remote).
    /// </summary>
    internal class iph80ao : System.ICloneable {
        /* parent object */
        private iph80df parent = null;
        /* id */
        private string sid = null;
        /* properties */
        private int channelId = 0;
        /// <summary>
        /// Stays 0 until b(int, int, int) is called.
        /// </summary>
        private int localWindowSize = 0;
        private int localMaxPacketSize = 0;
        private int remoteChannelId = 0;
        private int remoteWindowSize = 0;
        private int remoteMaxPacketSize = 0;

        internal iph80ao(iph80df owner, string id) {
            this.parent = owner;
            this.sid = id;
        }

        /* sets the local channel parameters */
        public void b(int id, int windowSize, int maxPacketSize) {
            // The id set here is also the key that c() uses to remove the channel from the parent.
            channelId = id;
            localMaxPacketSize = maxPacketSize;
            localWindowSize = windowSize;
        }

        /* sets the remote channel parameters */
        public void a(int id, int windowSize, int maxPacketSize) {
            remoteChannelId = id;
            remoteMaxPacketSize = maxPacketSize;
            remoteWindowSize = windowSize;
        }

        /* gets channel id as text */
        public string g() {
            return channelId + "";
        }

        /* gets channel id */
        public int a() {
            return channelId;
        }

        /* gets local window size */
        public int b() {
            return localWindowSize;
        }

        /* gets local maximum packet size */
        public int f() {
            return localMaxPacketSize;
        }

        /* gets remote channel id */
        public int d() {
            return remoteChannelId;
        }

        /* gets remote window size */
        public int e() {
            return remoteWindowSize;
        }

        /* gets remote maximum packet size */
        public int h() {
            return remoteMaxPacketSize;
        }

        /* shrinks the local window */
        public void d(int amount) {
            // Plain int arithmetic with no range check, so the result can go below zero.
            localWindowSize -= amount;
        }

        /* shrinks the remote window */
        public void a(int amount) {
            // a(int) shrinks the remote window and c(int) grows it. The overloads that take three
            // ints instead set the ids and sizes.
            remoteWindowSize -= amount;
        }

        /* grows the local window */
        public void b(int amount) {
            // b(int) grows the local window, while b(int, int, int) resets all local parameters.
            localWindowSize += amount;
        }

        /* grows the remote window */
        public void c(int amount) {
            remoteWindowSize += amount;
        }

        /* writes data to the channel */
        public void a(byte[] data) {
            a(data, 0, data.Length);
        }

        /* writes part of a buffer to the channel */
        public void a(byte[] data, int offset, int length) {
            parent.a(this, data, offset, length);
        }

        /* remove the closed channel from the parent */
        public void c() {
            // Uses the same decimal text as g().
            parent.s(channelId + "");
        }

        public Object Clone() {
            {
                // Always throws, so a channel can never be copied.
                throw new iph80bd(702, "Clone is not supported by SSHChannel.");
            }
        }
    }
}
