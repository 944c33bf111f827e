// Stands in for Word's text model behind Range (Microsoft.Office.Interop.Word), as the design-document generator
// (090 privaZa) uses it: a story (the document body, or a comment's text) is read as Word counts characters (a
// character per letter, tab or line break, and a paragraph mark '\r' at the end of every paragraph), and a Range is
// a span of those positions. Replacing a span's text, cutting, pasting (text, or the table Excel puts on the
// clipboard), marking a span hidden and placing comment marks work on the Open XML of the document. Ranges move
// with the edits made through them, as Word's do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    internal sealed class Story
    {
        /// <summary>One character: in a text element at an offset, or a tab, break or paragraph mark element.</summary>
        internal struct Atom
        {
            public OpenXmlElement Element;
            public int Offset;
            public char Char;
        }

        internal readonly Document Document;
        internal readonly OpenXmlElement Root;
        private readonly bool omitFinalMark;
        private readonly List<WeakReference<Range>> live = new List<WeakReference<Range>>();

        internal Story(Document document, OpenXmlElement root, bool omitFinalMark = false)
        {
            Document = document;
            Root = root;
            this.omitFinalMark = omitFinalMark;
        }

        /// <summary>
        /// Pictures, drawings and embedded objects take up no character position here, so every
        /// position after one is one lower than in Word, where each inline picture or object counts
        /// as one character.
        /// </summary>
        private static readonly HashSet<string> Skipped = new HashSet<string>
            { "pPr", "rPr", "sectPr", "tblPr", "trPr", "tcPr", "tblGrid", "drawing", "pict", "object", "Fallback", "del", "instrText" };

        internal List<Atom> Atoms()
        {
            List<Atom> atoms = new List<Atom>();
            Walk(Root, atoms);
            if (omitFinalMark && atoms.Count > 0 && atoms[atoms.Count - 1].Char == '\r') atoms.RemoveAt(atoms.Count - 1);
            return atoms;
        }

        private static void Walk(OpenXmlElement e, List<Atom> atoms)
        {
            foreach (OpenXmlElement child in e.ChildElements)
            {
                if (Skipped.Contains(child.LocalName)) continue;
                if (child is W.Text text)
                    for (int i = 0; i < text.Text.Length; i++) atoms.Add(new Atom { Element = text, Offset = i, Char = text.Text[i] });
                else if (child is W.TabChar) atoms.Add(new Atom { Element = child, Char = '\t' });
                else if (child is W.Break || child is W.CarriageReturn) atoms.Add(new Atom { Element = child, Char = '\v' });
                else
                {
                    Walk(child, atoms);
                    if (child is W.Paragraph) atoms.Add(new Atom { Element = child, Char = '\r' });
                }
            }
        }

        internal int Length => Atoms().Count;

        internal string Text(int start, int end)
        {
            List<Atom> atoms = Atoms();
            StringBuilder text = new StringBuilder();
            for (int i = Math.Max(0, start); i < Math.Min(end, atoms.Count); i++) text.Append(atoms[i].Char);
            return text.ToString();
        }

        /// <summary>The number of characters before an element of the story (a mark, a run, a table).</summary>
        internal int PositionOf(OpenXmlElement element)
        {
            int count = 0;
            return Count(Root, element, ref count) ? count : -1;
        }

        private static bool Count(OpenXmlElement e, OpenXmlElement target, ref int count)
        {
            foreach (OpenXmlElement child in e.ChildElements)
            {
                if (child == target) return true;
                if (Skipped.Contains(child.LocalName)) continue;
                if (child is W.Text text) count += text.Text.Length;
                else if (child is W.TabChar || child is W.Break || child is W.CarriageReturn) count++;
                else
                {
                    if (Count(child, target, ref count)) return true;
                    if (child is W.Paragraph) count++;
                }
            }
            return false;
        }

        internal void Track(Range range) { live.Add(new WeakReference<Range>(range)); }

        /// <summary>Moves the other live ranges after an edit that turned [start, end) into length characters.</summary>
        private void Shift(Range edited, int start, int end, int length)
        {
            foreach (WeakReference<Range> reference in live.ToList())
            {
                Range r;
                if (!reference.TryGetTarget(out r)) { live.Remove(reference); continue; }
                if (r == edited) continue;
                r.Start = Moved(r.Start, start, end, length);
                r.End = Math.Max(r.Start, Moved(r.End, start, end, length));
            }
        }

        private static int Moved(int p, int start, int end, int length)
        {
            return p <= start ? p : p >= end ? p - (end - start) + length : start + Math.Min(p - start, length);
        }

        /// <summary>Replaces the range's characters with the text; the range then spans the new text.</summary>
        internal void Replace(Range range, string text)
        {
            int start = range.Start, end = range.End;
            int before = Length;
            Delete(start, end);
            text = text ?? "";
            // The new text goes into one text element just as it is, so a '\r', '\t' or '\v' in it
            // stays a plain character of that element; Word turns them into new paragraphs, tabs
            // and line breaks.
            if (text.Length > 0) Insert(start, text);
            range.Start = start;
            range.End = start + text.Length;
            Shift(range, start, end, Length - before + (end - start));
        }

        private void Delete(int start, int end)
        {
            List<Atom> atoms = Atoms();
            List<W.Paragraph> merged = new List<W.Paragraph>();
            foreach (IGrouping<OpenXmlElement, Atom> group in atoms.Skip(start).Take(Math.Max(0, end - start)).GroupBy(a => a.Element).ToList())
            {
                if (group.Key is W.Text t)
                {
                    int first = group.Min(a => a.Offset), count = group.Count();
                    t.Text = t.Text.Remove(first, count);
                    t.Space = SpaceProcessingModeValues.Preserve;
                }
                else if (group.Key is W.Paragraph p) merged.Add(p);
                else group.Key.Remove();
            }
            // A paragraph mark that goes joins the paragraph with the one after it.
            for (int i = merged.Count - 1; i >= 0; i--)
            {
                W.Paragraph next = merged[i].NextSibling() as W.Paragraph;
                if (next == null) continue;
                foreach (OpenXmlElement child in next.ChildElements.Where(c => !(c is W.ParagraphProperties)).ToList())
                {
                    child.Remove();
                    merged[i].Append(child);
                }
                next.Remove();
            }
        }

        private void Insert(int position, string text)
        {
            List<Atom> atoms = Atoms();
            if (position > 0 && position <= atoms.Count && atoms[position - 1].Element is W.Text previous)
            {
                previous.Text = previous.Text.Insert(atoms[position - 1].Offset + 1, text);
                previous.Space = SpaceProcessingModeValues.Preserve;
                return;
            }
            if (position < atoms.Count && atoms[position].Element is W.Text following)
            {
                following.Text = following.Text.Insert(atoms[position].Offset, text);
                following.Space = SpaceProcessingModeValues.Preserve;
                return;
            }
            Place(position, new W.Run(new W.Text(text) { Space = SpaceProcessingModeValues.Preserve }));
        }

        /// <summary>Puts an element (a run or a mark) at a position, splitting the run there if need be.</summary>
        internal void Place(int position, OpenXmlElement element)
        {
            List<Atom> atoms = Atoms();
            if (atoms.Count == 0) { Paragraphs().Last().Append(element); return; }
            if (position >= atoms.Count)
            {
                OpenXmlElement last = atoms[atoms.Count - 1].Element;
                W.Paragraph paragraph = last as W.Paragraph ?? last.Ancestors<W.Paragraph>().First();
                paragraph.Append(element);
                return;
            }
            Atom atom = atoms[position];
            if (atom.Element is W.Paragraph mark) { mark.Append(element); return; }
            W.Run run = atom.Element.Ancestors<W.Run>().First();
            W.Run rest = Split(run, atom.Element, atom.Offset);
            (rest ?? run).InsertBeforeSelf(element);
        }

        /// <summary>Splits a run before a character; returns the run that starts there (null when the run already does).</summary>
        private static W.Run Split(W.Run run, OpenXmlElement at, int offset)
        {
            List<OpenXmlElement> content = run.ChildElements.Where(c => !(c is W.RunProperties)).ToList();
            if (content.IndexOf(at) == 0 && offset == 0) return null;
            W.Run rest = new W.Run();
            if (run.RunProperties != null) rest.Append(run.RunProperties.CloneNode(true));
            if (at is W.Text text && offset > 0)
            {
                rest.Append(new W.Text(text.Text.Substring(offset)) { Space = SpaceProcessingModeValues.Preserve });
                text.Text = text.Text.Substring(0, offset);
                text.Space = SpaceProcessingModeValues.Preserve;
            }
            else
            {
                at.Remove();
                rest.Append(at);
            }
            foreach (OpenXmlElement moved in content.Skip(content.IndexOf(at) + 1))
            {
                moved.Remove();
                rest.Append(moved);
            }
            run.InsertAfterSelf(rest);
            return rest;
        }

        private IEnumerable<W.Paragraph> Paragraphs() { return Root.Descendants<W.Paragraph>(); }

        /// <summary>Marks the characters of [start, end) hidden or shown; a paragraph mark inside hides its paragraph's mark too.</summary>
        internal void SetHidden(int start, int end, bool hidden)
        {
            if (end < Length) Place(end, new W.BookmarkEnd { Id = "stand-in" });
            Place(start, new W.BookmarkStart { Id = "stand-in" });
            List<Atom> atoms = Atoms();
            foreach (OpenXmlElement element in atoms.Skip(start).Take(end - start).Select(a => a.Element).Distinct().ToList())
            {
                if (element is W.Paragraph paragraph)
                {
                    W.ParagraphProperties pPr = paragraph.ParagraphProperties ?? paragraph.PrependChild(new W.ParagraphProperties());
                    W.ParagraphMarkRunProperties markRun = pPr.GetFirstChild<W.ParagraphMarkRunProperties>() ?? pPr.AppendChild(new W.ParagraphMarkRunProperties());
                    markRun.RemoveAllChildren<W.Vanish>();
                    if (hidden) markRun.Append(new W.Vanish());
                    continue;
                }
                W.Run run = element.Ancestors<W.Run>().First();
                W.RunProperties rPr = run.RunProperties ?? run.PrependChild(new W.RunProperties());
                rPr.RemoveAllChildren<W.Vanish>();
                if (hidden) rPr.Append(new W.Vanish());
            }
            foreach (OpenXmlElement helper in Root.Descendants().Where(e => (e is W.BookmarkStart s && s.Id == "stand-in") || (e is W.BookmarkEnd b && b.Id == "stand-in")).ToList())
                helper.Remove();
        }

        internal bool IsHidden(int start, int end)
        {
            return Atoms().Skip(start).Take(end - start).All(a => a.Element is W.Paragraph p
                ? p.ParagraphProperties?.GetFirstChild<W.ParagraphMarkRunProperties>()?.GetFirstChild<W.Vanish>() != null
                : a.Element.Ancestors<W.Run>().First().RunProperties?.Vanish != null);
        }

        /// <summary>The clipboard's content in place of the range: Excel's cells as a table (from its HTML), else the text.</summary>
        internal void Paste(Range range)
        {
            IDataObject data = Clipboard.GetDataObject();
            string html = data == null ? null : data.GetData(DataFormats.Html) as string;
            // Only an HTML table and plain Unicode text are read from the clipboard. Fonts,
            // colours, pictures and merged cells are dropped, and each cell keeps only its text,
            // whereas Word pastes Excel's cells with their formatting.
            int tableAt = html == null ? -1 : html.IndexOf("<table", StringComparison.OrdinalIgnoreCase);
            if (tableAt < 0)
            {
                Replace(range, data == null ? "" : data.GetData(DataFormats.UnicodeText) as string ?? "");
                return;
            }
            int tableEnd = html.IndexOf("</table>", tableAt, StringComparison.OrdinalIgnoreCase) + "</table>".Length;
            XElement source = XElement.Parse(html.Substring(tableAt, tableEnd - tableAt));
            string[][] rows = source.Descendants().Where(e => e.Name.LocalName == "tr")
                .Select(tr => tr.Elements().Where(e => e.Name.LocalName == "td" || e.Name.LocalName == "th").Select(td => td.Value).ToArray()).ToArray();
            InsertTable(range, rows);
        }

        private void InsertTable(Range range, string[][] rows)
        {
            int start = range.Start, end = range.End, before = Length;
            Delete(start, end);
            int columns = rows.Length == 0 ? 1 : rows.Max(r => r.Length);
            // The table always gets single half-point borders (size 4, in eighths of a point) and
            // automatic widths, whatever borders and column widths the cells had in Excel.
            W.Table table = new W.Table(new W.TableProperties(
                new W.TableWidth { Width = "0", Type = W.TableWidthUnitValues.Auto },
                new W.TableBorders(new W.TopBorder { Val = W.BorderValues.Single, Size = 4 }, new W.LeftBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.BottomBorder { Val = W.BorderValues.Single, Size = 4 }, new W.RightBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4 }, new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4 })),
                new W.TableGrid(Enumerable.Range(0, columns).Select(i => new W.GridColumn())));
            foreach (string[] cells in rows)
                table.Append(new W.TableRow(Enumerable.Range(0, columns).Select(i => new W.TableCell(
                    new W.TableCellProperties(new W.TableCellWidth { Width = "0", Type = W.TableWidthUnitValues.Auto }),
                    new W.Paragraph(new W.Run(new W.Text(i < cells.Length ? cells[i] : "") { Space = SpaceProcessingModeValues.Preserve }))))));

            // A table goes between paragraphs: the paragraph is split where the table comes unless it starts there.
            List<Atom> atoms = Atoms();
            W.Paragraph paragraph = start < atoms.Count
                ? atoms[start].Element as W.Paragraph ?? atoms[start].Element.Ancestors<W.Paragraph>().First()
                : Paragraphs().Last();
            int paragraphStart = PositionOf(paragraph);
            if (start == paragraphStart)
                paragraph.InsertBeforeSelf(table);
            else
            {
                W.Paragraph rest = new W.Paragraph();
                if (paragraph.ParagraphProperties != null) rest.Append(paragraph.ParagraphProperties.CloneNode(true));
                Place(start, new W.BookmarkStart { Id = "stand-in" });
                OpenXmlElement split = paragraph.Descendants<W.BookmarkStart>().First(b => b.Id == "stand-in");
                OpenXmlElement top = split;
                while (top.Parent != paragraph) top = top.Parent;
                foreach (OpenXmlElement moved in paragraph.ChildElements.SkipWhile(c => c != top).ToList())
                {
                    moved.Remove();
                    rest.Append(moved);
                }
                split.Remove();
                paragraph.InsertAfterSelf(rest);
                paragraph.InsertAfterSelf(table);
            }
            range.Start = PositionOf(table);
            range.End = range.Start + new Story(Document, table).Length;
            Shift(range, start, end, Length - before + (end - start));
        }
    }
}
