/*
 * Checks that the Logger_deprecated singleton writes a warning to ProgrammerLogger and a message
 * to OneMessageLogger without first being stopped or resumed. The test attaches one MemoryAppender
 * to both log4net loggers in the repository of Logger_deprecated's assembly and marks that
 * hierarchy as configured. Afterwards it removes the appender and restores the flag.
 */
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Solbetia.Foundation.Logger.Log4Net;
using Xunit;

namespace Solbetia.Foundation.Logger.Log4Net.Tests
{
    public class Logger_deprecatedTests
    {
        // Older callers write through the singleton without stopping or resuming its loggers first.
        [Fact]
        public void BothLoggersWriteWithoutAResumeFirst()
        {
            var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Logger_deprecated).Assembly);
            var loggers = new[] { "ProgrammerLogger", "OneMessageLogger" }.Select(n => (log4net.Repository.Hierarchy.Logger)hierarchy.GetLogger(n)).ToArray();
            var memory = new MemoryAppender();
            bool configured = hierarchy.Configured;
            foreach (var logger in loggers) logger.AddAppender(memory);
            // A log4net hierarchy that is not marked configured treats every level as disabled, so
            // without this no events would reach the appender.
            hierarchy.Configured = true;
            try
            {
                Logger_deprecated.Instance.WriteWarning("order 3 has no price");
                Logger_deprecated.Instance.CreateOneMessageLogger("export-report", "42 rows exported", Logger_deprecated.LogMessageLevel.Info);

                // EndsWith allows for text rendered ahead of the warning; the one-message event is
                // matched exactly.
                Assert.Contains(memory.GetEvents(), e => e.LoggerName == "ProgrammerLogger" && e.RenderedMessage.EndsWith("order 3 has no price"));
                Assert.Contains(memory.GetEvents(), e => e.LoggerName == "OneMessageLogger" && e.RenderedMessage == "42 rows exported");
            }
            finally
            {
                foreach (var logger in loggers) logger.RemoveAppender(memory);
                hierarchy.Configured = configured;
            }
        }
    }
}
