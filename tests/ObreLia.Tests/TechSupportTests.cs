/*
 * Two tests run the host program as a separate mono process, which builds SupportRequest and calls
 * its methods with XDG_DATA_HOME pointed at the test's temp folder; the host's standard output is
 * all they inspect. Two more run the FtpProgress background worker directly against the FTP server
 * that peers.sh starts. They wait for RunWorkerCompleted and then check the server over FTP.
 * Dispose removes the temp folder and the log file that tests write beside the host.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ObreLia.ftp;
using Xunit;

namespace ObreLia.Tests
{
    /// <summary>
    /// The technical-support package: staged and zipped through the host program (the settings file
    /// sits beside it), and the upload worker against the FTP peer of peers.sh on 127.0.0.1:2121.
    /// </summary>
    public class TechSupportTests : IDisposable
    {
        /// <summary>
        /// The host, its settings files and peers.sh sit in this folder with the tests.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tsupport-" + Guid.NewGuid().ToString("N"));

        public TechSupportTests() { Directory.CreateDirectory(folder); }

        public void Dispose()
        {
            Directory.Delete(folder, true);
            // The log file is written outside the temp folder, so it is deleted separately;
            // File.Delete does nothing if the file is missing.
            File.Delete(Path.Combine(Bin, "log", "Support.log"));
        }

        [Fact]
        public void RunStagesTheFilesAndStopsAtTheZipLicence()
        {
            File.Copy(Path.Combine(Bin, "Support.xml"), Path.Combine(folder, "Support.xml"));
            File.WriteAllText(Path.Combine(folder, "Support.ndr"), "discovery");
            Directory.CreateDirectory(Path.Combine(Bin, "log"));
            // This is the third file to stage: a log in the host's log folder, next to the project
            // copy and the discovery file in the temp folder.
            File.WriteAllText(Path.Combine(Bin, "log", "Support.log"), "log");

            // Both methods run in one host process, in the order given, and their output is read
            // together.
            string output = Host("SendBothByFtp", "SendNothingByFtp");

            // All three files are staged; the zip component refuses its unlock code, so no archive is written.
            Assert.Contains("staged: Support.log, Support.ndr, Support.xml", output);
            Assert.Contains("error: The zip file to send does not exist.", output);
            Assert.Contains("SupportRequest.SendBothByFtp returned False", output);
            // Nothing chosen: nothing is copied, and the run stops there.
            Assert.Contains("error: No file was copied: the selected files do not exist.", output);
            Assert.Contains("SupportRequest.SendNothingByFtp returned False", output);
        }

        [Fact]
        public void ACommentAmongTheSettingsIsSkipped()
        {
            File.Copy(Path.Combine(Bin, "Support.xml"), Path.Combine(folder, "Support.xml"));
            string settings = Path.Combine(Bin, "TechSupport.xml"), shipped = File.ReadAllText(settings);
            try
            {
                // The shipped settings file is edited in place beside the host. The finally block
                // writes the original text back even when the assertion fails, so later tests read
                // the file unchanged.
                File.WriteAllText(settings, shipped.Replace("<appSettings>", "<appSettings>\n    <!-- the FTP server -->"));

                // Getting as far as the 'nothing copied' error shows that the settings were read
                // past the comment.
                Assert.Contains("error: No file was copied: the selected files do not exist.", Host("SendNothingByFtp"));
            }
            finally { File.WriteAllText(settings, shipped); }
        }

        [Fact]
        public void TheUploadWorkerSendsTheFileInChunksWithProgress()
        {
            // peers.sh must exit with 0 before the upload; each FTP test runs it again.
            Assert.Equal(0, Process.Start("bash", Path.Combine(Bin, "peers.sh")).WaitForExitAndCode());
            // The GUID in the name keeps each upload's file apart on the server.
            string zip = Path.Combine(folder, "ann-Support(" + Guid.NewGuid().ToString("N") + ").zip");
            // These are 10000 bytes of the repeating pattern 0 to 255, so a dropped or reordered
            // chunk shows up in the final byte comparison.
            byte[] bytes = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(zip, bytes);
            var worker = new FtpProgress();
            int reports = 0;
            string error = null;
            var done = new ManualResetEventSlim();
            worker.ProgressChanged += (s, e) => reports++;
            worker.FtpErrorEvent += (s, msg, o) => { error = msg; return true; };
            worker.RunWorkerCompleted += (s, e) => done.Set();

            worker.RunWorkerAsync(new FtpSettings { HostName = "127.0.0.1:2121", UserName = "tsupport", Password = "tsupport-pw", TragetFolder = "incoming", SourceFile = zip });

            // RunWorkerAsync returns at once. The test waits up to 30 seconds for the completion
            // event, so a hung upload fails the test instead of blocking it.
            Assert.True(done.Wait(30000));
            Assert.Null(error);
            // The count of three reports for 10000 bytes follows from the worker's chunk size.
            Assert.Equal(3, reports);
            using (var client = new WebClient { Credentials = new NetworkCredential("tsupport", "tsupport-pw") })
                Assert.Equal(bytes, client.DownloadData("ftp://127.0.0.1:2121/incoming/" + Uri.EscapeDataString(Path.GetFileName(zip))));
        }

        [Fact]
        public void ACancelledUploadEndsCancelledAndLeavesNoFileOnTheServer()
        {
            Assert.Equal(0, Process.Start("bash", Path.Combine(Bin, "peers.sh")).WaitForExitAndCode());
            string zip = Path.Combine(folder, "ann-Support(" + Guid.NewGuid().ToString("N") + ").zip");
            // The file is ten times larger than in the other test, so the cancel issued straight
            // after the start can take effect before the upload finishes.
            File.WriteAllBytes(zip, new byte[100000]);
            var worker = new FtpProgress();
            string error = null;
            bool cancelled = false;
            var done = new ManualResetEventSlim();
            worker.FtpErrorEvent += (s, msg, o) => { error = msg; return true; };
            worker.RunWorkerCompleted += (s, e) => { cancelled = e.Cancelled; done.Set(); };

            worker.RunWorkerAsync(new FtpSettings { HostName = "127.0.0.1:2121", UserName = "tsupport", Password = "tsupport-pw", TragetFolder = "incoming", SourceFile = zip });
            worker.CancelAsync();

            Assert.True(done.Wait(30000));
            Assert.Null(error);
            // A cancelled run ends with Cancelled set and no error reported, and the download
            // below throws because the server kept no file.
            Assert.True(cancelled);
            using (var client = new WebClient { Credentials = new NetworkCredential("tsupport", "tsupport-pw") })
                Assert.Throws<WebException>(() => client.DownloadData("ftp://127.0.0.1:2121/incoming/" + Uri.EscapeDataString(Path.GetFileName(zip))));
        }

        private string Host(params string[] methods)
        {
            // The arguments are the project file, the object command, the test assembly and class,
            // then each method name, and each one is wrapped in double quotes so paths stay single
            // arguments.
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { "Host.exe", Path.Combine(folder, "Support.xml"), "object", "ObreLia.Tests.dll", "ObreLia.Tests.SupportRequest" }.Concat(methods).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Bin
            };
            // SupportRequest stages under LocalApplicationData, which mono takes from this
            // variable, so the staged files end up in the temp folder.
            info.EnvironmentVariables["XDG_DATA_HOME"] = folder;
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // child; a non-zero exit fails the test with the output as its message.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, output);
                return output;
            }
        }
    }

    internal static class ProcessExtensions
    {
        /// <summary>
        /// Waits for the process to exit and returns its exit code, so starting a script and
        /// checking its result fit in one assertion.
        /// </summary>
        public static int WaitForExitAndCode(this Process p) { p.WaitForExit(); return p.ExitCode; }
    }
}
