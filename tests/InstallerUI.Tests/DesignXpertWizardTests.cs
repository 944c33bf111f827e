/*
 * Runs the installer wizard against the test BurnEngine with no window. Start creates the
 * bootstrapper application for a launch action and display level, composes the wizard view model
 * with a HeadlessUi, starts the engine and runs detection. The repair test walks the pages by
 * hand. The silent-install test marks one package to fail and waits for the engine to quit.
 */
using System;
using System.IO;
using System.Linq;
using BootstrapperApplicationData;
using InstallerUI.Resources;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using WixBurn;
using Xunit;

namespace InstallerUI.Tests
{
    public class DesignXpertWizardTests : IDisposable
    {
        const string NetFxKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
        const string VcKey = @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x86";
        static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Bundle.DATA_FILE_NAME);

        public void Dispose()
        {
            // Removes the keys the silent-install test creates; passing false means a key that is
            // already absent raises no error.
            Registry.LocalMachine.DeleteSubKeyTree(NetFxKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VcKey, false);
        }

        static DesignXpertWizardViewModel Start(BurnEngine engine, LaunchAction action, Display display, out HeadlessUi ui)
        {
            var ba = (DesignXpertBootstrapperApplication)engine.CreateApplication(action, display, null);
            ui = new HeadlessUi(engine);
            var wizard = ba.Compose(ui, typeof(DesignXpertWizardViewModel)).GetExportedValue<DesignXpertWizardViewModel>();
            engine.Start();
            ba.Engine.Detect();
            return wizard;
        }

        static void WaitUntil(Func<bool> condition)
        {
            // Polls every 100 ms up to 150 times, about 15 seconds, then asserts once more so that
            // a condition that never holds fails the test.
            for (int i = 0; i < 150 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        [Fact]
        public void RepairChosenByTheUserRepairsTheBundleAndEndsOnTheFinishPage()
        {
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), true);
            HeadlessUi ui;
            var wizard = Start(engine, LaunchAction.Uninstall, Display.Full, out ui);
            WaitUntil(() => ui.Shown && wizard.CurrentVm is UninstallRepairViewModel);

            // The user chooses Repair on the first page, then starts it on the next one.
            wizard.UninstallRepairVm.StartRepairSequence();
            // Starting repair moves to the inner progress page, whose action has to be started
            // separately.
            Assert.Same(wizard.InnerVm, wizard.CurrentVm);
            wizard.InnerVm.StartProgressAction();

            WaitUntil(() => wizard.CurrentVm is FinishControlViewModel);
            Assert.Equal(UiMessagesResource.FINISH_PAGE_DESCRIPTION, wizard.FinishVm.InnerFinishText);
            Assert.Equal(ErrorCodes.Success, ui.ExitCode);
            Assert.True(engine.BundleInstalled);
            Assert.All(engine.Packages.Values, state => Assert.Equal(PackageState.Present, state));
        }

        [Fact]
        public void AFailedSilentInstallIsAppliedOnce()
        {
            Registry.LocalMachine.CreateSubKey(NetFxKey).SetValue("Release", 528040);
            Registry.LocalMachine.CreateSubKey(VcKey).SetValue("Installed", 1);
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), false);
            engine.FailingPackages.Add("DesignXpertContent.msi");
            HeadlessUi ui;
            Start(engine, LaunchAction.Install, Display.None, out ui);

            // WaitForQuit returns the engine's exit code; one failing package makes that code a
            // general error.
            Assert.Equal((int)ErrorCodes.GeneralError, engine.WaitForQuit(TimeSpan.FromSeconds(30)));
            // The list is locked while it is read because the engine may still be adding lines; a
            // single Install command line shows the failed apply ran only once.
            lock (engine.LogLines)
            {
                Assert.Single(engine.LogLines, line => line.Contains("Install command was called!"));
            }
        }
    }
}
