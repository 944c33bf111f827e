/*
 * Tests the options dialog's view models without a window: the pages listed, the Reports page
 * changed and approved and then reopened, and the engine check that forces the next-gen engine.
 * The constructor points XDG_CONFIG_HOME at a temp folder and saves the user's Reports registry
 * values. Dispose deletes the key, writes the saved values back and removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Solbetia.Configuration;
using Solbetia.Configuration.ViewModel;
using Xunit;

namespace Solbetia.Configuration.Tests
{
    /// <summary>
    /// The options dialog (ConfigurationBridge.InvokeConfigurationDialog) as its window drives it, without the window:
    /// the pages it lists, a page opened, changed and approved, and the dialog opened again.
    /// </summary>
    public class OptionsDialogTests : IDisposable
    {
        const string ReportsKey = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports";
        /// <summary>
        /// The existing Reports values as flattened pairs [name0, value0, name1, value1, …]. Null
        /// when the key did not exist.
        /// </summary>
        readonly string[] saved;
        readonly string folder = Path.Combine(Path.GetTempPath(), "Solbetia.Configuration.Tests-" + Guid.NewGuid().ToString("N"));

        public OptionsDialogTests()
        {
            Directory.CreateDirectory(folder);
            // Any settings file located through XDG_CONFIG_HOME lands in the temp folder instead
            // of the user's own.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ReportsKey))
                saved = key?.GetValueNames().SelectMany(n => new[] { n, (string)key.GetValue(n) }).ToArray();
        }

        public void Dispose()
        {
            // The test's values are deleted first. The saved pairs are then written back, two
            // array entries per value.
            Registry.CurrentUser.DeleteSubKeyTree(ReportsKey, false);
            if (saved != null)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ReportsKey))
                    for (int i = 0; i < saved.Length; i += 2) key.SetValue(saved[i], saved[i + 1]);
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        static ReportsViewModel OpenReports(MainWindowVm dialog)
        {
            // Selecting the page makes its content view model, which is cast to the Reports one.
            dialog.SelectedItem = dialog.OptionsMenueCollection.Single(i => i.Name == "Reports");
            return (ReportsViewModel)dialog.SelectedItem.ContentVM;
        }

        [Fact]
        public void ReportsPage_SavesOnOkAndShowsTheSavedChoicesNextTime()
        {
            var dialog = new MainWindowVm();
            // The ten top-level pages in order. Vendor Specific has two child pages.
            Assert.Equal(new[] { "Configuration", "Project Repository", "ChannelXpert", "Vendor Specific", "Drawing", "Edit Protocol",
                "Reports", "Solbetia Discovery", "Proxy Settings", "File Locations" }, dialog.OptionsMenueCollection.Select(i => i.Name));
            Assert.Equal(new[] { "Cisco", "Avaya" }, dialog.OptionsMenueCollection.Single(i => i.Name == "Vendor Specific").Children.Select(c => c.Name));

            ReportsViewModel reports = OpenReports(dialog);
            // ZeroItemsChecked is on by default.
            Assert.True(reports.ZeroItemsChecked);
            reports.ZeroItemsChecked = false;
            reports.CustomOrderChecked = true;
            // ApprovalExecute acts as OK. It returns true and saves the changed choices.
            Assert.True(dialog.ApprovalExecute());

            ReportsViewModel again = OpenReports(new MainWindowVm());
            Assert.False(again.ZeroItemsChecked);
            Assert.True(again.CustomOrderChecked);
            // A fresh dialog reads back both changes, and NAItemsChecked keeps its default.
            Assert.True(again.NAItemsChecked);
        }

        [Fact]
        public void VerifyNDEngine_ForcesTheNextGenEngineWhenTheLegacyOneIsNotAllowed()
        {
            var model = ConfigurationBridge.GetSolbetiaDiscoveryModel();
            model.IsLegacyEngineDefault = true;
            // Saves the legacy engine as the default, and reloading confirms it took.
            model.Save();
            Assert.True(ConfigurationBridge.GetSolbetiaDiscoveryModel().IsLegacyEngineDefault);

            int engine = 0;
            Assert.True(ConfigurationBridge.VerifyNDEngine(ref engine));

            // Legacy is not allowed, so VerifyNDEngine sets the engine to 2 and saves next-gen as
            // the default.
            Assert.Equal(2, engine);
            Assert.False(ConfigurationBridge.IsLegacyAllowed());
            Assert.True(ConfigurationBridge.GetSolbetiaDiscoveryModel().IsNextGenEngineDefault);
        }
    }
}
