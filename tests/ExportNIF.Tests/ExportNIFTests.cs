/*
 * Runs the NIF export program against Office.xml and imports the result into a new project with
 * the ImportNIF program. It then compares the drawings, devices, links and texts of both projects.
 * Run answers each program's file dialog from an Application.Idle handler and captures its console
 * output. Each test works in its own temporary folder, which also holds the roaming configuration.
 * The projects to read and write are named through the NETEDIT_PROJECT environment variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ExportNIF;
using Host;
using ImportNIF;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExportNIF.Tests
{
    public class ExportNIFTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder per test instance keeps the exported files apart; Dispose deletes
        /// it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ExportNIF.Tests." + Guid.NewGuid().ToString("N"));
        private readonly string office = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office.xml");

        public ExportNIFTests()
        {
            Directory.CreateDirectory(dir);
            // Because ApplicationData follows XDG_CONFIG_HOME on Unix, the error log and other
            // settings land in this folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "roaming"));
            Environment.SetEnvironmentVariable("NETEDIT_PROJECT", office);
            // gSilent is set so the programs run in silent mode.
            mUtils.gSilent = true;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // ImportNIF's picture file, joined to the temporary folder with Windows separators.
            File.Delete(Path.GetTempPath() + @"\NIFPictures\temp.emf");
        }

        // mUtils.ErrorMsgLog writes to the roaming folder joined with Windows separators.
        private static string ErrorLog()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\Errors.Txt";
            // A missing log reads as empty, so Contains checks fail instead of throwing.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Runs a program's start, typing the file into its dialog and pressing its button; gives its output.</summary>
        private static string Run(Action main, string file, string button)
        {
            EventHandler pick = null;
            pick = (s, e) =>
            {
                // The dialog is recognized as the visible form that contains a txtFileName
                // control, wherever it is nested.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Controls.Find("txtFileName", true).Any());
                if (dialog == null) return;
                // The handler removes itself before acting, so the dialog is answered once only.
                Application.Idle -= pick;
                dialog.Controls.Find("txtFileName", true)[0].Text = file;
                ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
                // If pressing the button leaves the dialog open, it is closed so that main can
                // return.
                if (dialog.Visible) dialog.Close();
            };
            Application.Idle += pick;
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(output);
            try { main(); }
            finally { Console.SetOut(stdout); Application.Idle -= pick; }
            return output.ToString();
        }

        private static IEnumerable<string> Drawings(string project)
        {
            HostProject p = HostProject.Load(project, DeviceLibrary.LoadDefault());
            // The Parent attributes are matched to p.Drawings by position. A drawing with no
            // Parent gives null, which concatenates as empty, as in "(in )".
            var parents = XDocument.Load(project).Root.Elements("Drawing").Select(x => (string)x.Attribute("Parent")).ToList();
            // Only links whose two ends are both sons of the drawing's root are listed for that
            // drawing.
            return p.Drawings.Select((d, i) => d.Name + " (in " + parents[i] + "): " + string.Join(", ", d.Root.Sons.Select(s => s.Entry.CatalogNumber))
                + "; links " + string.Join(", ", p.Links.Where(l => d.Root.Sons.Contains(l.From.Device) && d.Root.Sons.Contains(l.To.Device))
                    .Select(l => l.From.Device.Entry.CatalogNumber + "-" + l.To.Device.Entry.CatalogNumber)));
        }

        [Fact]
        public void ExportToNif_ThenImport_GivesBackTheDrawingsDevicesLinksAndLabels()
        {
            string nif = Path.Combine(dir, "Office.nif"), copy = Path.Combine(dir, "Copy.xml");
            string output = Run(mExport.Main, nif, "Export");
            Assert.Contains("Exporting Office (2 drawings: Floor 1 5 shapes, Floor 2 4 shapes) to " + nif, output);
            Assert.Contains("Export finished: 7 shapes, 3 links.", output);

            // The import writes its project to copy, while office still names the exported source.
            Environment.SetEnvironmentVariable("NETEDIT_PROJECT", copy);
            // ImportNIF is loaded by name, so its silent flag is set through reflection before its
            // entry point runs.
            Assembly import = Assembly.Load("ImportNIF");
            import.GetType("ImportNIF.mUtils").GetField("gSilent").SetValue(null, true);
            Assert.Contains("Import process was completed successfully.", Run(() => import.EntryPoint.Invoke(null, null), nif, "Import"));

            Assert.Equal(new[] {
                "Floor 1 (in ): C9300-24T, ISR4331/K9; links C9300-24T-ISR4331/K9",
                "Rack A (in Floor 1): P19766-B21; links ",
                "Floor 2 (in ): C9300-24T, ISR4331/K9; links C9300-24T-ISR4331/K9, C9300-24T-ISR4331/K9" }, Drawings(office));
            // The imported project must match the original line for line.
            Assert.Equal(Drawings(office), Drawings(copy));
            // The device labels and the text come back as texts of their drawing.
            Assert.Equal(new[] { "Core", "Edge", "Floor 1 backbone" },
                XDocument.Load(copy).Root.Elements("Drawing").First().Elements("Text").Select(t => (string)t.Attribute("Value")));
        }

        [Fact]
        public void FileDialog_RefusesAFileThatIsNeitherNifNorVsd()
        {
            using (var dialog = new fFileDialog())
            {
                dialog.Show();
                // A .txt file is neither NIF nor VSD, so Export must refuse it.
                dialog.txtFileName.Text = Path.Combine(dir, "Office.txt");
                dialog.Export.PerformClick();
                // Still visible means the dialog refused the file instead of closing.
                Assert.True(dialog.Visible);
            }
            Assert.Contains("Incorrect file format.", ErrorLog());
        }
    }
}
