/*
 * Drives the NIF import program end to end. Each test writes or names a NIF file in a fresh
 * temporary folder and runs mImport.Main with its file dialog filled in automatically. It then
 * inspects the console output, the error log, and the project file that NETEDIT_PROJECT points to.
 * The constructor moves the config home and the project path into that folder and sets
 * mUtils.gSilent; Dispose removes the folder and the picture file. Parallel runs are disabled
 * because the tests share environment variables, Console.Out and Application.Idle.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImportNIF.Tests
{
    public class ImportNIFTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and no files
        /// are carried from one test to the next.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ImportNIF.Tests." + Guid.NewGuid().ToString("N"));

        public ImportNIFTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "roaming"));
            Environment.SetEnvironmentVariable("NETEDIT_PROJECT", Path.Combine(dir, "Office.xml"));
            mUtils.gSilent = true;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
            // GetShape's picture file, joined to the temporary folder with Windows separators.
            File.Delete(Path.GetTempPath() + @"\NIFPictures\temp.emf");
        }

        // mUtils.ErrorMsgLog writes to the roaming folder joined with Windows separators.
        private static string ErrorLog()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\Errors.Txt";
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Runs the program's start, picking the file in its dialog.</summary>
        private static string Import(string nif)
        {
            EventHandler pick = null;
            // The handler runs on each idle pass of the loop that Main runs. It waits for a
            // visible fFileDialog and unsubscribes itself so it acts only once. It then types the
            // path and presses Import, and closes the dialog if the click left it open.
            pick = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<fFileDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                Application.Idle -= pick;
                dialog.txtFileName.Text = nif;
                dialog.Import.PerformClick();
                if (dialog.Visible) dialog.Close();
            };
            Application.Idle += pick;
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            // Output is captured so the tests can look for the progress messages. The finally
            // block restores the writer and detaches the handler, even if Main throws or never
            // shows a dialog.
            Console.SetOut(output);
            try { mImport.Main(); }
            finally { Console.SetOut(stdout); Application.Idle -= pick; }
            return output.ToString();
        }

        [Fact]
        public void Import_MakesANewHostProjectOfTheNifDrawingsDevicesAndLinks()
        {
            string nif = Path.Combine(dir, "Office.nif");
            OfficeNif.Write(nif);
            string output = Import(nif);

            Assert.Contains("Creating project 'Office' ...", output);
            Assert.Contains("Import process was completed successfully.", output);
            HostProject project = HostProject.Load(Path.Combine(dir, "Office.xml"), DeviceLibrary.LoadDefault());
            // Drawings come back in preorder: Floor 1, then its sub-drawing Rack A, then Floor 2.
            Assert.Equal(new[] { "Floor 1", "Rack A", "Floor 2" }, project.Drawings.Select(d => d.Name));
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, project.Drawings[0].Root.Sons.Select(d => d.Entry.CatalogNumber));
            Assert.Equal(new[] { "P19766-B21" }, project.Drawings[1].Root.Sons.Select(d => d.Entry.CatalogNumber));
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, project.Drawings[2].Root.Sons.Select(d => d.Entry.CatalogNumber));
            // All three links stay within one drawing: link 1 is on Floor 1, and links 2 and 3
            // both join the two Floor 2 devices.
            Assert.Equal(new[] { "Floor 1/Floor 1", "Floor 2/Floor 2", "Floor 2/Floor 2" },
                project.Links.Select(l => Drawing(project, l.From.Device) + "/" + Drawing(project, l.To.Device)));
        }

        [Fact]
        public void Import_OfAVersion1NifLooksEachDeviceUp()
        {
            string nif = Path.Combine(dir, "Office.nif");
            OfficeNif.Write(nif, "1.0");
            Assert.Contains("Import process was completed successfully.", Import(nif));

            HostProject project = HostProject.Load(Path.Combine(dir, "Office.xml"), DeviceLibrary.LoadDefault());
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, project.Drawings[0].Root.Sons.Select(d => d.Entry.CatalogNumber));
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, project.Drawings[2].Root.Sons.Select(d => d.Entry.CatalogNumber));
        }

        private static string Drawing(HostProject project, HostDevice device)
        {
            return project.Drawings.First(d => d.Root.Sons.Contains(device)).Name;
        }

        [Fact]
        public void Import_ReportsAnEmptyNifFileAndWritesNoProject()
        {
            string nif = Path.Combine(dir, "Empty.nif");
            File.WriteAllBytes(nif, new byte[0]);
            string output = Import(nif);

            Assert.DoesNotContain("completed successfully", output);
            // The log holds the failure to open the file followed by the database engine's
            // message, joined by CRLF.
            Assert.Contains("Could not open NIF file " + nif + ".\r\nUnrecognized database format '" + nif + "'.", ErrorLog());
            Assert.False(File.Exists(Path.Combine(dir, "Office.xml")));
        }

        [Fact]
        public void FileDialog_KeepsAMissingFile()
        {
            string nif = Path.Combine(dir, "Missing.nif");
            // A path that does not exist produces no console output at all; only the error log
            // records it.
            Assert.Equal("", Import(nif));
            Assert.Contains("The file " + nif + " does not exist.", ErrorLog());
        }
    }
}
