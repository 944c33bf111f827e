/*
 * Keeps the project's drawing tree as an XML string: nested drawing elements under a drawings
 * root, each with a name, an id, an isSelected flag and a CDATA comment.
 * GenerateDefaultDrawingsXml starts from the root drawings, and AppendDrawing recurses into their
 * children. Along the way, the flag and comment are taken from any earlier item with the same Id.
 * RefreshDrawings parses the stored XML and regenerates it from the current drawings, so added
 * drawings get defaults and removed ones drop out. ParseDrawingsXml turns the XML back into a flat
 * list whose DisplayName is the dotted path of names from the root.
 */
using RenveRix.common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace RalnoTor
{
  public  class DrawingsHelper
    {
        /// <summary>
        /// Joins the names from the topmost ancestor down to this drawing with dots, so Floor1
        /// under Plan gives Plan.Floor1.
        /// </summary>
        public static string GetDrawingName(DrawingItem d)
        {
            DrawingItem tmp = d;
            List<string> nameList = new List<string>();
            nameList.Add(tmp.Name);
            while (tmp.Parent != null)
            {
                tmp = tmp.Parent;
                nameList.Add(tmp.Name);
            }
            nameList.Reverse();
            StringBuilder sb = new StringBuilder();
            foreach (string s in nameList)
            {
                sb.Append(s + ".");
            }
            // Every name was followed by a dot, so only the final one is removed.
            if (sb.ToString().EndsWith("."))
                return sb.ToString().Remove(sb.Length - 1);
            else
                return sb.ToString();
        }

        /// <summary>
        /// Builds the same dotted path from the XML by finding the drawing with this id and
        /// climbing its parents. The drawings root has no name attribute and is skipped. The
        /// document node has null Attributes, which ends the loop. An id with no matching element
        /// leaves node null, and reading its attributes throws.
        /// </summary>
        public static string GetDrawingName(string id, XmlDocument xDoc)
        {
            XmlNode node = xDoc.DocumentElement.SelectSingleNode("//drawing[@id='" + id + "']");
            List<string> names = new List<string>();
            names.Add(node.Attributes["name"].InnerText);
            node = node.ParentNode;
            while (node != null && node.Attributes!=null)
            {
                if(node.Attributes["name"]!=null)
                names.Add(node.Attributes["name"].InnerText);
                node = node.ParentNode;
            }
            names.Reverse();
            string s = "";
            foreach (var item in names)
            {
                s = s + item + ".";
            }
            if (s.EndsWith("."))
                s = s.Substring(0, s.Length - 1);
            return s;
        }

        /// <summary>
        /// With currentDrawingItems, the selection and comment are carried over by Id. Without it,
        /// every drawing is selected and has an empty comment.
        /// </summary>
        public static string GenerateDefaultDrawingsXml(Context context,List<DrawingItem> currentDrawingItems = null)
        {
            string xmlResult = "";
            List<DrawingItem> allDrawings = context.Project.GetDrawings();
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml("<drawings></drawings>");
            List<DrawingItem> roots = allDrawings.FindAll(x => x.Parent == null);
            foreach(DrawingItem d in roots)
            {
                AppendDrawing(allDrawings, xDoc, xDoc.DocumentElement, d,currentDrawingItems);
            }
            xmlResult = xDoc.InnerXml;
            return xmlResult;

        }

        private static void AppendDrawing(List<DrawingItem> allDrawings, XmlDocument xDoc, XmlElement xmlElement, DrawingItem di,List<DrawingItem> currentDrawingItems = null)
        {
            DrawingItem currentDrawingItem = null;
            if (currentDrawingItems != null && currentDrawingItems.Exists(x => x.Id == di.Id))
            {
                    currentDrawingItem = currentDrawingItems.Find(x => x.Id == di.Id);
            }

            XmlElement el = xDoc.CreateElement("drawing");
            XmlAttribute name = xDoc.CreateAttribute("name");
            name.Value = di.Name;
            el.Attributes.Append(name);
            XmlAttribute isSelected = xDoc.CreateAttribute("isSelected");
            // New drawings get True, while carried values are lowercased to true or false.
            // ParseDrawingsXml lowercases before bool.Parse, so both forms read back.
            isSelected.Value = true.ToString();
            if (currentDrawingItem != null)
                isSelected.Value = currentDrawingItem.IsSelected.ToString().ToLower();
            el.Attributes.Append(isSelected);
            XmlAttribute id = xDoc.CreateAttribute("id");
            id.Value = di.Id.ToString();
            el.Attributes.Append(id);
            // The comment is written as the first child element, before any child drawings, which
            // ParseDrawingsXml relies on.
            XmlCDataSection cdata = xDoc.CreateCDataSection("comment");
            cdata.Value = "";
            if (currentDrawingItem != null)
                cdata.Value = currentDrawingItem.Comment;

            XmlElement elComment = xDoc.CreateElement("comment");
            elComment.AppendChild(cdata);
            el.AppendChild(elComment);
            xmlElement.AppendChild(el);

            // Children are found by their parent's Id and nested inside this element, so the XML
            // mirrors the drawing tree.
            List<DrawingItem> currentChildren= allDrawings.FindAll(x => x.Parent != null && x.Parent.Id == di.Id);
            foreach (DrawingItem drawingItemChild in currentChildren)
            {
                AppendDrawing(allDrawings, xDoc, el, drawingItemChild,currentDrawingItems);
            }
        }

        /// <summary>
        /// Malformed XML makes LoadXml throw before anything is regenerated.
        /// </summary>
        public static string RefreshDrawings(Context context,string currentDrawingsAttributeXml)
        {
            XmlDocument currDoc = new XmlDocument();
            currDoc.LoadXml(currentDrawingsAttributeXml);
            List<DrawingItem> currDrawingItems = ParseDrawingsXml(currentDrawingsAttributeXml);          
           return GenerateDefaultDrawingsXml(context, currDrawingItems);
        }
        /// <summary>
        /// Selects drawing elements at every depth in document order, so parents come before their
        /// children. Only Id, Comment, IsSelected and DisplayName are set here.
        /// </summary>
        public static List<DrawingItem> ParseDrawingsXml(string xmlDrawings)
        {
            List<DrawingItem> result = new List<DrawingItem>();
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xmlDrawings);
            XmlNodeList drawingNodes = xDoc.DocumentElement.SelectNodes("//drawing");
            foreach(XmlNode drawingNode in drawingNodes)
            {
                DrawingItem d = new DrawingItem();
                d.Id = int.Parse(drawingNode.Attributes["id"].Value);
                // Reads the value of the first node inside the comment element, which is the CDATA
                // section written by AppendDrawing.
                if (drawingNode.ChildNodes[0].Name == "comment")
                    d.Comment = drawingNode.ChildNodes[0].ChildNodes[0].Value;
                d.IsSelected = bool.Parse(drawingNode.Attributes["isSelected"].Value.ToLower());
                d.DisplayName = GetDrawingName(d.Id.ToString(), xDoc);
                result.Add(d);
            }
            return result;
        }
    }
}
