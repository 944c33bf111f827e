using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Microsoft.Win32;
using PriceListSelection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImportPricelist.Tests
{
    /// <summary>
    /// A user's price list imported as the host starts it (Mediator.InvokeImport, the Import Price List
    /// dialog) into a report database in a temp folder.
    /// </summary>
    public class ImportPricelistTests : IDisposable
    {
        private const string InstallKey = "SOFTWARE\\SolbeTia\\Solbetia DesignXpert";
        private static readonly string Dir = Path.GetDirectoryName(typeof(ImportPricelistTests).Assembly.Location);
        // One folder for the whole run: the host's import manager stays bound to the first database path.
        private static readonly string folder = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));
        private readonly object installPath;
        private readonly List<string> messages = new List<string>();
        private string Db => Path.Combine(folder, "report.mdb");
        private string Xml => Path.Combine(folder, "pl.xml");

        public ImportPricelistTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            MakeDb("Library.sql", Path.Combine(Dir, "Library.sqlite"));
            MakeDb("Report.sql", Db);
            // The dialog takes its example files from the install folder the registry names.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallKey))
            {
                installPath = key.GetValue("Path");
                key.SetValue("Path", folder);
            }
            Assert.True(Mediator.InitPricelistSettings(Db, Xml));
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallKey))
            {
                if (installPath == null) key.DeleteValue("Path", false); else key.SetValue("Path", installPath);
            }
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        private static void MakeDb(string script, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + path))
            using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(Dir, script)), c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private List<string> Rows(string sql)
        {
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + Db))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, c))
            {
                c.Open();
                List<string> rows = new List<string>();
                using (SQLiteDataReader r = cmd.ExecuteReader())
                    while (r.Read()) rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToString(r[i], System.Globalization.CultureInfo.InvariantCulture))));
                return rows;
            }
        }

        /// <summary>Fills in the dialog (a customized list, cleaning the old one) and presses OK; closes the message boxes it shows.</summary>
        private bool Import(string file)
        {
            bool submitted = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                Form import = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmImport");
                if (box != null)
                {
                    messages.Add(box.Text);
                    box.Close();
                }
                else if (import != null && !submitted)
                {
                    submitted = true;
                    ((RadioButton)import.Controls["radioButtonCustomizedPl"]).Checked = true;
                    ((RadioButton)import.Controls["groupBoxCustomizedPl"].Controls["radioButtonCleanExistingPl"]).Checked = true;
                    import.Controls["groupBoxPath"].Controls["textBoxPath"].Text = file;
                    // Clicked from the dialog's own loop, so that this timer closes the message boxes the click shows.
                    import.BeginInvoke((MethodInvoker)delegate
                    {
                        ((Button)import.Controls["buttonOk"]).PerformClick();
                        if (!import.IsDisposed) ((Button)import.Controls["buttonCancel"]).PerformClick();
                    });
                }
            };
            timer.Start();
            bool result = Mediator.InvokeImport(Db, Xml, false);
            timer.Stop();
            return result;
        }

        [Fact]
        public void AnExcelPriceListGoesThroughAccessExcelSqlThatTheSQLiteDatabaseCannotRun()
        {
            string file = Path.Combine(folder, "Branch 2024.xlsx");
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.AddWorksheet("Sheet1");
                sheet.Cell(1, 1).InsertData(new[]
                {
                    new object[] { "CatalogNumber", "UserCataLogNumber", "UserDescription", "UserPrice" },
                    new object[] { " IPO-500 ", "B-1", "IP Office 500", 1399.5 },
                    new object[] { "J179", "B-2", "IP phone", 210 },
                    new object[] { "DS-64", "", "Expansion module", 380.25 },
                });
                workbook.SaveAs(file);
            }

            // The rows are read by Access's Excel driver ([Excel 8.0;DATABASE=...].[Sheet1$]), which the
            // SQLite report database lacks: the import is reported and no row arrives.
            Assert.True(Import(file));

            Assert.Empty(Rows("SELECT * FROM UserPl"));
            Assert.DoesNotContain("<PricelistDescription>Branch 2024</PricelistDescription>", File.ReadAllText(Xml));
            Assert.Equal(new[] { "Import Price List" }, messages);
        }

        [Fact]
        public void AMissingFileIsReportedAndNothingIsImported()
        {
            // Cancel after the message ends the dialog; the host is told it went well.
            Assert.True(Import(Path.Combine(folder, "missing.xlsx")));

            Assert.Equal(new[] { "Import Price List" }, messages);
            Assert.Equal(new[] { "IPO-500||IP Office 500|1450|Avaya (formerly Nortel products)|1|-5001" }, Rows("SELECT * FROM UserPl"));
        }
    }
}
