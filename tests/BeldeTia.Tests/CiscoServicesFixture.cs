/*
 * Shared setup for the BeldeTia service tests. The constructor starts the server, trusts its
 * certificate and writes the URL settings file into a fresh temp folder. Param then gives each
 * test a new request object aimed at that file, and Dispose stops the server and removes the
 * folder.
 */
using System;
using System.IO;
using BeldeTia;
using CiscoServices;
using Xunit;

namespace BeldeTia.Tests
{
    /// <summary>
    /// Starts the Cisco services stand-in once, writes the CCWURLs.xml settings pointing at it into
    /// a temp folder and trusts its certificate.
    /// </summary>
    public class CiscoServicesFixture : IDisposable
    {
        public StandInServer Host { get; }
        public string Folder { get; }
        public string UrlsFile { get; }

        public CiscoServicesFixture()
        {
            Host = StandInServer.Start();
            StandInServer.TrustCertificate();
            // The GUID in the folder name keeps repeated or concurrent runs from sharing or
            // deleting each other's settings file.
            Folder = Path.Combine(Path.GetTempPath(), "BeldeTia.Tests-" + Guid.NewGuid().ToString("N"));
            UrlsFile = Host.WriteCcwUrls(Folder);
        }

        /// <summary>
        /// Returns a new object on every call, so a test that sets ConfigSetID on it does not
        /// affect other tests.
        /// </summary>
        public ConfigSetRequestParam Param(string user = "jdoe", string password = "secret")
        {
            return new ConfigSetRequestParam
            {
                UserName = user,
                Password = password,
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(UrlsFile),
                PriceListInfo = new PriceListInfo { PLID = 1109, ShortDescription = "GLUS", Currency = "USD", Description = "Global Price List US" },
            };
        }

        public void Dispose()
        {
            Host.Stop();
            // An IOException from the delete is swallowed, so a locked file cannot fail teardown
            // after the server has already stopped.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("CiscoServices")]
    public class CiscoServicesCollection : ICollectionFixture<CiscoServicesFixture> { }
}
