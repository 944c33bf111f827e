/*
 * Tests garnoLin's log type through reflection: one test points the shared definitions document at
 * a fresh DOM and logs two errors, the other runs DeleteDir on a folder whose subfolder holds a
 * dot-file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using MSXML2;
using Xunit;

namespace garnoLin.Tests
{
    /// <summary>
    /// The document generator's log (the part's types are internal, and nothing in the suite calls them, so they
    /// are reached by reflection): a logged error goes to the log file and, when asked, into the errors list of
    /// the document definitions.
    /// </summary>
    public class LogFileTests
    {
        private static readonly Assembly Part = Assembly.Load("garnoLin");

        [Fact]
        public void AnErrorIsWrittenToTheLogAndAddedToTheDefinitionsErrorsList()
        {
            // A unique log path, deleted after reading, so runs neither share nor leave a file.
            string log = Path.Combine(Path.GetTempPath(), "doc-" + Guid.NewGuid().ToString("N") + ".log");
            DOMDocument60 definitions = new DOMDocument60();
            Assert.True(definitions.loadXML("<elterixDocDefinitions><body/></elterixDocDefinitions>"));
            Type general = Part.GetType("garnoLin.mdlGeneral");
            // m_xmlDoc is static, so SetValue takes null as its target; the logged errors are
            // expected in this document.
            general.GetField("m_xmlDoc").SetValue(null, definitions);

            Type logFile = Part.GetType("garnoLin.ELTERIXLogFile");
            // true lets Activator use a non-public constructor.
            object logger = Activator.CreateInstance(logFile, true);
            // The same array serves both calls; only the description and severity change before
            // the second.
            object[] args = { Enum.Parse(general.GetNestedType("MsgType"), "MsgError"), log, 0, "Excel report", "Bom.xlsx is missing", "Critical", true };
            logFile.GetMethod("LogAction").Invoke(logger, args);
            args[4] = "Visio export failed";
            args[5] = "Warning";
            logFile.GetMethod("LogAction").Invoke(logger, args);

            // The file is deleted before the asserts, so a failing assert leaves nothing behind.
            string[] lines = File.ReadAllLines(log);
            File.Delete(log);
            // The bracketed part between Error and the source is not checked.
            Assert.Contains(lines, l => l.StartsWith("Error [") && l.EndsWith("] - Excel report - Bom.xlsx is missing"));
            // Both calls added an elterixError; the first holds the first call's severity and
            // description.
            Assert.Equal(2, definitions.selectNodes("elterixDocDefinitions/body/elterixErrorsList/elterixError").length);
            IXMLDOMNode first = definitions.selectSingleNode("elterixDocDefinitions/body/elterixErrorsList/elterixError");
            Assert.Equal("Critical", first.attributes.getNamedItem("severity").nodeValue);
            Assert.Equal("Bom.xlsx is missing", first.attributes.getNamedItem("description").nodeValue);
        }

        [Fact]
        public void DeleteDir_GivesFalseForASubfolderItCannotEmpty()
        {
            // Dir lists no hidden files, so the subfolder keeps its dot-file and cannot be removed.
            string dir = Path.Combine(Path.GetTempPath(), "docs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "pictures"));
            File.WriteAllText(Path.Combine(dir, "Bom.log"), "done");
            File.WriteAllText(Path.Combine(dir, "pictures", ".lock"), "");
            Type logFile = Part.GetType("garnoLin.ELTERIXLogFile");
            object logger = Activator.CreateInstance(logFile, true);
            object result = null;
            // On a background thread with a 10-second Join, a DeleteDir that never returns fails
            // the test instead of hanging it, and cannot keep the process alive.
            var delete = new Thread(() => result = logFile.GetMethod("DeleteDir").Invoke(logger, new object[] { dir })) { IsBackground = true };
            delete.Start();
            bool ended = delete.Join(10000);
            try
            {
                Assert.True(ended, "DeleteDir did not return");
                Assert.Equal(false, result);
                // The top-level file is gone even though the result is false.
                Assert.False(File.Exists(Path.Combine(dir, "Bom.log")));
            }
            finally
            {
                // The folder is removed only once DeleteDir has ended, so the cleanup does not
                // race it.
                if (ended) Directory.Delete(dir, true);
            }
        }
    }
}
