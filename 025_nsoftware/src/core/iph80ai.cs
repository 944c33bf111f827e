/*
 * Serves one local socket of the tunnel by opening its own SSH session and a forwarding channel to
 * the tunnel's remote host and port. The constructor copies the tunnel's current settings into the
 * new session before opening the channel. After that, bm relays local data into the channel, and
 * ap closes the channel and the session. Session events reach the tunnel through an iph80dm
 * handler tied to this connection's id ix.
 */
namespace nsoftware.core {
    using System;
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    using System.Net.Sockets;
    internal class iph80ai : iph80cr {
        private iph80bs session = null;
        private iph80cp tunnel = null;
        private iph80ao channel = null;

        /* sets up the SSH session and opens the forwarding channel */
        internal iph80ai(iph80cp owner, System.Net.Sockets.Socket socket, Object state) : base(owner, socket, state) {
            af(owner.bo());
            tunnel = owner;
            // The handler must exist before the session, because the session takes it as a
            // constructor argument.
            iph80dm handler = new iph80dm(tunnel, this, ix);
            session = new iph80bs(handler, state);
            session.b(tunnel.k());
            session.a(tunnel.be());
            session.a(tunnel.h());
            session.f(tunnel.f());
            session.p(tunnel.d());
            session.z(tunnel.a());
            session.w(tunnel.i());
            session.r(tunnel.l());
            session.x(tunnel.n());
            session.o(tunnel.b());
            session.m(tunnel.q());
            // Receives the SSH server host and port, after all the options above are set.
            session.a(tunnel.j(), tunnel.g());
            // Opens the channel to the tunnel's remote host and port, also passing this
            // connection's bd() and bh().
            channel = session.b(tunnel.o(), tunnel.c(), bd(), bh());
        }

        /* closes the channel and the session */
        public override void ap(int code, string text) {
            // Cleanup runs only while ba() reports true.
            if (session.ba()) {
                channel.c();
                session.b(false);
            }
        }

        /* forwards received data to the channel */
        public override void bm(byte[] data, bool last) {
            tunnel.a(ix, data, last);
            channel.a(data);
            // After the final block, a9() is also written to the channel.
            if (last) {
                channel.a(a9());
            }
        }
    }
}
