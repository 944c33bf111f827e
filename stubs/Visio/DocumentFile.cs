// Stand-in for Visio's drawing files: a document of the Visio stand-in kept as XML (masters, pages, page sheets,
// layers, shapes with their cells, text, picture, sub-shapes and glue). Not a Visio file: Visio cannot open it, and
// the stand-in opens only files it wrote.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Visio
{
    internal static class DocumentFile
    {
        private const string Root = "VisioStandInDocument";

        internal static void Save(Document d, string path)
        {
            var root = new XElement(Root, new XAttribute("Title", d.Title));
            foreach (Master m in d.MasterList)
                root.Add(new XElement("Master", new XAttribute("Name", m.Name), new XAttribute("Prompt", m.Prompt), new XAttribute("Type", m.Type), ShapeElement(m.Template)));
            foreach (Page p in d.PageList)
            {
                var page = new XElement("Page", new XAttribute("Name", p.Name), new XAttribute("Background", p.Background), CellElements(p.PageSheet));
                Page back = p.BackPage as Page;
                if (back != null) page.Add(new XAttribute("BackPage", back.Name));
                foreach (Layer l in p.LayerList)
                    page.Add(new XElement("Layer", new XAttribute("Name", l.Name), l.LayerCells.Select(c => new XElement("Cell", new XAttribute("N", c.Key), new XAttribute("F", c.Value.Formula)))));
                page.Add(p.Items.Select(ShapeElement));
                root.Add(page);
            }
            new XDocument(root).Save(path);
        }

        private static XElement ShapeElement(Shape s)
        {
            var x = new XElement("Shape", new XAttribute("ID", s.ID), new XAttribute("Type", s.Type), new XAttribute("Name", s.Name),
                new XAttribute("Text", s.Text ?? ""), new XAttribute("LineStyle", s.LineStyle), new XAttribute("FillStyle", s.FillStyle), new XAttribute("ForeignType", s.ForeignType), new XAttribute("OneD", s.OneD));
            if (s.Master != null) x.Add(new XAttribute("Master", s.Master.Name));
            if (s.Picture != null) x.Add(new XAttribute("Picture", Convert.ToBase64String(s.Picture)));
            x.Add(CellElements(s));
            foreach (Connect c in s.Glued)
                x.Add(new XElement("Connect", new XAttribute("From", c.Begin ? "BeginX" : "EndX"), new XAttribute("To", c.ToSheet.ID)));
            x.Add(s.Children.Select(ShapeElement));
            return x;
        }

        private static IEnumerable<XElement> CellElements(Shape s)
        {
            foreach (Cell c in s.AllCells)
            {
                var x = new XElement("Cell", new XAttribute("N", c.Name), new XAttribute("V", c.ResultIU.ToString("R", CultureInfo.InvariantCulture)));
                if (c.OwnFormula != null) x.Add(new XAttribute("F", c.OwnFormula));
                yield return x;
            }
        }

        internal static Document Load(Application app, string path)
        {
            if (!File.Exists(path))
                throw new COMException("File not found.", unchecked((int)0x86DB0BB8));
            XElement root;
            try { root = XDocument.Load(path).Root; }
            catch (XmlException) { root = null; }
            if (root == null || root.Name.LocalName != Root)
                throw new COMException("This file is not a Visio drawing of the Visio stand-in: " + path, unchecked((int)0x86DB0BBE));
            Document d = new Document(app, Path.GetFullPath(path)) { Title = (string)root.Attribute("Title") ?? "" };
            foreach (XElement m in root.Elements("Master"))
                d.MasterList.Add(new Master(d, (string)m.Attribute("Name"), ReadShape(m.Element("Shape"), null, null, d, new List<KeyValuePair<Shape, XElement>>()))
                { Prompt = (string)m.Attribute("Prompt") ?? "", Type = (short)(int)m.Attribute("Type") });
            var backs = new Dictionary<Page, string>();
            foreach (XElement x in root.Elements("Page"))
            {
                Page p = new Page(d, (string)x.Attribute("Name")) { Background = (short)(int)x.Attribute("Background") };
                ReadCells(p.PageSheet, x);
                if (x.Attribute("BackPage") != null) backs[p] = (string)x.Attribute("BackPage");
                foreach (XElement l in x.Elements("Layer"))
                {
                    Layer layer = p.Layers.Add((string)l.Attribute("Name"));
                    foreach (XElement c in l.Elements("Cell"))
                        layer[(short)(int)c.Attribute("N")].Formula = (string)c.Attribute("F");
                }
                var glue = new List<KeyValuePair<Shape, XElement>>();
                foreach (XElement s in x.Elements("Shape"))
                    p.Items.Add(ReadShape(s, p, null, d, glue));
                var byId = new Dictionary<int, Shape>();
                foreach (Shape s in AllShapes(p.Items)) byId[s.ID] = s;
                foreach (var g in glue)
                {
                    Shape to;
                    if (byId.TryGetValue((int)g.Value.Attribute("To"), out to))
                        g.Key.Glued.Add(new Connect(g.Key, to, (string)g.Value.Attribute("From") == "BeginX"));
                }
                d.PageList.Add(p);
            }
            foreach (var b in backs)
                b.Key.BackPage = d.PageList.FirstOrDefault(p => p.Name == b.Value);
            return d;
        }

        private static IEnumerable<Shape> AllShapes(IEnumerable<Shape> shapes)
        {
            foreach (Shape s in shapes)
            {
                yield return s;
                foreach (Shape c in AllShapes(s.Children)) yield return c;
            }
        }

        private static Shape ReadShape(XElement x, Page page, Shape parent, Document d, List<KeyValuePair<Shape, XElement>> glue)
        {
            Shape s = new Shape(null, (short)(int)x.Attribute("Type"))
            {
                ContainingPage = page, Parent = parent, OneD = (short)(int)x.Attribute("OneD"), ID = (int)x.Attribute("ID"), Text = (string)x.Attribute("Text") ?? "",
                LineStyle = (string)x.Attribute("LineStyle"), FillStyle = (string)x.Attribute("FillStyle"), ForeignType = (short)(int)x.Attribute("ForeignType")
            };
            if (page != null) page.LastId = Math.Max(page.LastId, s.ID);
            string master = (string)x.Attribute("Master");
            if (master != null) s.Master = d.MasterList.FirstOrDefault(m => m.Name == master);
            s.Name = (string)x.Attribute("Name");
            if (x.Attribute("Picture") != null) s.Picture = Convert.FromBase64String((string)x.Attribute("Picture"));
            ReadCells(s, x);
            foreach (XElement c in x.Elements("Connect")) glue.Add(new KeyValuePair<Shape, XElement>(s, c));
            foreach (XElement c in x.Elements("Shape")) s.Children.Add(ReadShape(c, page, s, d, glue));
            return s;
        }

        private static void ReadCells(Shape s, XElement x)
        {
            foreach (XElement c in x.Elements("Cell"))
                s.SetCell((string)c.Attribute("N"), 0).Load(double.Parse((string)c.Attribute("V"), CultureInfo.InvariantCulture), (string)c.Attribute("F"));
        }
    }
}
