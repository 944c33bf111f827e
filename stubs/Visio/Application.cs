// Stand-in for the Visio application (Microsoft.Office.Interop.Visio.Application, InvisibleApp, Documents, Document,
// Window, Selection, Fonts, Colors): documents open in one process, their pages shown in one window. Visio is not
// here; a document is saved and opened as an XML file of its pages, shapes, cells, glue and masters (DocumentFile),
// not as a Visio file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Visio
{
    public class Application
    {
        internal readonly List<Document> DocumentList = new List<Document>();
        private readonly Window window;
        private static short lastHandle;

        public Application()
        {
            window = new Window(this);
            // This is a counter shared by every Application in the process, starting at 1. It is
            // not the handle of a real window, which Visio gives.
            WindowHandle = ++lastHandle;
            // This is always "11.0", whereas Visio reports the version that is installed.
            Version = "11.0";
        }

        public Documents Documents { get { return new Documents(this); } }
        public Document ActiveDocument { get { return window.Page == null ? DocumentList.LastOrDefault() : window.Page.Document; } }
        public Page ActivePage { get { return window.Page; } }
        public Window ActiveWindow { get { return window; } }
        public short AlertResponse { get; set; }
        public string Version { get; private set; }
        public short WindowHandle { get; private set; }
        public bool Visible { get; set; }

        internal void Show(Page page) { window.Page = page; }

        /// <summary>The value in the other units: "in" to "mm", radians to degrees.</summary>
        public double ConvertResult(object StringOrNumber, object UnitsIn, object UnitsOut)
        {
            // Only a number or a plain numeric string converts here. Visio also takes a string
            // with its own units, such as "2 in", which throws FormatException in this stub.
            return Convert.ToDouble(StringOrNumber, CultureInfo.InvariantCulture) / Units.Factor(UnitsIn) * Units.Factor(UnitsOut);
        }

        public void Quit()
        {
            DocumentList.Clear();
            window.Page = null;
        }
    }

    /// <summary>Visio started without a window (the application the add-ons drive).</summary>
    public class InvisibleApp : Application { }

    public class EventList { }

    public class Documents : IEnumerable
    {
        private readonly Application app;
        internal Documents(Application app) { this.app = app; }
        public short Count { get { return (short)app.DocumentList.Count; } }
        public Document this[object Index]
        {
            get
            {
                Document d = Index is string ? app.DocumentList.FirstOrDefault(x => string.Equals(x.FullName, (string)Index, StringComparison.OrdinalIgnoreCase) || x.Name == (string)Index)
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= app.DocumentList.Count ? app.DocumentList[Convert.ToInt32(Index) - 1] : null;
                if (d == null) throw new COMException("Invalid document identifier.", unchecked((int)0x86DB0BC8));
                return d;
            }
        }

        /// <summary>A new drawing with one page (the template is not used).</summary>
        public Document Add(string FileName)
        {
            // Visio makes a new drawing the active document in its own window. Here the shared
            // window keeps showing its page, so ActiveDocument changes to this drawing only when
            // no page is shown.
            Document d = new Document(app, "");
            app.DocumentList.Add(d);
            d.Pages.Add();
            return d;
        }

        public Document Open(string FileName)
        {
            Document d = DocumentFile.Load(app, FileName);
            app.DocumentList.Add(d);
            if (d.PageList.Count > 0) app.Show(d.PageList[0]);
            return d;
        }

        /// <summary>
        /// The flags are ignored, so a file asked for read-only, as a copy or hidden opens just as
        /// with Open.
        /// </summary>
        public Document OpenEx(string FileName, short Flags) { return Open(FileName); }

        public IEnumerator GetEnumerator() { return app.DocumentList.ToList().GetEnumerator(); }
    }

    public class Document
    {
        internal readonly List<Page> PageList = new List<Page>();
        internal readonly List<Master> MasterList = new List<Master>();

        internal Document(Application app, string fullName)
        {
            Application = app;
            FullName = fullName;
            Title = "";
            Saved = true;
        }

        public Application Application { get; private set; }
        public string FullName { get; private set; }
        public string Name { get { return Path.GetFileName(FullName); } }
        public string Title { get; set; }
        public bool Saved { get; set; }
        public Pages Pages { get { return new Pages(this); } }
        public Masters Masters { get { return new Masters(this); } }
        public Fonts Fonts { get { return new Fonts(); } }
        public Colors Colors { get { return new Colors(); } }

        public void Save()
        {
            if (string.IsNullOrEmpty(FullName))
                throw new COMException("The document has no file name.", unchecked((int)0x86DB03EC));
            DocumentFile.Save(this, FullName);
            Saved = true;
        }

        public void SaveAs(string FileName)
        {
            FullName = FileName;
            Save();
        }

        public void Close()
        {
            Application.DocumentList.Remove(this);
            if (Application.ActivePage != null && Application.ActivePage.Document == this)
                Application.Show(Application.DocumentList.SelectMany(d => d.PageList).FirstOrDefault());
        }
    }

    /// <summary>The drawing window: the page shown and the shapes selected on it.</summary>
    public class Window
    {
        private readonly List<Shape> selected = new List<Shape>();
        internal Window(Application app) { Application = app; }

        public Application Application { get; private set; }
        public Page Page { get; internal set; }
        public Selection Selection { get { return new Selection(selected); } }

        public void Select(Shape SheetObject, short SelectAction)
        {
            if ((SelectAction & (short)VisSelectArgs.visDeselectAll) != 0)
                selected.Clear();
            short action = (short)(SelectAction & 0xFF);
            if (action == (short)VisSelectArgs.visDeselect)
                selected.Remove(SheetObject);
            else if ((action == (short)VisSelectArgs.visSelect || action == (short)VisSelectArgs.visSubSelect) && !selected.Contains(SheetObject))
                selected.Add(SheetObject);
        }

        public void DeselectAll() { selected.Clear(); }

        public void Group() { Selection.Group(); }

        /// <summary>Takes the selected shapes out of their groups, onto the page.</summary>
        public void RemoveFromGroup()
        {
            foreach (Shape s in selected.Where(x => x.Parent != null).ToList())
            {
                double x, y;
                s.Parent.XYToPage(s["PinX"].ResultIU, s["PinY"].ResultIU, out x, out y);
                s.Siblings.Remove(s);
                s.SetCell("PinX", x); s.SetCell("PinY", y);
                s.Parent = null;
                s.ContainingPage.Items.Add(s);
            }
        }
    }

    public class Selection : IEnumerable
    {
        private readonly List<Shape> items;
        internal Selection(List<Shape> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public Shape this[int Index] { get { return items[Index - 1]; } }

        /// <summary>Groups the selected shapes: a new group shape on their page, around them, holding them; it is then selected.</summary>
        public Shape Group()
        {
            if (items.Count == 0)
                throw new COMException("No shapes are selected.", unchecked((int)0x86DB0BBA));
            Page page = items[0].ContainingPage;
            double l = double.MaxValue, b = double.MaxValue, r = double.MinValue, t = double.MinValue;
            foreach (Shape s in items)
            {
                double sl, sb, sr, st;
                s.BoundingBox((short)VisBoundingBoxArgs.visBBoxExtents, out sl, out sb, out sr, out st);
                l = Math.Min(l, sl); b = Math.Min(b, sb); r = Math.Max(r, sr); t = Math.Max(t, st);
            }
            Shape group = new Shape(page, (short)VisShapeTypes.visTypeGroup);
            group.Init2D((l + r) / 2, (b + t) / 2, r - l, t - b);
            int at = page.Items.IndexOf(items[0]);
            foreach (Shape s in items)
            {
                s.Siblings.Remove(s);
                s.SetCell("PinX", s["PinX"].ResultIU - l);
                s.SetCell("PinY", s["PinY"].ResultIU - b);
                s.Parent = group;
                group.Children.Add(s);
            }
            page.Items.Insert(Math.Max(0, Math.Min(at, page.Items.Count)), group);
            items.Clear();
            items.Add(group);
            return group;
        }

        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
    }

    /// <summary>The fonts Visio offers, by index (from 0 in Visio 11's numbering of Char.Font).</summary>
    public class Fonts : IEnumerable
    {
        /// <summary>
        /// This is a fixed list of five names, while Visio's Fonts lists the fonts installed on the
        /// machine.
        /// </summary>
        internal static readonly string[] Names = { "Arial", "Times New Roman", "Courier New", "Symbol", "Wingdings" };
        public short Count { get { return (short)Names.Length; } }
        public Font this[object NameOrIndex]
        {
            get
            {
                int i = NameOrIndex is string ? Array.IndexOf(Names, (string)NameOrIndex) : Convert.ToInt32(NameOrIndex);
                if (i < 0 || i >= Names.Length) throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
                return new Font(i, Names[i]);
            }
        }
        public IEnumerator GetEnumerator() { return Names.Select((n, i) => new Font(i, n)).GetEnumerator(); }
    }

    public class Font
    {
        internal Font(int id, string name) { ID = id; Name = name; }
        public int ID { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>The document's colour palette: Visio's first 24 colours, as COLORREF values (0x00BBGGRR).</summary>
    public class Colors
    {
        private static readonly int[] Palette =
        {
            0x000000, 0xFFFFFF, 0x0000FF, 0x00FF00, 0xFF0000, 0x00FFFF, 0xFF00FF, 0xFFFF00, 0x000080, 0x008000, 0x800000, 0x008080,
            0x800080, 0x808000, 0xC0C0C0, 0xE6E6E6, 0xCDCDCD, 0xB3B3B3, 0x9A9A9A, 0x808080, 0x666666, 0x333333, 0x1A1A1A, 0xF2F2F2
        };
        public short Count { get { return (short)Palette.Length; } }
        public Color this[int Index]
        {
            get
            {
                if (Index < 0 || Index >= Palette.Length) throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
                return new Color(Palette[Index]);
            }
        }
    }

    public class Color
    {
        internal Color(int entry) { PaletteEntry = entry; }
        public int PaletteEntry { get; private set; }
        public short Red { get { return (short)(PaletteEntry & 0xFF); } }
        public short Green { get { return (short)((PaletteEntry >> 8) & 0xFF); } }
        public short Blue { get { return (short)((PaletteEntry >> 16) & 0xFF); } }
    }
}
