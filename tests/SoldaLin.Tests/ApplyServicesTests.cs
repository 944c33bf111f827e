/*
 * Runs the host's Main with the services verb on Office.xml while one UserScript step works the
 * apply services dialog. The step reads the dialog's device tree and hardware level list, picks
 * 8x5xNBD for one year, applies it with the recursive box checked and posts OK. Console output is
 * captured in a StringWriter and split into trimmed lines. The test then checks for the
 * dialog-result line and for each device's report line.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SoldaLin.Tests
{
    /// <summary>
    /// Apply services as the host opens it (Host Office.xml services SoldaLin.dll 0): the host hands the
    /// service manager its levels, the dialog lists them and the project's devices; the user picks the
    /// 8x5xNBD hardware level for a year, applies it to the whole project and presses OK.
    /// </summary>
    public class ApplyServicesTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ApplyServicesTests).Assembly.Location);

        [Fact]
        public void TheHostsLevelsAreOfferedAndOneIsAppliedToTheProjectsDevices()
        {
            string[] levels = null, devices = null;
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            using (new UserScript(
                UserScript.On<ApplyServicesForm>(f =>
                {
                    // The devices are the tree's third level: the texts of the grandchildren of
                    // its root nodes.
                    devices = HostJobs.All<TreeView>(f).Single().Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                        .SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
                    ComboBox level = HostJobs.Find<ComboBox>(f, "comboBoxHWSL");
                    levels = level.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    // Items are matched through ToString, so the level is picked by its displayed
                    // text.
                    level.SelectedItem = level.Items.Cast<object>().First(i => i.ToString() == "8x5xNBD");
                    HostJobs.Find<ComboBox>(f, "comboBoxHWPSel").SelectedItem = "1 year";
                    HostJobs.Find<CheckBox>(f, "checkBoxRecursive").Checked = true;
                    HostJobs.Find<Button>(f, "buttonApplyServices").PerformClick();
                    UserScript.Post(HostJobs.Find<Button>(f, "buttonOK"));
                })))
            {
                try
                {
                    Assert.Equal(0, Host.Program.Main(new[] { Path.Combine(Dir, "Office.xml"), "services", Path.Combine(Dir, "SoldaLin.dll"), "0" }));
                }
                finally
                {
                    // Restored in finally, so an exception from Main still leaves Console.Out on
                    // the real console for later tests.
                    Console.SetOut(console);
                }
            }
            Assert.Equal(new[] { "None", "8x5xNBD", "24x7x4", "24x7x4 onsite" }, levels);
            Assert.Equal(new[] { "Core 1", "Access 1", "Edge", "Server 1" }, devices);
            string[] lines = output.ToString().Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Contains("Apply services: OK", lines);
            // The level chosen as 8x5xNBD is reported under its service-level constant name, with
            // software left at none.
            Assert.Contains("Core 1: hardware CISCO_SERVICE_LEVEL_SNT for 1 year, software none", lines);
            Assert.Contains("Server 1: hardware CISCO_SERVICE_LEVEL_SNT for 1 year, software none", lines);
        }
    }
}
