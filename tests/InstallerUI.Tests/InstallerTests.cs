/*
 * Drives the bootstrapper application and its wizard view model through a BurnEngine. Each test
 * seeds HKLM registry keys for the prerequisites, then creates the application through the engine.
 * It composes the wizard over HeadlessUi, starts the engine and requests detection, and then
 * either waits for the engine's quit code or polls the wizard's current page. Dispose removes both
 * seeded keys after every test, and test parallelization is off for the assembly, because all
 * tests share those machine-wide keys. The prerequisites check is also exercised directly through
 * PrerequisitesControlViewModel.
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InstallerUI.Tests
{
    /// <summary>
    /// The wizard window's part without a window: UI work runs at once, showing the window is
    /// recorded, and closing it ends the application's run, which quits with the exit code.
    /// </summary>
    class HeadlessUi : IUIInteractionService
    {
        readonly BurnEngine _engine;
        /// <summary>
        /// Starts at 0 and changes only through SetExitCode, so CloseUIAndExit quits with 0 unless
        /// a code was set first.
        /// </summary>
        public ErrorCodes ExitCode;
        /// <summary>
        /// Set only by CanShowUi: the silent-install test asserts it stays false, and the uninstall
        /// test waits for it to turn true.
        /// </summary>
        public bool Shown;

        public HeadlessUi(BurnEngine engine) { _engine = engine; }
        public void ShowMessageBox(string message) { }
        /// <summary>
        /// Passes the stored code to Quit, which is the value WaitForQuit later returns to the
        /// tests.
        /// </summary>
        public void CloseUIAndExit() { _engine.Quit((int)ExitCode); }
        /// <summary>
        /// Runs the body at once on the caller's thread rather than marshalling it, holding a lock
        /// on this object so bodies called from different threads never overlap.
        /// </summary>
        public void RunOnUIThread(Action body) { lock (this) body(); }
        /// <summary>
        /// There is no window, so a zero handle is returned.
        /// </summary>
        public IntPtr GetMainWindowHandle() { return IntPtr.Zero; }
        public Bundle GetBundleData() { return Bundle.LoadBeside(typeof(Bundle).Assembly); }
        public void SetExitCode(ErrorCodes errorCode) { ExitCode = errorCode; }
        public void MinimizeWindow() { }
        public void CanShowUi() { Shown = true; }
    }

    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// The prerequisites check reads both keys; the tests create them under HKLM with
        /// CreateSubKey, and Dispose deletes them.
        /// </summary>
        const string NetFxKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
        const string VcKey = @"SOFTWARE\Microsoft\VisualStudio\14.0\VC\Runtimes\x86";
        /// <summary>
        /// ReadPackageIds takes the bundle's package ids from this data file, which sits next to
        /// the test binaries.
        /// </summary>
        static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Bundle.DATA_FILE_NAME);

        public void Dispose()
        {
            // Passing false makes DeleteSubKeyTree skip a key that was never created, so a test
            // that seeded only one key still disposes cleanly.
            Registry.LocalMachine.DeleteSubKeyTree(NetFxKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VcKey, false);
        }

        /// <summary>
        /// This Release value is one the check accepts, whereas 461808 is rejected, as
        /// AnOlderReleaseThanTheMinimumDoesNotCount shows.
        /// </summary>
        static void InstallNetFx() { Registry.LocalMachine.CreateSubKey(NetFxKey).SetValue("Release", 528040); }

        static void InstallVcRuntime() { Registry.LocalMachine.CreateSubKey(VcKey).SetValue("Installed", 1); }

        // What Burn and the application's Run do: create the application, compose the wizard, detect.
        static DesignXpertWizardViewModel Start(BurnEngine engine, LaunchAction action, Display display, out HeadlessUi ui)
        {
            // The engine creates the application for the given launch action and display mode, and
            // the test casts it to the concrete type so it can call Compose.
            var ba = (DesignXpertBootstrapperApplication)engine.CreateApplication(action, display, null);
            ui = new HeadlessUi(engine);
            // Compose wires the application to this UI service, and the wizard is taken from the
            // composed container as an exported value.
            var wizard = ba.Compose(ui, typeof(DesignXpertWizardViewModel)).GetExportedValue<DesignXpertWizardViewModel>();
            // The engine is started, and the wizard already exists, before Detect is requested;
            // the tests then observe the rest of the run only through the engine's quit code and
            // the wizard's pages.
            engine.Start();
            ba.Engine.Detect();
            return wizard;
        }

        [Fact]
        public void SilentInstallDetectsPlansAndAppliesTheBundleInTwoPhases()
        {
            InstallNetFx();
            InstallVcRuntime();
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), false);
            HeadlessUi ui;
            Start(engine, LaunchAction.Install, Display.None, out ui);

            // A zero quit code means success; the 30-second wait bounds a run that never quits.
            Assert.Equal(0, engine.WaitForQuit(TimeSpan.FromSeconds(30)));
            Assert.True(engine.BundleInstalled);
            Assert.All(engine.Packages.Values, state => Assert.Equal(PackageState.Present, state));
            // The execute-phase variable ends at "2", which the test's name reads as the bundle
            // being applied in two phases.
            Assert.Equal("2", engine.StringVariables[DesignXpertWizardViewModel.EXECUTE_PHASE_NAME]);
            Assert.EndsWith("Solbetia", engine.StringVariables[DesignXpertWizardViewModel.INSTALL_DIR_ARG_NAME]);
            // With Display.None, CanShowUi is never called.
            Assert.False(ui.Shown);
        }

        [Fact]
        public void SilentInstallStopsWhenAPrerequisiteIsMissing()
        {
            InstallNetFx(); // the VC++ runtime is missing
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), false);
            HeadlessUi ui;
            Start(engine, LaunchAction.Install, Display.None, out ui);

            // A missing prerequisite ends the run with GeneralError, and no package gets
            // installed.
            Assert.Equal((int)ErrorCodes.GeneralError, engine.WaitForQuit(TimeSpan.FromSeconds(30)));
            Assert.False(engine.BundleInstalled);
            Assert.All(engine.Packages.Values, state => Assert.Equal(PackageState.Absent, state));
        }

        [Fact]
        public void ThePrerequisitesCheckReadsTheShippedListAndFindsWhatIsInstalled()
        {
            InstallNetFx();
            // Passing false keeps the check on; passing true, as below, makes
            // AreAllPrerequisitesInstalled report true without any registry key.
            var prerequisites = new PrerequisitesControlViewModel(false);

            var checkedList = prerequisites.InternalCheckPrerequisites();

            // The shipped list holds exactly two prerequisites, and each is found by a fragment of
            // its display name.
            Assert.Equal(2, checkedList.Count);
            Assert.True(checkedList.Single(p => p.DisplayName.Contains(".NET Framework 4.8")).IsInstalled);
            Assert.False(checkedList.Single(p => p.DisplayName.Contains("Visual C++")).IsInstalled);
            Assert.False(prerequisites.AreAllPrerequisitesInstalled());
            Assert.True(new PrerequisitesControlViewModel(true).AreAllPrerequisitesInstalled()); // SKIP_PREREQUISITES_CHECK
        }

        [Fact]
        public void AnOlderReleaseThanTheMinimumDoesNotCount()
        {
            Registry.LocalMachine.CreateSubKey(NetFxKey).SetValue("Release", 461808); // 4.7.2
            var netFx = new PrerequisitesControlViewModel(false).InternalCheckPrerequisites().Single(p => p.DisplayName.Contains(".NET"));
            Assert.False(netFx.IsInstalled);
        }

        [Fact]
        public void UninstallChosenByTheUserRemovesTheBundleAndEndsOnTheFinishPage()
        {
            // No registry keys are seeded here, and the engine gets true where the install tests
            // pass false.
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), true);
            HeadlessUi ui;
            var wizard = Start(engine, LaunchAction.Uninstall, Display.Full, out ui);
            // The UI must have been allowed to show, and the wizard must be on the
            // uninstall/repair page, before the test acts on it.
            WaitUntil(() => ui.Shown && wizard.CurrentVm is UninstallRepairViewModel);

            // The user chooses Remove on the first page, then starts it on the next one.
            wizard.UninstallRepairVm.StartUninstallSequence();
            // Starting the uninstall sequence moves the wizard to InnerVm, and the progress action
            // on that page starts the removal.
            Assert.Same(wizard.InnerVm, wizard.CurrentVm);
            wizard.InnerVm.StartProgressAction();

            WaitUntil(() => wizard.CurrentVm is FinishControlViewModel);
            Assert.Equal(UiMessagesResource.FINISH_PAGE_TITLE_UNINSTALL_SUCCESS, wizard.FinishVm.FinishTitleText);
            Assert.False(engine.BundleInstalled);
            Assert.All(engine.Packages.Values, state => Assert.Equal(PackageState.Absent, state));
        }

        [Fact]
        public void AFailingPackageRollsTheInstallBackAndReportsTheFailure()
        {
            InstallNetFx();
            InstallVcRuntime();
            var engine = new BurnEngine(BurnEngine.ReadPackageIds(DataFile), false);
            // One package is made to fail; the other package asserted below must then also end
            // absent, so what was applied is rolled back.
            engine.FailingPackages.Add("DesignXpertContent.msi");
            HeadlessUi ui;
            Start(engine, LaunchAction.Install, Display.None, out ui);

            Assert.Equal((int)ErrorCodes.GeneralError, engine.WaitForQuit(TimeSpan.FromSeconds(30)));
            Assert.False(engine.BundleInstalled);
            Assert.Equal(PackageState.Absent, engine.Packages["DesignXpert.msi"]);
        }

        /// <summary>
        /// Polls up to 150 times with 100 ms sleeps, about 15 seconds. It then checks once more, so
        /// a condition that turns true on the last sleep still passes, and a timeout fails the
        /// test.
        /// </summary>
        static void WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 150 && !condition(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(condition());
        }
    }
}
