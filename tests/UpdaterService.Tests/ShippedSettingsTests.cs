using System;
using System.IO;
using System.Linq;
using UpdaterUtils;
using Xunit;

namespace UpdaterService.Tests
{
    public class ShippedSettingsTests
    {
        /// <summary>The UpdaterConfig.xml 137 ships beside the service, read as the service reads it: the DDS URLs on the README's DDS stand-in.</summary>
        [Fact]
        public void TheShippedSettingsNameTheDdsStandIn()
        {
            XmlConfig shipped = XmlConfig.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shipped", "UpdaterConfig.xml"));
            Assert.Equal(new[]
            {
                "DDS_GetUpdateUrl=http://127.0.0.1:47301/distributor/api/v1/get-dx-updates",
                "DDS_GetAvailbaleCrsUrl=http://127.0.0.1:47301/distributor/api/v1/get-plugin-packages",
                "ValidateRegistrationURL=http://127.0.0.1:47301/services/updateV4/updateserver.aspx"
            }, shipped.categories.Single(c => c.name == "Updater").parameters.Select(p => p.name + "=" + p.value));
        }
    }
}
