// Stand-in for Visio's shapes (Microsoft.Office.Interop.Visio.Shape, Shapes, Connect, Connects, Characters): a shape
// on a page or in a group, with its ShapeSheet cells (Cells.cs), text, master, picture, sub-shapes and the glue of
// its ends to other shapes. Lengths are in inches, angles in radians, as in Visio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Visio
{
    /// <summary>
    /// Keeps a shape's ShapeSheet cells in a dictionary keyed by name without regard to case, where
    /// a trailing "[1]" names the same cell as the bare name, and a missing cell throws as in
    /// Visio. Glue always lands on the target's local pin, though Visio can also glue to connection
    /// points, and Place1D then recomputes the line's pin, width, angle and geometry from its two
    /// ends.
    /// </summary>
    public class Shape
    {
        private readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<Shape> Children = new List<Shape>();
        internal readonly List<Connect> Glued = new List<Connect>();
        private string name;

        internal Shape(Page page, short type)
        {
            ContainingPage = page;
            Type = type;
            if (page != null) ID = ++page.LastId;
            Text = "";
            lineStyle = fillStyle = "Normal";
        }

        /// <summary>The cells of a two-dimensional shape of the given size, centred on its pin.</summary>
        internal void Init2D(double pinX, double pinY, double width, double height)
        {
            foreach (var c in new Dictionary<string, double>
            {
                { "PinX", pinX }, { "PinY", pinY }, { "Width", width }, { "Height", height }, { "LocPinX", width / 2 }, { "LocPinY", height / 2 },
                { "Angle", 0 }, { "FlipX", 0 }, { "FlipY", 0 }, { "TxtPinX", width / 2 }, { "TxtPinY", height / 2 }, { "TxtWidth", width }, { "TxtHeight", height },
                { "TxtLocPinX", width / 2 }, { "TxtLocPinY", height / 2 }, { "TxtAngle", 0 }, { "HideText", 0 }, { "Char.Size", 12 / 72.0 }, { "Char.Font", 0 },
                { "Char.Color", 0 }, { "Char.Style", 0 }, { "Para.HorzAlign", 1 }, { "LineColor", 0 }, { "LineWeight", 0.01 }, { "LinePattern", 1 },
                { "FillForegnd", 1 }, { "FillBkgnd", 0 }, { "FillPattern", 1 }, { "ShdwForegnd", 0 }, { "ShdwBkgnd", 1 }, { "ShdwPattern", 0 },
                { "LockGroup", 0 }, { "LockSelect", 0 }, { "LockDelete", 0 }, { "NonPrinting", 0 }, { "LayerMember", 0 },
                { "LeftMargin", 4 / 72.0 }, { "RightMargin", 4 / 72.0 }, { "TopMargin", 4 / 72.0 }, { "BottomMargin", 4 / 72.0 },
                { "Geometry1.NoFill", 0 }, { "Geometry1.NoLine", 0 }, { "Geometry1.NoShow", 0 },
                { "BeginX", 0 }, { "BeginY", 0 }, { "EndX", 0 }, { "EndY", 0 },
            })
                SetCell(c.Key, c.Value);
            foreach (var f in new[] { new[] { "LocPinX", "Width*0.5" }, new[] { "LocPinY", "Height*0.5" }, new[] { "TxtPinX", "Width*0.5" }, new[] { "TxtPinY", "Height*0.5" },
                new[] { "TxtWidth", "Width*1" }, new[] { "TxtHeight", "Height*1" }, new[] { "TxtLocPinX", "TxtWidth*0.5" }, new[] { "TxtLocPinY", "TxtHeight*0.5" } })
                this[f[0]].Formula = f[1];
        }

        internal Cell SetCell(string cellName, double v)
        {
            Cell cell;
            if (!cells.TryGetValue(Key(cellName), out cell))
                cells[Key(cellName)] = cell = new Cell(this, Key(cellName), v);
            else
                cell.ResultIU = v;
            return cell;
        }

        internal IEnumerable<Cell> AllCells { get { return cells.Values; } }

        /// <summary>"Char.Size[1]" is the first row's "Char.Size".</summary>
        private static string Key(string cellName)
        {
            return cellName.EndsWith("[1]", StringComparison.Ordinal) ? cellName.Substring(0, cellName.Length - 3) : cellName;
        }

        internal bool Exists(string cellName) { return cells.ContainsKey(Key(cellName)); }

        public Cell this[string localeSpecificCellName]
        {
            get
            {
                Cell cell;
                if (!cells.TryGetValue(Key(localeSpecificCellName), out cell))
                    throw new COMException("Unexpected end of file.", unchecked((int)0x86DB0BC3));
                return cell;
            }
        }

        public CellsByName Cells { get { return new CellsByName(this); } }
        public Cell get_CellsU(string localeIndependentCellName) { return this[localeIndependentCellName]; }

        /// <summary>
        /// Only the layer-membership cell and a character row's size are resolved; Visio resolves
        /// any existing section, row and cell index, while this stub throws for every other
        /// combination.
        /// </summary>
        public Cell get_CellsSRC(short Section, short Row, short Column)
        {
            if (Section == (short)VisSectionIndices.visSectionObject && Row == (short)VisRowIndices.visRowLayerMem && Column == (short)VisCellIndices.visLayerMember)
                return this["LayerMember"];
            if (Section == (short)VisSectionIndices.visSectionCharacter && Column == (short)VisCellIndices.visCharacterSize)
                return this["Char.Size[" + (Row + 1) + "]"];
            throw new COMException("Unexpected end of file.", unchecked((int)0x86DB0BC3));
        }

        /// <summary>
        /// fExistsLocally is ignored, so local and inherited cells are not told apart as they are
        /// in Visio; get_SectionExists ignores it the same way.
        /// </summary>
        public short get_CellExists(string localeSpecificCellName, short fExistsLocally)
        {
            return (short)(Exists(localeSpecificCellName) ? -1 : 0);
        }

        public short get_SectionExists(short Section, short fExistsLocally)
        {
            return (short)(cells.Values.Any(c => c.Section == Section) ? -1 : 0);
        }

        /// <summary>Rows of a section: a geometry section counts its first row and one row per vertex.</summary>
        public short get_RowCount(short Section)
        {
            if (Section >= (short)VisSectionIndices.visSectionFirstComponent)
                return (short)(cells.Keys.Count(k => k.StartsWith("Geometry" + (Section - 9) + ".X", StringComparison.OrdinalIgnoreCase)) + 1);
            if (Section == (short)VisSectionIndices.visSectionControls)
                return (short)cells.Keys.Count(k => k.StartsWith("Controls.X", StringComparison.OrdinalIgnoreCase));
            if (Section == (short)VisSectionIndices.visSectionCharacter)
                return (short)Math.Max(1, cells.Keys.Count(k => k.StartsWith("Char.Size", StringComparison.OrdinalIgnoreCase)));
            return 0;
        }

        /// <summary>
        /// Empty body: Visio changes the row's type, for example to an arc, but here a geometry row
        /// keeps only the X and Y cells that AddRow gave it.
        /// </summary>
        public void set_RowType(short Section, short Row, short RowTag) { }

        /// <summary>Adds a vertex row to a geometry section; its cells start at 0.</summary>
        public short AddRow(short Section, short Row, short RowTag)
        {
            // RowTag is ignored and no later rows move, unlike Visio, which inserts the row and
            // renumbers those after it; a Row that already exists just has its X and Y reset to 0.
            string geometry = "Geometry" + (Section - 9) + ".";
            SetCell(geometry + "X" + Row, 0);
            SetCell(geometry + "Y" + Row, 0);
            return Row;
        }

        public int ID { get; internal set; }
        public string Name { get { return name ?? (Master != null ? Master.Name + "." + ID : "Sheet." + ID); } set { name = value; } }
        public string NameU { get { return Name; } set { Name = value; } }
        public string NameID { get { return "Sheet." + ID; } }
        public short Type { get; internal set; }
        public Master Master { get; internal set; }
        public string Text { get; set; }
        public Characters Characters { get { return new Characters(this); } }
        /// <summary>The line style; "None" and "Text Only" draw no line (LinePattern 0).</summary>
        public string LineStyle
        {
            get { return lineStyle; }
            // Visio applies every line setting of the named style; this stub only sets LinePattern
            // to 0 for "None" and "Text Only" and leaves all other cells as they were.
            set { lineStyle = value; if (value == "None" || value == "Text Only") SetCell("LinePattern", 0); }
        }
        /// <summary>The fill style; "None" and "Text Only" fill nothing (FillPattern 0).</summary>
        public string FillStyle
        {
            get { return fillStyle; }
            set { fillStyle = value; if (value == "None" || value == "Text Only") SetCell("FillPattern", 0); }
        }
        private string lineStyle, fillStyle;
        public short ForeignType { get; internal set; }
        /// <summary>-1 for a one-dimensional shape (a line between its begin and end points).</summary>
        public short OneD { get; set; }
        public Page ContainingPage { get; internal set; }
        /// <summary>The group the shape is in, or its page's sheet.</summary>
        public Shape ContainingShape { get { return Parent ?? (ContainingPage == null ? null : ContainingPage.PageSheet); } }
        internal Shape Parent { get; set; }
        public Application Application { get { return ContainingPage == null ? null : ContainingPage.Application; } }
        public Shapes Shapes { get { return new Shapes(Children); } }
        public Connects Connects { get { return new Connects(Glued); } }
        internal byte[] Picture { get; set; }

        internal void Glue(Cell end, Cell target)
        {
            bool begin = string.Equals(end.Name, "BeginX", StringComparison.OrdinalIgnoreCase) || string.Equals(end.Name, "BeginY", StringComparison.OrdinalIgnoreCase);
            Glued.RemoveAll(c => c.Begin == begin);
            Glued.Add(new Connect(this, target.Shape, begin));
            Glued.Sort((a, b) => b.Begin.CompareTo(a.Begin));
            double x, y;
            target.Shape.XYToPage(target.Shape["LocPinX"].ResultIU, target.Shape["LocPinY"].ResultIU, out x, out y);
            this[begin ? "BeginX" : "EndX"].ResultIU = x;
            this[begin ? "BeginY" : "EndY"].ResultIU = y;
            Place1D();
        }

        /// <summary>The pin, width, angle and line geometry of a one-dimensional shape from its ends.</summary>
        internal void Place1D()
        {
            double bx = this["BeginX"].ResultIU, by = this["BeginY"].ResultIU, ex = this["EndX"].ResultIU, ey = this["EndY"].ResultIU;
            double length = Math.Sqrt((ex - bx) * (ex - bx) + (ey - by) * (ey - by));
            SetCell("PinX", (bx + ex) / 2); SetCell("PinY", (by + ey) / 2);
            SetCell("Width", length); SetCell("Height", 0); SetCell("LocPinX", length / 2); SetCell("LocPinY", 0);
            SetCell("Angle", Math.Atan2(ey - by, ex - bx));
            SetCell("Geometry1.X1", 0); SetCell("Geometry1.Y1", 0); SetCell("Geometry1.X2", length); SetCell("Geometry1.Y2", 0);
            OneD = -1;
        }

        /// <summary>A point of the shape's own coordinates on its page (or in its group).</summary>
        public void XYToPage(double xLocal, double yLocal, out double xPage, out double yPage)
        {
            // FlipX and FlipY are not applied, unlike Visio, so a flipped shape maps as if it were
            // unflipped.
            double angle = this["Angle"].ResultIU, dx = xLocal - this["LocPinX"].ResultIU, dy = yLocal - this["LocPinY"].ResultIU;
            xPage = this["PinX"].ResultIU + dx * Math.Cos(angle) - dy * Math.Sin(angle);
            yPage = this["PinY"].ResultIU + dx * Math.Sin(angle) + dy * Math.Cos(angle);
            if (Parent != null)
                Parent.XYToPage(xPage, yPage, out xPage, out yPage);
        }

        /// <summary>The shape's extents on its page, its rotated box or the box of its ends.</summary>
        public void BoundingBox(short Flags, out double lpr8Left, out double lpr8Bottom, out double lpr8Right, out double lpr8Top)
        {
            var xs = new List<double>();
            var ys = new List<double>();
            double w = this["Width"].ResultIU, h = this["Height"].ResultIU;
            foreach (var corner in new[] { new[] { 0.0, 0.0 }, new[] { w, 0.0 }, new[] { 0.0, h }, new[] { w, h } })
            {
                double x, y;
                XYToPage(corner[0], corner[1], out x, out y);
                xs.Add(x); ys.Add(y);
            }
            lpr8Left = xs.Min(); lpr8Right = xs.Max(); lpr8Bottom = ys.Min(); lpr8Top = ys.Max();
        }

        internal List<Shape> Siblings
        {
            get { return Parent != null ? Parent.Children : ContainingPage.Items; }
        }

        public void SendToBack()
        {
            Siblings.Remove(this);
            Siblings.Insert(0, this);
        }

        public void Delete()
        {
            Siblings.Remove(this);
        }

        /// <summary>Puts the shapes of a group back on the group's page (or parent group), where they are drawn.</summary>
        public void Ungroup()
        {
            if (Type != (short)VisShapeTypes.visTypeGroup)
                throw new COMException("Requested operation is presently disabled.");
            List<Shape> siblings = Siblings;
            int at = siblings.IndexOf(this);
            siblings.Remove(this);
            foreach (Shape child in Children)
            {
                double x, y;
                XYToPage(child["PinX"].ResultIU, child["PinY"].ResultIU, out x, out y);
                child.SetCell("PinX", x); child.SetCell("PinY", y);
                child.Parent = Parent;
                siblings.Insert(at++, child);
            }
            Children.Clear();
        }

        /// <summary>Writes the shape's picture (an imported picture or its master's) to the file.</summary>
        public void Export(string FileName)
        {
            // The stored bytes are written whatever the file's extension, whereas Visio renders
            // the shape in the format the extension names; with no picture, an empty file is
            // written.
            File.WriteAllBytes(FileName, Picture ?? (Master != null ? Master.Template.Picture : null) ?? new byte[0]);
        }
    }

    public class Characters
    {
        private readonly Shape shape;
        internal Characters(Shape shape) { this.shape = shape; }
        public string Text { get { return shape.Text; } set { shape.Text = value; } }
    }

    /// <summary>Shapes of a page, of a group or of a selection; indexed from 1.</summary>
    public class Shapes : IEnumerable
    {
        private readonly IList<Shape> items;
        internal Shapes(IList<Shape> items) { this.items = items; }
        public short Count { get { return (short)items.Count; } }
        public Shape this[object Index]
        {
            get
            {
                Shape s = Index is string ? items.FirstOrDefault(x => x.Name == (string)Index) : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= items.Count ? items[Convert.ToInt32(Index) - 1] : null;
                if (s == null) throw new COMException("Invalid sheet identifier.", unchecked((int)0x86DB0BCC));
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }
    }

    /// <summary>A glue of one end (BeginX or EndX) of a one-dimensional shape to another shape.</summary>
    public class Connect
    {
        internal Connect(Shape from, Shape to, bool begin) { FromSheet = from; ToSheet = to; Begin = begin; }
        internal bool Begin { get; private set; }
        public Shape FromSheet { get; private set; }
        public Shape ToSheet { get; private set; }
        public Cell FromCell { get { return FromSheet[Begin ? "BeginX" : "EndX"]; } }
        public Cell ToCell { get { return ToSheet["PinX"]; } }
    }

    public class Connects : IEnumerable
    {
        private readonly List<Connect> items;
        internal Connects(List<Connect> items) { this.items = items; }
        public short Count { get { return (short)items.Count; } }
        public Connect this[short Index]
        {
            get
            {
                if (Index < 1 || Index > items.Count) throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
                return items[Index - 1];
            }
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
