using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Solbetia.ReportScopeDialog;
using Solbetia.WpfControls.Model;
using Xunit;

namespace Solbetia.WpfControls.Tests
{
    public class ReplaceMatrixBridgeTests
    {
        // The BOM analyser's data for devices the caller already selected: the callback it is handed is
        // not left behind for the replacement and history dialogs opened later, which take their own.
        [Fact]
        public void BomAnalyzerDataLeavesNoCallbackForLaterReplaceDialogs()
        {
            FieldInfo handler = typeof(ReplaceMatrixBridge).GetField("EventReplaceDevices", BindingFlags.NonPublic | BindingFlags.Static);
            var device = (DeviceData)FormatterServices.GetUninitializedObject(typeof(DeviceData));
            try
            {
                var devices = ReplaceMatrixBridge.CreateBomAnalyzerData(1, "Campus", new ScopeData(), new List<DeviceData> { device },
                    "Data Source=Campus.db", "Data Source=Library.db", 1, -1, null, false, map => true);

                Assert.Equal(new[] { device }, devices);
                Assert.Null(handler.GetValue(null));
            }
            finally
            {
                handler.SetValue(null, null);
            }
        }
    }
}
