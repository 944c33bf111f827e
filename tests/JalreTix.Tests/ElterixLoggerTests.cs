/*
 * Registers a RecordingLoggerFactory with InitManager, then checks that the default logger and a
 * named logger from ElterixLogger.Instance write into that factory's loggers. The loggers are
 * keyed "Default" and the given name, and each line is prefixed with its level.
 */
using JalreTix;
using Xunit;

namespace JalreTix.Tests
{
    public class ElterixLoggerTests
    {
        [Fact]
        public void RoutesToTheRegisteredFactorysLoggers()
        {
            var factory = new RecordingLoggerFactory();
            ElterixLogger.InitManager(factory);

            ElterixLogger.Instance.DefaultLogger.WriteInfo("started");
            ElterixLogger.Instance.GetLogger("Pricing").WriteError("no price list");

            Assert.Equal(new[] { "INFO started" }, factory.Loggers["Default"].Lines);
            Assert.Equal(new[] { "ERROR no price list" }, factory.Loggers["Pricing"].Lines);
        }
    }
}
