/*
 * Each test builds a throwaway install under a fresh temp folder, with its own HKLM key, and
 * drives the launcher's UpdateManager against it. The constructor seeds version 1.0 / 5, and
 * MakeUpdate writes an update folder whose sections mirror the tree below the Solbetia folder. The
 * tests apply an update and watch it roll back, restore an interrupted run from its newest backup,
 * refuse an update with no folder, and load the launcher's configuration. Parallel runs are off
 * because the tests share HKLM, the configuration file shipped beside the test binaries, and the
 * process's current directory.
 */
using System;
using System.IO;
using System.Linq;
using Launcher;
using Launcher.DesignXpert;
using Launcher.Utils;
using Microsoft.Win32;
using UpdaterServiceSetting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    public class UpdateManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so every test gets its own root folder and
        /// registry key and never sees another test's install or versions.
        /// </summary>
        readonly string _root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly string _regKey = @"SOFTWARE\SolbetiaLauncherTests\" + Guid.NewGuid().ToString("N");
        readonly string _solbetia, _app;
        readonly LauncherConfigData _data;

        public UpdateManagerTests()
        {
            // The install: <root>/Solbetia/DesignXpert with a program, a data file and version 1.0 / 5.
            _solbetia = Path.Combine(_root, "Solbetia");
            _app = Path.Combine(_solbetia, "DesignXpert");
            Write(Path.Combine(_app, "bin", "core.dll"), "core 1");
            Write(Path.Combine(_app, "files", "catalog.txt"), "catalog 5");
            // Only the properties set here are used; BackupFullPath sits beside the install, so
            // the rollback and restore tests can read and seed backups there.
            _data = new LauncherConfigData(Path.Combine(_root, "unused.xml"))
            {
                ProcessName = "DesignXpert.exe",
                AppFullPath = _app,
                BackupFullPath = Path.Combine(_root, "Backup"),
                HklmSoftwareApplicationRegKey = _regKey,
                ProgressBarInterval = 1,
                BackupsToSave = 3
            };
            // These are the starting versions that a failed update must leave in place, read back
            // through the matching Get helpers.
            LauncherHelper.SetDxSoftwareVersion("1.0", _data);
            LauncherHelper.SetDxFileVersion("5", _app);
        }

        public void Dispose()
        {
            // Passing false means a test that never wrote under the key does not throw on cleanup.
            Registry.LocalMachine.DeleteSubKeyTree(_regKey, false);
        }

        static void Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>
        /// Paths are relative to the Solbetia folder, e.g. Read("DesignXpert", "bin", "core.dll")
        /// reads &lt;root&gt;/Solbetia/DesignXpert/bin/core.dll.
        /// </summary>
        string Read(params string[] parts) => File.ReadAllText(Path.Combine(new[] { _solbetia }.Concat(parts).ToArray()));

        // An update folder as the service builds it: one folder per section, each holding the
        // tree below the Solbetia folder.
        UpdateInfo MakeUpdate(params string[] plugins)
        {
            string upd = Path.Combine(_root, "update");
            // Software/DesignXpert/bin/core.dll lands on Solbetia/DesignXpert/bin/core.dll,
            // replacing "core 1"; extra.dll and files/new/prices.txt are new items the rollback
            // must remove.
            Write(Path.Combine(upd, "Software", "DesignXpert", "bin", "core.dll"), "core 2");
            Write(Path.Combine(upd, "Software", "DesignXpert", "bin", "extra.dll"), "extra 2");
            Write(Path.Combine(upd, "DataContent", "DesignXpert", "files", "catalog.txt"), "catalog 6");
            Write(Path.Combine(upd, "DataContent", "DesignXpert", "files", "new", "prices.txt"), "prices 6");
            var versions = new VersionInfo { SoftwareVersion = "2.0", FileVersion = "6" };
            // Only the names are registered here, at version 1.1; the tests write the folders of
            // the plug-ins meant to exist, so a plug-in named without a folder makes its step
            // fail.
            foreach (string plugin in plugins)
            {
                versions.AddPluginInfo(plugin, plugin + " plug-in", "1.1");
            }
            return new UpdateInfo { Status = UpdateState.NewUpdate, UpdatesPath = upd, Versions = versions };
        }

        [Fact]
        public void AppliesTheUpdateFolderAndRollsItBackFromTheBackupWhenAStepFails()
        {
            // Software, files and the first plug-in are applied; the second plug-in's folder is
            // missing, so the update fails and the install is restored from this run's backup.
            Write(Path.Combine(_root, "update", "Plugins", "NetPlanner", "DesignXpert", "plugins", "NetPlanner.dll"), "planner");
            var manager = new UpdateManager(_data);
            string[] applied = null;
            string[] versions = null;
            // "Start restore process." marks the point between the finished apply and the
            // rollback, so this snapshot shows what the apply wrote.
            manager.UpdateStateEvent += (s, e) =>
            {
                if (e.Status == "Start restore process.")
                {
                    applied = new[] { Read("DesignXpert", "bin", "core.dll"), Read("DesignXpert", "bin", "extra.dll"), Read("DesignXpert", "files", "catalog.txt"),
                                      Read("DesignXpert", "files", "new", "prices.txt"), Read("DesignXpert", "plugins", "NetPlanner.dll") };
                    versions = new[] { LauncherHelper.GetDxSoftwareVersion(_data), LauncherHelper.GetDxFileVersion(_app) };
                }
            };

            // The cleanup after the rollback asks DXLauncher for the service; under Mono that class
            // (it holds the WPF window) can't load and the call throws there, so only the apply and
            // the rollback before it are checked.
            Record.Exception(() => manager.UpdateProcess(MakeUpdate("NetPlanner", "NoSuchPlugin")));

            // Every section was applied, including the first plug-in, before the missing one
            // stopped the run.
            Assert.Equal(new[] { "core 2", "extra 2", "catalog 6", "prices 6", "planner" }, applied);
            Assert.Equal(new[] { "2.0", "6" }, versions);
            // Replaced files come back from the backup, while files, folders and plug-ins that the
            // update added are removed again.
            Assert.Equal("core 1", Read("DesignXpert", "bin", "core.dll"));
            Assert.Equal("catalog 5", Read("DesignXpert", "files", "catalog.txt"));
            Assert.False(File.Exists(Path.Combine(_app, "bin", "extra.dll")));
            Assert.False(Directory.Exists(Path.Combine(_app, "files", "new")));
            Assert.False(Directory.Exists(Path.Combine(_app, "plugins")));
            Assert.Equal("1.0", LauncherHelper.GetDxSoftwareVersion(_data));
            Assert.Equal("5", LauncherHelper.GetDxFileVersion(_app));
        }

        [Fact]
        public void ARolledBackUpdateLeavesTheFilesOfAnInstalledPlugIn()
        {
            // Reports is installed, its files listed by the update that brought it; the new
            // update's Reports folder is missing, so the update fails and is rolled back.
            string reports = Path.Combine(_app, "plugins", "Reports.dll");
            Write(reports, "reports 1.0");
            // The list holds the Reports file's own path; the rollback must leave that file as it
            // was, even though the failed update named Reports.
            Write(Path.Combine(_data.BackupFullPath, "FilesInPreviousPluginVersion.Reports.txt"), reports);
            Write(Path.Combine(_root, "update", "Plugins", "NetPlanner", "DesignXpert", "plugins", "NetPlanner.dll"), "planner");

            // Reports has no folder in this update, so its step fails after NetPlanner was copied
            // in.
            Record.Exception(() => new UpdateManager(_data).UpdateProcess(MakeUpdate("NetPlanner", "Reports")));

            Assert.False(File.Exists(Path.Combine(_app, "plugins", "NetPlanner.dll")));
            Assert.Equal("reports 1.0", Read("DesignXpert", "plugins", "Reports.dll"));
        }

        [Fact]
        public void RestoresTheLatestBackupOfAnUpdateThatWasCutOff()
        {
            // What an interrupted run left: the new files in place, the replaced one in the
            // newest backup folder, the new file listed for deletion.
            string backup = Path.Combine(_data.BackupFullPath, "2024_05_01_10_00_00");
            // An older, empty backup folder; the restore must pick the later-named one that holds
            // the files.
            Directory.CreateDirectory(Path.Combine(_data.BackupFullPath, "2024_04_01_10_00_00"));
            // The backup keeps each section under its name and the version it replaced, here
            // Software_1.0.
            Write(Path.Combine(backup, "Software_1.0", "DesignXpert", "bin", "core.dll"), "core 1");
            Write(Path.Combine(_app, "bin", "core.dll"), "core 2");
            Write(Path.Combine(_app, "bin", "extra.dll"), "extra 2");
            // Each line is "File:" plus a full path, naming an item the interrupted update added
            // and the restore deletes.
            File.WriteAllText(Path.Combine(backup, "NewItemsInUpdate.txt"), "File:" + Path.Combine(_app, "bin", "extra.dll") + Environment.NewLine);
            LauncherHelper.SetDxSoftwareVersion("2.0", _data);

            Assert.True(new UpdateManager(_data).RestoreFromLatestBackup());

            Assert.Equal("core 1", Read("DesignXpert", "bin", "core.dll"));
            Assert.False(File.Exists(Path.Combine(_app, "bin", "extra.dll")));
            Assert.Equal("1.0", LauncherHelper.GetDxSoftwareVersion(_data));
            // Once restored, the backup folder is consumed and removed.
            Assert.False(Directory.Exists(backup));
        }

        [Fact]
        public void AnUpdateWithoutAnUpdateFolderIsRefusedBeforeAnythingMoves()
        {
            var info = MakeUpdate();
            info.UpdatesPath = null;
            string status = null;
            var manager = new UpdateManager(_data);
            // Only the first error status is kept; later events leave it unchanged.
            manager.UpdateStateEvent += (s, e) => status = status ?? (e.Result == UpdateResult.Error ? e.Status : null);

            // With no update path, the run fails before any backup or copy, so core.dll still
            // reads "core 1".
            Assert.False(manager.UpdateProcess(info));
            Assert.Equal("Failed to get update path, updating failed.", status);
            Assert.Equal("core 1", Read("DesignXpert", "bin", "core.dll"));
        }

        [Fact]
        public void UpdateTimeModeWritesTheTimeUnderTheApplicationKey()
        {
            // What `Launcher.exe /updatetime` does: load the launcher's configuration beside it,
            // then write the time.
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LauncherHelper.LAUNCHER_CONFIG_FILE);
            // The shipped file is overwritten by SaveConfiguration, so its bytes are kept and
            // written back at the end.
            byte[] shipped = File.ReadAllBytes(configFile);
            var saved = new LauncherConfigData(configFile) { AppFullPath = _app, HklmSoftwareApplicationRegKey = _regKey, BackupFullPath = _data.BackupFullPath };
            Assert.True(saved.SaveConfiguration());
            // LoadLauncherData takes no path; it reads the file just saved beside the test
            // binaries, which is how the launcher finds its own.
            LauncherConfigData loaded = LauncherHelper.LoadLauncherData();

            Assert.True(LauncherHelper.UpdateTimeInRegsitry(loaded));
            string time = (string)Registry.LocalMachine.OpenSubKey(_regKey).GetValue("UpdateTime");
            // The stored value parses as a local time, and the check allows up to a minute for the
            // run.
            Assert.True((DateTime.Now - DateTime.Parse(time)).TotalMinutes < 1);
            File.WriteAllBytes(configFile, shipped);
        }

        [Fact]
        public void TheSettingsShippedBesideTheLauncherNameTheProgramItStartsThere()
        {
            // The launcher as it starts in its own folder: a process of its own (a domain here) loads
            // UpdaterConfig.xml beside Launcher.exe; the install path holds the program it starts.
            string folder = Path.GetDirectoryName(typeof(LauncherConfigData).Assembly.Location);
            // A separate domain with its base in the launcher's folder loads the configuration as
            // a launcher process started there would.
            AppDomain launcher = AppDomain.CreateDomain("Launcher", null, new AppDomainSetup { ApplicationBase = folder });
            string current = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                launcher.DoCallBack(() =>
                {
                    LauncherConfigData data = LauncherHelper.LoadLauncherData();
                    // The values go back as a string array through the domain's data slots, read
                    // after DoCallBack returns.
                    AppDomain.CurrentDomain.SetData("settings", new[] { data.AppFullPath, data.ProcessName, data.LogoFile });
                });
                string[] settings = (string[])launcher.GetData("settings");
                Assert.True(Directory.Exists(settings[0]));
                Assert.True(File.Exists(Path.Combine(settings[0], settings[1])));
                // The first value is the install path, checked above; the rest are the program the
                // launcher starts and its logo.
                Assert.Equal(new[] { "Host.exe", "Logo.png" }, settings.Skip(1));
            }
            finally
            {
                // Restored in finally, so later tests keep the runner's directory even if the load
                // throws.
                Environment.CurrentDirectory = current;
                AppDomain.Unload(launcher);
            }
        }
    }
}
