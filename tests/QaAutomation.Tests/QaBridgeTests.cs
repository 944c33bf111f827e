/*
 * Opens the Advisor.xml project in the host and its main window, then drives the QA window
 * (QaBridge) and QaAutomationHelper against them. The cases check four things: menu commands are
 * only posted and run when the main window dispatches, unknown paths and commands after exit run
 * nothing, tabs and grids are listed and selected, and the value buttons do nothing when no tab is
 * selected. Each case loads the project afresh and opens a new main window. The host and the
 * window are shared by the whole process, so the cases run one at a time.
 */
using System.IO;
using Host;
using NnetGEventSink;
using QaAutomation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QaAutomation.Tests
{
    /// <summary>
    /// The QA window over the host stand-in (Advisor.xml), as the host shows it (Host ... object
    /// QaAutomation.dll QaAutomation.QaBridge Create); needs a display (Xvfb).
    /// </summary>
    public class QaBridgeTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(QaBridgeTests).Assembly.Location);

        /// <summary>
        /// Loads a fresh project each time, so commands or selections from one case do not carry
        /// over.
        /// </summary>
        private static HostMainWindow OpenHost()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Advisor.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return HostMainWindow.Open(project);
        }

        /// <summary>The command is only posted: the main window runs it in its next loop turn.</summary>
        [Fact]
        public void TheWindowPostsAMenuCommandThatTheMainWindowRunsLater()
        {
            HostMainWindow main = OpenHost();
            using (var bridge = new QaBridge())
            {
                bridge.Create();
                // The ampersand marks an accelerator; the executed path recorded later has it
                // removed.
                Assert.True(bridge.ExecuteMenuCommand("Reports\\&Print Report"));
                Assert.True(bridge.ExecuteMenuCommand("Home\\Requests\\Edit Request"));
                Assert.Empty(main.ExecutedCommands);

                // DispatchMessages returns the number of commands it ran, here the two just
                // posted.
                Assert.Equal(2, main.DispatchMessages());
                Assert.Equal(new[] { "Reports\\Print Report", "Home\\Requests\\Edit Request" }, main.ExecutedCommands);
            }
        }

        [Fact]
        public void UnknownPathsRunNothingAndAfterExitNothingIsPosted()
        {
            HostMainWindow main = OpenHost();
            using (var bridge = new QaBridge())
            {
                // An unknown path is still accepted but runs nothing, and this case does not call
                // Create before posting. Once File\Exit has run, the main window is closed and
                // later posts return false, both before and after HostMainWindow.Close.
                Assert.True(bridge.ExecuteMenuCommand("Tools\\Defragment"));
                Assert.True(bridge.ExecuteMenuCommand("File\\Exit"));
                main.DispatchMessages();
                Assert.Equal(new[] { "File\\Exit" }, main.ExecutedCommands);
                Assert.True(main.Closed);
                Assert.False(bridge.ExecuteMenuCommand("File\\Save"));

                HostMainWindow.Close();
                Assert.False(bridge.ExecuteMenuCommand("File\\Save"));
            }
        }

        [Fact]
        public void AdvisorTabsListTheFormsTabsWithTheirTablesAndSelectByName()
        {
            HostMainWindow main = OpenHost();
            var helper = new QaAutomationHelper();
            IDxAdvisorNodes tabs = helper.AdvisorTabs;

            // The second tab is the selected one because Advisor.xml marks it with
            // Selected="true".
            Assert.Equal(new[] { "Solutions", "MPLS VPN Port Configs" }, new[] { tabs[0].Name, tabs[1].Name });
            Assert.Same(tabs[1], tabs.Selected);
            Assert.Single(tabs[0].Grids);   // the date field is no grid
            // The second tab has two grids, with 3 and 2 rows; the second is an enhanced table.
            Assert.Equal(new[] { 3, 2 }, new[] { tabs[1].Grids[0].Rows, tabs[1].Grids[1].Rows });
            Assert.Equal(AdvisorFieldType.EnhancedTable, tabs[1].Grids[1].Type);

            Assert.True(tabs.Select(tabs[0]));
            Assert.Equal("Solutions", main.Form.SelectedTab.Name);
            Assert.False(helper.SelectAdvisorTab("No such tab"));
            // FindControl returns a non-zero handle only for a field that exists on the form.
            Assert.NotEqual(System.IntPtr.Zero, helper.FindControl("ContainerView", "Port_Map"));
            Assert.Equal(System.IntPtr.Zero, helper.FindControl("ContainerView", "No_Such_Field"));
            Assert.Equal(new System.IntPtr(main.Form.Find("Port_Map").Find("BottomTable").Handle), helper.GetEnhancedFieldBottomTable("Port_Map"));
        }

        [Fact]
        public void GetSetAndDropDownDoNothingWhenNoTabIsSelected()
        {
            // A copy of Advisor.xml with every Selected="true" attribute removed, so the project
            // opens with no tab selected.
            string file = Path.Combine(Path.GetTempPath(), "NoTabSelected-" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, File.ReadAllText(Path.Combine(Dir, "Advisor.xml")).Replace(" Selected=\"true\"", ""));
            HostProject project = HostProject.Load(file, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostMainWindow.Open(project);
            using (var bridge = new QaBridge())
            {
                bridge.Create();
                // Each button is clicked with no selected tab; the case passes if none of the
                // clicks throws and Selected stays null.
                foreach (string button in new[] { "buttGetVal", "buttSetVal", "buttonGetDpopDownCont" })
                    ((System.Windows.Forms.Button)bridge.Controls.Find(button, true)[0]).PerformClick();
                Assert.Null(new QaAutomationHelper().AdvisorTabs.Selected);
            }
            File.Delete(file);
        }
    }
}
