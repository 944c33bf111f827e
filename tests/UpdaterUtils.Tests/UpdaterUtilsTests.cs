/*
 * Exercises the updater's shared helpers against real temporary files. Password-locked update zips
 * built with DotNetZip are measured and extracted, and a folder is zipped and searched by entry
 * pattern. The static configuration is saved, changed in memory and reloaded, versioned run-me
 * executables are merged from two update folders, and file copies are checked. Each test works in
 * its own new folder under the temp path, so no test reads another's files; Config, however, is
 * one static store shared by every test that calls it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Ionic.Zip;
using Xunit;

namespace UpdaterUtils.Tests
{
    public class UpdaterUtilsTests
    {
        /// <summary>
        /// Returns the full path of a new, empty folder named by a GUID without hyphens; the
        /// folders are not deleted afterwards.
        /// </summary>
        static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        // An update zip as the server names it: <runtime>-<version>-<type>.zip, locked with the
        // password the name gives.
        static string MakeUpdateZip(string dir, string name, string password)
        {
            string zipPath = Path.Combine(dir, name);
            using (var zip = new ZipFile())
            {
                zip.Password = password;
                zip.AddEntry("readme.txt", System.Text.Encoding.ASCII.GetBytes("alpha"));
                zip.AddDirectoryByName("bin");
                zip.AddEntry("bin/app.dll", System.Text.Encoding.ASCII.GetBytes("beta"));
                // The password is set before the entries are added, so it applies to all of them.
                zip.Save(zipPath);
            }
            return zipPath;
        }

        [Fact]
        public void ExtractsAnUpdateZipWithThePasswordItsNameGives()
        {
            string dir = NewDir();
            // The name R1-2.3-PA.zip and the password 2.3-R1-PrDA are the pair the extractor
            // accepts; the next test keeps this password but puts P1 in the type slot, and
            // extraction fails.
            string zip = MakeUpdateZip(dir, "R1-2.3-PA.zip", "2.3-R1-PrDA");

            // 9 is the sum of the entry contents: "alpha" is 5 bytes and "beta" is 4, and the bin
            // directory entry adds nothing.
            Assert.Equal(9, Utils.GetZipUncompressedSize(zip));
            Assert.True(Utils.ExtractZipFile(zip, Path.Combine(dir, "out"), CancellationToken.None));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(dir, "out", "readme.txt")));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(dir, "out", "bin", "app.dll")));
        }

        [Fact]
        public void AZipWhoseNameGivesAnotherPasswordIsNotExtracted()
        {
            string dir = NewDir();
            string zip = MakeUpdateZip(dir, "R1-2.3-P1.zip", "2.3-R1-PrDA");

            Assert.False(Utils.ExtractZipFile(zip, Path.Combine(dir, "out"), CancellationToken.None));
        }

        [Fact]
        public void AnEntryLeavingTheTargetFolderStopsTheExtraction()
        {
            string dir = NewDir();
            string zipPath = Path.Combine(dir, "R1-2.3-PA.zip");
            using (var zip = new ZipFile())
            {
                zip.Password = "2.3-R1-PrDA";
                zip.AddEntry("../evil.txt", "x");
                zip.Save(zipPath);
            }

            // The entry ../evil.txt resolves to the parent of out; extraction must return false
            // and, as checked next, leave no file there.
            Assert.False(Utils.ExtractZipFile(zipPath, Path.Combine(dir, "out"), CancellationToken.None));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
        }

        [Fact]
        public void ZipsAFolderAndFindsItsEntriesByPattern()
        {
            string dir = NewDir();
            string logs = Directory.CreateDirectory(Path.Combine(dir, "Logs")).FullName;
            File.WriteAllText(Path.Combine(logs, "updater.log"), "line");
            File.WriteAllText(Path.Combine(logs, "service.log"), "line");
            string zip = Path.Combine(dir, "logs.zip");

            // The zip entries carry the folder's own name as a prefix, hence the anchored pattern
            // on Logs/service.log; a pattern that matches no entry gives false.
            Assert.True(Utils.AddFolderToZip(zip, logs));
            Assert.True(Utils.IsAnyEntryMatchInZip(zip, @"^Logs/service\.log$"));
            Assert.False(Utils.IsAnyEntryMatchInZip(zip, @"\.exe$"));
        }

        [Fact]
        public void SavesTheConfigEncryptedAndReadsItBack()
        {
            string file = Path.Combine(NewDir(), "UpdaterConfig.xml");
            // The file does not exist yet, so loading reports false, and the SetVal calls below
            // work on the in-memory store.
            Assert.False(Config.Load(file, true));

            Config.SetVal("Updater", "MaxFailRetriesCount", 5);
            Config.SetVal("Launcher", "ForceMode", true);
            Assert.True(Config.Save(file));
            // The key name is absent from the saved text, so the file is not written as plain XML.
            Assert.DoesNotContain("MaxFailRetriesCount", File.ReadAllText(file));
            // The value is overwritten in memory before reloading, so the 5 read afterwards can
            // only come from the file.
            Config.SetVal("Updater", "MaxFailRetriesCount", "changed in memory");

            Assert.True(Config.Load(file, true));
            Assert.Equal(5, Utils.GetValFromAppConfig("MaxFailRetriesCount", 3));
            // The bool was stored and comes back as its string form True.
            Assert.Equal("True", Config.GetVal("Launcher", "ForceMode", ""));
            // MoveDirSleepTime was never set, so the supplied default of 2000 comes back.
            Assert.Equal(2000, Utils.GetValFromAppConfig("MoveDirSleepTime", 2000));
        }

        [Fact]
        public void BuildsVersionedRunMeExesWithTheirArgumentsInVersionOrder()
        {
            string dir = NewDir();
            string final = Path.Combine(dir, "final");
            string mainParams = Path.Combine(final, "@ExeParamsMainFile@.txt");
            string v1 = Directory.CreateDirectory(Path.Combine(dir, "v1")).FullName;
            File.WriteAllText(Path.Combine(v1, "fix@RunMe_Launcher@.exe"), "fix");
            File.WriteAllText(Path.Combine(v1, "@ExeParams@.txt"), "fix@RunMe_Launcher@.exe=/quiet /log fix.log\n");
            string v2 = Directory.CreateDirectory(Path.Combine(dir, "v2")).FullName;
            File.WriteAllText(Path.Combine(v2, "fix@RunMe_Launcher@.exe"), "fix");
            File.WriteAllText(Path.Combine(v2, "svc@RunMe_Service@.exe"), "svc");
            File.WriteAllText(Path.Combine(v2, "@ExeParams@.txt"), "svc@RunMe_Service@.exe=-install\n");

            // Each merge copies one update folder into final under its version, and the params
            // file is merged right after it, so the names it records match the renamed exes.
            Utils.MergeDirectory(v1, final, true, "2.9", CancellationToken.None);
            Assert.True(ExecutablesHelper.AddExeParamsToMainFile(mainParams, final, "2.9"));
            Utils.MergeDirectory(v2, final, true, "2.10", CancellationToken.None);
            Assert.True(ExecutablesHelper.AddExeParamsToMainFile(mainParams, final, "2.10"));

            var exes = Directory.GetFiles(final, "*@RunMe_*@*").ToList();
            exes.Sort(ExecutablesHelper.CompareExeVersions);
            // Copied run-me exes get @Ver_<version>@ before the extension. CompareExeVersions puts
            // 2.9 before 2.10, the reverse of a plain string comparison.
            Assert.Equal(new[] { "fix@RunMe_Launcher@@Ver_2.9@.exe", "svc@RunMe_Service@@Ver_2.10@.exe" }, exes.Select(Path.GetFileName));
            Assert.True(ExecutablesHelper.IsLauncherExeFile(exes[0]));
            Assert.True(ExecutablesHelper.IsServiceExeFile(exes[1]));
            var args = ExecutablesHelper.LoadExesParamsToDict(mainParams);
            // Arguments are keyed by the renamed file name, so fix@RunMe_Launcher@@Ver_2.9@.exe
            // maps to the line from v1's @ExeParams@.txt.
            Assert.Equal("/quiet /log fix.log", args[Path.GetFileName(exes[0])]);
            Assert.Equal("-install", args[Path.GetFileName(exes[1])]);
        }

        [Fact]
        public void ACopyToABareFileNameFails()
        {
            string dir = NewDir();
            string source = Path.Combine(dir, "a.txt");
            File.WriteAllText(source, "a");

            // A target with no directory part is refused. A target whose sub folder does not exist
            // yet is copied, so the copy creates the missing folder.
            Assert.False(Utils.CopyFile(source, "b.txt"));
            Assert.True(Utils.CopyFile(source, Path.Combine(dir, "sub", "b.txt")));
        }
    }
}
