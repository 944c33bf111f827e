/*
 * Runs the host program's Main on Branch.xml with the find and results panes, while a UserScript
 * works through the windows as they appear. It opens advanced find, enters two criteria, runs
 * them, saves the query as "PoE 1U" and closes the form. It then runs a plain find by catalogue
 * number, and finally runs the saved query again from the saved-queries list. Each step appends
 * what it saw to found, and the test compares the four entries and checks that the saved query
 * file exists. A lambda that returns false is treated as not done yet, and the waits counter
 * bounds the polling steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Infragistics.Win.UltraWinGrid;
using SoldaLin.Find;
using Xunit;

namespace SoldaLin.Tests
{
    /// <summary>
    /// Advanced find in the library, opened from the host's find pane (beside its results pane) on
    /// the Branch project: a query on two attributes of the library's items, saved, then run again
    /// from the saved queries.
    /// </summary>
    public class AdvancedFindTests : IDisposable
    {
        /// <summary>
        /// The test assembly's folder, which holds Branch.xml and SoldaLin.dll passed to Main.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(AdvancedFindTests).Assembly.Location);
        private readonly string config = Path.Combine(Path.GetTempPath(), "soldalin-find-" + Guid.NewGuid().ToString("N"));

        public AdvancedFindTests()
        {
            // Set per test instance before Main runs, so the configuration location read by the
            // program is this instance's own temporary folder, which Dispose deletes.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        public void Dispose()
        {
            // DirectoryNotFoundException, raised if the program never created the folder, is an
            // IOException and is swallowed along with other IO failures.
            try { Directory.Delete(config, true); } catch (IOException) { }
        }

        /// <summary>
        /// Makes the row active before writing its cells, then fills one query row's five columns.
        /// Logic is null for the first row, which has no earlier criterion to join.
        /// </summary>
        private static void Criterion(UltraGrid grid, UltraGridRow row, string logic, string group, string attr, string op, string value)
        {
            grid.ActiveRow = row;
            if (logic != null) row.Cells["Logical Operator"].Value = logic;
            row.Cells["Group"].Value = group;
            row.Cells["Attribute name"].Value = attr;
            row.Cells["Operator"].Value = op;
            row.Cells["Default value"].Value = value;
        }

        [Fact]
        public void AQueryOnTwoAttributesFindsTheItemsIsSavedAndRunAgain()
        {
            List<string> found = new List<string>();
            FindCtrl find = null;
            ResultsGridCtrl results = null;
            int waits = 0;
            using (UserScript user = new UserScript(
                top =>
                {
                    // Any top window other than the host pane frame returns false, so this step
                    // waits until the frame is up.
                    if (top == null || top != HostPaneFrame.Window) return false;
                    find = HostJobs.Find<FindCtrl>(top);
                    results = HostJobs.Find<ResultsGridCtrl>(top);
                    Button adv = HostJobs.Find<FindAdvancedButtonsCtrl>(HostJobs.Find<FindInLibrary>(find)).AdvancedButton;
                    UserScript.Post(adv);
                    return true;
                },
                UserScript.On<AdvancedFindForm>(form =>
                {
                    UltraGrid grid = HostJobs.Find<UltraGrid>(HostJobs.Find<QueryGridCtrl>(form));
                    // The first criterion fills the grid's existing last row; the second goes into
                    // a row added to band 0 and is joined with AND.
                    Criterion(grid, grid.Rows[grid.Rows.Count - 1], null, "Physical", "Form Factor", "=", "1U");
                    Criterion(grid, grid.DisplayLayout.Bands[0].AddNew(), "AND", "Power", "PoE", "=", "Yes");
                    UserScript.Post(HostJobs.Find<Button>(form, "buttonFind"));
                }),
                top =>
                {
                    List<string> rows = HostJobs.Shown(results);
                    // While no rows are shown this returns false, for up to 30 calls. After that
                    // it records whatever is shown, so a search that finds nothing yields an empty
                    // entry instead of waiting forever.
                    if (rows.Count == 0 && ++waits < 30) return false;
                    found.Add(string.Join("; ", rows));
                    return true;
                },
                UserScript.On<AdvancedFindForm>(form =>
                {
                    ToolStripItem save = HostJobs.Find<ToolStrip>(form).Items["toolStripButtonSave"];
                    // BeginInvoke queues the click on the form's message loop, so the save dialog
                    // opens after this handler has returned.
                    form.BeginInvoke((MethodInvoker)save.PerformClick);
                }),
                UserScript.On<SaveQueryForm>(form =>
                {
                    HostJobs.Find<TextBox>(form, "textBoxQueryName").Text = "PoE 1U";
                    UserScript.Post(HostJobs.Find<Button>(form, "buttonSave"));
                }),
                UserScript.On<AdvancedFindForm>(form => form.Close()),
                top =>
                {
                    if (top != HostPaneFrame.Window) return false;
                    FindInLibrary lib = HostJobs.Find<FindInLibrary>(find);
                    // A plain find for "P19766" gives the second expected entry, the server row.
                    // It is recorded at once, without polling.
                    HostJobs.Find<FindWhatCtrl>(lib).comboBoxFindWhat.Text = "P19766";
                    HostJobs.Find<FindAdvancedButtonsCtrl>(lib).buttonFind.PerformClick();
                    found.Add(string.Join("; ", HostJobs.Shown(results)));
                    TabControl tabs = HostJobs.Find<TabControl>(find);
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => HostJobs.Find<HistoryCtrl>(p) != null);
                    UserQueriesList saved = HostJobs.Find<UserQueriesList>(find, "queriesListLibrary");
                    ListView list = HostJobs.Find<ListView>(saved);
                    // The saved-queries list's item texts become the third entry, expected to be
                    // just "PoE 1U".
                    found.Add(string.Join("; ", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
                    list.Items[0].Selected = true;
                    UserScript.Post(HostJobs.Find<Button>(saved, "buttonRun"));
                    // Reset so the final polling step gets its own 30 tries.
                    waits = 0;
                    return true;
                },
                top =>
                {
                    List<string> rows = HostJobs.Shown(results);
                    // Waits for at least two rows, the two switches the query matched before, then
                    // closes the frame so Main returns 0.
                    if (rows.Count < 2 && ++waits < 30) return false;
                    found.Add(string.Join("; ", rows));
                    top.Close();
                    return true;
                }))
            {
                Assert.Equal(0, Program.Main(new[] { Path.Combine(Dir, "Branch.xml"), "object", Path.Combine(Dir, "SoldaLin.dll"), "SoldaLin.Find.FindCtrl", "+", "SoldaLin.Find.ResultsGridCtrl", "TabID=1" }));
                Assert.Equal(new[] { "C9300-48T Catalyst 9300 48-port switch; EX4300-24T EX4300 24-port switch", "P19766-B21 ProLiant DL360 server", "PoE 1U",
                    "C9300-48T Catalyst 9300 48-port switch; EX4300-24T EX4300 24-port switch" }, found);
                Assert.True(File.Exists(Path.Combine(Solbetia.RoamingProfilesConfigurator.RoamingModel.UserDefinedQueriesPath, "Library", "PoE 1U.pxf")));
            }
        }
    }
}
