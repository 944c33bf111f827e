/*
 * Starts one local server on port 47313 that every test in the class shares through IClassFixture,
 * then drives the connector against it: login, design bucket creation and lookup, selection, BOM
 * upload with project attributes, URL generation, and the refusal cases. Because the server and
 * its storage persist across the tests, each test creates buckets under its own names. A name
 * reused in any letter case would be refused, as the duplicate-name test shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using RenveRix.common;
using RenveRix.common.interfaces;
using Xunit;
using Consts = RenveRix.common.Consts;

namespace QuoteXpertConnector.Tests
{
    /// <summary>
    /// Owns the shared server's temp storage folder. Its Password is also used by
    /// BomUploadServerFixture, so both servers accept the same password.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string User = "quinn.qx";
        public const string Password = "Quote-2-Cash";
        public readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quotexpert-" + Guid.NewGuid().ToString("N"))).FullName;
        public readonly QuoteXpertServer.QuoteXpertServer Server;
        /// <summary>
        /// The bundled settings file is used as it stands, because it already targets this server's
        /// port 47313.
        /// </summary>
        public readonly string SystemXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QuoteXpert.system.xml");

        public ServerFixture()
        {
            Server = new QuoteXpertServer.QuoteXpertServer(47313, Path.Combine(Dir, "storage"), User, Password);
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class QuoteXpertTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _f;
        public QuoteXpertTests(ServerFixture f) { _f = f; }

        /// <summary>
        /// Builds a connector from the settings file and logs in with the context's credentials,
        /// failing the test with the connector's error text if login is refused.
        /// </summary>
        private ICRM SignedIn(TestContext ctx)
        {
            ICRM crm = new Creator().CreateCRM(_f.SystemXml);
            string err = "";
            var rc = Consts.ReturnCode.Success;
            Assert.True(crm.Login(ctx, ctx.Credentials.Username, ctx.Credentials.Password, "", ref err, ref rc), err);
            return crm;
        }

        [Fact]
        public void UploadsTheProjectsBomIntoANewDesignBucket()
        {
            var ctx = new TestContext(_f.SystemXml, ServerFixture.User, ServerFixture.Password);
            ICRM crm = SignedIn(ctx);
            string err = "";
            var rc = Consts.ReturnCode.Success;
            Assert.True(QuoteXpertInfra.Instance.AddNewDesignBucket(_f.SystemXml, "Campus Q3", ref err, ref rc), err);
            Assert.True(QuoteXpertInfra.Instance.AddNewDesignBucket(_f.SystemXml, "Campus Q4", ref err, ref rc), err);
            var buckets = new List<Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket>();
            Assert.True(QuoteXpertInfra.Instance.GetDesignBuckets(_f.SystemXml, "", ref buckets, ref err, ref rc));
            var q3 = buckets.Find(b => b.Name == "Campus Q3");

            var results = new Dictionary<int, string>();
            // The template's {0} and {1} are filled with the project name and the chosen bucket's
            // name. With ProjectName "Campus" and bucket "Campus Q3" it becomes "Send Campus to
            // Campus Q3?".
            string question = "Send {0} to {1}?";
            Assert.True(crm.SelectFromCRM(ctx, "", q3.Id.ToString(), "DesignBucket", ref results, ref rc, ref err, ref question));
            Assert.Equal("Send Campus to Campus Q3?", question);
            // The selected bucket's Id comes back in results under key 0, and the rest of the test
            // reuses it as the upload target.
            Assert.Equal(q3.Id.ToString(), results[0]);

            var project = (TestProject)ctx.Project;
            // The upload takes its target bucket from the ".QX" group's "DesignBucket Id"
            // attribute, as the storage path checked below confirms.
            project.SetAttributeValue(".QX", "DesignBucket Id", results[0]);
            // An empty group stores these under keys "|Customer" and "|Site", which TestProject
            // reports as ungrouped project attributes; the server writes them into
            // properties-1.txt.
            project.SetAttributeValue("", "Customer", "Northwind");
            project.SetAttributeValue("", "Site", "Building 4");
            string bom = Path.Combine(_f.Dir, "Campus.bom.xml");
            File.WriteAllText(bom, "<bom><line sku=\"C9300-48P\" qty=\"4\"/><line sku=\"C9500-24Y4C\" qty=\"2\"/></bom>");
            Assert.True(crm.UploadFile(bom, ctx, "DesignBucket", "", "", false, "BomUploadService", ref rc, ref err), err);

            string url = "";
            Assert.True(crm.GenerateObjectURL(results[0], "DesignBucket", ref url, ref err, ref rc));
            // The generated URL is a prefix, and appending the bucket Id to it downloads the
            // uploaded BOM's text.
            Assert.Equal(File.ReadAllText(bom), new WebClient().DownloadString(url + results[0]));
            Assert.Equal(new[] { "Customer=Northwind", "Site=Building 4" }, File.ReadAllLines(Path.Combine(_f.Dir, "storage", results[0], "properties-1.txt")));
            Assert.Equal(Consts.ReturnCode.Success, rc);
        }

        [Fact]
        public void AWrongPasswordIsRefusedAsAQuoteXpertLoginFailure()
        {
            // The password differs from the real one only in letter case, so this checks that the
            // comparison is case-sensitive.
            var ctx = new TestContext(_f.SystemXml, ServerFixture.User, "quote-2-cash");
            ICRM crm = new Creator().CreateCRM(_f.SystemXml);
            string err = "";
            var rc = Consts.ReturnCode.Success;

            Assert.False(crm.Login(ctx, ref err, ref rc));

            Assert.Equal(Consts.ReturnCode.ErrorIncorrectUsernameOrPassword, rc);
            Assert.Equal(Helper.Instance.GetResourceKey("QX_LOGIN_FAILED_MESSAGE"), err);
            // A refused login leaves CRMSystemURL null or empty.
            Assert.Equal("", crm.CRMSystemURL ?? "");
        }

        [Fact]
        public void ABucketNameTakenTwiceOrAMissingBomIsRefused()
        {
            var ctx = new TestContext(_f.SystemXml, ServerFixture.User, ServerFixture.Password);
            ICRM crm = SignedIn(ctx);
            string err = "";
            var rc = Consts.ReturnCode.Success;
            Assert.True(QuoteXpertInfra.Instance.AddNewDesignBucket(_f.SystemXml, "Branch offices", ref err, ref rc), err);

            // Only the case differs from the name created above, so the server's name check
            // ignores case.
            Assert.False(QuoteXpertInfra.Instance.AddNewDesignBucket(_f.SystemXml, "branch offices", ref err, ref rc));

            // No file is written at this path, so the upload must fail before reaching the server
            // and report ErrorFileNotFound in rc.
            Assert.False(crm.UploadFile(Path.Combine(_f.Dir, "none.bom.xml"), ctx, "DesignBucket", "", "", false, "BomUploadService", ref rc, ref err));
            Assert.Equal(Consts.ReturnCode.ErrorFileNotFound, rc);
        }
    }
}
