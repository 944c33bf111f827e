/*
 * Tests of the shared helpers: zipping a folder under a size limit, reading appSettings from
 * another program's config file, and writing and reading registry values. Every test works in its
 * own GUID-named temporary folder or registry key.
 */
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Microsoft.Win32;
using Xunit;

namespace Solbetia.Common.Utils.Tests
{
    public class CommonUtilsTests
    {
        static string TempDir()
        {
            // Creates a uniquely named folder under the temp path and returns its full path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void ZipFolderPutsEveryFileOfTheFolderInTheZip()
        {
            var dir = TempDir();
            var folder = Directory.CreateDirectory(Path.Combine(dir, "upload")).FullName;
            File.WriteAllText(Path.Combine(folder, "project.xml"), "<project><device id=\"1\"/></project>");
            File.WriteAllText(Path.Combine(folder, "report.txt"), "two devices");
            File.WriteAllBytes(Path.Combine(folder, "drawing.vsd"), new byte[] { 1, 2, 3, 4 });
            var zipFile = Path.Combine(dir, "upload.zip");
            // The code is passed by ref, and ZipFolder overwrites it with the outcome.
            var code = ZipHelper.ZipErrorCode.Success;

            // The third argument is the size limit. Three small files stay under 10, so every file
            // is zipped and the code stays Success.
            Assert.True(ZipHelper.Instance.ZipFolder(zipFile, folder, 10, ref code));

            Assert.Equal(ZipHelper.ZipErrorCode.Success, code);
            using (var zip = ZipFile.Read(zipFile))
                Assert.Equal(new[] { "drawing.vsd", "project.xml", "report.txt" }, zip.EntryFileNames.OrderBy(n => n).ToArray());
        }

        [Fact]
        public void ZipOverTheSizeLimitIsRefused()
        {
            var dir = TempDir();
            var folder = Directory.CreateDirectory(Path.Combine(dir, "upload")).FullName;
            // Three MiB of seeded random bytes compress poorly. The test expects this content to
            // exceed the limit of 2 passed below.
            var noise = new byte[3 * 1024 * 1024];
            new Random(7).NextBytes(noise);
            File.WriteAllBytes(Path.Combine(folder, "big.bin"), noise);
            File.WriteAllText(Path.Combine(folder, "small.txt"), "x");
            var code = ZipHelper.ZipErrorCode.Success;

            Assert.False(ZipHelper.Instance.ZipFolder(Path.Combine(dir, "upload.zip"), folder, 2, ref code));

            // The refusal is reported both by the false return and by the error code.
            Assert.Equal(ZipHelper.ZipErrorCode.ZipFileTotalSizeExceedConfigMaxFileSize, code);
        }

        [Fact]
        public void ValueIsReadFromTheConfigOfAnotherProgram()
        {
            var dir = TempDir();
            var program = Path.Combine(dir, "Other.exe");
            // The program file only needs to exist next to its .config file.
            File.WriteAllBytes(program, new byte[] { 0x4d, 0x5a });
            File.WriteAllText(program + ".config",
                "<?xml version=\"1.0\"?><configuration><appSettings>" +
                "<add key=\"FtpTimeoutSesonds\" value=\"45\"/><add key=\"ServerUrl\" value=\"http://127.0.0.1:8080/\"/>" +
                "</appSettings></configuration>");
            var helper = new AppConfigFileHelper();

            Assert.Equal("45", helper.GetValueFromAppConfig(program, "FtpTimeoutSesonds"));
            // A key missing from the config gives an empty string, not null.
            Assert.Equal("", helper.GetValueFromAppConfig(program, "NoSuchKey"));
        }

        [Fact]
        public void RegistryValueWrittenIsReadBackAndAMissingKeyGivesEmpty()
        {
            // A unique subkey under a test-only root. The finally block deletes the whole root,
            // whatever the test leaves behind.
            var subKey = @"SOFTWARE\SolbetiaTests\" + Guid.NewGuid().ToString("N");
            var helper = new RegistryHelper();
            try
            {
                helper.SetValue(Registry.CurrentUser, subKey, "ReportsFolder", "reports");

                Assert.Equal("reports", helper.GetValue(Registry.CurrentUser, subKey, "ReportsFolder"));
                // Reading from a subkey that doesn't exist gives an empty string rather than an
                // exception.
                Assert.Equal("", helper.GetValue(Registry.CurrentUser, subKey + @"\Missing", "ReportsFolder"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\SolbetiaTests", false);
            }
        }
    }
}
