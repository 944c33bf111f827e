/*
 * Runs the host's equipment import end to end on a workbook whose real header is its second row,
 * under a first row that repeats "Item". The constructor gives each case a fresh temp folder as
 * XDG_CONFIG_HOME, loads Branch.xml and opens it in NativeHost. The case writes the workbook and
 * starts a WinForms timer. It then blocks in Invoker.Proceed, while the timer fills in and submits
 * the import dialog and records and closes each message box. It ends by checking the result, the
 * one message and the devices created under SCOPE.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Host;
using Xunit;

namespace ObteTor.Tests
{
    /// <summary>The equipment import as in ImportTests, on a sheet whose title row is not its first row.</summary>
    public class ObteTorTests : IDisposable
    {
        /// <summary>
        /// Folder of the test assembly, where Branch.xml and Library.sqlite are looked up.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(ObteTorTests).Assembly.Location);
        /// <summary>
        /// A new folder for each case, so no state from one case reaches the next.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "obtetor-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Text of every message box the timer closes, in the order the boxes appeared.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        private readonly HostProject project;

        public ObteTorTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // Removes any library database left beside the assembly, so the project loads without
            // one from an earlier run.
            File.Delete(Path.Combine(Dir, "Library.sqlite"));
            project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            // Closes pooled SQLite connections first, so no pooled connection keeps a file open
            // when the folder is deleted.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ATitleRowBelowARowRepeatingAHeaderIsFound()
        {
            string file = Path.Combine(folder, "Equipment.xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                // Row 1 repeats "Item" in two columns, and row 2 holds the nine real titles. Rows
                // 3 and 4 are two devices with indexes 1 and 2, no parent index and the same path.
                book.AddWorksheet("Equipment").Cell(1, 1).InsertData(new[]
                {
                    new object[] { "Item", "Item", "", "", "", "", "", "", "" },
                    new object[] { "Status", "Description", "Item", "Vendor", "QUANTITY", "INDEX", "PARENT INDEX", "PATH", "NAME" },
                    new object[] { "", "", "C9300-24T", "Cisco", 1, 1, "", "Branch office", "Access" },
                    new object[] { "", "", "P19766-B21", "HPE", 3, 2, "", "Branch office", "Server" },
                });
                book.SaveAs(file);
            }
            bool result = false;
            string errMsg = "";
            bool submitted = false;
            int waited = 0;
            // A WinForms timer ticks on this thread, so its handler only runs while
            // Invoker.Proceed pumps messages, that is, while its dialogs are open.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Message boxes are found by type name and their text is read from a private field
                // by reflection. Boxes are handled before the import dialog, so a box shown over
                // the dialog is closed first.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                Form import = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmImport);
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (import != null && !submitted)
                {
                    // Set before the click, so the file is entered and Import pressed only once.
                    // The click is posted with BeginInvoke so it runs after this tick returns.
                    // After that, each tick that still finds the dialog open counts up, and the
                    // dialog is closed after more than ten such ticks (over about two seconds at
                    // 200 ms).
                    submitted = true;
                    import.Controls["grpFile"].Controls["txtFile"].Text = file;
                    import.BeginInvoke((MethodInvoker)delegate { ((Button)import.Controls["btnImport"]).PerformClick(); });
                }
                else if (import != null && ++waited > 10)
                    import.Close(); // the sheet was refused: the user leaves the dialog
            };
            timer.Start();
            // The timer is stopped even if Proceed throws, so no tick runs after the case ends.
            try { result = Invoker.Proceed(1, ref errMsg); } finally { timer.Stop(); }

            Assert.True(result);
            // Exactly one box was shown, and it was the success message.
            Assert.Equal(new[] { "Import completed successfully." }, messages);
            HostDevice scope = project.FindDevice("Branch core").Sons.Single(d => d.Name == "SCOPE");
            // Sorted by name because only the set of devices matters, not the order GetSons
            // returns them in.
            Assert.Equal(new[] { "Access", "Server" }, scope.GetSons(true).Select(d => d.Name).OrderBy(n => n));
        }
    }
}
