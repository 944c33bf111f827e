/*
 * Runs an interactive remote shell over an SSH session channel. z opens a "session" channel,
 * requests a vt100 80x24 terminal when UseTerminal is set, and starts "shell". aa writes each
 * command to that channel. Both z and aa then loop on br() until the flag i is set; ac sets i by
 * scanning each received block for shellPrompt. Both methods hold the lock on t and call al() in
 * finally. The other callbacks forward to the owning iph80b7 when the component is one.
 */
namespace nsoftware.core {
    using System;
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    using nsoftware.core.j2cs;
    internal class iph80bu : iph80au {
        /// <summary>
        /// An empty prompt turns off the waiting loops in both z and aa.
        /// </summary>
        private byte[] shellPrompt = iph80q.b;
        private bool useTerminal = true;
        private iph80b7 owner = null;

        public iph80bu(object component, object context) : base(component, context) {
            if (component is iph80b7) {
                owner = (iph80b7)component;
            }
        }

        /* gets or sets the ShellPrompt and UseTerminal settings */
        protected internal override string bo(iph80de setting) {
            // When setting.a() is true the call is a read and returns the current value; otherwise
            // it stores the new value from setting.c() or setting.d() and returns iph80q.ho.
            if (setting.a("ShellPrompt")) {
                if (setting.a())
                    return iph80dj.b(shellPrompt);

                shellPrompt = iph80dj.d(setting.c());
            }
            else if (setting.a("UseTerminal")) {
                if (setting.a())
                    return iph80q.ho + useTerminal;

                useTerminal = setting.d();
            }
            else {
                // Any other setting name is handled by the base class.
                return base.bo(setting);
            }
            return iph80q.ho;
        }

        /* opens a session channel, requests a terminal if wanted, starts the shell and waits for the prompt */
        protected internal override void z() {
            lock (((iph80q)this).t) {
                try {
                    base.z();
                    e = t("session");
                    if (useTerminal) {
                        a(e, "vt100", 80, 24, false, iph80dj.b(f));
                    }
                    a(e, "shell", (string)null);
                    if (shellPrompt.Length > 0) {
                        // br() is called repeatedly until ac has seen the prompt in received data.
                        while (!i) {
                            br();
                        }
                    }
                }
                finally {
                    al();
                }
            }
        }

        /* sends a shell command and waits for the prompt */
        public override void aa(string command) {
            lock (((iph80q)this).t) {
                try {
                    // A null or empty command writes nothing; only al() runs in finally.
                    if (command != null && command.Length > 0) {
                        // When ba() is false, a(av(), ax()) runs before anything is written.
                        if (!ba()) {
                            a(av(), ax());
                        }
                        ak();
                        // Appends d() unless the command already ends with it, so "ls" is sent as
                        // "ls" followed by d(), and a command already ending in d() is sent
                        // unchanged.
                        if (!command.EndsWith(d())) {
                            command += d();
                        }
                        // rq keeps the sent text, including its terminator.
                        rq = command;
                        e.a(iph80dj.d(rq));
                        if (shellPrompt.Length > 0) {
                            while (!i) {
                                br();
                            }
                        }
                    }
                }
                finally {
                    al();
                }
            }
        }

        /// <summary>
        /// These overrides only pass calls on to the owner's g, h, i, c and d, and do nothing when
        /// the component was not an iph80b7.
        /// </summary>
        public override void ao(int code, string text) {
            if (owner != null) {
                owner.g(code, text);
            }
        }

        public override void ap(int code, string text) {
            if (owner != null) {
                owner.h(code, text);
            }
        }

        public override void aq(int code, string text) {
            if (owner != null) {
                owner.i(code, text);
            }
        }

        public override void ab(byte[] data) {
            if (owner != null) {
                owner.c(data);
            }
        }

        /* checks incoming data for the shell prompt */
        public override void ac(byte[] data) {
            // i is reassigned on every block, so it reflects only the latest block: a later block
            // without the prompt sets it back to the result of that check.
            i = iph80af.c(data, shellPrompt);
            if (owner != null) {
                owner.d(data);
            }
        }
    }
}
