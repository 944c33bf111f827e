// Stands in for the host's DxAPI members the layout plug-in (114 SynoFen) calls on a drawing and its
// shapes: shape names, centres, kinds and links, the lines of links (end points, bends, routing), the
// drawing's page size, selection and layout constraints (name, priority, XML, shapes), and the
// product version. The stand-in's shapes carry no text labels, protections or rotation; the
// selection is the open project's (devices marked Selected="true" in its file, see
// HostProject.Load); highlighting and link bridges only draw, so they do nothing here. Constraint
// and TextShape are not partial classes in DxAPI, so their members are extension members. Compiled
// into DxAPI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Host;

namespace DxAPI
{
    public partial class Shape
    {
        /// <summary>The name of the device the shape shows; "" for other shapes.</summary>
        public unsafe string Name
        {
            get { return Module1.GObj_GetName(GetSource(null)); }
        }

        /// <summary>The centre of the shape's bounds (labels left out); setting it moves the shape.</summary>
        public PointF CenterF
        {
            get { return GetBoundsCenter(false); }
            set
            {
                RectangleF r = PositionF;
                PositionF = new RectangleF(value.X - r.Width / 2, value.Y - r.Height / 2, r.Width, r.Height);
            }
        }

        /// <summary>A device placed on the drawing: what layout constraints hold.</summary>
        public unsafe bool CanBeLayoutConstrainted
        {
            get { return Module1.GObj_IsPlacedDevice(GetSource(null)); }
        }

        /// <summary>A device placed on the drawing: what the layout arranges.</summary>
        public unsafe bool IsLayoutDevice
        {
            get { return Module1.GObj_IsPlacedDevice(GetSource(null)); }
        }

        /// <summary>The device, or a component inside it, has a link.</summary>
        public unsafe bool IsLinkedRecursive
        {
            get { return Module1.GObj_IsLinkedRecursive(GetSource(null)); }
        }

        /// <summary>Objects the host keeps for itself and never shows; the stand-in has none.</summary>
        public bool IsNonvisibleToUser
        {
            get { return false; }
        }

        /// <summary>Shown on the drawing: not a hidden device (state 2).</summary>
        public unsafe bool IsVisible
        {
            get { return Module1.GObj_IsVisible(GetSource(null)); }
        }

        /// <summary>The stand-in's shapes are never rotated.</summary>
        public bool IsRotated
        {
            get { return false; }
        }

        /// <summary>Whether all the given protections are set on the shape.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetProtection(DxAPIProtection protection)
        {
            return (Module1.GObj_GetProtection(GetSource(null)) & (int)protection) == (int)protection;
        }

        /// <summary>The shapes inside this one (components of a device), or only its text labels with TextShapeFilter.</summary>
        public unsafe ElterixAPI.Collection GetChildren(DxAPIShapeFilter filter)
        {
            GObj* source = GetSource(null);
            if (source == null)
            {
                return null;
            }
            return new ElterixAPI.Collection(Module1.GObj_GetChildren(source, filter == DxAPIShapeFilter.TextShapeFilter), GetObjectCreator(), true);
        }

        /// <summary>The shape a LookupKey names, or null when its object no longer exists.</summary>
        public static unsafe Shape GetShape(string lookupKey)
        {
            int colon = lookupKey == null ? -1 : lookupKey.LastIndexOf(':');
            long address;
            if (colon < 0 || !long.TryParse(lookupKey.Substring(colon + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address))
            {
                return null;
            }
            void* p = (void*)address;
            return NativeHeap.Get<object>(p) is HostDevice || NativeHeap.Get<object>(p) is HostLink ? (Shape)GetObjectCreator().Create(p) : null;
        }
    }

    public partial class LinkShape
    {
        /// <summary>The start of the link's line.</summary>
        public unsafe PointF startPt
        {
            get { return Module1.GLink_GetLine(GetSource(null)).Start; }
        }

        /// <summary>The end of the link's line.</summary>
        public unsafe PointF endPt
        {
            get { return Module1.GLink_GetLine(GetSource(null)).End; }
        }

        /// <summary>Adds the bends of the link's line to points; false when the link no longer exists.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBendPoints(List<PointF> points)
        {
            GLink* source = GetSource(null);
            if (source == null || points == null)
            {
                return false;
            }
            points.AddRange(Module1.GLink_GetLine(source).Bends);
            return true;
        }

        /// <summary>Draws the link as a polyline through the given bends.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Route(List<PointF> bends)
        {
            GLink* source = GetSource(null);
            return source != null && Module1.GLink_SetBends(source, bends ?? new List<PointF>());
        }

        /// <summary>
        /// Draws the link through the given bends with horizontal and vertical segments only: a corner
        /// is put between two points that differ in both directions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RouteOrthogonally(List<PointF> bends)
        {
            GLink* source = GetSource(null);
            if (source == null)
            {
                return false;
            }
            HostLinkLine line = Module1.GLink_GetLine(source);
            List<PointF> path = new List<PointF> { line.Start };
            path.AddRange(bends ?? new List<PointF>());
            path.Add(line.End);
            List<PointF> orthogonal = new List<PointF>();
            for (int i = 1; i < path.Count; i++)
            {
                PointF a = path[i - 1], b = path[i];
                if (a.X != b.X && a.Y != b.Y)
                {
                    orthogonal.Add(new PointF(b.X, a.Y));
                }
                if (i < path.Count - 1)
                {
                    orthogonal.Add(b);
                }
            }
            return Module1.GLink_SetBends(source, orthogonal);
        }
    }

    public partial class Drawing
    {
        /// <summary>The drawing's layout constraints.</summary>
        public unsafe List<Constraint> GetLayoutConstraints()
        {
            HostDrawing d = NativeHeap.Get<HostDrawing>(GetNXIDrawing());
            if (d == null)
            {
                return null;
            }
            return HostConstraint.All.Where(c => c.Drawing == d).Select(c => new Constraint((NXIConstraint*)NativeHeap.Ptr(c))).ToList();
        }

        /// <summary>Removes a constraint from the drawing; false when it is not one of the drawing's.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool RemoveConstraint(Constraint constraint, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
        {
            HostDrawing d = NativeHeap.Get<HostDrawing>(GetNXIDrawing());
            HostConstraint c = constraint == null ? null : NativeHeap.Get<HostConstraint>(constraint.GetSource());
            return d != null && c != null && c.Drawing == d && HostConstraint.All.Remove(c);
        }

        /// <summary>The selected shapes of a layer of the drawing.</summary>
        public List<Shape> GetSelectedShapes(Layer layer)
        {
            Rectangle bounds = Rectangle.Empty;
            return GetSelectedShapes(layer, ref bounds);
        }

        /// <summary>The selected shapes of a layer of the drawing, and the rectangle that holds them.</summary>
        public List<Shape> GetSelectedShapes(Layer layer, ref Rectangle rcBounds)
        {
            List<Shape> selected = GetShapeList(layer).Where(s => HostSelection.Objects.Contains(NativeHeapObject(s))).ToList();
            RectangleF all = RectangleF.Empty;
            foreach (Shape s in selected)
            {
                all = all.IsEmpty ? s.PositionF : RectangleF.Union(all, s.PositionF);
            }
            rcBounds = Rectangle.Round(all);
            return selected;
        }

        private static unsafe object NativeHeapObject(Shape s)
        {
            return NativeHeap.Get<object>(s.GetSource(null));
        }

        /// <summary>Loads the visibility filters of the database (undone by UnloadVisibilityFilters).</summary>
        public unsafe void LoadVisibilityFilters()
        {
            if (*(int*)Module1.cgi == 0)
            {
                *(int*)Module1.cgi = (int)(long)NativeHeap.Alloc(16u);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The size of the drawing's page, in logical units.</summary>
        public unsafe Size LogPageSize
        {
            get { return HostPages.SizeOf(NativeHeap.Get<HostDrawing>(GetNXIDrawing())); }
            set
            {
                HostDrawing d = NativeHeap.Get<HostDrawing>(GetNXIDrawing());
                if (d != null)
                {
                    HostPages.Sizes[d] = value;
                }
            }
        }

        /// <summary>The largest page the host makes.</summary>
        public Size MaxLogPageSize
        {
            get { return HostPages.MaxSize; }
        }

        /// <summary>Redraws the bridges where links cross: the stand-in draws nothing.</summary>
        public void RefreshBridging()
        {
        }
    }

    public partial class Application
    {
        /// <summary>The version of the host program.</summary>
        public string ProductVersion
        {
            get { return System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(HostMainFrame).Assembly.Location).ProductVersion ?? ""; }
        }
    }

    /// <summary>The members of constraints and text shapes.</summary>
    public static class SynoFenMembers
    {
        extension(Constraint constraint)
        {
            private HostConstraint Host
            {
                get { return constraint == null ? null : HostConstraintOf(constraint); }
            }

            /// <summary>Layout constraints are all the host keeps on drawings.</summary>
            public DxAPIConstraintType Type
            {
                get { return constraint.Host == null ? DxAPIConstraintType.Unknown : DxAPIConstraintType.Layout; }
            }

            public DxAPILayoutConstraintType LayoutSubType
            {
                get { return constraint.Host == null ? DxAPILayoutConstraintType.Unknown : (DxAPILayoutConstraintType)constraint.Host.SubType; }
            }

            /// <summary>The name given to the constraint, at first its kind and number on the drawing.</summary>
            public string Name
            {
                get { return constraint.Host == null ? "" : HostConstraintData.Of(constraint.Host).Name; }
            }

            public int Priority
            {
                get { return constraint.Host == null ? 0 : HostConstraintData.Of(constraint.Host).Priority; }
            }

            /// <summary>The settings kept with the constraint.</summary>
            public string XML
            {
                get { return constraint.Host == null ? "" : HostConstraintData.Of(constraint.Host).Xml; }
            }

            public Drawing DrawingContainer
            {
                get { return constraint.Host == null ? null : DrawingOf(constraint.Host.Drawing); }
            }

            /// <summary>The shapes the constraint holds.</summary>
            public List<Shape> Shapes
            {
                get
                {
                    return constraint.Host == null ? new List<Shape>()
                        : constraint.Host.Targets.Select(ShapeOf).ToList();
                }
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool SetXML(string xml, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
            {
                if (constraint.Host == null) return false;
                HostConstraintData.Of(constraint.Host).Xml = xml ?? "";
                return true;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool SetName(string name, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
            {
                if (constraint.Host == null) return false;
                HostConstraintData.Of(constraint.Host).Name = name ?? "";
                return true;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool SetPriority(int priority, [MarshalAs(UnmanagedType.U1)] bool bUpdate)
            {
                if (constraint.Host == null) return false;
                HostConstraintData.Of(constraint.Host).Priority = priority;
                return true;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool ContainsShape(Shape shape)
            {
                return constraint.Host != null && shape != null && constraint.Host.Targets.Contains(ObjectOf(shape));
            }

            /// <summary>Adds a shape of the constraint's drawing; false when it is already held or not on the drawing.</summary>
            [return: MarshalAs(UnmanagedType.U1)]
            public bool AddShape(Shape shape)
            {
                object o = shape == null ? null : ObjectOf(shape);
                HostDevice d = o as HostDevice;
                if (constraint.Host == null || o == null || constraint.Host.Targets.Contains(o)
                    || !(o is HostLink || (d != null && d.Parent == constraint.Host.Drawing.Root)))
                {
                    return false;
                }
                constraint.Host.Targets.Add(o);
                return true;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool RemoveShape(Shape shape)
            {
                return constraint.Host != null && shape != null && constraint.Host.Targets.Remove(ObjectOf(shape));
            }

            /// <summary>Flashes the constraint's shapes in the view: the stand-in draws nothing.</summary>
            public void HighLightShapes()
            {
            }
        }

        extension(Constraint)
        {
            /// <summary>Flashes the given shapes in the view: the stand-in draws nothing.</summary>
            public static void HighLightShapes(List<Shape> shapes)
            {
            }
        }

        extension(TextShape textShape)
        {
            /// <summary>The label's text.</summary>
            public string Text
            {
                get { return textShape == null ? "" : textShape.Name; }
            }

            /// <summary>The end of its link a label keeps to; the stand-in's labels keep to none.</summary>
            public DxAPITextShapeAssociation Association
            {
                get { return DxAPITextShapeAssociation.AssocUnknown; }
            }
        }

        private static unsafe HostConstraint HostConstraintOf(Constraint constraint)
        {
            return NativeHeap.Get<HostConstraint>(constraint.GetSource());
        }

        private static unsafe Drawing DrawingOf(HostDrawing d)
        {
            return new Drawing((NXIBase*)DxClasses.Of(d));
        }

        private static unsafe object ObjectOf(Shape shape)
        {
            return NativeHeap.Get<object>(shape.GetSource(null));
        }

        private static unsafe Shape ShapeOf(object o)
        {
            return (Shape)Shape.GetObjectCreator().Create(DxClasses.Of(o));
        }
    }
}

/// <summary>What the host keeps with a layout constraint besides its kind and objects.</summary>
internal class HostConstraintData
{
    private static readonly Dictionary<HostConstraint, HostConstraintData> data = new Dictionary<HostConstraint, HostConstraintData>();

    public string Name;
    public int Priority;
    public string Xml = "";

    public static HostConstraintData Of(HostConstraint c)
    {
        HostConstraintData d;
        if (!data.TryGetValue(c, out d))
        {
            int number = HostConstraint.All.Where(x => x.Drawing == c.Drawing && x.SubType == c.SubType).ToList().IndexOf(c) + 1;
            data[c] = d = new HostConstraintData { Name = (DxAPI.DxAPILayoutConstraintType)c.SubType + " " + number };
        }
        return d;
    }
}

/// <summary>The objects selected on the drawings of the open project (the stand-in has no view to select them in).</summary>
internal static class HostSelection
{
    private static readonly HashSet<object> none = new HashSet<object>();

    public static HashSet<object> Objects
    {
        get { return NativeHost.Project == null ? none : NativeHost.Project.Selection; }
    }
}

/// <summary>The page sizes of the drawings: the view's window extent until a layout sets one.</summary>
internal static class HostPages
{
    public static readonly Dictionary<HostDrawing, Size> Sizes = new Dictionary<HostDrawing, Size>();

    public static Size MaxSize
    {
        get { return new Size(10 * Module1.GetViewportExt(), 10 * Module1.GetWindowExt()); }
    }

    public static Size SizeOf(HostDrawing d)
    {
        Size s;
        return d != null && Sizes.TryGetValue(d, out s) ? s : new Size(Module1.GetViewportExt(), Module1.GetWindowExt());
    }
}

/// <summary>The line of a link: its two ends (the centres of its devices until moved) and its bends.</summary>
internal class HostLinkLine
{
    public static readonly Dictionary<HostLink, HostLinkLine> Lines = new Dictionary<HostLink, HostLinkLine>();

    public PointF Start;
    public PointF End;
    public List<PointF> Bends = new List<PointF>();
}

internal static unsafe partial class Module1
{
    internal static string GObj_GetName(GObj* obj)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        return d == null ? "" : d.Name ?? "";
    }

    /// <summary>A device placed on a drawing (not a component inside another device).</summary>
    internal static bool GObj_IsPlacedDevice(GObj* obj)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        return d != null && d.Entry != null && d.Parent != null && d.Parent.Entry == null;
    }

    internal static bool GObj_IsLinkedRecursive(GObj* obj)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        if (d == null) return false;
        HashSet<HostDevice> own = new HashSet<HostDevice>(d.GetSons(true)) { d };
        return d.Project.Links.Any(l => own.Contains(l.From.Device) || own.Contains(l.To.Device));
    }

    /// <summary>Hidden devices (state 2) are not shown; other objects are.</summary>
    internal static bool GObj_IsVisible(GObj* obj)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        return d == null || d.State != 2;
    }

    /// <summary>The protections set on an object: the stand-in sets none.</summary>
    internal static int GObj_GetProtection(GObj* obj)
    {
        return 0;
    }

    /// <summary>The components inside a device, or its text labels (the stand-in's devices have none).</summary>
    internal static void* GObj_GetChildren(GObj* obj, bool textOnly)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(obj);
        IEnumerable<object> children = d == null || textOnly ? Enumerable.Empty<object>() : d.Sons.Cast<object>();
        return NativeHeap.Ptr(new HostCollection(children));
    }

    internal static HostLinkLine GLink_GetLine(GLink* link)
    {
        HostLink l = NativeHeap.Get<HostLink>(link);
        if (l == null) return new HostLinkLine();
        HostLinkLine line;
        if (!HostLinkLine.Lines.TryGetValue(l, out line))
        {
            RectangleF a = HostGraphics.Of(l.From.Device), b = HostGraphics.Of(l.To.Device);
            HostLinkLine.Lines[l] = line = new HostLinkLine
            {
                Start = new PointF(a.X + a.Width / 2, a.Y + a.Height / 2),
                End = new PointF(b.X + b.Width / 2, b.Y + b.Height / 2)
            };
        }
        return line;
    }

    internal static bool GLink_SetBends(GLink* link, List<PointF> bends)
    {
        HostLink l = NativeHeap.Get<HostLink>(link);
        if (l == null) return false;
        GLink_GetLine(link).Bends = new List<PointF>(bends);
        return true;
    }
}
