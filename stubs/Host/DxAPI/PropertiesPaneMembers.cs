// Stands in for the host's parts that 080's properties pane and drawing-attributes pane reach through
// DxAPI: the attributes of the object a shape shows (its device's name and attributes, as GUI
// attributes), and the drawing-attribute values a drawing keeps (on the drawing's root, as the host
// keeps a drawing's attributes). Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;
using Host;

namespace DxAPI
{
    public partial class Shape
    {
        /// <summary>
        /// The attributes of the object the shape shows (a device: its name, then its attributes), as
        /// GUI attributes; only the text attributes when bTextOnly is set; null for a shape that shows
        /// no device.
        /// </summary>
        public unsafe Collection GetNObjectAttributes(bool bTextOnly)
        {
            HostDevice device = Module1.HostObjectOf(GetSource(null)) as HostDevice;
            GC.KeepAlive(this);
            if (device == null)
            {
                return null;
            }
            List<object> attrs = new List<object> { new HostNameAttribute(device) };
            attrs.AddRange(device.Attributes.Where(a => !bTextOnly || a.Type == HostAttributeType.String));
            return new Collection(NativeHeap.Ptr(new HostCollection(attrs)), new NreAPI.GUIAttributeCreator(), true);
        }
    }

    public partial class Drawing
    {
        /// <summary>The drawing's own values of drawing attributes, by attribute name.</summary>
        public unsafe Dictionary<string, string> GetDrawingAttrVals()
        {
            HostDrawing drawing = Module1.HostObjectOf(GetSource(null)) as HostDrawing;
            GC.KeepAlive(this);
            return drawing == null ? new Dictionary<string, string>()
                : drawing.Root.Attributes.ToDictionary(a => a.Name, a => a.Value ?? "");
        }

        /// <summary>Replaces the drawing's values of drawing attributes by those of the dictionary.</summary>
        public unsafe bool SynchDrawingAttrVals(Dictionary<string, string> pDict)
        {
            HostDrawing drawing = Module1.HostObjectOf(GetSource(null)) as HostDrawing;
            GC.KeepAlive(this);
            if (drawing == null || pDict == null || drawing.Project.ReadOnly)
            {
                return false;
            }
            drawing.Root.Attributes.RemoveAll(a => !pDict.ContainsKey(a.Name));
            foreach (KeyValuePair<string, string> value in pDict)
            {
                drawing.Root.AddAttribute(value.Key, value.Value);
            }
            return true;
        }
    }
}

/// <summary>
/// The drawing attributes a project file defines, &lt;DrawingAttribute Name Group Type Default Access/&gt;
/// (Type Text, Int or YesNo; Access as DxAPIAttrAccessRights, ReadWriteDelete when not given), and
/// the drawings' own values, &lt;Attribute Name Value/&gt; in a &lt;Drawing&gt;, which go on the drawing.
/// </summary>
internal static class HostDrawingAttrs
{
    public static List<string[]> Read(HostProject project)
    {
        List<string[]> attrs = new List<string[]>();
        if (string.IsNullOrEmpty(project.FilePath) || !System.IO.File.Exists(project.FilePath)) return attrs;
        System.Xml.Linq.XElement root = System.Xml.Linq.XDocument.Load(project.FilePath).Root;
        foreach (System.Xml.Linq.XElement x in root.Elements("DrawingAttribute"))
        {
            DxAPI.DxAPIAttrType type;
            DxAPI.DxAPIAttrAccessRights access;
            if (!Enum.TryParse((string)x.Attribute("Type") ?? "Text", true, out type)) type = DxAPI.DxAPIAttrType.Text;
            if (!Enum.TryParse((string)x.Attribute("Access") ?? "ReadWriteDelete", true, out access)) access = DxAPI.DxAPIAttrAccessRights.ReadWriteDelete;
            attrs.Add(new[] { (string)x.Attribute("Name"), (string)x.Attribute("Group") ?? "General", ((int)type).ToString(), (string)x.Attribute("Default") ?? "", ((int)access).ToString() });
        }
        foreach (System.Xml.Linq.XElement d in root.Elements("Drawing"))
        {
            HostDrawing drawing = project.Drawings.FirstOrDefault(x => x.Name == (string)d.Attribute("Name"));
            if (drawing == null) continue;
            foreach (System.Xml.Linq.XElement a in d.Elements("Attribute"))
                if (drawing.Root.FindAttribute((string)a.Attribute("Name")) == null)
                    drawing.Root.AddAttribute((string)a.Attribute("Name"), (string)a.Attribute("Value") ?? "");
        }
        return attrs;
    }
}
