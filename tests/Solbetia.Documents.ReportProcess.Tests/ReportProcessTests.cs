/*
 * Runs the report helper executable on serialised document calls and checks both its status and
 * the document it produces. Each test builds a template with TemplateMaker in its own temp folder,
 * creates an ElterixDocument over it, and sends a call through RunReportProcess. RunReportProcess
 * serialises the call, starts the process and returns the status line found between the pipe
 * markers. The constructor clears earlier temporary document data, and Dispose resets file
 * attributes before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Solbetia.Documents.Interfaces;
using Solbetia.Documents.Tests;
using Solbetia.Documents.Utils;
using Xunit;
using ZenraFen;

namespace Solbetia.Documents.ReportProcess.Tests
{
    public class ReportProcessTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "docproc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The executable, its data file and the test assembly share this one static folder.
        /// </summary>
        static readonly string exeDir = Path.GetDirectoryName(typeof(ReportProcessTests).Assembly.Location);

        public ReportProcessTests()
        {
            Directory.CreateDirectory(dir);
            // Temporary document data is cleared for every test, so leftovers from an earlier test
            // do not carry over.
            ElterixDocument.CleanTemporaryData();
        }

        public void Dispose()
        {
            // Attributes are reset first, since read-only files make Directory.Delete fail.
            foreach (var f in Directory.GetFiles(dir)) File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(dir, true);
        }

        // Does what DocumentService.RunProcessForInvokeMethod does: the call goes to the data file beside the
        // program, the program gets the quoted file path and a pipe handle, and its status is read back between
        // the pipe markers. Mono closes every inherited descriptor above 2 in a started process, so the pipe
        // handed over is the program's standard output (an anonymous pipe to this process, handle 1).
        static string RunReportProcess(ElterixSerializedObject call)
        {
            // The data file has a fixed name beside the executable and is overwritten on each
            // call.
            var dataFile = Path.Combine(exeDir, "Solbetia.Documents.BinaryData.dat");
            Assert.True(DXUtils.SerializeBinary(call, dataFile));
            // The trailing '1' is the handle number of the child's standard output, which is
            // redirected to this process.
            var startInfo = new ProcessStartInfo
            {
                FileName = Path.Combine(exeDir, "Solbetia.Documents.ReportProcess.exe"),
                Arguments = "\"" + dataFile + "\" 1",
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so the child does not block on a full
                // pipe. Empty entries are dropped, so '\r\n' endings still give three lines.
                var lines = process.StandardOutput.ReadToEnd().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(3, lines.Length);
                Assert.Equal(DocumentService.PipeStart, lines[0]);
                Assert.Equal(DocumentService.PipeEnd, lines[2]);
                // The middle line is the status: '1' for success and '0' for failure in these
                // tests.
                return lines[1];
            }
        }

        [Fact]
        public void ReportProcess_ReplacesPlaceholdersInTheSharedCopy()
        {
            string template = Path.Combine(dir, "design.docx"), output = Path.Combine(dir, "out.docx");
            TemplateMaker.Make(template);
            var doc = ElterixDocument.CreateInstance(template, output);

            var replace = new Dictionary<IElterixDocText, IElterixDocObject>
            {
                { new ElterixDocText("<ProjectName>"), new ElterixDocText("Campus LAN") },
                { new ElterixDocText("<Customer>"), new ElterixDocText("Acme") },
            };
            // Both placeholders are sent in one call, and status '1' reports success. Save then
            // runs before the output paragraphs are read.
            Assert.Equal("1", RunReportProcess(new ElterixSerializedObject("ReplaceDataOpenXmlInternal", doc.InputFilePath, doc.OutputFilePath, replace)));
            doc.Save();

            var paragraphs = TemplateMaker.Paragraphs(output);
            Assert.Contains("Project: Campus LAN", paragraphs);
            Assert.Contains("Customer: Acme", paragraphs);
        }

        [Fact]
        public void ReportProcess_UnknownTableCaption_ReportsFailure()
        {
            string template = Path.Combine(dir, "design.docx");
            TemplateMaker.Make(template);
            var doc = ElterixDocument.CreateInstance(template, Path.Combine(dir, "out.docx"));

            // The made template has no table captioned "Cables", so the process reports '0'.
            var table = new ElterixDocTable(TemplateMaker.Parts("Switch|4", "Router|2"), "Cables");
            Assert.Equal("0", RunReportProcess(new ElterixSerializedObject("UpdateTable", doc.InputFilePath, doc.OutputFilePath, table, true)));
        }
    }
}
