/*
 * Checks three behaviours of the common library: the defaults ECMXml uses when optional tags are
 * missing, HTML escaping of quotes and other special characters, and which RepositoryToDX mapping
 * becomes the object-name attribute. Load wraps a fragment in a system element that already names
 * the DravoVex ECM system.
 */
using System;
using System.IO;
using System.Xml;
using RenveRix.common.xml;
using Xunit;

namespace RenveRix.common.Tests
{
    public class RenveRixCommonTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "renverix-" + Guid.NewGuid().ToString("N"))).FullName;

        public RenveRixCommonTests() { Logging.Init(); }

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Each call writes to a new, uniquely named file, so several loads in one test do not
        /// overwrite each other.
        /// </summary>
        private ECMXml Load(string body)
        {
            string path = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<system><ECMSystem name=\"DravoVex\" />" + body + "</system>");
            return new ECMXml(path);
        }

        [Fact]
        public void ASystemXmlWithoutTheOptionalTagsLoadsWithItsDefaults()
        {
            ECMXml xml = Load("<GroupAttributeName>.DravoVexECM</GroupAttributeName><LandingPageURL>http://127.0.0.1/mysite</LandingPageURL>");

            Assert.Equal(".DravoVexECM", xml.GroupAttributeName);
            // AddMissingAttributes reads as true when its tag is absent.
            Assert.True(xml.AddMissingAttributes);
            string landing = "http://127.0.0.1/personal/" + Environment.UserName;
            Assert.Equal(landing, xml.LandingPageUrl);
            // Reading the property a second time checks that repeated access returns the same URL
            // rather than transforming it again.
            Assert.Equal(landing, xml.LandingPageUrl);
            // Without a LandingPageURL tag the property is null, not empty.
            Assert.Null(Load("").LandingPageUrl);
        }

        [Fact]
        public void QuotesAreEscapedAsTheyStand()
        {
            string text = "Rack \"A\" & <B>";
            Helper.Instance.ReplaceHtmlSpecialCharcters(ref text);
            // Double quotes, ampersand and angle brackets are each replaced by their HTML
            // entities.
            Assert.Equal("Rack &quot;A&quot; &amp; &lt;B&gt;", text);
        }

        [Fact]
        public void TheObjectNameIsTheSecondMappingWhateverItsSourceId()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<RepositoryToDX><ObjectMapping SourceID=\"0\" TargetAttribute=\"Opportunity Id\" IsObjectId=\"true\" />"
                + "<ObjectMapping SourceID=\"2\" TargetAttribute=\"Opportunity Name\" IsObjectName=\"true\" /></RepositoryToDX>");
            var repository = new RepositoryToDX();
            repository.Init(doc.DocumentElement, "Opportunity");

            // The mapping flagged IsObjectName supplies the object-name attribute even though its
            // SourceID is 2.
            Assert.Equal("Opportunity Name", repository.ObjectNameProjectAttribute);
        }
    }
}
