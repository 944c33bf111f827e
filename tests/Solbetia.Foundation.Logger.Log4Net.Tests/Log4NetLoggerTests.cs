/*
 * Each test writes a fresh log4net configuration into a new temp folder and calls
 * Log4NetLogger.Instance.Init with it, then logs through the singleton's loggers and reads back
 * the files the appenders wrote. Lines take the form "LEVEL Caller message", and the caller is
 * either the calling test method or an explicit assembly, class and method.
 */
using System;
using System.IO;
using Solbetia.Foundation.Logger.Interfaces.Consts;
using Solbetia.Foundation.Logger.Log4Net;
using Xunit;

namespace Solbetia.Foundation.Logger.Log4Net.Tests
{
    public class Log4NetLoggerTests
    {
        // Writes a log4net configuration beside the logger's DLL (where Init looks for it) that sends
        // DefaultLogger to app.log and OneMessageLogger to <LogName>.log in a new temp folder.
        private static void Configure(out string folder)
        {
            // A new GUID-named folder per call keeps the tests from reading each other's log
            // files.
            folder = Path.Combine(Path.GetTempPath(), "l4n-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The config file name is unique too, so each Init loads this call's appenders and not
            // an earlier test's.
            var name = "log4net." + Guid.NewGuid().ToString("N") + ".config";
            var dir = Path.GetDirectoryName(typeof(Log4NetLogger).Assembly.Location);
            File.WriteAllText(Path.Combine(dir, name),
$@"<log4net>
  <appender name='App' type='log4net.Appender.FileAppender'>
    <file value='{Path.Combine(folder, "app.log")}' />
    <layout type='log4net.Layout.PatternLayout'><conversionPattern value='%level %message%newline' /></layout>
  </appender>
  <appender name='One' type='log4net.Appender.FileAppender'>
    <file type='log4net.Util.PatternString' value='{folder}/%property{{LogName}}.log' />
    <layout type='log4net.Layout.PatternLayout'><conversionPattern value='%level %message%newline' /></layout>
  </appender>
  <logger name='DefaultLogger'><level value='INFO' /><appender-ref ref='App' /></logger>
  <logger name='OneMessageLogger'><level value='ALL' /><appender-ref ref='One' /></logger>
</log4net>");
            // Only the file name is passed; Init finds the file beside the logger's DLL.
            Log4NetLogger.Instance.Init(name);
        }

        private static string Read(string file)
        {
            // FileShare.ReadWrite lets the test read the file while the FileAppender may still
            // hold it open for writing.
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }

        [Fact]
        public void DefaultLoggerWritesLinesWithTheCallerAndDropsLevelsBelowTheConfiguredOne()
        {
            Configure(out var folder);
            var logger = Log4NetLogger.Instance.DefaultLogger;

            logger.WriteInfo("order 1 saved");
            logger.WriteWarning("order 2 has no price");
            // DefaultLogger is configured at INFO, so this Debug line must not reach app.log.
            logger.WriteDebug("not wanted");

            var text = Read(Path.Combine(folder, "app.log"));
            // "Class.Method" of the calling test is written between the level and the message.
            Assert.Contains("INFO Log4NetLoggerTests.DefaultLoggerWritesLinesWithTheCallerAndDropsLevelsBelowTheConfiguredOne order 1 saved", text);
            Assert.Contains("WARN Log4NetLoggerTests.DefaultLoggerWritesLinesWithTheCallerAndDropsLevelsBelowTheConfiguredOne order 2 has no price", text);
            Assert.DoesNotContain("not wanted", text);
        }

        [Fact]
        public void EveryLevelCarriesTheExceptionAndAnUnknownLoggerNameFallsBackToDefault()
        {
            Configure(out var folder);
            // No logger of this name is configured, so writes land in DefaultLogger's app.log.
            var logger = Log4NetLogger.Instance.GetLogger("NoSuchLogger");

            logger.WriteError("save failed", new InvalidOperationException("disk full"));
            logger.WriteWarning("retrying", new InvalidOperationException("disk still full"));
            // The three extra arguments replace the detected caller, giving the prefix
            // "Asm.Cls.Run".
            logger.WriteInfo("done", "Asm", "Cls", "Run");

            var text = Read(Path.Combine(folder, "app.log"));
            // The exception follows the message after a newline, two tabs and "Stack Trace:", as
            // its type and message.
            Assert.Contains("save failed\n\t\tStack Trace:System.InvalidOperationException: disk full", text);
            Assert.Contains("retrying\n\t\tStack Trace:System.InvalidOperationException: disk still full", text);
            Assert.Contains("INFO Asm.Cls.Run done", text);
        }

        [Fact]
        public void OneMessageLoggerWritesToTheFileNamedByTheLogName()
        {
            Configure(out var folder);

            // "export-report" fills %property{LogName} in the One appender's file pattern, so the
            // line goes to export-report.log; Warning is written as WARN.
            Log4NetLogger.Instance.CreateOneMessageLogger("export-report", "42 rows exported", LogMessageLevel.Warning);

            Assert.Contains("WARN 42 rows exported", Read(Path.Combine(folder, "export-report.log")));
        }
    }
}
