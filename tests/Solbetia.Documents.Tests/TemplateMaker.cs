/*
 * Writes and reads back the Word files the document tests use. Make writes a template with two
 * placeholder paragraphs and a header-plus-blank-row table between "Parts" start and end markers.
 * Parts builds the matching two-column DataTable from "name|qty" strings. Paragraphs and TableRows
 * reopen a saved file read-only and return its texts for the assertions.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Solbetia.Documents.Tests
{
    /// <summary>Writes a design-document template: two placeholders and a "Parts" table between its caption markers.</summary>
    public static class TemplateMaker
    {
        public static void Make(string path)
        {
            using (var doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                var main = doc.AddMainDocumentPart();
                main.Document = new Document(new Body(
                    Para("Project: <ProjectName>"),
                    Para("Customer: <Customer>"),
                    Para("<ElterixTableStart_Parts>"),
                    new Table(Row("Part", "Qty"), Row("", "")),
                    Para("<ElterixTableEnd_Parts>")));
                main.Document.Save();
            }
        }

        public static DataTable Parts(params string[] rows)
        {
            var table = new DataTable("Parts");
            table.Columns.Add("Part");
            table.Columns.Add("Qty");
            // Each string is split on '|' into one row's values, so "Switch|4" gives Part "Switch"
            // and Qty "4".
            foreach (var r in rows) table.Rows.Add(r.Split('|'));
            return table;
        }

        public static List<string> Paragraphs(string path)
        {
            using (var doc = WordprocessingDocument.Open(path, false))
                return doc.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToList();
        }

        public static List<string> TableRows(string path)
        {
            using (var doc = WordprocessingDocument.Open(path, false))
                return doc.MainDocumentPart.Document.Body.Descendants<TableRow>()
                    .Select(r => string.Join("|", r.Elements<TableCell>().Select(c => c.InnerText))).ToList();
        }

        /// <summary>
        /// Preserve keeps leading and trailing spaces in the text, which Word would otherwise be
        /// free to drop.
        /// </summary>
        static Paragraph Para(string text) => new Paragraph(new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve }));

        /// <summary>
        /// Each cell wraps its text in a paragraph. The Cast lets the cells be passed to the
        /// TableRow constructor that takes OpenXmlElement items.
        /// </summary>
        static TableRow Row(params string[] cells) => new TableRow(cells.Select(c => new TableCell(Para(c))).Cast<OpenXmlElement>());
    }
}
