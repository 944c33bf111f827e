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
    }
}
