/*
 * Runs a second local test server on port 47323, with its own user, storage folder and a copy of
 * the system XML rewritten to point at it, and checks that a BOM with accented text reaches the
 * server's storage with its text unchanged. The fixture creates the temp folder, writes the
 * rewritten settings and starts the server. The test then logs in, creates a design bucket and
 * looks up its Id. It records that Id on the project, writes the BOM and uploads it. Finally it
 * compares the stored file with the original. Dispose stops the server before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Consts = RenveRix.common.Consts;

namespace QuoteXpertConnector.Tests
{
    /// <summary>A server of its own on another port, with the settings pointed at it.</summary>
    public class BomUploadServerFixture : IDisposable
    {
        // A user of its own, so the connector fetches a new token rather than reusing one issued by the other server.
        public const string User = "gus.qx";
        public readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quotexpert-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly QuoteXpertServer.QuoteXpertServer Server;
        public readonly string SystemXml;

        public BomUploadServerFixture()
        {
            SystemXml = Path.Combine(Dir, "QuoteXpert.system.xml");
            // The bundled settings target port 47313, which ServerFixture's server listens on, so
            // each ":47313/" is swapped for ":47323/" to send this fixture's connector to its own
            // server instead.
            File.WriteAllText(SystemXml, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuoteXpert.system.xml")).Replace(":47313/", ":47323/"));
            Server = new QuoteXpertServer.QuoteXpertServer(47323, Path.Combine(Dir, "storage"), User, ServerFixture.Password);
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
            // An IOException while deleting is ignored so teardown cannot fail the run, at the
            // cost of leaving the temp folder behind.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class QuoteXpertBomUploadTests : IClassFixture<BomUploadServerFixture>
    {
        private readonly BomUploadServerFixture _f;
        public QuoteXpertBomUploadTests(BomUploadServerFixture f) { _f = f; }

        [Fact]
        public void ABomWithAccentedTextIsUploadedUnchanged()
        {
            var ctx = new TestContext(_f.SystemXml, BomUploadServerFixture.User, ServerFixture.Password);
            var crm = new Creator().CreateCRM(_f.SystemXml);
            string err = "";
            var rc = Consts.ReturnCode.Success;
            Assert.True(crm.Login(ctx, ctx.Credentials.Username, ctx.Credentials.Password, "", ref err, ref rc), err);
            Assert.True(QuoteXpertInfra.Instance.AddNewDesignBucket(_f.SystemXml, "Lyon", ref err, ref rc), err);
            var buckets = new List<Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket>();
            Assert.True(QuoteXpertInfra.Instance.GetDesignBuckets(_f.SystemXml, "", ref buckets, ref err, ref rc));
            // Find matches the name exactly and returns null when no bucket is called "Lyon", so a
            // failed creation surfaces here as a NullReferenceException.
            Guid bucket = buckets.Find(b => b.Name == "Lyon").Id;
            ((TestProject)ctx.Project).SetAttributeValue(".QX", "DesignBucket Id", bucket.ToString());
            string bom = Path.Combine(_f.Dir, "Lyon.bom.xml");
            File.WriteAllText(bom, "<bom><line sku=\"C9300-48P\" name=\"Câble réseau\" qty=\"4\"/></bom>");

            Assert.True(crm.UploadFile(bom, ctx, "DesignBucket", "", "", false, "BomUploadService", ref rc, ref err), err);

            // The test expects the first upload into a bucket to be stored under storage/<bucket
            // Id>/bom-1.xml; comparing the text of the two files shows the accented characters
            // survived the round trip.
            Assert.Equal(File.ReadAllText(bom), File.ReadAllText(Path.Combine(_f.Dir, "storage", bucket.ToString(), "bom-1.xml")));
        }
    }
}
