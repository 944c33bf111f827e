/*
 * Tests NdLog, whose CreateLog, AddRow and CloseLog take every argument by ref. The helper methods
 * turn literals into the variables that ref needs. Each test gets its own temporary folder,
 * created in the constructor and deleted in Dispose, and checks what reached the log file once the
 * log is closed: long values, and two logs kept apart.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CustomReport.Tests
{
    /// <summary>The wizard's log (NdLog): rows with long values, and two logs open at once.</summary>
    public class CustomReportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ndlog-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit makes an instance per test, so each test starts with an empty folder.
        /// </summary>
        public CustomReportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// ref needs assignable variables; the helper's parameters serve as them, so callers can
        /// pass literals.
        /// </summary>
        private static void Row(NdLog log, string action, string description, object severity)
        {
            log.AddRow(ref action, ref description, ref severity);
        }

        private static void Close(NdLog log)
        {
            string footer = "done";
            log.CloseLog(ref footer);
        }

        [Fact]
        public void RowsWithALongActionSeverityOrWordAreWritten()
        {
            NdLog log = new NdLog();
            string path = Path.Combine(folder, "a.log"), header = "";
            log.CreateLog(ref path, ref header);
            Row(log, "Copying the base template", "short", "ERROR");
            // Ten repeated words make a description of 109 characters.
            Row(log, "Copying the base template", string.Join(" ", Enumerable.Repeat("description", 10)), "OK");
            // A severity of 23 characters.
            Row(log, "Load", "file", "A SEVERITY OVER SIXTEEN");
            Row(log, "Load", @"C:\Users\someone\AppData\Roaming\Solbetia\DesignXpert\CustomizeTemplates\Report.xltx is missing", "WARNING");
            Close(log);

            string text = File.ReadAllText(path);
            Assert.Contains("Copying the base template|short", text);
            Assert.Contains("Copying the base template|description description", text);
            Assert.Contains("|A SEVERITY OVER SIXTEEN|", text);
            // Only the path's start after a separator and its end are required, so a row may break
            // a long description across lines.
            Assert.Contains(@"|C:\Users\someone\AppData\Roaming\Solbetia\DesignXpert\CustomizeTemplat", text);
            Assert.Contains("Report.xltx is missing", text);
        }

        [Fact]
        public void TwoLogsMadeBeforeEitherIsOpenedWriteEachToItsOwnFile()
        {
            // Both objects exist before either log is created, so state shared between instances
            // would send rows to the wrong file.
            NdLog first = new NdLog(), second = new NdLog();
            string a = Path.Combine(folder, "a.log"), b = Path.Combine(folder, "b.log"), header = "";
            first.CreateLog(ref a, ref header);
            second.CreateLog(ref b, ref header);
            Row(first, "First", "one", "OK");
            Row(second, "Second", "two", "OK");
            Close(first);
            Close(second);

            Assert.Contains("First", File.ReadAllText(a));
            // The first file must not receive the second log's row.
            Assert.DoesNotContain("Second", File.ReadAllText(a));
            Assert.Contains("Second", File.ReadAllText(b));
        }
    }
}
