/*
 * Fills in and submits the support form over its view models. The test seeds an HKLM serial
 * number, a log file under the application-data log folder and a temp attachment, then checks
 * validity and the collected information. It submits twice: first with the address "x@", expecting
 * an "Error" caption and no new file in the support folder, then with a valid address, expecting
 * an empty caption and exactly one new zip. The zip's entries and ProductInfo.xml attributes are
 * checked, and the created files are deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Ionic.Zip;
using Microsoft.Win32;
using MireVo.ViewModel;
using Xunit;

namespace MireVo.Tests
{
    /// <summary>
    /// The mail-support form's view models over the host stand-in: the form is filled in and submitted; the
    /// information and the logs are zipped and, with no mail program here, the user is told where the zip is.
    /// </summary>
    public class SupportMailTests
    {
        private static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private static readonly string SupportFolder = Path.Combine(AppData, "Solbetia", "DesignXpert", "Support");

        /// <summary>Submits the form, closing the message box it shows; returns the message box's caption.</summary>
        private static string Submit(MainWindowVm vm)
        {
            // Caption stays null if no message box appears; the timer stops itself after closing
            // the first one.
            string caption = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (box == null) return;
                timer.Stop();
                caption = box.Text;
                box.Close();
            };
            timer.Start();
            vm.SubmitCommand.Execute(null);
            timer.Stop();
            return caption;
        }

        [Fact]
        public void Submit_ZipsTheReportWithTheLogsAndTheAttachment()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SolbeTia\Solbetia DesignXpert\Registration"))
                key.SetValue("Serial Number", "DX-1234-5678");
            string log = Path.Combine(AppData, "Solbetia", "DesignXpert", "log", "MireVo.Tests.log");
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            File.WriteAllText(log, "INFO started");
            string attachment = Path.Combine(Path.GetTempPath(), "MireVo.Tests-screenshot.txt");
            File.WriteAllText(attachment, "the error dialog");
            var customer = new CustomerVm { Name = "Ann", SurName = "Smith", MailAddress = "x@" };
            var product = new ProductVm
            {
                Subject = "Report fails", Product = "DesignXpert", ModuleArea = "Reports - Custom", Severity = "Sev3-Moderate",
                Description = "The BOM report stops at 50%.", ManuFacturer = "Dell", IsCollectFile = true, FileAttach = attachment
            };
            var vm = new MainWindowVm(customer, product);
            // Both view models report valid even with the address "x@", so the Error below comes
            // from the submit itself.
            Assert.True(customer.IsValid && product.IsValid);
            Assert.Equal("DX-1234-5678", product.InfoCollectionList.Single(i => i.Key == "Serial Number").Value);
            Assert.Equal("12.4.0.7", product.InfoCollectionList.Single(i => i.Key == "File Version").Value);
            Directory.CreateDirectory(SupportFolder);
            // Taken before submitting, so the new zip can be found by difference.
            string[] before = Directory.GetFiles(SupportFolder);

            Assert.Equal("Error", Submit(vm));
            Assert.Equal(before, Directory.GetFiles(SupportFolder));

            customer.MailAddress = "ann.smith@example.com";
            Assert.Equal("", Submit(vm));

            // Exactly one new file must appear in the support folder.
            string zipPath = Directory.GetFiles(SupportFolder).Except(before).Single();
            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                // An ordinal sort fixes the order; the log is stored under "log/", and the
                // attachment keeps its file name.
                Assert.Equal(new[] { "CustomerInfo.xml", "MireVo.Tests-screenshot.txt", "ProductInfo.xml", "log/MireVo.Tests.log" },
                    zip.Entries.Where(e => !e.IsDirectory).Select(e => e.FileName).OrderBy(n => n, StringComparer.Ordinal));
                // The entry is extracted into memory and decoded as UTF-8 before being parsed.
                var stream = new MemoryStream();
                zip["ProductInfo.xml"].Extract(stream);
                XElement prod = XElement.Parse(System.Text.Encoding.UTF8.GetString(stream.ToArray()));
                Assert.Equal("Sev3-Moderate", (string)prod.Element("General").Attribute("Severity"));
                Assert.Equal("DX-1234-5678", (string)prod.Element("MachineInfo").Attribute("SerialNumber"));
            }
            File.Delete(zipPath);
            File.Delete(log);
            File.Delete(attachment);
        }
    }
}
