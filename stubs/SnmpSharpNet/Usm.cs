// Stands in for SnmpSharpNet's USM security (RFC 3414 key localisation and HMAC-96 digests; RFC 3414 CBC-DES and
// RFC 3826 CFB-AES privacy, AES-192/256 keys extended by hashing the localised key, as net-snmp's "Blumenthal" way).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SnmpSharpNet
{
    internal static class Usm
    {
        private static HashAlgorithm Hash(AuthenticationDigests d) =>
            d == AuthenticationDigests.MD5 ? (HashAlgorithm)MD5.Create() : SHA1.Create();

        /// <summary>RFC 3414 A.2: hash of one megabyte of the repeated password, localised with the engine id.</summary>
        public static byte[] LocalizedKey(AuthenticationDigests d, string password, byte[] engineId)
        {
            if (string.IsNullOrEmpty(password) || password.Length < 8)
                throw new SnmpException("SNMPv3 secrets must be at least 8 characters long.");
            byte[] pwd = Encoding.UTF8.GetBytes(password);
            byte[] ku;
            using (var h = Hash(d))
            {
                var block = new byte[64];
                int index = 0;
                for (int count = 0; count < 1048576; count += 64)
                {
                    for (int i = 0; i < 64; i++) block[i] = pwd[index++ % pwd.Length];
                    h.TransformBlock(block, 0, 64, null, 0);
                }
                h.TransformFinalBlock(new byte[0], 0, 0);
                ku = h.Hash;
            }
            using (var h = Hash(d))
                return h.ComputeHash(ku.Concat(engineId).Concat(ku).ToArray());
        }

        public static byte[] PrivKey(AuthenticationDigests d, PrivacyProtocols p, string password, byte[] engineId)
        {
            byte[] key = LocalizedKey(d, password, engineId);
            int need = p == PrivacyProtocols.AES192 ? 24 : p == PrivacyProtocols.AES256 ? 32 : 16;
            while (key.Length < need)
                using (var h = Hash(d)) key = key.Concat(h.ComputeHash(key)).ToArray();
            return key.Take(need).ToArray();
        }

        public static byte[] Hmac96(AuthenticationDigests d, byte[] key, byte[] message)
        {
            using (HMAC h = d == AuthenticationDigests.MD5 ? (HMAC)new HMACMD5(key) : new HMACSHA1(key))
                return h.ComputeHash(message).Take(12).ToArray();
        }

        public static byte[] Salt(PrivacyProtocols p, int boots, ref int counter)
        {
            counter++;
            if (p == PrivacyProtocols.DES)
                return BigEndian(boots).Concat(BigEndian(counter)).ToArray();
            var salt = new byte[8];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(salt);
            return salt;
        }

        public static byte[] Encrypt(PrivacyProtocols p, byte[] key, byte[] salt, int boots, int time, byte[] data) =>
            Crypt(p, key, salt, boots, time, data, true);

        public static byte[] Decrypt(PrivacyProtocols p, byte[] key, byte[] salt, int boots, int time, byte[] data) =>
            Crypt(p, key, salt, boots, time, data, false);

        private static byte[] Crypt(PrivacyProtocols p, byte[] key, byte[] salt, int boots, int time, byte[] data, bool encrypt)
        {
            if (p == PrivacyProtocols.DES)
            {
                byte[] iv = key.Skip(8).Take(8).Select((b, i) => (byte)(b ^ salt[i])).ToArray();
                int len = (data.Length + 7) / 8 * 8;
                if (!encrypt && len != data.Length) throw new SnmpException("Encrypted data is not a multiple of 8 bytes.");
                var padded = new byte[len];
                Array.Copy(data, padded, data.Length);
                using (var des = DES.Create())
                {
                    des.Mode = CipherMode.CBC;
                    des.Padding = PaddingMode.None;
                    var t = encrypt ? des.CreateEncryptor(key.Take(8).ToArray(), iv) : des.CreateDecryptor(key.Take(8).ToArray(), iv);
                    using (t) return t.TransformFinalBlock(padded, 0, padded.Length);
                }
            }

            // CFB-128 over AES in ECB (the IV is boots, time and the salt).
            byte[] feedback = BigEndian(boots).Concat(BigEndian(time)).Concat(salt).ToArray();
            var output = new byte[data.Length];
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                using (var ecb = aes.CreateEncryptor())
                {
                    var stream = new byte[16];
                    for (int off = 0; off < data.Length; off += 16)
                    {
                        ecb.TransformBlock(feedback, 0, 16, stream, 0);
                        int n = Math.Min(16, data.Length - off);
                        for (int i = 0; i < n; i++) output[off + i] = (byte)(data[off + i] ^ stream[i]);
                        feedback = (byte[])(encrypt ? output : data).Skip(off).Take(16).ToArray();
                    }
                }
            }
            return output;
        }

        private static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
}
