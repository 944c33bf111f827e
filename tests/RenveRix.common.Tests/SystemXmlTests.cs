/*
 * Copies the bundled DravoVex.system.xml into a fresh temp folder for each test, so the edits
 * below never touch the shared file. One test reads the connector settings through ECMXml. The
 * other checks the protected-content hash. UpdateProtectedContent stores a 32-character value that
 * ComputeContentHash reproduces. Changing the password's value leaves that hash as it is, changing
 * MaxUploadFileSize alters it, and a missing file gives an empty string.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using RenveRix.common;
using RenveRix.common.xml;
using Xunit;

namespace RenveRix.common.Tests
{
    public class SystemXmlTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renverix-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string _xml;

        public SystemXmlTests()
        {
            Logging.Init();
            _xml = Path.Combine(_dir, "DravoVex.system.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DravoVex.system.xml"), _xml);
        }

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void ReadsTheConnectorSettingsOfTheSystemXml()
        {
            var xml = new ECMXml(_xml);

            Assert.Equal("DravoVex", xml.SystemName);
            Assert.Equal("http://127.0.0.1:47312/central/", xml.TargetUrl);
            Assert.Equal("DravoVexTemp", xml.TempFolderPath);
            Assert.Equal(40, xml.MaxUploadFileSize);
            Assert.Equal("secret", xml.Password);
            // Assert.Same requires the very instance Consts.CheckInTypes.Minor, not just an equal
            // value.
            Assert.Same(Consts.CheckInTypes.Minor, xml.CheckInTypePolicy);
            Assert.Equal(Consts.ECMMode.UploadOnly, xml.ECMMode);
            // The upload locations are expected in the order the file lists them.
            Assert.Equal(new[] { ECMXml.FileLocationElement.SourceType.Static, ECMXml.FileLocationElement.SourceType.DesignXpertAttribute, ECMXml.FileLocationElement.SourceType.SystemAttribute },
                xml.FileUploadLocation.Select(e => e.Source).ToArray());
            Assert.Equal(2, xml.DxToECM.DxFiles.Count);
            Assert.Equal(new[] { "Customer", "Kind" }, xml.DxToECM.DxFiles[0].Metadata.Select(m => m.Destination).ToArray());
            Assert.Equal(new[] { "Customer Name", "Site Code" }, xml.GetAllMetadataProjectAttributes().ToArray());
        }

        [Fact]
        public void TheProtectedContentHashCoversEverythingButThePassword()
        {
            Helper.Instance.UpdateProtectedContent(_xml);
            string stored = Stored();
            // The stored hash is read back from the file and must be exactly 32 characters long.
            Assert.Equal(32, stored.Length);
            Assert.Equal(stored, Helper.Instance.ComputeContentHash(_xml));

            // Only the password element's value attribute changes here, and the hash must stay the
            // same.
            Edit("password", "value", "another secret");
            Assert.Equal(stored, Helper.Instance.ComputeContentHash(_xml));

            // MaxUploadFileSize's text goes from 40 to 400, which must change the hash.
            Edit("MaxUploadFileSize", null, "400");
            Assert.NotEqual(stored, Helper.Instance.ComputeContentHash(_xml));
            Assert.Equal("", Helper.Instance.ComputeContentHash(Path.Combine(_dir, "missing.xml")));
        }

        /// <summary>
        /// Reads the value attribute of the root's protectedContent element; this throws if
        /// UpdateProtectedContent has not written it yet.
        /// </summary>
        private string Stored()
        {
            var doc = new XmlDocument();
            doc.Load(_xml);
            return doc.DocumentElement.SelectSingleNode("protectedContent").Attributes["value"].Value;
        }

        /// <summary>
        /// A null attribute means the element's inner text is replaced; otherwise that attribute's
        /// value is set. The file is then saved in place.
        /// </summary>
        private void Edit(string element, string attribute, string value)
        {
            var doc = new XmlDocument();
            doc.Load(_xml);
            var node = doc.DocumentElement.SelectSingleNode(element);
            if (attribute == null) node.InnerText = value; else node.Attributes[attribute].Value = value;
            doc.Save(_xml);
        }
    }
}
