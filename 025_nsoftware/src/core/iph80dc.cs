namespace nsoftware.core {
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    internal class iph80dc : iph80cj {
        /* sets the client's public value */
        public override void a1(iph80c8 value) {
            // f is the value hashed as the client public value in the exchange hash.
            f = value;
        }

        /* sets the server's public value */
        public override void a2(iph80c8 value) {
            // g feeds the shared secret and the exchange hash, and h holds the same value.
            h = g = value;
        }

        /* sets the client version */
        public override void a3(string version) {
            l = version;
        }

        /* sets the server version */
        public override void a4(string version) {
            m = version;
        }

        /* sets the client KEXINIT payload */
        public override void a5(byte[] payload) {
            n = payload;
        }

        /* sets the server KEXINIT payload */
        public override void a6(byte[] payload) {
            o = payload;
        }
    }
}
