using System.Reflection;
using Xunit;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat.Tests
{
    /// <summary>
    /// The repository window's download (JNXBrowser's download callback, as the window's view model calls it).
    /// </summary>
    [Collection("Hub")]
    public class JNXBrowserTests
    {
        readonly HubServer.HubServer hub;

        public JNXBrowserTests(HubUser user)
        {
            hub = user.Hub;
        }

        [Fact]
        public void ADownloadThatFailsOnTheNetwork_LeavesTheHubAvailableForTheNextOperation()
        {
            MethodInfo download = typeof(JNXBrowser).GetMethod("DownloadProject", BindingFlags.NonPublic | BindingFlags.Static);
            hub.Stop(); // the Hub can no longer be reached
            try
            {
                Assert.Throws<TargetInvocationException>(() => download.Invoke(null, new object[] { null, "P-7", "Office" }));
            }
            finally
            {
                hub.Start();
            }

            Assert.True(ParamHelper.IsAvailable);
        }
    }
}
