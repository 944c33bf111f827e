/*
 * Steps the advisor wizard's view model through two steps without a window. The constructor copies
 * Advisor.xml into a fresh temp folder, loads it with AdvisorLibrary.txt and opens it in
 * NativeHost, and Dispose deletes the folder. Step is a minimal FoundationViewModel that reports
 * whether it was given an event aggregator.
 */
using System;
using System.IO;
using ELTERIX.Advisors.Foundation.Synchronizer;
using Host;
using Xunit;

namespace ELTERIX.Advisors.Foundation.ViewModel.Tests
{
    /// <summary>The advisor wizard's view model over the advisor device of a host-stand-in project (no window).</summary>
    public class AdvisorViewModelTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(AdvisorViewModelTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "advisorvm-" + Guid.NewGuid().ToString("N"));
        private readonly HostProject project;

        public AdvisorViewModelTests()
        {
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, "Advisor.xml");
            File.Copy(Path.Combine(Dir, "Advisor.xml"), copy);
            project = HostProject.Load(copy, DeviceLibrary.Load(Path.Combine(Dir, "AdvisorLibrary.txt")));
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reduces EventAggregator to a bool so the test can see that adding a step to the wizard
        /// hands it one.
        /// </summary>
        private class Step : FoundationViewModel
        {
            public bool HasAggregator { get { return EventAggregator != null; } }
        }

        [Fact]
        public void TheWizardStepsThroughItsStepsOverTheAdvisorsScope()
        {
            // Built from the advisor device alone, the view model sets up its own
            // DXAdvisorSynchronizer, which reads sites and SKUs.
            var advisor = new FoundationAdvisorViewModel(NreAPI.Device.GetDevice(project.FindDevice("Advisor").Index));
            Assert.IsType<DXAdvisorSynchronizer>(advisor.Synchronizer);
            Assert.Equal(BaseSynchronizer.BaseObjectTypes.SiteAndSKUs, advisor.Synchronizer.BaseObjectType);

            var first = new Step();
            advisor.AdvisorViewModels.Add(first);
            advisor.AdvisorViewModels.Add(new Step());
            // Adding a step to AdvisorViewModels gives it the wizard's aggregator.
            Assert.True(first.HasAggregator);
            // At index 0 there is no previous step, and with two steps Next is enabled.
            Assert.False(advisor.MovePrev.CanExecute(null));
            Assert.True(advisor.MoveNext.CanExecute(null));
            advisor.MoveNext.Execute(null);
            Assert.Equal(1, advisor.SelectedIndex);
            // On the last step Next is off and Previous goes back.
            Assert.False(advisor.MoveNext.CanExecute(null));
            advisor.MovePrev.Execute(null);
            Assert.Equal(0, advisor.SelectedIndex);
            // Finish can run from the first step, so it doesn't wait for the last one.
            Assert.True(advisor.Finish.CanExecute(null));
        }
    }
}
