/*
 * Runs EncryptionUtil round trips on four long-running tasks at once, each with its own password.
 * Every decrypted text must equal its original.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Solbetia.Encryption.Tests
{
    public class EncryptDecryptTests
    {
        /// <summary>
        /// Four threads encrypt and decrypt at once, each with its own password: each gets its own texts back.
        /// </summary>
        [Fact]
        public void TextsEncryptedAtOnceWithDifferentPasswordsDecryptBack()
        {
            // Over 100 texts, counts those that come back different or throw
            // CryptographicException. A clean run therefore yields 0 for each password.
            Func<string, int> failures = password => Enumerable.Range(0, 100).Count(i =>
            {
                string text = "<Host>10.0.0." + i + "</Host>";
                try
                {
                    return EncryptionUtil.Decrypt(EncryptionUtil.Encrypt(text, password), password) != text;
                }
                catch (System.Security.Cryptography.CryptographicException)
                {
                    return true;
                }
            });

            // LongRunning hints at dedicated threads, so the four loops overlap in time instead of
            // waiting for pool threads.
            Task<int>[] runs = new[] { "first-pw", "second-pw", "third-pw", "fourth-pw" }
                .Select(password => Task.Factory.StartNew(() => failures(password), TaskCreationOptions.LongRunning)).ToArray();

            Assert.Equal(new[] { 0, 0, 0, 0 }, runs.Select(run => run.Result));
        }
    }
}
