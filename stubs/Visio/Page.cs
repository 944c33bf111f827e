// Stand-in for Visio's pages, masters and layers (Microsoft.Office.Interop.Visio.Page, Pages, Master, Masters, Layer,
// Layers): a page holds its shapes and its page sheet (size, scale); shapes are drawn, dropped from a master or
// imported from a picture file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Visio
{
    public class Page
    {
        internal readonly List<Shape> Items = new List<Shape>();
        internal readonly List<Layer> LayerList = new List<Layer>();
        internal int LastId;

        internal Page(Document document, string name)
        {
            Document = document;
            Name = name;
            // Every page starts at 11 by 8.5 inches with page and drawing scale 1, whatever the
            // document. In Visio a new page's size and scale come from the drawing's template and
            // settings, so metric drawings, for example, differ.
            PageSheet = new Shape(null, (short)VisShapeTypes.visTypePage) { ContainingPage = this, Name = "ThePage" };
            PageSheet.SetCell("PageWidth", 11);
            PageSheet.SetCell("PageHeight", 8.5);
            PageSheet.SetCell("PageScale", 1);
            PageSheet.SetCell("DrawingScale", 1);
        }

        public Document Document { get; private set; }
        public Application Application { get { return Document.Application; } }
        public string Name { get; set; }
        public string NameU { get { return Name; } set { Name = value; } }
        public Shape PageSheet { get; private set; }
        public Shapes Shapes { get { return new Shapes(Items); } }
        public Layers Layers { get { return new Layers(this); } }
        /// <summary>-1 when the page is a background page.</summary>
        public short Background { get; set; }
        /// <summary>The background page shown behind this one, or null.</summary>
        public object BackPage { get; set; }

        private Shape Add(Shape shape)
        {
            Items.Add(shape);
            return shape;
        }

        public Shape DrawRectangle(double x1, double y1, double x2, double y2)
        {
            Shape s = new Shape(this, (short)VisShapeTypes.visTypeShape);
            double w = Math.Abs(x2 - x1), h = Math.Abs(y2 - y1);
            s.Init2D((x1 + x2) / 2, (y1 + y2) / 2, w, h);
            double[] xs = { 0, w, w, 0, 0 }, ys = { 0, 0, h, h, 0 };
            for (int i = 0; i < 5; i++)
            {
                s.SetCell("Geometry1.X" + (i + 1), xs[i]);
                s.SetCell("Geometry1.Y" + (i + 1), ys[i]);
            }
            return Add(s);
        }

        public Shape DrawLine(double xBegin, double yBegin, double xEnd, double yEnd)
        {
            Shape s = new Shape(this, (short)VisShapeTypes.visTypeShape);
            s.Init2D(0, 0, 0, 0);
            s.SetCell("BeginX", xBegin); s.SetCell("BeginY", yBegin); s.SetCell("EndX", xEnd); s.SetCell("EndY", yEnd);
            s.SetCell("GlueType", 0);
            s.Place1D();
            return Add(s);
        }

        /// <summary>A new instance of a master (the master's cells, text and picture), its pin at the point.</summary>
        public Shape Drop(object ObjectToDrop, double xPos, double yPos)
        {
            Master master = ObjectToDrop as Master;
            Shape from = master != null ? master.Template : ObjectToDrop as Shape;
            if (from == null)
                throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
            Shape s = new Shape(this, from.Type) { Master = master ?? from.Master, Text = from.Text, Picture = from.Picture, ForeignType = from.ForeignType, OneD = from.OneD };
            foreach (Cell c in from.AllCells)
                s.SetCell(c.Name, c.ResultIU).Load(c.ResultIU, c.OwnFormula);
            s.SetCell("PinX", xPos); s.SetCell("PinY", yPos);
            return Add(s);
        }

        /// <summary>A picture shape of the file's picture, one inch high, in the middle of the page.</summary>
        public Shape Import(string FileName)
        {
            if (!File.Exists(FileName))
                throw new COMException("File not found.", unchecked((int)0x86DB0BB8));
            Shape s = new Shape(this, (short)VisShapeTypes.visTypeForeignObject) { Picture = File.ReadAllBytes(FileName), ForeignType = 16 };
            s.Init2D(PageSheet["PageWidth"].ResultIU / 2, PageSheet["PageHeight"].ResultIU / 2, 1, 1);
            return Add(s);
        }
    }

    /// <summary>The pages of a document; indexed from 1 or by name.</summary>
    public class Pages : IEnumerable
    {
        private readonly Document document;
        internal Pages(Document document) { this.document = document; }
        public short Count { get { return (short)document.PageList.Count; } }
        public Page this[object Index]
        {
            get
            {
                List<Page> pages = document.PageList;
                Page p = Index is string ? pages.FirstOrDefault(x => x.Name == (string)Index) : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= pages.Count ? pages[Convert.ToInt32(Index) - 1] : null;
                if (p == null) throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
                return p;
            }
        }

        /// <summary>A new page named "Page-n", the next number.</summary>
        public Page Add()
        {
            Page p = new Page(document, "Page-" + (document.PageList.Count + 1));
            document.PageList.Add(p);
            document.Application.Show(p);
            return p;
        }

        public IEnumerator GetEnumerator() { return document.PageList.ToList().GetEnumerator(); }
    }

    /// <summary>A master of a document or stencil; its template shape is what a drop copies.</summary>
    public class Master
    {
        internal Master(Document document, string name, Shape template)
        {
            Document = document; Name = name; Template = template; Prompt = ""; Type = (short)VisMasterTypes.visTypeMaster;
        }

        internal Shape Template { get; private set; }
        public Document Document { get; private set; }
        public string Name { get; set; }
        public string NameU { get { return Name; } set { Name = value; } }
        public string Prompt { get; set; }
        public short Type { get; internal set; }
        public short OneD { get { return Template.OneD; } set { Template.OneD = value; } }

        public void Export(string FileName)
        {
            // This writes the template's stored picture bytes as they are, or an empty file when
            // the template has none, whatever the file name's extension. Visio's Master.Export
            // instead renders the master into the graphic format the extension names.
            File.WriteAllBytes(FileName, Template.Picture ?? new byte[0]);
        }
    }

    public class Masters : IEnumerable
    {
        private readonly Document document;
        internal Masters(Document document) { this.document = document; }
        public short Count { get { return (short)document.MasterList.Count; } }
        public Master this[object Index]
        {
            get
            {
                List<Master> masters = document.MasterList;
                Master m = Index is string ? masters.FirstOrDefault(x => string.Equals(x.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= masters.Count ? masters[Convert.ToInt32(Index) - 1] : null;
                if (m == null) throw new COMException("Object name not found.", unchecked((int)0x86DB0BB4));
                return m;
            }
        }

        /// <summary>A new master made of the shape (its cells, text and picture), named after it.</summary>
        public Master Drop(object ObjectToDrop, double xPos, double yPos)
        {
            Shape from = ObjectToDrop as Shape;
            if (from == null)
                throw new COMException("Invalid parameter.", unchecked((int)0x86DB0BBA));
            Shape template = new Shape(null, from.Type) { Text = from.Text, Picture = from.Picture, ForeignType = from.ForeignType, OneD = from.OneD };
            foreach (Cell c in from.AllCells)
                template.SetCell(c.Name, c.ResultIU).Load(c.ResultIU, c.OwnFormula);
            Master m = new Master(document, from.Name, template);
            document.MasterList.Add(m);
            return m;
        }

        public IEnumerator GetEnumerator() { return document.MasterList.ToList().GetEnumerator(); }
    }

    public class Layer
    {
        internal readonly Dictionary<short, Cell> LayerCells = new Dictionary<short, Cell>();
        internal Layer(Page page, string name)
        {
            Page = page;
            Name = name;
            LayerCells[(short)VisCellIndices.visLayerVisible] = new Cell(page.PageSheet, "Visible", 1);
            LayerCells[(short)VisCellIndices.visLayerPrint] = new Cell(page.PageSheet, "Print", 1);
        }
        public Page Page { get; private set; }
        public string Name { get; set; }
        public short Index { get { return (short)(Page.LayerList.IndexOf(this) + 1); } }
        /// <summary>
        /// Only the Visible and Print columns exist here, so any other column, such as
        /// visLayerMember, throws KeyNotFoundException from the dictionary. A Visio layer also has
        /// cells for its other columns.
        /// </summary>
        public Cell this[short Column] { get { return LayerCells[Column]; } }
    }

    public class Layers : IEnumerable
    {
        private readonly Page page;
        internal Layers(Page page) { this.page = page; }
        public short Count { get { return (short)page.LayerList.Count; } }
        /// <summary>The layer of that name, added when the page has none.</summary>
        public Layer Add(string LayerName)
        {
            Layer l = page.LayerList.FirstOrDefault(x => x.Name == LayerName);
            if (l == null) page.LayerList.Add(l = new Layer(page, LayerName));
            return l;
        }
        public IEnumerator GetEnumerator() { return page.LayerList.GetEnumerator(); }
    }
}
