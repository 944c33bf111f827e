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
    /// The quick-view reports under the host (Host Office.xml call EADGUI.exe EADGUI.Program Invoke ""): the host
    /// opens the project's discovery file and hands the window its CCW credentials, so the window offers its Reports
    /// tab, listing the reports of the ReportsConfiguration.xml shipped beside the program, and Preview gets past the
    /// credentials to the report's query on the NDR (OleDb, which Mono lacks: the window's own error).
    /// </summary>
    public class ReportsTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void UnderTheHostTheReportsTabListsTheShippedReportAndPreviewRunsItsQuery()
        {
            string dir = Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location);
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"))).FullName;
            File.Copy(Path.Combine(dir, "Office.xml"), Path.Combine(folder, "Office.xml"));
            string[] reports = null;
            string message = null;
            Timer user = new Timer { Interval = 200 };
            user.Tick += (s, e) =>
            {
                Main main = Application.OpenForms.OfType<Main>().FirstOrDefault(f => f.Visible);
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    // Mono's message box draws its text, kept in msgbox_text.
                    message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
                else if (main != null && message != null)
                    main.Close();
                else if (main != null && reports == null)
                {
                    var button = Field<ToolStripButton>(main, "reportsToolStripButton");
                    Assert.True(button.Visible && button.Enabled);
                    button.PerformClick();
                    var tab = Field<NDReportsTab>(main, "_reportsControl");
                    reports = Field<ComboBox>(tab, "comboBoxReports").Items.Cast<ReportData>().Select(r => r.ReportName).ToArray();
                    main.BeginInvoke((MethodInvoker)delegate { tab.GetType().GetMethod("btnPreviewReport_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { null, EventArgs.Empty }); });
                }
            };
            user.Start();
            try
            {
                Assert.Equal(0, Host.Program.Main(new[] { Path.Combine(folder, "Office.xml"), "call", typeof(Main).Assembly.Location, "EADGUI.Program", "Invoke", "" }));
            }
            finally
            {
                user.Dispose();
                EADEngine.CurrentEngine.CloseEADFile();
                NativeHost.Close();
            }
            Assert.True(File.Exists(Path.Combine(folder, "Office.ndr")));
            Directory.Delete(folder, true);
            Assert.Equal(new[] { "Cisco Online EoX Report" }, reports);
            Assert.Equal("Error occured during the report generation process.", message);
        }
    }
}
