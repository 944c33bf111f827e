using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EADAPI;
using Host;
using Xunit;

namespace EADGUI.Tests
{
    /// <summary>
    /// The quick-view reports: under the host (DX), with a discovery file open, the window offers its Reports tab,
    /// listing the reports of the ReportsConfiguration.xml shipped beside the program.
    /// </summary>
    public class ReportsTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheReportsTabListsTheShippedReport()
        {
            string dir = Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"))).FullName, error = "";
            NativeHost.Open(HostProject.Load(Path.Combine(dir, "Campus.xml"), DeviceLibrary.LoadDefault()));
            try
            {
                Assert.True(EADEngine.CurrentEngine.OpenEADFile(Path.Combine(folder, "office.ndr"), true, ref error), error);
                using (var main = new Main(null))
                {
                    main.Show();
                    Application.DoEvents();
                    var button = Field<ToolStripButton>(main, "reportsToolStripButton");
                    Assert.True(button.Visible && button.Enabled);
                    button.PerformClick();
                    Application.DoEvents();
                    var reports = Field<NDReportsTab>(main, "_reportsControl");
                    Assert.True(reports.Visible);
                    var list = Field<ComboBox>(reports, "comboBoxReports");
                    Assert.Equal(new[] { "Cisco Online EoX Report" }, list.Items.Cast<ReportData>().Select(r => r.ReportName));
                    main.Close();
                }
            }
            finally
            {
                EADEngine.CurrentEngine.CloseEADFile();
                NativeHost.Close();
                Directory.Delete(folder, true);
            }
        }
    }
}
