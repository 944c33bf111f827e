/*
 * Encrypt makes a new random salt, gets a cipher from CreateAes, and writes salt and IV ahead of
 * the cipher text. Decrypt reads that salt back, rebuilds the same key through CreateAes, then
 * takes the IV and decrypts the rest, so both sides depend on SaltSize, Iterations and the key
 * length staying the same.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZenraFen
{
    /// <summary>
    /// Pass-phrase string encryption used by AESHelper: AES-256-CBC with a key derived from the
    /// pass phrase (PBKDF2, random salt); the result is Base64 of salt + IV + cipher text.
    /// </summary>
    public static class StringCipher
    {
        private const int SaltSize = 16;
        /// <summary>
        /// Changing this or SaltSize makes existing cipher texts undecryptable, because Decrypt
        /// derives its key the same way.
        /// </summary>
        private const int Iterations = 1000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using (Aes aes = CreateAes(passPhrase, salt))
            using (var ms = new MemoryStream())
            {
                // A new IV on each call means the same text and pass phrase give different output
                // every time.
                aes.GenerateIV();
                ms.Write(salt, 0, salt.Length);
                ms.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream at the end of this block writes the final padded
                // block, so ms.ToArray has to come after it.
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            byte[] all = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[SaltSize];
            Array.Copy(all, salt, SaltSize);

            using (Aes aes = CreateAes(passPhrase, salt))
            {
                // AES has a 128-bit block, so the IV is 16 bytes and the cipher text starts at
                // offset 32.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(all, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(all, offset, all.Length - offset);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string passPhrase, byte[] salt)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var key = new Rfc2898DeriveBytes(passPhrase ?? string.Empty, salt, Iterations))
                aes.Key = key.GetBytes(32);
            return aes;
        }
    }
}
