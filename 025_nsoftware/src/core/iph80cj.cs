namespace nsoftware.core {
    using System;
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    using nsoftware.core.j2cs;
    using BigInteger = nsoftware.core.j2cs.iph80ba;
    /// <summary>
    /// Diffie-Hellman state for one exchange. Subclasses store the public values, versions and
    /// KEXINIT payloads that d() hashes.
    /// </summary>
    internal abstract class iph80cj {
        /* Diffie-Hellman key exchange */

        /* sets the client's public value */
        public abstract void a1(iph80c8 value);

        /* sets the server's public value */
        public abstract void a2(iph80c8 value);

        /* sets the client version */
        public abstract void a3(string version);

        /* sets the server version */
        public abstract void a4(string version);

        /* sets the client KEXINIT payload */
        public abstract void a5(byte[] payload);

        /* sets the server KEXINIT payload */
        public abstract void a6(byte[] payload);

        /* p is a large safe prime, g = 2 is the generator, ty is the secret exponent */
        protected internal iph80c8 tw = null;
        protected internal iph80c8 tx = null;
        protected internal iph80c8 ty = null;
        /* K is the shared secret key */
        protected internal iph80c8 tz = null;
        protected internal iph80c8 f = null;
        protected internal iph80c8 g = null;
        protected internal iph80c8 h = null;
        /* digest used for the exchange hash */
        private System.Security.Cryptography.HashAlgorithm hashAlgorithm = null;
        /* H is the exchange hash */
        private byte[] exchangeHash = null;
        /* the first exchange hash is the session id */
        private byte[] sessionId = null;
        protected internal string l = "";
        protected internal string m = "";
        protected internal byte[] n = null;
        protected internal byte[] o = null;
        protected internal byte[] p = null;

        internal iph80cj() {
            b();
        }

        /* resets the exchange state */
        public void b() {
            // sessionId is cleared as well, so after b() the next exchange hash becomes the
            // session id.
            tw = tx = ty = tz = f = g = null;
            hashAlgorithm = null;
            exchangeHash = sessionId = null;
            l = m = "";
            n = o = p = null;
        }

        /* sets the secret exponent */
        public void a(string value) {
            ty = new iph80c8(value, 10);
        }

        /* gets the secret exponent */
        public string c() {
            return ty != null ? ty.i(10) : "";
        }

        /* chooses the group and computes the local public value */
        public void b(string algorithm) {
            int bits = 0;
            if (algorithm.Equals(iph80bb.o)) {
                tw = new iph80c8(iph80bb.p, 16);
                tx = new iph80c8("2", 10);
                bits = 1024;
                hashAlgorithm = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            }
            else if (algorithm.Equals(iph80bb.q)) {
                tw = new iph80c8(iph80bb.r, 16);
                tx = new iph80c8("2", 10);
                bits = 2048;
                hashAlgorithm = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            }
            // A secret set through a(string) is kept. Otherwise bits/8 random bytes are drawn, for
            // example 128 bytes for the 2048-bit group.
            if (ty == null) {
                byte[] secret = new byte[bits / 8];
                random.GetBytes(secret);
                ty = new iph80c8(secret);
            }
            // The client public value is g^x mod p.
            a1(tx.b(ty, tw));
        }

        /* sets the server host key blob */
        public void a(byte[] hostKey) {
            p = hostKey;
        }

        /* gets the client's public value */
        public iph80c8 e() {
            return f;
        }

        /* gets the shared secret */
        public iph80c8 a() {
            // K is computed lazily, only once both public values exist, and then cached.
            if (tz == null && f != null && g != null) {
                tz = g.b(ty, tw);
            }
            return tz;
        }

        /* gets the exchange hash */
        public byte[] d() {
            // The hash is cached, so all values must be set before the first call.
            if (exchangeHash == null) {
                iph80d buffer = new iph80d();
                // Field order is fixed: client and server versions, client and server KEXINIT,
                // host key, client and server public values, then K. Any change alters H.
                buffer.a(l);
                buffer.a(m);
                buffer.b(n);
                buffer.b(o);
                buffer.b(p);
                buffer.b(f.f());
                buffer.b(g.f());
                buffer.b(a().f());
                try {
                    exchangeHash = hashAlgorithm.ComputeHash(buffer.j());
                }
                catch (System.Security.Cryptography.CryptographicException ex) {
                    string message = "Failed to generate exchange hash: " + iph80bd.a(ex);
                    throw new iph80bd(1011, message);
                }
            }
            // if first key exchange
            if (sessionId == null) {
                // Only the first exchange hash becomes the session id. Later exchanges keep it.
                sessionId = exchangeHash;
            }
            return exchangeHash;
        }

        /* initKey - initialize algorithm keys */
        public void a(iph80b clientToServer, iph80b serverToClient) {
            // Letters A to F give IV, key and MAC key for each direction. For aes256-cbc with
            // hmac-sha1 that is 16, 32 and 20 bytes.
            clientToServer.c = a('A', iph80ah.c(clientToServer.a));
            serverToClient.c = a('B', iph80ah.c(serverToClient.a));
            clientToServer.b = a('C', iph80ah.b(clientToServer.a));
            serverToClient.b = a('D', iph80ah.b(serverToClient.a));
            clientToServer.e = a('E', iph80ah.a(clientToServer.d));
            serverToClient.e = a('F', iph80ah.a(serverToClient.d));
        }

        /* derives key material of the given length */
        public byte[] a(char letter, int length) {
            try {
                byte[] key = new byte[length];
                byte[] hash = d();
                byte[] secret = a().f();
                iph80d buffer = new iph80d();
                // The first round hashes K, H, the letter and the session id.
                buffer.b(secret);
                buffer.a(hash);
                buffer.a((byte)letter);
                buffer.a(sessionId);
                byte[] digest = hashAlgorithm.ComputeHash(buffer.j());
                int filled = System.Math.Min(digest.Length, length);
                iph80k.a(digest, 0, key, 0, filled);
                // Each extra round hashes K, H and all key bytes so far. With SHA-1's 20-byte
                // digest, a 32-byte key takes two rounds (20 + 12). filled reaches 40, which ends
                // the loop.
                while (filled < key.Length) {
                    buffer = new iph80d();
                    buffer.b(secret);
                    buffer.a(hash);
                    buffer.a(key, 0, filled);
                    digest = hashAlgorithm.ComputeHash(buffer.j());
                    iph80k.a(digest, 0, key, filled, System.Math.Min(length - filled, digest.Length));
                    filled += digest.Length;
                }
                return key;
            }
            catch (System.Security.Cryptography.CryptographicException ex) {
                string message = "Failed to calculate key '" + letter + "': " + iph80bd.a(ex);
                throw new iph80bd(1012, message);
            }
        }

        private static System.Security.Cryptography.RandomNumberGenerator random = new System.Security.Cryptography.RNGCryptoServiceProvider();
    }
}
