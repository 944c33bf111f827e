/*
 * Holds the state of one remote command run over an SSH session channel: the command text and line
 * ending, terminal mode bytes, exit status, exit-signal message, and a flag that v sets once that
 * channel reports completion. Channel callbacks act only when they concern the channel stored in
 * e, and they pass channel data on to the abstract ab and ac that a subclass implements; aa starts
 * a command.
 */
namespace nsoftware.core {
    using System;

internal abstract class iph80au : iph80bs {
    public abstract void aa(string A_0);
    public abstract void ab(byte[] A_0);
    public abstract void ac(byte[] A_0);

    // Protected internal data members.
    protected internal static String rn = "\0";
    protected internal static byte[] ro = iph80dj.d(rn);
    protected internal String rp = iph80q.f;
    protected internal String rq = iph80q.ho;
    protected internal iph80ao e = null;
    protected internal byte[] f = new byte[1];
    protected internal int rr = 0;
    protected internal string h = iph80q.ho;
    protected internal bool i = false;


    // Constructor.
    public iph80au(object A_0, object A_1) : base(A_0, A_1) {
    }

    public String c() {
        return rq;
    }

    public void a(string A_0) {
        aa(A_0);
    }

    public String d() {
        return rp;
    }

    /// <summary>
    /// A null argument falls back to iph80q.ho, so subclasses that call EndsWith(d()) never pass
    /// null.
    /// </summary>
    public void b(String A_0) {
        rp = (object)A_0 != null ? A_0 : iph80q.ho;
    }

    public int b() {
        return rr;
    }

    public String a() {
        return h;
    }

    /// <summary>
    /// Writes through the session channel e, so a command must have been started first; until then
    /// e is null.
    /// </summary>
    public void a(byte[] A_0) {
        e.a(A_0, 0, A_0.Length);
    }

    public void b(byte[] A_0) {
        a(A_0, 0, A_0.Length);
    }

    public virtual void a(byte[] A_0, int A_1, int A_2) {
        b(A_0, A_1, A_2);
    }

    /// <summary>
    /// Configuration hook: when the key matches, a getter query returns the current value and
    /// anything else stores A_0.c(). Unmatched keys go to the base class, and setters return
    /// iph80q.ho.
    /// </summary>
    protected internal override String bo(iph80de A_0) {
        if (A_0.a("CommandEOL")) {
            if (A_0.a()) return d();
            b(A_0.c());
        }
        else if (A_0.a("TerminalModes")) {
            if (A_0.a()) return iph80dj.b(f);
            f = iph80dj.d(A_0.c());
        }
        else return base.bo(A_0);
        return iph80q.ho;
    }

    /// <summary>
    /// Clearing i matters because the wait loop in aa runs until v sets it again.
    /// </summary>
    public void ak() {
        rq = iph80q.ho;
        i = false;
        base.ak();
    }

    /// <summary>
    /// Marks completion and calls iph80u.a on the lock object t that aa holds while it waits.
    /// </summary>
    protected internal override void v(iph80ao A_0) {
        if ((object)A_0 == (object)e) {
            i = true;
            iph80u.a(((iph80q)this).t);
        }
    }

    protected internal override void w(iph80ao A_0, iph80d A_1) {
        if ((object)A_0 == (object)e) {
            ac(A_1.g());
        }
    }

    protected internal override void g(iph80ao A_0, iph80d A_1) {
        if ((object)A_0 == (object)e) {
            int num = A_1.f();
            ab(A_1.g());
        }
    }

    /// <summary>
    /// In the SSH exit-signal layout the third field is the error message, so the reads around it
    /// only step past the other fields.
    /// </summary>
    protected internal override void x(iph80ao A_0, string A_1, bool A_2, iph80d A_3) {
        if ((object)A_0 == (object)e) {
            if (A_1.Equals("exit-status")) {
                rr = A_3.f();
            }
            else if (A_1.Equals("exit-signal")) {
                A_3.k();
                A_3.c();
                h = A_3.k();
                A_3.k();
            }
        }
    }
}
} /* namespace nsoftware.core */
