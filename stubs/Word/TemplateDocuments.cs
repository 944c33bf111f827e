// Stands in for the part of Word's COM automation (Microsoft.Office.Interop.Word) that fills a new
// document made from a template: the document's bookmarks and tables, new table rows and the text of
// their cells, saved to a file. Works on the template's Open XML (docx/dotx) through the Open XML SDK.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public partial interface _Application
    {
        /// <summary>
        /// Loads the template into a memory stream and edits its Open XML there, turning a template
        /// package into a document. Bookmarks, tables, rows and cells wrap live elements of the
        /// body, and each Range reads or replaces text through the two delegates it is given.
        /// </summary>
        Documents Documents { get; }
        void Quit();
    }

    public interface _Document
    {
        Bookmarks Bookmarks { get; }
        Tables Tables { get; }
        void SaveAs(ref object FileName);
        void Close();
    }

    public partial class Application : _Application
    {
        public void Quit() { }
    }

    public partial class Documents
    {
        /// <summary>A new document made from the template file.</summary>
        public Document Add(object Template, object NewTemplate, object DocumentType, object Visible)
        {
            // NewTemplate, DocumentType and Visible are ignored, so unlike Word this never makes a
            // new template and never shows anything.
            MemoryStream stream = new MemoryStream();
            using (FileStream file = File.OpenRead((string)Template)) file.CopyTo(stream);
            WordprocessingDocument package = WordprocessingDocument.Open(stream, true);
            if (package.DocumentType == WordprocessingDocumentType.Template)
                package.ChangeDocumentType(WordprocessingDocumentType.Document);
            return new Document { Package = package };
        }
    }

    public partial class Document : _Document
    {
        internal WordprocessingDocument Package;

        private W.Body Body => Package.MainDocumentPart.Document.Body;

        public Bookmarks Bookmarks => new Bookmarks(Body.Descendants<W.BookmarkStart>().Select(b => new Bookmark(b)));

        public Tables Tables => new Tables(Body.Elements<W.Table>().Select(t => new Table(t)));

        public void SaveAs(ref object FileName)
        {
            Package.Clone((string)FileName).Dispose();
        }

        public void Close()
        {
            if (Package != null) Package.Dispose();
            Package = null;
        }
    }

    public class Bookmarks : IEnumerable
    {
        private readonly Bookmark[] items;
        internal Bookmarks(System.Collections.Generic.IEnumerable<Bookmark> items) { this.items = items.ToArray(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Bookmark
    {
        private readonly W.BookmarkStart start;
        internal Bookmark(W.BookmarkStart start) { this.start = start; }
        public string Name => start.Name;
        public Range Range => new Range(() => string.Concat(Runs().Select(r => r.InnerText)), text =>
        {
            // The bookmark stays after its text is replaced, whereas in Word setting a bookmark
            // range's text deletes the bookmark.
            foreach (W.Run r in Runs().ToList()) r.Remove();
            start.InsertAfterSelf(new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }));
        });

        /// <summary>The runs between the bookmark's start and its end, in the same paragraph.</summary>
        private System.Collections.Generic.IEnumerable<W.Run> Runs()
        {
            return start.ElementsAfter().TakeWhile(e => !(e is W.BookmarkEnd && ((W.BookmarkEnd)e).Id == start.Id)).OfType<W.Run>();
        }
    }

    public partial class Tables : IEnumerable
    {
        private readonly Table[] items;
        internal Tables(System.Collections.Generic.IEnumerable<Table> items) { this.items = items.ToArray(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public partial class Table
    {
        private readonly W.Table table;
        internal Table(W.Table table) { this.table = table; }
        public Rows Rows => new Rows(table);
    }

    public partial class Rows
    {
        private readonly W.Table table;
        internal Rows(W.Table table) { this.table = table; }

        /// <summary>A new empty row at the end of the table, shaped like its last row.</summary>
        public Row Add()
        {
            W.TableRow last = table.Elements<W.TableRow>().Last();
            W.TableRow row = (W.TableRow)last.CloneNode(true);
            foreach (W.TableCell cell in row.Elements<W.TableCell>())
                Cell.SetText(cell, "");
            last.InsertAfterSelf(row);
            return new Row(row);
        }
    }

    public partial class Row
    {
        private readonly W.TableRow row;
        internal Row(W.TableRow row) { this.row = row; }
        public Cells Cells => new Cells(row.Elements<W.TableCell>().Select(c => new Cell(c)));
    }

    public class Cells : IEnumerable
    {
        private readonly Cell[] items;
        internal Cells(System.Collections.Generic.IEnumerable<Cell> items) { this.items = items.ToArray(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Cell
    {
        private readonly W.TableCell cell;
        internal Cell(W.TableCell cell) { this.cell = cell; }
        public Range Range => new Range(() => cell.InnerText, text => SetText(cell, text));

        /// <summary>The cell keeps one paragraph (with the first one's properties) holding the text.</summary>
        internal static void SetText(W.TableCell cell, string text)
        {
            W.Paragraph first = cell.Elements<W.Paragraph>().FirstOrDefault();
            W.Paragraph paragraph = new W.Paragraph();
            if (first != null && first.ParagraphProperties != null) paragraph.Append(first.ParagraphProperties.CloneNode(true));
            paragraph.Append(new W.Run(new W.Text(text ?? "") { Space = SpaceProcessingModeValues.Preserve }));
            foreach (W.Paragraph p in cell.Elements<W.Paragraph>().ToList()) p.Remove();
            cell.Append(paragraph);
        }
    }

    public partial class Range
    {
        private readonly Func<string> get;
        private readonly Action<string> set;
        internal Range(Func<string> get, Action<string> set) { this.get = get; this.set = set; }
        public string Text { get { return get(); } set { set(value); } }
    }
}
