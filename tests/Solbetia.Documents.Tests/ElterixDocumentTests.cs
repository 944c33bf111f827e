/*
 * Tests ElterixDocument against small Word files written on the fly. Each test builds a template
 * and opens it with CreateInstance. It then applies placeholder replacements, a table fill or
 * paragraph-range edits, and saves. Finally it reopens the output with the Open XML SDK to check
 * paragraph texts, table rows or run markup. The constructor and Dispose give every test its own
 * temporary folder, so outputs of different tests never share a path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Solbetia.Documents.Interfaces;
using Xunit;

namespace Solbetia.Documents.Tests
{
    public class ElterixDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets a new GUID and
        /// its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "docs-" + Guid.NewGuid().ToString("N"));

        public ElterixDocumentTests()
        {
            Directory.CreateDirectory(dir);
            // Because the constructor runs once per test, ElterixDocument's temporary data is
            // cleared before every test starts.
            ElterixDocument.CleanTemporaryData();
        }

        public void Dispose()
        {
            // Attributes such as read-only are reset first, because a recursive Directory.Delete
            // throws on a read-only file.
            foreach (var f in Directory.GetFiles(dir)) File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DocumentFromTemplate_ReplacesPlaceholdersAndFillsTable()
        {
            string template = Path.Combine(dir, "design.docx"), output = Path.Combine(dir, "out.docx");
            TemplateMaker.Make(template);

            var doc = ElterixDocument.CreateInstance(template, output, null, false);
            Assert.True(doc.ReplaceData(new Dictionary<IElterixDocText, IElterixDocObject>
            {
                { new ElterixDocText("<ProjectName>"), new ElterixDocText("Campus LAN") },
                { new ElterixDocText("<Customer>"), new ElterixDocText("Acme") },
            }));
            // The caption "Parts" must match the suffix of the template's
            // "<ElterixTableStart_Parts>" marker. The unknown-caption test shows that any other
            // caption makes the call return false.
            Assert.True(doc.UpdateTable(new ElterixDocTable(TemplateMaker.Parts("Switch|4", "Router|2", "Cable|40"), "Parts")));
            doc.Save();

            var paragraphs = TemplateMaker.Paragraphs(output);
            Assert.Contains("Project: Campus LAN", paragraphs);
            Assert.Contains("Customer: Acme", paragraphs);
            // Once the table is filled, the start-marker paragraph is expected to be gone from the
            // body.
            Assert.DoesNotContain("<ElterixTableStart_Parts>", paragraphs);
            // The header row "Part|Qty" is kept. The template's blank row (read as "|") is
            // replaced by the three data rows, in their original order.
            Assert.Equal(new[] { "Part|Qty", "Switch|4", "Router|2", "Cable|40" }, TemplateMaker.TableRows(output));
        }

        [Fact]
        public void CreateInstance_MissingTemplate_ReturnsNull()
        {
            // A template path that does not exist yields null rather than an exception.
            Assert.Null(ElterixDocument.CreateInstance(Path.Combine(dir, "missing.docx"), Path.Combine(dir, "out.docx"), null, false));
        }

        [Fact]
        public void UpdateTable_UnknownCaption_ReturnsFalse()
        {
            string template = Path.Combine(dir, "design.docx");
            TemplateMaker.Make(template);
            var doc = ElterixDocument.CreateInstance(template, Path.Combine(dir, "out.docx"), null, false);
            // The template has no "ElterixTableStart_Cables" marker, so UpdateTable reports the
            // failure by returning false.
            Assert.False(doc.UpdateTable(new ElterixDocTable(TemplateMaker.Parts("Switch|4"), "Cables")));
        }

        [Fact]
        public void StyledReplacement_PutsItsPropertiesFirstInTheRunAndTheSizeInHalfPoints()
        {
            string template = Path.Combine(dir, "styled.docx"), output = Path.Combine(dir, "out.docx");
            // The run already has RunProperties with a Calibri RunFonts and Bold. The test can
            // therefore check that the replacement adds no second RunProperties and no second
            // RunFonts.
            Write(template, new Paragraph(new Run(new RunProperties(new RunFonts { Ascii = "Calibri" }, new Bold()), new Text("Project: <ProjectName>"))));

            var doc = ElterixDocument.CreateInstance(template, output, null, false);
            // A 12-point font is requested. WordprocessingML stores font size in half-points, so
            // the expected FontSize value is 12 × 2 = "24".
            Assert.True(doc.ReplaceData(new ElterixDocText("<ProjectName>"), new ElterixDocText("Campus LAN", new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12))));
            doc.Save();

            using (var word = WordprocessingDocument.Open(output, false))
            {
                var run = word.MainDocumentPart.Document.Body.Descendants<Run>().First();
                Assert.Equal("Project: Campus LAN", run.InnerText);
                // The WordprocessingML schema requires rPr to be the first child of a run, so the
                // properties must come before the text.
                Assert.IsType<RunProperties>(run.FirstChild);
                Assert.Single(run.Elements<RunProperties>());
                Assert.Single(run.RunProperties.Elements<RunFonts>());
                Assert.Equal("24", run.RunProperties.FontSize.Val.Value);
            }
        }

        [Fact]
        public void ParagraphRanges_KeepTheirMarkersWhenAskedAndCloneWithoutAnEndMarker()
        {
            string template = Path.Combine(dir, "ranges.docx"), output = Path.Combine(dir, "out.docx");
            // "Note A" lies between "<Notes>" and "<NotesEnd>". "<Block>" has no "<BlockEnd>"
            // paragraph anywhere.
            Write(template, Para("Intro"), Para("<Notes>"), Para("Note A"), Para("<NotesEnd>"), Para("<Block>"), Para("Line A"), Para("Line B"));

            var doc = ElterixDocument.CreateInstance(template, output, null, false);
            // With false as the second argument, only the inner paragraph "Note A" is removed.
            // Both marker paragraphs stay, as the final assertion expects.
            Assert.True(doc.RemoveParagraphs(new List<ElterixParagrapgRange> { new ElterixParagrapgRange("<Notes>", "<NotesEnd>") }, false));
            // The call is expected to succeed even though "<BlockEnd>" is absent. The output still
            // holds "<Block>", "Line A" and "Line B" exactly once each.
            Assert.True(doc.CloneParagraph(new ElterixParagrapgRange("<Block>", "<BlockEnd>"), null, true, true, false));
            doc.Save();

            // In the expected list, "Intro" is untouched and "Note A" is gone between its kept
            // markers. The block paragraphs follow unduplicated.
            Assert.Equal(new[] { "Intro", "<Notes>", "<NotesEnd>", "<Block>", "Line A", "Line B" }, TemplateMaker.Paragraphs(output));
        }

        static Paragraph Para(string text) => new Paragraph(new Run(new Text(text)));

        /// <summary>
        /// Builds a package whose only part is the main document, with the given paragraphs as its
        /// body. Tests use it for run properties or paragraph layouts that TemplateMaker does not
        /// write.
        /// </summary>
        static void Write(string path, params Paragraph[] paragraphs)
        {
            using (var word = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                word.AddMainDocumentPart().Document = new Document(new Body(paragraphs));
                word.MainDocumentPart.Document.Save();
            }
        }
    }
}
