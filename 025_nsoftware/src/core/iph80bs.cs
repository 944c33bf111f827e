/*
 * Implements the client side of an SSH connection: settings for host-key acceptance and
 * authentication, connecting, the Diffie-Hellman key exchange, user authentication and channel
 * requests. Connecting stores the host and port, opens the transport, and then z authenticates for
 * the ssh-connection service. During key exchange r sends the client value, t routes the server
 * reply to a(iph80d), and s and t switch each direction to new keys. Events and log lines go to
 * optional listeners, which are taken from the constructor's first argument.
 */
namespace nsoftware.core {
    using System;

internal class iph80bs : iph80df {
    // Private data members.
    private iph80f trustedHostCert = null;
    private bool acceptAnyServerCert = false;
    private string acceptedFingerprint = iph80q.ho;
    private string userName = iph80q.ho;
    private string password = iph80q.ho;
    /// <summary>
    /// As l reads it, 1 means try the entries of authModes in order, 2 means password and 3 means
    /// public key.
    /// </summary>
    private int authMode = 2;
    private String[] authModes = new String[0];
    private iph80c4 hostKeyListener = null;
    private iph80bt eventListener = null;

    // Constructor.
    public iph80bs(object A_0, object A_1) : base(A_0, null, A_1) {
        if (A_0 is iph80bt) {
            eventListener = (iph80bt)A_0;
        }
        if (A_0 is iph80c4) {
            hostKeyListener = (iph80c4)A_0;
        }
    }

    // Public instance methods.
    public iph80f ae() {
        return trustedHostCert;
    }

    public string ac() {
        return userName;
    }

    public string ah() {
        return password;
    }

    public int ad() {
        return authMode;
    }

    public void a(iph80f A_0) {
        trustedHostCert = A_0;
    }

    public void o(string A_0) {
        userName = A_0;
    }

    public void m(string A_0) {
        password = A_0;
    }

    public void f(int A_0) {
        authMode = A_0;
    }

    // Protected instance methods.
    protected internal override string bo(iph80de A_0) {
        // Kept as a comma-separated list, which supplies the authMode 1 loop in l.
        if (A_0.a("AuthModeList")) {
            if (A_0.a()) return iph80dj.a(authModes, ",");
            authModes = iph80dj.a(A_0.c(), ",", true);
        }
        else if (A_0.a("AcceptAnyServerCert")) {
            if (A_0.a()) return iph80q.ho + acceptAnyServerCert;
            acceptAnyServerCert = A_0.d();
        }
        else if (A_0.a("SSHAcceptServerHostKeyFingerPrint")) {
            if (A_0.a()) return acceptedFingerprint;
            acceptedFingerprint = A_0.c();
        }
        else return base.bo(A_0);
        return iph80q.ho;
    }

    // Public instance methods.
    public void b(bool A_0) {
        // With true, connects to the stored host and port from av and ax. With false, closes the
        // connection only when one is open, so an extra call does nothing.
        lock (((iph80q)this).t) {
            if (A_0) {
                a(av(), ax());
            }
            else {
                if (ba()) {
                    a(false, true);
                }
            }
        }
    }

    public void a(String A_0, int A_1) {
        String error;
        // Refuses with 104 while connected. The host and port must be set before a(true, true)
        // opens the link, and z then authenticates. al runs even when a step fails.
        lock (((iph80q)this).t) {
            if (ba()) {
                error = "Already connected. If you want to reconnect, close the current connection first.";
                throw new iph80bd(104, error);
            }

            try {
                ak();
                u(A_0);
                h(A_1);
                a(true, true);
                z();
            }

            finally {
                al();
            }
        }
    }

    /// <summary>
    /// Authenticates the user for the ssh-connection service before the connect call returns.
    /// </summary>
    protected internal override void z() {
        base.z();
        l("ssh-connection");
    }

    public void af() {
        b(false);
    }

    public void ab() {
        aq();
    }

    public String n(string A_0) {
        iph80ao session = base.a(A_0, null);
        return "" + session.a();
    }

    public String a(string A_0, int A_1, string A_2, int A_3) {
        iph80ao session = b(A_0, A_1, A_2, A_3);
        return "" + session.a();
    }

    public void a(string A_0, string A_1, int A_2, int A_3, bool A_4, String A_5) {
        a(v(A_0), A_1, A_2, A_3, A_4, A_5);
    }

    public void a(String A_0, String A_1, String A_2) {
        a(v(A_0), A_1, A_2);
    }

    // Protected instance methods.
    protected internal override void p() {
        // 22 is the standard SSH port. qv holds the key-exchange state that r, a(iph80d) and s
        // share.
        l(22);
        af(60);
        base.d = "SSH-2.0-IP*Works! SSH Client v" + "8.0";
        qv = new iph80dc();
    }

    protected internal override String q(String[] A_0, String[] A_1) {
        return iph80df.a(A_0, A_1);
    }

    protected internal override void r() {
        y("Sending Diffie-Hellman key exchange initialization request.");
        // Message 30 carries the client value taken from qv.
        iph80d initMessage = b(30);
        initMessage.b(qv.e().f());
        b(initMessage);
    }

    /// <summary>
    /// Reads the server reply in SSH field order: host key blob, server value, then signature.
    /// Acceptance starts from acceptAnyServerCert. A pinned trusted certificate, a matching
    /// configured fingerprint, or the host-key listener can raise it; the listener receives the
    /// one-element array and may write to it. Only after acceptance is the signature checked
    /// against the blob and the key sets derived.
    /// </summary>
    protected internal void a(iph80d A_0) {
        y("Verifying server's Diffie-Hellman key exchange response.");
        byte[] blob = A_0.g();
        qv.a(blob);
        bool[] accepted = new bool[] {acceptAnyServerCert};
        if(trustedHostCert != null){
            if(trustedHostCert.n() == 10) {
                accepted[0] |= iph80af.a(trustedHostCert.ai(), blob);
            }
            else{
                accepted[0] |= iph80af.a(trustedHostCert.u(), blob);
            }
        }
        byte[] fpData = iph80dj.a(8, iph80dj.a(6, blob));
        string fingerPrint = "";
        // Takes characters two at a time and joins the pairs with colons, so the characters
        // "a1b2c3" give "a1:b2:c3".
        for (int i = 0; i < fpData.Length; ) {
            fingerPrint = fingerPrint + (char)fpData[i++] + (char)fpData[i++];
            if (i < fpData.Length) {
                fingerPrint += ":";
            }
        }
        if ((object)acceptedFingerprint != null && acceptedFingerprint.Length > 0){
            accepted[0] |= iph80dj.b(fingerPrint, acceptedFingerprint);
        }

        a(blob, fingerPrint, base.e, accepted);
        if (!accepted[0]) {
            throw new iph80bd(1030, "Server's host key has been rejected by user.");
        }

        qv.a2(new iph80c8(1, A_0.g()));
        byte[] mkey = A_0.g();
        if (!a(blob, mkey)) {
            throw new iph80bd(1031, "Cannot verify server host key.");
        }
        y("Diffie-Hellman key exchange complete. Calculating key sets.");
        qv.a(k, base.l);
        base.i = true;
    }

    /// <summary>
    /// Sends message 21 and then switches outgoing traffic to the new keys. t switches incoming
    /// traffic when the server's own 21 arrives.
    /// </summary>
    protected internal override void s() {
        y("Sending new key packet to server. Setting client keys.");
        b(b(21));
        a(k);
    }

    /// <summary>
    /// Begins with a probe request. Its reply either ends the process at once with 52 or lists the
    /// allowed methods with 51. Each later round builds a new request. With authMode 1 the next
    /// authModes entry picks the method; otherwise authMode decides, and mode keeps that choice
    /// across rounds.
    /// </summary>
    protected internal void l(String A_0) {
        q("ssh-userauth");
        y("Authenticating user for service \"" + A_0 + "\".");
        iph80d packet = base.b(50);
        packet.a(userName);
        packet.a(A_0);
        packet.a("");
        packet.a(false);
        iph80d response = a(packet, new byte[] {52, 51});
        String[] methods = iph80dj.c(response.b(), ",");
        int mode = authMode;
        int i = 0;
        while (c(response) != 52) {
            packet = base.b(50);
            packet.a(userName);
            packet.a(A_0);

            if (authMode == 1) {
                // Running out of configured modes throws 1032, listing what the server still
                // offers.
                if (i >= authModes.Length) {
                    String msg = "The SSH server requires one of the following modes for further authentication: " + iph80dj.a(methods, ",");
                    throw new iph80bd(1032, msg);
                }
                String method = authModes[i++];

                if (!iph80dj.a((object[])methods, (object)method)) {
                    String msg = "The current authentication mode \"" + method + "\" is not allowed by the SSH server. Please use one of the following modes: " + iph80dj.a(methods, ",") + ".";
                    throw new iph80bd(1032, msg);
                }
                else if (method.Equals("publickey")) {
                    mode = 3;
                }
                else if (method.Equals("password")) {
                    mode = 2;
                }
                else {
                    String msg = "Authentication mode \"" + method + "\" is not supported by this implementation.";
                    throw new iph80bd(1032, msg);
                }
            }

            String authServiceName = "Anonymous";
            String allMethods = iph80dj.a(",", methods);
            // Public key needs the server to list it and a0() to be nonzero. A query without a
            // signature goes first, and only a reply of 60 leads to the signed request. A 51 reply
            // to the query falls through to the failure check below.
            if ((mode == 3) && (iph80dj.a((object[])methods, (object)"publickey")) && (a0() != 0)) {
                authServiceName = "Public key";
                iph80a6 cert = az();
                byte[] certBinary = a(cert);
                packet.a("publickey");
                packet.a(false);
                packet.a(iph80bb.m);
                packet.b(certBinary);
                response = a(packet, new byte[] {60, 51});
                if (c(response) == 60) {
                    packet = base.b(50);
                    packet.a(userName);
                    packet.a(A_0);
                    packet.a("publickey");
                    packet.a(true);
                    packet.a(iph80bb.m);
                    packet.b(certBinary);
                    a(packet, cert);
                    response = a(packet, new byte[] {52, 51});
                }
            }
            else if ((mode == 2) && (iph80dj.a((object[])methods, (object)"password"))) {
                authServiceName = "Password";
                packet.a("password");
                packet.a(false);
                packet.a(password);
                response = a(packet, new byte[] {52, 51});
            }
            else {
                String msg = "Cannot authenticate with provided credentials. The following authentication methods are available for this user: " + allMethods + ".";
                throw new iph80bd(1032, msg);
            }

            // A failure reply refreshes methods, and its boolean is the partial-success flag, so
            // only a partial success allows another round. For example, with authModes
            // {"password","publickey"}, a password accepted as partial success moves on to
            // publickey, while a plain rejection throws.
            if (c(response) == 51) {
                methods = iph80dj.c(response.b(), ",");
                if (!response.c()) {
                    String msg = authServiceName + " authentication failed. The following authentication methods are available for this user: " + allMethods + ".";
                    throw new iph80bd(1032, msg);
                }
            }
            y(authServiceName + " authentication succeeded.");
        }
        y("Successfully authenticated user for service \"" + A_0 + "\".");
    }

    /// <summary>
    /// Sends a pty-req channel request (98) with a reply requested. A_4 decides whether A_2 and A_3
    /// fill the pixel fields or the character fields, and the other pair is zero. For example, A_4
    /// false with 80 and 24 gives 80 columns, 24 rows and 0 pixels. A_5 carries the terminal modes,
    /// and a reply of 100 throws 1033.
    /// </summary>
    protected internal void a(iph80ao A_0, string A_1, int A_2, int A_3, bool A_4, string A_5) {
        int channel = A_0.a();
        y("Attempting to open " + A_1 + " terminal for channel [" + channel + "].");
        iph80d packet = base.b(98);
        packet.d(A_0.d());
        packet.a("pty-req");
        packet.a(true);
        packet.a(A_1);
        packet.d(A_4 ? 0 : A_2);
        packet.d(A_4 ? 0 : A_3);
        packet.d(A_4 ? A_2 : 0);
        packet.d(A_4 ? A_3 : 0);
        packet.a(A_5);
        iph80d response = a(packet, new byte[] {99, 100});
        if (c(response) == 100) {
            String msg = "Could not open " + A_1 + " terminal for channel [" + channel + "].";
            throw new iph80bd(1033, msg);
        }
        y("Successfully opened " + A_1 + " terminal for channel [" + channel + "].");
    }

    /// <summary>
    /// A generic channel request named A_1. The argument string is appended only when it is
    /// non-empty.
    /// </summary>
    protected internal void a(iph80ao A_0, string A_1, string A_2) {
        int channel = A_0.a();
        y("Attempting to start service \"" + A_1 + "\" on channel [" + channel + "].");
        iph80d packet = base.b(98);
        packet.d(A_0.d());
        packet.a(A_1);
        packet.a(true);
        if ((object)A_2 != null && A_2.Length > 0) {
            packet.a(A_2);
        }

        iph80d response = a(packet, new byte[] {99, 100});
        if (c(response) == 100) {
            String msg = "Could not start service \"" + A_1 + "\".";
            throw new iph80bd(1033, msg);
        }
        y("Successfully started service \"" + A_1 + "\" on channel [" + channel + "].");
    }

    /// <summary>
    /// Consumes the key-exchange replies (31) and the server's switch to new keys (21) and returns
    /// true. Every other message goes to the base dispatcher.
    /// </summary>
    protected internal override bool t(iph80d A_0) {
        switch (c(A_0)) {
            case 31:
                a(A_0);
                break;
            case 21:
                y("Received new key packet from server. Setting server keys.");
                b(base.l);
                base.j = true;
                break;
            default:
                return base.t(A_0);
        }
        return true;
    }

    // Event-raising methods.
    public override void ao(int A_0, String A_1) {
        if (eventListener != null) {
            eventListener.br(A_0, A_1);
        }
    }

    public override void u(string A_0, int A_1, string A_2, string A_3) {
        if (eventListener != null) {
            eventListener.bs(A_0, A_1, A_2);
        }
    }

    public override void ap(int A_0, String A_1) {
        if (eventListener != null) {
            eventListener.bt(A_0, A_1);
        }
    }

    public override void aq(int A_0, String A_1) {
        if (eventListener != null) {
            eventListener.bu(A_0, A_1);
        }
    }

    /// <summary>
    /// The empty body means channel completion raises no event at this level; iph80au overrides it
    /// again.
    /// </summary>
    protected internal override void v(iph80ao A_0) {
    }

    protected internal override void w(iph80ao A_0, iph80d A_1) {
        if (eventListener != null) {
            eventListener.bx(A_0.g(), A_1.g());
        }
    }

    protected internal override void x(iph80ao A_0, String A_1, bool A_2, iph80d A_3) {
        if (eventListener != null) {
            eventListener.by(A_0.g(), A_1, A_2, A_3.d());
        }
    }

    // Protected internal methods.
    protected internal virtual void a(byte[] A_0, string A_1, String A_2, bool[] A_3) {
        if (hostKeyListener != null) {
            hostKeyListener.bw(A_0, A_1, A_2, A_3);
        }
    }

    /// <summary>
    /// Log lines go to the host-key listener's bv and are dropped when there is no listener.
    /// </summary>
    protected internal override void y(String A_0) {
        if (hostKeyListener != null) {
            hostKeyListener.bv(A_0);
        }
    }
}
} /* namespace nsoftware.core */
