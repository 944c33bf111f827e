/*
 * Receives session events for one tunnel connection and routes them. Text and host-key events go
 * to the tunnel tagged with the connection id. Data passed to bx is written back to the local
 * connection. bt closes the local connection when ba() reports true, and the remaining callbacks
 * do nothing.
 */
namespace nsoftware.core {
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    internal class iph80dm : iph80bt {
        private iph80cp tunnel = null;
        private iph80ch connection = null;
        private string connectionId = null;

        internal iph80dm(iph80cp owner, iph80cr target, string id) {
            tunnel = owner;
            connection = target;
            connectionId = id;
        }

        public void br(int code, string text) {
        }

        public void bs(string name, int code, string text) {
        }

        /// <summary>
        /// Closes the local side only when ba() reports true.
        /// </summary>
        public void bt(int code, string text) {
            if (connection.ba()) {
                connection.b(false);
            }
        }

        public void bu(int code, string text) {
        }

        public void bv(string text) {
            tunnel.a(connectionId, text);
        }

        /// <summary>
        /// accept is the caller's array, so a value the tunnel's event handler writes into it is
        /// seen by the caller.
        /// </summary>
        public void bw(byte[] hostKey, string fingerprint, string algorithm, bool[] accept) {
            tunnel.a(connectionId, hostKey, fingerprint, algorithm, accept);
        }

        /// <summary>
        /// The name argument is ignored; every block goes to this one local connection.
        /// </summary>
        public void bx(string name, byte[] data) {
            connection.a(data, 1);
        }

        public void by(string name, string text, bool flag, byte[] data) {
        }
    }
}
