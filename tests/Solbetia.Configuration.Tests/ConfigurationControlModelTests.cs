/*
 * Tests ConfigurationControlModel. Save must report failure when its validate-all key cannot be
 * written, checked through the host run from ReportsModelTests. Load must turn an Interactive Mode
 * value of 1 under the current user's Validate All key into a checked device validation option.
 * The registry test removes only what it added: the value alone if the key already existed, and
 * otherwise the whole key.
 */
using Microsoft.Win32;
using Solbetia.Configuration.Models;
using Xunit;

namespace Solbetia.Configuration.Tests
{
    public class ConfigurationControlModelTests
    {
        [Fact]
        public void Save_ReportsFailureWhenTheForceValidateSettingCannotBeWritten()
        {
            Assert.Contains("ConfigurationControlModel.Save returned False", ReportsModelTests.LoadAndSaveWithKeyUnwritable("validate all", "ConfigurationControlModel"));
        }

        // A user of an older version has Interactive Mode in the registry and no validation mode in the
        // XML preferences: Load moves the registry value into the device validation option.
        [Fact]
        public void Load_KeepsTheInteractiveModeMovedFromTheRegistry()
        {
            const string ValidateAll = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Validate All";
            bool existed;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ValidateAll))
                existed = key != null;
            // CreateSubKey opens the key if it is present or creates it, and the value is written
            // as the string 1.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ValidateAll))
                key.SetValue("Interactive Mode", "1");
            try
            {
                var model = new ConfigurationControlModel();
                Assert.True(model.Load());

                Assert.True(model.DeviceValidationChecked);
            }
            finally
            {
                if (existed)
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ValidateAll))
                        key.DeleteValue("Interactive Mode", false);
                else
                    Registry.CurrentUser.DeleteSubKeyTree(ValidateAll, false);
            }
        }
    }
}
