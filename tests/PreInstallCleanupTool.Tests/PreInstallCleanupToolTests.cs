/*
 * Calls the cleanup tool's private static Main by reflection, with /log and /installDir pointing
 * into a new temp folder. That folder holds a read-only file, and an install-directory value is
 * written under the current user's SOFTWARE key. The case then checks exit code 0, that the
 * install folder is gone, that the whole vendor key, not only the product subkey, is removed, and
 * that the log holds the finish line.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace PreInstallCleanupTool.Tests
{
    public class PreInstallCleanupToolTests
    {
        [Fact]
        public void RemovesTheInstallFolderAndTheSuitesRegistryKeysAndLogs()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var install = Directory.CreateDirectory(Path.Combine(dir, "install", "bin")).FullName;
            var readOnly = Path.Combine(install, "app.dll");
            File.WriteAllText(readOnly, "x");
            // Read-only, so the install folder can only be removed if the tool copes with
            // read-only files.
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Solbetia\DesignXpert"))
                key.SetValue("InstallDir", install);
            var log = Path.Combine(dir, "cleanup.log");

            var main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var code = main.Invoke(null, new object[] { new[] { "/log", log, "/installDir", Path.Combine(dir, "install") } });

            Assert.Equal(0, code);
            Assert.False(Directory.Exists(Path.Combine(dir, "install")));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Solbetia"));
            Assert.Contains("PreInstallCleanupTool Finished!", File.ReadAllText(log));
        }
    }
}
