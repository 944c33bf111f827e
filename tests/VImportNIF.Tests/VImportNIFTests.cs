/*
 * Drives the NIF importer through its entry point and through private members reached by
 * reflection: the drawing it writes, the picture file GetShape writes, how ExtractDelimiter splits
 * text, and the error logged for an empty file. Tests run one at a time because they share the
 * static state of mVImport, the console and the temporary picture file. Each test gets its own
 * temp folder and points XDG_CONFIG_HOME into it, so the error log lands there; Dispose removes
 * both the folder and the picture file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ImportNIF;
using ImportNIF.Tests;
using Microsoft.Office.Interop.Visio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VImportNIF.Tests
{
    public class VImportNIFTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder for each test instance; xUnit creates one instance per test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "VImportNIF.Tests." + Guid.NewGuid().ToString("N"));

        public VImportNIFTests()
        {
            Directory.CreateDirectory(dir);
            // On Unix, ApplicationData follows XDG_CONFIG_HOME, so ErrorLog reads an Errors.Txt
            // that belongs to this test only.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "roaming"));
            mUtils.gSilent = true;
        }

        public void Dispose()
        {
            // The recursive delete also removes the drawing the import writes beside the NIF.
            Directory.Delete(dir, true);
            // GetShape's picture file, joined to the temporary folder with Windows separators.
            File.Delete(Path.GetTempPath() + @"\NIFPictures\Temp.emf");
        }

        // mUtils.ErrorMsgLog writes to the roaming folder joined with Windows separators.
        private static string ErrorLog()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\Errors.Txt";
            // A missing log reads as empty text, so Contains fails instead of throwing.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Runs the program's start, picking the file in its dialog.</summary>
        private static string Import(string nif)
        {
            EventHandler pick = null;
            // Hooked to Application.Idle before Main runs: once the modal file dialog is shown and
            // the message loop goes idle, it types the path and presses Import. It unhooks itself
            // as soon as it finds a visible dialog, so it acts only once.
            pick = (s, e) =>
            {
                var dialog = System.Windows.Forms.Application.OpenForms.OfType<fFileDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                System.Windows.Forms.Application.Idle -= pick;
                dialog.txtFileName.Text = nif;
                dialog.Import.PerformClick();
                // Closes the dialog if Import left it open, so Main does not wait on it.
                if (dialog.Visible) dialog.Close();
            };
            System.Windows.Forms.Application.Idle += pick;
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            // Console output is captured because the completion message is written there; the
            // finally restores stdout and removes the handler even if Main throws.
            Console.SetOut(output);
            try { mVImport.Main(); }
            finally { Console.SetOut(stdout); System.Windows.Forms.Application.Idle -= pick; }
            return output.ToString();
        }

        [Fact]
        public void Import_DrawsTheNifInAVisioDrawingBesideIt()
        {
            string nif = Path.Combine(dir, "Office.nif");
            OfficeNif.Write(nif);
            Assert.Contains("Import from NIF completed.", Import(nif));

            // Opens the written drawing in a Visio instance with no visible window.
            Document drawing = new InvisibleApp().Documents.Open(Path.Combine(dir, "Office.vsd"));
            Assert.Equal(new[] { "Floor 1", "Rack A", "Floor 2" }, drawing.Pages.Cast<Page>().Select(p => p.Name));
            Page floor2 = drawing.Pages["Floor 2"];
            Shape[] shapes = floor2.Shapes.Cast<Shape>().ToArray();
            // OneD == 0 keeps the two-dimensional shapes, the devices; OneD != 0 below picks the
            // connectors.
            Assert.Equal(new[] { "Access", "Branch" }, shapes.Where(s => s.OneD == 0).Select(s => s.Name));
            Assert.Equal("Catalyst 9300 24-port switch - Front", shapes[0].Master.Name);
            // PinX read in millimetres and compared to 3 decimal places.
            Assert.Equal(100, shapes[0].Cells["PinX"][VisUnitCodes.visMillimeters], 3);
            Shape[] links = shapes.Where(s => s.OneD != 0).ToArray();
            Assert.Equal(2, links.Length);
            // Each link must be glued to both devices.
            Assert.All(links, l => Assert.Equal(new[] { "Access", "Branch" }, l.Connects.Cast<Connect>().Select(c => c.ToSheet.Name)));
            Assert.Equal("Floor 1 backbone", drawing.Pages["Floor 1"].Shapes.Cast<Shape>().Single(s => s.LineStyle == "None").Text);
        }

        [Fact]
        public void GetShape_ASmallerPictureAfterALargerOne_WritesOnlyItsOwnBytes()
        {
            string nif = Path.Combine(dir, "Office.nif");
            OfficeNif.Write(nif);
            // The 200-byte picture is written first, so a file holding exactly the 3 small bytes
            // shows the second write replaced all of it.
            byte[] large = Enumerable.Repeat((byte)7, 200).ToArray(), small = { 1, 2, 3 };
            Microsoft.Office.Interop.Access.Dao.Database db = new Microsoft.Office.Interop.Access.Dao.DBEngine().OpenDatabase(nif);
            Microsoft.Office.Interop.Access.Dao.Recordset rs = db.OpenRecordset("Shapes", Microsoft.Office.Interop.Access.Dao.RecordsetTypeEnum.dbOpenDynaset);
            // Adds pictures with Shape ID 5 and 6 to the NIF's Shapes table through DAO.
            foreach (var shape in new[] { new object[] { 5, large }, new object[] { 6, small } })
            {
                rs.AddNew();
                rs.Fields["Shape ID"].Value = shape[0];
                rs.Fields["Shape"].Value = shape[1];
                rs.Fields["Shape Type"].Value = "emf";
                rs.Update();
            }
            rs.Close();
            const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;
            // Opened after the inserts, so the snapshot includes both rows; GetShape reads it
            // through the private static NIFShapes.
            typeof(mVImport).GetField("NIFShapes", Static).SetValue(null, db.OpenRecordset("Shapes", Microsoft.Office.Interop.Access.Dao.RecordsetTypeEnum.dbOpenSnapshot));
            MethodInfo getShape = typeof(mVImport).GetMethod("GetShape", Static);
            try
            {
                Assert.True((bool)getShape.Invoke(null, new object[] { 5 }));
                Assert.True((bool)getShape.Invoke(null, new object[] { 6 }));
                Assert.Equal(small, File.ReadAllBytes(mVImport.ShapeFile));
            }
            finally
            {
                // Cleared so that no later test finds a recordset whose database has been closed.
                typeof(mVImport).GetField("NIFShapes", Static).SetValue(null, null);
                db.Close();
            }
        }

        [Fact]
        public void ExtractDelimiter_ReturnsTheTextAfterTheLastDash()
        {
            MethodInfo extract = typeof(mVImport).GetMethod("ExtractDelimiter", BindingFlags.NonPublic | BindingFlags.Static);
            // The second argument is passed by ref and read back from args: with "AB-CD-EF" the
            // call returns "EF" and leaves "AB-CD-", up to and including the last dash; with no
            // dash it returns the whole text and leaves an empty string.
            object[] args = { "AB-CD-EF", "" };
            Assert.Equal("EF", extract.Invoke(null, args));
            Assert.Equal("AB-CD-", args[1]);
            args = new object[] { "ABCD", "" };
            Assert.Equal("ABCD", extract.Invoke(null, args));
            Assert.Equal("", args[1]);
        }

        [Fact]
        public void Import_ReportsAnEmptyNifFile()
        {
            string nif = Path.Combine(dir, "Empty.nif");
            // A zero-byte NIF cannot be opened: there is no completion message, the corruption
            // error goes to the log, and no drawing is written.
            File.WriteAllBytes(nif, new byte[0]);
            Assert.DoesNotContain("completed", Import(nif));
            Assert.Contains("The NIF file is corrupted, and can not be opened.", ErrorLog());
            Assert.False(File.Exists(Path.Combine(dir, "Empty.vsd")));
        }
    }
}
