/*
 * Drives privaZa's elterixDocument in two calls: GetSharedRequiredReports takes a header naming
 * the Word template and the output and returns, in the same string, the elterixObject tags read
 * from the template's comments; the tests fill values into those tags and pass the XML to
 * GenerateSharedDocument, which writes the output. The output is then opened with the Open XML SDK
 * to check its text, hidden paragraphs, zoom and protection. Each test works on its own copy of
 * Design.docx in a temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using privaZa;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace privaZa.Tests
{
    /// <summary>
    /// The design document as the host makes it: it asks which reports the Word template wants (its comments
    /// holding elterixObject tags), fills in the values and has the document generated from the template.
    /// </summary>
    public class DesignDocumentTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID folder for each test instance; xUnit makes one instance per test, so tests
        /// never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dd-" + Guid.NewGuid().ToString("N"));

        public DesignDocumentTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        /// <summary>Design.docx: a title, two fields, a notes paragraph shown on demand, and the protection password.</summary>
        private string MakeTemplate()
        {
            string path = Path.Combine(folder, "Design.docx");
            // Copying keeps the Design.docx beside the test assembly unchanged when SetComment
            // edits the template.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DesignDocumentTests).Assembly.Location), "Design.docx"), path);
            return path;
        }

        /// <summary>
        /// Replaces the first text of the index-th comment (zero-based, in the comments part's
        /// order) with text; the document is saved when the using block disposes it, and First
        /// throws if that comment has no text.
        /// </summary>
        private static void SetComment(string template, int index, string text)
        {
            using (WordprocessingDocument doc = WordprocessingDocument.Open(template, true))
                doc.MainDocumentPart.WordprocessingCommentsPart.Comments.Elements<W.Comment>().ElementAt(index).Descendants<W.Text>().First().Text = text;
        }

        /// <summary>
        /// Builds the header the first call needs; zoomFactor 90 is checked later on the output's
        /// settings.
        /// </summary>
        private string Header(string source, string output) =>
            $"<elterixDocDefinitions><header source=\"{source}\" output=\"{output}\" zoomFactor=\"90\" /></elterixDocDefinitions>";

        [Fact]
        public void TheTemplatesReportsAreListedAndTheDocumentIsMadeWithTheirValues()
        {
            string output = Path.Combine(folder, "Campus design.docx");
            string xml = Header(MakeTemplate(), output);
            // On success, xml is replaced by the definitions with the tags added, so it is parsed
            // afresh.
            Assert.True(elterixDocument.GetSharedRequiredReports(ref xml));

            XDocument reports = XDocument.Parse(xml);
            XElement[] tags = reports.Descendants("elterixObject").ToArray();
            // Tags come in the order of their comments: two fields, then one paragraph.
            Assert.Equal(new[] { "FIELD", "FIELD", "PARAGRAPH" }, tags.Select(t => (string)t.Attribute("type")));
            tags[0].SetAttributeValue("value", "Acme Corp");
            tags[1].SetAttributeValue("value", "Campus LAN");
            // showObject 0 keeps the paragraph's text but marks its runs hidden, as checked on
            // paragraphs[3].
            tags[2].SetAttributeValue("showObject", "0");
            xml = reports.ToString();
            int sxMode = 0;
            Assert.True(elterixDocument.GenerateSharedDocument(ref xml, ref sxMode));

            using (WordprocessingDocument doc = WordprocessingDocument.Open(output, false))
            {
                W.Paragraph[] paragraphs = doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>().ToArray();
                // Field values are filled in after their labels.
                Assert.Equal(new[] { "Design document", "Customer: Acme Corp", "Project: Campus LAN", "Notes for the installer." },
                    paragraphs.Select(p => p.InnerText));
                Assert.NotNull(paragraphs[3].Descendants<W.Run>().First(r => r.InnerText.Length > 0).RunProperties.Vanish);
                // The tag comments' range marks are gone from the body.
                Assert.Empty(doc.MainDocumentPart.Document.Body.Descendants<W.CommentRangeStart>());
                W.Settings settings = doc.MainDocumentPart.DocumentSettingsPart.Settings;
                Assert.Equal("90", settings.GetFirstChild<W.Zoom>().Percent.Value);
                W.DocumentProtection protection = settings.GetFirstChild<W.DocumentProtection>();
                // The template's password turns on forms-only editing.
                Assert.Equal("forms", protection.GetAttributes().First(a => a.LocalName == "edit").Value);
                Assert.NotNull(doc.MainDocumentPart.Document.Body.Descendants<W.FormProtection>().SingleOrDefault());
            }
        }

        [Fact]
        public void ATagOfAnUnknownTypeIsLeftOutAndTheLaterTagsKeepTheirValues()
        {
            string template = MakeTemplate();
            // The second comment now holds a CHART tag, a type the first call drops from its list.
            SetComment(template, 1, "<elterixObject type=\"CHART\" value=\"\" />");
            string output = Path.Combine(folder, "Campus design.docx");
            string xml = Header(template, output);
            Assert.True(elterixDocument.GetSharedRequiredReports(ref xml));

            XDocument reports = XDocument.Parse(xml);
            XElement[] tags = reports.Descendants("elterixObject").ToArray();
            Assert.Equal(new[] { "FIELD", "PARAGRAPH" }, tags.Select(t => (string)t.Attribute("type")));
            // tags[0] is now the project field, and its value lands in paragraph 2 rather than
            // moving up to the customer line.
            tags[0].SetAttributeValue("value", "Campus LAN");
            tags[1].SetAttributeValue("showObject", "0");
            xml = reports.ToString();
            int sxMode = 0;
            Assert.True(elterixDocument.GenerateSharedDocument(ref xml, ref sxMode));

            using (WordprocessingDocument doc = WordprocessingDocument.Open(output, false))
            {
                W.Paragraph[] paragraphs = doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>().ToArray();
                Assert.Equal("Project: Campus LAN", paragraphs[2].InnerText);
                Assert.NotNull(paragraphs[3].Descendants<W.Run>().First(r => r.InnerText.Length > 0).RunProperties.Vanish);
            }
        }

        [Fact]
        public void APasswordWithoutSectionsProtectsTheWholeDocument()
        {
            string template = MakeTemplate();
            // The first comment is replaced with a global-parameters tag carrying only a password,
            // and the tag values go back unchanged.
            SetComment(template, 0, "<elterixGlobalParameters password=\"ace\" />");
            string output = Path.Combine(folder, "Campus design.docx");
            string xml = Header(template, output);
            Assert.True(elterixDocument.GetSharedRequiredReports(ref xml));
            int sxMode = 0;
            Assert.True(elterixDocument.GenerateSharedDocument(ref xml, ref sxMode));

            using (WordprocessingDocument doc = WordprocessingDocument.Open(output, false))
            {
                W.DocumentProtection protection = doc.MainDocumentPart.DocumentSettingsPart.Settings.GetFirstChild<W.DocumentProtection>();
                // With no sections given, protection covers the whole document in forms mode.
                Assert.Equal("forms", protection.GetAttributes().First(a => a.LocalName == "edit").Value);
            }
        }

        [Fact]
        public void AnHtmlReportStopsTheDocumentWhileTheMhtComponentIsLocked()
        {
            string output = Path.Combine(folder, "Campus design.docx"), page = Path.Combine(folder, "Bom.html");
            File.WriteAllText(page, "<html><body><table><tr><td>C9300-24T</td></tr></table></body></html>");
            string xml = Header(MakeTemplate(), output);
            Assert.True(elterixDocument.GetSharedRequiredReports(ref xml));
            XDocument reports = XDocument.Parse(xml);
            XElement report = reports.Descendants("elterixObject").First();
            // The first tag is turned into an HTML report pointing at the page written above.
            report.SetAttributeValue("type", "HTML");
            report.SetAttributeValue("filePath", page);
            xml = reports.ToString();
            int sxMode = 0;
            // The call still returns true, yet no output file appears.
            Assert.True(elterixDocument.GenerateSharedDocument(ref xml, ref sxMode));
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void AnOutputNameWithoutExtensionIsRefusedAndNothingIsWritten()
        {
            string xml = Header(MakeTemplate(), Path.Combine(folder, "Campus design"));
            // The first call returns false for an output name without an extension.
            Assert.False(elterixDocument.GetSharedRequiredReports(ref xml));
            // The folder still holds only the template copy.
            Assert.Single(Directory.GetFiles(folder));
        }
    }
}
