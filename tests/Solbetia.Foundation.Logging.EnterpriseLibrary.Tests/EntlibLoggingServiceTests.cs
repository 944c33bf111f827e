/*
 * Drives EntlibLoggingService against a flat file in a new temp folder and reads the text back. It
 * covers the default category and priority, the minimum severity, disabling logging, custom
 * IFilter objects, refused settings and the CSV formatter's one-time header.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Solbetia.Foundation.Logging.EnterpriseLibrary;
using Solbetia.Foundation.Logging.EnterpriseLibrary.CustomFormatters;
using Solbetia.Foundation.Logging.Interfaces;
using Solbetia.Foundation.Logging.Interfaces.InitializationObjects;
using Xunit;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary.Tests
{
    public class EntlibLoggingServiceTests
    {
        private static string NewLogFile()
        {
            var folder = Path.Combine(Path.GetTempPath(), "entlib-" + Guid.NewGuid().ToString("N"));
            // The folder is not created here, so the file exists afterwards only if the service
            // creates its path when writing.
            return Path.Combine(folder, "log.txt");
        }

        private static EntlibLoggingService Service(string file, ICollection<IFilter> filters = null)
        {
            // "-----" is written once per entry, which lets the first test count entries; filters
            // defaults to null when a test passes none.
            return new EntlibLoggingService(new FlatFileConfigurationSet(file, "-----", ""), filters);
        }

        private static string Read(string file)
        {
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        private class NoPasswords : IFilter
        {
            /// <summary>
            /// Returning false for a message that contains "password" keeps that entry out of the
            /// file.
            /// </summary>
            public bool Filter(ILog log) { return !log.Message.ToString().Contains("password"); }
            public string Name { get { return "NoPasswords"; } }
        }

        [Fact]
        public void WritesEachEntryWithItsCategoryAndSeverityToTheFlatFile()
        {
            var file = NewLogFile();
            var service = Service(file);

            // The one-argument Write goes to category General with priority -1.
            service.Write("order 1 saved");
            // LogPriorityLevel.Highest is written as priority 2.
            service.Write("order 2 failed", "Orders", LogPriorityLevel.Highest, LogSeverityLevel.Error);

            var text = Read(file);
            Assert.Contains("Message: order 1 saved" + Environment.NewLine + "Category: General" + Environment.NewLine + "Priority: -1", text);
            Assert.Contains("Message: order 2 failed" + Environment.NewLine + "Category: Orders" + Environment.NewLine + "Priority: 2", text);
            Assert.Contains("Severity: Error", text);
            // Splitting on the separator gives one more piece than there are separators, so 2
            // means exactly two entries were written.
            Assert.Equal(2, text.Split(new[] { "-----" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void MinimumSeverityDropsEntriesBelowIt()
        {
            var file = NewLogFile();
            var service = Service(file);

            // With Warning as the minimum, Information is dropped, while Warning and Error are
            // kept.
            service.SetSeverityLevel(LoggingSeverityLevel.Warning);
            service.Write("just info", "General", LogPriorityLevel.Normal, LogSeverityLevel.Information);
            service.Write("disk almost full", "General", LogPriorityLevel.Normal, LogSeverityLevel.Warning);
            service.Write("disk full", "General", LogPriorityLevel.Normal, LogSeverityLevel.Error);

            var text = Read(file);
            Assert.DoesNotContain("just info", text);
            Assert.Contains("disk almost full", text);
            Assert.Contains("disk full", text);
        }

        [Fact]
        public void DisabledLoggingAndCustomFiltersKeepEntriesOut()
        {
            var file = NewLogFile();
            var service = Service(file, new List<IFilter> { new NoPasswords() });

            // NoPasswords rejects this entry, so "1234" never reaches the file.
            service.Write("user password is 1234");
            // Writes made while logging is disabled are dropped, not queued; re-enabling affects
            // only later writes.
            service.EnableLogging(false);
            service.Write("while disabled");
            service.EnableLogging(true);
            service.Write("user logged in");

            var text = Read(file);
            Assert.DoesNotContain("1234", text);
            Assert.DoesNotContain("while disabled", text);
            Assert.Contains("user logged in", text);
        }

        [Fact]
        public void UnsupportedSettingsAndUnknownCategoriesAreRefused()
        {
            // A bare file name is refused with a LoggingException.
            Assert.Throws<Interfaces.LoggingException>(() => new EntlibLoggingService("log.txt"));

            var service = Service(NewLogFile());
            // Billing is no category of the flat-file set, so setting its severity throws.
            Assert.Throws<Interfaces.LoggingException>(() => service.SetSeverityLevel("Billing", LoggingSeverityLevel.Error));
        }

        [Fact]
        public void CsvFormatterWritesTheHeaderOnlyWithTheFirstEntry()
        {
            // One formatter instance is shared by both Format calls, because the header depends on
            // whether it has formatted before.
            var formatter = new CsvLogFormatter(new NameValueCollection());
            var first = new LogEntry { Message = "a", Categories = new List<string> { "General", "Audit" } };

            var firstRow = formatter.Format(first);
            var secondRow = formatter.Format(new LogEntry { Message = "b" });

            Assert.StartsWith("ActivityId, AppDomainName, Categories", firstRow);
            // Several categories are joined by a comma inside one quoted field.
            Assert.Contains("\"General,Audit\"", firstRow);
            Assert.DoesNotContain("ActivityId", secondRow);
            Assert.Contains("\"b\"", secondRow);
        }
    }
}
