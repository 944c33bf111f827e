/*
 * Maps negotiated SSH algorithm names to the byte lengths used when deriving keys. c gives the IV
 * length, b gives the cipher key length, and a gives the MAC key length. Each method throws
 * iph80bd with code 1005 for a name it does not recognise.
 */
namespace nsoftware.core {
    using System;
    using nsoftware.Async;
    internal class iph80ah {
        /* IV length */
        public static int c(string algorithm) {
            // The three AES names share an IV length of 16. For example, iph80bb.f ("aes128-cbc")
            // gets 16 here and also 16 from b.
            if (algorithm.Equals(iph80bb.d) || algorithm.Equals(iph80bb.e) || algorithm.Equals(iph80bb.f))
                return 16;

            if (algorithm.Equals(iph80bb.g))
                return 24;
            string message = "Cipher algorithm \"" + algorithm + "\" not supported.";
            throw new iph80bd(1005, message);
        }

        /* KeyLength */
        public static int b(string algorithm) {
            if (algorithm.Equals(iph80bb.d))
                return 32;

            if (algorithm.Equals(iph80bb.e))
                return 24;

            if (algorithm.Equals(iph80bb.f))
                return 16;

            if (algorithm.Equals(iph80bb.g))
                return 24;
            string message = "Cipher algorithm \"" + algorithm + "\" not supported.";
            throw new iph80bd(1005, message);
        }

        /* MAC key length */
        public static int a(string algorithm) {
            // StartsWith also matches the truncated variants: "hmac-sha1-96" begins with
            // "hmac-sha1" and gets 20, and "hmac-md5-96" gets 16.
            if (algorithm.StartsWith(iph80bb.i))
                return 20;

            if (algorithm.StartsWith(iph80bb.k))
                return 16;
            string message = "HMAC algorithm \"" + algorithm + "\" not supported.";
            throw new iph80bd(1005, message);
        }
    }
}
