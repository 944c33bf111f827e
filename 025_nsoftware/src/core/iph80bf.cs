/*
 * Runs a single remote command over SSH and passes its output and events to an optional iph80bq
 * listener. aa connects on demand, opens a session channel with an exec request, and keeps calling
 * br() until the channel reports completion. It disconnects afterwards only when it made the
 * connection itself.
 */
namespace nsoftware.core {
    using System;

internal class iph80bf : iph80au {
    // Private data members.
    private iph80bq listener = null;

    // Constructor.
    public iph80bf(object A_0, object A_1): base(A_0, A_1){
        if (A_0 is iph80bq) {
            listener = (iph80bq)A_0;
        }
        m(true);
        n(true);
    }

    /// <summary>
    /// All work happens under the lock on t. For example, if d() returns "\r\n", "ls" is sent as
    /// "ls\r\n", while "ls\r\n" is left unchanged. A null or empty command sends nothing, but the
    /// cleanup in finally still runs.
    /// </summary>
    public override void aa(string A_0) {
        lock (((iph80q)this).t) {
            bool disconnect = !ba();
            try {
                if ((object)A_0 != null && A_0.Length > 0) {
                    if (!A_0.EndsWith(d())) {
                        A_0 += d();
                    }
                    rq = A_0;

                    if (disconnect) {
                        b(true);
                    }
                    ak();
                    e = t("session");
                    a(e, "exec", A_0);

                    // Throws 1001 if the connection drops before completion, since i could then
                    // never be set.
                    while (!i) {
                        br();
                        if (!ba()) {
                            String error = "Command execution failed: server disconnected before the process exited.";
                            throw new iph80bd(1001, error);
                        }
                    }
                }
            }

            finally {
                al();
                if (disconnect) {
                    b(false);
                }
            }
        }
    }

    // Event-raising methods.
    public override void ao(int A_0, string A_1) {
        if (listener != null) {
            listener.d(A_0, A_1);
        }
    }

    public override void ap(int A_0, string A_1) {
        if (listener != null) {
            listener.e(A_0, A_1);
        }
    }

    public override void aq(int A_0, string A_1) {
        if (listener != null) {
            listener.f(A_0, A_1);
        }
    }

    public override void ab(byte[] A_0) {
        if (listener != null) {
            listener.a(A_0);
        }
    }

    public override void ac(byte[] A_0) {
        if (listener != null) {
            listener.b(A_0);
        }
    }
}
} /* namespace nsoftware.core */
