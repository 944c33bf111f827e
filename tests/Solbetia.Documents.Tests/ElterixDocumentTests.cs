using System;
using System.Collections.Generic;
using System.IO;
using Solbetia.Documents.Interfaces;
using Xunit;

namespace Solbetia.Documents.Tests
{
    public class ElterixDocumentTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "docs-" + Guid.NewGuid().ToString("N"));

        public ElterixDocumentTests()
        {
            Directory.CreateDirectory(dir);
            ElterixDocument.CleanTemporaryData();
        }

        public void Dispose()
        {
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
            Assert.True(doc.UpdateTable(new ElterixDocTable(TemplateMaker.Parts("Switch|4", "Router|2", "Cable|40"), "Parts")));
            doc.Save();

            var paragraphs = TemplateMaker.Paragraphs(output);
            Assert.Contains("Project: Campus LAN", paragraphs);
            Assert.Contains("Customer: Acme", paragraphs);
            Assert.DoesNotContain("<ElterixTableStart_Parts>", paragraphs);
            Assert.Equal(new[] { "Part|Qty", "Switch|4", "Router|2", "Cable|40" }, TemplateMaker.TableRows(output));
        }

        [Fact]
        public void CreateInstance_MissingTemplate_ReturnsNull()
        {
            Assert.Null(ElterixDocument.CreateInstance(Path.Combine(dir, "missing.docx"), Path.Combine(dir, "out.docx"), null, false));
        }

        [Fact]
        public void UpdateTable_UnknownCaption_ReturnsFalse()
        {
            string template = Path.Combine(dir, "design.docx");
            TemplateMaker.Make(template);
            var doc = ElterixDocument.CreateInstance(template, Path.Combine(dir, "out.docx"), null, false);
            Assert.False(doc.UpdateTable(new ElterixDocTable(TemplateMaker.Parts("Switch|4"), "Cables")));
        }
    }
}
