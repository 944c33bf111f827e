/*
 * Tests the runner's entry point, which is reached by reflection because Main is not public. Given
 * a pending folder, a UI program and an argument string, the runner waits while the pending folder
 * still holds a file and then starts the UI with that argument. The UI is a small shell script
 * that writes its arguments to a marker file, so the marker's presence and content show whether
 * the UI was started and how.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace UIRunner.Tests
{
    public class UIRunnerTests
    {
        static readonly MethodInfo Main = Assembly.Load("UIRunner").GetType("UIRunner.Program")
            .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

        static string MakeUi(string dir, string marker)
        {
            var ui = Path.Combine(dir, "ui.sh");
            // The script writes "$@" into the marker file. It needs the execute bit set by chmod
            // before it can be run, so these tests depend on sh and chmod being available.
            File.WriteAllText(ui, "#!/bin/sh\necho \"$@\" > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + ui + "'").WaitForExit();
            return ui;
        }

        [Fact]
        public void StartsTheProgramOnceThePendingFolderIsEmpty()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var pending = Directory.CreateDirectory(Path.Combine(dir, "pending", "sub")).FullName;
            var file = Path.Combine(pending, "update.msi");
            File.WriteAllText(file, "x");
            var marker = Path.Combine(dir, "started.txt");
            var ui = MakeUi(dir, marker);

            // Main runs on its own thread because it blocks while the pending folder holds a file,
            // and that file sits one level down, in pending/sub.
            var run = new Thread(() => Main.Invoke(null, new object[] { new[] { "pending=" + Path.Combine(dir, "pending"), "UI=" + ui, "UiArg=-open project.dxp" } }));
            run.Start();
            // After four seconds with the file still present, the marker must not exist yet.
            Thread.Sleep(4000);
            Assert.False(File.Exists(marker));
            File.Delete(file);
            // Main must return within 20 seconds of the deletion. The marker is then polled up to
            // 50 times at 100 ms intervals, about five seconds, because the script runs as a
            // separate process.
            Assert.True(run.Join(20000));
            for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.Equal("-open project.dxp", File.ReadAllText(marker).Trim());
        }

        [Fact]
        public void WrongArgumentsStartNothing()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var marker = Path.Combine(dir, "started.txt");
            var ui = MakeUi(dir, marker);
            // The first call has the same three arguments in a different order, and the second
            // call lacks UiArg; the marker staying absent shows that neither call starts the UI.
            Main.Invoke(null, new object[] { new[] { "UI=" + ui, "pending=" + dir, "UiArg=x" } });
            Main.Invoke(null, new object[] { new[] { "pending=" + dir, "UI=" + ui } });
            Thread.Sleep(500);
            Assert.False(File.Exists(marker));
        }
    }
}
