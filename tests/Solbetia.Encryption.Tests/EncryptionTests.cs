/*
 * Checks the file-based encryption helpers. Strings and serializable objects are written encrypted
 * to a file and read back with the same password. A wrong password yields a null text, and false
 * with a null object. A bare file name resolves against the current folder, and a file in the
 * LegacyEncryptDecrypt format is still loaded. Each test works in its own new temporary folder.
 */
using System;
using System.IO;
using Xunit;

namespace Solbetia.Encryption.Tests
{
    /// <summary>
    /// The two public fields are the values each object round trip compares.
    /// </summary>
    [Serializable]
    public class SavedSettings
    {
        public string Server;
        public int Port;
    }

    public class EncryptionTests
    {
        static string TempFile()
        {
            // A new GUID-named folder on every call keeps each test's "settings.dat" apart from
            // the others.
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            return Path.Combine(dir, "settings.dat");
        }

        [Fact]
        public void TextEncryptedToAFileDecryptsBackWithTheSamePassword()
        {
            var file = TempFile();
            var text = "<NDConfiguration><Host>10.0.0.1</Host><Host>10.0.0.2</Host></NDConfiguration>";

            Assert.True(text.Encrypt(file, "settings-pw"));
            // The plain root element name must not appear in the file's text, which shows the
            // content was not stored as plain XML.
            Assert.DoesNotContain("NDConfiguration", File.ReadAllText(file));

            new FileInfo(file).Decrypt(out string decrypted, "settings-pw");
            Assert.Equal(text, decrypted);
        }

        [Fact]
        public void TextEncryptedToABareFileNameIsWrittenInTheCurrentFolder()
        {
            string old = Environment.CurrentDirectory;
            // The current directory is process-wide, so the finally block restores it even when an
            // assertion fails.
            Environment.CurrentDirectory = Path.GetDirectoryName(TempFile());
            try
            {
                Assert.True(LegacyEncryptDecrypt.EncryptToFile("<Host>10.0.0.1</Host>", "settings.dat", "settings-pw"));
                Assert.Equal("<Host>10.0.0.1</Host>", LegacyEncryptDecrypt.DecryptFromFile("settings.dat", "settings-pw"));
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void SerializeAndEncryptedObjectDeserializesBack()
        {
            var file = TempFile();
            var saved = new SavedSettings { Server = "updates.local", Port = 8443 };

            // Neither this call nor the load passes a password, so both rely on the helpers' same
            // default.
            Assert.True(saved.SerializeAndEncrypted(file));

            Assert.True(new FileInfo(file).DeserializeAndDecrypt<SavedSettings>(out object loaded));
            var settings = Assert.IsType<SavedSettings>(loaded);
            Assert.Equal("updates.local", settings.Server);
            Assert.Equal(8443, settings.Port);
        }

        [Fact]
        public void WrongPasswordGivesNoTextAndNoObject()
        {
            var file = TempFile();
            new SavedSettings { Server = "a", Port = 1 }.SerializeAndEncrypted(file, "right");

            // A wrong password is expected not to throw, but to leave the out text null.
            new FileInfo(file).Decrypt(out string text, "wrong");
            Assert.Null(text);
            Assert.False(new FileInfo(file).DeserializeAndDecrypt<SavedSettings>(out object obj, "wrong"));
            Assert.Null(obj);
        }

        [Fact]
        public void FileOfTheLegacyFormatIsStillRead()
        {
            var file = TempFile();
            // The file is written in the legacy format. The current DeserializeAndDecrypt, with
            // its default password, is expected to load it.
            Assert.True(LegacyEncryptDecrypt.EncryptXmlSerializerToFile(new SavedSettings { Server = "old", Port = 21 }, file));

            Assert.True(new FileInfo(file).DeserializeAndDecrypt<SavedSettings>(out object loaded));
            Assert.Equal("old", Assert.IsType<SavedSettings>(loaded).Server);
        }
    }
}
