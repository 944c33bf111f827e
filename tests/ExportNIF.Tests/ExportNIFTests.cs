using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExportNIF;
using ImportNIF;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExportNIF.Tests
{
    public class ExportNIFTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ExportNIF.Tests." + Guid.NewGuid().ToString("N"));

        public ExportNIFTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            Environment.SetEnvironmentVariable("NETEDIT_PROJECT", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Office.xml"));
            mUtils.gSilent = true;
        }

        public void Dispose() { Directory.Delete(dir, true); }

        // mUtils.ErrorMsgLog writes to the roaming folder joined with Windows separators.
        private static string ErrorLog()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\Errors.Txt";
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        [Fact]
        public void Export_ReadsTheHostProjectAndStopsWhereTheAccessNifIsCreated()
        {
            string nif = Path.Combine(dir, "Office.nif");
            EventHandler pick = null;
            pick = (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<fFileDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                Application.Idle -= pick;
                dialog.txtFileName.Text = nif;
                dialog.Export.PerformClick();
            };
            Application.Idle += pick;
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(output);
            try { mExport.Main(); }
            finally { Console.SetOut(stdout); Application.Idle -= pick; }

            Assert.Contains("Exporting Office (2 drawings: Floor 1 3 shapes, Floor 2 4 shapes) to " + nif, output.ToString());
            Assert.Contains("Error - could not create the NIF file " + nif, output.ToString());
            Assert.Contains("Could not create NIF database.", ErrorLog());
            Assert.False(File.Exists(nif));
        }

        [Fact]
        public void FileDialog_RefusesAFileThatIsNeitherNifNorVsd()
        {
            using (var dialog = new fFileDialog())
            {
                dialog.Show();
                dialog.txtFileName.Text = Path.Combine(dir, "Office.txt");
                dialog.Export.PerformClick();
                Assert.True(dialog.Visible);
            }
            Assert.Contains("Incorrect file format.", ErrorLog());
        }
    }
}
