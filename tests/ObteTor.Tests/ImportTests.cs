using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Host;
using ObteTor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObteTor.Tests
{
    /// <summary>
    /// The equipment import as the host starts it (Invoker.Proceed on a device whose SCOPE takes the equipment):
    /// the dialog filled in and Import pressed, the rows read through the Excel stand-in, the devices attached in
    /// the host stand-in's project, the rows marked in the workbook. The library database sits beside the host, made from the shipped SQL.
    /// </summary>
    public class ImportTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ImportTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "obtetor-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> messages = new List<string>();
        private readonly HostProject project;

        public ImportTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            // The host makes its library database from the shipped Library.sql.
            File.Delete(Path.Combine(Dir, "Library.sqlite"));
            project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        /// <summary>Fills the file name in the import dialog and presses Import; notes and closes the message boxes.</summary>
        private void Drive(string file)
        {
            bool submitted = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                Form import = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmImport);
                if (box != null)
                {
                    // Mono's message box draws its text, kept in msgbox_text.
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (import != null && !submitted)
                {
                    submitted = true;
                    import.Controls["grpFile"].Controls["txtFile"].Text = file;
                    import.BeginInvoke((MethodInvoker)delegate { ((Button)import.Controls["btnImport"]).PerformClick(); });
                }
            };
            timer.Start();
            try { Job(); } finally { timer.Stop(); }
        }

        private Action Job = () => { };

        /// <summary>The column's texts below the title row.</summary>
        private static string[] Column(string file, int column)
        {
            // The import saves the sheet back under the file's own name, a CSV file's too, as a workbook.
            using (XLWorkbook book = new XLWorkbook(new MemoryStream(File.ReadAllBytes(file))))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                return Enumerable.Range(2, sheet.LastRowUsed().RowNumber() - 1).Select(r => sheet.Cell(r, column).GetString()).ToArray();
            }
        }

        private List<string> Scope()
        {
            HostDevice scope = project.FindDevice("Branch core").Sons.Single(d => d.Name == "SCOPE");
            return scope.GetSons(true).Select(d => d.Name + " x" + d.GetProperty(HostProperty.QuantityId)).ToList();
        }

        [Fact]
        public void AWorkbookOfEquipmentIsImportedUnderTheScopeAndItsRowsMarkedDone()
        {
            string file = Path.Combine(folder, "Equipment.xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                book.AddWorksheet("Equipment").Cell(1, 1).InsertData(new[]
                {
                    new object[] { "Status", "Description", "Item", "Vendor", "QUANTITY", "INDEX", "PARENT INDEX", "PATH", "NAME" },
                    new object[] { "", "", "C9300-24T", "Cisco", 1, 1, "", "Branch office", "Access" },
                    new object[] { "", "", "PWR-C1-715WAC", "", 2, "", 1, "", "" },
                    new object[] { "", "", "P19766-B21", "HPE", 3, 2, "", "Branch office", "Server" },
                    new object[] { "", "", "C9300-48T", "Cisco", 1, 3, "", "Branch office", "Distribution" },
                });
                book.SaveAs(file);
            }
            bool result = false;
            string errMsg = "";
            Job = () => result = Invoker.Proceed(1, ref errMsg);

            Drive(file);

            Assert.True(result);
            Assert.Equal(new[] { "Import completed successfully." }, messages);
            Assert.Equal(new[] { "Access x1", "Distribution x1", "Power supply 715W x2", "Server x3" }, Scope().OrderBy(n => n));
            Assert.Equal(new[] { "Done", "Done", "Done", "Done" }, Column(file, 1));
        }

        [Fact]
        public void ARowErrorInvalidatesItsConfigurationAndAnImportNotKeptIsRejected()
        {
            // A CSV file is first made a workbook in the application data folder. A quantity that is no number and
            // a child row with a drawing path of its own are errors; the child's error invalidates its parent's
            // configuration, parent and children; the other rows still come in.
            string file = Path.Combine(folder, "Equipment.csv");
            File.WriteAllLines(file, File.ReadAllLines(Path.Combine(Dir, "Equipment.csv"))
                .Select(l => l.Replace("ISR4331/K9,Cisco,1,", "ISR4331/K9,Cisco,one,"))
                .Concat(new[] { ",,GLC-TE,Cisco,1,,1,,Branch office," }));
            bool result = true;
            string errMsg = "";
            Job = () => result = Invoker.Proceed(1, ref errMsg);

            Drive(file);

            // The question is closed without a Yes: the import is not kept.
            Assert.False(result);
            Assert.Single(messages, m => m.StartsWith("There were 2 errors in the import"));
            Assert.True(File.Exists(Path.Combine(folder, "Solbetia\\DesignXpert", "ImportEquipment", "Equipment.xls")));
            Assert.Equal(new[] { "Error", "Error", "Error", "", "Error" }, Column(file, 1));
            string invalid = "The configuration is invalid: another row of it has an error.";
            Assert.Equal(new[] { invalid, invalid, "The quantity must be a whole number.", "",
                "The path of the parent device will be used for all of the children devices. The paths entered for the children devices will be ignored." },
                Column(file, 2));
            Assert.Equal(new[] { "Server x1" }, Scope());
        }

        /// <summary>
        /// Host Branch.xml call ObteTor.dll ObteTor.Invoker Proceed 1 "": an import with an error, not kept (the question
        /// closed without a Yes), answers False, and the host undoes the devices it attached.
        /// </summary>
        [Fact]
        public void AnImportNotKeptLeavesTheHostsProjectAsBefore()
        {
            string file = Path.Combine(folder, "Equipment.csv");
            File.WriteAllLines(file, File.ReadAllLines(Path.Combine(Dir, "Equipment.csv")).Select(l => l.Replace("ISR4331/K9,Cisco,1,", "ISR4331/K9,Cisco,one,")));
            Job = () => Assert.Equal(0, Program.Main(new[] { Path.Combine(Dir, "Branch.xml"), "call", typeof(Invoker).Assembly.Location, "ObteTor.Invoker", "Proceed", "1", "" }));

            Drive(file);

            Assert.Single(messages, m => m.StartsWith("There was 1 error in the import"));
            Assert.Equal(new[] { "Branch core", "SCOPE" }, NativeHost.Project.Devices.Select(d => d.Name));
        }

        [Fact]
        public void AWorkbookOfUserDefinedDevicesIsCheckedAndHandedToTheHost()
        {
            string file = Path.Combine(folder, "Devices.xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                book.AddWorksheet("Devices").Cell(1, 1).InsertData(new[]
                {
                    new object[] { "DeviceName", "Description" },
                    new object[] { "Patch panel 24", "24-port patch panel" },
                    new object[] { "Cable tray", "Overhead tray, 2 m" },
                });
                book.SaveAs(file);
            }
            string path = null, overrides = null;
            bool result = false;
            Job = () => result = Invoker.ImportUserDefinedDevices(out path, out overrides);

            Drive(file);

            Assert.True(result);
            Assert.Equal(file, path);
            Assert.Equal("False", overrides);
            Assert.Empty(messages);
        }
    }
}
