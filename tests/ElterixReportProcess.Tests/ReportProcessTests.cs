/*
 * Runs the separate report program end to end. Each test builds a job, serializes it with
 * BinaryFormatter to a data file and starts the program on that file's path. It then checks the
 * workbooks, PDF or folders left in its own temporary folder. Excel jobs copy templates into named
 * sheets; VB jobs fill a BOM template from Bom.xml.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ClosedXML.Excel;
using galtaTia.Tests;
using Xunit;
using ZenraFen;

namespace ElterixReportProcess.Tests
{
    public class ReportProcessTests : IDisposable
    {
        static readonly string exeDir = Path.GetDirectoryName(typeof(ReportProcessTests).Assembly.Location);
        /// <summary>
        /// Each test instance gets its own folder under the temp path, named by a new GUID, and
        /// Dispose deletes that folder with everything in it.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "reportproc-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(dir, true);

        // The report paths are Windows paths as the host gives them; the tests run with MONO_IOMAP=all.
        string Win(string name) => Path.Combine(dir, name).Replace('/', '\\');

        // Does what ReportDataSerialization.SerializeReportData and RunProcess do: the job goes to reportData.bin
        // beside the program (or to the given file), which is started on that file's name (blanks masked by '*').
        static void Run(ReportDataSerialization job, string data = null)
        {
            // By default the data file is reportData.bin next to the program, so tests in this
            // class share it; xUnit runs a class's tests one after another.
            data = data ?? Path.Combine(exeDir, "reportData.bin");
            using (var file = File.Create(data))
                new BinaryFormatter().Serialize(file, job);
            // Blanks in the path are passed as '*', so the path arrives as one argument: .../my
            // job/reportData.bin becomes .../my*job/reportData.bin.
            var start = new ProcessStartInfo(Path.Combine(exeDir, "ElterixReportProcess.exe"), data.Replace(" ", "*")) { UseShellExecute = false };
            using (Process process = Process.Start(start))
                Assert.True(process.WaitForExit(120000));
        }

        void MakeTemplate(string name, string title)
        {
            using (var book = new XLWorkbook())
            {
                IXLWorksheet s = book.AddWorksheet("T");
                s.Cell("A1").Value = title;
                s.Cell("A2").Value = 10;
                s.Cell("B2").FormulaA1 = "A2*2";
                book.SaveAs(Path.Combine(dir, "in", name));
            }
        }

        [Fact]
        public void ExcelJob_CopiesEachTemplateToItsSheet_AndMakesThePdf()
        {
            Directory.CreateDirectory(Path.Combine(dir, "in"));
            MakeTemplate("Summary.xlsx", "Summary of the project");
            MakeTemplate("Sites.xlsx", "Sites of the project");
            // Three templates are named under a t\ prefix, but Gone.xlsx is never made, so only
            // Summary and Sites may appear, in the order listed.
            var map = new Dictionary<string, string> { { @"t\Summary.xlsx", "Summary" }, { @"t\Sites.xlsx", "Sites" }, { @"t\Gone.xlsx", "Gone" } };
            var job = new ReportDataSerializationExcel();
            job.Init(Win("report.xml"), Win("in"), map, new List<string> { @"t\Summary.xlsx", @"t\Gone.xlsx", @"t\Sites.xlsx" }, false, true, Win("Report.xlsx"));

            Run(job);

            using (var book = new XLWorkbook(Path.Combine(dir, "Report.xltx")))
            {
                Assert.Equal(new[] { "Summary", "Sites" }, book.Worksheets.Select(s => s.Name));
                Assert.Equal("Sites of the project", book.Worksheet("Sites").Cell("A1").GetString());
                Assert.Equal(20, book.Worksheet("Sites").Cell("B2").GetDouble());
            }
            // The page text is searched for Summary's title as a literal string shown by the Tj
            // operator, which can be found this way only when the page content is written
            // uncompressed.
            Assert.Contains("(Summary of the project) Tj", File.ReadAllText(Path.Combine(dir, "Report.pdf")));
            // The templates must be gone from the input folder after the run.
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "in")));
        }

        [Fact]
        public void ExcelJob_WithoutItsTemplateFolder_WritesNothing()
        {
            var job = new ReportDataSerializationExcel();
            job.Init(Win("report.xml"), Win("in"), new Dictionary<string, string> { { "Summary.xlsx", "Summary" } },
                new List<string> { "Summary.xlsx" }, false, false, Win("Report.xlsx"));

            Run(job);

            // With no template folder, no file at all may be written in the test folder.
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void VbJob_MakesTheBomReportInTheReportFolder()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            var job = new ReportDataSerializationVb();
            job.Init(File.ReadAllText(Path.Combine(exeDir, "Bom.xml")), Win("BOM.xltx"), 1, "", 0, 0, Win("out"), "EXCEL", "", 0, 0, 0, "", "");

            Run(job);

            using (var book = new XLWorkbook(Path.Combine(dir, "out", "BOM.xltx")))
            {
                // Row 14 of the Report sheet holds the grand total label and the sum of the BOM
                // from Bom.xml, 25800.
                Assert.Equal("Grand total(USD)", book.Worksheet("Report").Cell("B14").GetString());
                Assert.Equal(25800, book.Worksheet("Report").Cell("C14").GetDouble());
            }
        }

        [Fact]
        public void TheJobIsReadFromTheDataFileNamedOnTheCommandLine()
        {
            BomTemplate.Make(Path.Combine(dir, "BOM.xltx"));
            var job = new ReportDataSerializationVb();
            job.Init(File.ReadAllText(Path.Combine(exeDir, "Bom.xml")), Win("BOM.xltx"), 1, "", 0, 0, Win("out"), "EXCEL", "", 0, 0, 0, "", "");

            // The data file sits in a folder whose name has a blank, so this run depends on the
            // '*' masking reaching the program as the right path.
            Run(job, Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "my job")).FullName, "reportData.bin"));

            Assert.True(File.Exists(Path.Combine(dir, "out", "BOM.xltx")));
        }
    }
}
