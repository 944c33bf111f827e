// Stands in for the part of Word's COM automation (Microsoft.Office.Interop.Word) that the design-document
// generator (090 privaZa) drives: open a document or make one from a template, read and replace its comments and
// the text they mark, paste Excel's cells as tables, format tables, hide paragraphs, protect sections, save.
// Works on the document's Open XML through the Open XML SDK; the text model is in privaZa.Text.cs. What needs
// Word's page layout (page numbers of a table of contents, moving by screen lines) follows paragraphs instead,
// and options that only change how Word shows or checks the document are kept as set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Microsoft.Office.Interop.Word
{
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6, wdBorderDiagonalDown = -7, wdBorderDiagonalUp = -8 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDouble = 7, wdLineStyleEmboss3D = 21, wdLineStyleEngrave3D = 22, wdLineStyleOutset = 23, wdLineStyleInset = 24 }
    public enum WdLineWidth { wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18, wdLineWidth300pt = 24, wdLineWidth450pt = 36, wdLineWidth600pt = 48 }
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }
    public enum WdAutoFitBehavior { wdAutoFitFixed = 0, wdAutoFitContent = 1, wdAutoFitWindow = 2 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0, wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3 }
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdLine = 5, wdStory = 6 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdOLEPlacement { wdInLine = 0, wdFloatOverText = 1 }
    public enum WdPasteDataType { wdPasteOLEObject = 0, wdPasteRTF = 1, wdPasteText = 2, wdPasteMetafilePicture = 3, wdPasteBitmap = 4, wdPasteHTML = 10 }
    public enum WdGoToItem { wdGoToBookmark = -1, wdGoToSection = 0, wdGoToPage = 1, wdGoToTable = 2, wdGoToLine = 3 }
    public enum WdGoToDirection { wdGoToLast = -1, wdGoToFirst = 1, wdGoToNext = 2, wdGoToPrevious = 3 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatXMLDocument = 12, wdFormatDocumentDefault = 16 }

    public partial interface _Application
    {
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public partial class Application
    {
        /// <summary>The Word application last started in this process (Word has one selection and one set of options).</summary>
        internal static Application Current;

        public Application() { Current = this; }

        public Options Options => Options.Shared;
        /// <summary>
        /// This is a fixed value; Word gives the version of the Word that is installed.
        /// </summary>
        public string Version => "16.0";
        /// <summary>
        /// This stays null until some Range.Select has run; Word has a selection whenever a
        /// document window is open.
        /// </summary>
        public Selection Selection => Selection.Current;
        public dynamic WordBasic => new WordBasic();
    }

    /// <summary>The old WordBasic object: only turning auto macros off, and the stand-in runs no macros.</summary>
    public class WordBasic
    {
        public void DisableAutoMacros(object Disable) { }
    }

    /// <summary>Word's Global object, through which its options are reached.</summary>
    public class Global
    {
        public Options Options => Options.Shared;
    }

    /// <summary>Application-wide options: kept as set; they change how Word checks text and draws new borders.</summary>
    public class Options
    {
        internal static readonly Options Shared = new Options();
        public bool CheckGrammarAsYouType { get; set; } = true;
        public bool CheckSpellingAsYouType { get; set; } = true;
        public WdLineStyle DefaultBorderLineStyle { get; set; } = WdLineStyle.wdLineStyleSingle;
        public WdLineWidth DefaultBorderLineWidth { get; set; } = WdLineWidth.wdLineWidth050pt;
        public WdColor DefaultBorderColor { get; set; } = WdColor.wdColorAutomatic;
    }

    public partial class Documents
    {
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            // A template that is missing, or not given at all, throws here, whereas Word makes the
            // document from its Normal template when no template is given.
            if (!File.Exists(Template as string))
                throw new COMException("This file could not be found. (" + Template + ")", unchecked((int)0x800A1436));
            return Add(Template, NewTemplate, DocumentType, Visible);
        }
    }

    public partial class Document
    {
        internal string FileName;
        private const string WNs = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private Story body;
        private bool showRevisions = true;
        private readonly Window window = new Window();

        /// <summary>The document's package, read when first needed from the file it was opened from.</summary>
        internal WordprocessingDocument Doc
        {
            get
            {
                if (Package == null)
                {
                    try
                    {
                        MemoryStream stream = new MemoryStream();
                        // The file is read into memory and closed at once, so edits stay in the
                        // memory stream until SaveAs writes a copy; Word keeps an open document's
                        // file locked.
                        using (FileStream file = File.OpenRead(FileName)) file.CopyTo(stream);
                        Package = WordprocessingDocument.Open(stream, true);
                    }
                    catch (Exception e) when (!(e is COMException))
                    {
                        throw new COMException("Word experienced an error trying to open the file. (" + FileName + ")", unchecked((int)0x800A1745));
                    }
                }
                TablesOfContents.Owner = this;
                return Package;
            }
        }

        internal Story BodyStory => body ?? (body = new Story(this, Doc.MainDocumentPart.Document.Body));

        internal W.Settings Settings
        {
            get
            {
                DocumentSettingsPart part = Doc.MainDocumentPart.DocumentSettingsPart ?? Doc.MainDocumentPart.AddNewPart<DocumentSettingsPart>();
                return part.Settings ?? (part.Settings = new W.Settings());
            }
        }

        internal W.Comments CommentsRoot(bool create)
        {
            WordprocessingCommentsPart part = Doc.MainDocumentPart.WordprocessingCommentsPart;
            if (part == null && create) part = Doc.MainDocumentPart.AddNewPart<WordprocessingCommentsPart>();
            if (part == null) return null;
            return part.Comments ?? (part.Comments = new W.Comments());
        }

        public Application Application => Application.Current;
        public Comments Comments => new Comments(this);
        public Sections Sections => new Sections(this);
        public PageSetup PageSetup => new PageSetup(Doc.MainDocumentPart.Document.Body.Descendants<W.SectionProperties>().LastOrDefault());
        public InlineShapes InlineShapes => new InlineShapes(BodyStory, 0, int.MaxValue);
        public Window ActiveWindow => window;

        /// <summary>
        /// The value is only remembered and nothing here reads it; in Word it switches how tracked
        /// changes are shown.
        /// </summary>
        public bool ShowRevisions { get { return showRevisions; } set { showRevisions = value; } }

        public bool TrackRevisions
        {
            get { return Settings.GetFirstChild<W.TrackRevisions>() != null; }
            set
            {
                Settings.RemoveAllChildren<W.TrackRevisions>();
                if (value) Settings.Append(new W.TrackRevisions());
            }
        }

        /// <summary>
        /// This is an empty body; Word brings the document's window to the front.
        /// </summary>
        public void Activate() { }

        public void DeleteAllComments()
        {
            foreach (Comment comment in Comments.Cast<Comment>().ToList()) comment.Delete();
        }

        public WdProtectionType ProtectionType
        {
            get
            {
                W.DocumentProtection protection = Settings.GetFirstChild<W.DocumentProtection>();
                if (protection == null || protection.Enforcement == null || !protection.Enforcement.Value) return WdProtectionType.wdNoProtection;
                string edit = protection.Edit == null ? "" : protection.Edit.InnerText;
                return edit == "forms" ? WdProtectionType.wdAllowOnlyFormFields : edit == "readOnly" ? WdProtectionType.wdAllowOnlyReading
                    : edit == "comments" ? WdProtectionType.wdAllowOnlyComments : WdProtectionType.wdAllowOnlyRevisions;
            }
        }

        /// <summary>Protects the document, keeping a salted SHA-512 hash of the password (ISO/IEC 29500) when one is given.</summary>
        public void Protect(WdProtectionType Type, ref object NoReset, ref object Password, ref object UseIRM, ref object EnforceStyleLock)
        {
            // Any existing protection is replaced here, and NoReset, UseIRM and EnforceStyleLock
            // are ignored; Word raises an error when Protect is called on a document that is
            // already protected.
            Settings.RemoveAllChildren<W.DocumentProtection>();
            string edit = Type == WdProtectionType.wdAllowOnlyFormFields ? "forms" : Type == WdProtectionType.wdAllowOnlyReading ? "readOnly"
                : Type == WdProtectionType.wdAllowOnlyComments ? "comments" : "trackedChanges";
            W.DocumentProtection protection = new W.DocumentProtection();
            protection.SetAttribute(new OpenXmlAttribute("w", "edit", WNs, edit));
            protection.SetAttribute(new OpenXmlAttribute("w", "enforcement", WNs, "1"));
            string password = Password as string;
            if (!string.IsNullOrEmpty(password))
            {
                byte[] salt = new byte[16];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create()) random.GetBytes(salt);
                protection.SetAttribute(new OpenXmlAttribute("w", "algorithmName", WNs, "SHA-512"));
                protection.SetAttribute(new OpenXmlAttribute("w", "hashValue", WNs, Convert.ToBase64String(Hash(password, salt, 100000))));
                protection.SetAttribute(new OpenXmlAttribute("w", "saltValue", WNs, Convert.ToBase64String(salt)));
                protection.SetAttribute(new OpenXmlAttribute("w", "spinCount", WNs, "100000"));
            }
            Settings.Append(protection);
        }

        /// <summary>Lifts the protection; a wrong password for a protected document is refused as Word refuses it.</summary>
        public void Unprotect(ref object Password)
        {
            W.DocumentProtection protection = Settings.GetFirstChild<W.DocumentProtection>();
            if (protection == null) return;
            string hash = Attribute(protection, "hashValue"), salt = Attribute(protection, "saltValue");
            if (hash != null && salt != null)
            {
                int spin = int.Parse(Attribute(protection, "spinCount") ?? "100000", CultureInfo.InvariantCulture);
                string given = Convert.ToBase64String(Hash(Password as string ?? "", Convert.FromBase64String(salt), spin));
                if (given != hash) throw new COMException("The password is incorrect. Word cannot open the document.", unchecked((int)0x800A1520));
            }
            protection.Remove();
        }

        private static string Attribute(OpenXmlElement e, string name)
        {
            OpenXmlAttribute a = e.GetAttributes().FirstOrDefault(x => x.LocalName == name);
            return a.LocalName == null ? null : a.Value;
        }

        private static byte[] Hash(string password, byte[] salt, int spinCount)
        {
            using (SHA512 sha = SHA512.Create())
            {
                byte[] hash = sha.ComputeHash(salt.Concat(Encoding.Unicode.GetBytes(password)).ToArray());
                for (int i = 0; i < spinCount; i++) hash = sha.ComputeHash(hash.Concat(BitConverter.GetBytes(i)).ToArray());
                return hash;
            }
        }

        /// <summary>Saves the document as a Word document (docx) under the name given, whatever the format asked.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            // LockComments, Password, WritePassword, ReadOnlyRecommended, EmbedTrueTypeFonts and
            // the encoding and line-ending options are ignored, whereas Word applies them to the
            // saved file.
            W.Zoom zoom = Settings.GetFirstChild<W.Zoom>();
            if (window.ActivePane.View.Zoom.Percentage > 0)
            {
                if (zoom == null) Settings.PrependChild(zoom = new W.Zoom());
                zoom.Percent = window.ActivePane.View.Zoom.Percentage.ToString(CultureInfo.InvariantCulture);
            }
            if (Doc.DocumentType == WordprocessingDocumentType.Template) Doc.ChangeDocumentType(WordprocessingDocumentType.Document);
            // Only a copy is written: this Document keeps its old FileName and in-memory package.
            // In Word, the document goes on under the new name after SaveAs.
            Doc.Clone((string)FileName).Dispose();
        }
    }

    public class Window
    {
        public View View { get; } = new View();
        public Pane ActivePane { get; } = new Pane();
    }

    public class Pane
    {
        public View View { get; } = new View();
    }

    public class View
    {
        /// <summary>Whether Word shows the comments: a view setting, not kept in the file.</summary>
        public bool ShowComments { get; set; } = true;
        public Zoom Zoom { get; } = new Zoom();
    }

    /// <summary>The zoom of the document's window; it is written into the document's settings when saved.</summary>
    public class Zoom
    {
        public int Percentage { get; set; }
    }

    public class PageSetup
    {
        private readonly W.SectionProperties section;
        internal PageSetup(W.SectionProperties section) { this.section = section; }

        /// <summary>In points (the page size is kept in twentieths of a point); a US Letter page when none is given.</summary>
        public float PageWidth
        {
            // This property is read-only here and taken from the last section's page size; Word's
            // PageWidth can also be set.
            get
            {
                W.PageSize size = section == null ? null : section.GetFirstChild<W.PageSize>();
                return size == null || size.Width == null ? 612f : size.Width.Value / 20f;
            }
        }
    }

    public partial class TablesOfContents : IEnumerable
    {
        internal Document Owner;

        /// <summary>The document's tables of contents: TOC fields, in document order.</summary>
        public IEnumerator GetEnumerator()
        {
            // Owner is set only when Doc is first read, so a document whose package was never read
            // lists no tables of contents here. Each item is a new TableOfContents that is not
            // tied to its field, so updating it changes nothing in the file.
            if (Owner == null) return Enumerable.Empty<TableOfContents>().GetEnumerator();
            OpenXmlElement body = Owner.Doc.MainDocumentPart.Document.Body;
            return body.Descendants().Where(e => (e is W.FieldCode code && code.Text.Trim().StartsWith("TOC", StringComparison.Ordinal))
                    || (e is W.SimpleField field && field.Instruction != null && field.Instruction.Value.Trim().StartsWith("TOC", StringComparison.Ordinal)))
                .Select(e => new TableOfContents()).ToList().GetEnumerator();
        }
    }

    public partial class TableOfContents
    {
        /// <summary>Page numbers come from Word's page layout, which is not to be had here: left as they are.</summary>
        public void UpdatePageNumbers() { }
    }

    public class Comments : IEnumerable
    {
        private readonly Document document;
        internal Comments(Document document) { this.document = document; }

        /// <summary>The comments in the order of their places in the document.</summary>
        private List<Comment> Ordered()
        {
            W.Comments root = document.CommentsRoot(false);
            if (root == null) return new List<Comment>();
            return root.Elements<W.Comment>().Select(c => new Comment(document, c))
                .OrderBy(c => c.Position).ThenBy(c => int.Parse(c.Id, CultureInfo.InvariantCulture)).ToList();
        }

        public int Count => Ordered().Count;

        public Comment this[int Index]
        {
            get
            {
                List<Comment> all = Ordered();
                if (Index < 1 || Index > all.Count) throw new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16E4));
                return all[Index - 1];
            }
        }

        public IEnumerator GetEnumerator() { return Ordered().GetEnumerator(); }

        /// <summary>A new comment holding the text on the range.</summary>
        public Comment Add(Range Range, object Text)
        {
            W.Comments root = document.CommentsRoot(true);
            int id = root.Elements<W.Comment>().Select(c => int.Parse(c.Id, CultureInfo.InvariantCulture)).DefaultIfEmpty(-1).Max() + 1;
            string key = id.ToString(CultureInfo.InvariantCulture);
            // The author and initials come from the Windows user name, and the date is local time;
            // Word takes the author and initials from its own user-name settings.
            W.Comment comment = new W.Comment { Id = key, Author = Environment.UserName, Initials = Environment.UserName.Substring(0, Math.Min(2, Environment.UserName.Length)), Date = DateTime.Now };
            foreach (string line in (Convert.ToString(Text, CultureInfo.InvariantCulture) ?? "").Split('\r'))
                comment.Append(new W.Paragraph(new W.Run(new W.Text(line) { Space = SpaceProcessingModeValues.Preserve })));
            root.Append(comment);

            Story body = document.BodyStory;
            W.CommentRangeEnd end = new W.CommentRangeEnd { Id = key };
            body.Place(Range.End, end);
            end.InsertAfterSelf(new W.Run(new W.CommentReference { Id = key }));
            body.Place(Range.Start, new W.CommentRangeStart { Id = key });
            return new Comment(document, comment);
        }
    }

    public class Comment
    {
        private readonly Document document;
        private readonly W.Comment comment;

        internal Comment(Document document, W.Comment comment)
        {
            this.document = document;
            this.comment = comment;
        }

        internal string Id => comment.Id.Value;
        private OpenXmlElement Body => document.Doc.MainDocumentPart.Document.Body;
        private W.CommentRangeStart Start => Body.Descendants<W.CommentRangeStart>().FirstOrDefault(s => s.Id == Id);
        private W.CommentRangeEnd End => Body.Descendants<W.CommentRangeEnd>().FirstOrDefault(s => s.Id == Id);
        private W.CommentReference Mark => Body.Descendants<W.CommentReference>().FirstOrDefault(s => s.Id == Id);

        internal int Position
        {
            get
            {
                OpenXmlElement anchor = (OpenXmlElement)Start ?? Mark;
                return anchor == null ? int.MaxValue : document.BodyStory.PositionOf(anchor);
            }
        }

        public int Index => document.Comments.Cast<Comment>().ToList().FindIndex(c => c.Id == Id) + 1;

        /// <summary>The comment's own text.</summary>
        public Range Range => Range.Of(new Story(document, comment, true), 0, int.MaxValue);

        /// <summary>The document text the comment marks.</summary>
        public Range Scope
        {
            get
            {
                int at = Position;
                W.CommentRangeEnd end = End;
                return Range.Of(document.BodyStory, at, end == null ? at : document.BodyStory.PositionOf(end));
            }
        }

        /// <summary>Where the comment's mark stands in the document.</summary>
        public Range Reference
        {
            get
            {
                OpenXmlElement mark = Mark;
                int at = mark == null ? Position : document.BodyStory.PositionOf(mark.Ancestors<W.Run>().FirstOrDefault() ?? mark);
                return Range.Of(document.BodyStory, at, at);
            }
        }

        public void Delete()
        {
            foreach (OpenXmlElement e in Body.Descendants().Where(e => (e is W.CommentRangeStart s && s.Id == Id) || (e is W.CommentRangeEnd n && n.Id == Id)).ToList())
                e.Remove();
            foreach (W.CommentReference reference in Body.Descendants<W.CommentReference>().Where(r => r.Id == Id).ToList())
            {
                W.Run run = reference.Parent as W.Run;
                if (run != null && run.ChildElements.All(c => c is W.RunProperties || c == reference)) run.Remove();
                else reference.Remove();
            }
            comment.Remove();
        }
    }

    public partial class Range
    {
        private Story story;
        public int Start { get; set; }
        public int End { get; set; }

        internal static Range Of(Story story, int start, int end)
        {
            Range range = null;
            range = new Range(() => range.story.Text(range.Start, range.End), text => range.story.Replace(range, text));
            int length = story.Length;
            range.story = story;
            range.Start = Math.Min(start, length);
            range.End = Math.Max(range.Start, Math.Min(end, length));
            story.Track(range);
            return range;
        }

        public void SetRange(int Start, int End)
        {
            int length = story.Length;
            this.Start = Math.Max(0, Math.Min(Start, length));
            this.End = Math.Max(this.Start, Math.Min(End, length));
        }

        public void Select() { Selection.Current = new Selection(this); }

        /// <summary>Moves the text to the clipboard.</summary>
        public void Cut()
        {
            // Only plain text goes to the clipboard, and only when the range holds some; Word's
            // Cut puts the formatted content on the clipboard.
            string text = Text;
            if (text.Length > 0) Clipboard.SetText(text);
            story.Replace(this, "");
        }

        public void Paste() { story.Paste(this); }

        public Tables Tables => new Tables(story.Root.Descendants<W.Table>().Where(t => t.Ancestors<W.Table>().FirstOrDefault() == null).Where(t =>
        {
            int at = story.PositionOf(t), length = new Story(story.Document, t).Length;
            return at < End && at + length > Start || (Start == End && at <= Start && Start < at + length);
        }).Select(t => new Table(t)));

        public InlineShapes InlineShapes => new InlineShapes(story, Start, End);

        /// <summary>Puts the text of a file (the text of a web page, without its markup) in place of the range.</summary>
        public void InsertFile(string FileName, [Optional] object Range, [Optional] object ConfirmConversions, [Optional] object Link, [Optional] object Attachment)
        {
            // Range, ConfirmConversions, Link and Attachment are ignored. Each run of line ends
            // becomes one '\v' line break inside a single paragraph, whereas Word inserts the
            // file's own paragraphs and formatting.
            if (!File.Exists(FileName)) throw new COMException("This file could not be found. (" + FileName + ")", unchecked((int)0x800A1436));
            string text = File.ReadAllText(FileName);
            if (Regex.IsMatch(text, "<html|<body|<p[ >]|<table", RegexOptions.IgnoreCase))
                text = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "(?is)<(script|style|head)\\b.*?</\\1>", ""), "<[^>]+>", ""));
            story.Replace(this, Regex.Replace(text.Trim(), "\\s*\\n\\s*", "\v"));
        }

        internal Story Story => story;
    }

    public class Selection
    {
        internal static Selection Current;
        private readonly Range range;
        internal Selection(Range range) { this.range = range; }

        public Font Font => new Font(range);

        /// <summary>Lines come from Word's layout: the selection moves by paragraphs instead.</summary>
        public int MoveDown([Optional] object Unit, [Optional] object Count, [Optional] object Extend)
        {
            // Unit and Extend are ignored, so the selection never grows. The count asked for is
            // returned even when the end of the story stops the move sooner; Word returns the
            // number of units it actually moved.
            int count = Count is int n ? n : 1;
            for (int i = 0; i < count; i++) NextParagraph();
            return count;
        }

        public Range GoTo([Optional] object What, [Optional] object Which, [Optional] object Count, [Optional] object Name)
        {
            // What, Which and Name are ignored, so the selection moves forward count paragraphs
            // whatever item was asked for, and the selection's own range is returned. Word goes to
            // the item asked for: a page, table, bookmark or section.
            int count = Count is int n ? n : 1;
            for (int i = 0; i < count; i++) NextParagraph();
            return range;
        }

        private void NextParagraph()
        {
            int at = range.Story.Text(range.End, int.MaxValue).IndexOf('\r');
            range.SetRange(at < 0 ? range.Story.Length : range.End + at + 1, at < 0 ? range.Story.Length : range.End + at + 1);
        }

        public void PasteSpecial([Optional] object IconIndex, [Optional] object Link, [Optional] object Placement, [Optional] object DisplayAsIcon,
            [Optional] object DataType, [Optional] object IconFileName, [Optional] object IconLabel)
        {
            // IconIndex, Link, Placement, DisplayAsIcon, DataType and the icon arguments are
            // ignored, so this pastes exactly as Range.Paste does; Word pastes in the data type
            // asked for, for instance as an OLE object.
            range.Paste();
        }
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }

        /// <summary>1 (or -1) hides the text, 0 shows it; reads -1 when all of it is hidden.</summary>
        public int Hidden
        {
            // Text that is only partly hidden reads 0 here; for such mixed text Word reads
            // wdUndefined (9999999).
            get { return range.Story.IsHidden(range.Start, range.End) ? -1 : 0; }
            set { range.Story.SetHidden(range.Start, range.End, value != 0); }
        }
    }

    public class Sections : IEnumerable
    {
        private readonly List<Section> items;

        internal Sections(Document document)
        {
            items = document.Doc.MainDocumentPart.Document.Body.Descendants<W.SectionProperties>().Select(s => new Section(s)).ToList();
        }

        public int Count => items.Count;

        public Section this[int Index]
        {
            get
            {
                if (Index < 1 || Index > items.Count) throw new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16E4));
                return items[Index - 1];
            }
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Section
    {
        private readonly W.SectionProperties properties;
        internal Section(W.SectionProperties properties) { this.properties = properties; }

        /// <summary>Whether the section is protected when the document allows only form fields.</summary>
        public bool ProtectedForForms
        {
            get { W.FormProtection p = properties.GetFirstChild<W.FormProtection>(); return p != null && (p.Val == null || p.Val.Value); }
            set
            {
                properties.RemoveAllChildren<W.FormProtection>();
                if (value) properties.Append(new W.FormProtection());
            }
        }
    }

    public partial class Tables
    {
        public int Count => items.Length;

        public Table this[int Index]
        {
            get
            {
                if (Index < 1 || Index > items.Length) throw new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16E4));
                return items[Index - 1];
            }
        }
    }

    public partial class Table
    {
        private W.TableProperties Properties => table.GetFirstChild<W.TableProperties>() ?? table.PrependChild(new W.TableProperties());

        public bool AllowAutoFit
        {
            get { W.TableLayout layout = Properties.GetFirstChild<W.TableLayout>(); return layout == null || layout.Type == null || layout.Type.Value == W.TableLayoutValues.Autofit; }
            set
            {
                Properties.RemoveAllChildren<W.TableLayout>();
                Properties.Append(new W.TableLayout { Type = value ? W.TableLayoutValues.Autofit : W.TableLayoutValues.Fixed });
            }
        }

        /// <summary>Fits the table to its content (automatic widths) or to the page's width, or fixes its widths.</summary>
        public void AutoFitBehavior(WdAutoFitBehavior Behavior)
        {
            AllowAutoFit = Behavior != WdAutoFitBehavior.wdAutoFitFixed;
            Properties.RemoveAllChildren<W.TableWidth>();
            Properties.Append(Behavior == WdAutoFitBehavior.wdAutoFitWindow
                ? new W.TableWidth { Width = "5000", Type = W.TableWidthUnitValues.Pct }
                : new W.TableWidth { Width = "0", Type = W.TableWidthUnitValues.Auto });
        }

        public Borders Borders => new Borders(Properties);
    }

    public partial class Rows
    {
        public int Count => table.Elements<W.TableRow>().Count();

        public Row this[int Index]
        {
            get
            {
                W.TableRow row = table.Elements<W.TableRow>().ElementAtOrDefault(Index - 1);
                if (row == null) throw new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16E4));
                return new Row(row);
            }
        }
    }

    public partial class Row
    {
        private W.TableRowProperties Properties => row.GetFirstChild<W.TableRowProperties>() ?? row.PrependChild(new W.TableRowProperties());

        /// <summary>-1 (true) lets the row break across pages; 0 keeps it on one page.</summary>
        public int AllowBreakAcrossPages
        {
            get { return Properties.GetFirstChild<W.CantSplit>() == null ? -1 : 0; }
            set
            {
                Properties.RemoveAllChildren<W.CantSplit>();
                if (value == 0) Properties.Append(new W.CantSplit());
            }
        }

        /// <summary>-1 (true) repeats the row as a heading on every page the table runs onto.</summary>
        public int HeadingFormat
        {
            get { return Properties.GetFirstChild<W.TableHeader>() == null ? 0 : -1; }
            set
            {
                Properties.RemoveAllChildren<W.TableHeader>();
                if (value != 0) Properties.Append(new W.TableHeader());
            }
        }
    }

    public class Borders
    {
        private readonly W.TableProperties properties;
        internal Borders(W.TableProperties properties) { this.properties = properties; }

        internal W.TableBorders Element => properties.GetFirstChild<W.TableBorders>() ?? properties.AppendChild(new W.TableBorders());

        public Border this[WdBorderType Index] => new Border(this, Index);

        /// <summary>A shadow on the table's borders.</summary>
        public bool Shadow
        {
            get { return Element.ChildElements.OfType<W.BorderType>().Any(b => b.Shadow != null && b.Shadow.Value); }
            set { foreach (W.BorderType b in Element.ChildElements.OfType<W.BorderType>()) b.Shadow = value; }
        }
    }

    public class Border
    {
        private readonly Borders borders;
        private readonly WdBorderType side;
        internal Border(Borders borders, WdBorderType side) { this.borders = borders; this.side = side; }

        /// <summary>The table's border on that side (diagonals are kept on the table's cells by Word: not here).</summary>
        private W.BorderType Line
        {
            get
            {
                // A side with no border element is added as a single line on first use. So even
                // reading LineStyle, LineWidth or Color on an unset side writes a border into the
                // file, and LineStyle then reads single where Word reports no border.
                W.TableBorders all = borders.Element;
                switch (side)
                {
                    case WdBorderType.wdBorderTop: return all.TopBorder ?? (all.TopBorder = new W.TopBorder { Val = W.BorderValues.Single });
                    case WdBorderType.wdBorderLeft: return all.LeftBorder ?? (all.LeftBorder = new W.LeftBorder { Val = W.BorderValues.Single });
                    case WdBorderType.wdBorderBottom: return all.BottomBorder ?? (all.BottomBorder = new W.BottomBorder { Val = W.BorderValues.Single });
                    case WdBorderType.wdBorderRight: return all.RightBorder ?? (all.RightBorder = new W.RightBorder { Val = W.BorderValues.Single });
                    case WdBorderType.wdBorderHorizontal: return all.InsideHorizontalBorder ?? (all.InsideHorizontalBorder = new W.InsideHorizontalBorder { Val = W.BorderValues.Single });
                    case WdBorderType.wdBorderVertical: return all.InsideVerticalBorder ?? (all.InsideVerticalBorder = new W.InsideVerticalBorder { Val = W.BorderValues.Single });
                    default: throw new COMException("The table's diagonal borders are not kept here.", unchecked((int)0x800A1066));
                }
            }
        }

        private static readonly Dictionary<WdLineStyle, W.BorderValues> Styles = new Dictionary<WdLineStyle, W.BorderValues>
        {
            { WdLineStyle.wdLineStyleNone, W.BorderValues.None }, { WdLineStyle.wdLineStyleSingle, W.BorderValues.Single },
            { WdLineStyle.wdLineStyleDot, W.BorderValues.Dotted }, { WdLineStyle.wdLineStyleDouble, W.BorderValues.Double },
            { WdLineStyle.wdLineStyleEmboss3D, W.BorderValues.ThreeDEmboss }, { WdLineStyle.wdLineStyleEngrave3D, W.BorderValues.ThreeDEngrave },
            { WdLineStyle.wdLineStyleOutset, W.BorderValues.Outset }, { WdLineStyle.wdLineStyleInset, W.BorderValues.Inset }
        };

        public WdLineStyle LineStyle
        {
            get { W.BorderType line = Line; return Styles.FirstOrDefault(s => line.Val != null && s.Value == line.Val.Value).Key; }
            set { Line.Val = Styles[value]; }
        }

        /// <summary>In eighths of a point, as the file keeps it.</summary>
        public WdLineWidth LineWidth
        {
            get { W.BorderType line = Line; return (WdLineWidth)(line.Size == null ? 4 : (int)line.Size.Value); }
            set { Line.Size = (uint)value; }
        }

        public WdColor Color
        {
            get { W.BorderType line = Line; return line.Color == null || line.Color.Value == "auto" ? WdColor.wdColorAutomatic : (WdColor)int.Parse(line.Color.Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture); }
            set { Line.Color = value == WdColor.wdColorAutomatic ? "auto" : ((int)value).ToString("X6", CultureInfo.InvariantCulture); }
        }
    }

    public class InlineShapes : IEnumerable
    {
        private readonly Story story;
        private readonly int start, end;

        internal InlineShapes(Story story, int start, int end)
        {
            this.story = story;
            this.start = start;
            this.end = end;
        }

        /// <summary>The pictures in the text of the range, and the objects put there by AddOLEObject.</summary>
        private List<InlineShape> Items()
        {
            return story.Root.Descendants<W.Run>().Where(r => r.GetFirstChild<W.Drawing>() != null || IsObject(r))
                .Where(r => { int at = story.PositionOf(r); return at >= start && at <= end; })
                .Select(r => new InlineShape(story, r)).ToList();
        }

        internal static bool IsObject(W.Run run) => run.Parent is W.Hyperlink link && link.Tooltip != null && link.Tooltip.Value.StartsWith("OLE ", StringComparison.Ordinal);

        public int Count => Items().Count;

        public InlineShape this[int Index]
        {
            get
            {
                List<InlineShape> items = Items();
                if (Index < 1 || Index > items.Count) throw new COMException("The requested member of the collection does not exist.", unchecked((int)0x800A16E4));
                return items[Index - 1];
            }
        }

        public IEnumerator GetEnumerator() { return Items().GetEnumerator(); }

        /// <summary>
        /// Word embeds (or links) the file as an OLE object drawn as its icon; here the object is a link to the file
        /// under its icon label, in place of the range.
        /// </summary>
        public InlineShape AddOLEObject([Optional] object ClassType, [Optional] object FileName, [Optional] object LinkToFile,
            [Optional] object DisplayAsIcon, [Optional] object IconFileName, [Optional] object IconIndex, [Optional] object IconLabel, [Optional] object Range)
        {
            // LinkToFile, DisplayAsIcon, IconFileName and IconIndex are ignored.
            string file = Path.GetFullPath((string)FileName);
            if (!File.Exists(file)) throw new COMException("The file " + file + " could not be found.", unchecked((int)0x800A1436));
            Range target = Microsoft.Office.Interop.Word.Range.Of(story, start, end);
            story.Replace(target, "");
            HyperlinkRelationship link = story.Document.Doc.MainDocumentPart.AddHyperlinkRelationship(new Uri(file, UriKind.Absolute), true);
            string label = IconLabel as string;
            W.Run run = new W.Run(new W.Text(string.IsNullOrEmpty(label) ? Path.GetFileName(file) : label) { Space = SpaceProcessingModeValues.Preserve });
            story.Place(start, new W.Hyperlink(run) { Id = link.Id, Tooltip = "OLE " + ClassType });
            return new InlineShape(story, run);
        }
    }

    public class InlineShape
    {
        private readonly Story story;
        private readonly W.Run run;
        internal InlineShape(Story story, W.Run run) { this.story = story; this.run = run; }

        private DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent Extent => run.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().FirstOrDefault();

        /// <summary>In points (the file keeps English Metric Units, 12700 to the point).</summary>
        public float Width
        {
            // The hyperlink that AddOLEObject puts in place has no extent, so for it Width and
            // Height read 0 and setting them does nothing; Word sizes the object's icon.
            get { return Extent == null ? 0 : Extent.Cx.Value / 12700f; }
            set { if (Extent != null) Extent.Cx = (long)(value * 12700); }
        }

        public float Height
        {
            get { return Extent == null ? 0 : Extent.Cy.Value / 12700f; }
            set { if (Extent != null) Extent.Cy = (long)(value * 12700); }
        }

        public Range Range
        {
            get
            {
                int at = story.PositionOf(run);
                return Microsoft.Office.Interop.Word.Range.Of(story, at, at + new Story(story.Document, run).Length);
            }
        }

        public void Delete()
        {
            if (run.Parent is W.Hyperlink link && InlineShapes.IsObject(run)) link.Remove();
            else run.Remove();
        }
    }
}
