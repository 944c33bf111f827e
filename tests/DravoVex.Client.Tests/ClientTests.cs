/*
 * Drives the client singleton against the cloud from CloudFixture, which xUnit shares across all
 * tests in the class. A test gets an identity token, builds a project folder with Project, and
 * calls UploadData or GetIdentityToken with ref return code and error. It then reads what was
 * stored back through the fixture's authenticated Get. Each test uses its own project name,
 * because all of them write under the same fixture folder.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using DravoVex.Client.classes;
using DravoVex.Public.Tokens;
using Newtonsoft.Json;
using RenveRix.common;
using Xunit;
using static RenveRix.common.Consts;
using FileType = DravoVex.Client.classes.UploadData.UploadFileItem.FileType;

namespace DravoVex.Client.Tests
{
    public class ClientTests : IClassFixture<CloudFixture>
    {
        private readonly CloudFixture _f;
        public ClientTests(CloudFixture f) { _f = f; }

        /// <summary>
        /// Logs in with the fixture's user; on failure the returned error text becomes the assert
        /// message.
        /// </summary>
        private string Token()
        {
            string token = "", err = "";
            var rc = ReturnCode.Success;
            Assert.True(Client.classes.Client.Instance.GetIdentityToken(CloudFixture.User, CloudFixture.Password, ref token, ref rc, ref err), err);
            return token;
        }

        /// <summary>
        /// Writes each file as "content of &lt;name&gt;" into a folder named after the project and
        /// adds an item with its type, selection flag and an "about &lt;name&gt;" comment; the zip
        /// path sits beside the folder.
        /// </summary>
        private UploadData Project(string name, params (string file, FileType type, bool selected)[] files)
        {
            string folder = Directory.CreateDirectory(Path.Combine(_f.Dir, name)).FullName;
            var data = new UploadData
            {
                FolderName = folder,
                ZipFileName = Path.Combine(_f.Dir, name + ".zip"),
                FilesToUpload = new List<UploadData.UploadFileItem>()
            };
            foreach (var (file, type, selected) in files)
            {
                File.WriteAllText(Path.Combine(folder, file), "content of " + file);
                data.FilesToUpload.Add(new UploadData.UploadFileItem { FullPath = Path.Combine(folder, file), TypeFile = type, IsSelected = selected, Comment = "about " + file });
            }
            return data;
        }

        [Fact]
        public void UploadsThePackageWithItsAssetsAndEachUploadIsANewVersion()
        {
            string token = Token();
            // Five files, the last of them not selected.
            var data = Project("Campus", ("Campus.npz", FileType.Project, true), ("Campus BOM.xls", FileType.BOM, true),
                ("Floor 1.jpg", FileType.DrawingImage, true), ("Campus.xml", FileType.ReportXML, true), ("Floor 2.jpg", FileType.DrawingImage, false));
            string err = "";
            var rc = ReturnCode.Success;

            Assert.True(Client.classes.Client.Instance.UploadData(token, data, ref rc, ref err), err);
            // Changes the project file between the two uploads, so the second upload stores
            // different content.
            File.AppendAllText(Path.Combine(data.FolderName, "Campus.npz"), " v2");
            Assert.True(Client.classes.Client.Instance.UploadData(token, data, ref rc, ref err), err);

            var manifest = JsonConvert.DeserializeObject<PackageManifestToken>(Encoding.UTF8.GetString(_f.Get("Campus", token)));
            // Two uploads of the same package give version 2.
            Assert.Equal(2, manifest.LastVersion);
            Assert.Equal(CloudFixture.User, manifest.UserId);
            // Only the four selected files appear as assets, in the order given; the unselected
            // image is left out.
            Assert.Equal(new[] { "Campus.npz", "Campus BOM.xls", "Floor 1.jpg", "Campus.xml" }, manifest.Assets.Select(a => a.MetaKey).ToArray());
            // How file types map to asset kinds: Project to ProjectFile, BOM to
            // BillOfMaterialFile, DrawingImage to DrawingImage, ReportXML to CustomerData.
            Assert.Equal(new[] { AssetType.ProjectFile, AssetType.BillOfMaterialFile, AssetType.DrawingImage, AssetType.CustomerData }, manifest.Assets.Select(a => a.Kind).ToArray());
            Assert.True(manifest.Assets[0].IsCompressed);
            Assert.Equal("about Campus BOM.xls", manifest.Assets[1].Comments);
            Assert.Equal("content of Campus.npz v2", Encoding.UTF8.GetString(_f.Get("Campus/assets/Campus.npz", token)));
            // Without a version query the newest content comes back; with version=1 the first
            // upload's content does.
            Assert.Equal("content of Campus.npz", Encoding.UTF8.GetString(_f.Get("Campus/assets/Campus.npz?version=1", token)));
            // The stored package content is a zip with five entries, while the manifest lists four
            // assets.
            using (var zip = new ZipArchive(new MemoryStream(_f.Get("Campus/content", token))))
                Assert.Equal(5, zip.Entries.Count);
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheCloudsMessage()
        {
            string token = "", err = "";
            var rc = ReturnCode.Success;

            // This password differs from the fixture's only in letter case, and it is refused.
            Assert.False(Client.classes.Client.Instance.GetIdentityToken(CloudFixture.User, "blue-sky-42", ref token, ref rc, ref err));

            Assert.Equal(ReturnCode.ErrorIncorrectUsernameOrPassword, rc);
            // The error text equals the client's resource string for that key.
            Assert.Equal(Helper.Instance.GetResourceKey("DX_DRAVOVEX_INCORRECT_USERNAME_OR_PASSWORD"), err);
            Assert.Equal("", token);
        }

        [Fact]
        public void ATokenTheCloudDidNotIssueIsRefused()
        {
            var data = Project("Forged", ("Forged.npz", FileType.Project, true));
            string err = "";
            var rc = ReturnCode.Success;
            // A bare SAML 1.0 assertion element that the cloud never issued.
            string forged = "<saml:Assertion AssertionID=\"_0\" xmlns:saml=\"urn:oasis:names:tc:SAML:1.0:assertion\"/>";

            Assert.False(Client.classes.Client.Instance.UploadData(forged, data, ref rc, ref err));

            Assert.Equal(ReturnCode.ErrorAuthorization, rc);
            // Nothing was stored: a real token then gets 404 for that package, which WebClient
            // raises as a WebException.
            var e = Assert.Throws<WebException>(() => _f.Get("Forged", Token()));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
        }

        [Fact]
        public void AZipOverTheSizeLimitIsNotSent()
        {
            var data = Project("Big", ("Big.npz", FileType.Project, true));
            // 2560 × 1024 = 2621440 seeded random bytes, which compress poorly, so the zip stays
            // large.
            var random = new byte[2560 * 1024];
            new System.Random(7).NextBytes(random);
            File.WriteAllBytes(Path.Combine(data.FolderName, "Big.npz"), random);
            // With the limit set to 1, the zip exceeds it and the upload stops before sending,
            // returning ErrorZipCapacity.
            data.MaxFileSize = 1;
            string err = "";
            var rc = ReturnCode.Success;

            Assert.False(Client.classes.Client.Instance.UploadData(Token(), data, ref rc, ref err));

            Assert.Equal(ReturnCode.ErrorZipCapacity, rc);
            Assert.Equal(Helper.Instance.GetResourceKey("DRAVOVEX_FILE_SIZE_EXCEEDED_MESSAGE"), err);
        }
    }
}
