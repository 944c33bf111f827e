/*
 * Holds the algorithm name strings used during SSH negotiation and the two hexadecimal group
 * moduli used by the key exchange. Other classes compare names against these fields with Equals or
 * StartsWith, so changing a value changes which names are matched.
 */
namespace nsoftware.core {
    using nsoftware.Async;
    using nsoftware.IPWorksSSH;
    internal class iph80bb {
        public static string a = "none";

        public static string b = "diffie-hellman-group14-sha1";

        public static string c = "diffie-hellman-group1-sha1";

        public static string d = "aes256-cbc";

        public static string e = "aes192-cbc";

        public static string f = "aes128-cbc";

        public static string g = "3des-cbc";

        public static string h = "zlib";

        public static string i = "hmac-sha1";

        public static string j = "hmac-sha1-96";

        public static string k = "hmac-md5";

        public static string l = "hmac-md5-96";

        public static string m = "ssh-rsa";

        public static string n = "ssh-dss";

        /// <summary>
        /// Has the same text as c. iph80cj.b tests against o to pick p, while iph80cp offers c in
        /// its list, and the two match because the strings are equal.
        /// </summary>
        public static string o = "diffie-hellman-group1-sha1";

        /// <summary>
        /// Parsed in base 16 as the modulus when o is chosen, with generator 2 and a 1024-bit
        /// random exponent.
        /// </summary>
        public static string p = "FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DDEF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7EDEE386BFB5A899FA5AE9F24117C4B1FE649286651ECE65381FFFFFFFFFFFFFFFF";

        public static string q = "diffie-hellman-group14-sha1";

        /// <summary>
        /// Parsed in base 16 as the modulus when q is chosen, with generator 2 and a 2048-bit
        /// random exponent.
        /// </summary>
        public static string r = "FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DDEF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7EDEE386BFB5A899FA5AE9F24117C4B1FE649286651ECE45B3DC2007CB8A163BF0598DA48361C55D39A69163FA8FD24CF5F83655D23DCA3AD961C62F356208552BB9ED529077096966D670C354E4ABC9804F1746C08CA18217C32905E462E36CE3BE39E772C180E86039B2783A2EC07A28FB5C55DF06F4C52C9DE2BCBF6955817183995497CEA956AE515D2261898FA051015728E5A8AACAA68FFFFFFFFFFFFFFFF";

        public static char s = '/';

        /// <summary>
        /// String form of the separator character s.
        /// </summary>
        public static string t = "" + s;
    }
}
